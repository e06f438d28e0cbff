using System;
using System.Globalization;

namespace RepCommon
{
    /// <summary>
    /// Conversions des quantités vendues au mètre : une quantité y compte des morceaux de Taille
    /// centimètres, le prix de vente se donne au mètre.
    /// </summary>
    public static class ConvertionMetrique
    {
        /// <summary>Centimètres dans un mètre.</summary>
        public const int CentimetresParMetre = 100;

        /// <summary>
        /// Texte d'une quantité : le nombre de pièces, ou la longueur en mètres (Qte × Taille cm).
        /// </summary>
        public static string AfficheQte(SystemeMetrique Systeme, decimal Qte, int Taille)
        {
            if (Systeme != SystemeMetrique.Metre)
                return Qte.ToString("0.##", CultureInfo.CurrentCulture);
            if (Taille <= 0)
                Taille = 1;
            decimal metres = Qte * Taille / CentimetresParMetre;
            return metres.ToString("0.00", CultureInfo.CurrentCulture) + " m";
        }

        /// <summary>
        /// Nombre de morceaux de Taille centimètres dans l'unité de prix (1 à la pièce ; au mètre,
        /// les morceaux d'un mètre, au moins 1).
        /// </summary>
        public static int BasePv(SystemeMetrique Systeme, int Taille)
        {
            if (Systeme != SystemeMetrique.Metre || Taille <= 0)
                return 1;
            return Math.Max(1, CentimetresParMetre / Taille);
        }
    }
}
