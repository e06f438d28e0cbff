using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

namespace RepCommon
{
    /// <summary>
    /// Conversions entre valeurs .NET et texte SQL (PostgreSQL).
    /// </summary>
    public static class StringSQL
    {
        private static readonly CultureInfo _Inv = CultureInfo.InvariantCulture;
        private static readonly string[] _FormatsDate = new string[]
        {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd",
            "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy-MM-ddTHH:mm:ss",
            "dd/MM/yyyy HH:mm:ss", "dd/MM/yyyy HH:mm", "dd/MM/yyyy", "yyyyMMdd", "yyyyMMddHHmmss"
        };

        /// <summary>
        /// Date au format SQL (yyyy-MM-dd), sans quotes.
        /// </summary>
        public static string FormatSQLDate(DateTime Date)
        {
            return Date.ToString("yyyy-MM-dd", _Inv);
        }

        /// <summary>
        /// Date et heure au format SQL (yyyy-MM-dd HH:mm:ss), sans quotes.
        /// </summary>
        public static string FormatSQLDateTime(DateTime Date)
        {
            return Date.ToString("yyyy-MM-dd HH:mm:ss", _Inv);
        }

        /// <summary>
        /// Date et heure ramenées en temps universel, au format SQL.
        /// </summary>
        public static string FormatSQLUDateTime(DateTime Date)
        {
            return FormatSQLDateTime(Date.Kind == DateTimeKind.Utc ? Date : Date.ToUniversalTime());
        }

        /// <summary>
        /// Heure au format SQL (HH:mm:ss).
        /// </summary>
        public static string FormatSQLTime(TimeSpan Heure)
        {
            return string.Format(_Inv, "{0:00}:{1:00}:{2:00}", (int)Heure.TotalHours, Heure.Minutes, Heure.Seconds);
        }

        /// <summary>
        /// Décimal au format SQL (point décimal).
        /// </summary>
        public static string FormatSQLDecimal(decimal Valeur)
        {
            return Valeur.ToString(_Inv);
        }

        /// <summary>
        /// Double au format SQL (point décimal, précision complète).
        /// </summary>
        public static string FormatSQLDouble(double Valeur)
        {
            return Valeur.ToString("R", _Inv);
        }

        /// <summary>
        /// Lit une date écrite en SQL (ou jj/mm/aaaa); "" ou null donnent DateTime.MinValue.
        /// </summary>
        public static DateTime FromSQLDateTime(string Texte)
        {
            if (string.IsNullOrEmpty(Texte) || Texte.Trim() == "") return DateTime.MinValue;
            Texte = Texte.Trim();
            DateTime d;
            if (DateTime.TryParseExact(Texte, _FormatsDate, _Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
            // Fuseau écrit par PostgreSQL (+01, +00:00)
            if (DateTime.TryParse(Texte, _Inv, DateTimeStyles.AllowWhiteSpaces, out d)) return d;
            return DateTime.Parse(Texte, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Lit une date écrite par FormatSQLUDateTime (temps universel) et la rend en heure locale.
        /// </summary>
        public static DateTime FromSQLUDateTime(string Texte)
        {
            DateTime d = FromSQLDateTime(Texte);
            if (d == DateTime.MinValue) return d;
            return DateTime.SpecifyKind(d, DateTimeKind.Utc).ToLocalTime();
        }

        /// <summary>
        /// Lit un nombre écrit en SQL (point ou virgule décimale); "" donne 0.
        /// </summary>
        public static decimal SQLToDecimal(string Texte)
        {
            if (Texte == null) return 0;
            Texte = Texte.Trim().Replace(" ", "");
            if (Texte == "") return 0;
            return decimal.Parse(Texte.Replace(',', '.'), NumberStyles.Float, _Inv);
        }

        /// <summary>
        /// Protège un texte à placer entre quotes dans une requête.
        /// </summary>
        public static string AddSlash(string Texte)
        {
            return Texte == null ? null : Texte.Replace("'", "''");
        }

        /// <summary>
        /// Liste pour une clause IN: les nombres tels quels, le reste entre quotes.
        /// </summary>
        public static string GenerationIN(IEnumerable Valeurs)
        {
            StringBuilder sb = new StringBuilder();
            foreach (object v in Valeurs)
            {
                if (sb.Length > 0) sb.Append(", ");
                if (v is int || v is long || v is short || v is byte || v is uint || v is ulong)
                    sb.Append(Convert.ToString(v, _Inv));
                else if (v is decimal) sb.Append(FormatSQLDecimal((decimal)v));
                else sb.Append('\'').Append(AddSlash(Convert.ToString(v, _Inv))).Append('\'');
            }
            // Une liste vide ne retient rien (IN (NULL)) au lieu d'écrire IN (), que PostgreSQL refuse.
            return sb.Length == 0 ? "NULL" : sb.ToString();
        }

        /// <summary>
        /// Liste pour une clause IN, chaque valeur entre quotes.
        /// </summary>
        public static string GenerationINCote(IEnumerable Valeurs)
        {
            StringBuilder sb = new StringBuilder();
            foreach (object v in Valeurs)
            {
                if (sb.Length > 0) sb.Append(", ");
                sb.Append('\'').Append(AddSlash(Convert.ToString(v, _Inv))).Append('\'');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Image stockée en texte (base64, ou bytea hexadécimal \x...); null si vide.
        /// </summary>
        public static Image ImgFromSQL(string Texte)
        {
            if (string.IsNullOrEmpty(Texte)) return null;
            byte[] Octets;
            if (Texte.StartsWith("\\x"))
            {
                Octets = new byte[(Texte.Length - 2) / 2];
                for (int i = 0; i < Octets.Length; i++)
                    Octets[i] = Convert.ToByte(Texte.Substring(2 + 2 * i, 2), 16);
            }
            else Octets = Convert.FromBase64String(Texte);
            using (MemoryStream ms = new MemoryStream(Octets))
            {
                return new Bitmap(Image.FromStream(ms));
            }
        }
    }
}
