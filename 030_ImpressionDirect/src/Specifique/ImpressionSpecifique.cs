/*
 * Prints a deferred-payment voucher on the ticket printer. It writes the store header, the payment
 * name and amount, the sale's debit number and date, and a barcode of the debit, then the footer
 * and the cut. The store is taken from TicketEpson._InfoTicket, that is, from the last ticket
 * started. The port is closed even when a write throws.
 */
using System;
using System.Globalization;
using GestionBase.ClassWrite;
using LoadResources;
using logger;
using Port;

namespace ImpressionDirect.Specifique
{
    /// <summary>
    /// Impressions particulières de la vente.
    /// </summary>
    public static class ImpressionSpecifique
    {
        /// <summary>
        /// Bon d'un règlement différé : le règlement, son montant, le débit et la date de la vente,
        /// le code barre du débit, puis la coupe.
        /// </summary>
        public static void GenBonRemiseDiff(decimal Montant, TReglement Reglement, long N_Debit, DateTime Date_Vte)
        {
            // This TEpson has no Port set here, so IsPort decides whether its port can be used. If
            // not, the exception is raised before anything is opened.
            TEpson t = new TEpson();
            if (!t.IsPort())
                throw new UEG_Exception(0x900002D, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));
            int largeur = ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceB;
            t.Open();
            try
            {
                OptionVente ov = new OptionVente();
                // Only the store number is filled in. DebutTicket queries the magasin table only
                // when that number is non-empty, so with no earlier ticket the address lines are
                // left out. A number that does not parse as an integer makes Convert.ToInt64
                // throw.
                ov.No_Magasin = TicketEpson._InfoTicket.No_Magasin;
                TicketEpson.DebutTicket(t, ov);
                t.Command(CodePos.Centrer);
                t.Command(CodePos.FontAGrasX2Y2);
                t.WriteLn(LoadPack.Translate("Règlement différé"));
                t.Command(CodePos.FontBNormal);
                // When the payment is null or does not read, an empty line is written so the
                // layout stays the same.
                t.WriteLn(Reglement != null && Reglement.ReadOk() ? Reglement.Libelle : "");
                t.Command(CodePos.FontAGrasX2Y2);
                // The amount uses the current culture and the configured decimals, so group
                // separators are kept. For example, 1234.5 with two decimals in an English culture
                // gives 1,234.50.
                t.WriteLn(Montant.ToString("N" + Parametre.CurrentUser.Params.Comportement.TailleDecimal, LoadPack.CurrentCulture));
                t.Command(CodePos.FontBNormal);
                t.WriteLn(LoadPack.StringLangFormat(LoadPack.CurrentCulture, "Débit {0} du {1:d}", N_Debit, Date_Vte));
                // The invariant culture keeps the barcode text to plain digits.
                t.PrintCodeBarre(N_Debit.ToString(CultureInfo.InvariantCulture));
                TicketEpson.FinTicket(t, ov);
                t.CutTicket();
            }
            finally
            {
                t.Close();
            }
        }
    }
}
