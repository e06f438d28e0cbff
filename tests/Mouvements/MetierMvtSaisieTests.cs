using System;
using System.Collections.Generic;
using LienSGBDM;
using norteRo.Metier.Mouvement;
using TemplateObjet;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// The movement entry wizard's business rules on MetierMvt: the grid rows per store, a share of
    /// the sending store's stock taken size by size, the header settings and the closing.
    /// </summary>
    public class MetierMvtSaisieTests
    {
        private static long Num(string Sql, params object[] Valeurs)
        {
            return Convert.ToInt64(BaseEssai.Sql(Sql, Valeurs));
        }

        /// <summary>
        /// Half the sender's stock (5 and 2 pieces, rounded down) goes to the receiving store; the
        /// sender's "stock after" row shows what is left; the price policy and closing are written.
        /// </summary>
        [Fact]
        public void AShareOfTheSendersStockIsTransferredAndTheMovementClosed()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long emetteur = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "E" + cle);
            long recepteur = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "R" + cle);
            long modele = Num("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle);
            long critmod = Num("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, cle);
            long t1 = Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 1) RETURNING no_libtaille", "S" + cle);
            long t2 = Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 2) RETURNING no_libtaille", "M" + cle);
            long a1 = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 5) RETURNING no_article", critmod, t1, emetteur);
            long a2 = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 2) RETURNING no_article", critmod, t2, emetteur);

            long n;
            using (ContexteFrontEnd ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                MetierMvt m = MetierMvt.CreateMvt(ctx, MetierMvt.TypeRealMvt.TRANSFERT);
                m.SetMvtEntNoMagasin(emetteur);
                m.SetMagasinReception(recepteur);
                m.LoadCritMod(ctx, critmod.ToString());
                Assert.True(m.IsCreationMvtEnt());
                m.SetMvtEntPolitiquePrixCession(MetierMvt.PolitiquePrixCession.PRIX_FICHE_ACHAT, ctx);
                m.SetMvtEntTextInfo("info " + cle);

                List<MetierMvt.MvtTransfert> lignes = m.GetTransferts(emetteur.ToString(), MetierMvt.MvtTransfert.TypeLigneAffiche.StockApres, false);
                // Sender then receiver, each with its quantity row and its "stock after" row.
                Assert.Equal(4, lignes.Count);
                MetierMvt.MvtTransfert versRecepteur = lignes.Find(l => l.NoMagasin == recepteur && l.TypeDeLigne == MetierMvt.MvtTransfert.TypeLigneAffiche.Analyse);
                MetierMvt.MvtTransfert stockEmetteur = lignes.Find(l => l.NoMagasin == emetteur && l.TypeDeLigne == MetierMvt.MvtTransfert.TypeLigneAffiche.StockApres);
                Assert.False(stockEmetteur.Modifiable);

                versRecepteur.SetStockPourcentage(ctx, 50m);
                Assert.Equal(2, versRecepteur.GetQuantite(1));
                Assert.Equal(1, versRecepteur.GetQuantite(2));
                Assert.Equal(3, stockEmetteur.GetQuantite(1));
                Assert.Equal(1, stockEmetteur.GetQuantite(2));

                m.Cloture();
                Assert.True(m.IsMaj());
                m.Sauvegarde(ctx, true);
                n = Convert.ToInt64(m.GetMvtEntNoMvtEnt());
            }

            Assert.Equal(1L, Num("SELECT maj FROM mvtmagasin WHERE no_mvtmagasin = @p0", n));
            Assert.Equal((long)MetierMvt.PolitiquePrixCession.PRIX_FICHE_ACHAT, Num("SELECT politiquepa FROM mvtmagasin WHERE no_mvtmagasin = @p0", n));
            Assert.Equal(1L, Num("SELECT count(*) FROM mvtmagasin WHERE no_mvtmagasin = @p0 AND textinfo = @p1", n, "info " + cle));
            Assert.Equal(2L, Num("SELECT d.qt_mvt FROM mvtdet AS d JOIN mvtlig AS l USING (no_mvtlig) WHERE l.no_mvtmagasin = @p0 AND d.no_article = @p1", n, a1));
            Assert.Equal(1L, Num("SELECT d.qt_mvt FROM mvtdet AS d JOIN mvtlig AS l USING (no_mvtlig) WHERE l.no_mvtmagasin = @p0 AND d.no_article = @p1", n, a2));
        }
    }
}
