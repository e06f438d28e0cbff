/*
 * Builds the settings control for the invoice export from PluginSage's single registered entry, as
 * the designer does. It checks how the control loads empty settings, how it loads given ones, and
 * how it saves edits back as TacheExportFactArgs XML.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CronDesigner;
using CronDesigner.LocalControls;
using LanveTo;
using norreTra;
using norroZo.IMail;
using PlugIns;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet;
using Xunit;

namespace Tests.Tasks
{
    /// <summary>036's plug-in past the licence check: its entry as it registers it.</summary>
    public class PluginSageEssai : PluginSage
    {
        public PluginCronTache Entree()
        {
            // Returns the plug-in's only cron-task entry; Single fails if it registers none or
            // several.
            return GetEntries().OfType<PluginCronTache>().Single();
        }
    }

    /// <summary>041's settings control of the Sage export, created from the plug-in's entry as the task designer does.</summary>
    public class Tasks041Tests
    {
        private static IEnumerable<Control> Tous(Control c)
        {
            foreach (Control e in c.Controls)
            {
                yield return e;
                foreach (Control f in Tous(e)) yield return f;
            }
        }

        [Fact]
        public void ExportFactControlLoadsAndSavesMessageAndDesignation()
        {
            PluginCronTache entree = new PluginSageEssai().Entree();
            // The entry must point at TacheExportFact itself, not at the test subclass that skips
            // the licence check.
            Assert.Equal(typeof(TacheExportFact), entree.CallEntry);
            ICronConfControl reglages = CronTaskEdit.CreerControle(entree);
            Assert.IsType<Sage.ExportFactArgsConf>(reglages);
            using (Control c = (Control)reglages)
            {
                // Settings without a message show the task's default one.
                reglages.LoadFromString("");
                UMessageModeleConf message = Tous(c).OfType<UMessageModeleConf>().Single();
                ControlList designation = Tous(c).OfType<ControlList>().Single();
                Assert.Equal("Exportation factures SAGE", message.Sujet.Text);
                // With no settings, the designation list shows the model label, the variant label
                // and the size, in that order.
                Assert.Equal(new object[] { SageArtDesign.LibModele, SageArtDesign.LibCritmod, SageArtDesign.Taille }, designation.RawValue.Cast<object>().ToArray());

                reglages.LoadFromString(new TacheExportFactArgs { MsgOut = new UMessageModele { Recipients = "compta@example.test", Subject = "Sage" }, DesignArt = new[] { SageArtDesign.Marque, SageArtDesign.CodeModele } }.ToXml());
                Assert.Equal("compta@example.test", message.Destinataires.Text);
                // Loading replaces the list with the given two values rather than adding them to
                // the defaults.
                Assert.Equal(new object[] { SageArtDesign.Marque, SageArtDesign.CodeModele }, designation.RawValue.Cast<object>().ToArray());

                message.Destinataires.Text = "sage@example.test";
                designation.RawValue = new[] { SageArtDesign.Taille, SageArtDesign.LibModele };
                TacheExportFactArgs lu = SerializableXml<TacheExportFactArgs>.LoadFromXML(reglages.SaveToString());
                Assert.Equal("sage@example.test", lu.MsgOut.Recipients);
                // The subject comes from the loaded settings and is kept, though only the
                // recipients were edited.
                Assert.Equal("Sage", lu.MsgOut.Subject);
                Assert.Equal(new[] { SageArtDesign.Taille, SageArtDesign.LibModele }, lu.DesignArt);
                // FilterFact was never set in the loaded settings, yet it saves as an empty
                // string.
                Assert.Equal("", lu.FilterFact);
            }
        }
    }
}
