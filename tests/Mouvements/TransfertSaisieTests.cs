using System;
using System.Linq;
using System.Windows.Forms;
using Browse;
using InfosReaders;
using LienSGBDM;
using Listes;
using piu_Transferts;
using RepClient;
using RepCommon;
using RepGestionBase.Utilitaire;
using TemplateObjet;
using TemplateRecord;
using Xunit;
using static Tests.Screens.Essai;
using static Tests.Tables.TablesTests;

namespace Tests.Mouvements
{
    /// <summary>
    /// Transfer screens: the header EnteteTransfert opening the store-to-store entry SaisieMagAMag (lines keyed in
    /// SaisieLigneTransfert), and the update screen MAJTransfert.
    /// </summary>
    [Collection("UiLists")]
    public class TransfertSaisieTests
    {
        private static readonly Random _Hasard = new Random();

        /// <summary>
        /// Two stores, a model with sizes M and L held by the sender; the user's profile sits in the sender's store
        /// with the rights to emit transfers and to update them.
        /// </summary>
        private class Jeu : IDisposable
        {
            private readonly TemplateObjet.ParamsControl.IParamsValues _Params;
            public string MagE, MagR, Collection, Critmod, TailleM, TailleL, ArtEM, ArtEL;

            public Jeu(string Droits = "EmissionTransfertServiceMag;accesGetstockTransfert")
            {
                string g = Guid.NewGuid().ToString("N").Substring(0, 10);
                MagE = Profil("transfert-" + g, "x", Droits, _Hasard.Next(100000, 999999), "Emet " + g);
                MagR = Ligne("magasin", "code_magasin, nom", _Hasard.Next(100000, 999999), "Rec " + g);
                Collection = Ligne("collection", "libelle", "Col " + g);
                string modele = Ligne("modele", "code_modele, libelle", "T" + g, "Veste");
                Critmod = Ligne("critmod", "no_modele, libelle", long.Parse(modele), "Bleu");
                TailleM = Ligne("libtaille", "libelle, ordre", "M", 2);
                TailleL = Ligne("libtaille", "libelle, ordre", "L", 3);
                ArtEM = Ligne("article", "no_critmod, no_libtaille, no_magasin, stock", long.Parse(Critmod), long.Parse(TailleM), long.Parse(MagE), 5);
                ArtEL = Ligne("article", "no_critmod, no_libtaille, no_magasin, stock", long.Parse(Critmod), long.Parse(TailleL), long.Parse(MagE), 2);
                SGBDM.Replicateur = new ReplicateurLocal(SGBDM.ListeConnexions, "transfert-" + g);
                // The stores the screens offer are read once per session: these new ones are read again.
                SGBDM.Magasins = null;
                _Params = Parametre.CurrentUser.Params;
                using (RepGestionBase.ContexteMetier ctx = new RepGestionBase.ContexteMetier(new ProgressTraitment(), RepGestionSQL.SqlConnectionsPool.Default))
                    Parametre.CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new TemplateObjet.ParamsControl.ParamsSet(), SGBDM.Replicateur.CurrentUser.No_Profil);
            }

            public object Stock(string Mag, string Taille)
            {
                return Scalaire("SELECT stock FROM article WHERE no_critmod = @p0 AND no_magasin = @p1 AND no_libtaille = @p2", long.Parse(Critmod), long.Parse(Mag), long.Parse(Taille));
            }

            public void Dispose()
            {
                // The screens' background work ends (its progress window closes) before they are closed.
                Attendre(() => !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "ProgressWindow"));
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    f.Dispose();
                SGBDM.Replicateur = null;
                Parametre.CurrentUser.Params = _Params;
            }
        }

        /// <summary>
        /// The header (collection, label, store-to-store) opens SaisieMagAMag; the model is chosen, the receiving
        /// store and 3 M + 1 L keyed, and "Valider" (confirmed) saves the header enttra, the line ligtra and its
        /// sizes in dettra.
        /// </summary>
        [Fact]
        public void TransfertDeMagasinAMagasinSaisiParLesEcrans()
        {
            using (Jeu j = new Jeu())
            {
                string libelle = Unique("Tra");
                Form saisie = SaisirMagAMag(j, libelle, 3, 1);
                Assert.True(Attendre(() => Scalaire("SELECT count(*) FROM ligtra AS l JOIN enttra AS e ON (e.no_enttra = l.no_enttra) WHERE e.libelle = @p0", libelle) is long n && n == 1));
                long no = Convert.ToInt64(Scalaire("SELECT no_enttra FROM enttra WHERE libelle = @p0", libelle));
                Assert.Equal(long.Parse(j.Collection), Convert.ToInt64(Scalaire("SELECT no_collection FROM enttra WHERE no_enttra = @p0", no)));
                Assert.Equal(4, Convert.ToInt32(Scalaire("SELECT qt_d FROM ligtra WHERE no_enttra = @p0 AND no_magasind = @p1 AND no_magasinc = @p2", no, long.Parse(j.MagE), long.Parse(j.MagR))));
                Assert.Equal(3, Convert.ToInt32(Scalaire("SELECT d.qt_d FROM dettra AS d JOIN ligtra AS l ON (l.no_ligtra = d.no_ligtra) WHERE l.no_enttra = @p0 AND d.no_articled = @p1", no, long.Parse(j.ArtEM))));
                Assert.Equal(1, Convert.ToInt32(Scalaire("SELECT d.qt_d FROM dettra AS d JOIN ligtra AS l ON (l.no_ligtra = d.no_ligtra) WHERE l.no_enttra = @p0 AND d.no_articled = @p1", no, long.Parse(j.ArtEL))));
            }
        }

        /// <summary>
        /// A quantity above the sender's stock is refused in the grid with message 150995007 and nothing is
        /// kept for that size.
        /// </summary>
        [Fact]
        public void QuantiteAuDelaDuStockRefusee()
        {
            using (Jeu j = new Jeu())
            {
                Form saisie = OuvrirMagAMag(j, Unique("Tra"));
                SaisieLigneTransfertPrete(saisie, j);
                object grille = Champ(saisie, "saisieLigneTransfert1");
                EventArgsEdit e = Saisir(grille, "M", 6);
                Assert.Equal(150995007, e.NoError);
                ManageTransfertLigne l = (ManageTransfertLigne)grille.GetType().GetProperty("LigneTransfertSaisie").GetValue(grille);
                Assert.Equal(0, l.CalculTotalQuantiteEnTransfert());
            }
        }

        /// <summary>
        /// MAJTransfert on a transfer to two receiving stores, by store (the first receiver), in automatic mode:
        /// only that store's line moves the stock and is marked updated; the other line stays requested.
        /// </summary>
        [Fact]
        public void MiseAJourParMagasinNeTraiteQueCeMagasin()
        {
            using (Jeu j = new Jeu())
            {
                string magR2 = Ligne("magasin", "code_magasin, nom", _Hasard.Next(100000, 999999), Unique("Rec2"));
                string no = Transfert(j, new[] { j.MagR, magR2 });

                Form f = (Form)Activator.CreateInstance(Type.GetType("Mouvements.MAJTransfert, Mouvements", true), no);
                f.Show();
                Assert.True(Attendre(() => Champ(f, "_TransfertWork") != null));
                ((RadioButton)Champ(f, "vRadioModeAuto")).Checked = true;
                ((RadioButton)Champ(f, "vRadioSelonMag")).Checked = true;
                ((CheckBox)Champ(f, "vCheckBoxEnableMagE")).Checked = false;
                ((AvTextBox.AvMagasin)Champ(f, "avMagasinR")).SetNoMagasin(j.MagR);
                // The log of the treatment is offered once it ends: declined.
                Timer non = Repondre(DialogResult.No);
                Appeler(f, "vButtonValider_Click", f, EventArgs.Empty);

                Assert.True(Attendre(() => Convert.ToInt32(Scalaire("SELECT maj FROM ligtra WHERE no_enttra = @p0 AND no_magasinc = @p1", long.Parse(no), long.Parse(j.MagR))) == 2));
                Assert.True(Attendre(() => !non.Enabled));
                Assert.Equal(0, Convert.ToInt32(Scalaire("SELECT maj FROM ligtra WHERE no_enttra = @p0 AND no_magasinc = @p1", long.Parse(no), long.Parse(magR2))));
                Assert.NotEqual((int)OpMaj.Terminee, Convert.ToInt32(Scalaire("SELECT maj FROM enttra WHERE no_enttra = @p0", long.Parse(no))));
                Assert.Equal(1, Convert.ToInt32(j.Stock(j.MagR, j.TailleM)));
                Assert.Equal(4, Convert.ToInt32(j.Stock(j.MagE, j.TailleM)));
            }
        }

        /// <summary>
        /// Depot split (SaisieEclatement), opened by a user whose store is a depot: its stores are listed under it;
        /// 2 M keyed on a store's row and "Appliquer" save a transfer from the depot to that store.
        /// </summary>
        [Fact]
        public void EclatementDepotVersSesMagasins()
        {
            using (Jeu j = new Jeu())
            {
                Scalaire("UPDATE magasin SET depot = true WHERE no_magasin = @p0", long.Parse(j.MagE));
                Scalaire("UPDATE magasin SET no_depot = @p0, code_magasin = (SELECT code_magasin + 1000000 FROM magasin WHERE no_magasin = @p0) WHERE no_magasin = @p1", long.Parse(j.MagE), long.Parse(j.MagR));
                SGBDM.Magasins = null;
                string libelle = Unique("Ecl");
                Form saisie = OuvrirSaisie(j, libelle, TypeTra.Distribution, "SaisieEclatement");
                ((SelectionUniversel.AvListeRecherCriteres)Champ(saisie, "avListeRecherCriteres1")).SetFiltreCritmod(j.Critmod);
                ListeAvecBouton liste = (ListeAvecBouton)Champ(saisie, "listeTransferts");
                Assert.True(Attendre(() => liste.Items.Count == 2));
                Assert.Equal(j.MagE, ((InfosMagasin)liste.Items[0].data[0].Tag).NoMagasin);
                Assert.Equal(j.MagR, ((InfosMagasin)liste.Items[1].data[0].Tag).NoMagasin);
                BColumnHeader col = liste.Columns.Cast<BColumnHeader>().First(c => c.TypeSaisie == 1 && (c.Tag as string) == j.TailleM);
                liste.ControlSaisies[1].Donnee = 2;
                EventArgsEdit e = new EventArgsEdit(1, col, liste.ControlSaisies[1]);
                Appeler(saisie, "listeTransferts_ValideChampSaisie", liste, e);
                Assert.Equal(0, e.NoError);
                Appeler(saisie, "vButtonAppliquer_Click", saisie, EventArgs.Empty);

                Assert.True(Attendre(() => Scalaire("SELECT count(*) FROM ligtra AS l JOIN enttra AS t ON (t.no_enttra = l.no_enttra) WHERE t.libelle = @p0", libelle) is long n && n == 1));
                Assert.Equal(2, Convert.ToInt32(Scalaire("SELECT d.qt_d FROM dettra AS d JOIN ligtra AS l ON (l.no_ligtra = d.no_ligtra) JOIN enttra AS t ON (t.no_enttra = l.no_enttra) WHERE t.libelle = @p0 AND l.no_magasind = @p1 AND l.no_magasinc = @p2 AND d.no_articled = @p3",
                    libelle, long.Parse(j.MagE), long.Parse(j.MagR), long.Parse(j.ArtEM))));
            }
        }

        /// <summary>
        /// Store returns (SaisieRetourMag): the whole stock of the model in the other stores goes back to the
        /// store chosen; "Appliquer" saves one line from the sender holding it (5 M and 2 L) to that store.
        /// </summary>
        [Fact]
        public void RetourMagasinRapatrieToutLeStock()
        {
            using (Jeu j = new Jeu())
            {
                string libelle = Unique("Ret");
                Form saisie = OuvrirSaisie(j, libelle, TypeTra.RetourMag, "SaisieRetourMag");
                ((SelectionUniversel.AvListeRecherCriteres)Champ(saisie, "avListeRecherCriteres1")).SetFiltreCritmod(j.Critmod);
                ListeAvecBouton liste = (ListeAvecBouton)Champ(saisie, "listeTransferts");
                Assert.True(Attendre(() => liste.Items.Cast<BListViewItem>().Any(i => ((InfosMagasin)i.data[0].Tag).NoMagasin == j.MagE && Convert.ToInt32(i.data[3].donnee) == 7)));
                ((AvTextBox.AvRechFile)Champ(saisie, "avRechFileMagasin")).Choix = j.MagR;
                Appeler(saisie, "vButtonAppliquer_Click", saisie, EventArgs.Empty);

                Assert.True(Attendre(() => Scalaire("SELECT count(*) FROM ligtra AS l JOIN enttra AS t ON (t.no_enttra = l.no_enttra) WHERE t.libelle = @p0", libelle) is long n && n == 1));
                Assert.Equal(7, Convert.ToInt32(Scalaire("SELECT l.qt_d FROM ligtra AS l JOIN enttra AS t ON (t.no_enttra = l.no_enttra) WHERE t.libelle = @p0 AND l.no_magasind = @p1 AND l.no_magasinc = @p2",
                    libelle, long.Parse(j.MagE), long.Parse(j.MagR))));
            }
        }

        /// <summary>
        /// Store returns of two colours in one session: after the first is saved, the second colour chosen and
        /// "Appliquer" save a second line, holding that colour's stock (3 M).
        /// </summary>
        [Fact]
        public void RetourMagasinDUneSecondeCouleur()
        {
            using (Jeu j = new Jeu())
            {
                string critmod2 = Ligne("critmod", "no_modele, libelle", Convert.ToInt64(Scalaire("SELECT no_modele FROM critmod WHERE no_critmod = @p0", long.Parse(j.Critmod))), "Vert");
                Ligne("article", "no_critmod, no_libtaille, no_magasin, stock", long.Parse(critmod2), long.Parse(j.TailleM), long.Parse(j.MagE), 3);
                string libelle = Unique("Ret");
                Form saisie = OuvrirSaisie(j, libelle, TypeTra.RetourMag, "SaisieRetourMag");
                SelectionUniversel.AvListeRecherCriteres choix = (SelectionUniversel.AvListeRecherCriteres)Champ(saisie, "avListeRecherCriteres1");
                ListeAvecBouton liste = (ListeAvecBouton)Champ(saisie, "listeTransferts");
                Func<int, bool> stockE = n => liste.Items.Cast<BListViewItem>().Any(i => ((InfosMagasin)i.data[0].Tag).NoMagasin == j.MagE && Convert.ToInt32(i.data[3].donnee) == n);
                choix.SetFiltreCritmod(j.Critmod);
                Assert.True(Attendre(() => stockE(7)));
                ((AvTextBox.AvRechFile)Champ(saisie, "avRechFileMagasin")).Choix = j.MagR;
                Appeler(saisie, "vButtonAppliquer_Click", saisie, EventArgs.Empty);
                Assert.True(Attendre(() => Scalaire("SELECT count(*) FROM ligtra AS l JOIN enttra AS t ON (t.no_enttra = l.no_enttra) WHERE t.libelle = @p0", libelle) is long n && n == 1));
                Attendre(() => !Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "ProgressWindow"));

                choix.SetFiltreCritmod(critmod2);
                Assert.True(Attendre(() => stockE(3)));
                Appeler(saisie, "vButtonAppliquer_Click", saisie, EventArgs.Empty);

                Assert.True(Attendre(() => Scalaire("SELECT count(*) FROM ligtra AS l JOIN enttra AS t ON (t.no_enttra = l.no_enttra) WHERE t.libelle = @p0 AND l.no_critmod = @p1", libelle, long.Parse(critmod2)) is long n && n == 1));
                Assert.Equal(3, Convert.ToInt32(Scalaire("SELECT l.qt_d FROM ligtra AS l JOIN enttra AS t ON (t.no_enttra = l.no_enttra) WHERE t.libelle = @p0 AND l.no_critmod = @p1 AND l.no_magasind = @p2",
                    libelle, long.Parse(critmod2), long.Parse(j.MagE))));
            }
        }

        /// <summary>
        /// MAJTransfert in manual mode, by store: SaisieManuelle opens on that store's line; its quantity raised
        /// to 2 and confirmed is saved, then that line alone is updated (2 M move to the receiver).
        /// </summary>
        [Fact]
        public void MiseAJourManuelleParSaisieManuelle()
        {
            using (Jeu j = new Jeu())
            {
                string magR2 = Ligne("magasin", "code_magasin, nom", _Hasard.Next(100000, 999999), Unique("Rec2"));
                string no = Transfert(j, new[] { j.MagR, magR2 });

                Form f = (Form)Activator.CreateInstance(Type.GetType("Mouvements.MAJTransfert, Mouvements", true), no);
                f.Show();
                Assert.True(Attendre(() => Champ(f, "_TransfertWork") != null));
                ((RadioButton)Champ(f, "vRadioModeManuel")).Checked = true;
                ((RadioButton)Champ(f, "vRadioSelonMag")).Checked = true;
                ((CheckBox)Champ(f, "vCheckBoxEnableMagE")).Checked = false;
                ((AvTextBox.AvMagasin)Champ(f, "avMagasinR")).SetNoMagasin(j.MagR);
                Appeler(f, "vButtonValider_Click", f, EventArgs.Empty);

                Form manuelle = null;
                Assert.True(Attendre(() => (manuelle = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == "SaisieManuelle")) != null));
                object grille = Champ(manuelle, "saisieLigneTransfert1");
                Assert.True(Attendre(() => grille.GetType().GetProperty("LigneTransfertSaisie").GetValue(grille) != null));
                Assert.Equal(j.MagR, ((AvTextBox.AvMagasin)Champ(grille, "avMagasinRec")).Choix);
                Assert.Equal(0, Saisir(grille, "M", 2).NoError);
                Timer oui = Repondre(DialogResult.Yes), non = null;
                // Once confirmed, the log of the treatment is offered when it ends: declined.
                oui.Tick += delegate { if (!oui.Enabled && non == null) non = Repondre(DialogResult.No); };
                try
                {
                    Appeler(manuelle, "vButtonValider_Click", manuelle, EventArgs.Empty);
                }
                finally
                {
                    oui.Stop();
                }

                Assert.True(Attendre(() => Convert.ToInt32(Scalaire("SELECT maj FROM ligtra WHERE no_enttra = @p0 AND no_magasinc = @p1", long.Parse(no), long.Parse(j.MagR))) == 2));
                Assert.True(Attendre(() => non != null && !non.Enabled));
                Assert.Equal(2, Convert.ToInt32(j.Stock(j.MagR, j.TailleM)));
                Assert.Equal(3, Convert.ToInt32(j.Stock(j.MagE, j.TailleM)));
                Assert.Equal(0, Convert.ToInt32(Scalaire("SELECT maj FROM ligtra WHERE no_enttra = @p0 AND no_magasinc = @p1", long.Parse(no), long.Parse(magR2))));
            }
        }

        /// <summary>
        /// An existing transfer opened from the header goes to LignesTransfert, which lists its lines (one per
        /// receiving store) and is closed from none of them. A store-to-store transfer is not edited there; a store
        /// return made at this store is, by a user holding the return right.
        /// </summary>
        [Theory]
        [InlineData(OpTra.Emission, "EmissionTransfertServiceMag;accesGetstockTransfert", false)]
        [InlineData(OpTra.RetourMag, "EmissionTransfertServiceMag;EmissionTransfertRetourMag;accesGetstockTransfert", true)]
        public void TransfertExistantOuvreSesLignes(OpTra Genre, string Droits, bool Modifiable)
        {
            using (Jeu j = new Jeu(Droits))
            {
                string magR2 = Ligne("magasin", "code_magasin, nom", _Hasard.Next(100000, 999999), Unique("Rec2"));
                string no = Transfert(j, new[] { j.MagR, magR2 }, Genre);
                RecordObjectControl entete = (RecordObjectControl)Activator.CreateInstance(Type.GetType("Mouvements.EnteteTransfert, Mouvements", true));
                entete.CreateRecordWindow(null);
                entete.SetBrowseContext(new object[] { null, j.Collection, no, null });
                entete.LoadData(no);
                global::Mouvements.CartoucheBon cartouche = (global::Mouvements.CartoucheBon)Champ(entete, "cartoucheBon1");
                Assert.True(Attendre(() => cartouche.No_Collection == j.Collection));
                Assert.False(((Control)Champ(entete, "vComboBoxEnumTypeTra")).Enabled);
                entete.SaveData();
                Form lignes = null;
                Assert.True(Attendre(() => (lignes = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "LignesTransfert")) != null));
                Browse.Browse liste = (Browse.Browse)Champ(lignes, "browseLig");
                Assert.True(Attendre(() => liste.Items.Count == 2), liste.DerniereRequete);
                // Its rights are checked as when it is opened from a line.
                Assert.Equal(Modifiable, ((Control)Champ(lignes, "vButtonCreate")).Enabled);
                Control cloturer = (Control)Champ(lignes, "vButtonCloturer");
                Assert.False(cloturer.Visible && cloturer.Enabled);
            }
        }

        /// <summary>
        /// A store return made at this store, opened from one of its lines (LoadMvt): its lines are edited by a user
        /// holding the return right, and locked for one without it.
        /// </summary>
        [Theory]
        [InlineData("EmissionTransfertServiceMag;EmissionTransfertRetourMag;accesGetstockTransfert", true)]
        [InlineData("EmissionTransfertServiceMag;accesGetstockTransfert", false)]
        public void RetourOuvertDepuisUneLigne(string Droits, bool Modifiable)
        {
            using (Jeu j = new Jeu(Droits))
            {
                string no = Transfert(j, new[] { j.MagR }, OpTra.RetourMag);
                AvForm.VForm proprietaire = new AvForm.VForm();
                proprietaire.Show();
                Form lignes = (Form)Activator.CreateInstance(Type.GetType("Mouvements.LignesTransfert, Mouvements", true), true);
                Appeler(lignes, "LoadMvt", Convert.ToString(Scalaire("SELECT no_ligtra FROM ligtra WHERE no_enttra = @p0", long.Parse(no))), "0", proprietaire);
                Browse.Browse liste = (Browse.Browse)Champ(lignes, "browseLig");
                Assert.True(Attendre(() => lignes.Visible && liste.Items.Count == 1), liste.DerniereRequete);
                Assert.Equal(Modifiable, ((Control)Champ(lignes, "vButtonCreate")).Enabled);
            }
        }

        /// <summary>
        /// Multi-store entry (SaisieMultiMag): the header opens the grid of all stores for the chosen model; 2 M keyed
        /// on the receiver's row and "Appliquer" save a transfer from the user's store to that store.
        /// </summary>
        [Fact]
        public void TransfertMultiMagasinsSaisiParLaGrille()
        {
            using (Jeu j = new Jeu())
            {
                string libelle = Unique("Multi");
                Form saisie = OuvrirSaisie(j, libelle, TypeTra.MultiMag, "SaisieMultiMag");
                ((SelectionUniversel.AvListeRecherCriteres)Champ(saisie, "avListeRecherCriteres1")).SetFiltreCritmod(j.Critmod);
                ListeAvecBouton liste = (ListeAvecBouton)Champ(saisie, "listeTransferts");
                Func<string, int> ligne = no => liste.Items.Cast<BListViewItem>().ToList().FindIndex(i => ((InfosMagasin)i.data[0].Tag).NoMagasin == no);
                Assert.True(Attendre(() => liste.Items.Count > 0 && ligne(j.MagR) >= 0 && liste.Items[ligne(j.MagE)].data.Any(d => d.Tag is InfosArticle)));
                BColumnHeader col = liste.Columns.Cast<BColumnHeader>().First(c => c.Tag is GestionBase.ClassWrite.TLibTaille && ((GestionBase.ClassWrite.TLibTaille)c.Tag).No_Interne == j.TailleM);
                Assert.Equal(5, Convert.ToInt32(liste.Items[ligne(j.MagE)].data[col.Index].donnee));
                liste.ControlSaisies[1].Donnee = 2;
                EventArgsEdit e = new EventArgsEdit(ligne(j.MagR), col, liste.ControlSaisies[1]);
                Appeler(saisie, "listeTransferts_ValideChampSaisie", liste, e);
                Assert.True(e.Valide);
                Appeler(saisie, "vButtonAppliquer_Click", saisie, EventArgs.Empty);

                Assert.True(Attendre(() => Scalaire("SELECT count(*) FROM ligtra AS l JOIN enttra AS t ON (t.no_enttra = l.no_enttra) WHERE t.libelle = @p0", libelle) is long n && n == 1));
                Assert.Equal(2, Convert.ToInt32(Scalaire("SELECT d.qt_d FROM dettra AS d JOIN ligtra AS l ON (l.no_ligtra = d.no_ligtra) JOIN enttra AS t ON (t.no_enttra = l.no_enttra) WHERE t.libelle = @p0 AND l.no_magasinc = @p1 AND d.no_articled = @p2",
                    libelle, long.Parse(j.MagR), long.Parse(j.ArtEM))));
            }
        }

        /// <summary>A transfer of one M from the sender to each receiver, saved as the entry screens do.</summary>
        private static string Transfert(Jeu j, string[] Recepteurs, OpTra Genre = OpTra.Emission)
        {
            ProgressTraitment t = new ProgressTraitment();
            OptionTra opt = new OptionTra(Parametre.CurrentUser.Params);
            opt.Lecture(t, SGBDM.ListeConnexions);
            ManageTransfert tra = new ManageTransfert(Parametre.CurrentUser.Params, InfosCollection.Empty, opt)
            {
                Libelle = Unique("Tra"), MethodeSaisie = TypeTra.MagToMag, TypeTransfert = Genre, DateTransfert = DateTime.Today
            };
            tra.SetNoCollection(j.Collection);
            WorkEnvironment env = WorkEnvironment.CreateForNoCritmod(t, SGBDM.ListeConnexions, InfosMagasin.CreateFromBase(t, SGBDM.ListeConnexions, null), tra, j.Critmod);
            foreach (string r in Recepteurs)
            {
                ManageTransfertLigne l = tra.CreerNouvelleLigne(env.GetMagasin(j.MagE), env.GetMagasin(r), env.CritMod);
                InfosArticle em = env.GetArticleForMagasinAndTaille(j.MagE, j.TailleM);
                Assert.True(l.ModifierQteATransferer(em, env.AssumeExistsArticleR(null, em, env.GetMagasin(r)), 1));
            }
            RepMessage m = SGBDM.SendToReplicateur(t, tra.Enregistrer(t, SGBDM.ListeConnexions));
            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            return tra.NoTransfert;
        }

        /// <summary>The header, filled in and saved: returns the store-to-store entry window it opens.</summary>
        private static Form OuvrirMagAMag(Jeu j, string Libelle)
        {
            return OuvrirSaisie(j, Libelle, TypeTra.MagToMag, "SaisieMagAMag");
        }

        /// <summary>The header, filled in (label, entry method) and saved: returns the entry window it opens.</summary>
        private static Form OuvrirSaisie(Jeu j, string Libelle, TypeTra Methode, string Fenetre)
        {
            RecordObjectControl entete = (RecordObjectControl)Activator.CreateInstance(Type.GetType("Mouvements.EnteteTransfert, Mouvements", true));
            entete.CreateRecordWindow(null);
            entete.SetBrowseContext(new object[] { null, j.Collection, "", null });
            entete.LoadData("");
            global::Mouvements.CartoucheBon cartouche = (global::Mouvements.CartoucheBon)Champ(entete, "cartoucheBon1");
            Assert.True(Attendre(() => cartouche.No_Collection == j.Collection));
            Assert.Equal(TypeTra.MagToMag, ((ComboBox)Champ(entete, "vComboBoxEnumTypeTra")).SelectedItem);
            ((Control)Champ(entete, "vTextBoxLibelle")).Text = Libelle;
            ((ComboBox)Champ(entete, "vComboBoxEnumTypeTra")).SelectedItem = Methode;
            entete.SaveData();
            Form saisie = null;
            Assert.True(Attendre(() => (saisie = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == Fenetre)) != null));
            return saisie;
        }

        /// <summary>Chooses the model and the receiving store; waits for the size grid.</summary>
        private static void SaisieLigneTransfertPrete(Form Saisie, Jeu j)
        {
            ((SelectionUniversel.AvListeRecherCriteres)Champ(Saisie, "avListeRecherCriteres1")).SetFiltreCritmod(j.Critmod);
            object grille = Champ(Saisie, "saisieLigneTransfert1");
            Assert.True(Attendre(() => grille.GetType().GetProperty("LigneTransfertSaisie").GetValue(grille) != null));
            Assert.Equal(j.MagE, ((AvTextBox.AvMagasin)Champ(grille, "avMagasinEmet")).Choix);
            ((AvTextBox.AvMagasin)Champ(grille, "avMagasinRec")).SetNoMagasin(j.MagR);
            ManageTransfertLigne l = (ManageTransfertLigne)grille.GetType().GetProperty("LigneTransfertSaisie").GetValue(grille);
            Assert.Equal(j.MagR, l.NoMagasinR);
        }

        /// <summary>Keys a quantity in the size column of the transfer row, as the grid's entry does.</summary>
        private static EventArgsEdit Saisir(object Grille, string Taille, int Qte)
        {
            ListeAvecBouton liste = (ListeAvecBouton)Champ(Grille, "listeTransferts");
            BColumnHeader col = liste.Columns.Cast<BColumnHeader>().FirstOrDefault(c => c.Text == Taille && !c.IsCacher());
            Assert.True(col != null, Taille);
            liste.ControlSaisies[1].Donnee = Qte;
            EventArgsEdit e = new EventArgsEdit(2, col, liste.ControlSaisies[1]);
            Appeler(Grille, "listeTransferts_ValideChampSaisie", liste, e);
            return e;
        }

        private static Form SaisirMagAMag(Jeu j, string Libelle, int QteM, int QteL)
        {
            Form saisie = OuvrirMagAMag(j, Libelle);
            SaisieLigneTransfertPrete(saisie, j);
            object grille = Champ(saisie, "saisieLigneTransfert1");
            Assert.Equal(0, Saisir(grille, "M", QteM).NoError);
            Assert.Equal(0, Saisir(grille, "L", QteL).NoError);
            Timer oui = Repondre(DialogResult.Yes);
            try
            {
                Appeler(saisie, "vButtonValider_Click", saisie, EventArgs.Empty);
            }
            finally
            {
                oui.Stop();
            }
            return saisie;
        }
    }
}
