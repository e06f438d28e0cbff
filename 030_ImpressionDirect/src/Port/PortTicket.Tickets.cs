/*
 * Prints sale tickets and prepaid-card tickets on the ticket printer, each edition bound to this
 * port by _Sur. On the drawer port, it prints a DebutTicket edition.
 */
using System;
using GestionBase.ClassWrite;
using Port;
using TemplateObjet;
using ImpressionDirect.Ticket;

namespace ImpressionDirect
{
    public partial class PortTicket
    {
        public void PrintTicket(TLigVte LigVte, OptionVente OptionVente, DesignProgress.Traitment Traitment)
        {
            _Sur(new TicketVente()).Print(Traitment as ProgressTraitment, LigVte, OptionVente);
        }
        /// <summary>
        /// The card is passed to Print before the sale and its options, and the edition receives
        /// its data in that order.
        /// </summary>
        public void TicketCartePrePayer(TCP_Carte CP_Carte, TLigVte LigVte, OptionVente OptionVente, DesignProgress.Traitment Traitment)
        {
            _Sur(new TicketCartePrePayer()).Print(Traitment as ProgressTraitment, CP_Carte, LigVte, OptionVente);
        }
    }

    public partial class PortTiroir
    {
        /// <summary>
        /// Termine le ticket en cours (pied et coupe).
        /// </summary>
        public void DebutTicket(DesignProgress.Traitment Traitment)
        {
            // This DebutTicket is bound to the drawer port itself, not to the ticket port.
            DebutTicket d = new DebutTicket();
            d.Port = this;
            d.Print(Traitment as ProgressTraitment);
        }
    }
}
