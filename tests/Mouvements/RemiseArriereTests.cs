/*
 * The test seeds a supplier, a model with one colour, a store, and an article with one purchase
 * receipt dated five days back, then opens the back-rebate window from its plugin menu entry. It
 * sets the supplier and period fields through reflection and clicks OK twice. The first click has
 * no amount typed and must leave the price alone. The second click sends 10 while a timer closes
 * the modal log. The user settings replaced by Connecte are restored in the finally block.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PlugIns;
using RepCommon;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// The back rebate (RemiseArriere/RemiseArriereFrom), opened from its menu entry: the supplier's
    /// rebate over a period goes to the replicator's task, which lowers the period's purchase prices.
    /// </summary>
    [Collection("UiLists")]
    public class RemiseArriereTests
    {
        private static long Ligne(string Table, string Colonnes, params object[] Valeurs)
        {
            string[] p = new string[Valeurs.Length];
            for (int i = 0; i < p.Length; i++)
                p[i] = "@p" + i;
            return Convert.ToInt64(BaseEssai.Sql("INSERT INTO " + Table + " (" + Colonnes + ") VALUES (" + string.Join(", ", p) + ") RETURNING no_" + Table, Valeurs));
        }

        /// <summary>
        /// Reads a non-public instance field of the form's runtime type. A misspelt name makes
        /// GetField return null, and the call then throws.
        /// </summary>
        private static T Champ<T>(Form F, string Nom)
        {
            return (T)F.GetType().GetField(Nom, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(F);
        }

        /// <summary>
        /// A zero amount is refused and sends nothing; 10 off the 100 bought from the supplier in the
        /// period brings the receipt's purchase price from 10 to 9.
        /// </summary>
        [Fact]
        public void RebateTypedInItsWindowLowersThePeriodsPurchasePrices()
        {
            // The 8-character key makes names and codes unique to this run.
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            DateTime jour = DateTime.Today.AddDays(-5);
            long fournisseur = Ligne("fournisseur", "nom", "Fourn " + cle);
            long mo = Ligne("modele", "code_modele, libelle", "R" + cle, "Pull " + cle);
            long cm = Ligne("critmod", "no_modele, libelle", mo, "Rouge");
            // A random six-digit store code keeps runs from clashing on code_magasin.
            long mag = Ligne("magasin", "code_magasin, nom", new Random().Next(100000, 999999), "Mag " + cle);
            long art = Ligne("article", "no_critmod, no_magasin, stock, pa, pamp", cm, mag, 10, 10m, 10m);
            // The header's purchase total (100) comes from its details through the totals triggers.
            long ent = Ligne("entmvt", "no_fournisseur, no_magasin, date_ent, flag_type", fournisseur, mag, jour, (int)TypeMvt.Achat);
            long lig = Ligne("ligmvt", "no_entmvt, no_critmod", ent, cm);
            long det = Ligne("detmvt", "no_ligmvt, no_article, qt_liv, pa, flag_type", lig, art, 10, 10m, (int)TypeMvt.Achat);

            PluginManager m = new PluginManager(new IOLicence.IOLicence(), new[] { typeof(global::Mouvements.PlugInfos4).Assembly });
            // Single fails unless exactly one entry opens RemiseArriereFrom.
            VFormPluginEntry e = m.GetEntries<VFormPluginEntry>(IOLicence.Rights.FromString("*", true)).Single(x => x.CallEntry == typeof(global::Mouvements.RemiseArriere.RemiseArriereFrom));
            Assert.Equal("&Stock|&Commandes|&Remises arrières", e.MenuPath);
            // The settings returned here are the ones in place before Connecte, and they are put
            // back at the end.
            TemplateObjet.ParamsControl.IParamsValues avant = EditionsBonsTests.Connecte("ra-" + cle);
            Form f = PluginMenus.Ouvrir(e, null);
            try
            {
                Champ<AvTextBox.AvRechFile>(f, "avFournisseur").Choix = fournisseur.ToString();
                // The period starts the day before the receipt, so the receipt falls inside it.
                Champ<AvForm.AvDate>(f, "avDateDeb").Date = jour.AddDays(-1);
                Champ<AvForm.AvDate>(f, "avDateFin").Date = DateTime.Today;
                MethodInfo ok = f.GetType().GetMethod("vOk_Click", BindingFlags.Instance | BindingFlags.NonPublic);

                ok.Invoke(f, new object[] { null, EventArgs.Empty });
                Assert.Equal(10m, Convert.ToDecimal(BaseEssai.Sql("SELECT pa FROM detmvt WHERE no_detmvt = @p0", det)));

                // The log the window shows when the task is done is modal: it is closed as it opens.
                bool journal = false;
                // A Windows Forms timer ticks on the UI thread, so it still runs while the modal
                // log blocks Invoke. Every 100 ms it looks for a window titled Journal owned by f.
                Timer t = new Timer { Interval = 100 };
                t.Tick += delegate
                {
                    Form j = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Text == "Journal" && o.Owner == f);
                    if (j == null) return;
                    journal = true;
                    j.Close();
                };
                t.Start();
                try
                {
                    Champ<NumericUpDown>(f, "vMontant").Value = 10m;
                    ok.Invoke(f, new object[] { null, EventArgs.Empty });
                    // Attendre fails the test if the log never appears.
                    Assert.True(Tests.Screens.Essai.Attendre(() => journal));
                }
                finally
                {
                    t.Stop();
                }
            }
            finally
            {
                f.Close();
                Parametre.CurrentUser.Params = avant;
            }
            // This is checked after the window is closed, once the task has written the lowered
            // price.
            Assert.Equal(9m, Convert.ToDecimal(BaseEssai.Sql("SELECT pa FROM detmvt WHERE no_detmvt = @p0", det)));
        }
    }
}
