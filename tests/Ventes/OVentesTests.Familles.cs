/*
 * Opens a till on a new shop, sells two articles whose models are put in two new sub-families,
 * pays in cash, then opens the day's turnover-by-family analysis for that shop and checks one row
 * per family; the till is closed whatever the outcome.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ventes.Statistiques;
using Xunit;

namespace Tests.Ventes
{
    public partial class OVentesTests
    {
        /// <summary>
        /// Two articles of models of two sub-families sold at the till: each line carries its
        /// model's sub-family, and the turnover by family (AnalyseRFS) splits the ticket per family.
        /// </summary>
        [Fact]
        public void TillLinesOfArticlesSplitTheTurnoverPerFamily()
        {
            Caisse c = Ouvrir();
            try
            {
                string rfsA = "A" + c.Cle, rfsB = "B" + c.Cle;
                long pull, gant;
                string codePull = Article(c, "Pull", 20m, out pull), codeGant = Article(c, "Gants", 5m, out gant);
                // Each article's model is reached through its critmod row and given a new
                // sub-family, whose code carries the till's key.
                foreach (var x in new[] { Tuple.Create(pull, rfsA, "Pulls"), Tuple.Create(gant, rfsB, "Gants") })
                    BaseEssai.Sql("UPDATE modele SET no_sous_famille = @p0 WHERE no_modele = (SELECT cm.no_modele FROM critmod cm JOIN article a ON a.no_critmod = cm.no_critmod WHERE a.no_article = @p1)",
                        Ligne("sous_famille", "code_rfs, libelle", x.Item2, x.Item3), x.Item1);
                Lire(c, codePull);
                Lire(c, codeGant);
                // Payer waits until the ticket is saved, so the analysis can read both lines.
                Payer(c);

                AnalyseRFS ana = new AnalyseRFS(new RepCommon.ParameCaisse { DateDeb = c.Jour, DateFin = c.Jour, ListMagasin = { c.Mag.ToString() } });
                _Attendues.Add(ana);
                ana.ShowOwned(c.Owner);
                // Each row is cut to its first four cells, compared as text.
                string[][] l = ana.Liste.Items.Cast<ListViewItem>().Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).Take(4).ToArray()).ToArray();
                Assert.Equal(new[] { rfsA, "Pulls", "1", "1" }, l[0]);
                Assert.Equal(new[] { rfsB, "Gants", "1", "1" }, l[1]);
                // A third row follows the two families' rows; only that it exists is checked.
                Assert.Equal(3, l.Length);
                ana.Close();
            }
            finally
            {
                // Fermer stops the watcher and disposes the windows even when an assertion fails.
                Fermer(c);
            }
        }
    }
}
