using System;
using System.ComponentModel;
using System.Windows.Forms;
using Xunit;

namespace Tests.Ventes
{
    /// <summary>
    /// The till's code readers (045 LectureCodeBarres): a code read in the search field of the sale
    /// window, or in the customer help, finds a customer's card, a payment type or a seller.
    /// </summary>
    public partial class OVentesTests
    {
        /// <summary>A loyalty card of the shop (its member's) with its own card code; gives the code.</summary>
        private static string CarteAvecCode(Caisse c, out string Carte, out string Membre, bool SansMembre = false)
        {
            Carte = Tests.Tables.VenteTests.Carte(new torbeZo.TFidelite(), c.Mag.ToString(), 0m);
            Membre = Convert.ToString(Valeur("SELECT no_membre FROM carte WHERE no_carte = @p0", long.Parse(Carte)));
            if (SansMembre)
            {
                BaseEssai.Sql("UPDATE carte SET no_membre = NULL WHERE no_carte = @p0", long.Parse(Carte));
                Membre = "";
            }
            string code = Ean13("25" + (1000000000L + new Random().Next(999999999)).ToString().Substring(0, 10));
            long nocode = Ligne("code", "code, type", code, (int)RepCommon.TInstruction.TTypeDeCode.TElectronique);
            Ligne("codecarte", "no_carte, no_code", long.Parse(Carte), nocode);
            return code;
        }

        /// <summary>
        /// A customer's card read in the till's search field puts its member and the card on the
        /// ticket; the saved ticket carries the card.
        /// </summary>
        [Fact]
        public void CustomerCardReadAtTheTillPutsTheCustomerOnTheTicket()
        {
            Caisse c = Ouvrir();
            try
            {
                string carte, membre;
                string code = CarteAvecCode(c, out carte, out membre);
                long a;
                Lire(c, Article(c, "Polo", 25m, out a));

                Scanner(c, code);
                Attendre(() => c.Vente.InfoVente.Carte != null, "card on the ticket");
                Assert.Equal(carte, c.Vente.InfoVente.Carte.No_Interne);
                Assert.Equal(membre, c.Vente.InfoVente.Membre.No_Interne);
                Assert.Single(c.Debit.DetVtes);

                Payer(c);
                Assert.Equal(long.Parse(carte), Convert.ToInt64(Valeur("SELECT no_carte FROM ligvte WHERE no_entvte = @p0", c.EntVte)));
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// In the customer help (F6), a card code typed in the search box finds the card's member;
        /// selected, he comes onto the ticket with his card.
        /// </summary>
        [Fact]
        public void CustomerCardReadInTheCustomerHelpPutsTheCustomerOnTheTicket()
        {
            Caisse c = Ouvrir();
            try
            {
                string carte, membre;
                string code = CarteAvecCode(c, out carte, out membre);
                long a;
                Lire(c, Article(c, "Short", 18m, out a));

                Assert.True(Touche(c, Keys.F6));
                global::Ventes.GestionVente.AideClient aide = Fenetre<global::Ventes.GestionVente.AideClient>("customer help");
                AvTextBox.AvRechFile recherche = Champ<AvTextBox.AvRechFile>(aide, "avRechClient");
                recherche.Text = code;
                Appel(aide, "avRechClient_Validating", recherche, new CancelEventArgs());
                Attendre(() => Champ<object>(aide, "_Membre") != null, "customer read");
                Assert.Equal(membre, Champ<GestionBase.ClassWrite.LMembre>(aide, "_Membre").No_Interne);

                Appel(aide, "vSelect_Click", aide, EventArgs.Empty);
                Attendre(() => c.Vente.InfoVente.Carte != null, "card on the ticket");
                Assert.Equal(carte, c.Vente.InfoVente.Carte.No_Interne);
                Assert.Equal(membre, c.Vente.InfoVente.Membre.No_Interne);
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// A card that belongs to no member, read at the till, still comes onto the ticket (by the
        /// card itself) and lands with it.
        /// </summary>
        [Fact]
        public void CardWithoutMemberReadAtTheTillComesOntoTheTicket()
        {
            Caisse c = Ouvrir();
            try
            {
                string carte, membre;
                string code = CarteAvecCode(c, out carte, out membre, true);
                long a;
                Lire(c, Article(c, "Bob", 9m, out a));

                Scanner(c, code);
                Attendre(() => c.Vente.InfoVente.Carte != null, "card on the ticket");
                Assert.Equal(carte, c.Vente.InfoVente.Carte.No_Interne);

                Payer(c);
                Assert.Equal(long.Parse(carte), Convert.ToInt64(Valeur("SELECT no_carte FROM ligvte WHERE no_entvte = @p0", c.EntVte)));
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// A payment type's code typed in the search field while paying adds that payment for what
        /// is left to pay; the saved ticket holds it.
        /// </summary>
        [Fact]
        public void PaymentCodeTypedAtTheTillAddsThatPayment()
        {
            Caisse c = Ouvrir();
            try
            {
                long cheque = Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)(RepCommon.ComportementReglement.Marque_Cheque | RepCommon.ComportementReglement.Positif), c.Monnaie, "CQ" + c.Cle, "Chèque");
                long a;
                Lire(c, Article(c, "Blouson", 80m, out a));
                c.Vente.AddReglement(c.Especes.ToString(), 30m);
                Attendre(() => c.Debit.ModRegs.Count == 1, "cash payment");

                Scanner(c, "cq" + c.Cle);
                Attendre(() => c.Debit.ModRegs.Count == 2, "cheque payment");
                Assert.Equal(cheque.ToString(), c.Debit.ModRegs[1].Reglement.No_Interne);
                Assert.Equal(50m, c.Debit.ModRegs[1].Rg);
                Assert.Equal(0m, Champ<decimal>(c.Vente, "_TotalDebit"));

                Assert.False(c.Vente.FinDeDebit());
                Attendre(() => Convert.ToInt64(Valeur("SELECT count(*) FROM ligvte WHERE no_entvte = @p0", c.EntVte)) == 1, "ticket saved");
                Assert.Equal(50m, Convert.ToDecimal(Valeur("SELECT m.rg FROM modreg m JOIN ligvte l ON l.no_ligvte = m.no_ligvte WHERE l.no_entvte = @p0 AND m.no_reglement = @p1", c.EntVte, cheque)));
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// A seller's code typed in the search field makes him the ticket's seller: the lines read
        /// afterwards are his, those read before stay the first seller's.
        /// </summary>
        [Fact]
        public void SellerCodeTypedAtTheTillSetsTheSellerOfTheNextLines()
        {
            Caisse c = Ouvrir();
            try
            {
                int code = new Random().Next(10000000, int.MaxValue);
                long vendeur = Ligne("vendeur", "code_vendeur, nom, prenom", code, "Martin", "Lea");
                long a, b;
                Lire(c, Article(c, "Pantalon", 40m, out a));

                Scanner(c, code.ToString());
                Attendre(() => c.Vente.InfoVente.Vendeur.No_Interne == vendeur.ToString(), "seller changed");
                Lire(c, Article(c, "Ceinture", 15m, out b));
                Assert.Empty(c.Debit.ModRegs);

                Payer(c);
                Assert.Equal(c.Vendeur, Convert.ToInt64(Valeur("SELECT d.no_vendeur FROM detvte d JOIN ligvte l ON l.no_ligvte = d.no_ligvte WHERE l.no_entvte = @p0 AND d.no_article = @p1", c.EntVte, a)));
                Assert.Equal(vendeur, Convert.ToInt64(Valeur("SELECT d.no_vendeur FROM detvte d JOIN ligvte l ON l.no_ligvte = d.no_ligvte WHERE l.no_entvte = @p0 AND d.no_article = @p1", c.EntVte, b)));
            }
            finally
            {
                Fermer(c);
            }
        }
    }
}
