using System;
using System.Drawing;

namespace utilitaires
{
    /// <summary>Variantes de couleurs calculées en teinte, luminosité, saturation (échelle 0 à 240).</summary>
    public static partial class Drawsplus
    {
        /// <summary>
        /// La couleur dont la luminosité et la saturation sont décalées (sur 240, bornées). Par exemple
        /// HLS_Transform(c, -50, 0) assombrit c sans toucher sa teinte.
        /// </summary>
        public static Color HLS_Transform(Color Couleur, int Luminosite, int Saturation)
        {
            double h = Couleur.GetHue() / 360.0;
            double l = Math.Max(0, Math.Min(1, Couleur.GetBrightness() + Luminosite / 240.0));
            double s = Math.Max(0, Math.Min(1, Couleur.GetSaturation() + Saturation / 240.0));
            double q = (l < 0.5) ? l * (1 + s) : l + s - l * s;
            double p = 2 * l - q;
            return Color.FromArgb(Couleur.A, _Composante(p, q, h + 1 / 3.0), _Composante(p, q, h), _Composante(p, q, h - 1 / 3.0));
        }

        /// <summary>Une variante lisible de la couleur, pour une ligne sur deux : éclaircie si elle est sombre, assombrie sinon.</summary>
        public static Color HLSSelect(Color Couleur)
        {
            return HLS_Transform(Couleur, (Couleur.GetBrightness() < 0.5f) ? 40 : -40, 0);
        }

        private static int _Composante(double p, double q, double t)
        {
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            double v = (t < 1 / 6.0) ? p + (q - p) * 6 * t : (t < 0.5) ? q : (t < 2 / 3.0) ? p + (q - p) * (2 / 3.0 - t) * 6 : p;
            return (int)Math.Round(Math.Max(0, Math.Min(1, v)) * 255);
        }
    }
}
