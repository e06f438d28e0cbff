using RepGestionBase;
using System;
using System.Drawing;
using System.Globalization;
using GestionBase.ClassWrite;
using RepCommon;
using RepGestionBase.Replication;
using TemplateObjet.ParamsControl;
using torbeZo;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Tables
{
    /// <summary>
    /// Customers, vouchers, loyalty cards and till sale lines written through the replicator and
    /// read back from PostgreSQL.
    /// </summary>
    public class VenteTests
    {
        /// <summary>
        /// The user's settings as the till reads them (only the behaviour settings are used here).
        /// </summary>
        private class ParamsEssai : IParamsValues
        {
            private readonly PreParamsComportement _Comportement = new PreParamsComportement();
            public CultureInfo ProfilCulture { get { return CultureInfo.InvariantCulture; } }
            public ParamsSet Set { get { return null; } }
            public PreParamsTheme Theme { get { return null; } }
            public PreParamsComportement Comportement { get { return _Comportement; } }
            public PreParamsGraphs Graphs { get { return null; } }
            public LocalComportement LocalComportement { get { return null; } }
            public string No_Profil { get { return "16384"; } }
            public string No_Magasin { get; set; }
            public string XmlFilter { get { return ""; } }
            public string Username { get { return "admin"; } }
            public IOLicence.IOLicence Licence { get { return null; } }
            public bool Drafting { get; set; }
            public DateTime ValidityDate { get { return DateTime.MaxValue; } }
            public object GetValue(string Params_Key) { return null; }
            public Color GetColor(string Params_Key) { return Color.Empty; }
            public string GetString(string Params_Key) { return ""; }
            public Font GetFont(string Params_Key) { return null; }
            public int GetInt32(string Params_Key) { return 0; }
            public long GetInt64(string Params_Key) { return 0; }
            public decimal GetDecimal(string Params_Key) { return 0; }
            public bool GetBool(string Params_Key) { return false; }
            public DateTime GetDateTime(string Params_Key) { return DateTime.MinValue; }
            public void SetValue(string Params_Key, object Params_Value) { }
            public void Sauvegarde(IContexteMetier IContexteMetier) { }
        }

        static VenteTests()
        {
            if (Parametre.CurrentUser.Params == null)
                Parametre.CurrentUser.Params = new ParamsEssai();
        }

        /// <summary>
        /// A new household (its address, its head member, the member's card and its member barcode)
        /// is written in one batch; each row gets the number of the row it hangs on, the barcode is
        /// computed from the mask "28<id>______<key>", and the member reads back with its card.
        /// </summary>
        [Fact]
        public void NewHouseholdWrittenAndReadBackWithCardAndBarcode()
        {
            string nom = Unique("Dupont");
            TFamilleClient famille = TFamilleClient.CreateFamilleClient();
            famille.Date_Create = DateTime.Today;
            famille.Membres[0].Nom = nom;
            famille.Membres[0].Prenom = "Anne";
            famille.Adresses.Ville = "Lyon";
            NoReturns r = Envoie(famille.InstructionWrite());

            string noMembre = r.ReturnNo_Interne("membre");
            string noFamille = r.ReturnNo_Interne("familleclient");
            Assert.Equal(long.Parse(noFamille), Scalaire("SELECT no_familleclient FROM membre WHERE no_membre = @p0", long.Parse(noMembre)));
            Assert.Equal(long.Parse(r.ReturnNo_Interne("adresses")), Scalaire("SELECT no_adresses FROM familleclient WHERE no_familleclient = @p0", long.Parse(noFamille)));
            string code = (string)Scalaire("SELECT co.code FROM carte AS c JOIN codecarte AS cc ON cc.no_carte = c.no_carte JOIN code AS co ON co.no_code = cc.no_code WHERE c.no_membre = @p0", long.Parse(noMembre));
            Assert.StartsWith("28", code);
            Assert.Equal(13, code.Length);
            Assert.Equal(AutoCodeBarres.CleEAN(code.Substring(0, 12)).ToString(), code.Substring(12));

            TMembre membre = Lire(s => TMembre.CreateMembre(noMembre, s));
            Assert.True(membre.ReadOk());
            Assert.Equal(nom.ToLower(), membre.Nom);
            Assert.True(membre.Chef);
            Assert.Equal(code, Assert.Single(membre.Cartes).CodeCartes[0].Code.Code);

            TFamilleClient lue = Lire(s => TFamilleClient.CreateFamilleClientToMembre(noMembre, s));
            Assert.Equal(noFamille, lue.No_FamilleClient);
            Assert.Equal("lyon", lue.Adresses.Ville);
            Assert.Equal(noMembre, Assert.Single(lue.Membres).No_Interne);
        }

        /// <summary>
        /// A voucher is written with its barcode, found again by number and by barcode, its return
        /// counted, and the member's vouchers of a sale line read as a list.
        /// </summary>
        [Fact]
        public void VoucherWrittenFoundByCodeAndReturned()
        {
            string ligvte = Ligne("ligvte", "libelle", Unique("debit"));
            TBon bon = new TBon();
            bon.Montant = 15m;
            bon.Type_Bon = TType_Bon.Avoir;
            bon.Date_Emis = new DateTime(2024, 3, 1);
            bon.Date_Validite = new DateTime(2024, 9, 1);
            bon.No_LigVte = ligvte;
            bon.Code.Type = RepCommon.TInstruction.TTypeDeCode.CodeBarreMembre;
            NoReturns r = Envoie(bon.InstructionWrite());
            string no = r.ReturnNo_Interne("bon");
            string code = (string)Scalaire("SELECT co.code FROM bon AS b JOIN code AS co ON co.no_code = b.no_code WHERE b.no_bon = @p0", long.Parse(no));

            TBon parCode = Lire(s => TBon.CreateOnCode(code, s));
            Assert.Equal(no, parCode.No_Interne);
            Assert.Equal(15m, parCode.Montant);
            Assert.Equal(new DateTime(2024, 9, 1), parCode.Date_Validite);
            Assert.Equal("%nil%", parCode.No_Membre);

            parCode.SetN_Retour(1);
            parCode.Date_Retour = new DateTime(2024, 4, 2);
            Envoie(parCode.InstructionWrite());
            TBon retourne = Lire(s => TBon.CreateOnBon(no, s));
            Assert.Equal(1, retourne.N_Retour);
            Assert.Equal(new DateTime(2024, 4, 2), retourne.Date_Retour);
            Assert.Equal(no, Assert.Single(Lire(s => TBons.CreateOnNo_LigVte(ligvte, s))).No_Interne);
        }

        /// <summary>
        /// Makes a loyalty card type (options kept as XML), valid in one shop, and a card of it.
        /// </summary>
        internal static string Carte(TOptionCarte Option, string Magasin, decimal Vente)
        {
            string type = Ligne("typecarte", "libelle, paramobject", Unique("fidelite"), new SerialiseurOption(Option).ToXml());
            Scalaire("INSERT INTO cartemagasin (no_typecarte, no_magasin) VALUES (@p0, @p1)", long.Parse(type), long.Parse(Magasin));
            string membre = Ligne("membre", "nom", Unique("client"));
            return Ligne("carte", "no_membre, no_typecarte, vente, date_validite", long.Parse(membre), long.Parse(type), Vente, new DateTime(2030, 1, 1));
        }

        /// <summary>
        /// A loyalty card whose running sales reach the threshold gives its reward as a discount
        /// payment on the sale, and the card's counter keeps what goes past the threshold.
        /// </summary>
        [Fact]
        public void LoyaltyCardThresholdGivesDiscountPayment()
        {
            string magasin = Ligne("magasin", "nom", Unique("mag"));
            TFidelite fidelite = new TFidelite { Declancheur = Declancheur.Montant, Avantage = Avantage.Montant, Reset = false };
            fidelite.Paliers.Add(100m);
            fidelite.ListMontant.Add(10);
            string noCarte = Carte(fidelite, magasin, 90m);
            string remise = Ligne("reglement", "type_reg, libelle, flag", Unique("RF"), "remise fidelite", (int)ComportementReglement.CmptCarteFiid);
            DateTime jour = new DateTime(2024, 5, 2);

            LCarte carte = Assert.Single(Lire(s => LCartes.CreateOnCarte(noCarte, s)));
            Assert.True(carte.TypeCarte.OptionCarte is TFidelite);
            Assert.True(carte.IsValide(magasin, jour));
            Assert.False(carte.IsValide(Ligne("magasin", "nom", Unique("autre")), jour));

            TLigVte ligne = new TLigVte(new TLigVte.TInfoEntete(jour, magasin, 1, 1, "16384"), new TLigVte.TOptionMaj(false, false, false, jour, 2));
            ligne.SetCarte(carte);
            ligne.DetVtes.Add(Detail(20m, 1));
            TReglement rf = Lire(s => TReglement.CreateOnReglement(remise, jour, s));
            ligne.CalCulCarte(carte, magasin, jour, rf, 2);

            TModReg reg = ligne.ModRegs.RechercherReg(ComportementReglement.CmptCarteFiid & ComportementReglement.CompteID);
            Assert.NotNull(reg);
            Assert.Equal(10m, reg.Rg);
            Assert.Equal(-80m, ligne.Vente);
        }

        /// <summary>
        /// A card's codes as read are its initial list: a code taken out of the list is deleted
        /// when the member is written, a code added is inserted with the card's number.
        /// </summary>
        [Fact]
        public void CardCodeRemovedIsDeletedAndCodeAddedIsInserted()
        {
            TFamilleClient famille = TFamilleClient.CreateFamilleClient();
            famille.Date_Create = DateTime.Today;
            famille.Membres[0].Nom = Unique("Martin");
            string noMembre = Envoie(famille.InstructionWrite()).ReturnNo_Interne("membre");
            TMembre membre = Lire(s => TMembre.CreateMembre(noMembre, s));
            TCarte carte = membre.Cartes[0];
            string ancien = carte.CodeCartes[0].No_Interne;
            string nouveau = "99" + Guid.NewGuid().ToString("N").Substring(0, 8);

            carte.CodeCartes.Remove(carte.CodeCartes[0]);
            TCodeCarte code = new TCodeCarte();
            code.Code.Code = nouveau;
            carte.CodeCartes.Add(code);
            Envoie(membre.InstructionWrite());

            Assert.Equal(0L, Scalaire("SELECT count(*) FROM codecarte WHERE no_codecarte = @p0", long.Parse(ancien)));
            Assert.Equal(nouveau, Assert.Single(Lire(s => TMembre.CreateMembre(noMembre, s)).Cartes[0].CodeCartes).Code.Code);
        }

        /// <summary>
        /// The shops of a card type are a link table: changing the list rewrites the links.
        /// </summary>
        [Fact]
        public void CardTypeShopsRewrittenAsLinks()
        {
            string m1 = Ligne("magasin", "nom", Unique("m1"));
            string m2 = Ligne("magasin", "nom", Unique("m2"));
            string type = Ligne("typecarte", "libelle", Unique("type"));
            Scalaire("INSERT INTO cartemagasin (no_typecarte, no_magasin) VALUES (@p0, @p1)", long.Parse(type), long.Parse(m1));

            TTypeCarte lu = Lire(s => TTypeCarte.CreateTypeCarte(type, s));
            Assert.True(lu.CarteMagasins.MagasinExist(m1));
            Assert.Empty(lu.InstructionWrite());
            lu.CarteMagasins.Clear();
            lu.CarteMagasins.Add(new TCarteMagasin { No_TypeCarte = type, No_Magasin = m2 });
            Envoie(lu.InstructionWrite());

            TTypeCarte relu = Lire(s => TTypeCarte.CreateTypeCarte(type, s));
            Assert.False(relu.CarteMagasins.MagasinExist(m1));
            Assert.True(relu.CarteMagasins.MagasinExist(m2));
        }

        /// <summary>
        /// A prepaid card made from its settings: the amount is capped, then the bonus added; it
        /// gets a barcode from the mask "27<id>______<key>" and an end date, and is valid only in its
        /// settings' shops until then.
        /// </summary>
        [Fact]
        public void PrepaidCardCappedWithBonusAndValidUntilItsEndDate()
        {
            string magasin = Ligne("magasin", "nom", Unique("mag"));
            OptionCPXml xml = new OptionCPXml();
            xml.OptionCP = new OptionCP { ValeurMax = true, MaxValue = 100m, ActiverBonus = true, P100 = 10m, DebordementPlaton = true, TypeValidite = Validite.Offset, NombreDeJour = 30 };
            string param = Ligne("cp_param", "libelle, paramobject", Unique("cadeau"), xml.ToXml());
            Scalaire("INSERT INTO cp_magasin (no_cp_param, no_magasin) VALUES (@p0, @p1)", long.Parse(param), long.Parse(magasin));
            DateTime jour = new DateTime(2024, 7, 1);

            TCP_Param lu = Lire(s => TCP_Param.CreateCP_Param(param, s));
            TCP_Carte carte = TCP_Carte.CreateCP_Carte(lu.OptionCarte, param, 150m, jour, jour, "1234abc", "", null);
            string no = Envoie(carte.InstructionWrite()).ReturnNo_Interne("cp_carte");

            TCP_Carte relue = Lire(s => TCP_Carte.CreateCP_Carte(no, s));
            Assert.Equal(110m, relue.Valeur);
            Assert.Equal("1234", relue.Code);
            Assert.Equal(jour.AddDays(30), relue.Date_Validite);
            Assert.StartsWith("27", relue.CodeBarre.Code);
            Assert.True(relue.IsValide(magasin, jour.AddDays(29)));
            Assert.False(relue.IsValide(magasin, jour.AddDays(31)));
        }

        /// <summary>
        /// A detail on the card, saved as applied (maj Annulation: reversed when its line is rewritten).
        /// </summary>
        internal static TDetVte Detail(decimal Pv, int Qte)
        {
            TDetVte d = new TDetVte();
            d.QT_Vte = Qte;
            d.PV = Pv;
            d.OptionCarte = TDetVte.TOptionCarte.Oui;
            d.MAJ = OpMaj.Annulation;
            return d;
        }

        /// <summary>
        /// A till sale line is written with its details, its payment and the voucher the payment
        /// numbered within its sales day, its card's totals updated; read back by CreateOnLigVte, changed
        /// and rewritten: the saved line is reversed first (the card loses its first total), then the
        /// changed detail and payment are written.
        /// </summary>
        [Fact]
        public void SaleLineWrittenReadBackChangedAndRewritten()
        {
            DateTime jour = new DateTime(2024, 6, 3);
            string magasin = Ligne("magasin", "nom", Unique("mag"));
            string entvte = Ligne("entvte", "no_magasin, date_vte", long.Parse(magasin), jour);
            string especes = Ligne("reglement", "type_reg, libelle, flag", Unique("ESP"), "especes", (int)ComportementReglement.Espece);
            string vendeur = Ligne("vendeur", "code_vendeur, nom", 7, Unique("vendeur"));
            string noCarte = Carte(new TFidelite(), magasin, 0m);
            TLigVte.TInfoEntete entete = new TLigVte.TInfoEntete(jour, magasin, 1, 1, "16384");
            TLigVte.TOptionMaj option = new TLigVte.TOptionMaj(false, false, false, jour, 2);

            TLigVte ligne = new TLigVte(entete, option);
            ligne.No_EntVte = entvte;
            ligne.SetVendeur(Lire(s => LVendeur.CreateOnVendeur(vendeur, s)));
            ligne.SetCarte(Assert.Single(Lire(s => LCartes.CreateOnCarte(noCarte, s))));
            TDetVte d1 = Detail(12.5m, 2);
            TDetVte d2 = Detail(5m, 1);
            ligne.DetVtes.Add(d1);
            ligne.DetVtes.Add(d2);
            TModReg reg = new TModReg();
            reg.SetReglement(Lire(s => TReglement.CreateOnReglement(especes, jour, s)));
            reg.Rg = 30m;
            reg.Date_Reg = jour;
            ligne.ModRegs.Add(reg);
            NoReturns r = Envoie(ligne.InstructionWrite());
            string no = r.ReturnNo_Interne("ligvte");

            Assert.Equal(1L, Scalaire("SELECT n_debit FROM ligvte WHERE no_ligvte = @p0", long.Parse(no)));
            Assert.Equal(2L, Scalaire("SELECT count(*) FROM detvte WHERE no_ligvte = @p0", long.Parse(no)));
            Assert.Equal(30m, Scalaire("SELECT sum(rg) FROM modreg WHERE no_ligvte = @p0", long.Parse(no)));
            Assert.Equal(30m, Scalaire("SELECT total_vente FROM carte WHERE no_carte = @p0", long.Parse(noCarte)));

            TLigVte lue = Lire(s => TLigVte.CreateOnLigVte(no, "%nil%", entete, option, s));
            Assert.Equal(no, lue.No_Interne);
            Assert.Equal("1", lue.N_Debit);
            Assert.Equal(2, lue.DetVtes.Count);
            Assert.Equal(30m, Assert.Single(lue.ModRegs).Rg);
            Assert.Equal(7, lue.Vendeur.Code_Vendeur);
            Assert.Equal(25m, lue.DetVtes[0].PVT);

            lue.ModificationDebit = true;
            lue.DetVtes[0].QT_Vte = 3;
            lue.ModRegs[0].Rg = 42.5m;
            Envoie(lue.InstructionWrite());

            Assert.Equal(3, Scalaire("SELECT qt_vte FROM detvte WHERE no_ligvte = @p0 ORDER BY no_detvte LIMIT 1", long.Parse(no)));
            Assert.Equal(42.5m, Scalaire("SELECT sum(rg) FROM modreg WHERE no_ligvte = @p0", long.Parse(no)));
            Assert.Equal(42.5m, Scalaire("SELECT total_vente FROM carte WHERE no_carte = @p0", long.Parse(noCarte)));
            Assert.Equal(1m, Scalaire("SELECT total_passage FROM carte WHERE no_carte = @p0", long.Parse(noCarte)));
            TLigVte relue = Lire(s => TLigVte.CreateOnLigVte(no, "%nil%", entete, option, s));
            Assert.Equal(37.5m, relue.DetVtes[0].PVT);
        }
    }
}
