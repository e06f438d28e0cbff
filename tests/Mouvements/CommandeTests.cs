using System;
using System.Reflection;
using System.Windows.Forms;
using LienSGBDM;
using norteRo.Metier.Mouvement;
using RepCommon;
using TemplateObjet;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// The lines screen of a supplier order (LignesCommande) on an order of two stores read by
    /// DatasCdeRec: closing the order, cancelling a line.
    /// </summary>
    public class CommandeTests
    {
        private const BindingFlags Prive = BindingFlags.Instance | BindingFlags.NonPublic;

        private static long Num(string Sql, params object[] Valeurs)
        {
            return Convert.ToInt64(BaseEssai.Sql(Sql, Valeurs));
        }

        /// <summary>An order of two stores (same entmulti) with one line each, and a cancelled third header.</summary>
        private static long[] Commande(string Cle)
        {
            long modele = Num("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", Cle);
            long critmod = Num("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, Cle);
            long taille = Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 1) RETURNING no_libtaille", "S" + Cle);
            long multi = Num("SELECT COALESCE(MAX(entmulti), 0) + 1000 FROM entcde");
            long[] r = new long[5];
            for (int i = 0; i < 3; i++)
            {
                long mag = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "M" + i + Cle);
                long article = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin) VALUES (@p0, @p1, @p2) RETURNING no_article", critmod, taille, mag);
                r[i] = Num("INSERT INTO entcde (no_magasin, libelle, entmulti, maj, annulation) VALUES (@p0, @p1, @p2, -1, @p3) RETURNING no_entcde", mag, Cle, multi, i == 2);
                long ligne = Num("INSERT INTO ligcde (no_entcde, no_critmod, ligmulti, code_ligne) VALUES (@p0, @p1, @p2, 1) RETURNING no_ligcde", r[i], critmod, multi);
                if (i == 0) r[3] = ligne;
                long det = Num("INSERT INTO detcde (no_ligcde, no_article, qt_cde, qt_liv, pa) VALUES (@p0, @p1, 5, 1, 10) RETURNING no_detcde", ligne, article);
                if (i == 0) r[4] = det;
            }
            return r;
        }

        private static Form Lignes(long NoEntCde)
        {
            object datas;
            using (ContexteFrontEnd c = new ContexteFrontEnd(new ProgressTraitment()))
            {
                datas = Type.GetType("Mouvements.DatasCdeRec, Mouvements", true).GetMethod("LoadEntete")
                    .Invoke(null, new object[] { c, MetierMvt.TypeRealMvt.Cde, NoEntCde, false, false });
            }
            return (Form)Activator.CreateInstance(Type.GetType("Mouvements.LignesCommande, Mouvements", true), datas, NoEntCde.ToString(), false);
        }

        /// <summary>
        /// "Clôturer" on the lines of one store closes every open header of the order (maj =
        /// CdeCloturees); the cancelled header is left as it was.
        /// </summary>
        [Fact]
        public void CloturerFermeTousLesEntetesDeLaCommande()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long[] cde = Commande(cle);
            using (Form f = Lignes(cde[0]))
            {
                f.GetType().GetMethod("vButtonValider_Click", Prive).Invoke(f, new object[] { null, EventArgs.Empty });
            }
            Assert.Equal((int)OpMaj.CdeCloturees, Convert.ToInt32(BaseEssai.Sql("SELECT maj FROM entcde WHERE no_entcde = @p0", cde[0])));
            Assert.Equal((int)OpMaj.CdeCloturees, Convert.ToInt32(BaseEssai.Sql("SELECT maj FROM entcde WHERE no_entcde = @p0", cde[1])));
            Assert.Equal(-1, Convert.ToInt32(BaseEssai.Sql("SELECT maj FROM entcde WHERE no_entcde = @p0", cde[2])));
        }

        /// <summary>
        /// The list shows the order's lines of its open headers with their totals; deleting a line
        /// cancels what remains to be delivered of it (detcde.qt_ann) instead of removing it.
        /// </summary>
        [Fact]
        public void SupprimerUneLigneAnnuleSonReste()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long[] cde = Commande(cle);
            using (Form f = Lignes(cde[0]))
            {
                Browse.Browse liste = (Browse.Browse)f.GetType().GetField("browse1", Prive).GetValue(f);
                Assert.Equal(2, liste.Items.Count);
                int ligne = -1;
                for (int i = 0; i < liste.Items.Count; i++)
                    if (Convert.ToInt64(liste.GetChampDeReference(i)) == cde[3]) ligne = i;
                Assert.True(ligne >= 0);
                liste.Selected = ligne;
                liste.Suppression();
                Assert.Equal(2, liste.Items.Count);
            }
            Assert.Equal(4, Convert.ToInt32(BaseEssai.Sql("SELECT qt_ann FROM detcde WHERE no_detcde = @p0", cde[4])));
            Assert.Equal(4, Convert.ToInt32(BaseEssai.Sql("SELECT qt_ann FROM ligcde WHERE no_ligcde = @p0", cde[3])));
            Assert.Equal(0, Convert.ToInt32(BaseEssai.Sql("SELECT SUM(d.qt_ann) FROM detcde AS d JOIN ligcde AS l ON (l.no_ligcde = d.no_ligcde) WHERE l.no_entcde = @p0", cde[1])));
        }
    }
}
