using System;
using System.Threading;
using GestionBase.ClassWrite;
using GestionVteBis.Cartepaiement;
using LectureCodeBarres;
using LienSGBDM;
using norteRo.QueVeuxTu;
using RepGestionBase.Replication;
using TemplateObjet;
using torbeZo;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.Ventes
{
    /// <summary>
    /// Prepaid cards at the till (018 CartePrePayee / CartePrePayeeFE): the card types of the shop,
    /// found by their recognition code in the till's search, a card created through the till's
    /// events, a card checked before it pays.
    /// </summary>
    public class CartePrePayeeTests
    {
        static CartePrePayeeTests()
        {
            // A sold line reads the user's rounding (TailleDecimal) from the user's settings.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Tables.VenteTests).TypeHandle);
        }

        /// <summary>A card type (the article that sells it) sold in a new shop.</summary>
        private static string[] TypeDeCarte(OptionCP Option)
        {
            string magasin = Ligne("magasin", "nom", Unique("mag"));
            OptionCPXml xml = new OptionCPXml();
            xml.OptionCP = Option;
            string modele = Ligne("modele", "libelle", Unique("carte"));
            string critmod = Ligne("critmod", "no_modele, libelle", long.Parse(modele), Unique("carte"));
            string param = Ligne("cp_param", "no_critmod, libelle, paramobject", long.Parse(critmod), Unique("cadeau"), xml.ToXml());
            Scalaire("INSERT INTO cp_magasin (no_cp_param, no_magasin) VALUES (@p0, @p1)", long.Parse(param), long.Parse(magasin));
            return new[] { magasin, param };
        }

        private static CartePrePayeeFE Charger(string Magasin)
        {
            CartePrePayeeFE cartes = null;
            using (ProgressTraitment t = new ProgressTraitment())
            {
                t.TraitmentProc += delegate (DesignProgress.Traitment Source, ProgressStats Stats)
                {
                    cartes = new CartePrePayeeFE(t, SGBDM.ListeConnexions, Magasin);
                };
                t.Execute(null);
            }
            return cartes;
        }

        /// <summary>
        /// The till's search (QueVeuxTuTA with the card types' search settings) recognises a code that
        /// starts with the type's recognition code as an internal card of that type; the card is then
        /// created through the events (the till completes the password) and lands with its value.
        /// </summary>
        [Fact]
        public void CodeSearchFindsCardTypeAndCardCreatedThroughEventsLands()
        {
            string prefixe = "9" + new Random().Next(100000, 999999);
            OptionCP option = new OptionCP { CodePre = true, CodeDeReconnaissance = prefixe };
            string[] t = TypeDeCarte(option);
            CartePrePayeeFE cartes = Charger(t[0]);
            Assert.True(cartes.DicParam.ContainsKey(t[1]));

            QueVeuxTuTA recherche = new QueVeuxTuTA();
            recherche.ParamsPlug.AddRange(cartes.ReturnParamPlug());
            ManualResetEvent fini = new ManualResetEvent(false);
            Exception erreur = null;
            recherche.Rechercher(null, delegate (DesignProgress.Traitment Source, Exception Error, ref bool Handled)
            {
                erreur = Error;
                Handled = true;
                fini.Set();
            }, prefixe + "0042");
            Assert.True(fini.WaitOne(30000));
            Assert.Null(erreur);
            RetourCarteInterne trouvee = Assert.IsType<RetourCarteInterne>(Assert.Single(recherche.Informations.FindAll(i => i is RetourCarteInterne && ((RetourCarteInterne)i).No_CP_Param == t[1])));
            Assert.Equal(prefixe + "0042", trouvee.Code);

            Instructions ecriture = null;
            cartes.EvAvantComplementInformation += delegate (object sender, CartePrePayee.EventArgsComplementInformation e)
            {
                e.MotDePasse = "4321";
                ecriture = ((CartePrePayee)sender).CreateCarte(e);
            };
            DateTime jour = new DateTime(2024, 9, 2);
            cartes.CreateCarte(cartes.DicParam[t[1]], 35m, jour);
            Assert.NotNull(ecriture);
            string no = Envoie(ecriture).ReturnNo_Interne("cp_carte");

            Assert.Equal(35m, Scalaire("SELECT valeur FROM cp_carte WHERE no_cp_carte = @p0", long.Parse(no)));
            Assert.Equal(long.Parse(t[1]), Scalaire("SELECT no_cp_param FROM cp_carte WHERE no_cp_carte = @p0", long.Parse(no)));
            Assert.Equal("4321", Scalaire("SELECT code FROM cp_carte WHERE no_cp_carte = @p0", long.Parse(no)));
        }

        /// <summary>
        /// A card of this shop, started, not expired, with a balance and no password is accepted at
        /// once (EvValidationPassWord).
        /// </summary>
        [Fact]
        public void CardOfThisShopWithBalanceAndNoPasswordIsAccepted()
        {
            string[] t = TypeDeCarte(new OptionCP());
            CartePrePayeeFE cartes = Charger(t[0]);
            RetourCarteInterne carte = new RetourCarteInterne { No_CP_Param = t[1], Valeur = 12m, Vendue = true, Date_Depart = new DateTime(2024, 1, 1) };
            carte.No_Magasins.Add(t[0]);
            RetourCarteInterne acceptee = null;
            cartes.EvValidationPassWord += delegate (object sender, CartePrePayeeFE.EventArgsCarte e) { acceptee = e.CarteInterne; };

            cartes.ControlDuMotDePasse(null, carte, new DateTime(2024, 3, 1), t[0]);

            Assert.Same(carte, acceptee);
        }

        /// <summary>
        /// A sold line of the card type's article is recognised as a prepaid card of a type sold in
        /// this shop; the amount asked is capped at the type's maximum and the line is validated at
        /// once (no buyer, date, password or barcode to ask).
        /// </summary>
        [Fact]
        public void SoldLineOfCardArticleRecognisedCappedAndValidated()
        {
            string[] t = TypeDeCarte(new OptionCP { ValeurMax = true, MaxValue = 80m });
            string critmod = Convert.ToString(Scalaire("SELECT no_critmod FROM cp_param WHERE no_cp_param = @p0", long.Parse(t[1])));
            string article = Ligne("article", "no_critmod, no_magasin", long.Parse(critmod), long.Parse(t[0]));
            DateTime jour = new DateTime(2024, 10, 8);
            CartePrePayeeFE cartes = Charger(t[0]);
            TDetVte ligne = new TDetVte();
            ligne.QT_Vte = 1;
            ligne.No_Critmod = critmod;
            ligne.SetArticle(Lire(s => TarificationArticle.CreateOnNo_article(article, jour, s)));
            TDetVte validee = null;
            cartes.EvValidation += delegate (object sender, CartePrePayeeFE.EventArgsSaisie e) { validee = e.Detvte; };

            bool valide = false;
            OptionCP option;
            bool carte = cartes.Identif(ligne, ref valide, out option, null, jour, "", "", "", "", 120m);

            Assert.True(carte);
            Assert.True(valide);
            Assert.Same(ligne, validee);
            Assert.Equal(80m, ligne.DonneeCarteInterne.Montant);
            Assert.Equal(t[1], ligne.DonneeCarteInterne.No_CP_Param);
        }
    }
}
