/*
 * Each test writes an application log into the test database through the replicator, opens the
 * ListeLog viewer with that log selected, and checks the viewer's private fields, the page it
 * builds or the effect of its controls. Journal creates a shop and a two-line log and returns the
 * log's number; Ouvrir shows the window, fills its list, selects that log and waits until the
 * window has loaded it. Shared state changed by a test (mail relay, current user's parameters,
 * replicator) is put back in a finally block. Titles, shop names and shop codes come from a GUID
 * prefix or random numbers, so rows from earlier runs do not collide.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LienSGBDM;
using LogApplicatif;
using RepClient;
using RepGestionBase.Replication;
using RepGestionBase.Utilitaire;
using RepGestionBase.Utilitaire.MessageLog;
using Tests.Cron;
using Xunit;

namespace Tests.Screens
{
    /// <summary>The application log viewer (031 ListeLog) on logs written by the test through LogWriter.</summary>
    [Collection("UiLists")]
    public class ListeLogTests
    {
#pragma warning disable 0612
        /// <summary>Writes a log of one shop with two lines through the replicator; returns its number.</summary>
        private static string Journal(string Titre, int CodeMagasin, string NomMagasin)
        {
            // The shop is inserted straight into the table; its number is passed to
            // InstructionsWrite so the log is written for that shop.
            string mag = Convert.ToString(BaseEssai.Sql("INSERT INTO magasin (code_magasin, nom) VALUES (@p0, @p1) RETURNING no_magasin", CodeMagasin, NomMagasin));
            LogWriter lw = new LogWriter(Titre, TypeLogApplicatif.Information, SGBDM.ListeConnexions.BaseSchema);
            lw.Add("Premiere ligne de " + Titre);
            // This warning line is what the first test relies on when it expects the viewer to
            // report the level Avertissement.
            lw.Add("Alerte de " + Titre, Typeligne.Avertissement);
            // The log is only readable once the replicator has written it, so a failed answer
            // stops the test here rather than at the lookup.
            RepMessage r = SGBDM.SendToReplicateur(null, lw.InstructionsWrite(mag));
            Assert.Equal(RepAnswerStatus.Succeed, r.AnswerCode);
            // The log is found again by its title alone, which is why every caller passes a title
            // made unique with a GUID prefix.
            return Convert.ToString(BaseEssai.Sql("SELECT no_logapplicatif FROM logapplicatif WHERE titre = @p0", Titre));
        }
#pragma warning restore 0612

        private static ListeLog Ouvrir(string NoLog)
        {
            ListeLog f = new ListeLog();
            f.Show();
            Browse.Browse b = (Browse.Browse)Essai.Champ(f, "browse1");
            // The list is filled before a reference is selected, since the selection looks up a
            // row among the listed items.
            b.GeneListe();
            b.SelectReference = NoLog;
            // Loading the selected log happens while messages are processed, so Attendre pumps the
            // message loop until the _LogWriter field is set, failing after 15 seconds.
            Assert.True(Essai.Attendre(() => Essai.Champ(f, "_LogWriter") != null));
            return f;
        }

        /// <summary>
        /// The viewer lists the log, shows its page (title, lines, shop name in place of the shop
        /// marker) and its severity, and deletes it with the Supprimer button.
        /// </summary>
        [Fact]
        public void ListeLogShowsTheSelectedLogAndDeletesIt()
        {
            string g = Guid.NewGuid().ToString("N").Substring(0, 12);
            int code = new Random().Next(100000, 900000);
            string no = Journal("Essai-" + g, code, "Boutique-" + g);

            ListeLog f = Ouvrir(no);
            Browse.Browse b = (Browse.Browse)Essai.Champ(f, "browse1");
            Assert.Equal(no, Convert.ToString(b.ChampDeReference));
            LogWriter lw = (LogWriter)Essai.Champ(f, "_LogWriter");
            Assert.Equal(Typeligne.Avertissement, lw.NiveauErreur);
            // The page is rebuilt as the viewer builds it: the HTML of the loaded log, then
            // FilterBalise's substitution, which turns the shop marker into the shop's code and
            // name.
            string page = ((FilterBalise)Essai.Champ(f, "_FilterBalise")).Changement(lw.GenerationHtml(null));
            Assert.Contains("Essai-" + g, page);
            Assert.Contains("Alerte de Essai-" + g, page);
            Assert.Contains(code + " Boutique-" + g, page);
            // No shop marker may remain in the page once FilterBalise has run.
            Assert.DoesNotContain("[(MAG", page);

            Control supp = (Control)Essai.Champ(f, "vSupp");
            Assert.True(supp.Enabled);
            ((Button)supp).PerformClick();
            // Pending messages are processed before the database and the list are checked.
            Application.DoEvents();
            // Deletion must remove both the log row and its detail lines.
            Assert.Equal(0L, Convert.ToInt64(BaseEssai.Sql("SELECT count(*) FROM logapplicatif WHERE no_logapplicatif = " + Convert.ToInt64(no))));
            Assert.Equal(0L, Convert.ToInt64(BaseEssai.Sql("SELECT count(*) FROM detlog WHERE no_logapplicatif = " + Convert.ToInt64(no))));
            Assert.DoesNotContain(b.Items.Cast<Listes.BListViewItem>(), i => Convert.ToString(b.GetChampDeReference(i)) == no);
            f.Close();
        }

        /// <summary>
        /// "Envoi par courrier électronique", once accepted, mails the support a problem report with
        /// the selected log's page attached, and closes the window.
        /// </summary>
        [Fact]
        public void ListeLogMailsAProblemReportWithTheLog()
        {
            string g = Guid.NewGuid().ToString("N").Substring(0, 12);
            string no = Journal("Courrier-" + g, new Random().Next(100000, 900000), "Mag-" + g);
            using (ServeurEssai smtp = ServeurEssai.Smtp())
            {
                // The mail relay points at a local test SMTP server for this test only; it is
                // reset in finally so later tests send nothing to it.
                SendInternetMail.Relais = "127.0.0.1:" + smtp.Port;
                try
                {
                    ListeLog f = Ouvrir(no);
                    // The timer answers Yes to the confirmation box shown by the menu handler,
                    // which is private and so is called by reflection.
                    Timer oui = Essai.Repondre(DialogResult.Yes);
                    Essai.Appeler(f, "vMenuItemToMail_Click", f, EventArgs.Empty);
                    // Waiting keeps the message loop running, which lets the timer tick and the
                    // box be answered.
                    Assert.True(Essai.Attendre(() => f.IsDisposed || !f.Visible));
                    oui.Dispose();
                    string[] mail = smtp.Mails(1).Single();
                    Assert.Contains("To: " + LoadResources.LoadPack.SupportEmail, mail);
                    Assert.Contains(mail, l => l.StartsWith("Subject: Rapport des traitements"));
                    Assert.Contains(mail, l => l.StartsWith("Part: |") && l.Contains("Licence ID : n/a"));
                    Assert.Contains(mail, l => l.StartsWith("Part: Log.html|"));
                    // The raw message is read from the file the server stored in its "new" folder
                    // to get the attachment's encoded body.
                    string brut = System.IO.File.ReadAllText(System.IO.Directory.GetFiles(System.IO.Path.Combine(smtp.Dossier, "new")).Single());
                    // The regex takes the Base64 block that follows the Log.html part's headers
                    // and the blank line after them.
                    System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(brut, @"Log\.html.*?\r?\n\r?\n([A-Za-z0-9+/=\r\n]+)", System.Text.RegularExpressions.RegexOptions.Singleline);
                    string page = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value.Replace("\r", "").Replace("\n", "")));
                    Assert.Contains("Premiere ligne de Courrier-" + g, page);
                    Assert.Contains("Mag-" + g, page);
                }
                finally
                {
                    SendInternetMail.Relais = null;
                }
            }
        }

        /// <summary>
        /// A sale's log, as the till writes it: an item line and a payment made under another profile
        /// than the sale's show that profile's user and number as they are.
        /// </summary>
        [Fact]
        public void ListeLogShowsTheProfileOfASaleLineAsItIs()
        {
            string g = Guid.NewGuid().ToString("N").Substring(0, 12);
            int code = new Random().Next(100000, 900000);
            string mag = Essai.Profil("vendeuse-" + g, "x", "Connexion", code, "Vente-" + g);
            string profil = Convert.ToString(BaseEssai.Sql("SELECT no_profil FROM profil WHERE utilisateur = @p0", "vendeuse-" + g));
#pragma warning disable 0612
            // The sale belongs to profile 16384 while its item and payment lines carry the test
            // profile's number, so the page must name that other profile.
            MsgDebit vente = new MsgDebit { No_Profil = "16384", N_Debit = 3, Code_Magasin = code };
            vente.MsgDetVtes.Add(new MsgDebit.MsgDetVte { RFS = "R" + g, Qte = 1, PVU = 4m, PVT = 4m, No_Profil = profil });
            vente.MsgRegs.Add(new MsgDebit.MsgReg { Type_Reg = "esp", Rg = 4m, No_Profil = profil });
            LogWriter lw = new LogWriter("Vente-" + g, TypeLogApplicatif.Debit, SGBDM.ListeConnexions.BaseSchema);
            lw.LigneWriters.Add(new LigneWriter(new MsgSerialliseur(vente).ToXml(), Typeligne.Normal, DateTime.UtcNow, 0, TypeMessage.Debit));
            Assert.Equal(RepAnswerStatus.Succeed, SGBDM.SendToReplicateur(null, lw.InstructionsWrite(mag)).AnswerCode);
#pragma warning restore 0612
            string no = Convert.ToString(BaseEssai.Sql("SELECT no_logapplicatif FROM logapplicatif WHERE titre = @p0", "Vente-" + g));

            // The current user's parameters are swapped for those of profile 16384, used by
            // GenerationHtml, and restored in finally.
            TemplateObjet.ParamsControl.IParamsValues avant = Parametre.CurrentUser.Params;
            using (RepGestionBase.ContexteMetier ctx = new RepGestionBase.ContexteMetier(new TemplateObjet.ProgressTraitment(), RepGestionSQL.SqlConnectionsPool.Default))
                Parametre.CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new TemplateObjet.ParamsControl.ParamsSet(), "16384");
            try
            {
                ListeLog f = Ouvrir(no);
                string page = ((FilterBalise)Essai.Champ(f, "_FilterBalise")).Changement(((LogWriter)Essai.Champ(f, "_LogWriter")).GenerationHtml(Parametre.CurrentUser.Params));
                Assert.Contains("R" + g, page);
                // The line's profile appears as "user ; number", built from the profile created
                // above.
                Assert.Contains("vendeuse-" + g + " ; " + profil, page);
                // The number must not appear followed by a closing parenthesis.
                Assert.DoesNotContain(profil + ")", page);
                f.Close();
            }
            finally
            {
                Parametre.CurrentUser.Params = avant;
            }
        }

        /// <summary>Without the advanced maintenance right, the Supprimer button stays disabled.</summary>
        [Fact]
        public void ListeLogRefusesDeletionWithoutTheMaintenanceRight()
        {
            string g = Guid.NewGuid().ToString("N").Substring(0, 12);
            string no = Journal("Lecture-" + g, new Random().Next(100000, 900000), "M-" + g);
            Essai.Profil("lecteur-" + g, "x", "Connexion", new Random().Next(100000, 900000), "L-" + g);
            // A local replicator acting as the reader profile, which has only the Connexion right,
            // stands in for the current one; setting it back to null in finally clears it for
            // later tests.
            SGBDM.Replicateur = new ReplicateurLocal(SGBDM.ListeConnexions, "lecteur-" + g);
            try
            {
                ListeLog f = Ouvrir(no);
                Assert.False(((Control)Essai.Champ(f, "vSupp")).Enabled);
                f.Close();
            }
            finally
            {
                SGBDM.Replicateur = null;
            }
        }
    }
}
