using System.Collections.Generic;
using GestionBase.ClassWrite;
using Port;
using RepGestionSQL;
using LienSGBDM;

namespace ImpressionDirect
{
    /// <summary>
    /// Impressions à la fin d'une vente.
    /// </summary>
    public static class ImpressionVente
    {
        /// <summary>
        /// Imprime la vente selon Ticket (PortDef.Ticket) : le ticket sur l'imprimante ticket (rien pour
        /// SansTicket ou Facture, la facture passant par les états), puis sa copie sur la bande de contrôle
        /// si elle est paramétrée.
        /// </summary>
        public static void EditionTicketVente(TLigVte LigVte, OptionVente OptionVente, int Ticket)
        {
            OptionsIDirect o = ParamIDirect.OptionIDirect;
            if (Ticket == PortDef.Ticket.TicketVente)
                o.PortTicket.PrintTicket(LigVte, OptionVente, null);
            if (o.PortBand.IsParametrage)
                o.PortBand.PrintBandeCaisse(LigVte, OptionVente, null);
        }
    }
}
