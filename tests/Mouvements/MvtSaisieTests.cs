using System;
using System.Linq;
using System.Windows.Forms;
using LienSGBDM;
using Listes;
using Mouvements;
using Mouvements.Mvt;
using norteRo.Metier.Mouvement;
using TemplateRecord.Block;
using Xunit;
using static Tests.Screens.Essai;
using static Tests.Tables.TablesTests;

namespace Tests.Mouvements
{
    /// <summary>
    /// The movement wizard Mvt/SaisieMvt as the movement list opens it (ParamSaisieMvt with a
    /// sub-type and the chosen orders): type, header, lines by model, closing.
    /// </summary>
    [Collection("UiLists")]
    public class MvtSaisieTests
    {
        private static readonly Random _Hasard = new Random();

        /// <summary>A store and a model with sizes S and M that it holds (4 and 2 pieces), another store.</summary>
        private class Jeu : IDisposable
        {
            public string MagE, MagR, Collection, Critmod, ArtS, ArtM;

            public Jeu()
            {
                string g = Guid.NewGuid().ToString("N").Substring(0, 10);
                MagE = Profil("mvt-" + g, "x", "EmissionTransfertServiceMag;GestRetourMair;accesGetstockTransfert", _Hasard.Next(100000, 999999), "Emet " + g);
                MagR = Ligne("magasin", "code_magasin, nom", _Hasard.Next(100000, 999999), "Rec " + g);
                Collection = Ligne("collection", "libelle", "Col " + g);
                string modele = Ligne("modele", "code_modele, libelle", "W" + g, "Robe");
                Critmod = Ligne("critmod", "no_modele, libelle", long.Parse(modele), "Rouge");
                string s = Ligne("libtaille", "libelle, ordre", "S", 1);
                string m = Ligne("libtaille", "libelle, ordre", "M", 2);
                ArtS = Ligne("article", "no_critmod, no_libtaille, no_magasin, stock", long.Parse(Critmod), long.Parse(s), long.Parse(MagE), 4);
                ArtM = Ligne("article", "no_critmod, no_libtaille, no_magasin, stock", long.Parse(Critmod), long.Parse(m), long.Parse(MagE), 2);
                SGBDM.Replicateur = new ReplicateurLocal(SGBDM.ListeConnexions, "mvt-" + g);
                _Params = Parametre.CurrentUser.Params;
                using (RepGestionBase.ContexteMetier ctx = new RepGestionBase.ContexteMetier(new TemplateObjet.ProgressTraitment(), RepGestionSQL.SqlConnectionsPool.Default))
                    Parametre.CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new TemplateObjet.ParamsControl.ParamsSet(), SGBDM.Replicateur.CurrentUser.No_Profil);
                Parametre.CurrentUser.Params.Comportement.CollectionDefaut = Collection;
            }

            public int Stock(string Mag, string Taille)
            {
                return Convert.ToInt32(Scalaire("SELECT a.stock FROM article AS a JOIN libtaille AS t USING (no_libtaille) WHERE a.no_critmod = @p0 AND a.no_magasin = @p1 AND t.libelle = @p2",
                    long.Parse(Critmod), long.Parse(Mag), Taille) ?? 0);
            }

            private readonly TemplateObjet.ParamsControl.IParamsValues _Params;

            public void Dispose()
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    f.Dispose();
                SGBDM.Replicateur = null;
                Parametre.CurrentUser.Params = _Params;
            }
        }

        private static VBlockSaisie Bloc(SaisieMvt Saisie, string Nom)
        {
            return Saisie.Blocks.First(b => b.GetType().Name == Nom);
        }

        private static Button Bouton(Control Parent, string Texte)
        {
            foreach (Control c in Parent.Controls)
            {
                if (c is Button && c.Visible && c.Text.Replace("&", "").EndsWith(Texte)) return (Button)c;
                Button b = Bouton(c, Texte);
                if (b != null) return b;
            }
            return null;
        }

        /// <summary>
        /// The wizard opened for an internal order: the type is chosen, the header gets its label
        /// and the store, the model is picked in the list of models and the store's whole stock
        /// is put on the line; "Clôture" writes the movement closed (maj 1) with the model's line
        /// and one detail per size, and closes the window.
        /// </summary>
        [Fact]
        public void UnMouvementSaisiParLAssistantEstEcritEtClos()
        {
            string libelle = Unique("Mvt");
            Jeu j = new Jeu();
            using (j)
            {
                SaisieMvt f = new SaisieMvt();
                f.SetBrowseContext(new SaisieMvt.ParamSaisieMvt(j.Collection, MetierMvt.TypeUniversalMvt.TransEmissionDepuisCde_Sans, null, new string[0]));
                f.LoadData("", false, "");
                Assert.True(Attendre(() => f.Visible));

                // Type: internal order.
                RadioButton cdeInterne = (RadioButton)Champ(Bloc(f, "MvtChoix"), "vCdeInterne");
                Assert.True(cdeInterne.Visible);
                cdeInterne.PerformClick();
                VBlockSaisie entete = Bloc(f, "BEnteteMVT");
                Assert.True(Attendre(() => entete.Visible));

                // Header: label and the store.
                ((TextBox)Champ(entete, "vLibelle")).Text = libelle;
                BListView magasins = (BListView)Champ(entete, "browseMagasin");
                int l = Enumerable.Range(0, magasins.Items.Count).First(i => ((MetierMvt.MvtMagasin)magasins.Items[i].data[magasins.Columns.Count].donnee).NoMagasin == long.Parse(j.MagE));
                magasins.SetCheck(l, magasins.Columns[0], CheckState.Checked);
                Assert.Equal(new[] { long.Parse(j.MagE) }, f.Metier.GetMagasinsActif());

                // Lines: the sender, then the model chosen in the list of models.
                Bouton(f, "Saisie par modèle").PerformClick();
                VBlockSaisie saisie = Bloc(f, "BSaisieQteMVTTra");
                Assert.True(Attendre(() => saisie.Visible));
                // The page, shown, takes the stores chosen in the header; then the sender.
                ((AvTextBox.AvMagasin)Champ(saisie, "avMagasin")).SetNoMagasin(j.MagE);
                ((CheckBox)Champ(saisie, "vListeSimple")).Checked = true;
                BlockListeLigneMVT modeles = (BlockListeLigneMVT)Champ(f, "_Blocklistelignemvt");
                modeles.browseListe.GeneListeNonThread();
                int ligne = Enumerable.Range(0, modeles.browseListe.Items.Count).First(i => Convert.ToString(modeles.browseListe.GetChampDeReference(i)) == j.Critmod);
                modeles.browseListe.Selected = ligne;
                BListView grille = (BListView)Champ(saisie, "browseTransfert1");
                Assert.True(Attendre(() => f.Metier.IsSaisie), "modèle");
                Assert.True(Attendre(() => grille.Items.Count > 0), "grille");

                // The whole stock of the store on its line.
                int recepteur = Enumerable.Range(0, grille.Items.Count).First(i => ((MetierMvt.MvtTransfert)grille.Items[i].Tag).NoMagasin == long.Parse(j.MagE)
                    && ((MetierMvt.MvtTransfert)grille.Items[i].Tag).Modifiable);
                grille.Selected = recepteur;
                Appeler(saisie, "browseTransfert1_MouseDown", grille, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Appeler(saisie, "vStock_Click", saisie, EventArgs.Empty);
                Assert.True(Attendre(() => ((MetierMvt.MvtTransfert)grille.Items[recepteur].Tag).GetQuantiteTotal() == 6), "stock");

                // Closing; the list then says its models are all done.
                Timer reponse = Repondre(DialogResult.OK);
                Bouton(f, "Clôture").PerformClick();
                Assert.True(Attendre(() => f.IsDisposed || !f.Visible), "clôture");
                reponse.Stop();
            }

            long no = Convert.ToInt64(Scalaire("SELECT no_mvtmagasin FROM mvtmagasin WHERE libelle = @p0", libelle));
            Assert.Equal(1L, Convert.ToInt64(Scalaire("SELECT maj FROM mvtmagasin WHERE no_mvtmagasin = @p0", no)));
            Assert.Equal((long)MetierMvt.TypeUniversalMvt.CommandeInterne, Convert.ToInt64(Scalaire("SELECT soustype FROM mvtmagasin WHERE no_mvtmagasin = @p0", no)));
            Assert.Equal(long.Parse(j.MagE), Convert.ToInt64(Scalaire("SELECT no_magasin FROM mvtmagasin WHERE no_mvtmagasin = @p0", no)));
            Assert.Equal(long.Parse(j.Critmod), Convert.ToInt64(Scalaire("SELECT no_critmod FROM mvtlig WHERE no_mvtmagasin = @p0", no)));
            Assert.Equal(4L, Convert.ToInt64(Scalaire("SELECT d.qt_mvt FROM mvtdet AS d JOIN mvtlig AS l USING (no_mvtlig) WHERE l.no_mvtmagasin = @p0 AND d.no_article = @p1", no, long.Parse(j.ArtS))));
            Assert.Equal(2L, Convert.ToInt64(Scalaire("SELECT d.qt_mvt FROM mvtdet AS d JOIN mvtlig AS l USING (no_mvtlig) WHERE l.no_mvtmagasin = @p0 AND d.no_article = @p1", no, long.Parse(j.ArtM))));
        }

        /// <summary>
        /// "Saisie des transferts" of PlugInfos3 opened as the menu does: the wizard on a new transfer
        /// offers the store movements; "Transfert direct", stores A and B ticked, 3 S and 1 M keyed on
        /// B's row and "Clôture" move them from A's stock to B's (B's articles made), under the first slip
        /// number of the collection, which "Edition du bon" then prints. The list's "Mise à jour" opens
        /// MAJTransfert on it with its line, whose update shows its log over the window; "Annulation
        /// d'un bon" then gives both stocks back.
        /// </summary>
        [Fact]
        public void UnTransfertClosDeplaceLeStockEtSonAnnulationLeRend()
        {
            string libelle = Unique("Tra");
            using (Jeu j = new Jeu())
            {
                PlugIns.Plugin p3 = new PlugIns.PluginManager(new IOLicence.IOLicence(), new[] { typeof(ListeMouvements).Assembly }).Plugins.Find(p => p is PlugInfos3);
                ListeMouvements liste = (ListeMouvements)PlugIns.PluginMenus.Ouvrir(p3.Entries.First(e => e is PlugIns.TransfertDirect), null);
                SaisieMvt f = null;
                Assert.True(Attendre(() => (f = Application.OpenForms.OfType<SaisieMvt>().FirstOrDefault()) != null && f.Metier != null && f.Visible));

                // Type: the store movements only.
                VBlockSaisie choix = Bloc(f, "MvtChoix");
                Assert.Equal(new[] { "vRetourMarchandise", "vRetroMagasin", "vTransDirect" }, choix.Controls.OfType<RadioButton>().Where(r => r.Visible).Select(r => r.Name).OrderBy(n => n));
                ((RadioButton)Champ(choix, "vTransDirect")).PerformClick();
                VBlockSaisie entete = Bloc(f, "BEnteteMVT");
                Assert.True(Attendre(() => entete.Visible));
                ((TextBox)Champ(entete, "vLibelle")).Text = libelle;
                BListView magasins = (BListView)Champ(entete, "browseMagasin");
                foreach (string m in new[] { j.MagE, j.MagR })
                    magasins.SetCheck(Enumerable.Range(0, magasins.Items.Count).First(i => ((MetierMvt.MvtMagasin)magasins.Items[i].data[magasins.Columns.Count].donnee).NoMagasin == long.Parse(m)), magasins.Columns[0], CheckState.Checked);

                // Lines: the sender A (offered by the page), the model, 3 S and 1 M on B's row.
                Bouton(f, "Saisie par modèle").PerformClick();
                VBlockSaisie saisie = Bloc(f, "BSaisieQteMVTTra");
                Assert.True(Attendre(() => saisie.Visible));
                AvTextBox.AvMagasin emetteur = (AvTextBox.AvMagasin)Champ(saisie, "avMagasin");
                emetteur.SetNoMagasin(j.MagE);
                Assert.Equal(j.MagE, emetteur.Choix);
                ((CheckBox)Champ(saisie, "vListeSimple")).Checked = true;
                // The list of models, shown with the page, lists the collection's models.
                BlockListeLigneMVT modeles = (BlockListeLigneMVT)Champ(f, "_Blocklistelignemvt");
                Func<int> modele = () => Enumerable.Range(0, modeles.browseListe.Items.Count).Where(i => Convert.ToString(modeles.browseListe.GetChampDeReference(i)) == j.Critmod).DefaultIfEmpty(-1).First();
                Assert.True(Attendre(() => modele() >= 0), "modèles");
                modeles.browseListe.Selected = modele();
                BListView grille = (BListView)Champ(saisie, "browseTransfert1");
                Func<int> ligneB = () => Enumerable.Range(0, grille.Items.Count).FirstOrDefault(i => grille.Items[i].Tag is MetierMvt.MvtTransfert t && t.NoMagasin == long.Parse(j.MagR) && t.Modifiable);
                Assert.True(Attendre(() => f.Metier.IsSaisie && grille.Items.Count > 0 && ligneB() > 0));
                MetierMvt.MvtTransfert b = (MetierMvt.MvtTransfert)grille.Items[ligneB()].Tag;
                foreach (Tuple<int, int> q in new[] { Tuple.Create(1, 3), Tuple.Create(2, 1) })
                {
                    BColumnHeader col = grille.Columns.Cast<BColumnHeader>().First(c => c.TypeSaisie == 1 && c.Tag is MetierMvt.MvtTaille t && t.Ordre == q.Item1);
                    Assert.True(grille.EditCase(ligneB(), col.Index));
                    grille.ControlSaisies[1].Donnee = new object[] { q.Item2, "" };
                    // M is keyed while another job still holds the business object: the grid gives the
                    // hand back at once and the quantity follows when that job ends.
                    bool relache = false;
                    System.Threading.ManualResetEvent pris = new System.Threading.ManualResetEvent(false), fin = new System.Threading.ManualResetEvent(false);
                    System.Threading.Thread job = new System.Threading.Thread(() => { lock (b.Metier) { pris.Set(); fin.WaitOne(5000); relache = true; } });
                    if (q.Item1 == 2) { job.Start(); pris.WaitOne(); }
                    grille.ValideSaisie();
                    Assert.False(relache, "saisie bloquée");
                    fin.Set();
                    Assert.True(Attendre(() => b.GetQuantite(q.Item1) == q.Item2), "taille " + q.Item1);
                }
                Timer reponse = Repondre(DialogResult.OK);
                Bouton(f, "Clôture").PerformClick();
                Assert.True(Attendre(() => f.IsDisposed || !f.Visible), "clôture");
                reponse.Stop();
                Assert.Equal(new[] { 1, 1, 3, 1 }, new[] { j.Stock(j.MagE, "S"), j.Stock(j.MagE, "M"), j.Stock(j.MagR, "S"), j.Stock(j.MagR, "M") });
                // The first slip number of its collection, its line 1; the transfer written done carries it.
                Assert.Equal(new object[] { 1L, 1L, 1L }, new[] { "m.code_ent", "e.code_ent", "(SELECT code_ligne FROM mvtlig WHERE no_mvtmagasin = m.no_mvtmagasin)" }
                    .Select(c => Scalaire("SELECT " + c + " FROM mvtmagasin AS m JOIN enttra AS e ON (e.no_enttra = m.no_mvtent) WHERE m.libelle = @p0", libelle)));

                // "Mise à jour": its line, its update and the log over the window.
                Browse.Browse tra = (Browse.Browse)typeof(ListeMouvements).GetField("browseTra", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(liste);
                long no = Convert.ToInt64(Scalaire("SELECT no_mvtmagasin FROM mvtmagasin WHERE libelle = @p0", libelle));
                Assert.True(Attendre(() => Enumerable.Range(0, tra.Items.Count).Any(i => Convert.ToInt64(tra.GetChampDeReference(i)) == no)), "liste");
                tra.Selected = Enumerable.Range(0, tra.Items.Count).First(i => Convert.ToInt64(tra.GetChampDeReference(i)) == no);
                // "Bons | Edition du bon" opens the transfer slip window on its number.
                ((MenuItem)typeof(ListeMouvements).GetField("vMenuItemEditBon", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(liste)).PerformClick();
                Form bons = Application.OpenForms.Cast<Form>().First(o => o.GetType().Name == "UIBonsTraEdit");
                Assert.Equal("1", ((CronDesigner.LocalControls.BonEditConfigurator)bons.GetType().BaseType.GetField("bonEditConfigurator1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(bons)).SelectedBons.Single().Start);
                bons.Dispose();
                typeof(ListeMouvements).GetMethod("_MajTra_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(liste, null);
                MAJTransfert maj = null;
                Assert.True(Attendre(() => (maj = Application.OpenForms.OfType<MAJTransfert>().FirstOrDefault()) != null && Champ(maj, "_TransfertWork") != null), "maj");
                ((CheckBox)Champ(maj, "vCheckDisplayAll")).Checked = true;
                Assert.True(Attendre(() => ((BListView)Champ(maj, "browseLigTra")).Items.Count == 1), "lignes");
                ((RadioButton)Champ(maj, "vRadioModeAuto")).Checked = true;
                // Asked, the log shows over the window: its owner is noted and it is closed.
                Timer journal = Repondre(DialogResult.Yes);
                Form proprietaire = null;
                Timer log = new Timer { Interval = 100 };
                log.Tick += delegate
                {
                    Form l = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "ListeLog" && x.Visible);
                    if (l == null) return;
                    log.Stop();
                    proprietaire = l.Owner;
                    l.Close();
                };
                log.Start();
                Appeler(maj, "vButtonValider_Click", maj, EventArgs.Empty);
                Assert.True(Attendre(() => proprietaire != null), "log");
                log.Stop();
                journal.Stop();
                Assert.Same(maj, proprietaire);

                // Cancelling gives both stocks back.
                Assert.True(Attendre(() => Enumerable.Range(0, tra.Items.Count).Any(i => Convert.ToInt64(tra.GetChampDeReference(i)) == no)), "liste");
                tra.Selected = Enumerable.Range(0, tra.Items.Count).First(i => Convert.ToInt64(tra.GetChampDeReference(i)) == no);
                Timer oui = Repondre(DialogResult.Yes);
                typeof(ListeMouvements).GetMethod("_AnnTra_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(liste, new object[] { liste, EventArgs.Empty });
                Assert.True(Attendre(() => j.Stock(j.MagE, "S") == 4), "annulation");
                oui.Stop();
                Assert.Equal(new[] { 4, 2, 0, 0 }, new[] { j.Stock(j.MagE, "S"), j.Stock(j.MagE, "M"), j.Stock(j.MagR, "S"), j.Stock(j.MagR, "M") });
            }
        }
    }
}
