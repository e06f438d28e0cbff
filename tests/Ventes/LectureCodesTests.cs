using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TemplateObjet.ParamsControl;
using Xunit;

namespace Tests.Ventes
{
    /// <summary>
    /// The till's code readers (045 LectureCodeBarres): a code read in the search field of the sale
    /// window, or in the customer help, finds a customer's card, a payment type or a seller.
    /// </summary>
    public partial class OVentesTests
    {
        /// <summary>
        /// The till tests' user settings with the local behaviour settings (code-bar checks) that
        /// the customer help reads, as the program's settings give them.
        /// </summary>
        private sealed class ParamsAvecLocal : IParamsValues
        {
            private readonly IParamsValues _P;
            public ParamsAvecLocal(IParamsValues P) { _P = P; }
            public CultureInfo ProfilCulture { get { return _P.ProfilCulture; } }
            public ParamsSet Set { get { return _P.Set; } }
            public PreParamsTheme Theme { get { return _P.Theme; } }
            public PreParamsComportement Comportement { get { return _P.Comportement; } }
            public PreParamsGraphs Graphs { get { return _P.Graphs; } }
            public LocalComportement LocalComportement { get { return new LocalComportement(this); } }
            public string No_Profil { get { return _P.No_Profil; } }
            public string No_Magasin { get { return _P.No_Magasin; } set { _P.No_Magasin = value; } }
            public string XmlFilter { get { return _P.XmlFilter; } }
            public string Username { get { return _P.Username; } }
            public IOLicence.IOLicence Licence { get { return _P.Licence; } }
            public bool Drafting { get { return _P.Drafting; } set { _P.Drafting = value; } }
            public DateTime ValidityDate { get { return _P.ValidityDate; } }
            public object GetValue(string Params_Key) { return _P.GetValue(Params_Key); }
            public Color GetColor(string Params_Key) { return _P.GetColor(Params_Key); }
            public string GetString(string Params_Key) { return _P.GetString(Params_Key); }
            public Font GetFont(string Params_Key) { return _P.GetFont(Params_Key); }
            public int GetInt32(string Params_Key) { return _P.GetInt32(Params_Key); }
            public long GetInt64(string Params_Key) { return _P.GetInt64(Params_Key); }
            public decimal GetDecimal(string Params_Key) { return _P.GetDecimal(Params_Key); }
            public bool GetBool(string Params_Key) { return _P.GetBool(Params_Key); }
            public DateTime GetDateTime(string Params_Key) { return _P.GetDateTime(Params_Key); }
            public void SetValue(string Params_Key, object Params_Value) { _P.SetValue(Params_Key, Params_Value); }
            public void Sauvegarde(IContexteMetier IContexteMetier) { _P.Sauvegarde(IContexteMetier); }
        }

        /// <summary>A loyalty card of the shop (its member's) with its own card code; gives the code.</summary>
        private static string CarteAvecCode(Caisse c, out string Carte, out string Membre, bool SansMembre = false, torbeZo.TOptionCarte Option = null)
        {
            Carte = Tests.Tables.VenteTests.Carte(Option ?? new torbeZo.TFidelite(), c.Mag.ToString(), 0m);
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
        /// ticket; the saved ticket carries the card. The next ticket, another seller's, without a
        /// customer chosen, is saved without the card. A card whose type filters the articles
        /// checks the article line, which its filter keeps, once it is on the ticket, whether or not
        /// its barcode begins with a zero.
        /// </summary>
        [Theory]
        [InlineData(false, "29")]
        [InlineData(true, "29")]
        [InlineData(true, "03")]
        public void CustomerCardReadAtTheTillPutsTheCustomerOnTheTicket(bool Filtre, string Prefixe)
        {
            Caisse c = Ouvrir();
            try
            {
                string carte, membre;
                string code = CarteAvecCode(c, out carte, out membre, false, new torbeZo.TFidelite { Filtre = Filtre });
                long a;
                string article = Article(c, "Polo", 25m, out a, Prefixe);
                Lire(c, article);

                Scanner(c, code);
                Attendre(() => c.Vente.InfoVente.Carte != null, "card on the ticket");
                Assert.Equal(carte, c.Vente.InfoVente.Carte.No_Interne);
                Assert.Equal(membre, c.Vente.InfoVente.Membre.No_Interne);
                Assert.Single(c.Debit.DetVtes);
                if (Filtre)
                    Attendre(() => c.Debit.DetVtes[0].OptionCarte == GestionBase.ClassWrite.TDetVte.TOptionCarte.Traite, "card check of the article line");

                Payer(c);
                Suivant(c, Ligne("vendeur", "code_vendeur, nom, prenom", 4000 + new Random().Next(5000), "Martin", "Luc"));
                Lire(c, article);
                Payer(c);
                Assert.Equal(carte + "|", Convert.ToString(Valeur("SELECT string_agg(coalesce(no_carte::text, ''), '|' ORDER BY n_debit) FROM ligvte WHERE no_entvte = @p0", c.EntVte)));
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
            IParamsValues avant = Parametre.CurrentUser.Params;
            Parametre.CurrentUser.Params = new ParamsAvecLocal(avant);
            Caisse c = null;
            try
            {
                c = Ouvrir();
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
                if (c != null) Fermer(c);
                Parametre.CurrentUser.Params = avant;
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

        /// <summary>
        /// A sub-family's department code read in the search field adds a line of that
        /// sub-family (sold without an article), quantity 1.
        /// </summary>
        [Fact]
        public void SubFamilyCodeReadAtTheTillAddsADepartmentLine()
        {
            Caisse c = Ouvrir();
            try
            {
                long sf = Ligne("sous_famille", "code_rfs, libelle, no_groupe_taxe", "RF" + c.Cle, "Divers", long.Parse(quaveZa.ParamVente.OptionVente.TaxeVenteDefaut));
                Scanner(c, "RF" + c.Cle);
                Attendre(() => c.Debit.DetVtes.Count == 1, "department line");
                Assert.Equal(sf.ToString(), c.Debit.DetVtes[0].No_Sous_Famille);
                Assert.Equal(1, c.Debit.DetVtes[0].QT_Vte);
            }
            finally
            {
                Fermer(c);
            }
        }

        /// <summary>
        /// With the customer prefix ("C:"), only customers are looked for: a code that is also a
        /// payment type's code puts the card's customer on the ticket and adds no payment.
        /// </summary>
        [Fact]
        public void CustomerPrefixLooksForCustomersOnly()
        {
            Caisse c = Ouvrir();
            try
            {
                string carte, membre;
                string code = CarteAvecCode(c, out carte, out membre);
                Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)(RepCommon.ComportementReglement.Marque_Cheque | RepCommon.ComportementReglement.Positif), c.Monnaie, code, "Chèque");
                long a;
                Lire(c, Article(c, "Gilet", 22m, out a));

                Scanner(c, "C:" + code);
                Attendre(() => c.Vente.InfoVente.Carte != null, "card on the ticket");
                Assert.Equal(carte, c.Vente.InfoVente.Carte.No_Interne);
                Assert.Empty(c.Debit.ModRegs);
            }
            finally
            {
                Fermer(c);
            }
        }
    }
}
