/*
 * Integration tests that seed rows straight into the test database through BaseEssai.Sql, then
 * drive business classes (profile revaluation, restocking priority, model loading, currency
 * parity) and check both their in-memory results and the rows they leave. Id runs an insert ending
 * in RETURNING and turns the single value it yields into a long, so each seeded row's key can feed
 * the next insert. Magasin and Vente build on Id to create stores and one-line sales. Random or
 * GUID-derived codes keep each run's rows apart from rows left by earlier runs, since none of
 * these tests deletes what it inserts.
 */
using System;
using System.Collections.Generic;
using LienSGBDM;
using norteRo.Metier.Mouvement.Entrer;
using norteRo.StockMini;
using RepGestionSQL;
using TemplateObjet;
using Xunit;

namespace Tests.Metier
{
    public class MouvementMetierTests
    {
        /// <summary>
        /// Expects the statement to yield one scalar, such as the key from a RETURNING clause;
        /// Convert.ToInt64 turns that boxed value into a long whatever integer type the driver
        /// hands back.
        /// </summary>
        private static long Id(string Sql, params object[] Valeurs)
        {
            return Convert.ToInt64(BaseEssai.Sql(Sql, Valeurs));
        }

        private static long Magasin(int Code)
        {
            // The store name is derived from its code, and the restocking test later finds each
            // store in its results by this code written as a string.
            return Id("INSERT INTO magasin (code_magasin, nom) VALUES (@p0, @p1) RETURNING no_magasin", Code, "mag " + Code);
        }

        /// <summary>
        /// Builds the header, line and detail chain a sale needs: a header dated today in the given
        /// store, one line, and one detail of Qte units of the article group at unit price 10.
        /// </summary>
        private static void Vente(long Magasin, long Critmod, int Qte)
        {
            long e = Id("INSERT INTO entvte (no_magasin, date_vte, caisse) VALUES (@p0, @p1, 1) RETURNING no_entvte", Magasin, DateTime.Today);
            long l = Id("INSERT INTO ligvte (no_entvte) VALUES (@p0) RETURNING no_ligvte", e);
            // pvt is passed as 10 × Qte so the total agrees with the unit price; for example, Qte
            // 3 gives 30.
            BaseEssai.Sql("INSERT INTO detvte (no_ligvte, no_critmod, qt_vte, pv, pvt) VALUES (@p0, @p1, @p2, 10, @p3)", l, Critmod, Qte, 10m * Qte);
        }

        /// <summary>
        /// The revaluation of a profile: prices entered for an article and the receipt line linked
        /// to it are saved, then applied to that line's details (purchase price and, with sale
        /// prices on, the TTC sale price; a zero catalogue price is not applied), and the entries
        /// are cleared.
        /// </summary>
        [Fact]
        public void RevaluationSavesEntriesAndAppliesThemToTheLinkedReceipt()
        {
            // A random profile number keeps this run's entries apart from other runs, which the
            // final count in valorisationlien relies on.
            long profil = new Random().Next(100000000, 999999999);
            long critmod = Id("INSERT INTO critmod (libelle) VALUES ('valo') RETURNING no_critmod");
            long article = Id("INSERT INTO article (no_critmod) VALUES (@p0) RETURNING no_article", critmod);
            long entmvt = Id("INSERT INTO entmvt (libelle) VALUES ('valo') RETURNING no_entmvt");
            long ligmvt = Id("INSERT INTO ligmvt (no_entmvt, no_critmod) VALUES (@p0, @p1) RETURNING no_ligmvt", entmvt, critmod);
            // pa_hc starts at 6 so the later check can show that the zero PCF entry left it alone,
            // while pa 5 and pv 12 must be replaced.
            long detmvt = Id("INSERT INTO detmvt (no_ligmvt, no_article, qt_liv, pa, pa_hc, pv) VALUES (@p0, @p1, 3, 5, 6, 12) RETURNING no_detmvt", ligmvt, article);

            // Entries added here are held in memory, which is why IsASauvegarde turns true before
            // anything is saved.
            ValorisationKilometre vk = new ValorisationKilometre(profil);
            vk.AddVks(critmod, null, ValorisationKilometre.TypeP.Pa, 7.5m);
            vk.AddVks(critmod, null, ValorisationKilometre.TypeP.PCF, 0m);
            vk.AddVks(critmod, null, ValorisationKilometre.TypeP.PVTTC, 20m);
            // Links the receipt line to the same article group key (critmod, null) as the prices,
            // so the application step can reach the line's details.
            vk.AddLigneVks(critmod, null, ligmvt);
            Assert.True(vk.IsASauvegarde);
            using (ContexteFrontEnd ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                vk.Sauvegarde(ctx);
                Assert.False(vk.IsASauvegarde);
                // After saving, the count is 1 for the profile even though three prices and one
                // linked line were entered.
                Assert.Equal(1L, vk.CptValorisation(ctx));
                // IsMouvement answers from what LoadMouvement has read, so it stays false for this
                // header until that call is made.
                Assert.False(vk.IsMouvement(entmvt));
                vk.LoadMouvement(ctx);
                Assert.True(vk.IsMouvement(entmvt));

                // The log holds one entry here, and CptValorisation then returns 0, so applying
                // the prices also clears the profile's saved entries.
                TemplateObjet.API.ULogInfo bilan = vk.ApplicationDePrix(ctx, true);
                Assert.Equal(1, bilan.NbInfos);
                Assert.Equal(0L, vk.CptValorisation(ctx));
            }
            // pa takes the entered 7.5 and pv the entered 20, while pa_hc keeps its starting 6.
            Assert.Equal(7.5m, BaseEssai.Sql("SELECT pa FROM detmvt WHERE no_detmvt = @p0", detmvt));
            Assert.Equal(6m, BaseEssai.Sql("SELECT pa_hc FROM detmvt WHERE no_detmvt = @p0", detmvt));
            Assert.Equal(20m, BaseEssai.Sql("SELECT pv FROM detmvt WHERE no_detmvt = @p0", detmvt));
            // Checked directly in valorisationlien to confirm that the clearing reached the table
            // and not just the object's count.
            Assert.Equal(0L, BaseEssai.Sql("SELECT count(*) FROM valorisationlien WHERE no_profil = @p0", profil));
        }

        /// <summary>
        /// The restocking code of an article lists the stores that sell it, best sell-through
        /// (sales / (sales + stock)) first; a store with stock and no sale is left out.
        /// </summary>
        [Fact]
        public void RestockingCodeOrdersStoresBySellThrough()
        {
            // The three stores get codes code, code + 1 and code + 2; these codes are also the
            // parts of the result string and the keys of InfosCritmod.
            int code = new Random().Next(200000, 900000);
            long a = Magasin(code), b = Magasin(code + 1), c = Magasin(code + 2);
            long critmod = Id("INSERT INTO critmod (libelle) VALUES ('reappro') RETURNING no_critmod");
            // Adds one article row per store for the same group: stock 8 in a, 1 in b and 5 in c.
            BaseEssai.Sql("INSERT INTO article (no_critmod, no_magasin, stock) VALUES (@p0, @p1, 8), (@p0, @p2, 1), (@p0, @p3, 5)", critmod, a, b, c);
            // Sales are 2 in a, 3 in b and none in c. Sell-through is 2 / (2 + 8) = 0.2 for a, 3 /
            // (3 + 1) = 0.75 for b, and 0 for c.
            Vente(a, critmod, 2);
            Vente(b, critmod, 3);

            CalculPrioReapro calcul = new CalculPrioReapro();
            // The group list holds the single critmod as a string, and the returned dictionary is
            // keyed by that same string.
            Dictionary<string, string> codes = calcul.Calcul(SqlConnectionsPool.Default, new ProgressTraitment(), new List<string> { critmod.ToString() }, null, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(-1));
            // b (0.75) comes before a (0.2), and their codes are joined by a dot; c has no sale
            // and does not appear.
            Assert.Equal((code + 1) + "." + code, codes[critmod.ToString()]);
            // InfosCritmod keeps the per-store figures, keyed first by group and then by store
            // code, both as strings.
            InfoPerfMag perf = calcul.InfosCritmod[critmod.ToString()][code.ToString()];
            Assert.Equal(8, perf.Stock);
            Assert.Equal(2, perf.Ventes);
            Assert.Equal(0.2m, perf.IndVte);
            // Store c still has an entry, with an index of 0, although it is absent from the code
            // string.
            Assert.Equal(0m, calcul.InfosCritmod[critmod.ToString()][(code + 2).ToString()].IndVte);
        }
            /// <summary>
        /// A model is read with its articles (their level and season labels) and the sizes of its
        /// grid in order; the current article is the one it was loaded from; a label change lands.
        /// </summary>
        [Fact]
        public void ModelLoadsItsArticlesAndSizesAndSavesAChange()
        {
            // Eight hex characters of a GUID make the grid label and the model code unique for
            // each run.
            string s = Guid.NewGuid().ToString("N").Substring(0, 8);
            long grille = Id("INSERT INTO grille_taille (libelle) VALUES (@p0) RETURNING no_grille_taille", s);
            // Sizes are inserted out of order (L with ordre 2 before S with ordre 1), so the later
            // check proves that the grid is read by ordre.
            BaseEssai.Sql("INSERT INTO libtaille (libelle, ordre, no_grille_taille) VALUES ('L', 2, @p0), ('S', 1, @p0)", grille);
            // unite 2 must read back as SystemeMetrique.Metre, and tailleenvente 50 must read back
            // as 50.
            long modele = Id("INSERT INTO modele (code_modele, libelle, unite, tailleenvente, no_grille_taille) VALUES (@p0, 'robe', 2, 50, @p1) RETURNING no_modele", "M" + s, grille);
            long niveau = Id("INSERT INTO niveau1 (libelle) VALUES ('ete') RETURNING no_niveau1");
            long saison = Id("INSERT INTO saison (libelle) VALUES ('printemps') RETURNING no_saison");
            // The rouge variant carries a level, a season and pm; its key is not kept because the
            // test finds it by its label.
            Id("INSERT INTO critmod (no_modele, libelle, no_niveau1, no_saison, pm) VALUES (@p0, 'rouge', @p1, @p2, true) RETURNING no_critmod", modele, niveau, saison);
            // bleu has no level or season, and it is the variant the model is loaded from.
            long bleu = Id("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, 'bleu') RETURNING no_critmod", modele);

            using (ContexteFrontEnd ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                // Loading from one variant yields the whole model, other variants included, while
                // GetCritMod returns the variant that was passed in.
                norteRo.Metier.Mouvement.MetierModele m = norteRo.Metier.Mouvement.MetierModele.LoadFromCritMod(ctx, bleu);
                Assert.Equal(modele, m.GetModeleNoModele());
                Assert.Equal(RepCommon.SystemeMetrique.Metre, m.GetModeleUnite());
                Assert.Equal(50, m.GetModeleTailleEnVente());
                Assert.Equal(bleu, m.GetCritMod().No_CritMod);
                norteRo.Metier.Mouvement.MetierModele.CritMod rouge = m.GetCritMods().Find(c => c.Libelle == "rouge");
                Assert.Equal("ete", rouge.Niveau1);
                Assert.Equal("printemps", rouge.Saison);
                Assert.True(rouge.Pm);
                // S comes before L, following ordre rather than insertion order.
                Assert.Equal(new[] { "S", "L" }, m.GetTaillesEncours().ConvertAll(t => t.LibTaille).ToArray());

                // The padding is expected to be trimmed on save, since the stored label is read
                // back as "robe longue".
                m.SetModeleLibelle(" robe longue ");
                m.Sauvegarde(ctx);
            }
            // Read through a separate query after the context is closed.
            Assert.Equal("robe longue", BaseEssai.Sql("SELECT libelle FROM modele WHERE no_modele = @p0", modele));
        }
            /// <summary>
        /// A currency is read with the parity in force at the date (flag 1: one reference unit is
        /// worth "parite" units; flag 0: the reverse); the pair converts amounts both ways.
        /// </summary>
        [Fact]
        public void CurrencyParityInForceAtTheDateConvertsAmounts()
        {
            // Six GUID characters make the currency symbols unique for each run.
            string s = Guid.NewGuid().ToString("N").Substring(0, 6);
            // euro gets no parity rows; only autre has any.
            long euro = Id("INSERT INTO monnaies (nom, symbole) VALUES ('euro', @p0) RETURNING no_monnaies", "E" + s);
            long autre = Id("INSERT INTO monnaies (nom, symbole) VALUES ('autre', @p0) RETURNING no_monnaies", "A" + s);
            // Two parity periods for autre: 4 with flag 0 up to the change day, then 2 with flag 1
            // and no end date.
            BaseEssai.Sql("INSERT INTO parites (no_monnaies, parite, flag, date_debut, date_fin) VALUES (@p0, 4, 0, '2020-01-01', '2025-01-01'), (@p0, 2, 1, '2025-01-01', NULL)", autre);
            using (ContexteFrontEnd ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                // Both currencies are loaded at a date inside the open-ended period, so autre's
                // parity is 2.
                norteRo.Metier.BaseSetup.MetierMonnaiesParites e = norteRo.Metier.BaseSetup.MetierMonnaiesParites.LoadFromParite(ctx, euro, new DateTime(2026, 1, 1));
                norteRo.Metier.BaseSetup.MetierMonnaiesParites a = norteRo.Metier.BaseSetup.MetierMonnaiesParites.LoadFromParite(ctx, autre, new DateTime(2026, 1, 1));
                Assert.Equal("A" + s, a.GetPariteSymbole());
                Assert.Equal(2m, a.GetPariteParite());
                // With flag 1 and parity 2, the conversions give 10.5 × 2 = 21 one way and 21 / 2
                // = 10.5 back.
                norteRo.Metier.BaseSetup.MetierMonnaiesParites.Parite p = new norteRo.Metier.BaseSetup.MetierMonnaiesParites.Parite(e, a, 2);
                Assert.Equal(21m, p.Monnaie1ToMonnaie2(10.5m, 2));
                Assert.Equal(10.5m, p.Monnaie2ToMonnaie1(21m, 2));

                // At a date in the first period, autre has parity 4 with flag 0, so the conversion
                // divides: 10 / 4 = 2.5.
                norteRo.Metier.BaseSetup.MetierMonnaiesParites ancienne = norteRo.Metier.BaseSetup.MetierMonnaiesParites.LoadFromParite(ctx, autre, new DateTime(2022, 6, 1));
                Assert.Equal(2.5m, new norteRo.Metier.BaseSetup.MetierMonnaiesParites.Parite(e, ancienne, 2).Monnaie1ToMonnaie2(10m, 2));
                // An unknown currency number yields null rather than an object.
                Assert.Null(norteRo.Metier.BaseSetup.MetierMonnaiesParites.LoadFromParite(ctx, -1, DateTime.Today));
            }
        }
    }
}
