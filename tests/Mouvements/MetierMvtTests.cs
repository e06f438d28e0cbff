using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EditionsSpec.FactureTraCumulee;
using LienSGBDM;
using norteRo.Metier.Mouvement;
using TemplateObjet;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// The movement business object (MetierMvt): a transfer entered model by model and size by size
    /// is written with its lines and details.
    /// </summary>
    public class MetierMvtTests
    {
        private static long Num(string Sql, params object[] Valeurs)
        {
            return Convert.ToInt64(BaseEssai.Sql(Sql, Valeurs));
        }

        /// <summary>A model with two sizes (ordre 1 and 2), each with an article in the store Magasin.</summary>
        private static long Modele(string Cle, long Magasin, out long Article1, out long Article2)
        {
            long modele = Num("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", Cle);
            long critmod = Num("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, Cle);
            long t1 = Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 1) RETURNING no_libtaille", "S" + Cle);
            long t2 = Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 2) RETURNING no_libtaille", "M" + Cle);
            Article1 = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin) VALUES (@p0, @p1, @p2) RETURNING no_article", critmod, t1, Magasin);
            Article2 = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin) VALUES (@p0, @p1, @p2) RETURNING no_article", critmod, t2, Magasin);
            return critmod;
        }

        /// <summary>
        /// A transfer of 2 S and 1 M (sender's articles: purchase price 20, sale price 50) to a store
        /// that has no article of the model, closed and saved as the wizard's "Clôture" does. The
        /// cumulative transfer invoice bills it at the sender's prices written on its line (ligtra.pad,
        /// pvd); the transfer header and the receiver's articles that closing creates carry this base's
        /// number in their 14 low bits, as every new row does.
        /// </summary>
        [Fact]
        public void AClosedTransferIsBilledAtTheSendersPricesAndNumberedByThisBase()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long emetteur = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "E" + cle);
            long recepteur = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "R" + cle);
            long a1, a2;
            long critmod = Modele(cle, emetteur, out a1, out a2);
            BaseEssai.Sql("UPDATE article SET stock = 5, pa = 20, pva = 50 WHERE no_critmod = @p0", critmod);
            long ent;
            using (ContexteFrontEnd ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                MetierMvt m = MetierMvt.CreateMvt(ctx, MetierMvt.TypeRealMvt.TRANSFERT);
                m.SetMvtEntNoMagasin(emetteur);
                m.SetMagasinReception(recepteur);
                m.LoadCritMod(ctx, critmod.ToString());
                MetierMvt.MvtTransfert t = Assert.Single(m.GetTransferts(recepteur.ToString()));
                t.SetQuantite(ctx, 1, 2);
                t.SetQuantite(ctx, 2, 1);
                m.Cloture();
                m.Sauvegarde(ctx, true);
                ent = Num("SELECT no_mvtent FROM mvtmagasin WHERE no_mvtmagasin = @p0", Convert.ToInt64(m.GetMvtEntNoMvtEnt()));
            }
            foreach (bool vente in new[] { false, true })
            {
                VReport.VReportTable t = Assert.Single(new FactureTransfertCumulee(null, new FactureTransfertCumuleeOptions { NoMagasinReceveur = recepteur.ToString(), PrixVente = vente }, null)
                    .Build(CultureInfo.InvariantCulture).Tables);
                Assert.Equal(vente ? new[] { "3", "50.00", "150.00" } : new[] { "3", "20.00", "60.00" }, Assert.Single(t.Lignes).Skip(2));
            }
            Assert.Equal(logger.ULog.AppLog.NUR, ent & 16383);
            Assert.Equal(2L, Num("SELECT count(*) FROM article WHERE no_magasin = @p0 AND no_article & 16383 = @p1", recepteur, logger.ULog.AppLog.NUR));
        }

        /// <summary>
        /// A transfer created through MetierMvt from one store to another, with quantities on two
        /// sizes of a model (the size grid shows them at their order), lands in mvtmagasin with its
        /// line (mvtlig) and one detail per article (mvtdet); read back, it is not yet updated
        /// (IsMaj false) and carries the same line.
        /// </summary>
        [Fact]
        public void ATransferCreatedThroughMetierMvtLandsWithItsLines()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long emetteur = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "E" + cle);
            long recepteur = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "R" + cle);
            long a1, a2;
            long critmod = Modele(cle, emetteur, out a1, out a2);

            string no;
            using (ContexteFrontEnd ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                MetierMvt m = MetierMvt.CreateMvt(ctx, MetierMvt.TypeRealMvt.TRANSFERT);
                m.SetMvtEntNoMagasin(emetteur);
                m.SetMagasinReception(recepteur);
                m.SetMvtEntLibelle(cle);
                m.LoadCritMod(ctx, critmod.ToString());
                List<MetierMvt.MvtTaille> tailles = m.GetTailles();
                Assert.Equal("S" + cle, tailles[0].libTaille);
                Assert.Equal("M" + cle, tailles[1].libTaille);
                Assert.Equal("", tailles[2].libTaille);
                List<MetierMvt.MvtTransfert> lignes = m.GetTransferts(recepteur.ToString());
                Assert.Single(lignes);
                Assert.Equal(3, lignes[0].SetQuantite(ctx, 1, 3));
                Assert.Equal(2, lignes[0].SetQuantite(ctx, 2, 2));
                Assert.Equal(5, lignes[0].SetQuantite(ctx, 2, 3, false));
                m.Sauvegarde(ctx, true);
                no = m.GetMvtEntNoMvtEnt();
                Assert.NotEqual("", no);

                MetierMvt lu = MetierMvt.LoadFromMetierMvtMagasin(ctx, no);
                Assert.False(lu.IsMaj());
                Assert.Equal(emetteur, lu.GetMvtEntNoMagasin());
                Assert.Single(lu.GetTransferts(recepteur.ToString()));
            }

            long n = Convert.ToInt64(no);
            Assert.Equal((long)MetierMvt.TypeRealMvt.TRANSFERT, Num("SELECT typeent FROM mvtmagasin WHERE no_mvtmagasin = @p0", n));
            Assert.Equal(recepteur, Num("SELECT no_magasinlien FROM mvtmagasin WHERE no_mvtmagasin = @p0 AND libelle = @p1", n, cle));
            Assert.Equal(critmod, Num("SELECT no_critmod FROM mvtlig WHERE no_mvtmagasin = @p0", n));
            Assert.Equal(3L, Num("SELECT d.qt_mvt FROM mvtdet AS d JOIN mvtlig AS l USING (no_mvtlig) WHERE l.no_mvtmagasin = @p0 AND d.no_article = @p1", n, a1));
            Assert.Equal(5L, Num("SELECT d.qt_mvt FROM mvtdet AS d JOIN mvtlig AS l USING (no_mvtlig) WHERE l.no_mvtmagasin = @p0 AND d.no_article = @p1", n, a2));
        }

        /// <summary>
        /// A size the sending store has no article for takes no quantity, and a sub-type movement
        /// (internal order) gets the genre of its sub-type.
        /// </summary>
        [Fact]
        public void ASizeWithoutArticleInTheSendingStoreTakesNoQuantity()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long emetteur = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "E" + cle);
            long autre = Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "A" + cle);
            long a1, a2;
            long critmod = Modele(cle, autre, out a1, out a2);
            using (ContexteFrontEnd ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                MetierMvt m = MetierMvt.CreateMvt(ctx, MetierMvt.TypeUniversalMvt.CommandeInterne, new string[0]);
                m.SetMvtEntNoMagasin(emetteur);
                m.LoadCritMod(ctx, critmod.ToString());
                Assert.Equal(0, m.GetTransferts(autre.ToString())[0].SetQuantite(ctx, 1, 4));
                m.Sauvegarde(ctx, true);
                long n = Convert.ToInt64(m.GetMvtEntNoMvtEnt());
                Assert.Equal((long)MetierMvt.TypeRealMvt.C_TRANSF, Num("SELECT typeent FROM mvtmagasin WHERE no_mvtmagasin = @p0", n));
                Assert.Equal(0L, Num("SELECT count(*) FROM mvtdet AS d JOIN mvtlig AS l USING (no_mvtlig) WHERE l.no_mvtmagasin = @p0", n));
            }
        }

        /// <summary>
        /// Half the sender's stock (5 and 2 pieces, rounded down) goes to the receiving store; the
        /// sender's "stock after" row shows what is left; the cession price follows the chosen policy
        /// (purchase price of the sender's article); the policy and the closing are written.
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
            long a1 = Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock, pa, pva) VALUES (@p0, @p1, @p2, 5, 12.5, 40) RETURNING no_article", critmod, t1, emetteur);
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

                // Cession price from the purchase price of the sender's article; the sender's sale price beside it.
                List<MetierMvt.MvtPrixTra> prix = m.GetPrixTras(emetteur);
                Assert.Equal(2, prix.Count);
                MetierMvt.MvtPrixTra p1 = prix.Find(p => p.NoArticle == a1);
                Assert.Equal(12.5m, p1.PAMagR);
                Assert.Equal(40m, p1.PVMagE);
                Assert.True(p1.IsSaisieQte);
                // A supplier receipt has no cession price to choose.
                Assert.Empty(MetierMvt.CreateMvt(ctx, MetierMvt.TypeRealMvt.Reception).GetPolitiquePrixCession(ctx));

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
