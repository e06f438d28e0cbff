using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Listes;
using Mouvements;
using norteRo.Metier.Mouvement;
using Parametre;
using RepCommon;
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
    /// A stock slip other than a receipt (stock correction) created from the movement list: its
    /// header (EnteteReception), its lines entered by model in SaisieAjustement (store × size),
    /// then closed from its lines screen (LignesReception).
    /// </summary>
    [Collection("UiLists")]
    public class SaisieAjustementTests
    {
        private const BindingFlags Prive = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private static long Num(string Sql, params object[] Valeurs)
        {
            return Convert.ToInt64(BaseEssai.Sql(Sql, Valeurs));
        }

        /// <summary>The data set of SaisieCdeRecTests (store, collection, model Rouge of sizes S and M).</summary>
        private static object Jeu()
        {
            return Activator.CreateInstance(typeof(SaisieCdeRecTests).GetNestedType("Jeu", BindingFlags.NonPublic), true);
        }

        private static long Val(object Jeu, string Nom)
        {
            return (long)Jeu.GetType().GetField(Nom).GetValue(Jeu);
        }

        private static string Cle(object Jeu)
        {
            return (string)Jeu.GetType().GetField("Cle").GetValue(Jeu);
        }

        /// <summary>The record screen of type Nom among the open windows.</summary>
        private static RecordObjectControl Fiche(string Nom)
        {
            return Application.OpenForms.OfType<RecordStdObjectContainer>().Select(o => o.GetContain()).OfType<RecordObjectControl>()
                .LastOrDefault(c => c.GetType().Name == Nom && !c.IsDisposed);
        }

        /// <summary>
        /// Runs Entree with the admin profile's settings and the collection as default one: "Créer"
        /// on the receipts of the list opened from its menu entry, the header saved as a stock
        /// correction of the store, then the correction screen once shown, with its grid and model
        /// search.
        /// </summary>
        private static void Correction(object J, Action<RecordObjectControl, BListView, SelectionUniversel.AvListeRecherCriteres> Entree)
        {
            IParamsValues avant = CurrentUser.Params;
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default))
                CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new ParamsSet(), "16384");
            CurrentUser.Params.Comportement.CollectionDefaut = Val(J, "Collection").ToString();
            try
            {
                using (Form principale = new Form())
                using (ListeMouvements f = SaisieCdeRecTests.Creer(principale, "Rec"))
                {
                    RecordObjectControl entete = Fiche("EnteteReception");
                    Assert.NotNull(entete);
                    ((ComboBox)Champ(entete, "vComboBoxTypeRec")).SelectedItem = TypeMvt.CorrectionStock;
                    ((LanveTo.AvMultiMag)Champ(entete, "avMultiMag1")).IncludeListMags(new[] { Val(J, "Magasin") });
                    ((Control)Champ(entete, "vTextBoxLibelle")).Text = Cle(J);
                    ((Button)Champ(entete.FindForm(), "vButtonOk")).PerformClick();

                    RecordObjectControl saisie = Fiche("SaisieAjustement");
                    Assert.NotNull(saisie);
                    // The model is chosen once the window has shown and listed the models.
                    SelectionUniversel.AvListeRecherCriteres recherche = (SelectionUniversel.AvListeRecherCriteres)Champ(saisie, "avListeRecherCriteres1");
                    Assert.True(Attendre(() => ((ListView)Champ(recherche, "_Liste")).Items.Count > 0));
                    Entree(saisie, (BListView)Champ(saisie, "browseAjust"), recherche);
                }
            }
            finally
            {
                foreach (Form o in Application.OpenForms.Cast<Form>().ToArray())
                    if (o is RecordStdObjectContainer || o.GetType().Name == "LignesReception") o.Dispose();
                CurrentUser.Params = avant;
            }
        }

        /// <summary>
        /// The model has 5 pieces of size S in stock at a purchase price of 7. A stock correction
        /// of the store is created from the list's receipts ("Créer", type correction de stock),
        /// the model chosen in the correction screen shows the store's three rows (correction,
        /// before, after); -2 typed under S shows 3 after. Saving writes the correction header
        /// (entmvt), the colour's line (ligmvt) and the detail of the S article (detmvt, -2 at
        /// the PA 7); closing the slip from the lines screen that opens brings the stock to 3, and
        /// the list shows the correction.
        /// </summary>
        [Fact]
        public void UneCorrectionDeStockSaisieParModeleEstEcriteEtCloturee()
        {
            object j = Jeu();
            long mag = Val(j, "Magasin"), critmod = Val(j, "CritMod"), s = Val(j, "S");
            long article = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock, pa) VALUES (@p0, @p1, @p2, 5, 7) RETURNING no_article", critmod, s, mag);

            Correction(j, delegate (RecordObjectControl saisie, BListView grille, SelectionUniversel.AvListeRecherCriteres recherche)
            {
                recherche.SetFiltreCritmod(critmod.ToString());
                BColumnHeader colS = ((BColumnHeader[])Champ(saisie, "_ListTaille"))[0];
                Assert.True(Attendre(() => grille.Items.Count == 3 && colS.Text == "S"));

                Form fenetre = saisie.FindForm();
                Assert.Equal(VegaControl.Templates.VButtonTemplateType.Cancel56, ((VegaControl.Templates.VButtonTemplate)Champ(fenetre, "vButtonCancel")).ButtonTemplate);
                SaisieCdeRecTests.Saisir(saisie, grille, colS, "-2");
                Assert.Equal(3m, Convert.ToDecimal(((object[])grille.Items[2].data[colS.Index].donnee)[0]));
                Assert.True(saisie.Save());
                fenetre.Close();

                Form lignes = null;
                Assert.True(Attendre(() => (lignes = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.GetType().Name == "LignesReception" && !o.IsDisposed)) != null));
                lignes.GetType().GetMethod("vButtonCloturer_Click", Prive).Invoke(lignes, new object[] { null, EventArgs.Empty });
                // The closing runs on a worker thread (the window is shown); the window closes once it is done.
                Assert.True(Attendre(() => lignes.IsDisposed));
                Browse.Browse liste = (Browse.Browse)SaisieCdeRecTests.ChampListe(Application.OpenForms.OfType<ListeMouvements>().Single(), "browseRec");
                string no = Convert.ToString(BaseEssai.Sql("SELECT no_entmvt FROM entmvt WHERE libelle = @p0", Cle(j)));
                Assert.True(Attendre(() => Enumerable.Range(0, liste.Items.Count).Any(i => Convert.ToString(liste.GetChampDeReference(i)) == no)));
            });

            long ent = Num("SELECT no_entmvt FROM entmvt WHERE libelle = @p0", Cle(j));
            Assert.Equal((int)TypeMvt.CorrectionStock, Num("SELECT flag_type FROM entmvt WHERE no_entmvt = @p0", ent));
            Assert.Equal(mag, Num("SELECT no_magasin FROM entmvt WHERE no_entmvt = @p0", ent));
            Assert.Equal(critmod, Num("SELECT no_critmod FROM ligmvt WHERE no_entmvt = @p0", ent));
            const string detail = "SELECT {0} FROM detmvt AS d JOIN ligmvt AS l USING (no_ligmvt) WHERE l.no_entmvt = @p0 AND d.no_article = @p1";
            Assert.Equal(-2, Num(string.Format(detail, "d.qt_liv"), ent, article));
            Assert.Equal(7m, Convert.ToDecimal(BaseEssai.Sql(string.Format(detail, "d.pa"), ent, article)));
            Assert.Equal((int)OpMaj.ADejaMisAjour, Num("SELECT maj FROM entmvt WHERE no_entmvt = @p0", ent));
            Assert.Equal(3, Num("SELECT stock FROM article WHERE no_article = @p0", article));
        }

        /// <summary>
        /// The grid's three rows (correction, before, after) are each as high as their text: a
        /// click on the last pixel line of a row's text selects that row.
        /// </summary>
        [Fact]
        public void LesLignesDeLaCorrectionSontAussiHautesQueLeurTexte()
        {
            object j = Jeu();
            Correction(j, delegate (RecordObjectControl saisie, BListView grille, SelectionUniversel.AvListeRecherCriteres recherche)
            {
                recherche.SetFiltreCritmod(Val(j, "CritMod").ToString());
                Assert.True(Attendre(() => grille.Items.Count == 3));
                MethodInfo clic = typeof(BListView).GetMethod("OnMouseDown", Prive);
                for (int l = 2; l >= 0; l--)
                {
                    int y = grille.TailleHeader + (l + 1) * grille.Font.Height - 1;
                    clic.Invoke(grille, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0) });
                    Assert.Equal(l, grille.Selected);
                }
            });
        }

        /// <summary>
        /// A barcode read in the model search finds its model and size (M): the grid's cursor goes
        /// to that size's correction cell instead of the first size; the read size is then
        /// forgotten, so the next model starts on its first size.
        /// </summary>
        [Fact]
        public void LaTailleLueAuCodeBarresPlaceLaSaisieSurSaColonne()
        {
            object j = Jeu();
            string ean = "29" + DateTime.Now.Ticks.ToString().Substring(7);
            long code = Num("INSERT INTO code (code, type) VALUES (@p0, 1) RETURNING no_code", ean);
            Num("INSERT INTO critcode (no_code, no_critmod, no_libtaille) VALUES (@p0, @p1, @p2) RETURNING no_critcode", code, Val(j, "CritMod"), Val(j, "M"));
            Correction(j, delegate (RecordObjectControl saisie, BListView grille, SelectionUniversel.AvListeRecherCriteres recherche)
            {
                ((TextBox)Champ(recherche, "_Recherche")).Text = ean;
                recherche.GeneListe();
                BColumnHeader colM = ((BColumnHeader[])Champ(saisie, "_ListTaille"))[1];
                Assert.True(Attendre(() => grille.Items.Count == 3 && colM.Text == "M"));
                Assert.Equal(0, grille.Selected);
                Assert.Equal(colM.Index, grille.ColSelect);
                Assert.Equal(0L, recherche.No_LibTaille);
            });
        }

        /// <summary>
        /// A stock correction cannot take out more than the stock: -7 typed where 3 pieces are in
        /// stock becomes -3 (0 after), and where the stock is already negative (-2) it becomes 0.
        /// </summary>
        [Fact]
        public void UneCorrectionNeSortPasPlusQueLeStock()
        {
            object j = Jeu();
            long mag = Val(j, "Magasin"), critmod = Val(j, "CritMod");
            Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 3) RETURNING no_article", critmod, Val(j, "S"), mag);
            Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, -2) RETURNING no_article", critmod, Val(j, "M"), mag);
            Correction(j, delegate (RecordObjectControl saisie, BListView grille, SelectionUniversel.AvListeRecherCriteres recherche)
            {
                recherche.SetFiltreCritmod(critmod.ToString());
                BColumnHeader[] tailles = (BColumnHeader[])Champ(saisie, "_ListTaille");
                Assert.True(Attendre(() => grille.Items.Count == 3 && tailles[1].Text == "M"));
                foreach (BColumnHeader c in tailles.Take(2))
                {
                    Assert.True(grille.EditCase(0, c.Index));
                    ((NumericUpDown)grille.ControlSaisies[c.TypeSaisie].Control).Value = -7;
                    grille.ValideSaisie();
                }
                Func<int, int, decimal> cellule = (l, c) => Convert.ToDecimal(((object[])grille.Items[l].data[tailles[c].Index].donnee)[0]);
                Assert.Equal(-3m, cellule(0, 0));
                Assert.Equal(0m, cellule(2, 0));
                Assert.Equal(0m, cellule(0, 1));
                Assert.Equal(-2m, cellule(2, 1));
            });
        }
    }
}
