/*
 * Loads, through the given reader, every cash-drawer row tied to one sale header, building the
 * filter as SQL text with the number quoted.
 */
namespace GestionBase.ClassWrite
{
    using RepGestionSQL;

    public class LGestionCaisses : TClassWrites<LGestionCaisse>
    {
        public static LGestionCaisses CreateGestionCaissesOnEntVte(string No_EntVte, SQLDirectReader Source)
        {
            LGestionCaisses caisses = new LGestionCaisses();
            caisses.Traitment = Source;
            caisses.Read("gestioncaisse.no_entvte = '" + EscapeLiteral(No_EntVte) + "'");
            return caisses;
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted literal, e.g. a'b becomes
        /// a''b; null becomes an empty literal.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
