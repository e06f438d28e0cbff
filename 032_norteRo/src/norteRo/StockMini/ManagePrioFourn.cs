using System;
using System.Collections.Generic;
using System.Data;
using Filters;
using RepGestionSQL;
using TemplateObjet.ParamsControl;

namespace norteRo.StockMini
{
    /// <summary>Un fournisseur dans l'ordre de priorité des commandes internes ; Actif : retenu.</summary>
    public class Fournisseur
    {
        public string No_Fournisseur = "";
        public string Nom = "";
        public bool Actif = true;
    }

    /// <summary>
    /// Ordre de priorité des fournisseurs (table fournisseur, colonne priorite, puis nom), que
    /// l'utilisateur change d'un pas à la fois.
    /// </summary>
    public class ManagePrioFourn
    {
        public readonly List<Fournisseur> Fournisseurs = new List<Fournisseur>();

        /// <summary>Lit les fournisseurs hors quarantaine que garde le filtre XMLFilter (vide : tous).</summary>
        public void LoadAllFourns(DesignProgress.Traitment Source, IParamsValues UserParams, string XMLFilter, ISqlConnectionsPool Pool)
        {
            const string from = "FROM fournisseur AS f";
            UserFilterComponent filtre = new UserFilterComponent(Pool, UserParams, XMLFilter ?? "", from);
            string condition = filtre.SQLFilter;
            List<Fournisseur> lus = new List<Fournisseur>();
            SQLDirectReader r = new SQLDirectReader(Pool, "SELECT f.no_fournisseur, COALESCE(f.nom, '') " + from
                + " WHERE COALESCE(f.quarantaine, 0) = 0" + (condition == "" ? "" : " AND " + condition)
                + " ORDER BY COALESCE(f.priorite, 0), f.nom, f.no_fournisseur");
            r.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult Result)
            {
                IDataReader d = Result.DataReader;
                while (d.Read())
                    lus.Add(new Fournisseur { No_Fournisseur = Convert.ToString(d.GetValue(0)), Nom = d.GetString(1) });
            };
            r.Execute(Source);
            lock (Fournisseurs)
            {
                Fournisseurs.Clear();
                Fournisseurs.AddRange(lus);
            }
        }

        /// <summary>Déplace le fournisseur de Pas places (-1 : plus prioritaire), sans sortir de la liste.</summary>
        public void UpdatePrioFournisseur(Fournisseur Fournisseur, int Pas)
        {
            lock (Fournisseurs)
            {
                int i = Fournisseurs.IndexOf(Fournisseur);
                if (i < 0)
                    return;
                int j = Math.Max(0, Math.Min(Fournisseurs.Count - 1, i + Pas));
                Fournisseurs.RemoveAt(i);
                Fournisseurs.Insert(j, Fournisseur);
            }
        }
    }
}
