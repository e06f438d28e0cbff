using System;
using System.Linq;
using System.Windows.Forms;
using Clients;
using GestionBase.ClassWrite;
using LectureCodeBarres;
using LienSGBDM;
using norteRo.QueVeuxTu;
using PlugIns;
using PlugIns.Addons.PluginComportement;
using TemplateObjet.API;
using TemplateRecord;
using Tests.Screens;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.PrivateTests
{
    /// <summary>
    /// The "Private" plug-in (039): its barcode hook PluginCodePrivate opens the new-member form on a
    /// card scanned in a shop whose card type has the card's prefix. The licence stand-in holds no
    /// specific, so the plug-in does not load: the tests start behind that check, from its entry.
    /// </summary>
    [Collection("UiLists")]
    public class PluginCodePrivateTests
    {
        /// <summary>A card type of this shop recognising cards by their first digits; kept in the till's list.</summary>
        private static TTypeCarte TypeCarte(string Magasin, string Prefixe)
        {
            string type = Ligne("typecarte", "libelle", Unique("privee"));
            Scalaire("INSERT INTO cartemagasin (no_typecarte, no_magasin) VALUES (@p0, @p1)", long.Parse(type), long.Parse(Magasin));
            TTypeCarte t = Lire(s => TTypeCarte.CreateTypeCarte(type, s));
            t.OptionCarte.EncodageDefaut = false;
            t.OptionCarte.FormatCode = Prefixe;
            return t;
        }

        private static string Ean(string Code12)
        {
            return Code12 + Ean13.CalCulKey(Code12);
        }

        /// <summary>Runs the plug-in's barcode entry on a code searched from a window of the shop.</summary>
        private static PluginComportementEnvironment Scanner(QueVeuxTuTA Recherche)
        {
            PluginLectureCode entree = new global::Private.PluginParametrage().Entries.OfType<PluginLectureCode>().Single();
            IPluggable p = (IPluggable)Activator.CreateInstance(entree.CallEntry);
            PluginComportementEnvironment env = new PluginComportementEnvironment(new object[] { Recherche });
            p.RunPlug(entree, env);
            return env;
        }

        /// <summary>
        /// A scanned card whose prefix is the shop's card type opens the customer form prefilled with
        /// the card; validated, the member is written with that card (code and type) and handed back
        /// to the search, which then goes on.
        /// </summary>
        [Fact]
        public void ScannedCardOfTheShopsCardTypeOpensTheMemberFormAndWritesTheMember()
        {
            Assert.False(new global::Private.PluginParametrage().Control(SGBDM.Replicateur.CurrentLicence));
            string mag = Ligne("magasin", "nom", Unique("mag"));
            string prefixe = "2" + new Random().Next(10000, 99999);
            TTypeCarte type = TypeCarte(mag, prefixe);
            string code = Ean(prefixe + new Random().Next(100000, 999999));
            global::Ventes.OVentes.LTypeCartes.Add(type);
            Form caisse = new Form();
            try
            {
                caisse.Show();
                TextBox saisie = new TextBox();
                caisse.Controls.Add(saisie);
                bool suite = false;
                QueVeuxTuTA q = new QueVeuxTuTA { ChampRecherche = code, Action = TAction.RechercheCode, No_Magasin = long.Parse(mag), _Control = saisie };
                q.TraitmentCompleteEventHandler = delegate { suite = true; };

                PluginComportementEnvironment env = Scanner(q);
                Assert.Equal("Attendre", env.NoReturns);
                RecordStdObjectContainer fenetre = Application.OpenForms.OfType<RecordStdObjectContainer>().Last();
                ClientsModif fiche = (ClientsModif)fenetre.GetContain();
                Assert.Equal(code, ClientsModifTests.Zone(fiche, "vTextBoxCarte").Text);

                string nom = Unique("lefevre");
                ClientsModifTests.Zone(fiche, "vTextBoxNom").Text = nom;
                ClientsModifTests.Enregistrer(fenetre);

                Assert.True(suite);
                RetourClient retour = Assert.IsType<RetourClient>(Assert.Single(q.Informations));
                Assert.Equal(TypeInformation.IsMembre, retour.TypeInformation);
                Assert.Equal(nom, Scalaire("SELECT nom FROM membre WHERE no_membre = @p0", long.Parse(retour.No_Membre)));
                Assert.Equal(long.Parse(type.No_Interne), Scalaire("SELECT c.no_typecarte FROM carte AS c JOIN codecarte AS cc ON cc.no_carte = c.no_carte JOIN code AS co ON co.no_code = cc.no_code WHERE co.code = @p0 AND c.no_membre = @p1", code, long.Parse(retour.No_Membre)));
            }
            finally
            {
                global::Ventes.OVentes.LTypeCartes.Remove(type);
                caisse.Close();
            }
        }

        /// <summary>
        /// The card's prefix matches a card type of another shop, or the code's EAN key is wrong:
        /// no form opens and the search goes on at once.
        /// </summary>
        [Fact]
        public void CardOfAnotherShopOrWithAWrongKeyOpensNothing()
        {
            string mag = Ligne("magasin", "nom", Unique("mag"));
            string autre = Ligne("magasin", "nom", Unique("autre"));
            string prefixe = "2" + new Random().Next(10000, 99999);
            TTypeCarte type = TypeCarte(autre, prefixe);
            string code = Ean(prefixe + new Random().Next(100000, 999999));
            string fausseCle = code.Substring(0, 12) + (char)('0' + (code[12] - '0' + 1) % 10);
            global::Ventes.OVentes.LTypeCartes.Add(type);
            Form caisse = new Form();
            try
            {
                caisse.Show();
                int avant = Application.OpenForms.OfType<RecordStdObjectContainer>().Count();
                Assert.Equal("", Scanner(new QueVeuxTuTA { ChampRecherche = code, No_Magasin = long.Parse(mag), _Control = caisse }).NoReturns);
                Assert.Equal("", Scanner(new QueVeuxTuTA { ChampRecherche = fausseCle, No_Magasin = long.Parse(autre), _Control = caisse }).NoReturns);
                Assert.Equal(avant, Application.OpenForms.OfType<RecordStdObjectContainer>().Count());
            }
            finally
            {
                global::Ventes.OVentes.LTypeCartes.Remove(type);
                caisse.Close();
            }
        }
    }
}
