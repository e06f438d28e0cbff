using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace TemplateObjet.API
{
    /// <summary>Mises en forme de textes (libellés, noms, codes barres) et échappements.</summary>
    public static class FormatString
    {
        /// <summary>Libellé : sans espaces autour, première lettre en majuscule, le reste en minuscules.</summary>
        public static string Style(string texte)
        {
            if (string.IsNullOrEmpty(texte)) return "";
            string t = texte.Trim().ToLower(CultureInfo.CurrentCulture);
            return t.Length == 0 ? "" : char.ToUpper(t[0], CultureInfo.CurrentCulture) + t.Substring(1);
        }

        /// <summary>Nom propre : chaque mot (séparé par espace, tiret ou apostrophe) commence par une majuscule.</summary>
        public static string StylePrenom(string texte)
        {
            if (string.IsNullOrEmpty(texte)) return "";
            StringBuilder sb = new StringBuilder(texte.Trim().ToLower(CultureInfo.CurrentCulture));
            bool debut = true;
            for (int i = 0; i < sb.Length; i++)
            {
                if (debut && char.IsLetter(sb[i])) sb[i] = char.ToUpper(sb[i], CultureInfo.CurrentCulture);
                debut = sb[i] == ' ' || sb[i] == '-' || sb[i] == '\'';
            }
            return sb.ToString();
        }

        /// <summary>Les parties non vides, sans espaces autour, séparées par une espace.</summary>
        public static string SansChaineVide(params string[] parties)
        {
            return SansChaineVide((IEnumerable<string>)parties);
        }

        public static string SansChaineVide(IEnumerable<string> parties)
        {
            List<string> l = new List<string>();
            if (parties != null)
                foreach (string p in parties)
                    if (!string.IsNullOrWhiteSpace(p)) l.Add(p.Trim());
            return string.Join(" ", l);
        }

        /// <summary>Code barres lisible : EAN 13 en "d dddddd dddddd", EAN 8 en "dddd dddd", sinon tel quel.</summary>
        public static string FormatageCodeBarre(string code)
        {
            if (code == null) return "";
            string c = code.Trim();
            if (c.Length == 13 && IsNumeric(c)) return c.Substring(0, 1) + " " + c.Substring(1, 6) + " " + c.Substring(7);
            if (c.Length == 8 && IsNumeric(c)) return c.Substring(0, 4) + " " + c.Substring(4);
            return c;
        }

        /// <summary>Vrai si le texte n'est fait que de chiffres (et n'est pas vide).</summary>
        public static bool IsNumeric(this string texte)
        {
            if (string.IsNullOrEmpty(texte)) return false;
            foreach (char c in texte)
                if (c < '0' || c > '9') return false;
            return true;
        }

        /// <summary>Remplace chacun des caractères donnés par remplacement.</summary>
        public static string Replace(string texte, char[] caracteres, char remplacement)
        {
            if (texte == null) return null;
            StringBuilder sb = new StringBuilder(texte);
            for (int i = 0; i < sb.Length; i++)
                if (Array.IndexOf(caracteres, sb[i]) >= 0) sb[i] = remplacement;
            return sb.ToString();
        }

        /// <summary>Coupe le texte à longueur caractères, le dernier étant "…".</summary>
        public static string TruncateWithGlyph(string texte, int longueur)
        {
            if (texte == null || texte.Length <= longueur) return texte;
            return longueur <= 1 ? "…".Substring(0, longueur) : texte.Substring(0, longueur - 1) + "…";
        }

        /// <summary>Texte vers HTML : caractères spéciaux échappés, sauts de ligne en &lt;br/&gt;.</summary>
        public static string Transform2HTML(string texte)
        {
            return Escape(texte, true, false, false, false).Replace("\r\n", "\n").Replace("\n", "<br/>");
        }

        /// <summary>Échappe le texte pour HTML, pour une chaîne JSON, pour XML et/ou pour une chaîne SQL.</summary>
        public static string Escape(string texte, bool Html, bool Json, bool Xml, bool Sql)
        {
            if (texte == null) return "";
            StringBuilder sb = new StringBuilder(texte.Length);
            foreach (char c in texte)
            {
                if (Json && (c == '"' || c == '\\')) sb.Append('\\').Append(c);
                else if (Json && c < ' ') sb.AppendFormat("\\u{0:x4}", (int)c);
                else if ((Html || Xml) && c == '&') sb.Append("&amp;");
                else if ((Html || Xml) && c == '<') sb.Append("&lt;");
                else if ((Html || Xml) && c == '>') sb.Append("&gt;");
                else if ((Html || Xml) && c == '"') sb.Append("&quot;");
                else if (Xml && c == '\'') sb.Append("&apos;");
                else if (Sql && c == '\'') sb.Append("''");
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }

    /// <summary>Clé de contrôle des codes EAN 13.</summary>
    public static class Ean13
    {
        public static bool Numeric(string code)
        {
            return FormatString.IsNumeric(code);
        }

        /// <summary>Clé des 12 premiers chiffres (poids 1 et 3 alternés).</summary>
        public static int CalCulKey(string code12)
        {
            int somme = 0;
            for (int i = 0; i < code12.Length; i++)
                somme += (code12[code12.Length - 1 - i] - '0') * (i % 2 == 0 ? 3 : 1);
            return (10 - somme % 10) % 10;
        }

        /// <summary>Vrai si le code a 13 chiffres et une clé juste.</summary>
        public static bool VerificationKey(string code)
        {
            if (code == null || code.Length != 13 || !Numeric(code)) return false;
            return CalCulKey(code.Substring(0, 12)) == code[12] - '0';
        }
    }
}
