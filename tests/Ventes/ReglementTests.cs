/*
 * Drives a real till window for a shop that has only one currency, to check that a plain cash
 * payment is recorded as cash. Rows are inserted directly into the database through Ligne, and
 * private fields of the till object are read by reflection through Champ. Attendre pumps window
 * messages until a condition holds and fails on any unexpected window. The static constructor
 * first runs the till tests' setup of the user's settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GestionBase.ClassWrite;
using quaveZa;
using Ventes;
using Xunit;

namespace Tests.Ventes
{
    /// <summary>
    /// Payment behaviours (RepCommon.ComportementReglement) as the till reads them.
    /// </summary>
    public class ReglementTests
    {
        static ReglementTests()
        {
            // The user's settings as the till tests set them (VenteTests' static constructor).
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Tests.Tables.VenteTests).TypeHandle);
        }

        private static long Ligne(string table, string colonnes, params object[] valeurs)
        {
            // One placeholder per value: three values give "@p0, @p1, @p2". Table and column names
            // go into the SQL text; only the values are parameters.
            string[] p = new string[valeurs.Length];
            for (int i = 0; i < p.Length; i++)
                p[i] = "@p" + i;
            // The key is read back through RETURNING, so the table's key column must be named no_
            // followed by the table name.
            return Convert.ToInt64(BaseEssai.Sql("INSERT INTO " + table + " (" + colonnes + ") VALUES (" + string.Join(", ", p) + ") RETURNING no_" + table, valeurs));
        }

        private static T Champ<T>(object o, string nom)
        {
            // A misspelt field name makes GetField return null, so GetValue then throws a
            // NullReferenceException.
            return (T)o.GetType().GetField(nom, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>Pumps the window's messages until Condition holds; another window that opens fails the test.</summary>
        private static void Attendre(Func<bool> Condition, string Quoi, ICollection<Form> Attendues)
        {
            // The 30-second deadline is checked only after the condition has failed, so a
            // condition that already holds returns at once.
            DateTime fin = DateTime.Now.AddSeconds(30);
            while (!Condition())
            {
                // Only forms listed in Attendues and progress windows may be visible; the
                // exception names the type and title of the first other visible form.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (!Attendues.Contains(f) && f.Visible && f.GetType().Name != "ProgressWindow")
                        throw new InvalidOperationException(Quoi + ": " + f.GetType().Name + " " + f.Text);
                if (DateTime.Now > fin) throw new TimeoutException(Quoi);
                // The test runs on the window's thread, so the window only shows, enables controls
                // and handles focus changes while messages are pumped here.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// In a shop with no second currency, plain cash (EspèceSeul) is taken as cash, not as a
        /// payment in the shop's second currency (Monnaie): the payment line is added for the amount.
        /// </summary>
        [Fact]
        public void PlainCashIsAcceptedWithoutASecondCurrency()
        {
            // Eight hex characters keep the shop, payment codes and tax group distinct between
            // runs.
            string cle = Guid.NewGuid().ToString("N").Substring(0, 8);
            DateTime jour = DateTime.Today;
            long monnaie = Ligne("monnaies", "nom, symbole", "Euro", "E");
            long mag = Ligne("magasin", "nom, ville, code_magasin, no_monnaies", "Mag " + cle, "Lyon", 71, monnaie);
            long entvte = Ligne("entvte", "no_magasin, date_vte, caisse", mag, jour, 4);
            long vendeur = Ligne("vendeur", "code_vendeur, nom, prenom", 4000 + new Random().Next(5000), "Martin", "Léa");
            long especes = Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)(RepCommon.ComportementReglement.EspeceLocale | RepCommon.ComportementReglement.EspèceSeul), monnaie, "ES" + cle, "Espèces");
            Ligne("reglement", "flag, no_monnaies, type_reg, libelle", (int)(RepCommon.ComportementReglement.NumTicket | RepCommon.ComportementReglement.IndexeConfirm), monnaie, "FT" + cle, "Fin de transaction");
            BaseEssai.Sql("UPDATE magasin SET no_pays = @p0 WHERE no_magasin = @p1", Ligne("pays", "pays", "France"), mag);
            ParamVente.OptionVente.TaxeVenteDefaut = Ligne("groupe_taxe", "libelle", "TVA " + cle).ToString();

            // Holds the owner and, once it exists, the till window; any other form that becomes
            // visible fails the waits.
            List<Form> attendues = new List<Form>();
            Form owner = new Form();
            owner.Show();
            attendues.Add(owner);
            OVentes vente = new OVentes();
            try
            {
                vente.Run(entvte.ToString(), owner, jour, 71, mag.ToString(), 4);
                IVentes fenetre = Champ<IVentes>(vente, "_FenetreVente");
                attendues.Add(fenetre.GetForm());
                Attendre(() => fenetre.GetForm().Visible && fenetre.ControlCaissier.Enabled, "window ready for the cashier's code", attendues);
                // The shop has one currency, so the till has no second currency.
                Assert.Null(vente.InfoVente.SDMonnaie);
                fenetre.ValeurCaissier = vendeur.ToString();
                fenetre.GetForm().Activate();
                // Focus goes to the cashier field and then leaves it for the ticket field; the
                // wait below then expects a ticket to be open.
                fenetre.ControlCaissier.Select();
                fenetre.ControlNDebit.Select();
                Attendre(() => Champ<TLigVte>(vente, "_DebitEncours") != null && fenetre.ControlRecherche.Enabled, "ticket open", attendues);

                TLigVte debit = Champ<TLigVte>(vente, "_DebitEncours");
                vente.AddReglement(especes.ToString(), 20m);
                Attendre(() => debit.ModRegs.Count == 1, "cash payment", attendues);
                Assert.Equal(20m, debit.ModRegs[0].Rg);
                Assert.Equal(especes.ToString(), debit.ModRegs[0].Reglement.No_Interne);
            }
            finally
            {
                // The till window is disposed only if it was created and still exists, and the
                // owner is always disposed, so no form is left open for later tests.
                IVentes f = Champ<IVentes>(vente, "_FenetreVente");
                if (f != null && !f.IsDisposed) f.GetForm().Dispose();
                owner.Dispose();
            }
        }
    }
}
