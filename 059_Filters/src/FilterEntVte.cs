using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Filters
{
    /// <summary>
    /// Filtre des journées de ventes : les magasins retenus, les dates de vente et, sauf toutes caisses,
    /// les numéros de caisse ; ses conditions portent sur la table entvte de la requête.
    /// </summary>
    public class FilterEntVte : UserFilterComponent
    {
        public DateTime DateDeb;
        public DateTime DateFin;
        public bool AllCaisse;
        public int CaisseDeb;
        public int CaisseFin;

        public FilterEntVte(RepGestionSQL.ISqlConnectionsPool Pool, TemplateObjet.ParamsControl.IParamsValues Params, DateTime DateDeb, DateTime DateFin,
                            bool AllCaisse, int CaisseDeb, int CaisseFin, List<string> Magasins)
            : base(Pool, Params, "")
        {
            this.DateDeb = DateDeb.Date;
            this.DateFin = DateFin.Date;
            this.AllCaisse = AllCaisse;
            this.CaisseDeb = CaisseDeb;
            this.CaisseFin = CaisseFin;
            if (Magasins != null)
            {
                ExcludeAll("Magasin");
                foreach (string m in Magasins)
                    Include("Magasin", m);
            }
        }

        /// <summary>
        /// Requête donnée à FilterQuery (gardée par FilterComponent).
        /// </summary>
        private string _Query
        {
            get { return (string)typeof(FilterComponent).GetField("_Query", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(this) ?? ""; }
        }

        /// <summary>
        /// Conditions des entités, plus celles des dates et caisses sur entvte (et son no_magasin si la
        /// table magasin n'est pas dans la requête).
        /// </summary>
        public override string SQLFilter
        {
            get
            {
                Match m = Regex.Match(_Query, @"(?:FROM|JOIN|,)\s+entvte\b(?:\s+(?:AS\s+)?(?!ON\b|LEFT\b|JOIN\b|WHERE\b|INNER\b)(\w+))?", RegexOptions.IgnoreCase);
                string f = base.SQLFilter;
                if (!m.Success)
                    return f;
                string e = m.Groups[1].Success ? m.Groups[1].Value : "entvte";
                List<string> c = new List<string>();
                if (f != "")
                    c.Add(f);
                c.Add(string.Format("{0}.date_vte >= '{1:yyyy-MM-dd}' AND {0}.date_vte < '{2:yyyy-MM-dd}'", e, DateDeb, DateFin.AddDays(1)));
                if (!AllCaisse)
                    c.Add(string.Format("{0}.caisse BETWEEN {1} AND {2}", e, CaisseDeb, CaisseFin));
                if (!Regex.IsMatch(_Query, @"(?:FROM|JOIN|,)\s+magasin\b", RegexOptions.IgnoreCase) && XMLFilter != "")
                {
                    List<string> mags = new List<string>();
                    foreach (System.Xml.XmlElement v in LireMagasins())
                        mags.Add("'" + v.InnerText.Replace("'", "''") + "'");
                    c.Add(mags.Count == 0 ? "FALSE" : string.Format("{0}.no_magasin IN ({1})", e, string.Join(", ", mags.ToArray())));
                }
                return "(" + string.Join(" AND ", c.ToArray()) + ")";
            }
        }

        private System.Xml.XmlNodeList LireMagasins()
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(XMLFilter);
            return doc.SelectNodes("/Filtre/Entite[@Nom='Magasin']/Valeur");
        }
    }
}
