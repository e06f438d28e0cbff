/*
 * Prints a prepaid-card ticket on the receipt station, along with small helpers for receipt
 * output. TicketCartePrePayer.Print takes the card, the sale line and the sale options, prints the
 * shared header and footer through TicketEpson, and between them the sale line, title, amount,
 * validity dates, return code and barcode before cutting. Its label helpers shorten a brand and
 * four category strings one character at a time, longest category first, until a line fits the
 * ticket width. DebutTicket prints a line feed, the shared footer and a cut, and TDetVteEdit
 * orders sale detail lines by group and key. Each print checks the port before opening it and
 * closes it in a finally block.
 */
using GestionBase.ClassWrite;
using Port;
using System;
using System.Globalization;
using logger;
using LoadResources;
using LienSGBDM;
using InfosReaders;
using RepGestionBase;
using TemplateObjet;

namespace ImpressionDirect.Ticket
{
    public class TicketCartePrePayer : TEpson, IEditPort
    {
        private const string NameFile = "Buffer Ticket.INT";

        /// <summary>
        /// Keeps the ProgressTraitment passed to Print.
        /// </summary>
        private ProgressTraitment _Traitement;

        public TicketCartePrePayer()
        {
        }

        /// <summary>
        /// donnees must hold a TCP_Carte, a TLigVte and an OptionVente in that order; the last two
        /// may be null, as _Print handles both cases.
        /// </summary>
        public void Print(ProgressTraitment Traitment, params object[] donnees)
        {
            this._Traitement = Traitment;
            _Print((TCP_Carte)donnees[0], (TLigVte)donnees[1], (OptionVente)donnees[2]);
        }

        private void _Print(TCP_Carte CP_Carte, TLigVte LigVte, OptionVente OptionVente)
        {
            if (!IsPort())
                throw new UEG_Exception(0x900002D, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));

            try
            {
                Open();

                // Without sale options a minimal OptionVente is built for the replicator's current
                // store so the header can still be printed; the symbol then comes from that
                // store's currency and the number format from the loaded culture.
                if (OptionVente == null)
                {
                    OptionVente = new OptionVente();
                    OptionVente.No_Magasin = SGBDM.Replicateur.CurrentService.NoMagasin;
                    TicketEpson.DebutTicket(this, OptionVente);

                    _Symbole = SGBDM.Magasins.GetByNo(OptionVente.No_Magasin).Monnaie.Symbole;
                    _NumberFormatInfo = (NumberFormatInfo)LoadResources.LoadPack.CurrentCulture.NumberFormat.Clone();
                }
                else
                {
                    TicketEpson.DebutTicket(this, OptionVente);

                    //conversion devise
                    if (OptionVente.Devise == null)
                    {
                        // Without a Devise the options' SymboleMonnaies is used; with one, the
                        // currency's own symbol.
                        _Symbole = OptionVente.SymboleMonnaies.Trim();
                    }
                    else
                    {
                        _Symbole = OptionVente.Devise.Symbole.Trim();
                    }

                    _NumberFormatInfo = (NumberFormatInfo)OptionVente.Culture.NumberFormat.Clone();
                }
                // Both branches leave a cloned, writable NumberFormatInfo here; the symbol, empty
                // group separator and TailleDecimal decimals set now apply to every amount printed
                // below.
                _NumberFormatInfo.CurrencySymbol = _Symbole.Trim();
                _NumberFormatInfo.CurrencyGroupSeparator = "";
                _NumberFormatInfo.CurrencyDecimalDigits = Parametre.CurrentUser.Params.Comportement.TailleDecimal;

                Command(CodePos.FontBNormal);

                SeparateurTiketB();

                DateTime dtDernierArt = DateTime.Now;

                // OptionVente cannot be null at this point, so only a missing LigVte leads to the
                // header with the current date and time alone.
                if (OptionVente != null && LigVte != null)
                {
                    if (LigVte.DetVtes.Count > 0)
                        dtDernierArt = LigVte.DetVtes[0].Heure;

                    Command(CodePos.Centrer);
                    // Header with the seller after V, store after M, register after C and the
                    // formatted sale number after D, then the sale date and the current time in
                    // the loaded culture.
                    this.WriteLn(LoadPack.StringLangFormat(LoadPack.CurrentCulture, "V{4}M{0}C{1}D{3} {2:d} {5:t}", OptionVente.Code_Magasin
                                                            , OptionVente.Caisse
                                                            , OptionVente.Date_Vte
                                                            , RepCommon.ProcedureFormatage.PCode(Parametre.CurrentUser.Params, null, Convert.ToInt64(LigVte.N_Debit))
                                                            , OptionVente.Code_Vendeur
                                                            , System.DateTime.Now));
                }
                else
                {
                    Command(CodePos.Centrer);
                    this.WriteLn(LoadPack.StringLangFormat(LoadPack.CurrentCulture, "{0:d} {0:t}", System.DateTime.Now));
                }

                Command(CodePos.SautLigne);

                Command(CodePos.FontAGrasX2Y2);
                Command(CodePos.Centrer);
                this.WriteLn(ParamIDirect.OptionIDirect.TitreCP_Carte);

                Command(CodePos.FontBNormal);
                Command(CodePos.SautLigne);

                Command(CodePos.FontAGrasX2Y2);
                Command(CodePos.Centrer);
                // The card value is printed large with the currency format above, so a value of 50
                // shows the card's symbol and TailleDecimal decimals.
                this.WriteLn(string.Format(_NumberFormatInfo, "{0:c}", CP_Carte.Valeur));


                Command(CodePos.FontBNormal);
                Command(CodePos.SautLigne);

                // Validity is printed only when Date_Validite has been set, DateTime.MinValue
                // meaning no end date.
                if (CP_Carte.Date_Validite != DateTime.MinValue)
                {
                    Command(CodePos.Centrer);
                    this.WriteLn(LoadPack.StringFormat("Valable du {0:d} au {1:d}", CP_Carte.Date_Depart, CP_Carte.Date_Validite));
                }

                Command(CodePos.Centrer);
                // The return code is printed in readable form and then as a barcode of the same
                // code.
                this.WriteLn(LoadPack.StringFormat("Code de retour : {0}", TemplateObjet.API.FormatString.FormatageCodeBarre(CP_Carte.CodeBarre.Code)));

                this.PrintCodeBarre(CP_Carte.CodeBarre.Code);

                SeparateurTiketB();

                // The end message is optional; an empty setting prints nothing, and each newline
                // in it starts a new centred line.
                if (ParamIDirect.OptionIDirect.MessageDeFinDeTicketCP_Carte != "")
                {
                    _printMessageB(ParamIDirect.OptionIDirect.MessageDeFinDeTicketCP_Carte);
                }

                Command(CodePos.SautLigne);

                // The footer is printed before the cut so it stays on this ticket.
                TicketEpson.FinTicket(this, OptionVente);

                CutTicket();
            }
            finally
            {
                Close();
            }
        }

        /// <summary>
        /// Writes the brand and four categories on one line after decalage spaces; the length
        /// includes the four separating spaces, and when it exceeds the font-B width minus
        /// MargeDroite the excess plus one is trimmed, e.g. width 42, margin 2 and length 45 give
        /// 45 - 42 + 2 + 1 = 6 characters to remove, bringing the line to 39.
        /// </summary>
        private void PrintInfoArt(int decalage, int MargeDroite, string libMarqueRFS, string cat1, string cat2, string cat3, string cat4)
        {
            int longueurLigne = libMarqueRFS.Length + cat1.Length + cat2.Length + cat3.Length + cat4.Length + decalage+4;

            if (longueurLigne > ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceB - MargeDroite)
            {
                int aTronquer = longueurLigne - ParamIDirect.OptionIDirect.InformationEpson.LargeurTicket.PoliceB + MargeDroite + 1;
                TronqueLibelles(aTronquer, ref libMarqueRFS, ref cat1, ref cat2, ref cat3, ref cat4);

            }

            libMarqueRFS = TemplateObjet.API.FormatString.StylePrenom(libMarqueRFS);

            cat1 = TemplateObjet.API.FormatString.StylePrenom(cat1);

            cat2 = TemplateObjet.API.FormatString.StylePrenom(cat2);

            cat3 = TemplateObjet.API.FormatString.StylePrenom(cat3);

            cat4 = TemplateObjet.API.FormatString.StylePrenom(cat4);

            this.WriteLn("".PadRight(decalage) + libMarqueRFS + " " + cat1 + " " + cat2 + " " + cat3 + " " + cat4 );

        }

        /// <summary>
        /// Each pass of the loop trims one character from the longest category, then from the next
        /// one compared, then from the remaining two, and finally from libMarqueRFS; on equal
        /// lengths the later category is cut first since the tests use &gt;. Once restant reaches
        /// zero tronque does nothing, so strings later in a pass stay whole.
        /// </summary>
        private void TronqueLibelles(int nb, ref string libMarqueRFS, ref string cat1, ref string cat2, ref string cat3, ref string cat4)
        {
            int restant = nb;
            while (restant > 0)
            {
                if (cat1.Length > cat2.Length)
                {
                    if (cat1.Length > cat3.Length)
                    {
                        if (cat1.Length > cat4.Length)
                        {
                            restant -= tronque(ref cat1, restant);
                            restant -= tronque(ref cat4, restant);
                        }
                        else
                        {
                            restant -= tronque(ref cat4, restant);
                            restant -= tronque(ref cat1, restant);
                        }
                        restant -= tronque(ref cat2, restant);
                        restant -= tronque(ref cat3, restant);
                    }
                    else
                    {
                        if (cat3.Length > cat4.Length)
                        {
                            restant -= tronque(ref cat3, restant);
                            restant -= tronque(ref cat4, restant);
                        }
                        else
                        {
                            restant -= tronque(ref cat4, restant);
                            restant -= tronque(ref cat3, restant);
                        }
                        restant -= tronque(ref cat1, restant);
                        restant -= tronque(ref cat2, restant);
                    }
                }
                else
                {
                    if (cat2.Length > cat3.Length)
                    {
                        if (cat2.Length > cat4.Length)
                        {
                            restant -= tronque(ref cat2, restant);
                            restant -= tronque(ref cat4, restant);
                        }
                        else
                        {
                            restant -= tronque(ref cat4, restant);
                            restant -= tronque(ref cat2, restant);
                        }
                        restant -= tronque(ref cat1, restant);
                        restant -= tronque(ref cat3, restant);
                    }
                    else
                    {
                        if (cat3.Length > cat4.Length)
                        {
                            restant -= tronque(ref cat3, restant);
                            restant -= tronque(ref cat4, restant);
                        }
                        else
                        {
                            restant -= tronque(ref cat4, restant);
                            restant -= tronque(ref cat3, restant);
                        }
                        restant -= tronque(ref cat1, restant);
                        restant -= tronque(ref cat2, restant);
                    }
                }
                restant -= tronque(ref libMarqueRFS, restant);
            }
        }

        /// <summary>
        /// Trims one character only while restant is positive and returns how many were removed so
        /// the caller can subtract it.
        /// </summary>
        private int tronque(ref string chaine, int restant)
        {
            if (restant > 0)
            {
                return tronqueLib(ref chaine, 1);
            }
            return 0;
        }

        /// <summary>
        /// Cuts longueur + 1 characters and appends a dot, a net loss of longueur, e.g. "Chemise"
        /// with 1 becomes "Chemi." (7 to 6) and 1 is returned. A string too short for that becomes
        /// its first two characters plus a dot, and the return is its old length minus 3, so a
        /// three-character label returns 0.
        /// </summary>
        private int tronqueLib(ref string lib, int longueur)
        {
            if (longueur > 0)
            {
                if (longueur + 2 < lib.Length)
                {
                    lib = lib.Substring(0, lib.Length - longueur - 1);
                    lib = lib + ".";
                    return longueur;
                }
                else
                {
                    if (lib.Length > 1)
                    {
                        int restant = lib.Length;
                        lib = lib.Substring(0, 2);
                        lib = lib + ".";
                        return (restant - 3);
                    }
                    else return 0;
                }
            }
            else
                return 0;
        }

        /// <summary>
        /// Centres each newline-separated part of the message on its own line.
        /// </summary>
        private void _printMessageB(string message)
        {
            string[] texts = message.Split('\n');
            foreach (string text in texts)
            {
                Command(CodePos.Centrer);
                this.WriteLn(text);
            }
        }


    }

    /// <summary>
    /// Prints a line feed, the shared ticket footer for the store held in TicketEpson._InfoTicket,
    /// and a cut; donnees is ignored.
    /// </summary>
    public class DebutTicket : CodePos, IEditPort
    {
        public DebutTicket()
        {
        }

        public void Print(ProgressTraitment Traitment, params object[] donnees)
        {
            _Print();
        }

        public void _Print()
        {
            if (!IsPort())
                throw new UEG_Exception(0x900002D, LoadPack.Translate(": Erreur de paramétrage sur le port ou le port n'est pas disponible"));

            try
            {
                Open();
                Command(CodePos.SautLigne);

                OptionVente OptionVente = new OptionVente();
                OptionVente.No_Magasin = TicketEpson._InfoTicket.No_Magasin;
                TicketEpson.FinTicket(this, OptionVente);

                CutTicket();

            }
            finally
            {
                Close();
            }
        }
    }

    /// <summary>
    /// Orders sale detail lines by GroupeEdit; within a group, lines whose ReadOk is true come
    /// first sorted by No_Interne, and the others follow sorted by ID.
    /// </summary>
    public class TDetVteEdit : System.Collections.Generic.IComparer<TDetVte>
    {
        public int Compare(TDetVte x, TDetVte y)
        {
            // Different groups are ordered by GroupeEdit alone; ReadOk and the keys below only
            // break ties inside a group.
            if (x.GroupeEdit == y.GroupeEdit)
            {
                if (x.ReadOk() && !y.ReadOk())
                {
                    return -1;
                }
                else if (!x.ReadOk() && y.ReadOk())
                {
                    return 1;
                }
                else if (x.ReadOk() && y.ReadOk())
                {
                    // Converting No_Interne to a number keeps "9" before "10", which a string
                    // comparison would reverse.
                    return Convert.ToInt64(x.No_Interne).CompareTo(Convert.ToInt64(y.No_Interne));
                }
                else
                {
                    return x.ID.CompareTo(y.ID);
                }
            }
            else
                return x.GroupeEdit.CompareTo(y.GroupeEdit);

        }
    }
}
