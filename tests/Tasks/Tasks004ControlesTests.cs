using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AvForm;
using AvTextBox;
using CronDesigner;
using CronDesigner.LocalControls;
using norroZo.Utilitaire;
using obraVel;
using PlugIns;
using RepGestionBase.Utilitaire.TacheCron;
using TemplateObjet;
using VegaControl;
using Xunit;

namespace Tests.Tasks
{
    /// <summary>The Pririfen export's settings control (065's Pririfen.ArgsPririfen, named by 004's registration) in the task designer.</summary>
    public class Tasks004ControlesTests
    {
        private static IEnumerable<Control> Tous(Control c)
        {
            foreach (Control e in c.Controls)
            {
                yield return e;
                foreach (Control f in Tous(e)) yield return f;
            }
        }

        private static DataGridViewRow Ligne(DataGridView Grille, string NoMagasin)
        {
            return Grille.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Tag == NoMagasin);
        }

        [Fact]
        public void ArgsPririfenSavesAndReloadsTheExportAndItsShops()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 10);
            string profil = "8" + new Random().Next(100000, 999999);
            string m1 = Convert.ToString(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "mag a " + cle));
            string m2 = Convert.ToString(BaseEssai.Sql("INSERT INTO magasin (nom) VALUES (@p0) RETURNING no_magasin", "mag b " + cle));
            string fournisseur = Convert.ToString(BaseEssai.Sql("INSERT INTO fournisseur (nom) VALUES (@p0) RETURNING no_fournisseur", "four " + cle));
            try
            {
                PluginCronTache entree = PluginManager.DefaultManager.SearchCronTaskByEntryName("obraVel|obraVel.TachePririfen");
                CronTache t = CronTab.NouvelleTache(entree, "", profil);
                using (CronTaskEdit ed = new CronTaskEdit(t))
                {
                    Control reglages = (Control)ed.Reglages;
                    Assert.Equal("Pririfen.ArgsPririfen", reglages.GetType().FullName);
                    SendWorkControl envoi = Tous(reglages).OfType<SendWorkControl>().Single();
                    DataGridView grille = Tous(reglages).OfType<DataGridView>().Single();
                    // The control's own fields, beside the send control (which has fields of its own).
                    List<Control> champs = Tous(reglages).Where(x => x.Parent == envoi.Parent).ToList();
                    VTextBox date = champs.OfType<VTextBox>().Single();
                    // A new export sends by mail the sales of the ten days up to today.
                    Assert.Equal(SendWorkMethods.EMail, envoi.SelectedMethod);
                    Assert.Equal("<TODAY>", date.Text);
                    Assert.Equal(10, champs.OfType<NumericUpDown>().Single().Value);
                    // No shop ticked: nothing is saved, a bubble says why.
                    Assert.False(ed.Valider());
                    Assert.Equal("Aucun magasin à exporter", VCtrlHotSpot.Sur(grille).Message);

                    envoi.SelectedMethod = SendWorkMethods.File;
                    envoi.FilePath = @"C:\Exports\pririfen-" + cle;
                    champs.OfType<VCheckBox>().Single(c => c.Text == "Exporter les ventes").Checked = true;
                    champs.OfType<AvRechFile>().Single().Choix = fournisseur;
                    champs.OfType<NumericUpDown>().Single().Value = 5;
                    date.Text = "31/01/2026";
                    Ligne(grille, m1).Cells["Choix"].Value = true;
                    Ligne(grille, m1).Cells["Mapping"].Value = " P01 ";
                    Ligne(grille, m2).Cells["Mapping"].Value = "P02";
                    ed.Libelle.Text = "Pririfen " + cle;
                    ed.Planification.Text = "0 3 * * * *";
                    Assert.True(ed.Valider());
                }
                string no = Convert.ToString(BaseEssai.Sql("SELECT no_crontab FROM crontab WHERE no_profil = @p0", profil));
                CronArgsPririfen args = SerializableXml<CronArgsPririfen>.LoadFromXML((string)BaseEssai.Sql("SELECT args FROM crontab WHERE no_crontab = @p0", no));
                Assert.Equal("file|C:/Exports/pririfen-" + cle, args.URL.Protocol + "|" + args.URL.Path);
                Assert.Equal(new[] { false, false, true }, new[] { args.ExportMagasin, args.ExportArticle, args.ExportVente });
                Assert.Equal(fournisseur + "|5|31/01/2026", args.No_Fournisseur + "|" + args.NbJours + "|" + args.Date);
                Assert.Equal(new[] { m1 }, args.ListeMagasin.ToArray());
                // Only the shops given a code are mapped, their code trimmed.
                Assert.Equal(new[] { m1 + "=P01", m2 + "=P02" }, args.MappingMagasin.Select(m => m.No_Magasin + "=" + m.Mapping).ToArray());

                using (CronTab designer = new CronTab(profil, null))
                {
                    designer.Charger();
                    using (CronTaskEdit ed = new CronTaskEdit(designer.Lire(no)))
                    {
                        Control reglages = (Control)ed.Reglages;
                        DataGridView grille = Tous(reglages).OfType<DataGridView>().Single();
                        Assert.Equal(SendWorkMethods.File, Tous(reglages).OfType<SendWorkControl>().Single().SelectedMethod);
                        Assert.True(Tous(reglages).OfType<VCheckBox>().Single(c => c.Text == "Exporter les ventes").Checked);
                        Assert.Equal(new object[] { true, "P01" }, new[] { Ligne(grille, m1).Cells["Choix"].Value, Ligne(grille, m1).Cells["Mapping"].Value });
                        Assert.Equal(new object[] { false, "P02" }, new[] { Ligne(grille, m2).Cells["Choix"].Value, Ligne(grille, m2).Cells["Mapping"].Value });
                    }
                }
            }
            finally
            {
                BaseEssai.Sql("DELETE FROM crontab WHERE no_profil = @p0", profil);
                BaseEssai.Sql("DELETE FROM magasin WHERE no_magasin IN (@p0::bigint, @p1::bigint)", m1, m2);
                BaseEssai.Sql("DELETE FROM fournisseur WHERE no_fournisseur = @p0::bigint", fournisseur);
            }
        }
    }
}
