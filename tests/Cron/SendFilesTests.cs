using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using NetworkLayer.Utilitaires;
using norroZo.Utilitaire;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using Xunit;

namespace Tests.Cron
{
    /// <summary>CronTache.SendFiles: a task's result files delivered to a folder, by mail or to an FTP server.</summary>
    public class SendFilesTests : IDisposable
    {
        private readonly string _Dossier = Path.Combine(Path.GetTempPath(), "sendfiles-" + Guid.NewGuid().ToString("N"));
        private readonly DaemonEssai _Daemon = new DaemonEssai();

        public SendFilesTests()
        {
            Directory.CreateDirectory(_Dossier);
        }

        public void Dispose()
        {
            try { Directory.Delete(_Dossier, true); } catch { }
        }

        private string Resultat(string Texte)
        {
            string f = Path.Combine(_Dossier, Guid.NewGuid().ToString("N") + ".tmp");
            File.WriteAllText(f, Texte);
            return f;
        }

        private ContexteReplicateur Contexte()
        {
            return new ContexteReplicateur(new ProgressTraitment(), SqlConnectionsPool.Default) { Daemon = _Daemon };
        }

        [Fact]
        public void ToFolderZipped()
        {
            string cible = Path.Combine(_Dossier, "cible");
            Directory.CreateDirectory(cible);
            string f = Resultat("no;total\n1;12.50\n");
            using (ContexteReplicateur ctx = Contexte())
                new CronTache().SendFiles(ctx, new VNWURL { Protocol = "file", Path = cible }, "", "", "", "", "", new[] { f }, new[] { "ventes.csv" }, true, true);

            Assert.False(File.Exists(f));
            Assert.Equal(new[] { "ventes.zip" }, Directory.GetFiles(cible).Select(Path.GetFileName).ToArray());
            using (ZipFile zip = new ZipFile(Path.Combine(cible, "ventes.zip")))
            {
                ZipEntry e = zip.GetEntry("ventes.csv");
                Assert.NotNull(e);
                using (StreamReader sr = new StreamReader(zip.GetInputStream(e)))
                    Assert.Equal("no;total\n1;12.50\n", sr.ReadToEnd());
            }
        }

        [Fact]
        public void ByMail()
        {
            using (ServeurEssai smtp = ServeurEssai.Smtp())
            {
                _Daemon.Config.Smtp = VNWURL.FromString("smtp://127.0.0.1:" + smtp.Port);
                string f1 = Resultat("factures"), f2 = Resultat("articles");
                using (ContexteReplicateur ctx = Contexte())
                    new CronTache().SendFiles(ctx, new VNWURL { Protocol = "email" }, "compta@example.test; direction@example.test", "", "",
                        "Export du jour", "<p>Ci-joint</p>", new[] { f1, f2 }, new[] { "factures.txt", "articles.txt" }, false, false);

                string[] mail = smtp.Mails(1).Single();
                Assert.Contains("Subject: Export du jour", mail);
                Assert.Contains("To: compta@example.test, direction@example.test", mail);
                Assert.Contains(mail, l => l.StartsWith("Part: |") && l.Contains("<p>Ci-joint</p>"));
                Assert.Contains("Part: factures.txt|factures", mail);
                Assert.Contains("Part: articles.txt|articles", mail);
                Assert.True(File.Exists(f1));
            }
        }

        [Fact]
        public void ToFtpReplacesTheRemoteFile()
        {
            using (ServeurEssai ftp = ServeurEssai.Ftp())
            {
                string distant = Path.Combine(ftp.Dossier, "new", "stock.txt");
                File.WriteAllText(distant, "ancien contenu plus long");
                string f = Resultat("nouveau");
                using (ContexteReplicateur ctx = Contexte())
                    new CronTache().SendFiles(ctx, VNWURL.FromString("ftp://essai:secret@127.0.0.1:" + ftp.Port + "/"), "", "", "", "", "", new[] { f }, new[] { "stock.txt" }, true, false);

                Assert.Equal("nouveau", File.ReadAllText(distant));
                Assert.False(File.Exists(f));
            }
        }

        [Fact]
        public void UnpairedNamesFailAndStillDeleteTheFiles()
        {
            string f = Resultat("x");
            using (ContexteReplicateur ctx = Contexte())
            {
                Exception ex = Assert.ThrowsAny<Exception>(() =>
                    new CronTache().SendFiles(ctx, new VNWURL { Protocol = "file", Path = _Dossier }, "", "", "", "", "", new[] { f }, new string[0], true, false));
                Assert.Contains("(file)", ex.Message);
                Assert.IsType<logger.UEG_Exception>(ex.InnerException);
            }
            Assert.False(File.Exists(f));
        }
    }
}
