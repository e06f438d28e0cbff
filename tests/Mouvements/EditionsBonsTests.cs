using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Parametre;
using PlugIns;
using RepGestionBase;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// Slip printing (Editions/UIBons*Edit): the slip chosen in the window is built by EditionsSpec
    /// and opened in the report preview with its lines.
    /// </summary>
    [Collection("UiLists")]
    public class EditionsBonsTests
    {
        private static long Ligne(string Table, string Colonnes, params object[] Valeurs)
        {
            string[] p = new string[Valeurs.Length];
            for (int i = 0; i < p.Length; i++)
                p[i] = "@p" + i;
            return Convert.ToInt64(BaseEssai.Sql("INSERT INTO " + Table + " (" + Colonnes + ") VALUES (" + string.Join(", ", p) + ") RETURNING no_" + Table, Valeurs));
        }

        /// <summary>
        /// Signs a new user in as the front end does at start (their settings loaded from their
        /// profile); returns the settings in force before.
        /// </summary>
        internal static IParamsValues Connecte(string Utilisateur)
        {
            // The settings in force are returned so that the caller can put them back.
            IParamsValues avant = CurrentUser.Params;
            long profil = Convert.ToInt64(BaseEssai.Sql("INSERT INTO profil (utilisateur) VALUES (@p0) RETURNING no_profil", Utilisateur));
            using (ContexteMetier ctx = new ContexteMetier(new ProgressTraitment(), SqlConnectionsPool.Default))
                CurrentUser.Params = norroZo.Parametre.MetierParametre.LoadFromProfil(ctx, new IOLicence.IOLicence(), new ParamsSet(), profil.ToString());
            return avant;
        }

        /// <summary>Un modèle et sa déclinaison ; rend no_critmod.</summary>
        private static long Critmod(string Code)
        {
            long mo = Ligne("modele", "code_modele, libelle", Code, "Pull " + Code);
            return Ligne("critmod", "no_modele, libelle", mo, "Rouge");
        }

        /// <summary>
        /// Opens the window, preselects the slip of the collection and presses "Editer": returns the
        /// report of the preview it opens (Apercu acts on the preview before it is closed).
        /// </summary>
        private static VReport.VReport Edite(string Ecran, long Collection, long CodeBon, Action<Form> Apercu = null)
        {
            Type t = Type.GetType("Mouvements.Editions." + Ecran + ", Mouvements", true);
            // true lets a non-public constructor be used.
            using (Form f = (Form)Activator.CreateInstance(t, true))
            {
                // The arguments are the collection number as text and a list of rows, each holding
                // one slip code.
                t.GetMethod("PreSelect").Invoke(f, new object[] { Collection.ToString(), new object[] { new object[] { CodeBon } } });
                // The base class's second template button is "Editer".
                t.BaseType.GetMethod("vButtonTemplate2_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, EventArgs.Empty });
                VReport.VReportPreview apercu = null;
                // If several previews are open, the last one listed is used.
                foreach (Form o in Application.OpenForms)
                    if (o is VReport.VReportPreview)
                        apercu = (VReport.VReportPreview)o;
                Assert.NotNull(apercu);
                // The report is taken before the preview is closed.
                VReport.VReport r = apercu.Report;
                Apercu?.Invoke(apercu);
                apercu.Close();
                return r;
            }
        }

        /// <summary>
        /// The lines' pa hold their totals (totals triggers): the slip shows each unit price and line total.
        /// Printed from its preview (CUPS-PDF's default queue, a PDF in ~/PDF), its last column stays whole.
        /// </summary>
        [Fact]
        public void OrderSlipHoldsItsLinesAndTotal()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            long col = Ligne("collection", "libelle", "Bons-" + cle);
            // Each test draws its slip codes from its own range of 100000 (500000, 600000, 700000,
            // 800000, 900000), so their slips never share a code.
            long code = 700000 + new Random().Next(100000);
            long ent = Ligne("entcde", "no_collection, code_ent, libelle, date_ent, quarantaine", col, code, "Cde " + cle, new DateTime(2024, 3, 4), 0);
            // pa holds the line total: 200 for 5 pieces gives a unit price of 40.00. With the
            // second line, the totals are 5 + 2 = 7 pieces and 200 + 40 = 240.00.
            Ligne("ligcde", "no_entcde, no_critmod, code_ligne, qt_cde, pa, quarantaine", ent, Critmod("C" + cle), 1L, 5, 200m, 0);
            Ligne("ligcde", "no_entcde, no_critmod, code_ligne, qt_cde, pa, quarantaine", ent, Critmod("D" + cle), 2L, 2, 40m, 0);
            System.IO.DirectoryInfo pdf = System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"));
            // One second back allows for file times rounded down.
            DateTime avant = DateTime.Now.AddSeconds(-1);

            VReport.VReport r = Edite("UIBonsCdeEdit", col, code, a => a.Controls.OfType<Button>().Single(b => b.Text == "Imprimer").PerformClick());

            VReport.VReportTable t = Assert.Single(r.Tables);
            Assert.Contains(code.ToString(), t.Titre);
            Assert.Equal(2, t.Lignes.Count);
            Assert.Equal("C" + cle, t.Lignes[0][1]);
            Assert.Equal(new[] { "5", "40.00", "200.00" }, new[] { t.Lignes[0][4], t.Lignes[0][5], t.Lignes[0][6] });
            Assert.Equal("7", t.Total[4]);
            Assert.Equal("240.00", t.Total[6]);

            string texte = "";
            // Polls for up to 150 x 200 ms = 30 s. Only files last written more than a second ago
            // are read, so a PDF still being written is skipped.
            for (int i = 0; i < 150 && !texte.Contains(code.ToString()); i++, System.Threading.Thread.Sleep(200))
                foreach (System.IO.FileInfo f in pdf.GetFiles("*.pdf").Where(f => f.LastWriteTime >= avant && f.LastWriteTime < DateTime.Now.AddSeconds(-1)))
                {
                    // -layout keeps the columns on one line, and "-" sends the text to standard
                    // output.
                    System.Diagnostics.Process p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", "-layout \"" + f.FullName + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
                    string lu = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    if (lu.Contains(code.ToString()))
                    {
                        texte = lu;
                        // The file found is deleted, so a later run does not read it again.
                        f.Delete();
                    }
                }
            // The line total 200.00 must end the line, not be cut or wrapped.
            Assert.Matches("C" + cle + @".*\s5\s+40\.00\s+200\.00\s*\n", texte);
        }

        [Fact]
        public void ReceptionSlipHoldsItsLines()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            long col = Ligne("collection", "libelle", "Bons-" + cle);
            long code = 800000 + new Random().Next(100000);
            long ent = Ligne("entmvt", "no_collection, code_ent, libelle, date_ent, quarantaine", col, code, "Rec " + cle, new DateTime(2024, 3, 5), 0);
            // pa 101 for 7 pieces prints a unit price of 101 / 7 = 14.43.
            Ligne("ligmvt", "no_entmvt, no_critmod, code_ligne, qt_liv, pa, quarantaine", ent, Critmod("R" + cle), 1L, 7, 101m, 0);

            VReport.VReport r = Edite("UIBonsLivEdit", col, code);

            VReport.VReportTable t = Assert.Single(r.Tables);
            Assert.Equal(new[] { "1", "R" + cle, "Pull R" + cle + " Rouge", "7", "14.43", "101.00" }, Assert.Single(t.Lignes));
        }

        [Fact]
        public void TransferSlipHoldsItsLinesWithTheStores()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            long col = Ligne("collection", "libelle", "Bons-" + cle);
            long code = 900000 + new Random().Next(100000);
            // The departure and arrival stores, shown as the slip's columns 3 and 4.
            long md = Ligne("magasin", "nom, code_magasin", "Dep" + cle, 1);
            long mc = Ligne("magasin", "nom, code_magasin", "Bout" + cle, 2);
            long ent = Ligne("enttra", "no_collection, code_ent, libelle, date_ent, quarantaine", col, code, "Tra " + cle, new DateTime(2024, 3, 6), 0);
            Ligne("ligtra", "no_enttra, no_critmod, code_ligne, no_magasind, no_magasinc, qt_t, pad, pac, pvd, pvc, quarantaine", ent, Critmod("T" + cle), 1L, md, mc, 4, 10m, 11m, 20m, 22m, 0);

            VReport.VReport r = Edite("UIBonsTraEdit", col, code);

            string[] l = Assert.Single(Assert.Single(r.Tables).Lignes);
            Assert.Equal(new[] { "Dep" + cle, "Bout" + cle, "4", "20.00" }, new[] { l[3], l[4], l[5], l[6] });
        }
            /// <summary>
        /// "Programmer" saves the window's choices as the task's arguments; the task run joins the
        /// slip's report, named from the options, to its outcome.
        /// </summary>
        [Fact]
        public void ScheduledSlipPrintJoinsTheSlipReport()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            long col = Ligne("collection", "libelle", "Bons-" + cle);
            long code = 600000 + new Random().Next(100000);
            long ent = Ligne("entcde", "no_collection, code_ent, libelle, date_ent, quarantaine", col, code, "Cde " + cle, new DateTime(2024, 3, 4), 0);
            Ligne("ligcde", "no_entcde, no_critmod, code_ligne, qt_cde, pa, quarantaine", ent, Critmod("P" + cle), 1L, 6, 3m, 0);
            RepGestionBase.Utilitaire.TacheCron.CronArgsBon args = new RepGestionBase.Utilitaire.TacheCron.CronArgsBon
            {
                NoCollection = col.ToString(),
                Bons = new[] { new RepGestionBase.Utilitaire.TacheCron.CronArgsBon.PlageBon(code.ToString()) }
            };
            // {y} becomes the current year, hence "Bons-<year>.txt".
            args.ReportOptions.Name = "Bons-{y}";

            Type t = Type.GetType("EditionsSpec.Cron.EditBon, EditionsSpec", true);
            norroZo.Utilitaire.CronTache tache = (norroZo.Utilitaire.CronTache)Activator.CreateInstance(t);
            tache.Config = args.ToXml();
            norroZo.Utilitaire.CronTache.CronTacheRunOutArgs sortie = new norroZo.Utilitaire.CronTache.CronTacheRunOutArgs();
            // Run is non-public. It is called with no first argument and fills sortie.
            t.GetMethod("Run", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tache, new object[] { null, sortie });

            Assert.False(sortie.IsError);
            norroZo.IMail.UMessageAttachment pj = Assert.Single(sortie.Attachments);
            Assert.Equal("Bons-" + DateTime.Now.Year + ".txt", pj.Name);
            string texte = System.IO.File.ReadAllText(pj.DataFilename);
            Assert.Contains("P" + cle, texte);
            Assert.Contains(code.ToString(), texte);
        }

        /// <summary>
        /// Opened from its menu entry (Stock|Commandes|Edition des bons), the order slip window's
        /// "Programmer" opens the task window of the slip print, whose OK writes the task in crontab
        /// with the chosen slips as its arguments. "Editer" with no slip chosen is refused in a message.
        /// </summary>
        [Fact]
        public void SlipPrintScheduledFromItsMenuWindowIsWrittenAsATask()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            long col = Ligne("collection", "libelle", "Bons-" + cle);
            long code = 500000 + new Random().Next(100000);
            // Only the Mouvements assembly is scanned for menu entries.
            PluginManager m = new PluginManager(new IOLicence.IOLicence(), new[] { typeof(global::Mouvements.PlugInfos4).Assembly });
            VFormPluginEntry e = m.GetEntries<VFormPluginEntry>(IOLicence.Rights.FromString("*", true)).Single(x => x.CallEntry != null && x.CallEntry.Name == "UIBonsCdeEdit");
            Assert.Equal("&Stock|&Commandes|Edition des &bons", e.MenuPath);

            // The window is opened as a signed-in user. The previous settings are put back in
            // finally.
            IParamsValues avant = Connecte("bons-" + cle);
            Form f = PluginMenus.Ouvrir(e, null);
            // The task window is modal. This timer waits for it, sets its label, and closes it
            // with OK once it validates.
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                CronDesigner.CronTaskEdit ed = Application.OpenForms.OfType<CronDesigner.CronTaskEdit>().FirstOrDefault();
                if (ed == null) return;
                t.Stop();
                ed.Libelle.Text = "Bons " + cle;
                if (ed.Valider()) ed.DialogResult = DialogResult.OK;
            };
            try
            {
                string refus = null;
                // This timer catches the warning box that "Editer" shows when no slip is chosen.
                Timer r = new Timer { Interval = 100 };
                r.Tick += delegate
                {
                    Form b = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.GetType().Name.Contains("MessageBox"));
                    if (b == null) return;
                    r.Stop();
                    refus = b.Text;
                    b.Close();
                };
                r.Start();
                f.GetType().BaseType.GetMethod("vButtonTemplate2_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, EventArgs.Empty });
                // Stopped before "Programmer", so it cannot close the task window.
                r.Stop();
                Assert.Equal("Avertissement", refus);

                f.GetType().GetMethod("PreSelect").Invoke(f, new object[] { col.ToString(), new object[] { new object[] { code } } });
                t.Start();
                // The third template button is "Programmer".
                f.GetType().BaseType.GetMethod("vButtonTemplate3_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, EventArgs.Empty });
            }
            finally
            {
                t.Stop();
                f.Close();
                CurrentUser.Params = avant;
            }

            // The label is compared in lower case, so the match holds whatever case it was saved
            // in.
            Assert.Equal("EditionsSpec|EditionsSpec.Cron.EditBon", BaseEssai.Sql("SELECT operation FROM crontab WHERE lower(libelle) = @p0", "bons " + cle));
            RepGestionBase.Utilitaire.TacheCron.CronArgsBon a = RepGestionBase.Utilitaire.TacheCron.CronArgsBon.LoadFromXML(Convert.ToString(BaseEssai.Sql("SELECT args FROM crontab WHERE lower(libelle) = @p0", "bons " + cle)));
            Assert.Equal(col.ToString(), a.NoCollection);
            Assert.Equal(code.ToString(), Assert.Single(a.Bons).Start);
            // The name was not set here: it comes from the window's own default.
            Assert.StartsWith("Bons de ", a.ReportOptions.Name);
        }
    }
}
