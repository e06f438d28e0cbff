using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Listes;
using Mouvements;
using norteRo.Metier.Mouvement;
using Parametre;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using TemplateRecord;
using Xunit;
using static Tests.Screens.Essai;

namespace Tests.Mouvements
{
    /// <summary>
    /// A supplier order created from the movement list: its header (EnteteCommande), then its
    /// lines entered by model, store and size in SaisieCdeRec.
    /// </summary>
    [Collection("UiLists")]
    public class SaisieCdeRecTests
    {
        private static long Num(string Sql, params object[] Valeurs)
        {
            return Convert.ToInt64(BaseEssai.Sql(Sql, Valeurs));
        }

        /// <summary>The record screen of type Nom among the open windows.</summary>
        private static RecordObjectControl Fiche(string Nom)
        {
            return Application.OpenForms.OfType<RecordStdObjectContainer>().Select(o => o.GetContain()).OfType<RecordObjectControl>()
                .LastOrDefault(c => c.GetType().Name == Nom && !c.IsDisposed);
        }

        /// <summary>A store with its currency, a supplier, a collection and a model (colour Rouge) of sizes S and M.</summary>
        private class Jeu
        {
            public readonly string Cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            public readonly long Collection, Fournisseur, Magasin, S, M, Modele, CritMod;

            public Jeu()
            {
                Collection = Num("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "C" + Cle);
                Fournisseur = Num("INSERT INTO fournisseur (nom) VALUES (@p0) RETURNING no_fournisseur", "F" + Cle);
                long euro = Num("INSERT INTO monnaies (nom, symbole) VALUES ('Euro', 'E') RETURNING no_monnaies");
                Magasin = Num("INSERT INTO magasin (nom, code_magasin, no_monnaies) VALUES (@p0, @p1, @p2) RETURNING no_magasin", "M" + Cle, new Random().Next(100000, 999999), euro);
                long grille = Num("INSERT INTO grille_taille (libelle) VALUES (@p0) RETURNING no_grille_taille", "G" + Cle);
                S = Num("INSERT INTO libtaille (libelle, ordre, no_grille_taille) VALUES ('S', 1, @p0) RETURNING no_libtaille", grille);
                M = Num("INSERT INTO libtaille (libelle, ordre, no_grille_taille) VALUES ('M', 2, @p0) RETURNING no_libtaille", grille);
                long taxe = Num("INSERT INTO groupe_taxe (libelle) VALUES (@p0) RETURNING no_groupe_taxe", "T" + Cle);
                long rfs = Num("INSERT INTO sous_famille (libelle, no_groupe_taxe) VALUES (@p0, @p1) RETURNING no_sous_famille", "R" + Cle, taxe);
                Modele = Num("INSERT INTO modele (code_modele, libelle, no_sous_famille, no_groupe_taxe, no_grille_taille) VALUES (@p0, 'Robe', @p1, @p2, @p3) RETURNING no_modele",
                    "W" + Cle, rfs, taxe, grille);
                CritMod = Num("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, 'Rouge') RETURNING no_critmod", Modele);
            }
        }

        /// <summary>
        /// Runs Entree with the admin profile's settings and the collection as default one: "Créer"
        /// on the supplier orders of the list, the header saved with the supplier and the store,
        /// then the model chosen in the line entry. Entree gets the line entry and its quantity grid.
        /// </summary>
        private static void Commande(Jeu J, Action<RecordObjectControl, BListView> Entree)
        {
            Bon(J, "Cde", "EnteteCommande", null, Entree);
        }

        /// <summary>
        /// The movement list as its menu entry opens it in the front end's main window Principale
        /// (an MDI container): PlugInfos' first entry through PluginMenus.Ouvrir, just behind the
        /// licence's option check; switched to the supplier orders (Genre "Cde") or receipts
        /// ("Rec") by its choice on the left, and "Créer" clicked.
        /// </summary>
        internal static ListeMouvements Creer(Form Principale, string Genre)
        {
            Principale.IsMdiContainer = true;
            Principale.Show();
            PlugIns.PluginManager m = new PlugIns.PluginManager(new IOLicence.IOLicence(), new[] { typeof(ListeMouvements).Assembly });
            ListeMouvements f = (ListeMouvements)PlugIns.PluginMenus.Ouvrir(m.Plugins.Find(p => p is PlugInfos).Entries.First(e => e is PlugIns.VFormPluginEntry), Principale);
            ((RadioButton)ChampListe(f, Genre == "Cde" ? "vrCommandeFournisseur" : "vrReceptionFournisseur")).PerformClick();
            ((Button)ChampListe(f, "vButtonCreate" + Genre)).PerformClick();
            return f;
        }

        /// <summary>The field Nom of the movement list F (of a ListeMouvements subclass).</summary>
        internal static object ChampListe(ListeMouvements F, string Nom)
        {
            return typeof(ListeMouvements).GetField(Nom, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(F);
        }

        /// <summary>Same for the list's slips of Genre, whose header screen is Entete (Prepare fills it further).</summary>
        private static void Bon(Jeu J, string Genre, string Entete, Action<RecordObjectControl> Prepare, Action<RecordObjectControl, BListView> Entree)
        {
            IParamsValues avant = CurrentUser.Params;
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default))
                CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new ParamsSet(), "16384");
            CurrentUser.Params.Comportement.CollectionDefaut = J.Collection.ToString();
            try
            {
                using (Form principale = new Form())
                using (ListeMouvements f = Creer(principale, Genre))
                {
                    RecordObjectControl entete = Fiche(Entete);
                    Assert.NotNull(entete);
                    Prepare?.Invoke(entete);
                    ((AvTextBox.AvRechFile)Champ(entete, "avRechFileFournisseur")).ChoixNo = J.Fournisseur;
                    ((LanveTo.AvMultiMag)Champ(entete, "avMultiMag1")).IncludeListMags(new[] { J.Magasin });
                    ((Control)Champ(entete, "vTextBoxLibelle")).Text = J.Cle;
                    ((Button)Champ(entete.FindForm(), "vButtonOk")).PerformClick();

                    RecordObjectControl saisie = Fiche("SaisieCdeRec");
                    Assert.NotNull(saisie);
                    ((SelectionUniversel.Control.AvSelectModele)Champ(saisie, "avSelectModele1")).Choix = J.Modele.ToString();
                    Appeler(saisie, "_ValidationModele");
                    BListView qte = (BListView)Champ(saisie, "browseQte");
                    Assert.True(Attendre(() => qte.Items.Count == 1));
                    Entree(saisie, qte);
                }
            }
            finally
            {
                foreach (Form o in Application.OpenForms.Cast<Form>().ToArray())
                    if (o is RecordStdObjectContainer || o.GetType().Name.StartsWith("Lignes")) o.Dispose();
                CurrentUser.Params = avant;
            }
        }

        [DllImport("libX11")] private static extern IntPtr XOpenDisplay(IntPtr Nom);
        [DllImport("libX11")] private static extern int XSetInputFocus(IntPtr Display, IntPtr Fenetre, int Retour, IntPtr Moment);
        [DllImport("libX11")] private static extern int XCloseDisplay(IntPtr Display);

        /// <summary>
        /// Types Touches (SendKeys) into the window F as the user would, F having the keyboard
        /// (the X input focus, which a click gives; Xvfb has no window manager to give it).
        /// </summary>
        private static void Taper(Form F, string Touches)
        {
            IntPtr d = XOpenDisplay(IntPtr.Zero);
            // RevertToPointerRoot: once F is closed the keyboard goes back to the pointer, as Xvfb starts.
            XSetInputFocus(d, F.Handle, 1, IntPtr.Zero);
            XCloseDisplay(d);
            for (int i = 0; i < 5 || (i < 100 && !F.ContainsFocus); i++, System.Threading.Thread.Sleep(20)) Application.DoEvents();
            SendKeys.SendWait(Touches);
            Application.DoEvents();
        }

        /// <summary>
        /// Opens a cell of the first row of the grid and types Chiffres, then Enter, in it. A focus
        /// change still on its way from the X server (the last cell's editor hidden) can take the
        /// keyboard from the cell just opened, as a click elsewhere would: the cell is opened again
        /// until its editor keeps the keyboard.
        /// </summary>
        internal static void Saisir(RecordObjectControl Saisie, BListView Grille, BColumnHeader Colonne, string Chiffres)
        {
            Control editeur = Grille.ControlSaisies[Colonne.TypeSaisie].Control;
            for (int essai = 0; essai == 0 || (essai < 10 && !editeur.ContainsFocus); essai++)
            {
                Assert.True(Grille.EditCase(0, Colonne.Index));
                Taper(Saisie.FindForm(), "");
            }
            Taper(Saisie.FindForm(), Chiffres);
            Taper(Saisie.FindForm(), "{ENTER}");
        }

        /// <summary>
        /// The model's two sizes S and M are columns of the quantity grid, with one row for the
        /// store's line of the colour; 3 S and 2 M are typed, then a purchase price of 20 for the
        /// line (the "Prix avancés" tab never shown). Saving writes the order header of the store
        /// (entcde, with the supplier and the collection), its line for the colour (ligcde) and one
        /// detail per size (detcde) with the quantities and the price; once the entry window is
        /// closed, the list shows the order's 5 pieces.
        /// </summary>
        [Fact]
        public void UneCommandeSaisieParModeleEtTaillesEstEcrite()
        {
            Jeu j = new Jeu();
            Commande(j, delegate (RecordObjectControl saisie, BListView qte)
            {
                List<BColumnHeader> tailles = (List<BColumnHeader>)Champ(saisie, "_ListeTailleQte");
                Assert.Equal(new[] { "S", "M" }, tailles.Where(c => !c.NonVisible).Select(c => c.Text).ToArray());
                MetierEntrer.Ligne ligne = (MetierEntrer.Ligne)qte.Items[0].data[0].Tag;
                Assert.Equal(j.Magasin, ligne.No_Magasin);
                Saisir(saisie, qte, tailles[0], "3");
                Assert.True(Attendre(() => ligne.GetDetails().Sum(d => d.Qte) == 3));
                Saisir(saisie, qte, tailles[1], "2");
                Assert.True(Attendre(() => ligne.GetDetails().Sum(d => d.Qte) == 5));
                Saisir(saisie, qte, (BColumnHeader)qte.GetType().GetProperty("QtePCF").GetValue(qte), "20");
                // The "Prix avancés" tab, never shown, has the line's price.
                BListView prix = (BListView)Champ(saisie, "browsePrix");
                BColumnHeader pcf = (BColumnHeader)Champ(prix, "PrixPCF");
                Assert.Equal(20m, Convert.ToDecimal(((object[])prix.Items.Single().data[pcf.Index].donnee)[0]));
                Form fenetre = saisie.FindForm();
                ((Button)Champ(fenetre, "vButtonOk")).PerformClick();
                Assert.True(fenetre.IsDisposed);
                ListeMouvements f = Application.OpenForms.OfType<ListeMouvements>().Single();
                Browse.Browse liste = (Browse.Browse)ChampListe(f, "browseCde");
                int commandee = ((BColumnHeader)ChampListe(f, "bColumnCdeQtCom")).Index;
                string no = Convert.ToString(BaseEssai.Sql("SELECT no_entcde FROM entcde WHERE libelle = @p0", j.Cle));
                Assert.True(Attendre(() => Enumerable.Range(0, liste.Items.Count).Any(i => Convert.ToString(liste.GetChampDeReference(i)) == no
                    && Convert.ToDecimal(liste.Items[i].data[commandee].donnee) == 5)));
            });

            long ent = Num("SELECT no_entcde FROM entcde WHERE libelle = @p0", j.Cle);
            Assert.Equal(j.Magasin, Num("SELECT no_magasin FROM entcde WHERE no_entcde = @p0", ent));
            Assert.Equal(j.Fournisseur, Num("SELECT no_fournisseur FROM entcde WHERE no_entcde = @p0", ent));
            Assert.Equal(j.Collection, Num("SELECT no_collection FROM entcde WHERE no_entcde = @p0", ent));
            Assert.Equal(j.CritMod, Num("SELECT no_critmod FROM ligcde WHERE no_entcde = @p0", ent));
            const string detail = "SELECT {0} FROM detcde AS d JOIN ligcde AS l ON (l.no_ligcde = d.no_ligcde) JOIN article AS a ON (a.no_article = d.no_article) "
                + "WHERE l.no_entcde = @p0 AND a.no_libtaille = @p1 AND a.no_magasin = @p2";
            Assert.Equal(3, Num(string.Format(detail, "d.qt_cde"), ent, j.S, j.Magasin));
            Assert.Equal(2, Num(string.Format(detail, "d.qt_cde"), ent, j.M, j.Magasin));
            Assert.Equal(20m, Convert.ToDecimal(BaseEssai.Sql(string.Format(detail, "d.pa"), ent, j.S, j.Magasin)));
            Assert.Equal(20m, Convert.ToDecimal(BaseEssai.Sql(string.Format(detail, "d.pa"), ent, j.M, j.Magasin)));
        }

        /// <summary>
        /// A supplier receipt made the same way from the list's receipts (EnteteReception, type
        /// "réception") writes its header (entmvt), the colour's line (ligmvt) and the received
        /// pieces per size (detmvt) at the purchase price. Saved, the entry gives way to the lines
        /// window (LignesReception), whose "Clôturer" raises the store's stock by 4 S and 3 M.
        /// </summary>
        [Fact]
        public void UneReceptionSaisieParModeleEtTaillesEstEcrite()
        {
            Jeu j = new Jeu();
            long aS = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 1) RETURNING no_article", j.CritMod, j.S, j.Magasin);
            long aM = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 2) RETURNING no_article", j.CritMod, j.M, j.Magasin);
            Bon(j, "Rec", "EnteteReception",
                e => ((ComboBox)Champ(e, "vComboBoxTypeRec")).SelectedItem = RepCommon.TypeMvt.ReceptionStd,
                delegate (RecordObjectControl saisie, BListView qte)
                {
                    List<BColumnHeader> tailles = (List<BColumnHeader>)Champ(saisie, "_ListeTailleQte");
                    MetierEntrer.Ligne ligne = (MetierEntrer.Ligne)qte.Items[0].data[0].Tag;
                    Saisir(saisie, qte, tailles[0], "4");
                    Saisir(saisie, qte, tailles[1], "3");
                    Assert.True(Attendre(() => ligne.GetDetails().Sum(d => d.Qte) == 7));
                    Saisir(saisie, qte, (BColumnHeader)qte.GetType().GetProperty("QtePCF").GetValue(qte), "8");
                    Saisir(saisie, qte, (BColumnHeader)qte.GetType().GetProperty("QtePVTTC").GetValue(qte), "20");
                    Assert.True(Attendre(() => ligne.GetDetails().All(d => d.PV == 20m)));
                    Assert.True(saisie.Save());

                    Form lignes = null;
                    Assert.True(Attendre(() => (lignes = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.GetType().Name == "LignesReception")) != null));
                    Appeler(lignes, "vButtonCloturer_Click", null, EventArgs.Empty);
                    Assert.True(Attendre(() => Num("SELECT stock FROM article WHERE no_article = @p0", aM) == 5));
                });

            long ent = Num("SELECT no_entmvt FROM entmvt WHERE libelle = @p0", j.Cle);
            Assert.Equal((int)RepCommon.TypeMvt.ReceptionStd, Num("SELECT flag_type FROM entmvt WHERE no_entmvt = @p0", ent));
            Assert.Equal(j.Fournisseur, Num("SELECT no_fournisseur FROM entmvt WHERE no_entmvt = @p0", ent));
            Assert.Equal(j.CritMod, Num("SELECT no_critmod FROM ligmvt WHERE no_entmvt = @p0", ent));
            const string detail = "SELECT {0} FROM detmvt AS d JOIN ligmvt AS l ON (l.no_ligmvt = d.no_ligmvt) JOIN article AS a ON (a.no_article = d.no_article) "
                + "WHERE l.no_entmvt = @p0 AND a.no_libtaille = @p1";
            Assert.Equal(3, Num(string.Format(detail, "d.qt_liv"), ent, j.M));
            Assert.Equal(8m, Convert.ToDecimal(BaseEssai.Sql(string.Format(detail, "d.pa"), ent, j.M)));
            Assert.Equal(20m, Convert.ToDecimal(BaseEssai.Sql(string.Format(detail, "d.pv"), ent, j.M)));
            Assert.Equal(5, Num("SELECT stock FROM article WHERE no_article = @p0", aS));
            Assert.Equal(5, Num("SELECT stock FROM article WHERE no_article = @p0", aM));
        }

        /// <summary>
        /// An order line whose quantities have no purchase price is refused: saving stops and no
        /// line of the order is written.
        /// </summary>
        [Fact]
        public void DesQuantitesSansPrixDAchatNeSEnregistrentPas()
        {
            Jeu j = new Jeu();
            Commande(j, delegate (RecordObjectControl saisie, BListView qte)
            {
                List<BColumnHeader> tailles = (List<BColumnHeader>)Champ(saisie, "_ListeTailleQte");
                MetierEntrer.Ligne ligne = (MetierEntrer.Ligne)qte.Items[0].data[0].Tag;
                Saisir(saisie, qte, tailles[0], "4");
                Assert.True(Attendre(() => ligne.GetDetails().Sum(d => d.Qte) == 4));
                Assert.False(saisie.Save());
            });
            Assert.Equal(0, Num("SELECT COUNT(*) FROM ligcde AS l JOIN entcde AS e ON (e.no_entcde = l.no_entcde) WHERE e.libelle = @p0", j.Cle));
        }

        /// <summary>
        /// On a colour priced per size only its sizes are typed in the quantity grid: a
        /// double-click on the line's P.C.F.H.T. opens the line's first size cell instead.
        /// </summary>
        [Fact]
        public void UnDoubleClicSurLePrixDUneCouleurPrixParTailleOuvreSaPremiereTaille()
        {
            Jeu j = new Jeu();
            BaseEssai.Sql("UPDATE critmod SET pm = true WHERE no_critmod = @p0", j.CritMod);
            Commande(j, delegate (RecordObjectControl saisie, BListView qte)
            {
                const BindingFlags prive = BindingFlags.Instance | BindingFlags.NonPublic;
                BColumnHeader pcf = (BColumnHeader)qte.GetType().GetProperty("QtePCF").GetValue(qte);
                System.Drawing.Rectangle r = (System.Drawing.Rectangle)typeof(BListView).GetMethod("RectangleCase", prive).Invoke(qte, new object[] { 0, pcf });
                Assert.Same(pcf, qte.ColonneA(new System.Drawing.Point(r.X + 2, r.Y + 2)));
                MouseEventArgs clic = new MouseEventArgs(MouseButtons.Left, 2, r.X + 2, r.Y + 2, 0);
                typeof(Control).GetMethod("OnMouseDown", prive).Invoke(qte, new object[] { clic });
                typeof(Control).GetMethod("OnMouseDoubleClick", prive).Invoke(qte, new object[] { clic });
                Assert.True(qte.EnSaisie);
                Assert.Equal(((List<BColumnHeader>)Champ(saisie, "_ListeTailleQte"))[0].Index, qte.ColSelect);
            });
        }
    }
}
