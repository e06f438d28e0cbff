/*
 * Tests of the stock card. Each test inserts uniquely named rows (sizes, model, critmod, shops,
 * articles, sales), then opens the card through AvecFiche and checks the quantities in its grids.
 * AvecFiche loads a fresh profile's parameters into CurrentUser.Params and restores the previous
 * ones afterwards. It builds a model list holding only the critmod, opens the card by type name in
 * a shown form, links the list and selects its row, then runs the test's checks while the form is
 * open. Grille reaches a tab's grid through its non-public browse2 field, and Qte reads a cell's
 * quantity.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AvForm.FormFlottante;
using FicheStock;
using Listes;
using Parametre;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using Xunit;

namespace Tests.FicheStock
{
    /// <summary>The stock card (TabFicheStock) with its tabs Magasins and Critères, as the entry screens load it.</summary>
    public class FicheStockTests
    {
        private static Browse.Browse Grille(TabForm Onglet)
        {
            // The grid is held in a non-public instance field named browse2; reflection reads it,
            // and a renamed field makes GetField return null and the call fail.
            return (Browse.Browse)Onglet.GetType().GetField("browse2", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Onglet);
        }

        /// <summary>The quantity of a cell ({quantity, text}); an empty cell gives null.</summary>
        private static object Qte(BListViewItem Ligne, int Colonne)
        {
            // A filled cell holds an object[] whose first item is the quantity; anything else,
            // including null, yields null rather than throwing.
            object[] v = Ligne.data[Colonne].donnee as object[];
            return v == null ? null : (object)Convert.ToInt64(v[0]);
        }

        /// <summary>
        /// A model with a two-size grid, stocked in two shops: selecting it in the model list shows,
        /// per shop, the orders, receipts, stocks and sales of each size with the shop's total, and
        /// the criteria tab shows the stock of each size over all shops, or in the shop chosen.
        /// </summary>
        [Fact]
        public void SelectedModelShowsStockPerShopAndSize()
        {
            // A fresh GUID makes every label and shop name unique, so rows left by other tests do
            // not match.
            string cle = Guid.NewGuid().ToString("N");
            long grille = Convert.ToInt64(BaseEssai.Sql("INSERT INTO grille_taille (libelle) VALUES (@p0) RETURNING no_grille_taille", cle));
            long tS = Convert.ToInt64(BaseEssai.Sql("INSERT INTO libtaille (libelle, ordre, no_grille_taille) VALUES ('S', 1, @p0) RETURNING no_libtaille", grille));
            long tM = Convert.ToInt64(BaseEssai.Sql("INSERT INTO libtaille (libelle, ordre, no_grille_taille) VALUES ('M', 2, @p0) RETURNING no_libtaille", grille));
            long modele = Convert.ToInt64(BaseEssai.Sql("INSERT INTO modele (code_modele, libelle, no_grille_taille, unite, tailleenvente) VALUES (@p0, 'Veste', @p1, 0, 1) RETURNING no_modele", cle, grille));
            long critmod = Convert.ToInt64(BaseEssai.Sql("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, 'Bleu') RETURNING no_critmod", modele));
            long magA = Convert.ToInt64(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "A" + cle));
            long magB = Convert.ToInt64(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "B" + cle));
            // Shop A: size S with stock 3, cde 1, qlv 4, qvt 1, and size M with stock 2, qlv 2,
            // qvt 0. Shop B: only size S, with stock 5, qlv 6, qvt 1. The totals below are traced
            // from these rows.
            BaseEssai.Sql("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock, cde, qlv, qvt) VALUES (@p0, @p1, @p2, 3, 1, 4, 1)", critmod, tS, magA);
            BaseEssai.Sql("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock, cde, qlv, qvt) VALUES (@p0, @p1, @p2, 2, 0, 2, 0)", critmod, tM, magA);
            BaseEssai.Sql("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock, cde, qlv, qvt) VALUES (@p0, @p1, @p2, 5, 0, 6, 1)", critmod, tS, magB);

            AvecFiche(critmod, tfs =>
            {
                Assert.Equal(new[] { critmod }, tfs.GetNoCritmod());
                TabForm magasins = tfs.TabForms.First(t => t.Titre == "Magasins");
                Browse.Browse g = Grille(magasins);
                Assert.Equal(new[] { "S", "M" }, g.ColonnesTaille.Select(c => c.Text).ToArray());
                // The size columns' Index values give the cell positions in each row's data;
                // column 2 holds the shop's total over the sizes.
                int colS = g.ColonnesTaille[0].Index, colM = g.ColonnesTaille[1].Index;

                // Four rows per shop (orders, receipts, stocks, sales), shop A first.
                Assert.Equal(8, g.Items.Count);
                // The rows come in blocks of four per shop (orders, receipts, stocks, sales), so
                // row 2 is shop A's stocks and row 6 is shop B's stocks.
                BListViewItem stocksA = g.Items[2];
                Assert.Equal("Stocks", ((object[])stocksA.data[1].donnee)[1]);
                Assert.Equal(3L, Qte(stocksA, colS));
                Assert.Equal(2L, Qte(stocksA, colM));
                // Shop A's stock total is 3 + 2 = 5, and the receipts row (index 1) totals 4 + 2 =
                // 6.
                Assert.Equal(5L, Qte(stocksA, 2));
                Assert.Equal(6L, Qte(g.Items[1], 2));
                Assert.Equal(5L, Qte(g.Items[6], colS));
                // The first cell of a shop's row holds the shop's name.
                Assert.Equal("B" + cle, Convert.ToString(g.Items[6].data[0].donnee));

                // Criteria tab: one group with its stocks and sales rows, stocks summed over the shops.
                ((TabControl)magasins.Parent.Parent).SelectedIndex = 1;
                Browse.Browse gc = Grille(tfs.TabForms.First(t => t.Titre == "Critères"));
                // In this grid the row label is in data[0] itself, not in an object[] as in the
                // Magasins grid.
                BListViewItem stocks = gc.Items.First(i => "Stocks".Equals(i.data[0].donnee));
                // Size S is summed over both shops (3 + 5 = 8); column 1 holds the total over
                // sizes (8 + 2 = 10), and sales total 1 + 0 + 1 = 2.
                Assert.Equal(8L, Qte(stocks, gc.ColonnesTaille[0].Index));
                Assert.Equal(10L, Qte(stocks, 1));
                BListViewItem ventes = gc.Items.First(i => "Ventes".Equals(i.data[0].donnee));
                Assert.Equal(2L, Qte(ventes, 1));

                // One shop chosen instead of all: its stock alone.
                tfs.CurrentMagasin.SetNoMagasin(magB.ToString());
                tfs.CurrentMagasin.Checked = false;
                stocks = gc.Items.First(i => "Stocks".Equals(i.data[0].donnee));
                Assert.Equal(5L, Qte(stocks, 1));
            });
        }

        /// <summary>
        /// A model without a size grid (its sizes in no grid) has no size columns: each shop's rows
        /// show its total over the sizes, and a size's ordre lands in no cell past them, so the
        /// shop's row keeps the shop as its reference. "Totalisation" adds the all-shop rows the
        /// same way.
        /// </summary>
        [Fact]
        public void ModelWithoutSizeGridShowsTheShopsTotal()
        {
            string cle = Guid.NewGuid().ToString("N");
            // These sizes have no grid; S has ordre 1 and XL has ordre 3.
            long tS = Convert.ToInt64(BaseEssai.Sql("INSERT INTO libtaille (libelle, ordre) VALUES ('S', 1) RETURNING no_libtaille"));
            long tXL = Convert.ToInt64(BaseEssai.Sql("INSERT INTO libtaille (libelle, ordre) VALUES ('XL', 3) RETURNING no_libtaille"));
            long modele = Convert.ToInt64(BaseEssai.Sql("INSERT INTO modele (code_modele, libelle, unite, tailleenvente) VALUES (@p0, 'Gilet', 0, 1) RETURNING no_modele", cle));
            long critmod = Convert.ToInt64(BaseEssai.Sql("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, 'Gris') RETURNING no_critmod", modele));
            long mag = Convert.ToInt64(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "A" + cle));
            long magC = Convert.ToInt64(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "C" + cle));
            // Shop A holds S with stock 3 and XL with stock 4; shop C holds S with stock 2.
            BaseEssai.Sql("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock, cde, qlv, qvt) VALUES (@p0, @p1, @p2, 3, 0, 3, 0), (@p0, @p3, @p2, 4, 0, 4, 0), (@p0, @p1, @p4, 2, 0, 2, 0)",
                critmod, tS, mag, tXL, magC);

            AvecFiche(critmod, tfs =>
            {
                TabForm magasins = tfs.TabForms.First(t => t.Titre == "Magasins");
                Browse.Browse g = Grille(magasins);
                // With no grid the Magasins grid has no size columns, so each row carries only the
                // total: 3 + 4 = 7 for shop A.
                Assert.Empty(g.ColonnesTaille);
                BListViewItem stocks = g.Items.First(i => "Stocks".Equals(((object[])i.data[1].donnee)[1]));
                Assert.Equal(7L, Qte(stocks, 2));
                // The reference of row 0 is shop A's number, not a size.
                Assert.Equal(mag.ToString(), Convert.ToString(g.GetChampDeReference(0)));

                // The totals checkbox is found by name anywhere under the tab form.
                CheckBox total = (CheckBox)magasins.Controls.Find("vCheckTotal", true).Single();
                try
                {
                    total.Checked = true;
                    // Total rows have " Total magasins", with its leading space, as their first
                    // label.
                    BListViewItem tous = g.Items.First(i => " Total magasins".Equals(((object[])i.data[0].donnee)[0]) && "Stocks".Equals(((object[])i.data[1].donnee)[1]));
                    // Stocks over both shops: 3 + 4 + 2 = 9. The data entry just past the visible
                    // columns holds no quantity, so XL's ordre 3 put nothing there.
                    Assert.Equal(9L, Qte(tous, 2));
                    Assert.Null(Qte(tous, g.Columns.Count));
                }
                finally
                {
                    // Unchecking in finally puts the box back even when an assertion fails.
                    total.Checked = false;
                }
            });
        }

        /// <summary>
        /// Loads the user's parameters as the front end does, opens the stock card as the entry
        /// screens do (by type name) beside a model list, and selects the critmod in that list.
        /// </summary>
        private static void AvecFiche(long Critmod, Action<TabFicheStock> Verifie)
        {
            // A new profile with no stored parameters gives LoadFromProfil a known starting point.
            long profil = Convert.ToInt64(BaseEssai.Sql("INSERT INTO profil (utilisateur) VALUES (@p0) RETURNING no_profil", "essai-" + Guid.NewGuid().ToString("N")));
            // CurrentUser.Params is shared state; it is saved here and restored in finally so that
            // other tests see their own parameters.
            IParamsValues avant = CurrentUser.Params;
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default))
                CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new ParamsSet(), profil.ToString());
            try
            {
                Browse.Browse modeles = new Browse.Browse();
                modeles.SqlAddTable = "critmod AS c";
                modeles.SqlChampDeReference = "c.no_critmod";
                // The list is limited to the one critmod, so row 0 is that critmod.
                modeles.SqlAddWhere = "c.no_critmod = " + Critmod;
                modeles.GeneListe();
                using (Form f = new Form())
                {
                    // The card is created from its assembly-qualified type name, as the entry
                    // screens do.
                    Control fiche = (Control)Activator.CreateInstance(Type.GetType("FicheStock.TabFicheStock, FicheStock"));
                    fiche.Dock = DockStyle.Fill;
                    f.Controls.Add(fiche);
                    // The card is docked and shown before the list is linked and the row selected,
                    // and the checks run while the form is still open.
                    f.Show();
                    ((TemplateRecord.Block.ITabFicheStock)fiche).BrowseCritmod = modeles;
                    // Selecting row 0 is what makes the card load the critmod's data; GetNoCritmod
                    // then returns just that critmod.
                    modeles.Selected = 0;
                    Verifie((TabFicheStock)fiche);
                }
            }
            finally
            {
                CurrentUser.Params = avant;
            }
        }

        /// <summary>
        /// "Vie depuis la collection" counts only the sales dated from the collection's start
        /// (the all-time mode shows the article's stored total).
        /// </summary>
        [Fact]
        public void SalesSinceTheCollectionStartOnly()
        {
            string cle = Guid.NewGuid().ToString("N");
            long grille = Convert.ToInt64(BaseEssai.Sql("INSERT INTO grille_taille (libelle) VALUES (@p0) RETURNING no_grille_taille", cle));
            long tS = Convert.ToInt64(BaseEssai.Sql("INSERT INTO libtaille (libelle, ordre, no_grille_taille) VALUES ('S', 1, @p0) RETURNING no_libtaille", grille));
            // The collection started 10 days ago, and the article's stored sales total (qvt) is 5.
            long coll = Convert.ToInt64(BaseEssai.Sql("INSERT INTO collection (libelle, date_debut) VALUES (@p0, now() - interval '10 days') RETURNING no_collection", cle));
            long modele = Convert.ToInt64(BaseEssai.Sql("INSERT INTO modele (code_modele, libelle, no_grille_taille, no_collection, unite, tailleenvente) VALUES (@p0, 'Jupe', @p1, @p2, 0, 1) RETURNING no_modele", cle, grille, coll));
            long critmod = Convert.ToInt64(BaseEssai.Sql("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, 'Noir') RETURNING no_critmod", modele));
            long mag = Convert.ToInt64(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "C" + cle));
            long article = Convert.ToInt64(BaseEssai.Sql("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock, qvt) VALUES (@p0, @p1, @p2, 4, 5) RETURNING no_article", critmod, tS, mag));
            // Each pair is {days ago, quantity}: a sale of 2 thirty days ago, before the
            // collection, and a sale of 3 two days ago, inside it.
            foreach (object[] v in new[] { new object[] { 30, 2 }, new object[] { 2, 3 } })
            {
                // make_interval turns the integer day count into an interval to subtract from now.
                long ent = Convert.ToInt64(BaseEssai.Sql("INSERT INTO entvte (no_magasin, date_vte) VALUES (@p0, now() - make_interval(days => @p1)) RETURNING no_entvte", mag, v[0]));
                long lig = Convert.ToInt64(BaseEssai.Sql("INSERT INTO ligvte (no_entvte) VALUES (@p0) RETURNING no_ligvte", ent));
                BaseEssai.Sql("INSERT INTO detvte (no_ligvte, no_article, no_critmod, qt_vte) VALUES (@p0, @p1, @p2, @p3)", lig, article, critmod, v[1]);
            }

            AvecFiche(critmod, tfs =>
            {
                Browse.Browse g = Grille(tfs.TabForms.First(t => t.Titre == "Magasins"));
                // In the default mode, row 3 (the sales row) totals the stored qvt of 5.
                Assert.Equal(5L, Qte(g.Items[3], 2));
                tfs.vModeleSuivie.SelectedItem = ModeleSuivi.VieCollection;
                Assert.Equal("Ventes", ((object[])g.Items[3].data[1].donnee)[1]);
                // In VieCollection only the sale from two days ago counts, giving 3 both in the
                // total and in column S; the 30-day-old sale of 2 is left out.
                Assert.Equal(3L, Qte(g.Items[3], 2));
                Assert.Equal(3L, Qte(g.Items[3], g.ColonnesTaille[0].Index));
            });
        }

        /// <summary>
        /// In "Vie depuis la collection", the criteria tab's sales follow the shop choice: all
        /// shops give the sales of both, one shop chosen afterwards its own sales only.
        /// </summary>
        [Fact]
        public void CriteriaSalesFollowTheShopChosen()
        {
            string cle = Guid.NewGuid().ToString("N");
            long grille = Convert.ToInt64(BaseEssai.Sql("INSERT INTO grille_taille (libelle) VALUES (@p0) RETURNING no_grille_taille", cle));
            long tS = Convert.ToInt64(BaseEssai.Sql("INSERT INTO libtaille (libelle, ordre, no_grille_taille) VALUES ('S', 1, @p0) RETURNING no_libtaille", grille));
            long coll = Convert.ToInt64(BaseEssai.Sql("INSERT INTO collection (libelle, date_debut) VALUES (@p0, now() - interval '10 days') RETURNING no_collection", cle));
            long modele = Convert.ToInt64(BaseEssai.Sql("INSERT INTO modele (code_modele, libelle, no_grille_taille, no_collection, unite, tailleenvente) VALUES (@p0, 'Robe', @p1, @p2, 0, 1) RETURNING no_modele", cle, grille, coll));
            long critmod = Convert.ToInt64(BaseEssai.Sql("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, 'Vert') RETURNING no_critmod", modele));
            long magB = 0;
            // Each loop pass makes a shop whose article's qvt and two-day-old sale both equal qte;
            // magB ends up as the second shop, with 3.
            foreach (int qte in new[] { 2, 3 })
            {
                long mag = Convert.ToInt64(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", qte + cle));
                long article = Convert.ToInt64(BaseEssai.Sql("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock, qvt) VALUES (@p0, @p1, @p2, 1, @p3) RETURNING no_article", critmod, tS, mag, qte));
                long ent = Convert.ToInt64(BaseEssai.Sql("INSERT INTO entvte (no_magasin, date_vte) VALUES (@p0, now() - interval '2 days') RETURNING no_entvte", mag));
                long lig = Convert.ToInt64(BaseEssai.Sql("INSERT INTO ligvte (no_entvte) VALUES (@p0) RETURNING no_ligvte", ent));
                BaseEssai.Sql("INSERT INTO detvte (no_ligvte, no_article, no_critmod, qt_vte) VALUES (@p0, @p1, @p2, @p3)", lig, article, critmod, qte);
                magB = mag;
            }

            AvecFiche(critmod, tfs =>
            {
                tfs.vModeleSuivie.SelectedItem = ModeleSuivi.VieCollection;
                TabForm magasins = tfs.TabForms.First(t => t.Titre == "Magasins");
                ((TabControl)magasins.Parent.Parent).SelectedIndex = 1;
                Browse.Browse gc = Grille(tfs.TabForms.First(t => t.Titre == "Critères"));
                // With all shops, criteria sales are 2 + 3 = 5; once shop magB is chosen and the
                // box cleared, they are 3.
                Assert.Equal(5L, Qte(gc.Items.First(i => "Ventes".Equals(i.data[0].donnee)), 1));

                tfs.CurrentMagasin.SetNoMagasin(magB.ToString());
                tfs.CurrentMagasin.Checked = false;
                Assert.Equal(3L, Qte(gc.Items.First(i => "Ventes".Equals(i.data[0].donnee)), 1));
            });
        }
    }
}
