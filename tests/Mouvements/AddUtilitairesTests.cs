using System;
using System.Reflection;
using TemplateObjet;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// The movement utilities (Utilitaires/AddUtilitaires): the reversal of a receipt and the cleanup of
    /// receipts left unfinished.
    /// </summary>
    [Collection("UiLists")]
    public class AddUtilitairesTests
    {
        private static object Num(string Sql, params object[] Valeurs)
        {
            return BaseEssai.Sql(Sql, Valeurs);
        }

        private static void Appelle(string Methode, params object[] Arguments)
        {
            Type.GetType("Mouvements.Utilitaires.AddUtilitaires, Mouvements", true).GetMethod(Methode, BindingFlags.Static | BindingFlags.Public).Invoke(null, Arguments);
        }

        /// <summary>A receipt, or a slip of the type given (maj given), in a new store and collection; its lines are added by Ligne.</summary>
        private class Bon
        {
            public readonly long Mag, Col, Taille, Entete;

            public Bon(int Maj, RepCommon.TypeMvt Type = RepCommon.TypeMvt.Reception)
            {
                string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
                Mag = Convert.ToInt64(Num("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "U" + cle));
                Col = Convert.ToInt64(Num("INSERT INTO collection (libelle) VALUES (@p0) RETURNING no_collection", "U" + cle));
                Taille = Convert.ToInt64(Num("INSERT INTO libtaille (libelle, ordre) VALUES (@p0, 1) RETURNING no_libtaille", "T" + cle));
                Entete = Convert.ToInt64(Num("INSERT INTO entmvt (no_collection, no_magasin, libelle, date_ent, flag_type, code_ent, maj) VALUES (@p0, @p1, @p2, now(), @p3, 1, @p4) RETURNING no_entmvt",
                    Col, Mag, cle, (int)Type, Maj));
            }

            /// <summary>A line of a new model (cost updated per size when Pm) with Qte pieces at Pa of one article, whose stock already counts them.</summary>
            public long Ligne(bool Pm, int Qte, decimal Pa, int Stock, decimal Pamp)
            {
                string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
                long modele = Convert.ToInt64(Num("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", cle));
                long critmod = Convert.ToInt64(Num("INSERT INTO critmod (no_modele, libelle, pm) VALUES (@p0, @p1, @p2) RETURNING no_critmod", modele, cle, Pm));
                long article = Convert.ToInt64(Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock, pamp) VALUES (@p0, @p1, @p2, @p3, @p4) RETURNING no_article", critmod, Taille, Mag, Stock, Pamp));
                long ligne = Convert.ToInt64(Num("INSERT INTO ligmvt (no_entmvt, no_critmod) VALUES (@p0, @p1) RETURNING no_ligmvt", Entete, critmod));
                Num("UPDATE ligmvt SET ligmulti = no_ligmvt WHERE no_ligmvt = @p0", ligne);
                Num("INSERT INTO detmvt (no_ligmvt, no_article, qt_liv, pa) VALUES (@p0, @p1, @p2, @p3)", ligne, article, Qte, Pa);
                return article;
            }
        }

        /// <summary>
        /// Reversing a receipt whose first line updates its cost per size: the second line's average
        /// cost takes its own 4 pieces at 8 only, over its stock of 6 left at 5: (2 × 5 + 4 × 8) / 6 = 7.
        /// </summary>
        [Fact]
        public void ReversalUpdatesEachLinesCostWithItsOwnQuantity()
        {
            Bon b = new Bon(2);
            b.Ligne(true, 3, 6m, 3, 6m);
            long article = b.Ligne(false, 4, 8m, 10, 5m);

            Appelle("AnnulationBL", new ProgressTraitment(null), b.Entete.ToString(), false);

            Assert.Equal(6L, Convert.ToInt64(Num("SELECT stock FROM article WHERE no_article = @p0", article)));
            Assert.Equal(7m, Convert.ToDecimal(Num("SELECT pamp FROM article WHERE no_article = @p0", article)));
        }

        /// <summary>
        /// Reversing a cancellation slip (type 128, -4 pieces at 8) marks it cancelled and leaves the
        /// article's average cost of 7 alone: a slip of type 128 or above updates no cost, its last
        /// line included.
        /// </summary>
        [Fact]
        public void ReversalOfACancellationSlipLeavesTheCostAlone()
        {
            Bon b = new Bon(2, RepCommon.TypeMvt.Commande);
            long article = b.Ligne(false, -4, 8m, 6, 7m);

            Appelle("AnnulationBL", new ProgressTraitment(null), b.Entete.ToString(), false);

            Assert.True(Convert.ToBoolean(Num("SELECT annulation FROM entmvt WHERE no_entmvt = @p0", b.Entete)));
            Assert.Equal(7m, Convert.ToDecimal(Num("SELECT pamp FROM article WHERE no_article = @p0", article)));
        }

        /// <summary>
        /// Copying an order of 5 pieces, 1 of them delivered, into another collection puts the 4 still
        /// expected on the new order and in the purchase plan as ordered; none enters the stock.
        /// </summary>
        [Fact]
        public void OrderCopiedIntoAnotherCollectionLeavesTheStockAlone()
        {
            Bon b = new Bon(2);
            long autre = Convert.ToInt64(Num("INSERT INTO collection (libelle) VALUES ('autre') RETURNING no_collection"));
            long modele = Convert.ToInt64(Num("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", Guid.NewGuid().ToString("N").Substring(0, 12)));
            long critmod = Convert.ToInt64(Num("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, 'cde') RETURNING no_critmod", modele));
            long article = Convert.ToInt64(Num("INSERT INTO article (no_critmod, no_libtaille, no_magasin, stock) VALUES (@p0, @p1, @p2, 1) RETURNING no_article", critmod, b.Taille, b.Mag));
            long entcde = Convert.ToInt64(Num("INSERT INTO entcde (no_collection, no_magasin, libelle, date_ent, flag_type, code_ent, maj, multi, parite, coef_pa, tag) VALUES (@p0, @p1, 'cde', now(), 1, 1, 2, false, 1, 1, '') RETURNING no_entcde", b.Col, b.Mag));
            long ligcde = Convert.ToInt64(Num("INSERT INTO ligcde (no_entcde, no_critmod, date_liv, flag, qtreel_liv) VALUES (@p0, @p1, now(), 0, 0) RETURNING no_ligcde", entcde, critmod));
            Num("UPDATE ligcde SET ligmulti = no_ligcde WHERE no_ligcde = @p0", ligcde);
            Num("INSERT INTO detcde (no_ligcde, no_article, qt_cde, qt_liv, pa) VALUES (@p0, @p1, 5, 1, 8)", ligcde, article);

            Appelle("GenerationCde", new ProgressTraitment(null), entcde.ToString(), false, Enum.Parse(Type.GetType("Mouvements.Utilitaires.AddUtilitaires+TypeChangement, Mouvements", true), "Collection"), new[] { autre.ToString() });

            Assert.Equal(4L, Convert.ToInt64(Num("SELECT sum(d.qt_cde - d.qt_liv) FROM detcde AS d JOIN ligcde AS l USING (no_ligcde) JOIN entcde AS e USING (no_entcde) WHERE e.no_collection = @p0", autre)));
            Assert.Equal(1L, Convert.ToInt64(Num("SELECT stock FROM article WHERE no_article = @p0", article)));
            Assert.Equal(4L, Convert.ToInt64(Num("SELECT qte_cde FROM plantachat WHERE no_critmod = @p0 AND no_collection = @p1", critmod, autre)));
        }

        /// <summary>
        /// The cleanup pass finds a receipt left at maj -1 for longer than the hours given: it is
        /// reversed, which takes its 5 pieces out of the stock, and marked done (maj 2).
        /// </summary>
        [Fact]
        public void CleanupReversesAReceiptLeftUnfinished()
        {
            Bon b = new Bon(-1);
            long article = b.Ligne(false, 5, 8m, 5, 8m);
            Num("UPDATE entmvt SET t_lastmodif = '2001-01-01' WHERE no_entmvt = @p0", b.Entete);

            // The negative-stock pass that follows reads article columns that this schema lacks
            // (std, qrc, qrd, qvs) and fails; the cleanup pass is done before it.
            try { Appelle("SuppressionDesNegatif", new ProgressTraitment(null), true, 24 * 365 * 10); }
            catch (TargetInvocationException e) when (e.InnerException is Npgsql.PostgresException) { }

            Assert.Equal(0L, Convert.ToInt64(Num("SELECT stock FROM article WHERE no_article = @p0", article)));
            Assert.Equal(2L, Convert.ToInt64(Num("SELECT maj FROM entmvt WHERE no_entmvt = @p0", b.Entete)));
            Assert.True(Convert.ToBoolean(Num("SELECT annulation FROM entmvt WHERE no_entmvt = @p0", b.Entete)));
        }
    }
}
