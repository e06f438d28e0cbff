using System;
using System.Globalization;

namespace Listes
{
    public partial class BListView
    {
        /// <summary>Nombre affiché au format court (deux décimales, séparateurs de milliers) ; "" si vide.</summary>
        public static string ReturnDouble(object Valeur)
        {
            if (Valeur == null || Valeur is DBNull || Valeur.ToString().Trim() == "") return "";
            return Convert.ToDecimal(Valeur, CultureInfo.CurrentCulture).ToString("n2", CultureInfo.CurrentCulture);
        }

        /// <summary>Date affichée au format court ; "" si vide.</summary>
        public static string ReturnDate(object Valeur)
        {
            if (Valeur == null || Valeur is DBNull || Valeur.ToString().Trim() == "") return "";
            return Convert.ToDateTime(Valeur, CultureInfo.CurrentCulture).ToString("d", CultureInfo.CurrentCulture);
        }

        /// <summary>Entier affiché ; vide ou nul donne "0".</summary>
        public static string ReturnEntier0(object Valeur)
        {
            if (Valeur == null || Valeur is DBNull || Valeur.ToString().Trim() == "") return "0";
            return Convert.ToInt64(Convert.ToDecimal(Valeur, CultureInfo.CurrentCulture)).ToString(CultureInfo.CurrentCulture);
        }
    }
}
