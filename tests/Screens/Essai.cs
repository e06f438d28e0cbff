using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RepGestionSQL;

namespace Tests.Screens
{
    /// <summary>What the screen tests share: SQL on the test database, waiting with the message loop running.</summary>
    internal static class Essai
    {
        /// <summary>Runs the message loop until Condition holds (false after 15 s).</summary>
        public static bool Attendre(Func<bool> Condition)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!Condition())
            {
                if (sw.ElapsedMilliseconds > 15000) return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        public static object Champ(object Objet, string Nom)
        {
            return Objet.GetType().GetField(Nom, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Objet);
        }

        public static void Appeler(object Objet, string Nom, params object[] Args)
        {
            Objet.GetType().GetMethod(Nom, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Objet, Args);
        }

        /// <summary>A profile (user, password, rights) on a new shop; returns the shop's number.</summary>
        public static string Profil(string Utilisateur, string MotDePasse, string Droits, int CodeMagasin, string NomMagasin)
        {
            string mag = Convert.ToString(BaseEssai.Sql("INSERT INTO magasin (code_magasin, nom) VALUES (@p0, @p1) RETURNING no_magasin", CodeMagasin, NomMagasin));
            BaseEssai.Sql("INSERT INTO profil (utilisateur, password, rights, no_magasin) VALUES (@p0, @p1, @p2, @p3)", Utilisateur, MotDePasse, Droits, Convert.ToInt64(mag));
            return mag;
        }

        /// <summary>Answers the next message box with the button of this result, as soon as it shows.</summary>
        public static Timer Repondre(DialogResult Reponse)
        {
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!f.GetType().Name.Contains("MessageBox")) continue;
                    // The button is found by its text: Mono gives a Yes/No box's No button the Cancel result.
                    Button b = Tous(f).OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == Reponse.ToString());
                    // Mono clicks only a button that can be selected: a box not shown yet is answered at a later tick.
                    if (b == null || !b.CanSelect) continue;
                    t.Stop();
                    b.PerformClick();
                    return;
                }
            };
            t.Start();
            return t;
        }

        private static System.Collections.Generic.IEnumerable<Control> Tous(Control Parent)
        {
            foreach (Control c in Parent.Controls)
            {
                yield return c;
                foreach (Control d in Tous(c)) yield return d;
            }
        }
    }
}
