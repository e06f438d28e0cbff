/*
 * Writes short audit messages to the journal station of an Epson-style receipt printer: a float
 * change, a bank deposit per payment type or per currency, and a drawer opening. Each class
 * implements IEditPort.Print, which reads the untyped donnees array by position and casts each
 * element, so callers must pass values in exactly the expected order and types. Every print runs
 * the same sequence on the inherited port: check the port, Open, initialise, set the code page,
 * select the journal station and font B, call DebutActionBandeB, write, switch back to the receipt
 * station, and Close in a finally block so the port is released even when writing throws.
 */
using logger;
using Port;
using TemplateObjet;
using TemplateObjet.API;
using LoadResources;


namespace ImpressionDirect.BandeCaisse
{
    /// <summary>
    /// Logs a float amount on the journal; donnees[0] must be a UMsgLogFondCaisse or the cast
    /// throws InvalidCastException.
    /// </summary>
    internal class MessageFondCaisseEpson : BCaisseEpson, IEditPort
    {
        public MessageFondCaisseEpson()
        {
        }

        public void Print(ProgressTraitment Traitment, params object[] donnees)
        {
            _Print((evroBex.MetierVente.UMsgLogFondCaisse)donnees[0]);
        }

        private void _Print(evroBex.MetierVente.UMsgLogFondCaisse UMsgLogFondCaisse)
        {
            // The availability check runs before Open and outside the try, so a misconfigured port
            // fails with UEG_Exception without opening anything and without reaching Close.
            if (!IsPort())
                throw new UEG_Exception(0x900002D, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));

            try
            {
                Open();

                // The setup commands all come before any text, so every following line uses this
                // code page, the journal station and font B.
                Command(CodePos.InitPrint);

                CommandCodePage();

                Command(CodePos.SelectBandeCaisse);

                Command(CodePos.FontBNormal);

                DebutActionBandeB();

                // Header line with the store code after M and the register after C.
                this.WriteLn(LoadPack.StringFormat("M{0}C{1} {2:d}", UMsgLogFondCaisse.CodeMagasin,
                                                         UMsgLogFondCaisse.Caisse,
                                                         UMsgLogFondCaisse.Caisse));
                string s = "";
                // An old amount of zero is printed as a first setting with one value; any other
                // old amount prints a change, where {2} is the old amount and {0} the new one, so
                // the arguments are not in reading order.
                if (UMsgLogFondCaisse.OldFondCaisse == 0)
                {
                    s = LoadPack.StringFormat("Le fond de caisse en {1} est de : {0:f}",
                                                UMsgLogFondCaisse.NewFondCaisse,
                                                FormatString.Style(UMsgLogFondCaisse.SymboleMonnaire));
                }
                else
                {
                    s = LoadPack.StringFormat("Changement du fond de caisse en {1} de {2:f} vers {0:f}",
                                               UMsgLogFondCaisse.NewFondCaisse,
                                               FormatString.Style(UMsgLogFondCaisse.SymboleMonnaire),
                                               UMsgLogFondCaisse.OldFondCaisse);
                }

                // The line is written with the journal width in font B columns passed along with
                // the text.
                this.WriteLn(s, ParamIDirect.OptionIDirect.InformationEpson.LargeurBande.PoliceB);

                // Switching back to the receipt station before Close leaves the printer on its
                // usual station for ticket output.
                Command(CodePos.SelectTicket);

            }
            finally
            {
                Close();
            }
        }
    }


    /// <summary>
    /// Same journal message for a bank deposit of one payment type; donnees holds, in order, the
    /// amount, the previous amount, the payment label, a currency string and the OptionVente.
    /// </summary>
    public class MessageRBAveugle : BCaisseEpson, IEditPort
    {
        public MessageRBAveugle()
        {
        }

        public void Print(ProgressTraitment Traitment, params object[] donnees)
        {
            _Print((decimal)donnees[0], (decimal)donnees[1], (string)donnees[2], (string)donnees[3], (OptionVente)donnees[4]);
        }
        private void _Print(decimal Montant, decimal Ancien, string reglement, string Monnaies, OptionVente OptionVente)
        {
            if (!IsPort())
                throw new UEG_Exception(0x900002D, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));

            try
            {
                Open();

                Command(CodePos.InitPrint);

                CommandCodePage();

                Command(CodePos.SelectBandeCaisse);

                Command(CodePos.FontBNormal);

                DebutActionBandeB();

                // Header uses the sale's store code, register and sale date in short date form.
                this.WriteLn(LoadPack.StringFormat("M{0}C{1} {2:d}", OptionVente.Code_Magasin,
                                                         OptionVente.Caisse,
                                                         OptionVente.Date_Vte));
                string s = "";
                // A previous amount of zero prints the deposit as a first entry; otherwise the
                // change from Ancien to Montant is printed.
                if (Ancien == 0)
                {
                    s = LoadPack.StringFormat("La remise en banque du règlement {1} est de : {0:f}",
                                                Montant, FormatString.Style(reglement));
                }
                else
                {
                    s = LoadPack.StringFormat("Changement de la remise en banque du règlement {1} de {2:f} vers {0:f}",
                                               Montant, FormatString.Style(reglement), Ancien);
                }

                this.WriteLn(s, ParamIDirect.OptionIDirect.InformationEpson.LargeurBande.PoliceB);

                Command(CodePos.SelectTicket);

            }
            finally
            {
                Close();
            }
        }
    }

    /// <summary>
    /// Same deposit message but labelled by currency; donnees has four items: amount, previous
    /// amount, currency label and OptionVente.
    /// </summary>
    internal class MessageRemiseBanqueEpson : BCaisseEpson, IEditPort
    {
        public MessageRemiseBanqueEpson()
        {
        }

        public void Print(ProgressTraitment Traitment, params object[] donnees)
        {
            _Print((decimal)donnees[0], (decimal)donnees[1], (string)donnees[2], (OptionVente)donnees[3]);
        }
        private void _Print(decimal Montant, decimal Ancien, string Monnaies, OptionVente OptionVente)
        {
            if (!IsPort())
                throw new UEG_Exception(0x900002D, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));

            try
            {
                Open();

                Command(CodePos.InitPrint);

                CommandCodePage();

                Command(CodePos.SelectBandeCaisse);

                Command(CodePos.FontBNormal);

                DebutActionBandeB();

                this.WriteLn(LoadPack.StringFormat("M{0}C{1} {2:d}", OptionVente.Code_Magasin,
                                                         OptionVente.Caisse,
                                                         OptionVente.Date_Vte));
                string s = "";
                if (Ancien == 0)
                {
                    s = LoadPack.StringFormat("La remise en banque en {1} est de : {0:f}",
                                                Montant, FormatString.Style(Monnaies));
                }
                else
                {
                    s = LoadPack.StringFormat("Changement de la remise en banque en {1} de {2:f} vers {0:f}",
                                               Montant, FormatString.Style(Monnaies), Ancien);
                }

                this.WriteLn(s, ParamIDirect.OptionIDirect.InformationEpson.LargeurBande.PoliceB);

                Command(CodePos.SelectTicket);

            }
            finally
            {
                Close();
            }
        }
    }

    /// <summary>
    /// Prints a fixed drawer-opening line on the journal; donnees is not read, so callers may pass
    /// nothing.
    /// </summary>
    internal class MessageTiroirEpson : BCaisseEpson, IEditPort
    {
        public MessageTiroirEpson()
        {
        }

        public void Print(ProgressTraitment Traitment, params object[] donnees)
        {
            if (!IsPort())
                throw new UEG_Exception(0x900002D, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));

            try
            {
                Open();

                Command(CodePos.InitPrint);

                CommandCodePage();

                Command(CodePos.SelectBandeCaisse);

                Command(CodePos.FontBNormal);

                DebutActionBandeB();

                // The text goes through LoadPack.Translate, so the printed line follows the loaded
                // language pack.
                this.WriteLn(LoadPack.Translate("Ouverture tiroir"));

                Command(CodePos.SelectTicket);

            }
            finally
            {
                Close();
            }
        }
    }


}
