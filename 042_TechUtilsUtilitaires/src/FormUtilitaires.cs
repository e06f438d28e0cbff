/*
 * Builds a window that lists one instance of each concrete IUtilitaires with a public
 * parameterless constructor found by reflection in the loaded assemblies. Lancer runs the chosen
 * utility on the UI thread inside a ProgressTraitment. While it runs, EnCours holds the utility
 * and the launch button is disabled. DoProgress and Log are the channels the utility reports
 * through via ParentForm.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using RepCommon;
using RepGestionSQL;
using TemplateObjet;

namespace TechUtils.Utilitaires
{
    /// <summary>
    /// Fenêtre des utilitaires techniques : la liste des IUtilitaires des assemblées chargées ;
    /// « Lancer » exécute celui qui est choisi, avec sa barre d'avancement et son journal.
    /// </summary>
    public class FormUtilitaires : Form
    {
        private readonly ListBox _Liste;
        private readonly ProgressBar _Progression;
        private readonly TextBox _Journal;
        private readonly Button _Lancer;

        /// <summary>Les connexions utilisées par les utilitaires (par défaut celles du Settings.xml).</summary>
        public ISqlConnectionsPool Pool { get; set; }

        /// <summary>L'utilitaire en cours, ou null.</summary>
        public IUtilitaires EnCours { get; private set; }

        public FormUtilitaires()
        {
            Text = LoadResources.LoadPack.Translate("Utilitaires");
            Size = new Size(520, 420);
            _Liste = new ListBox { Dock = DockStyle.Top, Height = 120 };
            _Progression = new ProgressBar { Dock = DockStyle.Top, Height = 18 };
            _Lancer = new Button { Dock = DockStyle.Bottom, Text = LoadResources.LoadPack.Translate("&Lancer") };
            _Journal = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical };
            _Lancer.Click += delegate
            {
                IUtilitaires u = _Liste.SelectedItem as IUtilitaires;
                if (u != null)
                    Lancer(u);
            };
            // A docked control added later is laid out first, so the Fill journal must be added
            // first to take only the space left; the list ends above the progress bar.
            Controls.Add(_Journal);
            Controls.Add(_Progression);
            Controls.Add(_Liste);
            Controls.Add(_Lancer);
            // The list is filled once at construction, and the first entry is preselected so
            // "Lancer" works without a click.
            foreach (IUtilitaires u in Trouver())
                _Liste.Items.Add(u);
            if (_Liste.Items.Count > 0)
                _Liste.SelectedIndex = 0;
        }

        /// <summary>Une instance de chaque IUtilitaires des assemblées chargées.</summary>
        public static List<IUtilitaires> Trouver()
        {
            List<IUtilitaires> l = new List<IUtilitaires>();
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // Types that failed to load appear as null entries in e.Types, which is why
                    // the loop tests t for null.
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    try
                    {
                        // GetConstructor(Type.EmptyTypes) only finds a public parameterless
                        // constructor, so types without one are skipped instead of making
                        // Activator fail.
                        if (t != null && !t.IsAbstract && typeof(IUtilitaires).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                            l.Add((IUtilitaires)Activator.CreateInstance(t));
                    }
                    catch (TypeLoadException)
                    {
                        // Un type d'une assemblée étrangère au programme (outils de test du dossier) qui ne se charge pas.
                    }
                }
            }
            return l;
        }

        /// <summary>Les utilitaires proposés.</summary>
        public IEnumerable<IUtilitaires> Utilitaires
        {
            get { foreach (IUtilitaires u in _Liste.Items) yield return u; }
        }

        /// <summary>Exécute l'utilitaire ; une erreur est écrite au journal puis relancée.</summary>
        public void Lancer(IUtilitaires Utilitaire)
        {
            // ParentForm and EnCours are set before Run so that the utility's Log, its pool choice
            // and AssureRepIsNotOnline see this window and this run.
            Utilitaire.ParentForm = this;
            EnCours = Utilitaire;
            _Lancer.Enabled = false;
            DoProgress(0);
            Log(Utilitaire.ToString(), LogType.Infos);
            try
            {
                using (ProgressTraitment t = new ProgressTraitment())
                    Utilitaire.Run(t);
                DoProgress(100);
                Log(LoadResources.LoadPack.Translate("Terminé"), LogType.Infos);
            }
            catch (Exception e)
            {
                // Only the message is logged before rethrowing; the finally block still clears
                // EnCours and re-enables the button; the bar is set to 100 only on success.
                Log(e.Message, LogType.Infos);
                throw;
            }
            finally
            {
                EnCours = null;
                _Lancer.Enabled = true;
            }
        }

        /// <summary>Avancement en pour cent.</summary>
        public void DoProgress(int Pourcentage)
        {
            // Values are clamped to the bar's 0–100 range, which ProgressBar.Value would otherwise
            // reject: 150 becomes 100, and -5 becomes 0.
            _Progression.Value = Math.Max(0, Math.Min(100, Pourcentage));
            // Run blocks the UI thread, so pending messages are pumped here to let the bar
            // repaint.
            Application.DoEvents();
        }

        /// <summary>Le texte du journal.</summary>
        public string Journal
        {
            get { return _Journal.Text; }
        }

        public void Log(string Message, LogType Type)
        {
            // The LogType is ignored; each entry is one line prefixed with the current time in
            // HH:mm:ss.
            _Journal.AppendText(string.Format("{0:HH:mm:ss} {1}{2}", DateTime.Now, Message, Environment.NewLine));
        }
    }
}
