/*
 * GenPCheque stores the refund amount on the caller's OptionCheque and prints it on the cheque
 * port. Imprimer checks that port, buffers ESC/POS codes between Open and Close, and Close then
 * sends them in one block.
 */
using System.Collections.Generic;
using GestionBase.ClassWrite;
using Port;
using RepGestionSQL;
using LienSGBDM;

namespace ImpressionDirect
{
    /// <summary>
    /// Chèques imprimés (remboursements).
    /// </summary>
    public static class ImpressionCheque
    {
        public static void GenPCheque(decimal Montant, OptionCheque OptionCheque)
        {
            OptionCheque.Montant = Montant;
            Imprimer(ParamIDirect.OptionIDirect.PortCheque, OptionCheque);
        }

        /// <summary>
        /// Montant, bénéficiaire, lieu et date sur le chèque inséré, puis éjection.
        /// </summary>
        internal static void Imprimer(PortImpression Port, OptionCheque OptionCheque)
        {
            CodePos c = new CodePos();
            // A null Port here would fall back to the ticket printer through PortParDefaut.
            c.Port = Port;
            if (!c.IsPort())
                throw new logger.UEG_Exception(0x900002D, LoadResources.LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));
            c.Open();
            try
            {
                // The reset comes first, then the code page so the Latin-1 text prints correctly,
                // then the station select before any text.
                c.Command(CodePos.InitPrint);
                c.CommandCodePage();
                c.Command(CodePos.SelectFacturette);
                c.WriteLn(LoadResources.LoadPack.StringFormat("{0:0.00}", OptionCheque.Montant));
                c.WriteLn(OptionCheque.OrdreCheque ?? "");
                c.WriteLn(LoadResources.LoadPack.StringLangFormat(LoadResources.LoadPack.CurrentCulture, "{0} {1:d}", OptionCheque.Ville, OptionCheque.Date));
                c.Command(CodePos.EjectPaper);
            }
            finally
            {
                // Close runs in finally, so it sends whatever was buffered even when an earlier
                // write threw.
                c.Close();
            }
        }
    }
}
