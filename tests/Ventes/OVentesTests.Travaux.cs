using System;
using System.Linq;
using System.Windows.Forms;
using AvForm;
using GestionBase.ClassWrite;
using LienSGBDM;
using Xunit;

namespace Tests.Ventes
{
    /// <summary>The jobs of the point of sale, each from the key or handler its window wires.</summary>
    public partial class OVentesTests
    {
        /// <summary>
        /// F7 opens the article help; the article found by its model's name and chosen goes into
        /// the search field, and Tab there adds its line at the article's price.
        /// </summary>
        [Fact]
        public void ArticleChosenInTheSearchHelpIsAddedByTab()
        {
            Caisse c = Ouvrir();
            try
            {
                long article;
                string code = Article(c, "Veste", 45m, out article);
                Assert.True(Touche(c, Keys.F7));
                GestionVteBis.AideArticle aide = Fenetre<GestionVteBis.AideArticle>("article help");
                aide.Chercher("veste " + c.Cle);
                ListView liste = aide.Controls.OfType<ListView>().Single();
                ListViewItem trouve = Assert.Single(liste.Items.Cast<ListViewItem>());
                Assert.Equal(code, trouve.Text);
                trouve.Selected = true;
                aide.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                Attendre(() => c.Fenetre.ValeurRecherche == code, "code in the search field");

                // Tab in the search field adds the article whose code the help put there.
                Scanner(c, c.Fenetre.ValeurRecherche);
                Attendre(() => c.Debit.DetVtes.Count == 1, "article line");
                Assert.Equal(article.ToString(), c.Debit.DetVtes[0].Article.No_Interne);
                Assert.Equal(45m, c.Debit.DetVtes[0].PVT);
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// The quantity typed on a line multiplies its total, a 25 % discount typed on another
        /// lowers its price, and a 10 % ticket discount (a discount payment) comes off the lines'
        /// total; all of it lands with the saved ticket.
        /// </summary>
        [Fact]
        public void QuantityLineDiscountAndTicketDiscountLandWithTheTicket()
        {
            Caisse c = Ouvrir();
            try
            {
                long a, b;
                string codeA = Article(c, "Chemise", 20m, out a);
                string codeB = Article(c, "Cravate", 10m, out b);
                long remise = Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)RepCommon.ComportementReglement.RemiseJour, c.Monnaie, "RJ" + c.Cle, "Remise du jour");
                Lire(c, codeA);
                Lire(c, codeB);
                TDetVte ligneA = c.Debit.DetVtes[0], ligneB = c.Debit.DetVtes[1];

                Saisir(c, Rang(c, ligneA), c.Fenetre.Qte, 3);
                Assert.Equal(3, ligneA.QT_Vte);
                Assert.Equal(60m, ligneA.PVT);
                Saisir(c, Rang(c, ligneB), c.Fenetre.RemSolde, 0.25m);
                Assert.Equal(7.5m, ligneB.PVT);
                Assert.Equal(67.5m, Champ<decimal>(c.Vente, "_TotalDebit"));

                c.Vente.AddReglement(remise.ToString(), 0, 10);
                Attendre(() => c.Debit.ModRegs.Count == 1, "ticket discount");
                Assert.Equal(6.75m, c.Debit.ModRegs[0].Rg);
                Assert.Equal(60.75m, Champ<decimal>(c.Vente, "_TotalDebit"));

                Payer(c);
                Assert.Equal("1 7.50|3 60.00", Convert.ToString(Valeur("SELECT string_agg(d.qt_vte || ' ' || round(d.pvt, 2), '|' ORDER BY d.qt_vte) FROM detvte d JOIN ligvte l ON l.no_ligvte = d.no_ligvte WHERE l.no_entvte = @p0", c.EntVte)));
                Assert.Equal(6.75m, Convert.ToDecimal(Valeur("SELECT m.rg FROM modreg m JOIN ligvte l ON l.no_ligvte = m.no_ligvte WHERE l.no_entvte = @p0 AND m.no_reglement = @p1", c.EntVte, remise)));
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// A cashier without the right to sell under the price validates a discounted ticket: a
        /// supervisor's password is asked, and once given the ticket is saved and the
        /// authorization logged in the supervisor's name.
        /// </summary>
        [Fact]
        public void DiscountedTicketNeedsSupervisorThenIsSaved()
        {
            string g = Guid.NewGuid().ToString("N").Substring(0, 12);
            Tests.Screens.Essai.Profil("caissier-" + g, "c", "Connexion", new Random().Next(100000, 900000), "Mag caissier " + g);
            Tests.Screens.Essai.Profil("chef-" + g, "chef", "Connexion;VersementPartiel_Consult;VersementPartiel_Change", new Random().Next(100000, 900000), "Mag chef " + g);
            SGBDM.Replicateur = new ReplicateurLocal(SGBDM.ListeConnexions, "caissier-" + g);
            Caisse c = null;
            try
            {
                c = Ouvrir();
                long a;
                Lire(c, Article(c, "Gilet", 40m, out a));
                Saisir(c, 0, c.Fenetre.RemSolde, 0.5m);
                c.Vente.AddReglement(c.Especes.ToString(), 20m);
                Attendre(() => c.Debit.ModRegs.Count == 1, "cash payment");

                // While the password is asked, a note beside the search field says why.
                _TypesAttendus.Add(typeof(VCtrlHotSpot));
                Assert.False(c.Vente.FinDeDebit());
                FormPW pw = Fenetre<FormPW>("supervisor's password");
                Assert.Equal(0L, Convert.ToInt64(Valeur("SELECT count(*) FROM ligvte WHERE no_entvte = @p0", c.EntVte)));
                pw.Saisir("chef-" + g, "chef");
                Assert.True(pw.Valider());
                Attendre(() => Convert.ToInt64(Valeur("SELECT count(*) FROM ligvte WHERE no_entvte = @p0", c.EntVte)) == 1, "ticket saved");
                Assert.Equal(20m, Convert.ToDecimal(Valeur("SELECT d.pvt FROM detvte d JOIN ligvte l ON l.no_ligvte = d.no_ligvte WHERE l.no_entvte = @p0", c.EntVte)));
                Assert.Contains("chef-" + g, Convert.ToString(Valeur("SELECT string_agg(message, ' ') FROM detlog WHERE message LIKE @p0", "%chef-" + g + "%")));
            }
            finally
            {
                if (c != null) Fermer(c);
                SGBDM.Replicateur = null;
            }
        }

        /// <summary>
        /// A cashier who may sell (Vente_Fast, Vente_Force), even an article out of stock
        /// (STOCK_INSUFFISNT), but not below zero stock sells one of an article whose stock is 0:
        /// raising its quantity in the quantity cell (AlerteStockNegatif), then by a factor
        /// (Vente_Fast_Stock_Negatif), asks the supervisor's password each time, and the quantity
        /// stays until it is given.
        /// </summary>
        [Fact]
        public void QuantityOrFactorOnALineWithNoStockLeftNeedsTheNegativeStockRight()
        {
            string g = Guid.NewGuid().ToString("N").Substring(0, 12);
            Tests.Screens.Essai.Profil("caissier-" + g, "c", "Connexion;Vente_Fast;Vente_Force;STOCK_INSUFFISNT;STOCK_INSUFFISNT_NO", new Random().Next(100000, 900000), "Mag caissier " + g);
            Tests.Screens.Essai.Profil("chef-" + g, "chef", "Connexion;AlerteStockNegatif;Vente_Fast_Stock_Negatif;Vente_Force_Stock_Negatif", new Random().Next(100000, 900000), "Mag chef " + g);
            SGBDM.Replicateur = new ReplicateurLocal(SGBDM.ListeConnexions, "caissier-" + g);
            Caisse c = null;
            try
            {
                c = Ouvrir();
                long a;
                string code = Article(c, "Ceinture", 25m, out a);
                BaseEssai.Sql("UPDATE article SET stock = 0 WHERE no_article = @p0", a);
                Lire(c, code);
                TDetVte ligne = c.Debit.DetVtes[0];

                _TypesAttendus.Add(typeof(VCtrlHotSpot));
                Saisir(c, 0, c.Fenetre.Qte, 2);
                FormPW pw = Fenetre<FormPW>("supervisor's password for the quantity");
                Assert.Equal(1, ligne.QT_Vte);
                pw.Saisir("chef-" + g, "chef");
                Assert.True(pw.Valider());
                Attendre(() => ligne.QT_Vte == 2, "quantity changed");

                c.Fenetre.ListDetvte.Selected = 0;
                c.Vente.ChangeFactorisation(3);
                pw = Fenetre<FormPW>("supervisor's password for the factor");
                Assert.Equal(2, ligne.QT_Vte);
                pw.Saisir("chef-" + g, "chef");
                Assert.True(pw.Valider());
                Attendre(() => ligne.QT_Vte == 3, "factor applied");
            }
            finally
            {
                if (c != null) Fermer(c);
                SGBDM.Replicateur = null;
            }
        }

        /// <summary>
        /// F6 opens the customer help; the member chosen there brings his loyalty card (valid in
        /// this shop) onto the ticket, and the saved ticket carries the card.
        /// </summary>
        [Fact]
        public void CustomerChosenWithF6PutsTheCardOnTheSavedTicket()
        {
            Caisse c = Ouvrir();
            try
            {
                string carte = Tests.Tables.VenteTests.Carte(new torbeZo.TFidelite(), c.Mag.ToString(), 0m);
                string membre = Convert.ToString(Valeur("SELECT no_membre FROM carte WHERE no_carte = @p0", long.Parse(carte)));
                long a;
                Lire(c, Article(c, "Pull", 30m, out a));

                Assert.True(Touche(c, Keys.F6));
                global::Ventes.GestionVente.AideClient aide = Fenetre<global::Ventes.GestionVente.AideClient>("customer help");
                AvTextBox.AvRechFile recherche = Champ<AvTextBox.AvRechFile>(aide, "avRechClient");
                recherche.Choix = membre;
                Appel(aide, "avRechClient_DataValidated", recherche, EventArgs.Empty);
                Attendre(() => Champ<object>(aide, "_Membre") != null, "customer read");
                Appel(aide, "vSelect_Click", aide, EventArgs.Empty);
                Attendre(() => c.Vente.InfoVente.Carte != null, "card on the ticket");
                Assert.Equal(carte, c.Vente.InfoVente.Carte.No_Interne);
                Assert.Equal(membre, c.Vente.InfoVente.Membre.No_Interne);

                Payer(c);
                Assert.Equal(long.Parse(carte), Convert.ToInt64(Valeur("SELECT no_carte FROM ligvte WHERE no_entvte = @p0", c.EntVte)));
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// F9 puts the ticket on hold (saved as pending); between tickets F12 finds it before the
        /// end of day, asks whether to cancel it and, answered yes, cancels it: its lines and
        /// payments come to nothing and it is no longer pending.
        /// </summary>
        [Fact]
        public void PendingTicketCancelledBeforeTheEndOfDay()
        {
            Caisse c = Ouvrir();
            try
            {
                long a;
                Lire(c, Article(c, "Echarpe", 15m, out a));
                Assert.True(Touche(c, Keys.F9));
                Attendre(() => Convert.ToInt64(Valeur("SELECT count(*) FROM ligvte WHERE no_entvte = @p0 AND flag & 1 = 1", c.EntVte)) == 1, "ticket on hold");
                Attendre(() => Champ<global::Ventes.OVentes.PhaseDeVente>(c.Vente, "_PhaseDeVente") == global::Ventes.OVentes.PhaseDeVente.CodeCassier, "till between tickets");

                // The till's user belongs to the till's shop.
                BaseEssai.Sql("INSERT INTO profil (utilisateur, password, rights, no_magasin) VALUES (@p0, '', '*', @p1)", "caisse-" + c.Cle, c.Mag);
                SGBDM.Replicateur = new ReplicateurLocal(SGBDM.ListeConnexions, "caisse-" + c.Cle);
                // The shops an earlier test read are kept: re-read them so that this test's shop is known.
                SGBDM.Magasins = null;
                _NomsAttendus.Add("MessageBox");
                System.Windows.Forms.Timer oui = Tests.Screens.Essai.Repondre(DialogResult.Yes);
                // The end of day that follows is not gone on with (D5's FinJournee tests it).
                System.Windows.Forms.Timer non = Tests.Screens.Essai.Repondre(DialogResult.Cancel);
                try
                {
                    Assert.True(Touche(c, Keys.F12));
                    Attendre(() => Convert.ToInt64(Valeur("SELECT count(*) FROM ligvte WHERE no_entvte = @p0 AND flag & 1 = 1", c.EntVte)) == 0, "pending ticket cancelled");
                }
                finally
                {
                    oui.Stop();
                    non.Stop();
                    SGBDM.Replicateur = null;
                }
                Assert.Equal(0m, Convert.ToDecimal(Valeur("SELECT coalesce(sum(d.qt_vte * d.pvt), 0) FROM detvte d JOIN ligvte l ON l.no_ligvte = d.no_ligvte WHERE l.no_entvte = @p0", c.EntVte)));
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// A prepaid card of this shop read in the search field (its type's recognition code
        /// starts its barcode) pays the ticket up to its value; the rest is paid in cash and the
        /// saved ticket holds the card's payment.
        /// </summary>
        [Fact]
        public void PrepaidCardReadInTheSearchPaysUpToItsValue()
        {
            string prefixe = "8" + new Random().Next(100000, 999999);
            string code = prefixe + "0007";
            long carte = 0;
            Caisse c = Ouvrir(delegate (Caisse k)
            {
                torbeZo.OptionCPXml xml = new torbeZo.OptionCPXml();
                xml.OptionCP = new torbeZo.OptionCP { CodePre = true, CodeDeReconnaissance = prefixe };
                long critmod = Ligne("critmod", "no_modele, libelle", Ligne("modele", "libelle", "Carte " + k.Cle), "Carte");
                long param = Ligne("cp_param", "no_critmod, libelle, paramobject", critmod, "Cadeau " + k.Cle, xml.ToXml());
                BaseEssai.Sql("INSERT INTO cp_magasin (no_cp_param, no_magasin) VALUES (@p0, @p1)", param, k.Mag);
                Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)RepCommon.ComportementReglement.CarteBanqueInterne, k.Monnaie, "CP" + k.Cle, "Carte pré-payée");
                carte = Ligne("cp_carte", "no_code, no_cp_param, valeur, vendue, date_depart", Ligne("code", "code, type", code, 0), param, 25m, true, k.Jour.AddDays(-10));
            });
            try
            {
                long a;
                Lire(c, Article(c, "Manteau", 40m, out a));
                Scanner(c, code);
                Attendre(() => c.Debit.ModRegs.Count == 1, "card payment");
                Assert.Equal(25m, c.Debit.ModRegs[0].Rg);
                Assert.Equal(15m, Champ<decimal>(c.Vente, "_TotalDebit"));

                Payer(c);
                Assert.Equal(25m, Convert.ToDecimal(Valeur("SELECT m.rg FROM modreg m JOIN ligvte l ON l.no_ligvte = m.no_ligvte WHERE l.no_entvte = @p0 AND m.no_cp_carte = @p1", c.EntVte, carte)));
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// A credit note's barcode read in the search field pays its amount; the rest is paid in
        /// cash and the saved ticket holds the voucher's payment, the voucher marked as returned.
        /// </summary>
        [Fact]
        public void VoucherReadInTheSearchPaysItsAmount()
        {
            Caisse c = Ouvrir();
            try
            {
                Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)(RepCommon.ComportementReglement.Avoir | RepCommon.ComportementReglement.Positif), c.Monnaie, "AV" + c.Cle, "Avoir");
                TBon bon = new TBon();
                bon.Montant = 15m;
                bon.Type_Bon = RepCommon.TType_Bon.Avoir;
                bon.No_Monnaies = c.Monnaie.ToString();
                bon.Date_Emis = c.Jour.AddDays(-5);
                bon.Date_Validite = c.Jour.AddDays(30);
                bon.Code.Type = RepCommon.TInstruction.TTypeDeCode.CodeBarreMembre;
                string no = Tests.Tables.TablesTests.Envoie(bon.InstructionWrite()).ReturnNo_Interne("bon");
                string code = Convert.ToString(Valeur("SELECT co.code FROM bon b JOIN code co ON co.no_code = b.no_code WHERE b.no_bon = @p0", long.Parse(no)));
                long a;
                Lire(c, Article(c, "Robe", 50m, out a));

                Scanner(c, code);
                Attendre(() => c.Debit.ModRegs.Count == 1, "voucher payment");
                Assert.Equal(15m, c.Debit.ModRegs[0].Rg);
                Assert.Equal(35m, Champ<decimal>(c.Vente, "_TotalDebit"));

                Payer(c);
                Assert.Equal(15m, Convert.ToDecimal(Valeur("SELECT m.rg FROM modreg m JOIN ligvte l ON l.no_ligvte = m.no_ligvte WHERE l.no_entvte = @p0 AND m.no_bon = @p1", c.EntVte, long.Parse(no))));
                Assert.Equal(1, Convert.ToInt32(Valeur("SELECT n_retour FROM bon WHERE no_bon = @p0", long.Parse(no))));
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// F5 lists the shop's reservations; the one chosen is linked to the ticket and a deposit
        /// of 25 % of its total is taken (a negative deposit payment that the customer pays in
        /// cash); the saved ticket holds the link and the deposit.
        /// </summary>
        [Fact]
        public void ReservationChosenWithF5IsLinkedWithItsDeposit()
        {
            Caisse c = Ouvrir(delegate (Caisse k)
            {
                Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)RepCommon.ComportementReglement.Acompte, k.Monnaie, "AC" + k.Cle, "Acompte");
                Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)RepCommon.ComportementReglement.AcompteClient, k.Monnaie, "AR" + k.Cle, "Reprise d'acompte");
            });
            try
            {
                long reservation = Ligne("si_entcdecli", "no_magasin, typecommande, montanttotal, date_cde", c.Mag, (int)RepCommon.TypeCdeClient.Reservation, 120m, c.Jour);
                Assert.True(Touche(c, Keys.F5));
                GestionVteBis.Reservation.ListeReservation liste = Fenetre<GestionVteBis.Reservation.ListeReservation>("reservations");
                ListViewItem choisie = Assert.Single(liste.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>());
                Assert.Equal(reservation.ToString(), choisie.Text);
                choisie.Selected = true;
                liste.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();

                global::Ventes.GestionVente.GenerationAcompteResevation acompte = Fenetre<global::Ventes.GestionVente.GenerationAcompteResevation>("deposit");
                Champ<NumericUpDown>(acompte, "vP100").Value = 25;
                acompte.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                Attendre(() => c.Debit.ModRegs.Count == 1, "deposit");
                Assert.Equal(-30m, c.Debit.ModRegs[0].Rg);
                Assert.Equal(30m, Champ<decimal>(c.Vente, "_TotalDebit"));

                Payer(c);
                long ligvte = Convert.ToInt64(Valeur("SELECT no_ligvte FROM ligvte WHERE no_entvte = @p0", c.EntVte));
                Assert.Equal(reservation, Convert.ToInt64(Valeur("SELECT no_si_entcdecli FROM ligvtecdecli WHERE no_ligvte = @p0", ligvte)));
                Assert.Equal("-30 30", Convert.ToString(Valeur("SELECT string_agg(round(rg)::text, ' ' ORDER BY rg) FROM modreg WHERE no_ligvte = @p0", ligvte)));
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// With a points card (its points buy vouchers) on the ticket, F10 opens the points
        /// dialog; 100 of the card's 150 points spent on one 5.00 voucher give a gift discount of
        /// 5.00 on the ticket, which lands with it. Set back to no voucher in the dialog, it shows
        /// no points spent and the discount goes; taken again, the discount comes back once.
        /// </summary>
        [Fact]
        public void CardPointsSpentOnAVoucherGiveAGiftDiscount()
        {
            Caisse c = Ouvrir(delegate (Caisse k)
            {
                Ligne("reglement", "flag, no_monnaies, type_reg, libelle", 13 << 19, k.Monnaie, "RF" + k.Cle, "Chèque cadeau");
            });
            try
            {
                torbeZo.TPoint points = new torbeZo.TPoint { Montant = true };
                points.ActionCarte = torbeZo.TypeCarte.Bon;
                points.ListMontant.Add(new decimal[] { 5m, 100m });
                string carte = Tests.Tables.VenteTests.Carte(points, c.Mag.ToString(), 0m);
                BaseEssai.Sql("UPDATE carte SET n_point = 150 WHERE no_carte = @p0", long.Parse(carte));
                long a;
                Lire(c, Article(c, "Sac", 30m, out a));
                c.Vente.ChangeClient(Convert.ToString(Valeur("SELECT no_membre FROM carte WHERE no_carte = @p0", long.Parse(carte))));
                Attendre(() => c.Vente.InfoVente.Carte != null, "card on the ticket");

                void Bons(decimal nombre)
                {
                    Assert.True(Touche(c, Keys.F10));
                    global::Ventes.GestionVente.GestionPoint dialogue = Fenetre<global::Ventes.GestionVente.GestionPoint>("points dialog");
                    Listes.BListView montants = Champ<Listes.BListView>(dialogue, "ListPointMontant");
                    Assert.Equal(1, montants.Items.Count);
                    montants.ControlSaisies[1].Donnee = nombre;
                    Appel(dialogue, "ListPointMontant_ValideChampSaisie", montants, new Listes.EventArgsEdit(0, montants.Columns[2], montants.ControlSaisies[1]));
                    Assert.Equal(100 * (int)nombre, Champ<int>(dialogue, "_PointDepencer"));
                    Champ<Button>(dialogue, "vValiditer").PerformClick();
                }
                Bons(1m);
                Attendre(() => c.Debit.ModRegs.Count == 1, "gift discount");
                Assert.Equal(5m, c.Debit.ModRegs[0].Rg);
                Assert.Equal(25m, Champ<decimal>(c.Vente, "_TotalDebit"));
                // Set back to no voucher, the gift discount goes; taken again, it comes back once.
                Bons(0m);
                Attendre(() => Champ<decimal>(c.Vente, "_TotalDebit") == 30m, "gift discount removed");
                Bons(1m);
                Attendre(() => Champ<decimal>(c.Vente, "_TotalDebit") == 25m, "gift discount again");

                Payer(c);
                Assert.Equal("5 25", Convert.ToString(Valeur("SELECT string_agg(round(m.rg)::text, ' ' ORDER BY m.rg) FROM modreg m JOIN ligvte l ON l.no_ligvte = m.no_ligvte WHERE l.no_entvte = @p0", c.EntVte)));
                Assert.Equal(50, Convert.ToInt32(Valeur("SELECT n_point FROM carte WHERE no_carte = @p0", long.Parse(carte))));
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// With the till's cap on discounts (30 %), a 45 % discount typed on a line is cut to 30 %.
        /// </summary>
        [Fact]
        public void LineDiscountAboveTheCapIsCutToTheCap()
        {
            Caisse c = Ouvrir();
            try
            {
                long a;
                Lire(c, Article(c, "Jupe", 20m, out a));
                quaveZa.ParamVente.OptionVente.BP100Solde = true;
                quaveZa.ParamVente.OptionVente.P100Solde = 30;
                Saisir(c, Rang(c, c.Debit.DetVtes[0]), c.Fenetre.RemSolde, 0.45m);
                Assert.Equal(14m, c.Debit.DetVtes[0].PVT);
            }
            finally
            {
                quaveZa.ParamVente.OptionVente.BP100Solde = false;
                quaveZa.ParamVente.OptionVente.P100Solde = 100;
                Fermer(c);
            }
        }

        /// <summary>
        /// A card that filters by models and sub-families checks an article line in its code pass
        /// and a sub-family line in its sub-family pass; whichever pass ends first, a line that
        /// its own pass refuses stays refused.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CardFilterRefusesTheLinesOfBothPasses(bool CodesFirst)
        {
            Caisse c = Ouvrir();
            try
            {
                long a;
                Lire(c, Article(c, "Robe", 40m, out a));
                c.Vente.AddSousFamille(Ligne("sous_famille", "code_rfs, libelle", "R" + c.Cle, "Divers").ToString());
                Attendre(() => c.Debit.DetVtes.Count == 2, "sub-family line");
                string carte = Tests.Tables.VenteTests.Carte(new torbeZo.TFidelite { Filtre = true }, c.Mag.ToString(), 0m);
                c.Vente.InfoVente.Carte = Assert.Single(Tests.Tables.TablesTests.Lire(s => LCartes.CreateOnCarte(carte, s)));

                // The passes as the card check starts them, with the lists their queries give when
                // the filter keeps no model and no sub-family.
                object[] codes = { new System.Collections.Generic.List<string>(), null, null }, familles = { null, new System.Collections.Generic.List<string>(), null };
                System.Reflection.MethodInfo passe = typeof(global::Ventes.OVentes).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Single(m => m.Name == "_ListeControleCarte" && m.GetParameters().Length == 3);
                passe.Invoke(c.Vente, CodesFirst ? codes : familles);
                passe.Invoke(c.Vente, CodesFirst ? familles : codes);
                Assert.All(c.Debit.DetVtes, d => Assert.Equal(TDetVte.TOptionCarte.NonTraite, d.OptionCarte));
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// A prepaid card whose type is sold in another shop only is refused with a message, and
        /// nothing is paid.
        /// </summary>
        [Fact]
        public void PrepaidCardOfAnotherShopIsRefused()
        {
            string prefixe = "7" + new Random().Next(100000, 999999);
            Caisse c = Ouvrir(delegate (Caisse k)
            {
                torbeZo.OptionCPXml xml = new torbeZo.OptionCPXml();
                xml.OptionCP = new torbeZo.OptionCP { CodePre = true, CodeDeReconnaissance = prefixe };
                long critmod = Ligne("critmod", "no_modele, libelle", Ligne("modele", "libelle", "Carte " + k.Cle), "Carte");
                long param = Ligne("cp_param", "no_critmod, libelle, paramobject", critmod, "Cadeau " + k.Cle, xml.ToXml());
                BaseEssai.Sql("INSERT INTO cp_magasin (no_cp_param, no_magasin) VALUES (@p0, @p1)", param, Ligne("magasin", "nom", "Autre " + k.Cle));
                Ligne("cp_carte", "no_code, no_cp_param, valeur, vendue, date_depart", Ligne("code", "code, type", prefixe + "0001", 0), param, 25m, true, k.Jour.AddDays(-10));
            });
            try
            {
                long a;
                Lire(c, Article(c, "Bonnet", 12m, out a));
                Scanner(c, prefixe + "0001");
                Message("Carte pré-payée ignorée");
                Assert.Empty(c.Debit.ModRegs);
                Assert.Equal(12m, Champ<decimal>(c.Vente, "_TotalDebit"));
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// When the supervisor's password is not given (Cancel), the discounted ticket is not
        /// saved and the cashier can go on with it.
        /// </summary>
        [Fact]
        public void RefusedSupervisorLeavesTheTicketOpen()
        {
            string g = Guid.NewGuid().ToString("N").Substring(0, 12);
            Tests.Screens.Essai.Profil("caissier-" + g, "c", "Connexion", new Random().Next(100000, 900000), "Mag caissier " + g);
            SGBDM.Replicateur = new ReplicateurLocal(SGBDM.ListeConnexions, "caissier-" + g);
            Caisse c = null;
            try
            {
                c = Ouvrir();
                long a;
                Lire(c, Article(c, "Gants", 10m, out a));
                Saisir(c, 0, c.Fenetre.RemSolde, 0.5m);
                c.Vente.AddReglement(c.Especes.ToString(), 5m);
                Attendre(() => c.Debit.ModRegs.Count == 1, "cash payment");
                _TypesAttendus.Add(typeof(VCtrlHotSpot));
                Assert.False(c.Vente.FinDeDebit());
                FormPW pw = Fenetre<FormPW>("supervisor's password");
                pw.Controls.OfType<Button>().Single(b => b.DialogResult == DialogResult.Cancel).PerformClick();
                Attendre(() => c.Fenetre.ControlRecherche.Enabled, "ticket open again");
                Assert.Equal(0L, Convert.ToInt64(Valeur("SELECT count(*) FROM ligvte WHERE no_entvte = @p0", c.EntVte)));
                Assert.Equal(global::Ventes.OVentes.PhaseDeVente.Vente, Champ<global::Ventes.OVentes.PhaseDeVente>(c.Vente, "_PhaseDeVente"));
            }
            finally
            {
                if (c != null) Fermer(c);
                SGBDM.Replicateur = null;
            }
        }
    }
}
