using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using GestionBase.ClassWrite;
using ImpressionDirect;
using ImpressionDirect.Afficheur;
using LoadResources;
using Port;
using RepCommon;
using RepGestionBase;
using torbeZo;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Impression
{
    /// <summary>
    /// Receipt printing (030): what the till sends to its devices (sale tickets included) lands in the files the settings name.
    /// </summary>
    public class ImpressionTests : IDisposable
    {
        private readonly string _Dossier = Path.Combine(Path.GetTempPath(), "a8-" + Guid.NewGuid().ToString("N"));
        private readonly OptionsIDirect _Avant;

        public ImpressionTests()
        {
            // The user's settings as the till tests set them (VenteTests' static constructor).
            RuntimeHelpers.RunClassConstructor(typeof(Tests.Tables.VenteTests).TypeHandle);
            _Avant = ParamIDirect.OptionIDirect;
            OptionsIDirect o = new OptionsIDirect();
            o.PortTicket.SetFichier(Path.Combine(_Dossier, "ticket.prn"));
            o.PortBand.SetFichier(Path.Combine(_Dossier, "bande.prn"));
            o.PortTiroir.SetFichier(Path.Combine(_Dossier, "ticket.prn"));
            o.PortAfficheur.SetFichier(Path.Combine(_Dossier, "afficheur.txt"));
            ParamIDirect.OptionIDirect = o;
        }

        public void Dispose()
        {
            ParamIDirect.OptionIDirect = _Avant;
            if (Directory.Exists(_Dossier))
                Directory.Delete(_Dossier, true);
        }

        private string Fichier(string nom)
        {
            string f = Path.Combine(_Dossier, nom);
            return File.Exists(f) ? Encoding.GetEncoding(28591).GetString(File.ReadAllBytes(f)) : "";
        }

        private static string Montant(decimal m)
        {
            return m.ToString("0.00", LoadPack.CurrentCulture.NumberFormat);
        }

        /// <summary>
        /// A sale saved through the replicator with its lines and payment, read back as the till does.
        /// </summary>
        private static TLigVte Vente(string Magasin, string EntVte, DateTime Jour, string Reglement, decimal Rg, params TDetVte[] Details)
        {
            TLigVte.TInfoEntete entete = new TLigVte.TInfoEntete(Jour, Magasin, 1, 1, "16384");
            TLigVte.TOptionMaj option = new TLigVte.TOptionMaj(false, false, false, Jour, 2);
            TLigVte ligne = new TLigVte(entete, option);
            ligne.No_EntVte = EntVte;
            ligne.SetCarte(Assert.Single(Lire(s => LCartes.CreateOnCarte(Tests.Tables.VenteTests.Carte(new TFidelite(), Magasin, 0m), s))));
            foreach (TDetVte d in Details)
                ligne.DetVtes.Add(d);
            TModReg reg = new TModReg();
            reg.SetReglement(Lire(s => TReglement.CreateOnReglement(Reglement, Jour, s)));
            reg.Rg = Rg;
            reg.Date_Reg = Jour;
            ligne.ModRegs.Add(reg);
            string no = Envoie(ligne.InstructionWrite()).ReturnNo_Interne("ligvte");
            return Lire(s => TLigVte.CreateOnLigVte(no, "%nil%", entete, option, s));
        }

        private static TDetVte Detail(string Code, decimal Pv, int Qte)
        {
            TDetVte d = Tests.Tables.VenteTests.Detail(Pv, Qte);
            d.Code = Code;
            return d;
        }

        /// <summary>
        /// The Z ticket of one shop, day and till: ticket and article counts, turnover, totals per
        /// payment type and the cash float; another till's sale of the same day is left out.
        /// </summary>
        [Fact]
        public void ZTicketTotalsTheDayOfOneTillPerPaymentType()
        {
            DateTime jour = new DateTime(2024, 9, 3);
            string magasin = Ligne("magasin", "nom, code_magasin", Unique("Z"), 13);
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(magasin), jour, 1);
            string autre = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(magasin), jour, 2);
            Ligne("gestioncaisse", "no_entvte, fondcaisse", long.Parse(entvte), 150m);
            string especes = Ligne("reglement", "type_reg, libelle, flag", Unique("ESP"), "Especes", (int)ComportementReglement.Espece);
            string carte = Ligne("reglement", "type_reg, libelle, flag", Unique("CB"), "Carte bleue", (int)ComportementReglement.Espece);
            Vente(magasin, entvte, jour, especes, 20m, Detail("A", 10m, 2));
            Vente(magasin, entvte, jour, carte, 7m, Detail("B", 7m, 1));
            Vente(magasin, autre, jour, especes, 99m, Detail("C", 99m, 1));

            ParamIDirect.OptionIDirect.PortTicket.PrintZ(jour, jour, new List<string> { magasin }, false, 1, 1, true, false, false, new TemplateObjet.ProgressTraitment());

            string z = Fichier("ticket.prn");
            Assert.Contains("Ticket Z", z);
            Assert.Matches(@"Nombre de tickets +2\n", z);
            Assert.Matches(@"Nombre d'articles +3\n", z);
            Assert.Matches(@"Chiffre d'affaires +" + Montant(27m), z);
            Assert.Matches(@"Carte bleue \(1\) +" + Montant(7m), z);
            Assert.Matches(@"Especes \(1\) +" + Montant(20m), z);
            Assert.Matches(@"Fond de caisse +" + Montant(150m), z);
            Assert.DoesNotContain(Montant(99m), z);
        }

        /// <summary>
        /// The sales listing of a day (statistics' "Edition d'un modèle"), limited to a range of
        /// debit numbers: each line with its model's label, then the total of the lines kept.
        /// </summary>
        [Fact]
        public void SalesListingKeepsTheDebitRangeAndShowsModelLabels()
        {
            DateTime jour = new DateTime(2024, 9, 6);
            string magasin = Ligne("magasin", "nom, code_magasin", Unique("EM"), 15);
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(magasin), jour, 1);
            string modele = Ligne("modele", "code_modele, libelle", "CH01", "Chemise lin");
            string critmod = Ligne("critmod", "no_modele", long.Parse(modele));
            for (int debit = 1; debit <= 3; debit++)
            {
                string l = Ligne("ligvte", "no_entvte, n_debit", long.Parse(entvte), (long)debit);
                Scalaire("INSERT INTO detvte (no_ligvte, code, qt_vte, pvt, no_critmod) VALUES (@p0, @p1, 1, @p2, @p3)", long.Parse(l), "ART" + debit, 10m * debit, long.Parse(critmod));
            }

            ParamIDirect.OptionIDirect.PortTicket.EditionDesVente(jour, jour, new List<string> { magasin }, false, 1, 1, true,
                false, DateTime.MinValue, DateTime.MinValue, true, 2, 3, null);

            string edition = Fichier("ticket.prn");
            Assert.Contains("Edition des ventes", edition);
            Assert.DoesNotContain("ART1", edition);
            Assert.Matches(@"2 ART2 Chemise lin x1 +\D*" + Montant(20m), edition);
            Assert.Matches(@"3 ART3 Chemise lin x1 +\D*" + Montant(30m), edition);
            Assert.Matches(@"Total \(2 articles\) +\D*" + Montant(50m), edition);
        }

        /// <summary>
        /// The cash-float slip on the journal tape: a first float prints its amount, a change prints
        /// the old and the new amounts.
        /// </summary>
        [Fact]
        public void CashFloatPrintsItsFirstAmountThenItsChange()
        {
            DateTime jour = new DateTime(2024, 9, 7);
            ParamIDirect.OptionIDirect.PortBand.PrintFondCaisse(new evroBex.MetierVente.UMsgLogFondCaisse(jour, 16, 3, true, 150m, 0m, "euro"), null);
            ParamIDirect.OptionIDirect.PortBand.PrintFondCaisse(new evroBex.MetierVente.UMsgLogFondCaisse(jour, 16, 3, true, 200m, 150m, "euro"), null);

            string bande = Fichier("bande.prn").Replace("\n", " ");
            Assert.Contains(LoadPack.StringFormat("Le fond de caisse en Euro est de : {0:f}", 150m), bande);
            Assert.Contains(LoadPack.StringFormat("Changement du fond de caisse en Euro de {0:f} vers {1:f}", 150m, 200m), bande);
        }

        /// <summary>
        /// The service ticket of a service article: the service's title and text, the article, the customer and second text typed at the sale, then the cut.
        /// </summary>
        [Fact]
        public void ServiceTicketPrintsTheServiceTextWithTheCustomer()
        {
            norteRo.Metier.Vente.MetierTicketService service = new norteRo.Metier.Vente.MetierTicketService { No_Critmod = 1, Titre = "Retouche", Texte = "A retirer sous 8 jours" };
            OptionVente ov = new OptionVente();
            ov.Code_Magasin = 17;
            ov.Caisse = 2;
            ov.N_Debit = 44;
            ov.Date_Vte = new DateTime(2024, 9, 8);

            ImpressionDirect.ImpressionService.ImpressionServiceHelper.ExecuteBonService(ov, service, Detail("OURLET", 9m, 1), "C123", "Pantalon bleu");

            string ticket = Fichier("ticket.prn");
            Assert.Contains("\x1B!8Retouche\n", ticket);
            Assert.Contains("A retirer sous 8 jours\n", ticket);
            Assert.Contains("1 x OURLET\n", ticket);
            Assert.Contains("Client : C123\nPantalon bleu\n", ticket);
            Assert.Contains(LoadPack.StringFormat("M17C2D44 {0:d}", ov.Date_Vte), ticket);
            Assert.EndsWith("\x1DVB\0", ticket);
        }

        /// <summary>
        /// The deferred-payment voucher: the payment type, its amount, the debit and day of the sale,
        /// and the debit's barcode.
        /// </summary>
        [Fact]
        public void DeferredPaymentVoucherCarriesAmountDebitAndBarcode()
        {
            DateTime jour = new DateTime(2024, 9, 9);
            string differe = Ligne("reglement", "type_reg, libelle, flag", Unique("DIF"), "Paiement en 3 fois", (int)ComportementReglement.Espece);
            TReglement reg = Lire(s => TReglement.CreateOnReglement(differe, jour, s));

            ImpressionDirect.Specifique.ImpressionSpecifique.GenBonRemiseDiff(120m, reg, 57, jour);

            string bon = Fichier("ticket.prn");
            Assert.Contains("Paiement en 3 fois\n", bon);
            Assert.Contains(120m.ToString("N2", LoadPack.CurrentCulture), bon);
            Assert.Contains(LoadPack.StringFormat("Débit 57 du {0:d}", jour), bon);
            Assert.Contains("\x1Dk\x49\x04{B57", bon);
        }

        /// <summary>
        /// A refund cheque on the cheque printer: amount, payee, town and date, then the slip is ejected.
        /// </summary>
        [Fact]
        public void RefundChequePrintsAmountPayeeTownAndDate()
        {
            ParamIDirect.OptionIDirect.PortCheque.SetFichier(Path.Combine(_Dossier, "cheque.prn"));
            OptionCheque oc = new OptionCheque { OrdreCheque = "Mme Durand", Ville = "Lyon", Date = new DateTime(2024, 9, 10) };

            ImpressionCheque.GenPCheque(45.5m, oc);

            Assert.Equal("\x1B@\x1Bt\x10\x1B" + "c0\x04" + LoadPack.StringFormat("{0:0.00}", 45.5m) + "\nMme Durand\n"
                         + LoadPack.StringLangFormat(LoadPack.CurrentCulture, "Lyon {0:d}", oc.Date) + "\n\x0C", Fichier("cheque.prn"));
            Assert.Equal("", Fichier("ticket.prn"));
        }

        /// <summary>
        /// With no port set for the ticket printer, printing stops with the port error and writes nothing.
        /// </summary>
        [Fact]
        public void TicketWithoutPortRaisesThePortErrorAndWritesNothing()
        {
            ParamIDirect.OptionIDirect.PortTicket.SetFichier("");
            Assert.False(ParamIDirect.OptionIDirect.PortTicket.IsParametrage);
            Assert.Throws<logger.UEG_Exception>(() =>
                ParamIDirect.OptionIDirect.PortTicket.PrintZ(DateTime.Today, DateTime.Today, new List<string>(), true, 0, 0, false, false, false, null));
            Assert.False(Directory.Exists(_Dossier));
        }

        /// <summary>
        /// The cash drawer opens through the ticket printer (ESC p) and the opening is written on the journal tape.
        /// </summary>
        [Fact]
        public void DrawerOpensThroughThePrinterAndIsLoggedOnTheJournalTape()
        {
            ParamIDirect.OptionIDirect.PortTiroir.OpenTiroir(null);

            Assert.Equal("\x1Bp\0\x19\xFA", Fichier("ticket.prn"));
            string bande = Fichier("bande.prn");
            Assert.StartsWith("\x1B@\x1Bt\x10\x1B" + "c0\x01", bande);
            Assert.Contains("Ouverture tiroir\n", bande);
            Assert.EndsWith("\x1B" + "c0\x02", bande);
        }

        /// <summary>
        /// A bank deposit prints on the journal tape: shop, till and day, then the amount; a change
        /// of a deposit already made prints the old and the new amounts.
        /// </summary>
        [Fact]
        public void BankDepositAndItsChangeArePrintedOnTheJournalTape()
        {
            OptionVente ov = new OptionVente();
            ov.Code_Magasin = 14;
            ov.Caisse = 2;
            ov.Date_Vte = new DateTime(2024, 9, 4);
            ParamIDirect.OptionIDirect.PortBand.PrintRemiseBanque(120m, 0m, "euro", ov, null);
            ParamIDirect.OptionIDirect.PortBand.PrintAveugle(80m, 60m, "cheque", "euro", ov, null);

            string bande = Fichier("bande.prn").Replace("\n", " ");
            Assert.Contains(LoadPack.StringFormat("M14C2 {0:d}", ov.Date_Vte), bande);
            Assert.Contains(LoadPack.StringFormat("La remise en banque en Euro est de : {0:f}", 120m), bande);
            Assert.Contains(LoadPack.StringFormat("Changement de la remise en banque du règlement Cheque de {0:f} vers {1:f}", 60m, 80m), bande);
            Assert.Equal("", Fichier("ticket.prn"));
        }

        /// <summary>
        /// The customer display shows the queued sale lines in order: text above, quantity, price
        /// and line total below; the total line shows the total and what remains to pay.
        /// </summary>
        [Fact]
        public void CustomerDisplayShowsQueuedLinesAndTheTotal()
        {
            GestionAfficheur a = GestionAfficheur.AfficheurEnCours;
            a.QueueVente.Clear();
            a.ModeVente = true;
            a.QueueVente.Enqueue(new DonneeVente { Qte = 2, Prix = 12.5m, PrixTotal = 25m, Symbole = "E", Text = "Pull laine" });
            a.QueueVente.Enqueue(new DonneeVente { Total = true, PrixTotal = 25m, RestTotal = 5m, Symbole = "E", Text = "Total du debit" });
            a.Afficher();

            string affiche = Fichier("afficheur.txt");
            Assert.Equal("\x0CPull laine          \r\n2 x 12.50E    25.00E" +
                         "\x0CTotal du debit      \r\n25.00E         5.00E", affiche);
            Assert.Empty(a.QueueVente);
        }

        /// <summary>
        /// The sale ticket: the shop's name and address from table magasin, each line with its
        /// quantity and total, the total and the payment, then the paper cut; its copy goes on the journal tape.
        /// </summary>
        [Fact]
        public void SaleTicketPrintedToTheTicketFileWithItsCopyOnTheJournalTape()
        {
            DateTime jour = new DateTime(2024, 9, 2);
            string nom = Unique("Boutique");
            string magasin = Ligne("magasin", "nom, code_magasin, adresse1, code_postal, ville", nom, 12, "3 rue des Lilas", "69001", "Lyon");
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(magasin), jour, 1);
            string especes = Ligne("reglement", "type_reg, libelle, flag", Unique("ESP"), "Especes", (int)ComportementReglement.Espece);
            TLigVte vente = Vente(magasin, entvte, jour, especes, 30m, Detail("PULL01", 12.5m, 2), Detail("BONNET", 5m, 1));

            OptionVente ov = new OptionVente();
            ov.No_Magasin = magasin;
            ov.Code_Magasin = 12;
            ov.Caisse = 1;
            ov.Date_Vte = jour;
            ov.SymboleMonnaies = "EUR";
            ImpressionVente.EditionTicketVente(vente, ov, PortDef.Ticket.TicketVente);

            string ticket = Fichier("ticket.prn");
            Assert.StartsWith("\x1B@", ticket);
            Assert.Contains(nom, ticket);
            Assert.Contains("3 rue des Lilas", ticket);
            Assert.Contains("69001 Lyon", ticket);
            Assert.Matches(@"PULL01\n +2 x \D*" + Regex.Escape(Montant(12.5m)) + @"\D* +\D*" + Regex.Escape(Montant(25m)), ticket);
            Assert.Matches(@"BONNET\n +1 x \D*" + Regex.Escape(Montant(5m)), ticket);
            Assert.Matches(@"TOTAL +\D*" + Regex.Escape(Montant(30m)), ticket);
            Assert.Matches(@"3 article\(s\)", ticket);
            Assert.Matches(@"\nEspeces +\D*" + Regex.Escape(Montant(30m)), ticket);
            Assert.Contains("EUR", ticket);
            Assert.EndsWith("\x1DVB\0", ticket);

            string bande = Fichier("bande.prn");
            Assert.Contains("\x1B" + "c0\x01", bande);
            Assert.Contains("M12C1D1", bande);
            Assert.Contains("BONNET x1", bande);
        }

        /// <summary>
        /// The prepaid-card ticket: the card title, its value, its validity, the return code and the
        /// card's barcode, then the paper cut.
        /// </summary>
        [Fact]
        public void PrepaidCardTicketShowsValueValidityAndBarcode()
        {
            string magasin = Ligne("magasin", "nom", Unique("mag"));
            OptionCPXml xml = new OptionCPXml();
            xml.OptionCP = new OptionCP { TypeValidite = Validite.Offset, NombreDeJour = 30 };
            string param = Ligne("cp_param", "libelle, paramobject", Unique("cadeau"), xml.ToXml());
            Scalaire("INSERT INTO cp_magasin (no_cp_param, no_magasin) VALUES (@p0, @p1)", long.Parse(param), long.Parse(magasin));
            DateTime jour = new DateTime(2024, 9, 5);
            TCP_Param lu = Lire(s => TCP_Param.CreateCP_Param(param, s));
            TCP_Carte carte = TCP_Carte.CreateCP_Carte(lu.OptionCarte, param, 50m, jour, jour, "98ab", "", null);
            string no = Envoie(carte.InstructionWrite()).ReturnNo_Interne("cp_carte");
            TCP_Carte relue = Lire(s => TCP_Carte.CreateCP_Carte(no, s));

            OptionVente ov = new OptionVente();
            ov.No_Magasin = magasin;
            ov.SymboleMonnaies = "EUR";
            ParamIDirect.OptionIDirect.TitreCP_Carte = "Carte cadeau";
            ParamIDirect.OptionIDirect.PortTicket.TicketCartePrePayer(relue, null, ov, null);

            string ticket = Fichier("ticket.prn");
            Assert.Contains("Carte cadeau", ticket);
            Assert.Contains(Montant(50m), ticket);
            Assert.Contains(LoadPack.StringFormat("Valable du {0:d} au {1:d}", jour, jour.AddDays(30)), ticket);
            Assert.Contains("\x1Dk\x49", ticket);
            Assert.Contains("{B" + relue.CodeBarre.Code, ticket);
            Assert.EndsWith("\x1DVB\0", ticket);
        }

        /// <summary>
        /// The invoice slip the till prints when the ticket mode is invoice: the customer of the card,
        /// the day, each line with its model, the payment's short label, the total and the debit
        /// number, then the slip is ejected.
        /// </summary>
        [Fact]
        public void InvoiceSlipShowsCustomerLinesPaymentTotalAndDebit()
        {
            DateTime jour = new DateTime(2024, 9, 6);
            string magasin = Ligne("magasin", "nom, code_magasin", Unique("Boutique"), 15);
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(magasin), jour, 1);
            string especes = Ligne("reglement", "type_reg, libelle, libellecourt, flag", Unique("ESP"), "Paiement en especes", "ESP COMPTANT", (int)ComportementReglement.Espece);
            string modele = Ligne("modele", "code_modele, libelle", Unique("M"), "Veste lin");
            TDetVte veste = Detail("VESTE1", 60m, 1);
            veste.No_Critmod = Ligne("critmod", "no_modele, libelle", long.Parse(modele), "Beige");
            TLigVte vente = Vente(magasin, entvte, jour, especes, 66m, veste, Detail("CEINT1", 3m, 2));
            vente.N_Debit = "4";

            OptionVente ov = new OptionVente();
            ov.No_Magasin = magasin;
            ov.Code_Magasin = 15;
            ov.Caisse = 1;
            ov.Date_Vte = jour;
            ov.SymboleMonnaies = "EUR";
            ParamIDirect.OptionIDirect.PortTicket.PrintFacturette(vente, ov, null);

            string slip = Fichier("ticket.prn");
            Assert.StartsWith("\x1B@", slip);
            Assert.Contains(vente.Carte.Membre.Nom, slip, StringComparison.OrdinalIgnoreCase);
            Assert.Contains(LoadPack.StringLangFormat(ov.Culture, "{0:d}", jour), slip);
            Assert.Contains(LoadPack.StringFormat("{0} x {1} {2:0.00}", 1, "Veste lin", 60m), slip);
            Assert.Contains(LoadPack.StringFormat("{0} x {1} {2:0.00}", 2, "CEINT1", 6m), slip);
            Assert.Contains("   Esp comptant ", slip);
            Assert.Contains(Montant(66m), slip);
            Assert.Matches(@"\s4\D*$", slip);
        }

        /// <summary>
        /// With the ticket grouped by brand, the sale ticket prints its lines in the order of their
        /// models' brand labels instead of the order they were sold in.
        /// </summary>
        [Fact]
        public void SaleTicketGroupedByBrandPrintsLinesInBrandOrder()
        {
            DateTime jour = new DateTime(2024, 9, 7);
            string magasin = Ligne("magasin", "nom, code_magasin", Unique("Boutique"), 16);
            string entvte = Ligne("entvte", "no_magasin, date_vte, caisse", long.Parse(magasin), jour, 1);
            string especes = Ligne("reglement", "type_reg, libelle, flag", Unique("ESP"), "Especes", (int)ComportementReglement.Espece);
            TDetVte zeta = Detail("ZETA01", 10m, 1);
            zeta.No_Critmod = Critmod(Ligne("marque", "libelle", "Zeta " + Unique("m")), "Pull");
            TDetVte alpha = Detail("ALPHA1", 20m, 1);
            alpha.No_Critmod = Critmod(Ligne("marque", "libelle", "Alpha " + Unique("m")), "Chemise");
            TLigVte vente = Vente(magasin, entvte, jour, especes, 30m, zeta, alpha);

            OptionVente ov = new OptionVente();
            ov.No_Magasin = magasin;
            ov.Code_Magasin = 16;
            ov.Caisse = 1;
            ov.Date_Vte = jour;
            ov.SymboleMonnaies = "EUR";
            ImpressionVente.EditionTicketVente(vente, ov, PortDef.Ticket.TicketVente);
            string avant = Fichier("ticket.prn");
            Assert.True(avant.IndexOf("ZETA01 Pull") < avant.IndexOf("ALPHA1 Chemise"));

            File.Delete(Path.Combine(_Dossier, "ticket.prn"));
            ParamIDirect.OptionIDirect.RegroupementTicket = TypeRegroupementTicket.Marque;
            ImpressionVente.EditionTicketVente(vente, ov, PortDef.Ticket.TicketVente);
            string ticket = Fichier("ticket.prn");
            Assert.True(ticket.IndexOf("ALPHA1 Chemise") >= 0 && ticket.IndexOf("ALPHA1 Chemise") < ticket.IndexOf("ZETA01 Pull"));
        }

        private static string Critmod(string Marque, string Libelle)
        {
            string modele = Ligne("modele", "code_modele, libelle, no_marque", Unique("M"), Libelle, long.Parse(Marque));
            return Ligne("critmod", "no_modele, libelle", long.Parse(modele), "Bleu");
        }

        /// <summary>
        /// Labels of receipt lines on the Eltron printer: the line numbers given are turned into the
        /// articles received on them, one label per piece, each with the article's number as barcode.
        /// </summary>
        [Fact]
        public void EltronLabelsOfReceiptLinesPrintTheirArticles()
        {
            ParamIDirect.OptionIDirect.PortEltron.SetFichier(Path.Combine(_Dossier, "eltron.prn"));
            string modele = Ligne("modele", "code_modele, libelle", Unique("M"), "Robe " + Unique("r"));
            string critmod = Ligne("critmod", "no_modele, libelle", long.Parse(modele), "Noir");
            string article = Ligne("article", "no_critmod, pva", long.Parse(critmod), 49.9m);
            string entmvt = Ligne("entmvt", "libelle", Unique("rec"));
            string ligne = Ligne("ligmvt", "no_entmvt, no_critmod", long.Parse(entmvt), long.Parse(critmod));
            // On a fresh database the line may take the article's number: the next one doesn't.
            if (ligne == article) ligne = Ligne("ligmvt", "no_entmvt, no_critmod", long.Parse(entmvt), long.Parse(critmod));
            Ligne("detmvt", "no_ligmvt, no_article, qt_liv", long.Parse(ligne), long.Parse(article), 2);

            ImpressionDirect.Eltron.OptionBons o = new ImpressionDirect.Eltron.OptionBons();
            o.TypeBon = TypeBon.Mouvement;
            o.Ligne = new List<string> { ligne };
            ParamIDirect.OptionIDirect.PortEltron.PrintEtiquetteBon(o, null);

            string epl = Fichier("eltron.prn");
            Assert.Equal(2, Regex.Matches(epl, "B20,70,0,1,2,4,60,B,\"" + article + "\"").Count);
            Assert.DoesNotContain(",B,\"" + ligne + "\"", epl);
            Assert.Contains("49.90", epl);
        }
    }
}
