/*
 * Drives the designer's settings control for the evleNex customer export from start to finish. A
 * task is created from its plug-in entry, edited through CronTaskEdit and validated, and then the
 * crontab row's XML args are read back with SQL. The first test reloads that row through a CronTab
 * designer and edits it again, so the save path and the load path both run on the same row. Each
 * test keys its rows by a random profile number and deletes them in finally, so a failed assertion
 * leaves no task behind.
 */
using System;
using System.Linq;
using CronDesigner;
using CronDesigner.LocalControls;
using norroZo.Utilitaire;
using PlugIns;
using RepGestionBase.Utilitaire.TacheCron;
using Xunit;

namespace Tests.Tasks
{
    /// <summary>001's ArgsRalvemexClient: the customer export's settings edited in the task designer.</summary>
    public class Tasks001Tests
    {
        /// <summary>
        /// Depth-first search of the control tree for a SendWorkControl. Each child is checked
        /// itself before its own children are searched, and null comes back when no branch holds
        /// one.
        /// </summary>
        private static SendWorkControl Envoi(System.Windows.Forms.Control c)
        {
            foreach (System.Windows.Forms.Control e in c.Controls)
            {
                SendWorkControl s = e as SendWorkControl ?? Envoi(e);
                if (s != null) return s;
            }
            return null;
        }

        [Fact]
        public void ArgsRalvemexClientSavesAndReloadsTheDestination()
        {
            // Ten hex characters of a fresh Guid make the stored path, label, address and subject
            // unique to this run, so the Contains checks on args match only what this run wrote.
            string cle = Guid.NewGuid().ToString("N").Substring(0, 10);
            // Random.Next excludes its upper bound, so the profile is a seven-character string
            // from 8100000 to 8999998, such as 8123456; every row of this test is found and
            // deleted by it.
            string profil = "8" + new Random().Next(100000, 999999);
            try
            {
                PluginCronTache entree = PluginManager.DefaultManager.SearchCronTaskByEntryName("evleNex|evleNex.TacheRalvemexClient");
                CronTache t = CronTab.NouvelleTache(entree, "", profil);
                using (CronTaskEdit ed = new CronTaskEdit(t))
                {
                    Ralvemex.ArgsRalvemexClient reglages = Assert.IsType<Ralvemex.ArgsRalvemexClient>(ed.Reglages);
                    SendWorkControl envoi = Envoi(reglages);
                    // A new task sends by mail.
                    Assert.Equal(SendWorkMethods.EMail, envoi.SelectedMethod);
                    envoi.SelectedMethod = SendWorkMethods.File;
                    envoi.FilePath = @"C:\Exports\clients-" + cle;
                    ed.Libelle.Text = "Clients " + cle;
                    ed.Planification.Text = "0 3 * * * *";
                    // Valider must return true for the row to be written; the queries below find
                    // that row through its profile and then its number.
                    Assert.True(ed.Valider());
                }
                // Convert.ToString turns the numeric key into the string passed as @p0 to the
                // later queries and to designer.Lire.
                string no = Convert.ToString(BaseEssai.Sql("SELECT no_crontab FROM crontab WHERE no_profil = @p0", profil));
                Assert.Equal("evleNex|evleNex.TacheRalvemexClient", BaseEssai.Sql("SELECT operation FROM crontab WHERE no_crontab = @p0", no));
                string args = (string)BaseEssai.Sql("SELECT args FROM crontab WHERE no_crontab = @p0", no);
                // The folder is stored with slashes.
                Assert.Contains("<Protocol>file</Protocol>", args);
                Assert.Contains("<Path>C:/Exports/clients-" + cle + "</Path>", args);

                using (CronTab designer = new CronTab(profil, null))
                {
                    // Charger loads the profile's tasks so that Lire can hand back the saved one
                    // by its number.
                    designer.Charger();
                    using (CronTaskEdit ed = new CronTaskEdit(designer.Lire(no)))
                    {
                        SendWorkControl envoi = Envoi((Ralvemex.ArgsRalvemexClient)ed.Reglages);
                        Assert.Equal(SendWorkMethods.File, envoi.SelectedMethod);
                        // The reloaded control shows the slash form, not the backslash path typed
                        // before the first save.
                        Assert.Equal("C:/Exports/clients-" + cle, envoi.FilePath);
                        // Changed to mail: the address and subject are kept for the export's mail.
                        envoi.SelectedMethod = SendWorkMethods.EMail;
                        envoi.EMail = "compta-" + cle + "@example.test";
                        envoi.Subject = "Clients " + cle;
                        Assert.True(ed.Valider());
                    }
                }
                // args is read again from the same no_crontab, so these checks see what the second
                // Valider stored.
                args = (string)BaseEssai.Sql("SELECT args FROM crontab WHERE no_crontab = @p0", no);
                Assert.Contains("<Protocol>email</Protocol>", args);
                Assert.Contains("<EmailAddress>compta-" + cle + "@example.test</EmailAddress>", args);
                Assert.Contains("<EmailSubject>Clients " + cle + "</EmailSubject>", args);
            }
            finally
            {
                // Deleting by profile removes whatever rows either save wrote, even when an
                // assertion failed midway.
                BaseEssai.Sql("DELETE FROM crontab WHERE no_profil = @p0", profil);
            }
        }

        [Fact]
        public void ArgsRalvemexClientSavesTheCompression()
        {
            // Only a profile is needed here, because the assertion reads args by profile rather
            // than by task number.
            string profil = "8" + new Random().Next(100000, 999999);
            try
            {
                PluginCronTache entree = PluginManager.DefaultManager.SearchCronTaskByEntryName("evleNex|evleNex.TacheRalvemexClient");
                using (CronTaskEdit ed = new CronTaskEdit(CronTab.NouvelleTache(entree, "", profil)))
                {
                    SendWorkControl envoi = Envoi((Ralvemex.ArgsRalvemexClient)ed.Reglages);
                    // A new task starts uncompressed, so the true read back below can only come
                    // from this edit.
                    Assert.False(envoi.Compression);
                    envoi.Compression = true;
                    ed.Libelle.Text = "Clients compressés";
                    ed.Planification.Text = "0 3 * * * *";
                    Assert.True(ed.Valider());
                }
                Assert.Contains("<Compression>true</Compression>", (string)BaseEssai.Sql("SELECT args FROM crontab WHERE no_profil = @p0", profil));
            }
            finally
            {
                BaseEssai.Sql("DELETE FROM crontab WHERE no_profil = @p0", profil);
            }
        }
    }
}
