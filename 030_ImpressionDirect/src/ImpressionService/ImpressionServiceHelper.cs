/*
 * Prints one service ticket on the Epson ticket printer. It writes a fixed sequence: header,
 * centred double-size title, wrapped body, sale line, optional client and extra text, a
 * store/till/date footer, then the closing part and the cut.
 */
using System;
using GestionBase.ClassWrite;
using LoadResources;
using logger;
using norteRo.Metier.Vente;
using Port;

namespace ImpressionDirect.ImpressionService
{
    /// <summary>
    /// Ticket de service d'un article de service vendu (table ticketservice) : titre et texte du
    /// service, l'article, le client et le second texte saisis à la vente, la date, puis la coupe.
    /// </summary>
    public static class ImpressionServiceHelper
    {
        public static void ExecuteBonService(OptionVente OptionVente, MetierTicketService Service, TDetVte DetVte, string NoClient, string Texte2)
        {
            TEpson t = new TEpson();
            if (!t.IsPort())
                throw new UEG_Exception(0x900002D, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));
            // Font B width of the ticket (56 by default in InformationEpson); every wrapped line
            // below uses it because the body is printed in font B.
            int largeur = ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceB;
            t.Open();
            try
            {
                TicketEpson.DebutTicket(t, OptionVente);
                t.Command(CodePos.Centrer);
                t.Command(CodePos.FontAGrasX2Y2);
                t.WriteLn(Service.Titre ?? "");
                // The font and alignment are reset after the title so the body wraps at the font B
                // width.
                t.Command(CodePos.FontBNormal);
                t.Command(CodePos.Gauche);
                t.WriteLn(Service.Texte ?? "", largeur);
                t.WriteLn(new string('-', largeur));
                t.WriteLn(LoadPack.StringFormat("{0} x {1}", DetVte.QT_Vte, (DetVte.Code ?? "").Trim()), largeur);
                // The client and Texte2 lines are left out when they are null, empty or only
                // spaces.
                if (!string.IsNullOrWhiteSpace(NoClient))
                    t.WriteLn(LoadPack.StringFormat("Client : {0}", NoClient.Trim()), largeur);
                if (!string.IsNullOrWhiteSpace(Texte2))
                    t.WriteLn(Texte2, largeur);
                // Formatted in the sale's culture: store code, till, debit number, short sale date
                // and the current time.
                t.WriteLn(LoadPack.StringLangFormat(OptionVente.Culture, "M{0}C{1}D{2} {3:d} {4:t}", OptionVente.Code_Magasin, OptionVente.Caisse, OptionVente.N_Debit, OptionVente.Date_Vte, DateTime.Now));
                TicketEpson.FinTicket(t, OptionVente);
                t.CutTicket();
            }
            finally
            {
                t.Close();
            }
        }
    }
}
