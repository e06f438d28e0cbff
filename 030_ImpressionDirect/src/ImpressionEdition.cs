using System.Collections.Generic;
using GestionBase.ClassWrite;
using Port;
using RepGestionSQL;
using LienSGBDM;

namespace ImpressionDirect
{
    /// <summary>
    /// Tickets des cartes prépayées vendues.
    /// </summary>
    public static class ImpressionEdition
    {
        /// <summary>
        /// Un ticket par carte (numéros de cp_carte).
        /// </summary>
        public static void EditerTicketCarte(TLigVte LigVte, OptionVente OptionVente, List<string> NoCartes)
        {
            foreach (string no in NoCartes)
            {
                TCP_Carte carte = TCP_Carte.CreateCP_Carte(no, new SQLDirectReader(SGBDM.ListeConnexions));
                ParamIDirect.OptionIDirect.PortTicket.TicketCartePrePayer(carte, LigVte, OptionVente, null);
            }
        }
    }
}
