using System;
using System.Collections.Generic;

namespace Filters
{
    public partial class FilterComponent
    {
        /// <summary>Table de liaison de chaque relation entre entités.</summary>
        private static readonly Dictionary<string, string> _Relations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Receptions", "ligmvt" },
        };

        /// <summary>
        /// Retient les lignes de Entite liées par Relation à la ligne No de Table (par exemple les
        /// modèles de la réception No : Include("Modele", "Receptions", "Entmvt", No)). Le filtre
        /// la garde comme entité "Entite|Relation|Table".
        /// </summary>
        public void Include(string Entite, string Relation, string Table, object No)
        {
            Include(Entite + "|" + Relation + "|" + Table, No);
        }

        /// <summary>
        /// Conditions SQL des relations retenues sur les tables de la requête, jointes par AND
        /// ("" sans relation).
        /// </summary>
        protected string SQLRelations()
        {
            List<string> conditions = new List<string>();
            foreach (KeyValuePair<string, List<string>> kv in _Listes)
            {
                string[] r = kv.Key.Split('|');
                string[] tc, liaison;
                string lien;
                if (r.Length != 3 || !_Entites.TryGetValue(r[0], out tc) || !_Relations.TryGetValue(r[1], out lien)) continue;
                liaison = new[] { lien, "no_" + r[2].ToLower() };
                string alias = AliasDe(tc[0]);
                if (alias == null) continue;
                List<string> valeurs = new List<string>();
                foreach (string v in kv.Value) valeurs.Add("'" + v.Replace("'", "''") + "'");
                conditions.Add(valeurs.Count == 0 ? "FALSE" : string.Format("{0}.{1} IN (SELECT {1} FROM {2} WHERE {3} IN ({4}))",
                    alias, tc[1], liaison[0], liaison[1], string.Join(", ", valeurs.ToArray())));
            }
            return string.Join(" AND ", conditions.ToArray());
        }
    }
}
