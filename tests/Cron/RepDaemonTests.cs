using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using RepGestionSQL;
using Xunit;

namespace Tests.Cron
{
    /// <summary>RepDaemon.exe, started as a user starts it: a crontab row that is due is run, saved and reported.</summary>
    public class RepDaemonTests
    {
        [Fact]
        public void DueRowIsRunSavedAndReported()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 10);
            string temp = Path.Combine(Path.GetTempPath(), "repdaemon-" + cle);
            Directory.CreateDirectory(temp);
            string vieux = Path.Combine(temp, "vieux.tmp"), recent = Path.Combine(temp, "recent.tmp");
            File.WriteAllText(vieux, "x");
            File.SetLastWriteTime(vieux, DateTime.Now.AddDays(-3));
            File.WriteAllText(recent, "x");
            string derniere = DateTime.UtcNow.AddHours(-2).ToString("yyyy-MM-dd HH:mm:ss");
            string no = (string)BaseEssai.Sql("INSERT INTO crontab (no_profil, libelle, operation, options, lastexecution, send_report_to) VALUES ('16384', 'purge ' || @p0, "
                + "'RepDaemon|RepDaemon.TachesCron.PurgeTempFiles', 0, '" + derniere + "', 'admin-' || @p0 || '@example.test') RETURNING no_crontab", cle);
            string exe = Path.Combine(Path.GetDirectoryName(SqlSettings.FindFile()), "bin", "RepDaemon.exe");
            using (ServeurEssai smtp = ServeurEssai.Smtp())
            {
                ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" Smtp=smtp://127.0.0.1:" + smtp.Port + " TempFolder=" + temp);
                psi.UseShellExecute = false;
                psi.WorkingDirectory = Path.GetDirectoryName(exe);
                psi.EnvironmentVariables["MONO_IOMAP"] = "all";
                psi.RedirectStandardOutput = true;
                StringBuilder sortie = new StringBuilder();
                using (Process daemon = Process.Start(psi))
                {
                    daemon.OutputDataReceived += (s, e) => { lock (sortie) sortie.AppendLine(e.Data); };
                    daemon.BeginOutputReadLine();
                    try
                    {
                        for (int i = 0; i < 240 && (string)BaseEssai.Sql("SELECT lastexecution FROM crontab WHERE no_crontab = @p0", no) == derniere; i++) Thread.Sleep(250);
                        DateTime last = DateTime.Parse((string)BaseEssai.Sql("SELECT lastexecution FROM crontab WHERE no_crontab = @p0", no));
                        DateTime next = DateTime.Parse((string)BaseEssai.Sql("SELECT nextexecution FROM crontab WHERE no_crontab = @p0", no));
                        Assert.True(last > DateTime.UtcNow.AddMinutes(-2), "lastexecution " + last);
                        // Every minute: the next run is the minute after the last.
                        Assert.Equal(new DateTime(last.Year, last.Month, last.Day, last.Hour, last.Minute, 0).AddMinutes(1), next);
                        string[] mail = smtp.Mails(1).Single();
                        Assert.Contains("Subject: Tâche «purge " + cle + "» finie !", mail);
                        Assert.Contains("To: admin-" + cle + "@example.test", mail);
                        Assert.Contains(mail, l => l.Contains("1 fichier(s) supprimé(s) de " + temp));
                    }
                    finally
                    {
                        Process.Start("kill", "-USR1 " + daemon.Id).WaitForExit();
                        Assert.True(daemon.WaitForExit(20000));
                        BaseEssai.Sql("DELETE FROM crontab WHERE no_crontab = @p0", no);
                    }
                    daemon.WaitForExit();
                    Assert.Equal(0, daemon.ExitCode);
                    lock (sortie) Assert.Contains("RepDaemon stopped", sortie.ToString());
                }
            }
            Assert.False(File.Exists(vieux));
            Assert.True(File.Exists(recent));
            Directory.Delete(temp, true);
        }
    }
}
