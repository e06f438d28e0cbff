using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using LoadResources;
using norroZo.Utilitaire;
using PlugIns;
using RepGestionBase.Utilitaire.TacheCron;

namespace CronDesigner
{
    /// <summary>
    /// La fenêtre d'une tâche planifiée : son libellé, sa planification, le destinataire de son rapport et
    /// ses réglages, édités par le contrôle que nomme son entrée de plug-in.
    /// </summary>
    public class CronTaskEdit : Form
    {
        public readonly CronTache Tache;
        public readonly TextBox Libelle = new TextBox();
        /// <summary>La planification : « minutes heures jours mois années jours-de-la-semaine ».</summary>
        public readonly TextBox Planification = new TextBox();
        public readonly TextBox Rapport = new TextBox();
        /// <summary>Les options de la tâche (CronTabOptions), hors tâche du service.</summary>
        public readonly CheckedListBox Options = new CheckedListBox();
        /// <summary>Le contrôle des réglages de la tâche ; null si l'entrée n'en nomme aucun qui se charge.</summary>
        public readonly ICronConfControl Reglages;

        public CronTaskEdit(CronTache Tache)
        {
            this.Tache = Tache;
            Text = LoadPack.Translate("Tâche planifiée");
            Size = new Size(760, 700);
            StartPosition = FormStartPosition.CenterParent;
            Panel haut = new Panel { Dock = DockStyle.Top, Height = 200 };
            Champ(haut, 0, "Libellé", Libelle, Tache.Libelle);
            Champ(haut, 1, "Planification", Planification, Tache.GetDateString());
            Champ(haut, 2, "Rapport à", Rapport, Tache.SendReportTo);
            Options.Location = new Point(120, 82);
            Options.Size = new Size(400, 112);
            foreach (CronTabOptions o in Enum.GetValues(typeof(CronTabOptions)))
                if (o != CronTabOptions.SystemTask) Options.Items.Add(o, (Tache.Flags & o) != 0);
            haut.Controls.Add(new Label { Text = LoadPack.Translate("Options"), Location = new Point(6, 85), AutoSize = true });
            haut.Controls.Add(Options);
            Panel bas = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            Button ok = new Button { Text = "OK", Location = new Point(560, 6) };
            Button annuler = new Button { Text = LoadPack.Translate("Annuler"), Location = new Point(645, 6), DialogResult = DialogResult.Cancel };
            ok.Click += delegate { if (Valider()) DialogResult = DialogResult.OK; };
            bas.Controls.Add(ok);
            bas.Controls.Add(annuler);
            CancelButton = annuler;
            Reglages = CreerControle(Tache.PluginInfos);
            if (Reglages != null)
            {
                Control c = (Control)Reglages;
                Panel p = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
                c.Location = new Point(0, 0);
                p.Controls.Add(c);
                Controls.Add(p);
                Reglages.LoadFromString(Tache.Config);
                Reglages.PostData(Tache.NoProfil);
            }
            Controls.Add(haut);
            Controls.Add(bas);
        }

        private static void Champ(Panel Parent, int Rang, string Texte, TextBox Saisie, string Valeur)
        {
            Parent.Controls.Add(new Label { Text = LoadPack.Translate(Texte), Location = new Point(6, 7 + Rang * 26), AutoSize = true });
            Saisie.Location = new Point(120, 4 + Rang * 26);
            Saisie.Width = 400;
            Saisie.Text = Valeur ?? "";
            Parent.Controls.Add(Saisie);
        }

        /// <summary>
        /// Le contrôle de réglages que nomme l'entrée (« Espace.Type, Assemblage » ou « Espace.Type »), cherché
        /// aussi parmi les assemblages chargés ; null s'il ne se trouve pas.
        /// </summary>
        public static ICronConfControl CreerControle(PluginCronTache Entree)
        {
            string nom = Entree == null ? null : Entree.ConfControlTypeName;
            if (string.IsNullOrEmpty(nom)) return null;
            Type t = null;
            try
            {
                t = Type.GetType(nom, false);
            }
            catch (Exception)
            {
            }
            if (t == null)
            {
                string simple = nom.Split(',')[0].Trim();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    if ((t = a.GetType(simple, false)) != null) break;
            }
            if (t == null || !typeof(ICronConfControl).IsAssignableFrom(t) || !typeof(Control).IsAssignableFrom(t)) return null;
            return (ICronConfControl)Activator.CreateInstance(t);
        }

        /// <summary>
        /// Reprend la saisie dans la tâche et l'écrit ; faux (rien n'est écrit) si les réglages ou la
        /// planification ne sont pas valides.
        /// </summary>
        public bool Valider()
        {
            string args = null;
            if (Reglages != null)
            {
                args = Reglages.SaveToString();
                if (string.IsNullOrEmpty(args)) return false;
            }
            try
            {
                Tache.SetDateString(Planification.Text.Trim());
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text);
                return false;
            }
            Tache.Libelle = Libelle.Text.Trim();
            Tache.SendReportTo = Rapport.Text.Trim();
            CronTabOptions f = Tache.Flags & CronTabOptions.SystemTask;
            foreach (CronTabOptions o in Options.CheckedItems) f |= o;
            Tache.Flags = f;
            if (args != null) Tache.Config = args;
            return CronTab.Envoyer(this, Tache.InstructionSave());
        }
    }
}
