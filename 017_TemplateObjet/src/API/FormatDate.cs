using System;
using System.Globalization;
using System.Text.RegularExpressions;
using LoadResources;

namespace TemplateObjet.API
{
    /// <summary>Lecture de dates saisies ou importées, et dates calculées par un script.</summary>
    public static class FormatDate
    {
        private static readonly string[] _Formats =
        {
            "dd/MM/yyyy", "d/M/yyyy", "dd/MM/yy", "d/M/yy", "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss", "ddMMyyyy", "yyyyMMdd", "dd.MM.yyyy", "dd-MM-yyyy"
        };

        /// <summary>Date écrite dans l'un des formats usuels (jour avant mois), ou selon la culture courante.</summary>
        public static DateTime GetDate(string texte)
        {
            DateTime d;
            string t = (texte ?? "").Trim();
            if (DateTime.TryParseExact(t, _Formats, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
            return DateTime.Parse(t, LoadPack.CurrentCulture);
        }

        /// <summary>Date d'un script compté depuis aujourd'hui (voir ScriptDate(DateTime, string)).</summary>
        public static DateTime ScriptDate(string script)
        {
            return ScriptDate(DateTime.Today, script);
        }

        /// <summary>
        /// Date d'un script compté depuis Depart : une date fixe "jj/mm/aaaa", une date "jj/mm" (sa
        /// prochaine occurrence à partir de Depart), ou des décalages "+3j", "+2m", "+1a", "-5j"
        /// (jours, mois, ans), qui se suivent ("+1a -1j"). Un script vide rend DateTime.MinValue.
        /// </summary>
        public static DateTime ScriptDate(DateTime Depart, string script)
        {
            string s = (script ?? "").Trim().ToLower();
            if (s.Length == 0) return DateTime.MinValue;
            DateTime d;
            if (DateTime.TryParseExact(s, new[] { "dd/MM/yyyy", "d/M/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
            Match m = Regex.Match(s, @"^(\d{1,2})/(\d{1,2})$");
            if (m.Success)
            {
                d = new DateTime(Depart.Year, int.Parse(m.Groups[2].Value), int.Parse(m.Groups[1].Value));
                return d < Depart.Date ? d.AddYears(1) : d;
            }
            d = Depart.Date;
            MatchCollection parts = Regex.Matches(s, @"([+-])\s*(\d+)\s*([jmad])");
            if (parts.Count == 0 || Regex.Replace(s, @"([+-])\s*(\d+)\s*([jmad])|\s", "").Length > 0)
                throw new FormatException(LoadPack.StringFormat("Script de date incorrect : {0}", script));
            foreach (Match p in parts)
            {
                int n = int.Parse(p.Groups[2].Value) * (p.Groups[1].Value == "-" ? -1 : 1);
                switch (p.Groups[3].Value)
                {
                    case "j":
                    case "d": d = d.AddDays(n); break;
                    case "m": d = d.AddMonths(n); break;
                    case "a": d = d.AddYears(n); break;
                }
            }
            return d;
        }
    }
}
