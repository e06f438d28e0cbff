/*
 * Runs two quaveZa cron tasks against the test database as the daemon would. Each task is created
 * from its operation name, given its Config, and run with CronTache.Run inside a
 * ContexteReplicateur whose rights decide what it may do. Sales days are seeded as entvte rows of
 * a freshly inserted shop, and the report string returned by Run is searched for that shop's
 * lines. For the control task, the mail sent through the daemon's SMTP setting is caught by a
 * local test server. Cleanup in finally deletes child tables before their parents.
 */
using System;
using System.Linq;
using IOLicence;
using norroZo.Utilitaire;
using quaveZa;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using Tests.Cron;
using Xunit;

namespace Tests.Tasks
{
    /// <summary>006's sales-day tasks, created from their plug-in entry as RepDaemon does and run with CronTache.Run.</summary>
    public class Tasks006Tests
    {
        /// <summary>
        /// Inserts a shop named after the run key and returns its generated no_magasin as a string,
        /// which every later query casts back to bigint.
        /// </summary>
        private static string Magasin(string cle, int code)
        {
            return Convert.ToString(BaseEssai.Sql("INSERT INTO magasin (code_magasin, nom, ville, t_nomsociete) VALUES (@p0, @p1, 'Lyon', 'Soc') RETURNING no_magasin", code, "mag " + cle));
        }

        /// <summary>
        /// Builds the run context on the default SQL pool with the given daemon; when no rights are
        /// passed the context holds an empty Rights, which MajVentesNeedsItsRight relies on.
        /// </summary>
        private static ContexteReplicateur Contexte(DaemonEssai daemon, params CSTRights[] droits)
        {
            return new ContexteReplicateur(new ProgressTraitment(), SqlConnectionsPool.Default) { Daemon = daemon, Rights = new Rights(droits) };
        }

        [Fact]
        public void ControleVentesReportsUnclosedDaysWithAControl()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 10);
            // The four-digit shop code appears in the report lines, so the expected strings are
            // built from it.
            int code = new Random().Next(1000, 9999);
            string mag = Magasin(cle, code);
            try
            {
                // This is the only seeded row that is both unclosed (findejournee false) and
                // carries a non-empty controle, so it is the one day expected in the report.
                BaseEssai.Sql("INSERT INTO entvte (no_magasin, date_vte, caisse, findejournee, controle) VALUES (@p0::bigint, '2026-03-04', 7, false, 'écart de caisse')", mag);
                // A closed day with a control and an open day without one are not reported.
                BaseEssai.Sql("INSERT INTO entvte (no_magasin, date_vte, caisse, findejournee, controle) VALUES (@p0::bigint, '2026-03-05', 8, true, 'écart'), (@p0::bigint, '2026-03-06', 9, false, '')", mag);
                CronTache t = CronTache.CreateFromOperation("quaveZa|quaveZa.TacheCronControleVentes");
                t.Libelle = "controle " + cle;
                t.SendReportTo = "ops-" + cle + "@example.test";
                t.Flags = CronTabOptions.SendOnlyWhenError;
                t.Config = "";
                using (ServeurEssai smtp = ServeurEssai.Smtp())
                {
                    DaemonEssai daemon = new DaemonEssai();
                    // The daemon's SMTP URL points at the local server's port, so the task's mail
                    // is captured there.
                    daemon.Config.Smtp = NetworkLayer.Utilitaires.VNWURL.FromString("smtp://127.0.0.1:" + smtp.Port);
                    string res;
                    using (ContexteReplicateur ctx = Contexte(daemon))
                        res = t.Run(ctx, "essai");
                    // {0:d} uses the current culture's short date pattern, so the expected line
                    // follows the test machine's culture, then gives the shop code, shop name and
                    // till.
                    string jour = string.Format("{0:d} magasin {1} - mag {2} caisse 7", new DateTime(2026, 3, 4), code, cle);
                    Assert.Contains(jour, res);
                    // Only lines that name this run's shop are joined, so days of other shops in
                    // the shared database cannot affect these checks.
                    Assert.DoesNotContain("caisse 8", res.Split('\n').Where(l => l.Contains("mag " + cle)).Aggregate("", (a, b) => a + b));
                    Assert.DoesNotContain("caisse 9", res.Split('\n').Where(l => l.Contains("mag " + cle)).Aggregate("", (a, b) => a + b));
                    // A day to check makes the run an error, so it is reported though only errors are.
                    string[] mail = smtp.Mails(1).Single();
                    Assert.Contains("Subject: Tâche «controle " + cle + "» finie !", mail);
                    // The predicate form of Assert.Contains needs a single mail line that carries
                    // both the error heading and the day.
                    Assert.Contains(mail, l => l.Contains("La tâche a renvoyé les erreurs suivantes") && l.Contains(jour));
                }
            }
            finally
            {
                BaseEssai.Sql("DELETE FROM entvte WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM magasin WHERE no_magasin = @p0::bigint", mag);
            }
        }

        [Fact]
        public void MajVentesRepostsDaysWhoseDetailsChanged()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 10);
            int code = new Random().Next(1000, 9999);
            string mag = Magasin(cle, code);
            try
            {
                string ent = Convert.ToString(BaseEssai.Sql("INSERT INTO entvte (no_magasin, date_vte, caisse, n_detail, n_maj) VALUES (@p0::bigint, '2026-02-10', 2, 0, 0) RETURNING no_entvte", mag));
                string lig = Convert.ToString(BaseEssai.Sql("INSERT INTO ligvte (no_entvte, n_debit) VALUES (@p0::bigint, 16384) RETURNING no_ligvte", ent));
                // Three detail rows are added under one sale line, one of them with quarantaine
                // set to 1; after the run both counters read 2.
                BaseEssai.Sql("INSERT INTO detvte (no_ligvte, qt_vte, pv, pvt, quarantaine, maj) VALUES (@p0::bigint, 1, 10, 10, 0, 0), (@p0::bigint, 2, 5, 10, 0, 0), (@p0::bigint, 1, 3, 3, 1, 0)", lig);
                // The day's details were counted before two were added: it lags.
                BaseEssai.Sql("UPDATE entvte SET n_detail = 2, n_maj = 1 WHERE no_entvte = @p0::bigint", ent);
                // The settings limit the run to this shop and take all of its tills.
                CronArgsMajVente args = new CronArgsMajVente();
                args.ParameCaisse.ListMagasin.Add(mag);
                args.ParameCaisse.AllCaisse = true;
                CronTache t = CronTache.CreateFromOperation("quaveZa|quaveZa.TacheCronMajVentes");
                t.Libelle = "maj " + cle;
                t.Config = args.ToXml();
                string res;
                // Drt_UpdDataVente is granted here; without it the same task fails, as the last
                // test shows.
                using (ContexteReplicateur ctx = Contexte(new DaemonEssai(), CSTRights.Drt_UpdDataVente))
                    res = t.Run(ctx, "essai");
                Assert.Contains(string.Format("{0:d} magasin {1} - mag {2} caisse 2 (Journée à jour)", new DateTime(2026, 2, 10), code, cle), res);
                // The SQL concatenation yields a string such as 2/2, so both counters are compared
                // in one assert.
                Assert.Equal("2/2", BaseEssai.Sql("SELECT n_detail || '/' || n_maj FROM entvte WHERE no_entvte = @p0::bigint", ent));
            }
            finally
            {
                // Deletes run from detail to line to day to shop, each subquery reaching the
                // children through the shop, so no row is left pointing at a deleted parent.
                BaseEssai.Sql("DELETE FROM detvte WHERE no_ligvte IN (SELECT no_ligvte FROM ligvte JOIN entvte USING (no_entvte) WHERE no_magasin = @p0::bigint)", mag);
                BaseEssai.Sql("DELETE FROM ligvte WHERE no_entvte IN (SELECT no_entvte FROM entvte WHERE no_magasin = @p0::bigint)", mag);
                BaseEssai.Sql("DELETE FROM entvte WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM magasin WHERE no_magasin = @p0::bigint", mag);
            }
        }

        [Fact]
        public void MajVentesNeedsItsRight()
        {
            // No rights are granted and Config is empty; the text that Run returns must contain
            // the number asserted below.
            CronTache t = CronTache.CreateFromOperation("quaveZa|quaveZa.TacheCronMajVentes");
            t.Config = "";
            using (ContexteReplicateur ctx = Contexte(new DaemonEssai()))
                Assert.Contains("33554581", t.Run(ctx, "essai"));
        }
    }
}
