using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using Filters.Extractor.Filters;

namespace Filters
{
    /// <summary>
    /// Filtre sur des entités (Marque, Modele, Magasin...) : pour chacune, tout ou une liste de
    /// numéros. XMLFilter le garde ; SQLFilter le traduit en condition SQL sur les tables de la
    /// requête donnée par FilterQuery (une entité dont la table n'est pas dans la requête est ignorée).
    /// </summary>
    public partial class FilterComponent
    {
        /// <summary>Table et clé de chaque entité.</summary>
        private static readonly Dictionary<string, string[]> _Entites = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "Marque", new[] { "marque", "no_marque" } },
            { "Modele", new[] { "critmod", "no_critmod" } },
            { "Magasin", new[] { "magasin", "no_magasin" } },
            { "Societe", new[] { "societe", "no_societe" } },
            { "Article", new[] { "article", "no_article" } },
            { "Fournisseur", new[] { "fournisseur", "no_fournisseur" } },
            { "SousFamille", new[] { "sous_famille", "no_sous_famille" } },
            { "Membre", new[] { "membre", "no_membre" } },
        };

        /// <summary>Entités filtrées : nom, numéros retenus.</summary>
        private readonly Dictionary<string, List<string>> _Listes = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        private string _Query = "";

        /// <summary>Tables dont les lignes en quarantaine sont écartées.</summary>
        public List<string> ExcludeQuarantaine = new List<string>();
        /// <summary>Entités que ce filtre ne fait pas porter sur la requête.</summary>
        public List<string> ExcludeId = new List<string>();
        public QuarantineState IncludeQuarantineDatas { get; set; } = QuarantineState.None;
        public bool ActifDynamique { get; set; }

        public FilterComponent()
        {
        }

        /// <summary>Filtre des journées de ventes : dates, caisses (sauf toutes) et magasins retenus.</summary>
        public static FilterComponent CreateForEntvte(RepGestionSQL.ISqlConnectionsPool Pool, TemplateObjet.ParamsControl.IParamsValues Params, DateTime DateDeb, DateTime DateFin,
                                                      bool AllCaisse, int CaisseDeb, int CaisseFin, List<string> Magasins)
        {
            return new FilterEntVte(Pool, Params, DateDeb, DateFin, AllCaisse, CaisseDeb, CaisseFin, Magasins);
        }

        /// <summary>Requête dont les tables reçoivent le filtre.</summary>
        public void FilterQuery(string Query)
        {
            _Query = Query ?? "";
        }

        /// <summary>Vide le filtre : tout est retenu.</summary>
        public void ResetFilter()
        {
            _Listes.Clear();
        }

        /// <summary>Retient toutes les lignes de l'entité.</summary>
        public void IncludeAll(string Entite)
        {
            _Listes.Remove(Entite);
        }

        /// <summary>N'en retient aucune, jusqu'aux Include qui suivent.</summary>
        public void ExcludeAll(string Entite)
        {
            _Listes[Entite] = new List<string>();
        }

        /// <summary>Retient le numéro No de l'entité (l'entité passe en liste).</summary>
        public void Include(string Entite, object No)
        {
            List<string> l;
            if (!_Listes.TryGetValue(Entite, out l)) _Listes[Entite] = l = new List<string>();
            string v = Convert.ToString(No);
            if (!l.Contains(v)) l.Add(v);
        }

        /// <summary>Le filtre en XML (vide quand tout est retenu).</summary>
        public virtual string XMLFilter
        {
            get
            {
                if (_Listes.Count == 0) return "";
                XmlDocument doc = new XmlDocument();
                XmlElement racine = doc.CreateElement("Filtre");
                doc.AppendChild(racine);
                foreach (KeyValuePair<string, List<string>> kv in _Listes)
                {
                    XmlElement e = doc.CreateElement("Entite");
                    e.SetAttribute("Nom", kv.Key);
                    foreach (string v in kv.Value)
                    {
                        XmlElement ve = doc.CreateElement("Valeur");
                        ve.InnerText = v;
                        e.AppendChild(ve);
                    }
                    racine.AppendChild(e);
                }
                return doc.OuterXml;
            }
            set
            {
                _Listes.Clear();
                if (string.IsNullOrEmpty(value) || value.Trim() == "") return;
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value);
                foreach (XmlElement e in doc.DocumentElement.SelectNodes("Entite"))
                {
                    List<string> l = new List<string>();
                    foreach (XmlElement ve in e.SelectNodes("Valeur")) l.Add(ve.InnerText);
                    _Listes[e.GetAttribute("Nom")] = l;
                }
            }
        }

        /// <summary>La condition SQL du filtre pour la requête de FilterQuery ("" sans condition).</summary>
        public virtual string SQLFilter
        {
            get
            {
                List<string> conditions = new List<string>();
                foreach (KeyValuePair<string, List<string>> kv in _Listes)
                {
                    string[] tc;
                    if (!_Entites.TryGetValue(kv.Key, out tc)) continue;
                    if (ExcludeId.Exists(x => string.Equals(x, kv.Key, StringComparison.OrdinalIgnoreCase))) continue;
                    string alias = AliasDe(tc[0]);
                    if (alias == null) continue;
                    if (kv.Value.Count == 0)
                    {
                        conditions.Add("FALSE");
                        continue;
                    }
                    List<string> valeurs = new List<string>();
                    foreach (string v in kv.Value) valeurs.Add("'" + v.Replace("'", "''") + "'");
                    conditions.Add(string.Format("{0}.{1} IN ({2})", alias, tc[1], string.Join(", ", valeurs.ToArray())));
                }
                return (conditions.Count == 0) ? "" : "(" + string.Join(" AND ", conditions.ToArray()) + ")";
            }
        }

        /// <summary>Alias (ou nom) de la table dans la requête, null si elle n'y est pas.</summary>
        private string AliasDe(string Table)
        {
            Match m = Regex.Match(_Query, @"(?:FROM|JOIN|,)\s+(?:\w+\.)?" + Regex.Escape(Table) + @"\b(?:\s+(?:AS\s+)?(?!ON\b|LEFT\b|RIGHT\b|INNER\b|JOIN\b|WHERE\b|GROUP\b|ORDER\b|FULL\b|CROSS\b)(\w+))?", RegexOptions.IgnoreCase);
            if (!m.Success) return null;
            return m.Groups[1].Success ? m.Groups[1].Value : Table;
        }
    }

    /// <summary>Filtre de l'utilisateur : ses réglages et les connexions de la base.</summary>
    public class UserFilterComponent : FilterComponent
    {
        public RepGestionSQL.ISqlConnectionsPool Pool { get; private set; }
        public TemplateObjet.ParamsControl.IParamsValues Params { get; private set; }

        public UserFilterComponent(RepGestionSQL.ISqlConnectionsPool Pool, TemplateObjet.ParamsControl.IParamsValues Params, string XMLFilter)
        {
            this.Pool = Pool;
            this.Params = Params;
            this.XMLFilter = XMLFilter;
        }

        public UserFilterComponent(RepGestionSQL.ISqlConnectionsPool Pool, TemplateObjet.ParamsControl.IParamsValues Params, string XMLFilter, string Query)
            : this(Pool, Params, XMLFilter)
        {
            FilterQuery(Query);
        }
    }
}

namespace Filters.Extractor.Filters
{
    /// <summary>Lignes en quarantaine retenues par un filtre.</summary>
    public enum QuarantineState
    {
        None = 0,
        NoQuarantine = 1,
        Exclusive = 2
    }
}
