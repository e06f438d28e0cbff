using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AvForm;
using Xunit;

namespace Tests.Ui
{
    /// <summary>
    /// The window framework of the UI (AvForm, VegaControl), shown under Xvfb. The WinForms
    /// tests of tests/Ui share one collection, so that they run one after the other.
    /// </summary>
    [Collection("UiLists")]
    public class UiFormsTests
    {
        private static void Connecter(string Utilisateur)
        {
            Parametre.CurrentUser.Profil = new Parametre.Profil { Utilisateur = Utilisateur };
        }

        private static VForm Ouvrir(string Utilisateur, string Nom)
        {
            Connecter(Utilisateur);
            VForm f = new VForm();
            f.NomDeSauveGarde = Nom;
            f.StartPosition = FormStartPosition.Manual;
            f.Location = new Point(10, 10);
            f.Size = new Size(300, 200);
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// A window resized and moved by one user comes back so for that user, and with its
        /// default size for another user.
        /// </summary>
        [Fact]
        public void VFormSavesAndRestoresItsSettingsPerUser()
        {
            string nom = "Fenetre-" + Guid.NewGuid().ToString("N");
            string alice = "alice-" + Guid.NewGuid().ToString("N"), bruno = "bruno-" + Guid.NewGuid().ToString("N");

            VForm f = Ouvrir(alice, nom);
            f.Size = new Size(520, 410);
            f.Location = new Point(60, 70);
            Application.DoEvents();
            f.Close();
            Assert.Equal(new Size(520, 410), Parametre.CurrentUser.ConfortParams.GetParam(nom, "Taille", Size.Empty));

            VForm autre = Ouvrir(bruno, nom);
            Assert.Equal(new Size(300, 200), autre.Size);
            autre.Close();

            VForm encore = Ouvrir(alice, nom);
            Assert.Equal(new Size(520, 410), encore.Size);
            Assert.Equal(new Point(60, 70), encore.Location);
            encore.Close();
        }

        /// <summary>
        /// A hot spot put on a field with a numeric message code shows the code next to the
        /// field, owned by its window, and goes away when the field is changed.
        /// </summary>
        [Fact]
        public void VCtrlHotSpotShowsItsCodeAndClosesWhenTheFieldChanges()
        {
            Form f = new Form();
            TextBox champ = new TextBox();
            f.Controls.Add(champ);
            f.Show();
            Application.DoEvents();

            VCtrlHotSpot hs = new VCtrlHotSpot(champ, 150994945);
            Application.DoEvents();
            Assert.True(hs.Visible);
            Assert.Equal("150994945", hs.Message);
            Assert.Same(f, hs.Owner);
            Assert.Same(hs, VCtrlHotSpot.Sur(champ));

            champ.Text = "corrigé";
            Application.DoEvents();
            Assert.True(hs.IsDisposed);
            Assert.Null(VCtrlHotSpot.Sur(champ));
            f.Close();
        }

        /// <summary>A second hot spot on the same field replaces the first one.</summary>
        [Fact]
        public void ASecondHotSpotOnAFieldReplacesTheFirst()
        {
            Form f = new Form();
            TextBox champ = new TextBox();
            f.Controls.Add(champ);
            f.Show();
            VCtrlHotSpot premier = new VCtrlHotSpot(champ, "Champ obligatoire");
            VCtrlHotSpot second = new VCtrlHotSpot(champ, 150994969);
            Application.DoEvents();
            Assert.True(premier.IsDisposed);
            Assert.True(second.Visible);
            Assert.Same(second, VCtrlHotSpot.Sur(champ));
            f.Close();
        }

        /// <summary>
        /// ShowOwned keeps the parent disabled while the window is open; a button with a
        /// DialogResult leaves it open until its code closes it, and ApresParentReactive comes with
        /// the parent enabled again.
        /// </summary>
        [Fact]
        public void ShowOwnedDisablesTheParentUntilTheWindowCloses()
        {
            Connecter("carole-" + Guid.NewGuid().ToString("N"));
            Form parent = new Form();
            parent.Show();
            VForm f = new VForm();
            Button ok = new Button { DialogResult = DialogResult.OK };
            f.Controls.Add(ok);
            bool parentActif = false;
            DialogResult resultat = DialogResult.None;
            f.ApresParentReactive += delegate { parentActif = parent.Enabled; resultat = f.DialogResult; };

            f.ShowOwned(parent);
            Application.DoEvents();
            Assert.False(parent.Enabled);
            Assert.Same(parent, f.Owner);

            ok.PerformClick();
            Application.DoEvents();
            Assert.True(f.Visible);
            Assert.False(parent.Enabled);
            f.Close();
            Application.DoEvents();
            Assert.True(parentActif);
            Assert.Equal(DialogResult.OK, resultat);
            parent.Close();
        }

        /// <summary>
        /// A date limited to today is brought back to today, and an end date never goes before
        /// the start date it is tied to.
        /// </summary>
        [Fact]
        public void AvDateKeepsItsBounds()
        {
            AvDate debut = new AvDate();
            AvDate fin = new AvDate();
            fin.DateMin = debut;
            fin.LimiteDate = true;

            fin.Date = DateTime.Today.AddDays(10);
            Assert.Equal(DateTime.Today, fin.Date);

            debut.Date = DateTime.Today.AddDays(-5);
            fin.Date = DateTime.Today.AddDays(-20);
            Assert.Equal(DateTime.Today.AddDays(-5), fin.Date);

            fin.LimiteDateEx = true;
            fin.Date = DateTime.Today.AddDays(-3);
            fin.Date = DateTime.Today.AddDays(-30);
            Assert.Equal(DateTime.Today.AddDays(-3), fin.Date);
        }
    

        /// <summary>
        /// An enum list named by an assembly that has changed name still finds its type, shows
        /// the values' descriptions, sorts them and keeps only the filtered values.
        /// </summary>
        [Fact]
        public void AvComboBoxEnumListsTheEnumNamedByItsTypeName()
        {
            VegaControl.AvComboBoxEnum c = new VegaControl.AvComboBoxEnum();
            c.Enumeration = "RepCommon.Formats.TypePhone, piu-Ancienne";
            Assert.Equal(new object[] { RepCommon.Formats.TypePhone.Francais, RepCommon.Formats.TypePhone.International }, c.Items.Cast<object>().ToArray());
            Assert.Equal("Français", c.GetItemText(c.Items[0]));

            c.SortMode = VegaControl.TypeTriEnum.Descending;
            Assert.Equal(RepCommon.Formats.TypePhone.International, c.Items[0]);

            c.SelectedItem = RepCommon.Formats.TypePhone.Francais;
            c.Filter(new System.Collections.Generic.List<RepCommon.Formats.TypePhone> { RepCommon.Formats.TypePhone.Francais });
            Assert.Equal(new object[] { RepCommon.Formats.TypePhone.Francais }, c.Items.Cast<object>().ToArray());
            Assert.Equal(RepCommon.Formats.TypePhone.Francais, c.SelectedItem);
        }
    

        /// <summary>The window bar docks at the top of the window it is put in, 4 pixels high.</summary>
        [Fact]
        public void BarWindowsDocksAtTheTopOfItsWindow()
        {
            Form f = new Form { ClientSize = new Size(320, 200) };
            VegaControl.BarWindows barre = new VegaControl.BarWindows();
            f.Controls.Add(barre);
            f.Show();
            Application.DoEvents();
            Assert.Equal(DockStyle.Top, barre.Dock);
            Assert.Equal(new Rectangle(0, 0, 320, 4), barre.Bounds);
            f.Close();
        }
    

        private class Onglet : AvForm.FormFlottante.TabForm
        {
            public int Contextes;

            public override void ContextControlChanged(Control ContextControl, bool IsVisible)
            {
                Contextes++;
                base.ContextControlChanged(ContextControl, IsVisible);
            }
        }

        /// <summary>
        /// The tabs of a container learn the context control and whether they are shown; a tab
        /// taken out into its own window stays visible there and comes back when that window closes.
        /// </summary>
        [Fact]
        public void ConteneurTabFormGivesItsContextAndLetsATabFloat()
        {
            Form f = new Form();
            AvForm.FormFlottante.ConteneurTabForm c = new AvForm.FormFlottante.ConteneurTabForm { Dock = DockStyle.Fill };
            Onglet magasins = new Onglet { Titre = "Magasins", FormSize = new Size(400, 250) };
            Onglet criteres = new Onglet { Titre = "Critères" };
            int charges = 0, flottants = 0, encres = 0;
            magasins.EvLoadConteneur += delegate { charges++; };
            magasins.EventFlottant += delegate { flottants++; };
            magasins.EventEncrage += delegate { encres++; };
            c.AddTabForm(magasins);
            c.AddTabForm(criteres);
            f.Controls.Add(c);
            f.Show();
            Application.DoEvents();
            Assert.Equal(1, charges);

            Label contexte = new Label();
            c.ContextControl = contexte;
            Assert.Same(contexte, magasins.ContextControl);
            Assert.True(magasins.IsVisible);
            Assert.False(criteres.IsVisible);

            c.SelectedIndex = 1;
            Assert.False(magasins.IsVisible);
            Assert.True(criteres.IsVisible);

            magasins.Flotter();
            Application.DoEvents();
            Assert.Equal(1, flottants);
            Assert.Equal("Magasins", magasins.FindForm().Text);
            Assert.Equal(new Size(400, 250), magasins.FindForm().ClientSize);
            Assert.Equal(1, c.TabPages.Count);
            c.Notifier();
            Assert.True(magasins.IsVisible);
            Assert.Equal(2, c.TabForms.Count());

            magasins.FindForm().Close();
            Application.DoEvents();
            Assert.Equal(1, encres);
            Assert.Equal(new[] { "Magasins", "Critères" }, c.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray());
            Assert.Same(f, magasins.FindForm());
            f.Close();
        }
    

        private static System.Collections.Generic.IEnumerable<Control> Tous(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                yield return c;
                foreach (Control e in Tous(c))
                    yield return e;
            }
        }

        /// <summary>
        /// A designer-made screen of the first commit built on the widgets (the sort-order editor
        /// of 011, a VUserControl with two icon buttons over a list) is created and shown: its
        /// buttons show their icon-pack images at the size the designer set.
        /// </summary>
        [Fact]
        public void ADesignerScreenOfTheWidgetsIsShown()
        {
            Form f = new Form { ClientSize = new Size(300, 200) };
            LanveTo.AvTreeSorterForm ecran = new LanveTo.AvTreeSorterForm { Dock = DockStyle.Fill };
            f.Controls.Add(ecran);
            f.Show();
            Application.DoEvents();

            Assert.True(ecran.Visible);
            VegaControl.VButton[] boutons = Tous(ecran).OfType<VegaControl.VButton>().ToArray();
            Assert.Equal(2, boutons.Length);
            foreach (VegaControl.VButton b in boutons)
            {
                Assert.True(b.Visible && b.IsHandleCreated);
                Assert.Equal(new Size(32, 32), b.Image.Size);
            }
            f.Close();
        }
    }
}
