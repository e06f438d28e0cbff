using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using logger;
using Xunit;

namespace Tests.Core
{
    public class LogFileTests
    {
        private static string NewDir()
        {
            string d = Path.Combine(Path.GetTempPath(), "ulog-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>
        /// A day's log written through ULog, left open, is locked and signed when the log is
        /// reopened on another day; reading it back checks the audit chain and the day's signature.
        /// </summary>
        [Fact]
        public void DayLogIsSignedAndATamperedLineIsDetected()
        {
            string dir = NewDir();
            RSA key = RSA.Create();
            using (ULog log = new ULog(dir, 7, key))
            {
                log.Audit("Clôture de la caisse {0}", 3);
                log.Info("ligne ordinaire");
                log.Audit("Remise de {0} euros", 12.5m);
                log.Audit("Fin de journée");
            }
            // The day's file is put back one day, as if the day had ended with the program open.
            string today = Directory.GetFiles(dir, "*.log").Single();
            string yesterday = Path.Combine(dir, string.Format("{0:D9}-{1:yyyyMMdd}.log", 1, DateTime.Today.AddDays(-1)));
            File.Move(today, yesterday);

            using (ULog log = new ULog(dir, 7, key))
            {
                log.Audit("Ouverture");
                Assert.NotEqual(yesterday, log.CurrentFilename);
                Assert.EndsWith(string.Format("{0:D9}-{1:yyyyMMdd}.log", 2, DateTime.Today), log.CurrentFilename);
            }

            bool signOk;
            var lines = ULog.ReadFile(yesterday, key, out signOk);
            Assert.True(signOk);
            Assert.Equal(3, lines.Count(l => l.Level == LogLevel.AUDIT));
            Assert.All(lines.Where(l => l.Level == LogLevel.AUDIT), l => Assert.True(l.SignatureValide));
            Assert.Contains(File.ReadAllLines(yesterday), l => l.StartsWith("* LOCK NEXT FILE : "));

            // One amount changed in the second audit line.
            string[] raw = File.ReadAllLines(yesterday);
            int i = Array.FindIndex(raw, l => l.Contains("Remise de 12"));
            raw[i] = raw[i].Replace("Remise de 12", "Remise de 92");
            File.WriteAllLines(yesterday, raw);

            lines = ULog.ReadFile(yesterday, key, out signOk);
            Assert.False(signOk);
            var audits = lines.Where(l => l.Level == LogLevel.AUDIT).ToList();
            Assert.True(audits[0].SignatureValide);
            Assert.False(audits[1].SignatureValide);
            Assert.True(audits[2].SignatureValide);
        }

        /// <summary>A removed audit line breaks the chain at the next one.</summary>
        [Fact]
        public void RemovedAuditLineBreaksTheChain()
        {
            string dir = NewDir();
            RSA key = RSA.Create();
            string file;
            using (ULog log = new ULog(dir, 1, key))
            {
                log.Audit("a");
                log.Audit("b");
                log.Audit("c");
                file = log.CurrentFilename;
            }
            var raw = File.ReadAllLines(file).Where(l => !l.Contains("\tb\t") && !l.EndsWith("\tb")).ToList();
            Assert.Equal(2, raw.Count);
            File.WriteAllLines(file, raw);
            bool signOk;
            var audits = ULog.ReadFile(file, key, out signOk);
            Assert.True(audits[0].SignatureValide);
            Assert.False(audits[1].SignatureValide);
        }

        /// <summary>A log reopened on the same day carries on the chain from the file's last audit line.</summary>
        [Fact]
        public void ReopenedLogContinuesTheChain()
        {
            string dir = NewDir();
            RSA key = RSA.Create();
            using (ULog log = new ULog(dir, 1, key)) log.Audit("premier");
            string file;
            using (ULog log = new ULog(dir, 1, key))
            {
                log.Audit("second");
                file = log.CurrentFilename;
            }
            Assert.Single(Directory.GetFiles(dir, "*.log"));
            bool signOk;
            var audits = ULog.ReadFile(file, key, out signOk);
            Assert.Equal(2, audits.Count);
            Assert.All(audits, l => Assert.True(l.SignatureValide));
        }

        /// <summary>ActiveInformationLogger opens nested processes; their lines carry the process name and the end shows the duration.</summary>
        [Fact]
        public void ActiveInformationLoggerNamesTheProcessOnItsLines()
        {
#pragma warning disable 612
            ULog log = new ULog();
            ActiveInformationLogger ail = new ActiveInformationLogger(log);
#pragma warning restore 612
            ail.Enter(true, "Import {0}", "clients");
            ail.ChangeStep("lecture du fichier");
            ail.Exit();
            log.Info("hors processus");
            var lines = log.Lines;
            Assert.Equal("Import clients", lines[0].Process);
            Assert.Equal("lecture du fichier", lines[1].Text);
            Assert.Equal("Import clients", lines[1].Process);
            Assert.StartsWith("Fin : Import clients (", lines[2].Text);
            Assert.Equal("", lines[3].Process);
        }
    }
}
