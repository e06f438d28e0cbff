using System;
using System.Collections.Generic;

namespace Filters
{
    public partial class FilterComponent
    {
        /// <summary>Table de chaque relation portant des dates.</summary>
        private static readonly Dictionary<string, string> _RelationsDates = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Ventes", "detvte" },
        };

        /// <summary>Filtres de dates par "Entite|Relation|Champ".</summary>
        private readonly Dictionary<string, DateFilter> _Dates = new Dictionary<string, DateFilter>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _ModeDynamique = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _CalculDynamique = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Le filtre de dates du champ de la relation de l'entité (par exemple ("Modele", "Ventes", "Date.Vte")) ;
        /// créé s'il manque et que Creer est vrai, sinon null.
        /// </summary>
        public DateFilter GetRawDateFilter(string Entite, string Relation, string Champ, bool Creer)
        {
            string cle = Entite + "|" + Relation + "|" + Champ;
            DateFilter f;
            if (!_Dates.TryGetValue(cle, out f) && Creer)
                _Dates[cle] = f = new DateFilter(Champ);
            return f;
        }

        /// <summary>Les filtres de dates ont changé : les entités qui en ont un actif passent en mode et calcul dynamiques.</summary>
        public void Invalidate()
        {
            foreach (KeyValuePair<string, DateFilter> kv in _Dates)
            {
                if (kv.Value.DateMode == FilterDateData.None) continue;
                string entite = kv.Key.Split('|')[0];
                _ModeDynamique.Add(entite);
                _CalculDynamique.Add(entite);
            }
        }

        /// <summary>L'entité est retenue (ou non) selon ses relations datées.</summary>
        public void SetModeDynamique(string Entite, bool Actif)
        {
            if (Actif) _ModeDynamique.Add(Entite); else _ModeDynamique.Remove(Entite);
        }

        /// <summary>Les relations datées de l'entité sont (ou non) recalculées à chaque requête.</summary>
        public void SetCalculDynamique(string Entite, bool Actif)
        {
            if (Actif) _CalculDynamique.Add(Entite); else _CalculDynamique.Remove(Entite);
        }

        /// <summary>
        /// Conditions des filtres de dates actifs (filtre dynamique actif, entité en mode et calcul dynamiques) sur
        /// les tables de la requête : par exemple les modèles vendus dans l'intervalle. "" sans condition.
        /// </summary>
        public string SQLDynamique()
        {
            List<string> conditions = new List<string>();
            if (!ActifDynamique) return "";
            foreach (KeyValuePair<string, DateFilter> kv in _Dates)
            {
                string[] r = kv.Key.Split('|');
                string[] tc;
                string table;
                if (!_ModeDynamique.Contains(r[0]) || !_CalculDynamique.Contains(r[0]) || !_Entites.TryGetValue(r[0], out tc) || !_RelationsDates.TryGetValue(r[1], out table)) continue;
                string date = kv.Value.SQLCondition(r[2].Replace('.', '_').ToLower());
                string alias = AliasDe(tc[0]);
                if (date == "" || alias == null) continue;
                conditions.Add(string.Format("{0}.{1} IN (SELECT {1} FROM {2} WHERE {3})", alias, tc[1], table, date));
            }
            return string.Join(" AND ", conditions.ToArray());
        }
    }
}
