using System;
using GestionBase.ClassWrite.StuctureTable;
using RepGestionSQL;

namespace GestionBase.ClassWrite
{
    /// <summary>
    /// Classe Sous_Familles
    /// </summary>
    public class VSous_Famille : ASous_Familles
    {
        /// <summary>
        /// The tax group is loaded with the subfamily and needs its own table aliases to join
        /// alongside it.
        /// </summary>
        internal LGroupe_Taxe _Groupe_Taxe = new LGroupe_Taxe();
        /// <summary>
        /// espace mémoire Groupe_Taxe
        /// </summary>
        public LGroupe_Taxe Groupe_Taxe { get { return _Groupe_Taxe; } }

        public VSous_Famille() : base()
        {
            // Distinct aliases keep the tax group, tax and rate tables from clashing with other
            // joins of the same tables in one query.
            _Groupe_Taxe.AliasTable = "rfs_gt";
            _Groupe_Taxe._Taxes.AliasTable = "rfs_t";
            _Groupe_Taxe._Taxes.DonneeDeRef._TauxTaxe.AliasTable = "rfs_tt";
        }
        /// <summary>
        /// Récupérer les informations d'une Sous_Familles par son numero
        /// </summary>
        /// <param name="No_Sous_Famille">Le numéro de Sous_Famille</param>
        /// <param name="No_Pays">le pays de taxe de référence</param>
        /// <param name="Date_Vte">la date de la vente</param>
        /// <param name="Source">La source de la requete</param>
        public static VSous_Famille CreateToSousFamille(string No_Sous_Famille, string No_Pays, DateTime Date_Vte, SQLDirectReader Source)
        {
            VSous_Famille SFs = new VSous_Famille();
            SFs.Traitment = Source;
            // The country and date must be set before Read so the tax rates are picked for that
            // country at the sale date.
            SFs._Groupe_Taxe.Pays_Ref = No_Pays;
            SFs._Groupe_Taxe.Date_Ref = Date_Vte;
            SFs.Read(string.Format("sous_famille.no_sous_famille = '{0}'", (No_Sous_Famille ?? "").Replace("'", "''")));
            return SFs;
        }
    }
}
