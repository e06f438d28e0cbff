/*
 * Lists, creates, edits and deletes the scheduled tasks of one profile. Charger reads the
 * profile's crontab rows through a pooled connection and fills the list, keeping each row's
 * no_crontab in the item's Tag. Modifier and Supprimer read that Tag back. Modifier loads the task
 * with Lire and opens CronTaskEdit, which writes the task itself. Supprimer and CronTaskEdit both
 * send their instruction to the replicator through Envoyer. Nouvelle builds a task with
 * NouvelleTache from an entry the user's rights allow, and the list is reread after each confirmed
 * change.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DesignProgress;
using LienSGBDM;
using LoadResources;
using norroZo.Utilitaire;
using PlugIns;
using RepClient;
using RepGestionSQL;
using TemplateObjet;

namespace CronDesigner
{
    /// <summary>
    /// Le concepteur des tâches planifiées : les tâches (table crontab) du profil de l'utilisateur, leur
    /// création depuis une entrée PluginCronTache d'un plug-in chargé, leur modification et leur suppression.
    /// </summary>
    public class CronTab : Form
    {
        /// <summary>
        /// Each item's Tag is the task's no_crontab as a string, and Modifier, Supprimer and Lire
        /// depend on it.
        /// </summary>
        public readonly ListView Liste = new ListView();
        /// <summary>
        /// Never null, because the constructor turns null into "". It filters the query and goes
        /// into new tasks and delete instructions.
        /// </summary>
        private readonly string _NoProfil;
        private readonly IOLicence.Rights _Rights;

        /// <summary>
        /// Uses the profile and rights of the replicator's current user.
        /// </summary>
        public CronTab()
            : this(SGBDM.Replicateur.CurrentUser.No_Profil, SGBDM.Replicateur.CurrentRights)
        {
        }

        public CronTab(string NoProfil, IOLicence.Rights Rights)
        {
            _NoProfil = NoProfil ?? "";
            _Rights = Rights;
            Text = LoadPack.Translate("Tâches planifiées");
            Size = new Size(800, 450);
            Liste.View = View.Details;
            Liste.FullRowSelect = true;
            Liste.MultiSelect = false;
            Liste.Dock = DockStyle.Fill;
            foreach (string c in new[] { "Libellé", "Tâche", "Planification", "Dernière exécution" })
                Liste.Columns.Add(LoadPack.Translate(c), 180);
            // A double-click on a row behaves like the Modifier button.
            Liste.DoubleClick += delegate { Modifier(); };
            FlowLayoutPanel boutons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36 };
            boutons.Controls.Add(Bouton("Nouvelle", delegate { Nouvelle(); }));
            boutons.Controls.Add(Bouton("Modifier", delegate { Modifier(); }));
            boutons.Controls.Add(Bouton("Supprimer", delegate { Supprimer(); }));
            Controls.Add(Liste);
            Controls.Add(boutons);
            // The tasks are read when the form loads, not in the constructor, so a form that is
            // never shown never queries the database.
            Load += delegate { Charger(); };
        }

        private static Button Bouton(string Texte, EventHandler Clic)
        {
            Button b = new Button { Text = LoadPack.Translate(Texte), AutoSize = true };
            b.Click += Clic;
            return b;
        }

        /// <summary>Relit les tâches du profil.</summary>
        public void Charger()
        {
            Liste.Items.Clear();
            ISqlConnectionsPool pool = SGBDM.ListeConnexions;
            IDbConnection cn = pool.GetConnection();
            try
            {
                using (IDbCommand cmd = cn.CreateCommand())
                {
                    // The column order fixes the indices used below: 0 is the number, 1 the label,
                    // 2 the operation, 3 to 8 the six schedule fields and 9 the last execution.
                    cmd.CommandText = "SELECT no_crontab, libelle, operation, minutes, heures, jom, mois, annee, jos, lastexecution FROM crontab WHERE no_profil = @p ORDER BY libelle, no_crontab";
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "p";
                    p.Value = _NoProfil;
                    cmd.Parameters.Add(p);
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            string[] v = new string[10];
                            // A NULL column becomes "". The schedule joined below still has six
                            // space-separated fields, with "" left in place of the missing value.
                            for (int i = 0; i < 10; i++) v[i] = r.IsDBNull(i) ? "" : Convert.ToString(r.GetValue(i));
                            // When no loaded plug-in offers this operation, the Tâche column shows
                            // the raw operation name.
                            PluginCronTache pe = PluginManager.DefaultManager.SearchCronTaskByEntryName(v[2]);
                            // The six schedule fields are joined with spaces. For example, minutes
                            // 0, heures 0 and "*" for the rest give "0 0 * * * *".
                            ListViewItem it = new ListViewItem(new[] { v[1], pe != null ? pe.Name : v[2], string.Join(" ", v[3], v[4], v[5], v[6], v[7], v[8]), v[9] });
                            it.Tag = v[0];
                            Liste.Items.Add(it);
                        }
                }
            }
            finally
            {
                // Runs even if the read throws, so the connection always goes back to the pool.
                pool.ReleaseConnection(cn);
            }
        }

        /// <summary>Les tâches que l'utilisateur peut créer : celles des plug-ins chargés auxquelles il a droit.</summary>
        public List<PluginCronTache> TachesDisponibles()
        {
            // Only entries of loaded plug-ins that these rights allow are offered.
            return PluginManager.DefaultManager.GetEntries<PluginCronTache>(_Rights);
        }

        private void Nouvelle()
        {
            List<PluginCronTache> taches = TachesDisponibles();
            using (Form choix = new Form { Text = LoadPack.Translate("Nouvelle tâche"), Size = new Size(400, 300), StartPosition = FormStartPosition.CenterParent })
            {
                ListBox lb = new ListBox { Dock = DockStyle.Fill };
                foreach (PluginCronTache t in taches) lb.Items.Add(t);
                Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                choix.Controls.Add(lb);
                choix.Controls.Add(ok);
                choix.AcceptButton = ok;
                // Nothing happens if the dialog is cancelled or no entry is selected.
                if (choix.ShowDialog(this) != DialogResult.OK || lb.SelectedItem == null) return;
                // The new task gets empty arguments. The list is reread only if its edit window
                // was validated, which means it was written.
                if (CreateNewCronTask(this, (PluginCronTache)lb.SelectedItem, "", _NoProfil)) Charger();
            }
        }

        private void Modifier()
        {
            if (Liste.SelectedItems.Count == 0) return;
            // Lire has already shown a message when it returns null.
            CronTache t = Lire((string)Liste.SelectedItems[0].Tag);
            if (t == null) return;
            // CronTaskEdit writes the task on OK, so the list only needs to be reread.
            using (CronTaskEdit ed = new CronTaskEdit(t))
                if (ed.ShowDialog(this) == DialogResult.OK) Charger();
        }

        private void Supprimer()
        {
            if (Liste.SelectedItems.Count == 0) return;
            if (MessageBox.Show(this, LoadPack.Translate("Supprimer la tâche ?"), Text, MessageBoxButtons.YesNo) != DialogResult.Yes) return;
            // Envoyer shows any error itself. The list is reread whether or not the deletion
            // succeeded.
            Envoyer(this, CronTache.InstructionDelete((string)Liste.SelectedItems[0].Tag, _NoProfil));
            Charger();
        }

        /// <summary>La tâche de ce numéro, avec sa tâche de plug-in ; null (message affiché) sinon.</summary>
        public CronTache Lire(string NoTache)
        {
            ISqlConnectionsPool pool = SGBDM.ListeConnexions;
            IDbConnection cn = pool.GetConnection();
            try
            {
                // Only the first loaded task is used. An empty array is reported as the task's
                // plug-in not being loaded.
                CronTache[] t = CronTache.LoadFromNo(new ProgressTraitment(), cn, NoTache);
                if (t.Length == 0)
                    MessageBox.Show(this, LoadPack.StringFormat("La tâche {0} ne peut être lue : son plug-in n'est pas chargé.", NoTache), Text);
                return t.Length == 0 ? null : t[0];
            }
            finally
            {
                pool.ReleaseConnection(cn);
            }
        }

        /// <summary>Écrit l'instruction ; vrai si elle est passée, sinon l'erreur est affichée.</summary>
        internal static bool Envoyer(IWin32Window Parent, RepGestionBase.Replication.Instruction Instruction)
        {
            RepMessage m = SGBDM.SendToReplicateur(new Traitment(), Instruction);
            // Any answer other than Succeed shows the message's StrErr and returns false.
            if (m.AnswerCode == RepAnswerStatus.Succeed) return true;
            MessageBox.Show(Parent, m.StrErr, LoadPack.Translate("Tâches planifiées"));
            return false;
        }

        /// <summary>
        /// Crée une tâche de l'entrée, avec ces arguments (XML), pour le profil de l'utilisateur : la fenêtre
        /// de la tâche s'ouvre, la tâche est écrite si elle est validée.
        /// </summary>
        public static bool CreateNewCronTask(IWin32Window Parent, PluginCronTache Entree, string Arguments)
        {
            // Uses the profile of the replicator's current user.
            return CreateNewCronTask(Parent, Entree, Arguments, SGBDM.Replicateur.CurrentUser.No_Profil);
        }

        public static bool CreateNewCronTask(IWin32Window Parent, PluginCronTache Entree, string Arguments, string NoProfil)
        {
            if (Entree == null)
            {
                MessageBox.Show(Parent, LoadPack.Translate("Cette tâche n'est fournie par aucun plug-in chargé."), LoadPack.Translate("Tâches planifiées"));
                return false;
            }
            CronTache t = NouvelleTache(Entree, Arguments, NoProfil);
            using (CronTaskEdit ed = new CronTaskEdit(t))
                return ed.ShowDialog(Parent) == DialogResult.OK;
        }

        /// <summary>Une tâche neuve de l'entrée : tous les jours à minuit, ces arguments ("" : ceux par défaut).</summary>
        public static CronTache NouvelleTache(PluginCronTache Entree, string Arguments, string NoProfil)
        {
            CronTache t = CronTache.CreateFromOperation(Entree.EntryName);
            t.Libelle = Entree.Name;
            t.NoProfil = NoProfil ?? "";
            // The six fields are minutes, heures, jom, mois, annee and jos. Minute 0 and hour 0,
            // with every value for the rest, mean every day at midnight.
            t.SetDateString("0 0 * * * *");
            // A null argument becomes "", so the task keeps its entry's default settings.
            t.Config = Arguments ?? "";
            return t;
        }
    }
}
