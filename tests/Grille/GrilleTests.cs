/*
 * UI tests that build grids in code, fill them from a test table or a delegate, and drive them as
 * a user would. They show forms, open cell editors, set editor values and send Tab through the
 * protected OnKeyDown by reflection. Event handlers record what was validated, and the tests then
 * check cell data, the selected column and the editor state. Shared state is either created under
 * a unique name and dropped afterwards, or saved and then restored.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Listes;
using RepCommon;
using static norteRo.Metier.Mouvement.MetierMvt;
using Xunit;

namespace Tests.Grille
{
    /// <summary>The grid members the movement screens and the till call (tree list, cell entry by Tab).</summary>
    [Collection("UiLists")]
    public class GrilleTests
    {
        /// <summary>
        /// A Browse in tree mode splits each sale row into day, store and till levels: rows of the
        /// same day and store share their parent nodes, the row itself is the till level, and the
        /// tree lists parents before children.
        /// </summary>
        [Fact]
        public void BrowseTreeGroupsRowsUnderSharedDayAndStoreNodes()
        {
            // A table name with ten hex characters from a new Guid, so repeated runs never meet an
            // older table; the finally block drops it.
            string t = "a15_vte_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            BaseEssai.Sql("CREATE TABLE " + t + " (no_vte text, jour text, mag text, caisse int, montant numeric)");
            try
            {
                // Four sales. v1 and v2 are day J1 in Paris at tills 1 and 2, v3 is J1 in Lyon,
                // and v4 is J2 in Paris. The J1 and Paris levels are therefore shared.
                BaseEssai.Sql("INSERT INTO " + t + " VALUES (@p0, @p1, @p2, @p3, @p4)", "v1", "J1", "Paris", 1, 10m);
                BaseEssai.Sql("INSERT INTO " + t + " VALUES (@p0, @p1, @p2, @p3, @p4)", "v2", "J1", "Paris", 2, 20m);
                BaseEssai.Sql("INSERT INTO " + t + " VALUES (@p0, @p1, @p2, @p3, @p4)", "v3", "J1", "Lyon", 1, 5m);
                BaseEssai.Sql("INSERT INTO " + t + " VALUES (@p0, @p1, @p2, @p3, @p4)", "v4", "J2", "Paris", 1, 7m);
                Browse.Browse b = new Browse.Browse();
                // The tree column selects four fields, which TreeFormat receives in this order as
                // Champ[0] to Champ[3].
                Browse.BrowseColumnHeader arbre = new Browse.BrowseColumnHeader { Text = "Journées", ChampSQL = "t.jour, t.mag, t.caisse, t.no_vte", Width = 120 };
                Browse.BrowseColumnHeader montant = new Browse.BrowseColumnHeader { Text = "Montant", ChampSQL = "t.montant", Width = 80 };
                b.Columns.AddRange(new BColumnHeader[] { arbre, montant });
                b.SqlAddTable = t + " AS t";
                b.SqlChampDeReference = "t.no_vte";
                // Sorting the store in descending order puts Paris before Lyon under J1, which
                // fixes the order expected below.
                b.SqlAddOrder = "t.jour, t.mag DESC, t.caisse";
                b.TreeColumn = arbre;
                // The delegate returns one label per tree level (day, store, "Caisse n"), and the
                // row becomes the third level.
                b.TreeFormat = delegate (object sender, object[] Champ, out object[] Reftree, out object[] Quarantaine)
                {
                    // Every level takes the sale number as its reference.
                    Reftree = new object[] { Champ[3], Champ[3], Champ[3] };
                    Quarantaine = new object[] { "0", "0", "0" };
                    return new object[] { Champ[0], Champ[1], "Caisse " + Champ[2] };
                };
                b.GeneListeNonThread();

                // Absolute level and label of each produced item, in list order.
                string[] vu = b.Items.Select(i => i.NiveauAbs + ":" + i.data[arbre.Index].donnee).ToArray();
                // Four rows give nine items. J1 gets one node, with Paris holding tills 1 and 2
                // and Lyon holding till 1; J2 gets its own Paris node.
                Assert.Equal(new[] { "1:J1", "2:Paris", "3:Caisse 1", "3:Caisse 2", "2:Lyon", "3:Caisse 1", "1:J2", "2:Paris", "3:Caisse 1" }, vu);
                Assert.Equal(vu, b.Items.ListTree.Select(i => i.NiveauAbs + ":" + i.data[arbre.Index].donnee).ToArray());
                // Items[3] is the "Caisse 2" row built from v2, so it carries the amount 20.
                BListViewItem caisse2 = b.Items[3];
                Assert.Equal(20m, caisse2.data[montant.Index].donnee);
                // Node leads to the parent item: first the Paris node, then its J1 node.
                Assert.Same(b.Items[1], caisse2.Node);
                Assert.Same(b.Items[0], caisse2.Node.Node);
                // From J1, the branch end is Items[2], the first till row below it.
                Assert.Same(b.Items[2], b.Items.ReturnBoutBranche(b.Items[0]));
                // From J2 (Items[6]), the branch end is Items[8], whose reference field holds v4.
                Assert.Equal("v4", b.GetChampDeReference(b.Items.ReturnBoutBranche(b.Items[6])));

                // Without TreeFormat, the same query gives one flat item per row and no tree list.
                b.TreeFormat = null;
                b.GeneListeNonThread();
                Assert.Equal(4, b.Items.Count);
                Assert.Null(b.Items.ListTree);
            }
            finally
            {
                BaseEssai.Sql("DROP TABLE " + t);
            }
        }

        /// <summary>
        /// Tab validates the cell (TabPress is set while ValideEdit runs) and opens the next editable
        /// cell of the row; a cell refused by CanEditLine is skipped, and a value refused by
        /// ValideChampSaisie never reaches ValideEdit.
        /// </summary>
        [Fact]
        public void TabValidatesTheCellAndOpensTheNextEditableOne()
        {
            ListeAvecBouton l = new ListeAvecBouton();
            BColumnHeader a = new BColumnHeader { Text = "A", Width = 60, ColonneEdit = true };
            BColumnHeader b = new BColumnHeader { Text = "B", Width = 60, ColonneEdit = true };
            BColumnHeader c = new BColumnHeader { Text = "C", Width = 60, ColonneEdit = true };
            l.Columns.AddRange(new[] { a, b, c });
            // One row with three cell values plus a fourth value past the columns, which
            // ChampDeReference returns as "ref".
            l.ThreadStart = delegate (ref BListViewItem Sel, BListViewItemCollection Items)
            {
                Items.Add(new BListViewItem(new object[] { "1", "2", "3", "ref" }));
            };
            // Column B is refused as an editing target, so Tab must jump from A to C.
            l.CanEditLine += delegate (object sender, EventArgsEdit e) { e.Valide = e.Colonne != b.Index; };
            List<string> valides = new List<string>();
            // Any value typed as "refus" is rejected at the field check.
            l.ValideChampSaisie += delegate (object sender, EventArgsEdit e) { e.Valide = Convert.ToString(e.ControlSaisie.Donnee) != "refus"; };
            // Records each validated column together with the TabPress value seen while ValideEdit
            // runs.
            l.ValideEdit += delegate (object sender, EventArgsEdit e) { valides.Add(e.Colonne + ":" + l.TabPress); };
            // The list sits on a shown form so its editors can be placed and shown.
            using (Form f = new Form { Size = new Size(300, 200) })
            {
                l.Dock = DockStyle.Fill;
                f.Controls.Add(l);
                f.Show();
                l.GeneListeNonThread();
                l.Selected = 0;
                Assert.Equal("ref", l.ChampDeReference);
                Assert.False(l.CanIEditLine(b.Index, 0));

                // These columns set no TypeSaisie, and the test drives the editor at index 0.
                Assert.True(l.EditCase(0, a.Index));
                l.ControlSaisies[0].Donnee = "9";
                // The key as the entry box receives it.
                typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(l.ControlSaisies[0].Control, new object[] { new KeyEventArgs(Keys.Tab) });
                // Exactly one validation happened, for column A, with TabPress true during it.
                Assert.Equal(new[] { a.Index + ":True" }, valides.ToArray());
                Assert.Equal("9", l.Items[0].data[a.Index].donnee);
                // Editing stays active and moved to column C, skipping B.
                Assert.True(l.CaseEditActivate);
                Assert.Equal(c.Index, l.ColSelect);

                // The refused value stops at ValideChampSaisie. ValideEdit is not called again and
                // C keeps "3".
                l.ControlSaisies[0].Donnee = "refus";
                Assert.False(l.ValideSaisie());
                Assert.Single(valides);
                Assert.Equal("3", l.Items[0].data[c.Index].donnee);
            }
        }

        /// <summary>
        /// A transfer price typed in the price grid of the transfer wizard reaches its MvtPrixTra:
        /// the monetary editor gives { amount, symbol } as the grid reads it, and the cell keeps the
        /// receiving shop's symbol.
        /// </summary>
        [Fact]
        public void TransferPriceEnteredReachesTheLineWithItsSymbol()
        {
            // The current user's settings are replaced with those loaded from profile "16384"; the
            // finally block puts the saved ones back.
            TemplateObjet.ParamsControl.IParamsValues avant = Parametre.CurrentUser.Params;
            using (RepGestionBase.ContexteMetier ctx = new RepGestionBase.ContexteMetier(new TemplateObjet.ProgressTraitment(), RepGestionSQL.SqlConnectionsPool.Default))
                Parametre.CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new TemplateObjet.ParamsControl.ParamsSet(), "16384");
            // The grid type is loaded by name from the Mouvements assembly. throwOnError is true,
            // so a missing type fails the test here.
            Type type = Type.GetType("Mouvements.SaisieLignes.BrowsePrixTra, Mouvements", true);
            // The true argument lets Activator use a non-public constructor.
            BrowseMem<MvtPrixTra> grille = (BrowseMem<MvtPrixTra>)Activator.CreateInstance(type, true);
            // The price column is a private field, so it is read by reflection.
            BColumnHeader pa = (BColumnHeader)type.GetField("bPrixPaMagR", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(grille);
            // One line whose emitting shop uses "£" and receiving shop uses "€". The cell must
            // show the receiving symbol.
            MvtPrixTra prix = new MvtPrixTra { NomMagasin = "M" + Guid.NewGuid().ToString("N").Substring(0, 6), PosTaille = 1, Taille = "U", SymboleE = "£", SymboleR = "€", IsSaisieQte = true, PVMagE = 30m };
            grille.Liste = new List<MvtPrixTra> { prix };
            try
            {
                using (Form f = new Form { Size = new Size(900, 200) })
                {
                    grille.Dock = DockStyle.Fill;
                    f.Controls.Add(grille);
                    f.Show();
                    grille.GeneListeNonThread();
                    grille.Selected = 0;

                    Assert.True(grille.EditCase(0, pa.Index));
                    ((AvTextBox.AvRControlMonetaire)grille.ControlSaisies[pa.TypeSaisie]).AvNumerique.Value = 12.5m;
                    Assert.True(grille.ValideSaisie());

                    // The entered amount lands on the line object's PAMagR, and the cell holds {
                    // 12.5, "€" }, the value of SymboleR and not SymboleE.
                    Assert.Equal(12.5m, prix.PAMagR);
                    Assert.Equal(new object[] { 12.5m, "€" }, (object[])grille.Items[0].data[pa.Index].donnee);
                }
            }
            finally
            {
                Parametre.CurrentUser.Params = avant;
            }
        }

        /// <summary>
        /// Tab from a price cell to a quantity cell (another editor): the price lands, and the
        /// price editor losing the focus does not validate the quantity cell, whose editor stays open.
        /// </summary>
        [Fact]
        public void TabFromPriceToQuantityLeavesTheQuantityCellOpen()
        {
            ListeAvecBouton l = new ListeAvecBouton();
            // TypeSaisie 1 and 2 point at the two editors added below. The list already holds an
            // editor at index 0, so these take indexes 1 and 2.
            BColumnHeader prix = new BColumnHeader { Text = "Prix", Width = 80, ColonneEdit = true, TypeSaisie = 1 };
            BColumnHeader qte = new BColumnHeader { Text = "Qté", Width = 80, ColonneEdit = true, TypeSaisie = 2 };
            l.Columns.AddRange(new[] { prix, qte });
            l.ControlSaisies.Add(new AvTextBox.AvRControlMonetaire());
            l.ControlSaisies.Add(new AvRControlQte());
            l.ThreadStart = delegate (ref BListViewItem Sel, BListViewItemCollection Items)
            {
                // The price cell is { 4, "€" } and the quantity cell is { 2, "2" }, followed by
                // the reference value.
                Items.Add(new BListViewItem(new object[] { new object[] { 4m, "€" }, new object[] { 2m, "2" }, "ref" }));
            };
            List<string> valides = new List<string>();
            // Logs each field check as column text and amount, so a check triggered by lost focus
            // would add a second entry.
            l.ValideChampSaisie += delegate (object sender, EventArgsEdit e)
            {
                valides.Add(e.Column.Text + "=" + Convert.ToDecimal(((object[])e.ControlSaisie.Donnee)[0]));
            };
            using (Form f = new Form { Size = new Size(300, 200) })
            {
                l.Dock = DockStyle.Fill;
                f.Controls.Add(l);
                f.Show();
                // Activating the form lets the editors take and lose focus as they do for a user.
                f.Activate();
                l.GeneListeNonThread();
                l.Selected = 0;

                Assert.True(l.EditCase(0, prix.Index));
                // Processes pending messages so the opened price editor is shown before its value
                // is set.
                Application.DoEvents();
                ((AvTextBox.AvRControlMonetaire)l.ControlSaisies[1]).AvNumerique.Value = 6m;
                typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(l.ControlSaisies[1].Control, new object[] { new KeyEventArgs(Keys.Tab) });
                // Lets the focus change after Tab run before anything is checked.
                Application.DoEvents();

                // Only the price cell was checked, once, with 6. The quantity cell was not
                // validated.
                Assert.Equal(new[] { "Prix=6" }, valides.ToArray());
                Assert.Equal(new object[] { 6m, "€" }, (object[])l.Items[0].data[prix.Index].donnee);
                // Editing is still on, with the quantity editor (index 2) visible and the quantity
                // column selected.
                Assert.True(l.EnSaisie);
                Assert.True(l.ControlSaisies[2].Control.Visible);
                Assert.Equal(qte.Index, l.ColSelect);
            }
        }
    }
}
