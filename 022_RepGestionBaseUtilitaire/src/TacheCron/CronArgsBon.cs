using System;
using System.Globalization;
using RepCommon;
using TemplateObjet;

namespace RepGestionBase.Utilitaire.TacheCron
{
    /// <summary>
    /// Arguments de l'édition des bons (commandes, réceptions, transferts), à l'écran ou en tâche programmée.
    /// </summary>
    [Serializable]
    public class CronArgsBon : SerializableXml<CronArgsBon>
    {
        /// <summary>
        /// Forme de l'édition.
        /// </summary>
        public enum TypeEditionBon
        {
            /// <summary>Un tableau des lignes par bon.</summary>
            Detail = 0,
            /// <summary>Un seul tableau : une ligne de totaux par bon.</summary>
            Recapitulatif = 1
        }

        /// <summary>
        /// Ce que l'édition ajoute aux lignes.
        /// </summary>
        [Flags]
        public enum ParamsBon
        {
            Aucun = 0,
            /// <summary>Quantités seules, sans prix ni montants (bons de préparation).</summary>
            SansPrix = 1
        }

        /// <summary>
        /// Une plage de numéros de bons (code_ent), bornes comprises.
        /// </summary>
        [Serializable]
        public class PlageBon
        {
            public string Start = "";
            public string End = "";

            public PlageBon()
            {
            }

            public PlageBon(string NoBon) : this(NoBon, NoBon)
            {
            }

            public PlageBon(string Start, string End)
            {
                this.Start = (Start ?? "").Trim();
                this.End = (End ?? "").Trim();
            }

            /// <summary>
            /// Condition SQL de la plage sur la colonne ; les bornes sont des numéros (FormatException sinon).
            /// </summary>
            public string GetSQL(string Colonne)
            {
                long d = long.Parse(Start, CultureInfo.InvariantCulture);
                long f = long.Parse(End == "" ? Start : End, CultureInfo.InvariantCulture);
                if (d == f)
                    return "(" + Colonne + " = " + d + ")";
                return "(" + Colonne + " BETWEEN " + Math.Min(d, f) + " AND " + Math.Max(d, f) + ")";
            }

            public override string ToString()
            {
                return Start == End || End == "" ? Start : Start + "-" + End;
            }
        }

        /// <summary>
        /// Nom et filtre de l'état produit par la tâche.
        /// </summary>
        [Serializable]
        public class OptionsRapport
        {
            public string Name = "";
            public string Filters = "";
        }

        public TypeBon TBon = TypeBon.Commande;
        public TypeEditionBon TEditionBon = TypeEditionBon.Detail;
        public ParamsBon Params = ParamsBon.Aucun;
        public string NoCollection = "";
        public PlageBon[] Bons = new PlageBon[0];
        /// <summary>Transferts : prix d'achat HT plutôt que prix de vente.</summary>
        public bool TraPrixHT;
        /// <summary>Transferts : prix du magasin qui reçoit plutôt que de celui qui émet.</summary>
        public bool TraPrixRec;
        public OptionsRapport ReportOptions = new OptionsRapport();
    }
}
