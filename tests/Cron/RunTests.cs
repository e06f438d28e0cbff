using System;
using System.Data;
using System.Linq;
using NetworkLayer.Utilitaires;
using norroZo.Utilitaire;
using RepCommon;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using Xunit;

namespace Tests.Cron
{
    /// <summary>CronTache.Run on its error path: the failure is returned, saved for the next slot and mailed.</summary>
    public class RunTests
    {
        [Fact]
        public void TaskWithoutPluginFailsIsRescheduledAndReported()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 10);
            string no = (string)BaseEssai.Sql("INSERT INTO crontab (libelle, lastexecution) VALUES (@p0, '') RETURNING no_crontab", "sans plugin " + cle);
            try
            {
                CronTache t = new CronTache { NoTache = no, Libelle = "sans plugin " + cle, SendReportTo = "ops-" + cle + "@example.test", Flags = CronTabOptions.SendOnlyWhenError };
                // Every hour on the hour.
                t.SetDateString("0 * * * * *");
                using (ServeurEssai smtp = ServeurEssai.Smtp())
                {
                    DaemonEssai daemon = new DaemonEssai();
                    daemon.Config.Smtp = VNWURL.FromString("smtp://127.0.0.1:" + smtp.Port);
                    string res;
                    using (ContexteReplicateur ctx = new ContexteReplicateur(new ProgressTraitment(), SqlConnectionsPool.Default) { Daemon = daemon })
                        res = t.Run(ctx, "service d'essai");

                    Assert.Contains("Aucun plugin indiqué pour la tâche «sans plugin " + cle + "»", res);
                    DateTime last = StringSQL.FromSQLUDateTime((string)BaseEssai.Sql("SELECT lastexecution FROM crontab WHERE no_crontab = @p0", no));
                    DateTime next = StringSQL.FromSQLUDateTime((string)BaseEssai.Sql("SELECT nextexecution FROM crontab WHERE no_crontab = @p0", no));
                    Assert.True((DateTime.Now - last).TotalMinutes < 2, "lastexecution " + last);
                    Assert.Equal(new DateTime(last.Year, last.Month, last.Day, last.Hour, 0, 0).AddHours(1), next);

                    // SendOnlyWhenError: a failed run is reported.
                    string[] mail = smtp.Mails(1).Single();
                    Assert.Contains("Subject: Tâche «sans plugin " + cle + "» finie !", mail);
                    Assert.Contains("To: ops-" + cle + "@example.test", mail);
                    Assert.Contains(mail, l => l.Contains("La tâche a renvoyé les erreurs suivantes") && l.Contains("sur service d'essai"));
                }
            }
            finally
            {
                BaseEssai.Sql("DELETE FROM crontab WHERE no_crontab = @p0", no);
            }
        }
    }
}
