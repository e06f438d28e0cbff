/*
 * Loads the rows linked to one sale header by reading through the given source with a no_entvte
 * filter whose value is quote-escaped.
 */
namespace GestionBase.ClassWrite
{
    using RepGestionSQL;

    public class LRemiseAveugles : TClassWrites<LRemiseAveugle>
    {
        public static LRemiseAveugles CreateRemiseAveugleOnEntVte(string No_EntVte, SQLDirectReader Source)
        {
            LRemiseAveugles aveugles = new LRemiseAveugles();
            aveugles.Traitment = Source;
            aveugles.Read("remiseaveugle.no_entvte = '" + EscapeLiteral(No_EntVte) + "'");
            return aveugles;
        }

        /// <summary>
        /// Quotes are doubled and null is treated as an empty string, so a null number builds a
        /// filter on an empty no_entvte.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
