using System;
using System.Data;
using norteRo.QueVeuxTu;

namespace LectureCodeBarres
{
    /// <summary>
    /// Lecture du code d'un vendeur (vendeur.code_vendeur, un nombre) à la caisse : le vendeur
    /// trouvé est rendu en RetourVendeur, qui devient le vendeur des lignes suivantes (OVentes.ChangeVendeur).
    /// </summary>
    public class PluginCodeVendeur : PluginCodeSQL
    {
        protected override string Requete(QueVeuxTuTA Q)
        {
            return Q.RechercheClient || Code(Q) == null ? null : "SELECT no_vendeur FROM vendeur WHERE code_vendeur = @code";
        }

        /// <summary>Le code lu en nombre, null s'il n'en est pas un.</summary>
        protected override object Code(QueVeuxTuTA Q)
        {
            int codeVendeur;
            return int.TryParse(Q.ChampRecherche, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out codeVendeur) ? (object)codeVendeur : null;
        }

        protected override RetourRecherche Retour(IDataReader Dr)
        {
            return new RetourVendeur { No_Vendeur = Convert.ToString(Dr.GetValue(0)) };
        }
    }
}
