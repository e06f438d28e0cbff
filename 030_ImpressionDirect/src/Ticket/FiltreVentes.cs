/*
 * Holds the selection for sales editions and turns it into a SQL condition with numbered
 * parameters. It also gives a readable period for edition headers. Dates are cut to whole days in
 * the constructor. Hour and debit bounds stay null unless the caller sets them, and they apply
 * only when the condition covers the line tables.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ImpressionDirect.Ticket
{
    /// <summary>
    /// Choix des journées de ventes d'une édition : dates, magasins, caisses, en option heures et débits.
    /// </summary>
    public class FiltreVentes
    {
        public DateTime DateDeb;
        public DateTime DateFin;
        public List<string> Magasins;
        public bool ToutesCaisses;
        public int CaisseDeb;
        public int CaisseFin;
        /// <summary>
        /// Hour and debit bounds must be set in pairs. Where checks only HeureDeb and DebitDeb,
        /// then reads the .Value of both ends.
        /// </summary>
        public TimeSpan? HeureDeb;
        public TimeSpan? HeureFin;
        public long? DebitDeb;
        public long? DebitFin;

        public FiltreVentes(DateTime DateDeb, DateTime DateFin, List<string> Magasins, bool ToutesCaisses, int CaisseDeb, int CaisseFin)
        {
            // Dropping the time makes DateDeb start at midnight. Where then ends the range just
            // before midnight of the day after DateFin.
            this.DateDeb = DateDeb.Date;
            this.DateFin = DateFin.Date;
            // A null list becomes empty, which yields an empty array in the ANY test.
            this.Magasins = Magasins ?? new List<string>();
            this.ToutesCaisses = ToutesCaisses;
            this.CaisseDeb = CaisseDeb;
            this.CaisseFin = CaisseFin;
        }

        /// <summary>
        /// Condition sur entvte e (et ligvte l, detvte d si heures ou débits), ses valeurs ajoutées à Valeurs (@p0 ...).
        /// </summary>
        public string Where(List<object> Valeurs, bool SurLignes)
        {
            StringBuilder w = new StringBuilder();
            // The range is half-open on the day after DateFin. For example, days 2 to 5 give
            // date_vte >= day 2 and < day 6, so every time on day 5 is included.
            w.Append("e.date_vte >= " + P(Valeurs, DateDeb) + " AND e.date_vte < " + P(Valeurs, DateFin.AddDays(1)));
            List<long> mags = new List<long>();
            // Blank store codes are dropped. Any other code must parse as an integer, or
            // Convert.ToInt64 throws.
            foreach (string m in Magasins)
                if (!string.IsNullOrWhiteSpace(m))
                    mags.Add(Convert.ToInt64(m));
            // All store numbers go as one array parameter compared with ANY. An empty array
            // matches no row, so an empty store list selects nothing.
            w.Append(" AND e.no_magasin = ANY(" + P(Valeurs, mags.ToArray()) + ")");
            if (!ToutesCaisses)
                w.Append(" AND e.caisse BETWEEN " + P(Valeurs, CaisseDeb) + " AND " + P(Valeurs, CaisseFin));
            // The hour filter compares only the time of d.heure. The caller's query must alias
            // detvte as d and ligvte as l when SurLignes is true.
            if (SurLignes && HeureDeb.HasValue)
                w.Append(" AND d.heure::time BETWEEN " + P(Valeurs, HeureDeb.Value) + " AND " + P(Valeurs, HeureFin.Value));
            if (SurLignes && DebitDeb.HasValue)
                w.Append(" AND l.n_debit BETWEEN " + P(Valeurs, DebitDeb.Value) + " AND " + P(Valeurs, DebitFin.Value));
            return w.ToString();
        }

        private static string P(List<object> Valeurs, object Valeur)
        {
            Valeurs.Add(Valeur);
            return "@p" + (Valeurs.Count - 1);
        }

        /// <summary>
        /// Période et caisses, pour l'en-tête des éditions.
        /// </summary>
        public string Description()
        {
            // Only the dates and the till choice are described; hour and debit filters do not
            // appear in the header.
            string s = LoadResources.LoadPack.StringLangFormat(LoadResources.LoadPack.CurrentCulture, "Du {0:d} au {1:d}", DateDeb, DateFin);
            if (ToutesCaisses)
                return s + " " + LoadResources.LoadPack.Translate("toutes caisses");
            return s + " " + LoadResources.LoadPack.StringFormat("caisses {0} à {1}", CaisseDeb, CaisseFin);
        }
    }
}
