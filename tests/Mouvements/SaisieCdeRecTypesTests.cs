using System;
using System.Linq;
using LienSGBDM;
using norteRo.Metier.Mouvement;
using TemplateObjet;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// Rules of the order/receipt business object that the line entry (SaisieCdeRec) rests on:
    /// free quantities lower the cost, a size reads its article (stock, prices, tax), the product
    /// life follows the chosen period, a pack count fills the sizes of the pack grid.
    /// </summary>
    public class SaisieCdeRecTypesTests
    {
        private static long Num(string Sql, params object[] Valeurs)
        {
            return Convert.ToInt64(BaseEssai.Sql(Sql, Valeurs));
        }

        /// <summary>A model with one article and two sizes S, M; returns { magasin, modele, critmod, S, M }.</summary>
        private static long[] Modele(string Cle)
        {
            long mag = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "M" + Cle);
            long grille = Num("INSERT INTO grille_taille (libelle) VALUES (@p0) RETURNING no_grille_taille", Cle);
            long modele = Num("INSERT INTO modele (code_modele, libelle, no_grille_taille) VALUES (@p0, @p0, @p1) RETURNING no_modele", Cle, grille);
            long critmod = Num("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, Cle);
            long s = Num("INSERT INTO libtaille (libelle, ordre, no_grille_taille) VALUES ('S', 1, @p0) RETURNING no_libtaille", grille);
            long m = Num("INSERT INTO libtaille (libelle, ordre, no_grille_taille) VALUES ('M', 2, @p0) RETURNING no_libtaille", grille);
            return new[] { mag, modele, critmod, s, m };
        }

        /// <summary>
        /// 2 free pieces out of 10 make the paid share 0.8 of the line; the other store's line of
        /// the same article has no free pieces (1), and counted over the whole article (global)
        /// it is 18/20. More free pieces than pieces is not a discount.
        /// </summary>
        [Fact]
        public void LaGratuiteBaisseLePrixDeRevient()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long[] m = Modele(cle);
            long mag2 = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "N" + cle);
            MetierEntrer cde = new MetierEntrer(true);
            cde.AddEntete(m[0], null);
            cde.AddEntete(mag2, null);
            MetierEntrer.Ligne l1, l2;
            using (ContexteFrontEnd c = new ContexteFrontEnd(new ProgressTraitment()))
            {
                l1 = cde.LoadLigneCritmod(c, m[2], m[0], true).Single();
                l2 = cde.LoadLigneCritmod(c, m[2], mag2, true).Single();
                l1.AddDetail(c, null, m[3]).Qte = 6;
                l1.AddDetail(c, null, m[4]).Qte = 4;
                l2.AddDetail(c, null, m[3]).Qte = 10;
            }
            l1.SaisieQteGratuite(null, 2, false);
            Assert.Equal(2, l1.ReturnQteGratuite(null));
            Assert.Equal(0.8m, cde.CalculCoefQteGratuite(false, l1.GetDetails()[1]));
            Assert.Equal(1m, cde.CalculCoefQteGratuite(false, l2));
            Assert.Equal(0.9m, cde.CalculCoefQteGratuite(true, l2));
            l1.SaisieQteGratuite(null, 11, false);
            Assert.Equal(1m, cde.CalculCoefQteGratuite(false, l1));
        }

        /// <summary>
        /// A size entered on a line reads its article in the line's store: stock, average and last
        /// purchase prices, and the tax rate of the model's tax group (PV 120 TTC at 20 % is 100 HT).
        /// </summary>
        [Fact]
        public void UneTailleLitSonArticle()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long[] m = Modele(cle);
            long groupe = Num("INSERT INTO groupe_taxe (libelle) VALUES (@p0) RETURNING no_groupe_taxe", cle);
            long taux = Num("INSERT INTO tauxtaxe (libelle, taux) VALUES (@p0, 20) RETURNING no_tauxtaxe", cle);
            Num("INSERT INTO taxe (no_groupe_taxe, no_tauxtaxe) VALUES (@p0, @p1) RETURNING no_taxe", groupe, taux);
            Num("UPDATE modele SET no_groupe_taxe = @p0 WHERE no_modele = @p1 RETURNING no_modele", groupe, m[1]);
            long art = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock, pamp, pa, rev) VALUES (@p0, @p1, @p2, 7, 11.5, 12, 3) RETURNING no_article", m[2], m[3], m[0]);

            MetierEntrer cde = new MetierEntrer(true);
            cde.AddEntete(m[0], null);
            MetierEntrer.Detail d;
            using (ContexteFrontEnd c = new ContexteFrontEnd(new ProgressTraitment()))
            {
                d = cde.LoadLigneCritmod(c, m[2], null, true).Single().AddDetail(c, null, m[3]);
            }
            d.Qte = 2;
            d.PV = 120;
            Assert.Equal(art, d.No_Article);
            Assert.True(d.IsArticleExist);
            Assert.Equal(7, d.AStock);
            Assert.Equal(11.5m, d.APamp);
            Assert.Equal(12m, d.DerPA);
            Assert.Equal(3, d.ARev);
            Assert.Equal(100m, d.CalPVHT(2));
            Assert.Equal(200m, cde.GetFullPvHT());
        }

        /// <summary>
        /// Over the whole life the sales are the article's counter; followed from a date, only the
        /// sales since that date count. Stock and ordered quantities come with them.
        /// </summary>
        [Fact]
        public void LaVieDuProduitSuitLaPeriode()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long[] m = Modele(cle);
            long art = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock, cde, qvt) VALUES (@p0, @p1, @p2, 4, 6, 9) RETURNING no_article", m[2], m[3], m[0]);
            foreach (object[] v in new[] { new object[] { -3, 2 }, new object[] { -30, 5 } })
            {
                long ent = Num("INSERT INTO entvte (no_magasin, date_vte) VALUES (@p0, @p1) RETURNING no_entvte", m[0], DateTime.Today.AddDays((int)v[0]));
                long lig = Num("INSERT INTO ligvte (no_entvte) VALUES (@p0) RETURNING no_ligvte", ent);
                Num("INSERT INTO detvte (no_ligvte, no_article, qt_vte) VALUES (@p0, @p1, @p2) RETURNING no_detvte", lig, art, v[1]);
            }
            MetierEntrer cde = new MetierEntrer(true);
            cde.AddEntete(m[0], null);
            MetierEntrer.Detail d;
            using (ContexteFrontEnd c = new ContexteFrontEnd(new ProgressTraitment()))
            {
                d = cde.LoadLigneCritmod(c, m[2], null, true).Single().AddDetail(c, null, m[3]);
                cde.ReLoadVieProduit(c, MetierModele.ModeleSuivi.VieTotal, DateTime.Today);
                InfoVieProduit tout = cde.VieProduit.GetInfoVieProduit(d);
                Assert.Equal(9, tout.Qvt);
                Assert.Equal(4, tout.Stock);
                Assert.Equal(6, tout.Cde);
                cde.ReLoadVieProduit(c, MetierModele.ModeleSuivi.DateVieProduit, DateTime.Today.AddDays(-10));
                Assert.Equal(2, cde.VieProduit.GetInfoVieProduit(d).Qvt);
            }
        }

        /// <summary>4 packs of a grid holding 2 S and 3 M give 8 S and 12 M.</summary>
        [Fact]
        public void DesColisRemplissentLesTailles()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long[] m = Modele(cle);
            long colis = Num("INSERT INTO colisgrille (libelle) VALUES (@p0) RETURNING no_colisgrille", cle);
            Num("INSERT INTO detcolisgrille (no_colisgrille, no_libtaille, qte) VALUES (@p0, @p1, 2) RETURNING no_detcolisgrille", colis, m[3]);
            Num("INSERT INTO detcolisgrille (no_colisgrille, no_libtaille, qte) VALUES (@p0, @p1, 3) RETURNING no_detcolisgrille", colis, m[4]);
            Num("UPDATE critmod SET no_colisgrille = @p0 WHERE no_critmod = @p1 RETURNING no_critmod", colis, m[2]);

            MetierEntrer cde = new MetierEntrer(true);
            cde.AddEntete(m[0], null);
            MetierEntrer.Ligne l;
            using (ContexteFrontEnd c = new ContexteFrontEnd(new ProgressTraitment()))
            {
                l = cde.LoadLigneCritmod(c, m[2], null, true).Single();
                l.AppliqueColis(c, 4);
            }
            Assert.Equal(4, l.QteColis);
            Assert.Equal(8, l.GetDetail(m[3]).Qte);
            Assert.Equal(12, l.GetDetail(m[4]).Qte);
        }
    }
}
