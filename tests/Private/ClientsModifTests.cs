using System;
using System.Linq;
using System.Windows.Forms;
using Clients;
using GestionBase.ClassWrite;
using TemplateRecord;
using Tests.Screens;
using Xunit;
using static Tests.Tables.TablesTests;

namespace Tests.PrivateTests
{
    /// <summary>
    /// The customer form Clients.ClientsModif (member, household address, card) that the till, the
    /// list of sales days and the card-code plug-in open.
    /// </summary>
    [Collection("UiLists")]
    public class ClientsModifTests
    {
        internal static TextBox Zone(ClientsModif Fiche, string Nom)
        {
            return (TextBox)Essai.Champ(Fiche, Nom);
        }

        /// <summary>Clicks the window's Save button.</summary>
        internal static void Enregistrer(Form Fenetre)
        {
            ((Button)typeof(RecordStdObjectContainer).GetField("vButtonOk", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Fenetre)).PerformClick();
        }

        /// <summary>
        /// An existing customer opened by its member number shows its name, card code and town;
        /// a new phone and town saved land on the member and on the household's address.
        /// </summary>
        [Fact]
        public void ExistingCustomerLoadedChangedAndSaved()
        {
            string nom = Unique("durand");
            TFamilleClient famille = TFamilleClient.CreateFamilleClient();
            famille.Date_Create = DateTime.Today;
            famille.Membres[0].Nom = nom;
            famille.Adresses.Ville = "Nantes";
            string noMembre = Envoie(famille.InstructionWrite()).ReturnNo_Interne("membre");
            string code = (string)Scalaire("SELECT co.code FROM carte AS c JOIN codecarte AS cc ON cc.no_carte = c.no_carte JOIN code AS co ON co.no_code = cc.no_code WHERE c.no_membre = @p0", long.Parse(noMembre));

            ClientsModif fiche = new ClientsModif();
            Form fenetre = fiche.CreateRecordWindow(null);
            try
            {
                fiche.LoadData(noMembre, false);
                Assert.Equal(nom, Zone(fiche, "vTextBoxNom").Text);
                Assert.Equal(code, Zone(fiche, "vTextBoxCarte").Text);
                Assert.Equal("nantes", Zone(fiche, "vTextBoxVille").Text);

                Zone(fiche, "vTextBoxTel").Text = "0240000000";
                Zone(fiche, "vTextBoxVille").Text = "Rezé";
                Enregistrer(fenetre);

                Assert.True(fiche.GetIfRecordValidated());
                Assert.Equal(noMembre, fiche.GetActiveReference());
                Assert.True(fenetre.IsDisposed || !fenetre.Visible);
                Assert.Equal("0240000000", Scalaire("SELECT tel1 FROM membre WHERE no_membre = @p0", long.Parse(noMembre)));
                Assert.Equal("rezé", Scalaire("SELECT a.ville FROM membre AS m JOIN familleclient AS f ON f.no_familleclient = m.no_familleclient JOIN adresses AS a ON a.no_adresses = f.no_adresses WHERE m.no_membre = @p0", long.Parse(noMembre)));
                Assert.Equal(1L, Scalaire("SELECT count(*) FROM membre WHERE nom = @p0", nom));
            }
            finally
            {
                if (!fenetre.IsDisposed) fenetre.Dispose();
            }
        }

        /// <summary>
        /// A new customer is refused while its name is empty or its card code is another card's:
        /// nothing is written and the window stays open.
        /// </summary>
        [Fact]
        public void NewCustomerRefusedWithoutNameOrWithACodeAlreadyUsed()
        {
            TFamilleClient autre = TFamilleClient.CreateFamilleClient();
            autre.Date_Create = DateTime.Today;
            autre.Membres[0].Nom = Unique("autre");
            string noAutre = Envoie(autre.InstructionWrite()).ReturnNo_Interne("membre");
            string pris = (string)Scalaire("SELECT co.code FROM carte AS c JOIN codecarte AS cc ON cc.no_carte = c.no_carte JOIN code AS co ON co.no_code = cc.no_code WHERE c.no_membre = @p0", long.Parse(noAutre));

            string nom = Unique("martin");
            ClientsModif fiche = new ClientsModif();
            Form fenetre = fiche.CreateRecordWindow(null);
            try
            {
                fiche.LoadData("", false);
                Enregistrer(fenetre);
                Assert.False(fiche.GetIfRecordValidated());

                Zone(fiche, "vTextBoxNom").Text = nom;
                Zone(fiche, "vTextBoxCarte").Text = pris;
                Enregistrer(fenetre);
                Assert.False(fiche.GetIfRecordValidated());
                Assert.True(fenetre.Visible);
                Assert.Equal(0L, Scalaire("SELECT count(*) FROM membre WHERE nom = @p0", nom));
            }
            finally
            {
                if (!fenetre.IsDisposed) fenetre.Dispose();
            }
        }
    }
}
