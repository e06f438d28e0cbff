/*
 * Loads a store's objectives for an inclusive date range and indexes them by sale date for direct
 * lookup.
 */
namespace GestionBase.ClassWrite
{
    using RepGestionSQL;
    using System;
    using System.Collections.Generic;

    public class TObjectifs : TClassWrites<TObjectif>
    {
        private Dictionary<DateTime, TObjectif> _HashCache = new Dictionary<DateTime, TObjectif>();

        public static TObjectifs CreateObjectifs(string No_Mag, DateTime PeriodStart, DateTime PeriodEnd, SQLDirectReader Source)
        {
            TObjectifs objectifs = new TObjectifs();
            objectifs.Traitment = Source;
            // Both bounds use >= and <=, so objectives dated PeriodStart or PeriodEnd are
            // included; StringSQL.FormatSQLDate renders the dates.
            objectifs.Read(string.Format("objectif.no_magasin = '{0}' AND objectif.date_vte >= '{1}' AND objectif.date_vte <= '{2}'", EscapeLiteral(No_Mag), RepCommon.StringSQL.FormatSQLDate(PeriodStart), RepCommon.StringSQL.FormatSQLDate(PeriodEnd)));
            foreach (TObjectif objectif in objectifs)
            {
                // Dictionary.Add throws ArgumentException if two loaded rows share the same date.
                objectifs._HashCache.Add(objectif._C_Date_Vte, objectif);
            }
            return objectifs;
        }

        private static string EscapeLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Returns null for a missing date. Keys are full DateTime values, so a lookup with a time
        /// part matches only a stored date with that same time.
        /// </summary>
        public TObjectif this[DateTime Date]
        {
            get
            {
                if (this._HashCache.ContainsKey(Date))
                {
                    return this._HashCache[Date];
                }
                return null;
            }
        }
    }
}
