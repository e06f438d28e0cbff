/*
 * Creates the settings controls of the melbeRia customer export and import from the plug-in's own
 * registered entries, through CronTaskEdit.CreerControle as the designer does. Each test checks
 * both directions: LoadFromString fills the child controls, and edits made in those controls come
 * back out of SaveToString. The child controls are found by walking the whole control tree,
 * whatever their depth.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CronDesigner;
using CronDesigner.LocalControls;
using melbeRia;
using NetworkLayer.Utilitaires;
using PlugIns;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet;
using VegaControl;
using Xunit;

namespace Tests.Tasks
{
    /// <summary>035's plug-in past the licence check: its entries as it registers them.</summary>
    public class PlugInfosEssai035 : melbeRia.PlugInfos
    {
        /// <summary>
        /// Picks the registered cron-task entry with this display name; Single throws if none match
        /// or more than one does.
        /// </summary>
        public PluginCronTache Entree(string Libelle)
        {
            return GetEntries().OfType<PluginCronTache>().Single(e => e.Name == Libelle);
        }
    }

    /// <summary>039's settings controls of the customer exchange, created from 035's registration as the task designer does.</summary>
    public class Tasks039Tests
    {
        /// <summary>
        /// Lazily yields every descendant, each control before its own children, so LINQ filters
        /// can search the whole tree.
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
        public void ExportControlLoadsAndSavesItsDestinationAndCodes()
        {
            ICronConfControl reglages = CronTaskEdit.CreerControle(new PlugInfosEssai035().Entree("Private export clients"));
            Assert.IsType<Private.ArgsExportClient>(reglages);
            using (Control c = (Control)reglages)
            {
                reglages.LoadFromString(new CronArgsExportClient { URL = new VNWURL { Protocol = "email" }, EmailAddress = "ops@example.test", EmailSubject = "Clients", EncodageSupport = "9999" }.ToXml());
                SendWorkControl envoi = Tous(c).OfType<SendWorkControl>().Single();
                // The codes box is the VTextBox that shares the send control's parent, and Single
                // fails if that parent holds any other one.
                VTextBox codes = Tous(c).OfType<VTextBox>().Single(t => t.Parent == envoi.Parent);
                Assert.Equal(SendWorkMethods.EMail, envoi.SelectedMethod);
                Assert.Equal("ops@example.test", envoi.EMail);
                Assert.Equal("9999", codes.Text);

                envoi.SelectedMethod = SendWorkMethods.File;
                envoi.FilePath = "/srv/echange";
                // Spaces are typed around the codes, and the saved EncodageSupport comes back
                // trimmed.
                codes.Text = " 999905;999906 ";
                // SaveToString returns the settings XML, which is read back into the args type so
                // its fields can be checked directly.
                CronArgsExportClient lu = SerializableXml<CronArgsExportClient>.LoadFromXML(reglages.SaveToString());
                Assert.Equal("file", lu.URL.Protocol);
                Assert.Equal("/srv/echange", lu.URL.Path);
                Assert.Equal("999905;999906", lu.EncodageSupport);
            }
        }

        [Fact]
        public void ImportControlLoadsAndSavesItsFtpAddress()
        {
            ICronConfControl reglages = CronTaskEdit.CreerControle(new PlugInfosEssai035().Entree("Private importation clients"));
            Assert.IsType<Private.ArgsImportClient>(reglages);
            using (Control c = (Control)reglages)
            {
                reglages.LoadFromString(new CronArgsImportClient { URL = new VNWURL { Protocol = "ftp", Host = "ftp.example.test", Port = 21, User = "u", Password = "p", Path = "/clients" } }.ToXml());
                FTPConfigurator ftp = Tous(c).OfType<FTPConfigurator>().Single();
                Assert.Equal("ftp.example.test", ftp.URL.Host);
                Assert.Equal("/clients", ftp.URL.Path);

                // Assigning a new VNWURL replaces the whole address; host, port and path are then
                // read from the saved XML.
                ftp.URL = new VNWURL { Protocol = "ftp", Host = "autre.example.test", Port = 2121, User = "v", Password = "q", Path = "/echange" };
                CronArgsImportClient lu = SerializableXml<CronArgsImportClient>.LoadFromXML(reglages.SaveToString());
                Assert.Equal("autre.example.test", lu.URL.Host);
                Assert.Equal(2121, lu.URL.Port);
                Assert.Equal("/echange", lu.URL.Path);
            }
        }
    }
}
