/*
 * Drives the list controls on real forms against the test database. It covers a SQL-backed Browse
 * built from table, where, order and reference fragments, a filter turned into a where clause, and
 * a record form opened and saved from the list's buttons. It also covers a tree sorter's levels
 * and in-memory BrowseMem lists sorted and edited cell by cell. Most tests create their own
 * uniquely named table or schema through BaseEssai and drop it in finally. The helpers Scalaire,
 * TableArticles and NouvelleListe give the tests a one-value query, three known articles and a
 * Browse over them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DesignProgress;
using Filters;
using Listes;
using RepCommon;
using RepGestionSQL;
using TemplateRecord;
using Xunit;

namespace Tests.Ui
{
    /// <summary>Lists of the UI framework: SQL lists (Browse), filters, in-memory lists, record forms.</summary>
    [Collection("UiLists")]
    public class UiListsTests
    {
        /// <summary>
        /// Runs a query and returns the first column of its first row, handing the pooled
        /// connection back in finally whether or not the query throws.
        /// </summary>
        private static object Scalaire(string Requete)
        {
            IDbConnection c = SqlConnectionsPool.Default.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = Requete;
                    return cmd.ExecuteScalar();
                }
            }
            finally
            {
                SqlConnectionsPool.Default.ReleaseConnection(c);
            }
        }

        /// <summary>A table of articles written by the test, dropped by the caller.</summary>
        private static string TableArticles()
        {
            // A Guid prefix gives each call its own table; the three rows, with amounts 12.50,
            // 3.00 and 80.25 and codes C1, B2 and A3, are the values the assertions below compute
            // from.
            string t = "h8_art_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            BaseEssai.Sql("CREATE TABLE " + t + " (no_art text PRIMARY KEY, libelle text, montant numeric, code text)");
            BaseEssai.Sql("INSERT INTO " + t + " VALUES (@p0, @p1, @p2, @p3)", "1", "chemise", 12.50m, "C1");
            BaseEssai.Sql("INSERT INTO " + t + " VALUES (@p0, @p1, @p2, @p3)", "2", "bonnet", 3.00m, "B2");
            BaseEssai.Sql("INSERT INTO " + t + " VALUES (@p0, @p1, @p2, @p3)", "3", "anorak", 80.25m, "A3");
            return t;
        }

        /// <summary>
        /// Builds an unattached Browse over Table aliased t: a label column and a totalled monetary
        /// amount, t.no_art as each row's reference, two extra selected values (the code, and the
        /// label upper-cased with ",x" appended) read back through GetCustomData, and rows ordered
        /// by label.
        /// </summary>
        private static Browse.Browse NouvelleListe(string Table, out Browse.BrowseColumnHeader Libelle, out Browse.BrowseColumnHeader Montant)
        {
            Browse.Browse b = new Browse.Browse();
            Libelle = new Browse.BrowseColumnHeader { Text = "Libellé", ChampSQL = "t.libelle", Width = 120 };
            Montant = new Browse.BrowseColumnHeader { Text = "Montant", ChampSQL = "t.montant", FormatChamp = ColumnCasing.Monetaire, AutoTotal = true, Width = 80 };
            b.Columns.AddRange(new BColumnHeader[] { Libelle, Montant });
            b.SqlAddTable = Table + " AS t";
            b.SqlChampDeReference = "t.no_art";
            b.SqlAddColSelect = "t.code, upper(t.libelle || ',x')";
            b.SqlAddOrder = "t.libelle";
            b.Dock = DockStyle.Fill;
            return b;
        }

        /// <summary>
        /// The job: a Browse on a form lists the rows of a table through its SQL, filtered by
        /// SqlAddWhere, ordered by SqlAddOrder, with the reference, the added columns and the total
        /// row; the selection follows its reference across a rebuild.
        /// </summary>
        [Fact]
        public void BrowseListsTheRowsOfATableFilteredByAddWhere()
        {
            string table = TableArticles();
            try
            {
                Browse.BrowseColumnHeader libelle, montant;
                Browse.Browse b = NouvelleListe(table, out libelle, out montant);
                // Bonnet, at 3.00, is left out, so the list is anorak then chemise by label and
                // the total is 80.25 + 12.50 = 92.75.
                b.SqlAddWhere = "t.montant > 5";
                b.LigneTotal = true;
                using (Form f = new Form { Size = new Size(400, 300) })
                {
                    f.Controls.Add(b);
                    f.Show();
                    b.GeneListe();
                    Application.DoEvents();

                    Assert.Equal(new[] { "anorak", "chemise" }, b.Items.Select(i => (string)i.data[libelle.Index].donnee).ToArray());
                    Assert.Equal(new[] { "3", "1" }, Enumerable.Range(0, b.Items.Count).Select(i => (string)b.GetChampDeReference(i)).ToArray());
                    Assert.Equal(92.75d, (double)b.donneeTotal.data[montant.Index].donnee, 6);
                    // Custom data indexes follow SqlAddColSelect: 0 is t.code and 1 is
                    // upper(libelle || ',x'), both read here for the first row, anorak.
                    Assert.Equal("A3", b.GetCustomData(0, 0));
                    Assert.Equal("ANORAK,X", b.GetCustomData(0, 1));
                    Assert.Equal(80.25m.ToString("N2"), b.TexteCase(montant, b.Items[0].data[montant.Index], false));

                    // After the rebuild with blouson (45, above 5) added, the list has three rows
                    // and the selection is expected to stay on reference 1, chemise, whose code C1
                    // the one-argument GetCustomData returns.
                    b.SelectReference = "1";
                    Assert.Equal("chemise", b.SelectedItem.data[libelle.Index].donnee);
                    BaseEssai.Sql("INSERT INTO " + table + " VALUES (@p0, @p1, @p2, @p3)", "4", "blouson", 45m, "B4");
                    b.GeneListe();
                    Assert.Equal(3, b.Items.Count);
                    Assert.Equal("1", b.ChampDeReference);
                    Assert.Equal("C1", b.GetCustomData(0));

                    using (Bitmap bmp = new Bitmap(b.Width, b.Height))
                    {
                        b.DrawToBitmap(bmp, new Rectangle(0, 0, b.Width, b.Height));
                        // Samples a pixel 3 pixels below the top of the selected row's band
                        // (header height plus Selected row heights), at x = 100, inside the
                        // 120-wide label column.
                        Color fond = bmp.GetPixel(100, b.TailleHeader + b.Selected * b.Tailleligne + 3);
                        Assert.Equal(b.ColorSelectFond.ToArgb(), fond.ToArgb());
                    }
                }
            }
            finally
            {
                BaseEssai.Sql("DROP TABLE " + table);
            }
        }

        /// <summary>
        /// A filter kept as XML is turned into a condition on the query's own alias of the
        /// entity's table: only the included numbers are listed, a quote in a number stays inside
        /// its literal, a table the query lacks gets no condition, and ExcludeAll alone keeps none.
        /// </summary>
        [Fact]
        public void FilterIncludeRestrictsTheListToTheChosenRows()
        {
            // A table named marque in a schema of its own; CASCADE in finally drops the table with
            // the schema.
            string schema = "h8_f_" + Guid.NewGuid().ToString("N").Substring(0, 10);
            BaseEssai.Sql("CREATE SCHEMA " + schema);
            try
            {
                BaseEssai.Sql("CREATE TABLE " + schema + ".marque (no_marque text, nom text)");
                // The fourth number is written with a doubled quote, so the stored value is x'y.
                BaseEssai.Sql("INSERT INTO " + schema + ".marque VALUES ('1', 'Alpha'), ('2', 'Beta'), ('3', 'Gamma'), ('x''y', 'Quote')");
                Browse.Browse b = new Browse.Browse();
                b.Columns.Add(new Browse.BrowseColumnHeader { Text = "Marque", ChampSQL = "ma.nom" });
                b.SqlAddTable = schema + ".marque AS ma";
                b.SqlChampDeReference = "ma.no_marque";
                b.SqlAddOrder = "ma.nom";

                // Starting from ExcludeAll, only the included numbers remain; Magasin names a
                // table the query lacks, so it adds nothing to the condition.
                FilterComponent choix = new FilterComponent();
                choix.ExcludeAll("Marque");
                choix.Include("Marque", "3");
                choix.Include("Marque", "x'y");
                choix.Include("Magasin", "9");

                // The filter gets the query that the Browse builds, from which the condition takes
                // the alias ma and the reference column; the expected text shows x'y quoted as
                // 'x''y'.
                UserFilterComponent filtre = new UserFilterComponent(SqlConnectionsPool.Default, null, choix.XMLFilter, b.ConstruitRequete());
                b.SqlAddWhere = filtre.SQLFilter;
                Assert.Equal("(ma.no_marque IN ('3', 'x''y'))", b.SqlAddWhere);
                b.GeneListeNonThread();
                Assert.Equal(new[] { "Gamma", "Quote" }, b.Items.Select(i => (string)i.data[0].donnee).ToArray());

                // ExcludeAll with no inclusion gives a condition that keeps no row, and IncludeAll
                // gives an empty condition.
                filtre.ExcludeAll("Marque");
                b.SqlAddWhere = filtre.SQLFilter;
                b.GeneListeNonThread();
                Assert.Equal(0, b.Items.Count);

                filtre.IncludeAll("Marque");
                Assert.Equal("", filtre.SQLFilter);
            }
            finally
            {
                BaseEssai.Sql("DROP SCHEMA " + schema + " CASCADE");
            }
        }

        /// <summary>Record form opened by a Browse through TypeFormSaisie (see the test below).</summary>
        public class FicheArticle : RecordObjectControl
        {
            /// <summary>
            /// Static because the Browse creates the form itself from TypeFormSaisie: the test sets
            /// the table before the click and reads the new instance afterwards through Derniere.
            /// </summary>
            public static string Table;
            public static FicheArticle Derniere;
            public readonly TextBox Libelle = new TextBox();

            public FicheArticle()
            {
                Derniere = this;
                Controls.Add(Libelle);
            }

            protected override object LoadingData(Traitment ReadingTraitment)
            {
                // Reads the label of the row whose no_art is the form's reference, with quotes in
                // it doubled; the result goes to DataLoaded.
                return Scalaire("SELECT libelle FROM " + Table + " WHERE no_art = '" + Convert.ToString(_Reference).Replace("'", "''") + "'");
            }

            protected override void DataLoaded(object LoadedData)
            {
                Libelle.Text = (string)LoadedData;
            }

            protected override bool CheckData()
            {
                // A blank or whitespace-only label is refused, so saving " " fails and leaves the
                // window open.
                return Libelle.Text.Trim() != "";
            }

            protected override void WritingData(Traitment WritingTraitment, object Data)
            {
                BaseEssai.Sql("UPDATE " + Table + " SET libelle = @p0 WHERE no_art = @p1", Libelle.Text, Convert.ToString(_Reference));
            }

            protected override void DeletingData(Traitment DeleteTraitment, object[] reference, object[] Quarantaine)
            {
                // Deletes one row per reference given.
                foreach (object r in reference) BaseEssai.Sql("DELETE FROM " + Table + " WHERE no_art = @p0", Convert.ToString(r));
            }
        }

        /// <summary>
        /// The job: the Browse's modify button opens the record form named by TypeFormSaisie on the
        /// selected row; an empty entry is refused, a valid one is written to the table, the form
        /// closes and the list, reactivated, shows the new value on the same row; the delete button
        /// has that record type delete the selected row.
        /// </summary>
        [Fact]
        public void BrowseOpensTheRecordFormNamedByTypeFormSaisie()
        {
            string table = TableArticles();
            try
            {
                FicheArticle.Table = table;
                Browse.BrowseColumnHeader libelle, montant;
                Browse.Browse b = NouvelleListe(table, out libelle, out montant);
                // Named by assembly-qualified type name so the Browse can create FicheArticle
                // itself.
                b.TypeFormSaisie = typeof(FicheArticle).AssemblyQualifiedName;
                Button modifier = new Button { Text = "Modifier", Dock = DockStyle.Bottom };
                Button supprimer = new Button { Text = "Supprimer", Dock = DockStyle.Bottom };
                using (Form f = new Form { Size = new Size(400, 300) })
                {
                    f.Controls.Add(b);
                    f.Controls.Add(modifier);
                    f.Controls.Add(supprimer);
                    b.BModifier = modifier;
                    b.BSupprimer = supprimer;
                    f.Show();
                    b.GeneListe();
                    // The modify button is expected to stay disabled until a row is selected.
                    Assert.False(modifier.Enabled);
                    b.SelectReference = "2";
                    Assert.True(modifier.Enabled);

                    modifier.PerformClick();
                    Application.DoEvents();
                    // Derniere is the form the click just created; GetWindow gives the window
                    // around it, and the list's form is expected to be disabled while that window
                    // is open.
                    FicheArticle fiche = FicheArticle.Derniere;
                    RecordStdObjectContainer fenetre = fiche.GetWindow();
                    Assert.True(fenetre.Visible);
                    Assert.Equal("bonnet", fiche.Libelle.Text);
                    Assert.False(f.Enabled);

                    fiche.Libelle.Text = " ";
                    Assert.False(fiche.Save());
                    Assert.True(fenetre.Visible);

                    // A valid save writes through WritingData and disposes the window; the list's
                    // form is enabled again and its selection stays on reference 2, now showing
                    // the new label.
                    fiche.Libelle.Text = "bonnet rouge";
                    Assert.True(fiche.Save());
                    Application.DoEvents();
                    Assert.True(fenetre.IsDisposed);
                    Assert.Equal("bonnet rouge", Scalaire("SELECT libelle FROM " + table + " WHERE no_art = '2'"));
                    Assert.True(f.Enabled);
                    Assert.Equal("2", b.ChampDeReference);
                    Assert.Equal("bonnet rouge", b.SelectedItem.data[libelle.Index].donnee);

                    // Deleting anorak (reference 3) removes it from the table through DeletingData
                    // and leaves bonnet rouge then chemise in label order.
                    b.SelectReference = "3";
                    supprimer.PerformClick();
                    Assert.Equal(0L, Convert.ToInt64(Scalaire("SELECT count(*) FROM " + table + " WHERE no_art = '3'")));
                    Assert.Equal(new[] { "bonnet rouge", "chemise" }, b.Items.Select(i => (string)i.data[libelle.Index].donnee).ToArray());
                }
            }
            finally
            {
                BaseEssai.Sql("DROP TABLE " + table);
            }
        }

        /// <summary>
        /// The job: an AvTreeSorter applies its levels to a Browse: rows ordered level by level,
        /// the sorted column showing each level's value and the reference built from the levels;
        /// with every level hidden the column shows the "all data" text and every row one group.
        /// </summary>
        [Fact]
        public void TreeSorterAppliesItsLevelsToTheBrowse()
        {
            string table = TableArticles();
            try
            {
                // A second row with code A3 puts two rows under one first-level group.
                BaseEssai.Sql("INSERT INTO " + table + " VALUES (@p0, @p1, @p2, @p3)", "4", "blouson", 45m, "A3");
                Browse.BrowseColumnHeader libelle, montant;
                Browse.Browse b = NouvelleListe(table, out libelle, out montant);
                Browse.BrowseColumnHeader arbre = new Browse.BrowseColumnHeader { Text = "Organisation" };
                b.Columns.Insert(0, arbre);
                // The tree column is inserted first; ToutesDonnees is the text expected in it when
                // no level is shown.
                LanveTo.AvTreeSorter tri = new LanveTo.AvTreeSorter { Browse = b, Column = arbre, ToutesDonnees = "Tout l'article" };
                // Each level gets a label and two SQL expressions; Code comes first, then Libellé.
                tri.SorterItems.Add(new LanveTo.SorterItem("Code", "t.code", "t.code"));
                tri.SorterItems.Add(new LanveTo.SorterItem("Libellé", "t.libelle", "t.no_art"));

                tri.ApplyModifications();
                b.GeneListeNonThread();
                // Rows go by code: A3 (anorak, blouson), then B2, then C1. Each reference joins
                // the row's no_art and its code with a hyphen, and blouson's tree cell shows its
                // code, then its label.
                Assert.Equal(new[] { "anorak", "blouson", "bonnet", "chemise" }, b.Items.Select(i => (string)i.data[libelle.Index].donnee).ToArray());
                Assert.Equal(new[] { "3-A3", "4-A3", "2-B2", "1-C1" }, Enumerable.Range(0, 4).Select(i => (string)b.GetChampDeReference(i)).ToArray());
                Assert.Equal("A3 - blouson", b.TexteCase(arbre, b.Items[1].data[arbre.Index], false));

                // With both levels hidden, every row gets the ToutesDonnees text and the same
                // reference, 1, so all four rows form a single group.
                tri.SorterItems[0].Hidden = true;
                tri.SorterItems[1].Hidden = true;
                tri.ApplyModifications();
                b.GeneListeNonThread();
                Assert.Equal(4, b.Items.Count);
                Assert.All(b.Items, i => Assert.Equal("Tout l'article", i.data[arbre.Index].donnee));
                Assert.All(Enumerable.Range(0, 4), i => Assert.Equal("1", b.GetChampDeReference(i)));
            }
            finally
            {
                BaseEssai.Sql("DROP TABLE " + table);
            }
        }

        /// <summary>
        /// Sorting on a column orders numbers as numbers (9 before 10) with empty cells first; a
        /// second sort on the same column reverses the order, and the selection stays on its row.
        /// </summary>
        [Fact]
        public void SortingOnAColumnKeepsTheSelectedRow()
        {
            // In-memory list of object arrays; AppelLigneParLigne copies each array's name and
            // quantity into the row's cells.
            BrowseMem<object[]> l = new BrowseMem<object[]>();
            BColumnHeader nom = new BColumnHeader { Text = "Nom" };
            BColumnHeader qte = new BColumnHeader { Text = "Qté" };
            l.Columns.AddRange(new[] { nom, qte });
            // Quantities 10, 9, null and 100 as decimals: compared as text, 10 and 100 would come
            // before 9.
            l.Liste = new List<object[]> { new object[] { "a", 10m }, new object[] { "b", 9m }, new object[] { "c", null }, new object[] { "d", 100m } };
            l.AppelLigneParLigne += delegate (List<object[]> Liste, object[] Donnee, BListViewItem Item)
            {
                Item.data[nom.Index].donnee = Donnee[0];
                Item.data[qte.Index].donnee = Donnee[1];
            };
            l.GeneListeNonThread();
            // Row a is selected before sorting; the assertions check that the selection follows a,
            // to index 2 after the ascending sort and to index 1 after the descending one.
            l.Selected = 0;

            // Ascending puts the empty cell first, then 9, 10 and 100, giving c b a d; a second
            // call on the same column reverses this to d a b c.
            l.TrieColonne(qte);
            Assert.Equal("c b a d", string.Join(" ", l.Items.Select(i => (string)i.data[nom.Index].donnee)));
            Assert.Equal("a", l.SelectedItem.data[nom.Index].donnee);

            l.TrieColonne(qte);
            Assert.Equal("d a b c", string.Join(" ", l.Items.Select(i => (string)i.data[nom.Index].donnee)));
            Assert.Equal(1, l.Selected);
        }

        /// <summary>
        /// The log list's delete: the Browse configured like the log viewer hands the selected log
        /// to its record type (LogApplicatif.SuppLog), which deletes it through the replicator; the
        /// other log stays, in the table and in the list.
        /// </summary>
        [Fact]
        public void LogListDeletesTheSelectedLogThroughTheReplicator()
        {
            string titre = "h8-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // Two logs whose titles share a unique prefix, so the where clause sees only them;
            // ordered by title, the -a log is row 0.
            BaseEssai.Sql("INSERT INTO logapplicatif (titre, type, flag) VALUES (@p0, 0, 0), (@p1, 2, 1)", titre + "-a", titre + "-b");
            Browse.Browse b = new Browse.Browse();
            Browse.BrowseColumnHeader colTitre = new Browse.BrowseColumnHeader { Text = "Titre", ChampSQL = "l.titre" };
            b.Columns.Add(colTitre);
            b.SqlAddTable = "logapplicatif AS l";
            b.SqlChampDeReference = "l.no_logapplicatif";
            b.SqlAddWhere = "l.titre LIKE '" + titre + "%'";
            b.SqlAddOrder = "l.titre";
            // Type and assembly names as one string; Suppression on the selected row hands it to
            // that type, and the list is then expected to hold only the -b log.
            b.TypeFormSaisie = "LogApplicatif.SuppLog,LogApplicatif";
            b.GeneListeNonThread();
            Assert.Equal(2, b.Items.Count);

            b.Selected = 0;
            b.Suppression();
            Assert.Equal(new[] { titre + "-b" }, b.Items.Select(i => (string)i.data[colTitre.Index].donnee).ToArray());
            Assert.Equal(1L, Convert.ToInt64(Scalaire("SELECT count(*) FROM logapplicatif WHERE titre LIKE '" + titre + "%'")));
        }

        /// <summary>
        /// The element type held by the BrowseMem below; its GetChampDeReference returns the Ligne
        /// itself, which the validation handler updates.
        /// </summary>
        public class Ligne
        {
            public string Nom;
            public decimal Qte;
        }

        /// <summary>
        /// An in-memory list edits a cell through its input box: the value reaches the row only
        /// when ValideChampSaisie accepts it, and a hidden element gets no row.
        /// </summary>
        [Fact]
        public void BrowseMemKeepsACellWhenItsEntryIsRefused()
        {
            BrowseMem<Ligne> l = new BrowseMem<Ligne>();
            BColumnHeader nom = new BColumnHeader { Text = "Nom", Width = 100 };
            BColumnHeader qte = new BColumnHeader { Text = "Qté", Width = 60, ColonneEdit = true, FormatChamp = ColumnCasing.Quantite };
            l.Columns.AddRange(new[] { nom, qte });
            l.Liste = new List<Ligne> { new Ligne { Nom = "a", Qte = 1 }, new Ligne { Nom = "cache", Qte = 0 }, new Ligne { Nom = "b", Qte = 2 } };
            // Rows named cache are not shown, so list row 1 is b, which is Liste[2].
            l.ControleLigneParLigne += delegate (List<Ligne> Liste, Ligne Donnee, ref bool Afficher) { Afficher = Donnee.Nom != "cache"; };
            l.AppelLigneParLigne += delegate (List<Ligne> Liste, Ligne Donnee, BListViewItem Item)
            {
                Item.data[nom.Index].donnee = Donnee.Nom;
                Item.data[qte.Index].donnee = Donnee.Qte;
            };
            // Accepts only an entry that parses as a decimal of zero or more, and writes it into
            // the element only when accepted.
            l.ValideChampSaisie += delegate (object sender, EventArgsEdit e)
            {
                decimal v;
                e.Valide = decimal.TryParse(Convert.ToString(e.ControlSaisie.Donnee), out v) && v >= 0;
                if (e.Valide) ((Ligne)l.GetChampDeReference(e.Ligne)).Qte = v;
            };
            using (Form f = new Form())
            {
                l.Dock = DockStyle.Fill;
                f.Controls.Add(l);
                f.Show();
                l.GeneListeNonThread();
                Assert.Equal(new[] { "a", "b" }, l.Items.Select(i => (string)i.data[nom.Index].donnee).ToArray());

                Assert.True(l.EditCase(1, qte.Index));
                // The entry -4 parses but is negative, so it is refused, and both the cell and the
                // element keep 2.
                l.ControlSaisies[0].Donnee = "-4";
                Assert.False(l.ValideSaisie());
                Assert.Equal(2m, l.Items[1].data[qte.Index].donnee);
                Assert.Equal(2m, l.Liste[2].Qte);

                Assert.True(l.EditCase(1, qte.Index));
                l.ControlSaisies[0].Donnee = "7";
                Assert.True(l.ValideSaisie());
                // Once accepted, the cell holds the entry's text "7" while the element's Qte holds
                // the decimal 7.
                Assert.Equal("7", l.Items[1].data[qte.Index].donnee);
                Assert.Equal(7m, l.Liste[2].Qte);
                // Only the Qté column has ColonneEdit, so the name cell can't be edited.
                Assert.False(l.EditCase(1, nom.Index));
            }
        }
    }
}
