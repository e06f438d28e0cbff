/*
 * Drives the ChangeDateCde form by reflection without showing it. SetEnt gives it the chosen
 * orders, its private date controls and filter are set, and vOk_Click runs its OK action. Orders,
 * lines and models are seeded through BaseEssai.Sql, and each line's date_liv is read back
 * afterwards. A WinForms timer closes and counts any other form that opens during OK, so the end
 * message box cannot block the test; OpenFormsExtensions gives Application.OpenForms a typed
 * enumeration for that loop.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using ExtractionWindow;
using Mouvements;
using RepGestionSQL;
using Xunit;

namespace Tests.Mouvements
{
    /// <summary>
    /// The supplier-order list's "change expected dates" action (ChangeDateCde).
    /// </summary>
    [Collection("UiLists")]
    public class ChangeDateCdeTests
    {
        /// <summary>
        /// Creates a model and one variant, both named by Code, and returns the variant's number.
        /// </summary>
        private static long Critmod(string Code)
        {
            long modele = Convert.ToInt64(BaseEssai.Sql("INSERT INTO modele (code_modele) VALUES (@p0) RETURNING no_modele", Code));
            return Convert.ToInt64(BaseEssai.Sql("INSERT INTO critmod (no_modele, libelle) VALUES (@p0, @p1) RETURNING no_critmod", modele, Code));
        }

        private static long Ligne(long Entete, long Critmod, DateTime Livraison)
        {
            return Convert.ToInt64(BaseEssai.Sql("INSERT INTO ligcde (no_entcde, no_critmod, date_liv) VALUES (@p0, @p1, @p2) RETURNING no_ligcde", Entete, Critmod, Livraison));
        }

        private static DateTime Livraison(long Ligne)
        {
            return Convert.ToDateTime(BaseEssai.Sql("SELECT date_liv FROM ligcde WHERE no_ligcde = @p0", Ligne));
        }

        /// <summary>
        /// Reads a private instance field by name; a wrong name gives a NullReferenceException
        /// because GetField then returns null.
        /// </summary>
        private static T Champ<T>(object Objet, string Nom)
        {
            return (T)Objet.GetType().GetField(Nom, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Objet);
        }

        /// <summary>
        /// OK moves to the new date the lines of the chosen orders that were due on the old day and
        /// whose model passes the dialog's filter; other days, other models and other orders keep
        /// their date. The end message box comes once.
        /// </summary>
        [Fact]
        public void OkMovesTheFilteredLinesOfTheChosenOrdersDueThatDay()
        {
            // A whole GUID keeps the codes and order labels unique for each run.
            string cle = Guid.NewGuid().ToString("N");
            long retenu = Critmod("R" + cle), autre = Critmod("A" + cle);
            long e1 = Convert.ToInt64(BaseEssai.Sql("INSERT INTO entcde (libelle) VALUES (@p0) RETURNING no_entcde", cle));
            long e2 = Convert.ToInt64(BaseEssai.Sql("INSERT INTO entcde (libelle) VALUES (@p0) RETURNING no_entcde", cle));
            long e3 = Convert.ToInt64(BaseEssai.Sql("INSERT INTO entcde (libelle) VALUES (@p0) RETURNING no_entcde", cle));
            DateTime jour = new DateTime(2031, 3, 14), veille = jour.AddDays(-1), nouveau = new DateTime(2031, 4, 2);
            // l1 is due at 10:00 on the old day and still moves, so the match is made on the day
            // and not on the exact time.
            long l1 = Ligne(e1, retenu, jour.AddHours(10));
            // l2 has the other model, l4 is due the day before, and l5 belongs to an order that is
            // not chosen; these three keep their dates.
            long l2 = Ligne(e1, autre, jour);
            long l3 = Ligne(e2, retenu, jour);
            long l4 = Ligne(e2, retenu, veille);
            long l5 = Ligne(e3, retenu, jour);

            using (ChangeDateCde f = new ChangeDateCde())
            {
                // SetEnt is private, and the list it receives holds only e1 and e2.
                typeof(ChangeDateCde).GetMethod("SetEnt", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(f, new object[] { new List<long> { e1, e2 } });
                Champ<AvForm.AvDate>(f, "avDate1").Date = jour;
                Champ<AvForm.AvDate>(f, "avDate2").Date = nouveau;
                FrontEndFilterComponent filtre = Champ<FrontEndFilterComponent>(f, "frontEndFilterComponent1");
                // Only the retenu variant passes the Modele filter.
                filtre.Include("Modele", retenu);

                int fenetres = 0;
                // A Windows Forms timer ticks on the UI thread, which keeps pumping messages while
                // a modal box is open inside vOk_Click, so the tick can close that box.
                Timer t = new Timer { Interval = 200 };
                t.Tick += delegate
                {
                    // OpenForms is copied into a list first, because closing a form changes the
                    // collection while it is being enumerated.
                    foreach (Form o in new List<Form>(Application.OpenForms.Cast()))
                    {
                        // The form under test is left open; only other forms are counted and
                        // closed.
                        if (o == f) continue;
                        fenetres++;
                        o.Close();
                    }
                };
                t.Start();
                try
                {
                    typeof(ChangeDateCde).GetMethod("vOk_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(f, new object[] { f, EventArgs.Empty });
                }
                finally
                {
                    // Stopped in finally so the timer cannot fire after the test, even if OK
                    // throws.
                    t.Stop();
                }
                // Exactly one other form, the end message box, was seen and closed.
                Assert.Equal(1, fenetres);
            }

            Assert.Equal(nouveau, Livraison(l1));
            Assert.Equal(nouveau, Livraison(l3));
            Assert.Equal(jour, Livraison(l2));
            Assert.Equal(veille, Livraison(l4));
            Assert.Equal(jour, Livraison(l5));
        }
    }

    internal static class OpenFormsExtensions
    {
        /// <summary>
        /// FormCollection enumerates items as object, so this yields each entry as a Form for the
        /// typed loop.
        /// </summary>
        public static IEnumerable<Form> Cast(this FormCollection Forms)
        {
            foreach (Form f in Forms) yield return f;
        }
    }
}
