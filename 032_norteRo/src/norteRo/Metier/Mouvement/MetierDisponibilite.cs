/*
 * Reads every dispotaille row for one no_critmod into a dictionary keyed by size number, then
 * answers each size query from memory with no further database access. Load must run first, and
 * the getters only read what it stored. A size with no row gets a fresh Dispo: levels 0, dates
 * null and VracTaille false. The text overloads parse the size number to long and pass it to the
 * numeric getters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using RepGestionBase;

namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Disponibilité des tailles d'un article (table dispotaille) : niveau en vrac et en colis,
    /// dates de disponibilité et de mise en place. Une taille sans ligne n'a aucune disponibilité.
    /// </summary>
    public class MetierDisponibilite
    {
        /// <summary>
        /// Values of one row. A default instance (0, null, false) stands for a size that has no
        /// row.
        /// </summary>
        private class Dispo
        {
            public int Vrac;
            public int Pack;
            public DateTime? DateVrac;
            public DateTime? DatePack;
            public DateTime? DateMEP;
            public bool VracTaille;
        }

        /// <summary>
        /// Keyed by no_libtaille. If two rows have the same size, the one read later overwrites the
        /// earlier one.
        /// </summary>
        private readonly Dictionary<long, Dispo> _Tailles = new Dictionary<long, Dispo>();

        /// <summary>Lit la disponibilité des tailles de l'article No_CritMod.</summary>
        public static MetierDisponibilite Load(ContexteMetier Contexte, long No_CritMod)
        {
            MetierDisponibilite m = new MetierDisponibilite();
            using (IDbCommand cmd = Contexte.SqlConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT no_libtaille, typedispovrac, typedispopack, datedispovrac, datedispopack, datemep, vractaille FROM dispotaille WHERE no_critmod = @c";
                // The article number is passed as a parameter bound to @c rather than written into
                // the SQL text.
                IDbDataParameter p = cmd.CreateParameter();
                p.ParameterName = "@c";
                p.Value = No_CritMod;
                cmd.Parameters.Add(p);
                using (IDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        // A row with no size number cannot be keyed, so it is skipped.
                        if (r.IsDBNull(0)) continue;
                        // Any NULL column becomes 0 or null. VracTaille is true only when its
                        // column is not NULL and converts to true.
                        m._Tailles[Convert.ToInt64(r.GetValue(0))] = new Dispo
                        {
                            Vrac = r.IsDBNull(1) ? 0 : Convert.ToInt32(r.GetValue(1)),
                            Pack = r.IsDBNull(2) ? 0 : Convert.ToInt32(r.GetValue(2)),
                            DateVrac = r.IsDBNull(3) ? (DateTime?)null : Convert.ToDateTime(r.GetValue(3)),
                            DatePack = r.IsDBNull(4) ? (DateTime?)null : Convert.ToDateTime(r.GetValue(4)),
                            DateMEP = r.IsDBNull(5) ? (DateTime?)null : Convert.ToDateTime(r.GetValue(5)),
                            VracTaille = !r.IsDBNull(6) && Convert.ToBoolean(r.GetValue(6))
                        };
                    }
                }
            }
            return m;
        }

        private Dispo Taille(long No_LibTaille)
        {
            Dispo d;
            // On a miss, a new default Dispo is returned and not stored, so only Load adds entries
            // to the dictionary.
            return _Tailles.TryGetValue(No_LibTaille, out d) ? d : new Dispo();
        }

        public int GetDisponibiliteTypeDispoVrac(long No_LibTaille) { return Taille(No_LibTaille).Vrac; }
        public int GetDisponibiliteTypeDispoPack(long No_LibTaille) { return Taille(No_LibTaille).Pack; }

        /// <summary>La meilleure des deux disponibilités (vrac, colis) de la taille.</summary>
        public int GetDisponibiliteTypeDispoMax(long No_LibTaille)
        {
            Dispo d = Taille(No_LibTaille);
            // Example: Vrac 2 and Pack 5 give 5. A size with no row gives Max(0, 0) = 0.
            return Math.Max(d.Vrac, d.Pack);
        }

        public DateTime? GetDisponibiliteDateDispoVrac(long No_LibTaille) { return Taille(No_LibTaille).DateVrac; }
        public DateTime? GetDisponibiliteDateDispoPack(long No_LibTaille) { return Taille(No_LibTaille).DatePack; }
        public DateTime? GetDisponibiliteDateMEP(long No_LibTaille) { return Taille(No_LibTaille).DateMEP; }

        /// <summary>La taille se vend aussi en vrac.</summary>
        public bool GetDisponibiliteVracTaille(long No_LibTaille) { return Taille(No_LibTaille).VracTaille; }

        /// <summary>Même lecture, la taille donnée par son numéro en texte (0 s'il n'est pas un nombre).</summary>
        public int GetDisponibiliteTypeDispoMax(string No_LibTaille) { return GetDisponibiliteTypeDispoMax(Numero(No_LibTaille)); }
        public int GetDisponibiliteTypeDispoVrac(string No_LibTaille) { return GetDisponibiliteTypeDispoVrac(Numero(No_LibTaille)); }
        public int GetDisponibiliteTypeDispoPack(string No_LibTaille) { return GetDisponibiliteTypeDispoPack(Numero(No_LibTaille)); }
        public DateTime? GetDisponibiliteDateDispoVrac(string No_LibTaille) { return GetDisponibiliteDateDispoVrac(Numero(No_LibTaille)); }
        public DateTime? GetDisponibiliteDateDispoPack(string No_LibTaille) { return GetDisponibiliteDateDispoPack(Numero(No_LibTaille)); }
        public DateTime? GetDisponibiliteDateMEP(string No_LibTaille) { return GetDisponibiliteDateMEP(Numero(No_LibTaille)); }
        public bool GetDisponibiliteVracTaille(string No_LibTaille) { return GetDisponibiliteVracTaille(Numero(No_LibTaille)); }

        /// <summary>
        /// Any text that long.TryParse rejects, such as "12a", null or an empty value, becomes size
        /// 0. That lookup returns defaults unless a row with no_libtaille 0 was read.
        /// </summary>
        private static long Numero(string No)
        {
            long n;
            return long.TryParse(No, out n) ? n : 0;
        }
    }
}
