/*
 * Exercises internal messaging against the database. Profil seeds profiles, and Contexte opens a
 * business context acting as one of them. Each test sends through MetierMsg or CronTache, then
 * checks the imessage, imessageprofil and attachment tables directly. Every subject and name
 * carries a 12-character Guid fragment, so a lookup by subject finds only this run's message.
 * Contexts are disposed before the tables are read back.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using logger;
using NetworkLayer.Comm;
using NetworkLayer.Utilitaires;
using norroZo.IMail;
using norroZo.Parametre;
using norroZo.Utilitaire;
using RepGestionBase;
using RepGestionBase.Utilitaire.IMessage;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using Xunit;

namespace Tests.Metier
{
    /// <summary>The internal mailbox (norroZo.IMail.MetierMsg): messages and their attachments kept in the database.</summary>
    public class MessagesTests
    {
        /// <summary>
        /// Creates a profile row for the given user name and returns its number.
        /// </summary>
        private static long Profil(string Nom)
        {
            return Convert.ToInt64(BaseEssai.Sql("INSERT INTO profil (utilisateur) VALUES (@p0) RETURNING no_profil", Nom));
        }

        /// <summary>
        /// Grants every right ("*") and loads the user parameters of the given profile. The caller
        /// owns and disposes the returned context.
        /// </summary>
        private static ContexteMetier Contexte(long Expediteur)
        {
            ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default);
            ctx.Rights = IOLicence.Rights.FromString("*", false);
            ctx.UserParams = MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new ParamsSet(), Expediteur.ToString());
            return ctx;
        }

        /// <summary>
        /// A message sent to a profile lands unread in its INBOX, a read copy in the sender's SENT; its
        /// attachment is stored once in 32000-byte blocks and reads back as sent.
        /// </summary>
        [Fact]
        public void MessageSentLandsInTheProfilesInboxWithItsAttachment()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long exp = Profil("exp-" + cle), dest = Profil("dest-" + cle);
            // A fixed seed gives the same 70000 bytes on each run, more than two 32000-byte
            // blocks.
            byte[] donnees = new byte[70000];
            new Random(7).NextBytes(donnees);
            using (ContexteMetier ctx = Contexte(exp))
            {
                MetierMsg msg = new MetierMsg("exp-" + cle, "Sujet " + cle);
                msg.MessageBody = "Bonjour " + cle;
                msg.AddAttachment(MetierMsgAttachement.CreateFromBytes(donnees, "piece-" + cle + ".bin"));
                msg.SendToNoProfil(ctx, dest.ToString());
            }

            long no = Convert.ToInt64(BaseEssai.Sql("SELECT no_imessage FROM imessage WHERE subject = @p0", "Sujet " + cle));
            // shown is 0 for the recipient's INBOX copy and 1 for the sender's SENT copy, and both
            // rows point to the same imessage.
            Assert.Equal(0, BaseEssai.Sql("SELECT shown FROM imessageprofil WHERE no_imessage = @p0 AND no_profil = @p1 AND directory = 'INBOX'", no, dest));
            Assert.Equal(1, BaseEssai.Sql("SELECT shown FROM imessageprofil WHERE no_imessage = @p0 AND no_profil = @p1 AND directory = 'SENT'", no, exp));
            long pj = Convert.ToInt64(BaseEssai.Sql("SELECT no_piece_jointe FROM piece_jointe_imessage WHERE no_imessage = @p0 AND nom = @p1", no, "piece-" + cle + ".bin"));
            Assert.Equal(70000, BaseEssai.Sql("SELECT size FROM piece_jointe WHERE no_piece_jointe = @p0", pj));
            // 70000 bytes split as 32000 + 32000 + 6000, which gives nb_block = 3.
            Assert.Equal(3, BaseEssai.Sql("SELECT nb_block FROM piece_jointe WHERE no_piece_jointe = @p0", pj));

            using (ContexteMetier ctx = Contexte(dest))
            {
                MetierMsg lu = new MetierMsg();
                lu.Load(ctx, no.ToString());
                Assert.Equal("Sujet " + cle, lu.Subject);
                Assert.Equal("Bonjour " + cle, lu.MessageBody);
                // Asked about the recipient's profile, the loaded message reports the INBOX
                // folder.
                Assert.Equal(MetierMsg.DirectoryINBOX, lu.GetCurrentDirectory(dest.ToString()));
                MetierMsgAttachement a = lu.Attachments.Single();
                Assert.Equal(pj.ToString(), a.NoAttachment);
                using (MemoryStream ms = new MemoryStream())
                {
                    // Equality of all 70000 bytes shows the blocks are rejoined whole and in
                    // order.
                    MetierMsg.DownloadAttachment(ctx, a, ms);
                    Assert.Equal(donnees, ms.ToArray());
                }
                // MarkReaded returns true and sets the recipient's shown flag to 1, which is
                // checked after the context is closed.
                Assert.True(lu.MarkReaded(ctx));
            }
            Assert.Equal(1, BaseEssai.Sql("SELECT shown FROM imessageprofil WHERE no_imessage = @p0 AND no_profil = @p1", no, dest));
        }

        /// <summary>A recipient name that matches no profile stops the sending (error 33554618): nothing is written.</summary>
        [Fact]
        public void UnknownRecipientStopsTheSending()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long exp = Profil("exp-" + cle), dest = Profil("dest-" + cle);
            using (ContexteMetier ctx = Contexte(exp))
            {
                MetierMsg msg = new MetierMsg("exp-" + cle, "Perdu " + cle);
                msg.MessageBody = "?";
                // A valid recipient is added by number, yet the unknown name passed to SendTo
                // still makes the whole send fail, so not even this recipient gets the message.
                msg.AddDestinataireNos(dest.ToString());
                UEG_Exception e = Assert.Throws<UEG_Exception>(() => msg.SendTo(ctx, "inconnu-" + cle));
                Assert.Equal(33554618, e.Code);
            }
            Assert.Equal(0L, BaseEssai.Sql("SELECT count(*) FROM imessage WHERE subject = @p0", "Perdu " + cle));
        }

        /// <summary>
        /// A task's report sent to the internal messages (CronTache.SendFiles to "imsg") through
        /// RepDaemon's service lands in the profile's task-report folder with the result file.
        /// </summary>
        [Fact]
        public void TaskReportThroughRepDaemonLandsWithItsFile()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 12);
            long dest = Profil("dest-" + cle);
            string fichier = Path.Combine(Path.GetTempPath(), "rapport-" + cle + ".csv");
            File.WriteAllText(fichier, "no;total\n1;12.50\n");
            // RepDaemon.exe is loaded from ../../bin relative to the test binaries, so the test
            // depends on that build layout.
            Assembly repDaemon = Assembly.LoadFrom(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin", "RepDaemon.exe")));
            // Its RepDaemon.Service type is built with the application log and no arguments, then
            // attached to the replicator context as its Daemon.
            VNWDaemon service = (VNWDaemon)Activator.CreateInstance(repDaemon.GetType("RepDaemon.Service"), ULog.AppLog, new string[0]);
            using (ContexteReplicateur ctx = new ContexteReplicateur(new ProgressTraitment(), SqlConnectionsPool.Default) { Daemon = service })
                new CronTache().SendFiles(ctx, new VNWURL { Protocol = "imsg" }, "", dest.ToString(), "", "Rapport " + cle, "Fini", new[] { fichier }, new[] { "ventes.csv" }, true, false);

            long no = Convert.ToInt64(BaseEssai.Sql("SELECT no_imessage FROM imessage WHERE subject = @p0", "Rapport " + cle));
            // Task reports land in the "Rapports de tâches" folder, not INBOX.
            Assert.Equal("Rapports de tâches", BaseEssai.Sql("SELECT directory FROM imessageprofil WHERE no_imessage = @p0 AND no_profil = @p1", no, dest));
            long pj = Convert.ToInt64(BaseEssai.Sql("SELECT no_piece_jointe FROM piece_jointe_imessage WHERE no_imessage = @p0 AND nom = 'ventes.csv'", no));
            // The attachment data is kept as the Base64 text of the file's UTF-8 bytes.
            Assert.Equal(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("no;total\n1;12.50\n")), BaseEssai.Sql("SELECT data FROM piece_jointe_data WHERE no_piece_jointe = @p0", pj));
            // The temp file is gone after the send, so the test leaves nothing in the temp folder.
            Assert.False(File.Exists(fichier));
        }
    }
}
