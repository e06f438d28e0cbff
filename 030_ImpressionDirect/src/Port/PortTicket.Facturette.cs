/*
 * Prints a facturette for a sale by binding a FacturetteSD to this ticket port through _Sur and
 * passing it the sale and its options.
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
        public void PrintFacturette(TLigVte LigVte, OptionVente OptionVente, DesignProgress.Traitment Traitment)
        {
            _Sur(new Facturette.FacturetteSD()).Print(Traitment as ProgressTraitment, LigVte, OptionVente);
        }
    }
}
