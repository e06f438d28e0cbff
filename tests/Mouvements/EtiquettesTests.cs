/*
 * Builds label sheets from slips inserted directly into the test database. Ligne inserts one row
 * and returns its generated key. Article and Reception chain such inserts into a model, a colour
 * variant, a size, an article and a reception slip, and EtiquettesMvtTests reuses both. The tests
 * ask PlancheEtiquettes which article numbers a slip yields, then lay them out on a sheet or
 * filter them by brand.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using EditionsSpec.Etiquettes;
using Filters;
using RepGestionSQL;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// Label sheets (EditionsSpec.Etiquettes): one label per piece of the slips, laid out on the sheet.
    /// </summary>
    public class EtiquettesTests
    {
        private static long Ligne(string Table, string Colonnes, params object[] Valeurs)
        {
            string[] p = new string[Valeurs.Length];
            for (int i = 0; i < p.Length; i++)
                p[i] = "@p" + i;
            return Convert.ToInt64(BaseEssai.Sql("INSERT INTO " + Table + " (" + Colonnes + ") VALUES (" + string.Join(", ", p) + ") RETURNING no_" + Table, Valeurs));
        }

        /// <summary>Un article (modèle, déclinaison, taille, prix) ; rend no_article.</summary>
        internal static long Article(string Code, decimal Prix, long Marque = 0)
        {
            // With Marque 0 the model row is inserted without a no_marque column; any other value
            // is written as its brand.
            long mo = Marque == 0 ? Ligne("modele", "code_modele, libelle", Code, "Pull " + Code)
                                  : Ligne("modele", "code_modele, libelle, no_marque", Code, "Pull " + Code, Marque);
            long cm = Ligne("critmod", "no_modele, libelle", mo, "Rouge");
            long t = Ligne("libtaille", "libelle", "XL");
            return Ligne("article", "no_critmod, no_libtaille, pva", cm, t, Prix);
        }

        /// <summary>Un bon de réception avec une ligne d'un article reçu en Qte pièces ; rend no_entmvt.</summary>
        internal static long Reception(long Article, int Qte)
        {
            // The slip code is drawn at random between 800000 and 899999, and the slip is inserted
            // with quarantaine 0.
            long ent = Ligne("entmvt", "code_ent, libelle, quarantaine", 800000L + new Random().Next(100000), "Rec", 0);
            long cm = Convert.ToInt64(BaseEssai.Sql("SELECT no_critmod FROM article WHERE no_article = @p0", Article));
            long lig = Ligne("ligmvt", "no_entmvt, no_critmod, code_ligne, quarantaine", ent, cm, 1L, 0);
            // Qte goes into qt_liv, the received quantity, which sets how many labels the slip
            // yields.
            Ligne("detmvt", "no_ligmvt, no_article, qt_liv", lig, Article, Qte);
            return ent;
        }

        [Fact]
        public void ReceptionSheetHoldsOneLabelPerPieceAfterTheUsedCells()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            long a = Article("E" + cle, 19.9m);
            long ent = Reception(a, 2);

            // ArticlesDesBons returns one article number per piece, so a quantity of 2 yields the
            // same number twice.
            List<string> articles = PlancheEtiquettes.ArticlesDesBons(SqlConnectionsPool.Default, "mvt", new[] { ent.ToString() }, null, null, null, null);
            PlancheEtiquettes p = new PlancheEtiquettes(SqlConnectionsPool.Default, articles);
            // With 2 columns and an offset of 1, the first cell stays empty: piece one lands in
            // row 0 column 1 and piece two wraps to row 1 column 0, which is why two rows are
            // expected.
            p.Colonnes = 2;
            p.DecalageColumn = 1;
            VReport.VReport r = p.Build(CultureInfo.InvariantCulture);

            VReport.VReportTable t = Assert.Single(r.Tables);
            Assert.Equal(2, t.Lignes.Count);
            Assert.Equal("", t.Lignes[0][0]);
            // The cell text joins the model label, the code, the size, the price with two decimals
            // and # plus the article number; under the invariant culture 19.9 prints as 19.90.
            Assert.Equal("Pull E" + cle + " E" + cle + " XL 19.90 #" + a, t.Lignes[0][1]);
            Assert.Equal(t.Lignes[0][1], t.Lignes[1][0]);
        }

        [Fact]
        public void TransferLabelsTheReceivingArticleAndKeepsTheChosenBrand()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            long marque = Ligne("marque", "libelle", "M" + cle);
            long recu = Article("T" + cle, 5m, marque);
            long autre = Article("U" + cle, 5m);
            // The transfer slip code is drawn at random between 900000 and 989999.
            long ent = Ligne("enttra", "code_ent, quarantaine", 900000L + new Random().Next(90000), 0);
            foreach (long art in new[] { recu, autre })
            {
                long cm = Convert.ToInt64(BaseEssai.Sql("SELECT no_critmod FROM article WHERE no_article = @p0", art));
                long lig = Ligne("ligtra", "no_enttra, no_critmod, code_ligne, quarantaine", ent, cm, 1L, 0);
                // Each detail has article 1 as no_articled and the test article as no_articlec,
                // with qt_d 5 and qt_t 3.
                Ligne("dettra", "no_ligtra, no_articled, no_articlec, qt_d, qt_t", lig, 1L, art, 5, 3);
            }
            FilterComponent f = new FilterComponent();
            // Only the brand given to recu is included, so the lines of autre, which has no brand,
            // drop out.
            f.Include("Marque", marque);

            List<string> articles = PlancheEtiquettes.ArticlesDesBons(SqlConnectionsPool.Default, "tra", new[] { ent.ToString() }, null, null, f, null);

            // Three entries for recu match its qt_t of 3, not qt_d of 5, and the article labelled
            // is the no_articlec side.
            Assert.Equal(new[] { recu.ToString(), recu.ToString(), recu.ToString() }, articles);
        }
    }
}
