/*
 * Holds the state of a load (the business context, read conditions keyed by lowercase alias, and a
 * progress event that read lines can raise) and the state of a save. It also holds a per-database
 * cache of table column names read from information_schema.
 */
using RepGestionBase;
using System;
using System.Collections.Generic;
using System.Data;

namespace RepMetier
{
    /// <summary>
    /// Contexte d'un chargement : le contexte métier, les conditions par alias, et un événement que
    /// les lignes lues lèvent (OnEvContexteDeLecture) pour suivre la progression.
    /// </summary>
    public class ContexteDeLecture
    {
        public class ContexteDeLectureEventArgs : EventArgs
        {
            public readonly ContexteDeLecture ContexteDeLecture;

            public ContexteDeLectureEventArgs(ContexteDeLecture ContexteDeLecture)
            {
                this.ContexteDeLecture = ContexteDeLecture;
            }
        }

        public event EventHandler EvContexteDeLecture;

        public readonly ContexteMetier ContexteMetier;
        private readonly Dictionary<string, ChampWhere> _Conditions = new Dictionary<string, ChampWhere>();

        public ContexteDeLecture(ContexteMetier ContexteMetier, ChampWhere[] Conditions)
        {
            this.ContexteMetier = ContexteMetier;
            // A null array and null entries are skipped, and a later condition for the same alias
            // replaces an earlier one. ChampWhere already lowercases aliases, which matches the
            // lookup below.
            foreach (ChampWhere c in Conditions ?? new ChampWhere[0])
                if (c != null)
                    _Conditions[c.Alias] = c;
        }

        public ChampWhere ReturnChampWhere(string Alias)
        {
            ChampWhere c;
            // The lookup lowercases the alias, so "Cli" finds a condition built for "cli". A null
            // alias is looked up as "", and no match gives null.
            return _Conditions.TryGetValue((Alias ?? "").ToLowerInvariant(), out c) ? c : null;
        }

        public void OnEvContexteDeLecture()
        {
            if (EvContexteDeLecture != null)
                EvContexteDeLecture(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Contexte d'une sauvegarde : le contexte métier qui écrit.
    /// </summary>
    public class ContexteDeSauvegarde
    {
        public readonly ContexteMetier ContexteMetier;

        public ContexteDeSauvegarde(ContexteMetier ContexteMetier)
        {
            this.ContexteMetier = ContexteMetier;
        }
    }

    /// <summary>
    /// Colonnes des tables de la base (lues une fois par base et par table).
    /// </summary>
    internal static class Schema
    {
        private static readonly Dictionary<string, HashSet<string>> _Cache = new Dictionary<string, HashSet<string>>();

        public static HashSet<string> Colonnes(IDbConnection Connexion, string Table)
        {
            // The key joins the database name and the table name, so the same table in two
            // databases is read and cached separately.
            string cle = Connexion.Database + "|" + Table;
            // The lock also covers the query, so concurrent callers wait while one of them reads
            // the schema.
            lock (_Cache)
            {
                HashSet<string> cols;
                if (_Cache.TryGetValue(cle, out cols))
                    return cols;
                cols = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                using (IDbCommand cmd = Connexion.CreateCommand())
                {
                    // Only the current schema is searched, and the table name is passed as a
                    // parameter rather than written into the SQL text.
                    cmd.CommandText = "SELECT column_name FROM information_schema.columns WHERE table_schema = current_schema() AND table_name = @t";
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "t";
                    p.Value = Table;
                    cmd.Parameters.Add(p);
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                            cols.Add(r.GetString(0));
                }
                // An empty result is not cached, so a table with no columns found is queried again
                // on each call.
                if (cols.Count > 0)
                    _Cache[cle] = cols;
                return cols;
            }
        }
    }
}
