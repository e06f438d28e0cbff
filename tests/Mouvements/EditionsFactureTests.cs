using System;
using System.Reflection;
using System.Windows.Forms;
using EditionsSpec.FactureTraCumulee;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// The cumulative transfer invoice (Editions/FactureTraCumulee): the transfers of the period, per
    /// receiving store, summed per model and price.
    /// </summary>
    [Collection("UiLists")]
    public class EditionsFactureTests
    {
        private static long Ligne(string Table, string Colonnes, params object[] Valeurs)
        {
            string[] p = new string[Valeurs.Length];
            for (int i = 0; i < p.Length; i++)
                p[i] = "@p" + i;
            return Convert.ToInt64(BaseEssai.Sql("INSERT INTO " + Table + " (" + Colonnes + ") VALUES (" + string.Join(", ", p) + ") RETURNING no_" + Table, Valeurs));
        }

        /// <summary>
        /// Two transfers of one model to the same store in the period and one after it: the invoice
        /// of that store sums the first two; "Editer" refuses an inverted period.
        /// </summary>
        [Fact]
        public void InvoiceSumsTheTransfersOfThePeriodForTheReceivingStore()
        {
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            long md = Ligne("magasin", "nom, code_magasin", "Dep" + cle, 1);
            long mc = Ligne("magasin", "nom, code_magasin", "Bout" + cle, 2);
            long mo = Ligne("modele", "code_modele, libelle", "F" + cle, "Veste");
            long cm = Ligne("critmod", "no_modele, libelle", mo, "Noire");
            foreach (object[] v in new[] { new object[] { new DateTime(2024, 5, 2), 3 }, new object[] { new DateTime(2024, 5, 20), 2 }, new object[] { new DateTime(2024, 6, 1), 9 } })
            {
                long ent = Ligne("enttra", "code_ent, date_ent, quarantaine", 1L, v[0], 0);
                Ligne("ligtra", "no_enttra, no_critmod, code_ligne, no_magasind, no_magasinc, qt_t, pad, pvd, quarantaine", ent, cm, 1L, md, mc, v[1], 10m, 25m, 0);
            }

            Type t = Type.GetType("Mouvements.Editions.FactureTraCumulee, Mouvements", true);
            using (Form f = (Form)Activator.CreateInstance(t, true))
            {
                object ctl = t.GetField("factureTraCumuleeParamControl1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                PropertyInfo options = ctl.GetType().GetProperty("Options");
                MethodInfo edite = t.GetMethod("vButtonTemplateEdit_Click", BindingFlags.Instance | BindingFlags.NonPublic);

                options.SetValue(ctl, new FactureTransfertCumuleeOptions { DateDebut = new DateTime(2024, 5, 31), DateFin = new DateTime(2024, 5, 1), NoMagasinReceveur = mc.ToString() });
                edite.Invoke(f, new object[] { null, EventArgs.Empty });
                foreach (Form o in Application.OpenForms)
                    Assert.False(o is VReport.VReportPreview);

                options.SetValue(ctl, new FactureTransfertCumuleeOptions { DateDebut = new DateTime(2024, 5, 1), DateFin = new DateTime(2024, 5, 31), NoMagasinReceveur = mc.ToString() });
                edite.Invoke(f, new object[] { null, EventArgs.Empty });
                VReport.VReportPreview apercu = null;
                foreach (Form o in Application.OpenForms)
                    if (o is VReport.VReportPreview)
                        apercu = (VReport.VReportPreview)o;
                Assert.NotNull(apercu);
                VReport.VReportTable tab = Assert.Single(apercu.Report.Tables);
                apercu.Close();
                Assert.Contains("Bout" + cle, tab.Titre);
                Assert.Equal(new[] { "F" + cle, "Veste Noire", "5", "10.00", "50.00" }, Assert.Single(tab.Lignes));
                Assert.Equal("50.00", tab.Total[4]);
            }
        }
    }
}
