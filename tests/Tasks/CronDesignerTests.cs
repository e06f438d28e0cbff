/*
 * Registers a task type whose Run does nothing, together with a test plug-in that offers it with a
 * display name and the type name of its settings control. It then drives the task designer end to
 * end. A task is made from the plug-in entry and filled in through CronTaskEdit's controls, and
 * Valider writes a crontab row whose columns are checked by SQL. The task is then listed and
 * reopened through CronTab, its schedule changed and saved again. A random profile number keeps
 * this test's crontab rows apart from any others, and the finally block removes every row the test
 * added.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AvTextBox;
using CronDesigner;
using CronDesigner.LocalControls;
using evleNex;
using IOLicence;
using NetworkLayer.Utilitaires;
using norroZo.Utilitaire;
using PlugIns;
using RepGestionBase;
using RepGestionSQL;
using Xunit;

namespace Tests.Tasks
{
    /// <summary>A task whose settings are edited by 001's ArgsRalvemexImportClient control.</summary>
    public class TacheEssaiReglages : CronTacheWithArgs<CronArgsRalvemexImportClient>
    {
        /// <summary>
        /// Does nothing, since the test only creates, saves and edits this task and never runs it.
        /// </summary>
        protected override void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
        }
    }

    /// <summary>A test plug-in registering that task with the control's type name.</summary>
    public class PluginEssaiReglages : Plugin
    {
        protected override PluginEntry[] GetEntries()
        {
            // The display name given here is the one the designer's list shows later. The
            // control's type name is given as a string and must resolve to the settings class that
            // the editor asserts on.
            return new PluginEntry[] { new PluginCronTache("Essai réglages", typeof(TacheEssaiReglages), "Ralvemex.ArgsRalvemexImportClient, Ralvemex", "Essai", CSTRights.Aucun) };
        }
    }

    /// <summary>The task designer: a task created from a plug-in entry, saved into crontab, read back and edited through its control.</summary>
    public class CronDesignerTests
    {
        /// <summary>
        /// Yields every descendant of c in depth-first pre-order, without c itself, so nested
        /// settings controls are found at any depth.
        /// </summary>
        private static IEnumerable<Control> Tous(Control c)
        {
            foreach (Control e in c.Controls)
            {
                yield return e;
                foreach (Control f in Tous(e)) yield return f;
            }
        }

        [Fact]
        public void TaskIsCreatedAndEditedThroughItsControl()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 10);
            // "9" followed by six random digits, for example "9482731". Every crontab query
            // filters on it.
            string profil = "9" + new Random().Next(100000, 999999);
            // The shop and card type numbers come back as strings, the form the settings finders
            // take as their choice.
            string mag = Convert.ToString(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "mag " + cle));
            string carte = Convert.ToString(BaseEssai.Sql("INSERT INTO typecarte (libelle) VALUES (@p0) RETURNING no_typecarte", "carte " + cle));
            try
            {
                // The search key is also the value later expected in the crontab operation column.
                PluginCronTache entree = PluginManager.DefaultManager.SearchCronTaskByEntryName("Tests|Tests.Tasks.TacheEssaiReglages");
                CronTache t = CronTab.NouvelleTache(entree, "", profil);
                string no;
                using (CronTaskEdit ed = new CronTaskEdit(t))
                {
                    Assert.IsType<Ralvemex.ArgsRalvemexImportClient>(ed.Reglages);
                    Control reglages = (Control)ed.Reglages;
                    // No shop nor card type chosen: the control refuses and nothing is written.
                    Assert.False(ed.Valider());
                    Assert.Equal(0L, Convert.ToInt64(BaseEssai.Sql("SELECT count(*) FROM crontab WHERE no_profil = @p0", profil)));

                    // Single fails if the control holds no such field or more than one, which pins
                    // down the control's layout.
                    Tous(reglages).OfType<FTPConfigurator>().Single().URL = new VNWURL { Protocol = "ftp", Host = "ftp-" + cle + ".test", Port = 2121, User = "u", Password = "pw", Path = "/clients" };
                    Tous(reglages).OfType<AvRechFile>().Single(c => c.Name == "avMagasin").Choix = mag;
                    Tous(reglages).OfType<AvRechFile>().Single(c => c.Name == "avCarte").Choix = carte;
                    ed.Libelle.Text = "Import " + cle;
                    // Stored as minutes 30, hours 6 and days of week 1,3, as checked below. The
                    // other fields are not checked.
                    ed.Planification.Text = "30 6 * * * 1,3";
                    ed.Rapport.Text = "ops-" + cle + "@example.test";
                    // A new task reports only its errors, with its progress shown; the user adds DoNotIfInLate.
                    Assert.Equal(new object[] { CronTabOptions.SendOnlyWhenError, CronTabOptions.OSDInform }, ed.Options.CheckedItems.Cast<object>().ToArray());
                    ed.Options.SetItemChecked(ed.Options.Items.IndexOf(CronTabOptions.DoNotIfInLate), true);
                    Assert.True(ed.Valider());
                }
                no = Convert.ToString(BaseEssai.Sql("SELECT no_crontab FROM crontab WHERE no_profil = @p0", profil));
                Assert.Equal("Tests|Tests.Tasks.TacheEssaiReglages", BaseEssai.Sql("SELECT operation FROM crontab WHERE no_crontab = @p0", no));
                // Joins three columns into one string so a single query checks them all.
                Assert.Equal("30|6|1,3", BaseEssai.Sql("SELECT minutes || '|' || heures || '|' || jos FROM crontab WHERE no_crontab = @p0", no));
                string args = (string)BaseEssai.Sql("SELECT args FROM crontab WHERE no_crontab = @p0", no);
                Assert.Contains("ftp-" + cle + ".test", args);
                Assert.Contains("<No_Magasin>" + mag + "</No_Magasin>", args);
                // Options are stored as the integer of the combined flags, the two defaults plus
                // the one the user added.
                Assert.Equal((int)(CronTabOptions.SendOnlyWhenError | CronTabOptions.OSDInform | CronTabOptions.DoNotIfInLate), Convert.ToInt32(BaseEssai.Sql("SELECT options FROM crontab WHERE no_crontab = @p0", no)));
                Assert.Equal("ops-" + cle + "@example.test", BaseEssai.Sql("SELECT send_report_to FROM crontab WHERE no_crontab = @p0", no));

                // The designer lists the profile's task and opens it with its settings loaded back.
                using (CronTab designer = new CronTab(profil, null))
                {
                    designer.Charger();
                    // Single requires the profile to hold exactly one task. The item's Tag carries
                    // its crontab number.
                    ListViewItem it = designer.Liste.Items.Cast<ListViewItem>().Single();
                    Assert.Equal(no, it.Tag);
                    Assert.Equal("Essai réglages", it.SubItems[1].Text);
                    CronTache lue = designer.Lire(no);
                    using (CronTaskEdit ed = new CronTaskEdit(lue))
                    {
                        VNWURL url = Tous((Control)ed.Reglages).OfType<FTPConfigurator>().Single().URL;
                        Assert.Equal("ftp-" + cle + ".test", url.Host);
                        Assert.Equal(2121, url.Port);
                        Assert.Equal("30 6 * * * 1,3", ed.Planification.Text);
                        ed.Planification.Text = "0 22 * * * *";
                        // Validating an existing task rewrites the same row. The checks below
                        // query by the same number, and its settings arguments must survive the
                        // schedule change.
                        Assert.True(ed.Valider());
                    }
                }
                Assert.Equal("0|22|*", BaseEssai.Sql("SELECT minutes || '|' || heures || '|' || jos FROM crontab WHERE no_crontab = @p0", no));
                Assert.Contains("ftp-" + cle + ".test", (string)BaseEssai.Sql("SELECT args FROM crontab WHERE no_crontab = @p0", no));
            }
            finally
            {
                BaseEssai.Sql("DELETE FROM crontab WHERE no_profil = @p0", profil);
                // The casts turn the string parameters into bigint for the key columns.
                BaseEssai.Sql("DELETE FROM magasin WHERE no_magasin = @p0::bigint", mag);
                BaseEssai.Sql("DELETE FROM typecarte WHERE no_typecarte = @p0::bigint", carte);
            }
        }
    }
}
