using System;
using System.Collections.Generic;
using LienSGBDM;
using norteRo.Metier.Mouvement;
using TemplateObjet;
using Xunit;
using MajCde = norteRo.Metier.Mouvement.MetierMvt.MajCde;

namespace Tests.Mouvements
{
    /// <summary>
    /// Order validation (MetierMvt.MajCde, the business object of Mvt/SaisieMvtCde): the quantities
    /// of the stores' open orders for a model are corrected size by size and written to detcde.
    /// </summary>
    public class MvtCdeTests
    {
        private static long Num(string Sql, params object[] Valeurs)
        {
            return Convert.ToInt64(BaseEssai.Sql(Sql, Valeurs));
        }

        /// <summary>
        /// A store's open order (5 pieces of size S) is shown beside the store's stock; S is brought
        /// down to 3 and 2 pieces of M (no detail yet) are added: detcde holds 3 for S and a new
        /// detail of 2 for M. An already validated order (maj = 1) of the same store is not shown.
        /// </summary>
        [Fact]
        public void LesQuantitesDeLaCommandeSontCorrigeesEtEcrites()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long mag = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "M" + cle);
            long modele = Num("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle);
            long critmod = Num("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, cle);
            long t1 = Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 1) RETURNING no_libtaille", "S" + cle);
            long t2 = Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 2) RETURNING no_libtaille", "M" + cle);
            long a1 = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 4) RETURNING no_article", critmod, t1, mag);
            long a2 = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 1) RETURNING no_article", critmod, t2, mag);
            long cde = Num("INSERT INTO entcde (no_magasin, libelle, maj) VALUES (@p0, @p1, 0) RETURNING no_entcde", mag, cle);
            long lig = Num("INSERT INTO ligcde (no_entcde, no_critmod) VALUES (@p0, @p1) RETURNING no_ligcde", cde, critmod);
            long det = Num("INSERT INTO detcde (no_ligcde, no_article, qt_cde) VALUES (@p0, @p1, 5) RETURNING no_detcde", lig, a1);
            long validee = Num("INSERT INTO entcde (no_magasin, libelle, maj) VALUES (@p0, @p1, 1) RETURNING no_entcde", mag, cle);
            long ligValidee = Num("INSERT INTO ligcde (no_entcde, no_critmod) VALUES (@p0, @p1) RETURNING no_ligcde", validee, critmod);
            Num("INSERT INTO detcde (no_ligcde, no_article, qt_cde) VALUES (@p0, @p1, 7) RETURNING no_detcde", ligValidee, a1);

            using (ContexteFrontEnd ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                MajCde m = new MajCde(ctx, new List<long> { mag });
                m.LoadCritMod(ctx, critmod.ToString());
                Assert.Equal("S" + cle, m.GetTailles()[0].libTaille);
                List<MajCde.MagasinCde> lignes = m.GetMagasinCdes(ctx, MetierModele.ModeleSuivi.VieTotal, DateTime.Today);
                MajCde.MagasinCde commande = lignes.Find(l => l.Modifiable);
                Assert.Equal(lig, commande.NoLigCde);
                Assert.Single(lignes.FindAll(l => l.Modifiable));
                Assert.Equal(5, commande.GetQuantite(1));
                MajCde.MagasinCde apres = lignes.Find(l => l.Inversion);
                Assert.Equal(9, apres.GetQuantite(1));

                Assert.Equal(3, (int)commande.SetQuantite(1, new object[] { 3 })[0]);
                Assert.Equal(2, (int)commande.SetQuantite(2, new object[] { 2 })[0]);
                // A negative quantity is refused: the size keeps its quantity.
                Assert.Equal(2, (int)commande.SetQuantite(2, new object[] { -1 })[0]);
                Assert.Equal(7, apres.GetQuantite(1));
                Assert.Equal(5, commande.GetQuantiteTotal());
                m.Sauvegarde(ctx);
            }

            Assert.Equal(3L, Num("SELECT qt_cde FROM detcde WHERE no_detcde = @p0", det));
            Assert.Equal(2L, Num("SELECT qt_cde FROM detcde WHERE no_ligcde = @p0 AND no_article = @p1", lig, a2));
            Assert.Equal(7L, Num("SELECT qt_cde FROM detcde WHERE no_ligcde = @p0", ligValidee));
        }
    }
}
