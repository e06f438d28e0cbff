using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Mouvements.Utilitaires;
using RepCommon;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// The negative-stock correction dialog (Utilitaires/CorrectionNegatif, MetierEntrer.SuppressionDesNegatif).
    /// </summary>
    [Collection("UiLists")]
    public class CorrectionNegatifTests
    {
        private static long Num(string Sql, params object[] Valeurs)
        {
            return Convert.ToInt64(BaseEssai.Sql(Sql, Valeurs));
        }

        /// <summary>
        /// OK brings every negative article back to zero through one stock-correction slip per
        /// store (one line per model, one detail per article with the missing quantity), leaves
        /// positive stock alone, and shows the journal naming the store.
        /// </summary>
        [Fact]
        public void OkBringsNegativeStockBackToZeroThroughACorrectionSlip()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long mag = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "N" + cle);
            long modele = Num("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle);
            long critmod = Num("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, cle);
            long t1 = Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 1) RETURNING no_libtaille", "S" + cle);
            long t2 = Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 2) RETURNING no_libtaille", "M" + cle);
            // Stock of -4: the correction slip needs a quantity of 4 to bring it to 0.
            long negatif = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock, pa) VALUES (@p0, @p1, @p2, -4, 7.5) RETURNING no_article", critmod, t1, mag);
            // Positive stock must get no detail on the slip.
            long positif = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 3) RETURNING no_article", critmod, t2, mag);

            List<string> journaux = new List<string>();
            using (CorrectionNegatif f = new CorrectionNegatif())
            {
                typeof(CorrectionNegatif).GetMethod("vOk_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(f, new object[] { f, EventArgs.Empty });
                // The journal window is still open once the click returns. Its controls' text is
                // kept, then it is closed; the list is copied first because closing changes
                // OpenForms.
                foreach (Form o in new List<Form>(Application.OpenForms.Cast()))
                {
                    if (o == f) continue;
                    foreach (Control c in o.Controls) journaux.Add(c.Text);
                    o.Close();
                }
            }

            Assert.Equal(0L, Num("SELECT stock FROM article WHERE no_article = @p0", negatif));
            Assert.Equal(3L, Num("SELECT stock FROM article WHERE no_article = @p0", positif));
            // The scalar read expects a single correction slip for this store.
            long entete = Num("SELECT no_entmvt FROM entmvt WHERE no_magasin = @p0 AND flag_type = @p1", mag, (int)TypeMvt.CorrectionStock);
            Assert.Equal(critmod, Num("SELECT no_critmod FROM ligmvt WHERE no_entmvt = @p0", entete));
            // The missing quantity is 0 - (-4) = 4.
            Assert.Equal(4L, Num("SELECT d.qt_liv FROM detmvt AS d JOIN ligmvt AS l USING (no_ligmvt) WHERE l.no_entmvt = @p0 AND d.no_article = @p1", entete, negatif));
            Assert.Equal(0L, Num("SELECT count(*) FROM detmvt AS d JOIN ligmvt AS l USING (no_ligmvt) WHERE l.no_entmvt = @p0 AND d.no_article = @p1", entete, positif));
            // The trailing space keeps store 12 from matching "Magasin 123".
            Assert.Contains(journaux, t => t.Contains("Magasin " + mag + " "));
        }
    }
}
