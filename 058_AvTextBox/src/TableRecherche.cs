/*
 * Describes a searchable table by three columns (key, code, label) chosen from the database
 * schema, and runs the lookups built on them. Pour resolves a table name once and caches it. Lire
 * fetches one row by key or by code, and Liste fetches rows whose code or label contains a filter.
 * Both go through Requete, which builds the SELECT, adds the quarantine, excluded-key and caller
 * conditions, orders by code and binds values as parameters on a pooled connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using RepCommon;
using RepGestionSQL;

namespace AvTextBox
{
    /// <summary>
    /// Une table où chercher : sa clé (no_table), son code (code_table, code ou utilisateur) et
    /// son libellé (nom, libelle, lib_table, designation ou utilisateur), lus dans le schéma de la base. Les lignes en
    /// quarantaine sont écartées.
    /// </summary>
    internal class TableRecherche
    {
        /// <summary>
        /// The cache is shared by every caller and guarded by the lock in Pour; a table the schema
        /// lacks is not stored, so it is looked up again on each call.
        /// </summary>
        private static readonly Dictionary<string, TableRecherche> _Cache = new Dictionary<string, TableRecherche>(StringComparer.OrdinalIgnoreCase);

        public string Table;
        public string Cle;
        public string Code;
        public string Libelle;
        public bool Quarantaine;

        /// <summary>La table nommée, ou null si la base ne l'a pas.</summary>
        public static TableRecherche Pour(string Table)
        {
            lock (_Cache)
            {
                TableRecherche t;
                if (_Cache.TryGetValue(Table, out t))
                    return t;
                InfoTable info = SqlConnectionsPool.Default.BaseSchema.ReturnObject(Table);
                if (info == null || info.Champs.Count == 0)
                    return null;
                t = new TableRecherche();
                t.Table = info.Table;
                // Each column falls back down a chain: for magasin the key is no_magasin or else
                // the first column, the code falls back to the key, and the label to the code. A
                // one-column table therefore uses that column three times.
                t.Cle = Premier(info, "no_" + Table) ?? info.Champs[0].Nom;
                t.Code = Premier(info, "code_" + Table, "code", "utilisateur") ?? t.Cle;
                t.Libelle = Premier(info, "nom", "libelle", "lib_" + Table, "designation", "utilisateur") ?? t.Code;
                t.Quarantaine = info.Champs.ReturnObject("quarantaine") != null;
                _Cache[Table] = t;
                return t;
            }
        }

        private static string Premier(InfoTable info, params string[] noms)
        {
            foreach (string n in noms)
            {
                DescriptionChamp c = info.Champs.ReturnObject(n);
                if (c != null)
                    return c.Nom;
            }
            return null;
        }

        /// <summary>La ligne (clé, code, libellé) de la clé ou du code donné, ou null.</summary>
        public object[] Lire(string Valeur, bool ParCode, string Condition)
        {
            // By code, both sides are lowered, so the match ignores case; by key, the text must be
            // equal. Only the first row in code order is read.
            List<object[]> l = Requete(string.Format("{0}::text = @v", ParCode ? "lower(" + Code + "::text)" : Cle),
                ParCode ? Valeur.ToLowerInvariant() : Valeur, Condition, null, 1);
            return l.Count > 0 ? l[0] : null;
        }

        /// <summary>Les lignes dont le code ou le libellé contient Filtre, sauf la clé Ignore.</summary>
        public List<object[]> Liste(string Filtre, string Condition, string Ignore)
        {
            // With no filter, the WHERE only tests that the bound empty string is not null, which
            // is always true, so every row passes while @v stays referenced.
            if (string.IsNullOrEmpty(Filtre))
                return Requete("@v::text IS NOT NULL", "", Condition, Ignore, 500);
            return Liste(Filtre, Condition, Ignore, 500);
        }

        /// <summary>Comme Liste, au plus Limite lignes (0 : toutes).</summary>
        public List<object[]> Liste(string Filtre, string Condition, string Ignore, int Limite)
        {
            if (string.IsNullOrEmpty(Filtre))
                return Requete("@v::text IS NOT NULL", "", Condition, Ignore, Limite);
            // A filter such as Ab becomes %ab% and is matched against the lowered text of both
            // code and label.
            return Requete(string.Format("(lower({0}::text) LIKE @v OR lower({1}::text) LIKE @v)", Code, Libelle),
                "%" + Filtre.ToLowerInvariant() + "%", Condition, Ignore, Limite);
        }

        private List<object[]> Requete(string Where, string Valeur, string Condition, string Ignore, int Limite)
        {
            string sql = string.Format("SELECT {0}, {1}, {2} FROM {3} WHERE {4}", Cle, Code, Libelle, Table, Where);
            if (Quarantaine)
                sql += " AND quarantaine = 0";
            if (!string.IsNullOrEmpty(Ignore))
                sql += string.Format(" AND {0}::text <> @ignore", Cle);
            // The caller's condition is appended as it stands, after the other clauses and before
            // ORDER BY, so it needs its own leading AND.
            if (!string.IsNullOrEmpty(Condition))
                sql += " " + Condition;
            // A Limite of 0 or less drops the LIMIT clause.
            sql += string.Format(" ORDER BY {0}", Code) + (Limite > 0 ? " LIMIT " + Limite : "");
            List<object[]> res = new List<object[]>();
            IDbConnection c = SqlConnectionsPool.Default.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = sql;
                    Parametre(cmd, "v", Valeur);
                    if (!string.IsNullOrEmpty(Ignore))
                        Parametre(cmd, "ignore", Ignore);
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            object[] ligne = new object[3];
                            r.GetValues(ligne);
                            res.Add(ligne);
                        }
                }
            }
            finally
            {
                // This runs even when the query throws, so the borrowed connection always goes
                // back to the pool.
                SqlConnectionsPool.Default.ReleaseConnection(c);
            }
            return res;
        }

        private static void Parametre(IDbCommand cmd, string Nom, object Valeur)
        {
            IDbDataParameter p = cmd.CreateParameter();
            p.ParameterName = Nom;
            p.Value = Valeur;
            cmd.Parameters.Add(p);
        }
    }
}
