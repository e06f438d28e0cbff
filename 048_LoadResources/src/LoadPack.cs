using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace LoadResources
{
    /// <summary>
    /// Textes, formats et images de l'application. Les textes français du code sont la langue
    /// source : aucun catalogue n'est chargé, Translate rend le texte tel qu'il est écrit.
    /// </summary>
    public static partial class LoadPack
    {
        private static CultureInfo _CurrentCulture;

        /// <summary>Culture des formats (dates, montants) ; celle du système par défaut.</summary>
        public static CultureInfo CurrentCulture
        {
            get { return _CurrentCulture ?? CultureInfo.CurrentCulture; }
            set { _CurrentCulture = value; }
        }

        /// <summary>Nom du produit, lu dans les attributs du programme lancé.</summary>
        public static string ProductName
        {
            get
            {
                var a = EntryAttribute<AssemblyProductAttribute>();
                return a != null && !string.IsNullOrEmpty(a.Product) ? a.Product : "Retail";
            }
        }

        /// <summary>Nom de l'éditeur, lu dans les attributs du programme lancé.</summary>
        public static string PublisherName
        {
            get
            {
                var a = EntryAttribute<AssemblyCompanyAttribute>();
                return a != null && !string.IsNullOrEmpty(a.Company) ? a.Company : ProductName;
            }
        }

        /// <summary>Adresse des rapports de problème.</summary>
        public static string SupportEmail = "support@mail.support.example";

        /// <summary>Version de PostgreSQL conseillée pour une installation.</summary>
        public static Version PostgreSQL_Conseillee = new Version(9, 6);

        private static T EntryAttribute<T>() where T : Attribute
        {
            Assembly asm = Assembly.GetEntryAssembly();
            return asm == null ? null : (T)Attribute.GetCustomAttribute(asm, typeof(T));
        }

        /// <summary>Rend le texte dans la langue courante (le texte source).</summary>
        public static string Translate(string text)
        {
            return text;
        }

        /// <summary>Rend le texte dans la langue de la culture donnée (le texte source).</summary>
        public static string Translate(CultureInfo culture, string text)
        {
            return text;
        }

        /// <summary>string.Format sur le texte traduit, avec la culture courante.</summary>
        public static string StringFormat(string format, params object[] args)
        {
            if (args == null || args.Length == 0) return Translate(format);
            return string.Format(CurrentCulture, Translate(format), args);
        }

        /// <summary>string.Format sur le texte traduit, avec le format donné.</summary>
        public static string StringFormat(IFormatProvider provider, string format, params object[] args)
        {
            return string.Format(provider ?? CurrentCulture, Translate(format), args);
        }

        /// <summary>string.Format dans la langue et les formats de la culture donnée.</summary>
        public static string StringLangFormat(CultureInfo culture, string format, params object[] args)
        {
            return string.Format(culture ?? CurrentCulture, Translate(culture, format), args);
        }

        /// <summary>Durée lisible : "2 h 05 min 03 s", "4 min 10 s", "12 s".</summary>
        public static string FormatDuration(TimeSpan duree)
        {
            if (duree < TimeSpan.Zero) duree = duree.Negate();
            int heures = (int)duree.TotalHours;
            if (heures > 0) return StringFormat("{0} h {1:00} min {2:00} s", heures, duree.Minutes, duree.Seconds);
            if (duree.Minutes > 0) return StringFormat("{0} min {1:00} s", duree.Minutes, duree.Seconds);
            return StringFormat("{0} s", duree.Seconds);
        }

        /// <summary>
        /// Image nommée du pack. Les images ne sont pas dans le dépôt : rend une image vide
        /// (transparente) de la taille que le nom annonce (suffixe 16, 24, 32, 48, 64), 16 sinon.
        /// </summary>
        public static Image Images(string name)
        {
            int taille = 16;
            foreach (int t in new int[] { 24, 32, 48, 64 })
                if (name != null && name.EndsWith(t.ToString())) taille = t;
            return Images(name, taille);
        }

        /// <summary>Image nommée du pack, à la taille donnée (image vide : voir Images(name)).</summary>
        public static Image Images(string name, int taille)
        {
            return new Bitmap(taille, taille, PixelFormat.Format32bppArgb);
        }

        /// <summary>Réduit l'image pour que son plus grand côté ne dépasse pas TailleMax.</summary>
        public static Image RetailImg(Image image, int TailleMax)
        {
            if (image == null) return null;
            int max = Math.Max(image.Width, image.Height);
            if (TailleMax <= 0 || max <= TailleMax) return new Bitmap(image);
            int w = Math.Max(1, image.Width * TailleMax / max);
            int h = Math.Max(1, image.Height * TailleMax / max);
            Bitmap b = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(image, 0, 0, w, h);
            }
            return b;
        }

        /// <summary>Encode l'image (PNG si aucun format n'est donné) et rend ses octets.</summary>
        public static byte[] HiResSaveImg(Image image, ImageFormat format)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                image.Save(ms, format ?? ImageFormat.Png);
                return ms.ToArray();
            }
        }
    }

    /// <summary>Texte traduisible, converti de et vers string.</summary>
    public class LString
    {
        private readonly string _Texte;

        public LString(string texte)
        {
            _Texte = texte;
        }

        public override string ToString()
        {
            return LoadPack.Translate(_Texte);
        }

        public static implicit operator LString(string texte)
        {
            return texte == null ? null : new LString(texte);
        }

        public static implicit operator string(LString texte)
        {
            return texte == null ? null : texte.ToString();
        }
    }
}
