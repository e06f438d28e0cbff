using System;

namespace Filters
{
    /// <summary>Filtre de dates sur un champ d'une relation d'une entité (par exemple la date des ventes des modèles).</summary>
    public class DateFilter
    {
        /// <summary>Champ filtré (par exemple "Date.Vte").</summary>
        public readonly string Champ;
        public FilterDateData DateMode = FilterDateData.None;
        public DateTime FirstDate = DateTime.Today;
        public DateTime LastDate = DateTime.Today;

        public DateFilter(string Champ)
        {
            this.Champ = Champ;
        }

        /// <summary>La condition SQL sur la colonne ("" sans condition).</summary>
        public string SQLCondition(string Colonne)
        {
            if (DateMode != FilterDateData.Interval)
                return "";
            return string.Format("{0} >= '{1:yyyy-MM-dd}' AND {0} < '{2:yyyy-MM-dd}'", Colonne, FirstDate, LastDate.Date.AddDays(1));
        }
    }
}
