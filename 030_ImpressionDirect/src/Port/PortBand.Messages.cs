/*
 * Sends the control-band writes (cash float, bank deposit, blind deposit) to their message
 * classes, and opens the cash drawer. Each message object is bound to this port before printing.
 * OpenTiroir sends the drawer command through a CodePos on the drawer port, then writes a record
 * on the control band.
 */
using System;
using GestionBase.ClassWrite;
using Port;
using TemplateObjet;
using ImpressionDirect.BandeCaisse;
using ImpressionDirect.Ticket;

namespace ImpressionDirect
{
        /// <summary>
    /// Écritures de la bande de contrôle (fond de caisse, remises en banque).
    /// </summary>
    public partial class PortBand
    {
        /// <summary>
        /// Passing Traitment through "as ProgressTraitment" gives null when the caller's object is
        /// another kind of Traitment, and the message receives that null.
        /// </summary>
        public void PrintFondCaisse(evroBex.MetierVente.UMsgLogFondCaisse FondCaisse, DesignProgress.Traitment Traitment)
        {
            MessageFondCaisseEpson m = new MessageFondCaisseEpson();
            m.Port = this;
            m.Print(Traitment as ProgressTraitment, FondCaisse);
        }

        public void PrintRemiseBanque(decimal Montant, decimal Ancien, string Monnaies, OptionVente OptionVente, ProgressTraitment Traitment)
        {
            MessageRemiseBanqueEpson m = new MessageRemiseBanqueEpson();
            m.Port = this;
            m.Print(Traitment, Montant, Ancien, Monnaies, OptionVente);
        }

        public void PrintAveugle(decimal Montant, decimal Ancien, string Reglement, string Monnaies, OptionVente OptionVente, ProgressTraitment Traitment)
        {
            MessageRBAveugle m = new MessageRBAveugle();
            m.Port = this;
            m.Print(Traitment, Montant, Ancien, Reglement, Monnaies, OptionVente);
        }
    }

    public partial class PortTiroir
    {
        /// <summary>
        /// Ouvre le tiroir et l'écrit sur la bande de contrôle.
        /// </summary>
        public void OpenTiroir(DesignProgress.Traitment Traitment)
        {
            // The drawer command goes out through a CodePos opened and closed on this drawer port.
            CodePos c = new CodePos();
            c.Port = this;
            c.Open();
            c.Command(CodePos.OuvreTiroir);
            c.Close();
            // The drawer opens in every case. The band record is written only when PortBand has a
            // port type and a non-empty file, so an unset band port does not stop the drawer.
            if (ParamIDirect.OptionIDirect.PortBand.IsParametrage)
                new MessageTiroirEpson().Print(Traitment as ProgressTraitment);
        }
    }
}
