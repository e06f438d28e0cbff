/*
 * Edits the e-mail a task sends with its result. SetValue copies the task's message model, or the
 * sanitizer's defaults, into four text boxes. GetValue builds a new model from those boxes and
 * stores it on the task.
 */
using System.Drawing;
using System.Windows.Forms;
using LoadResources;
using norroZo.IMail;
using RepGestionBase.Utilitaire.TacheCron;
using VegaControl;

namespace CronDesigner.LocalControls
{
    /// <summary>
    /// Saisie du courriel qu'une tâche envoie avec son résultat : destinataires, copies, sujet et corps.
    /// </summary>
    public class UMessageModeleConf : UserControl
    {
        public readonly VTextBox Destinataires = new VTextBox();
        public readonly VTextBox Copie = new VTextBox();
        public readonly VTextBox Sujet = new VTextBox();
        public readonly TextBox Corps = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical };

        public UMessageModeleConf()
        {
            Ligne(3, "Destinataires", Destinataires);
            Ligne(28, "Copie à", Copie);
            Ligne(53, "Sujet", Sujet);
            Controls.Add(new VLabel { Text = LoadPack.Translate("Message"), Location = new Point(3, 81), AutoSize = true });
            Corps.Location = new Point(103, 78);
            Corps.Size = new Size(260, 150);
            // Anchored on all sides, the body grows in both directions with the control, while the
            // single-line fields only widen.
            Corps.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(Corps);
            Size = new Size(369, 235);
        }

        private void Ligne(int Y, string Libelle, Control Saisie)
        {
            Controls.Add(new VLabel { Text = LoadPack.Translate(Libelle), Location = new Point(3, Y + 3), AutoSize = true });
            Saisie.Location = new Point(103, Y);
            Saisie.Width = 260;
            Saisie.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            Controls.Add(Saisie);
        }

        /// <summary>
        /// Montre le modèle des réglages, ou celui par défaut de la tâche quand ils n'en ont pas.
        /// </summary>
        public void SetValue(ISendResultCronTask Reglages)
        {
            UMessageModele m = Reglages.MsgOut;
            UMessageSanitizer d = Reglages.MsgSanitizer;
            // The sanitizer is read only when the settings carry no model of their own.
            if (m == null)
                m = new UMessageModele { Subject = d.DefaultSubject, Body = d.DefaultBody, Recipients = d.DefaultRecipients, CopyTo = d.DefaultCopyTo };
            Destinataires.Text = m.Recipients;
            Copie.Text = m.CopyTo;
            Sujet.Text = m.Subject;
            Corps.Text = m.Body;
        }

        /// <summary>
        /// Écrit la saisie dans le modèle des réglages.
        /// </summary>
        public void GetValue(ISendResultCronTask Reglages)
        {
            // MsgOut is always replaced, even if nothing was edited, so after GetValue the
            // defaults are stored and a later SetValue shows them from MsgOut. Recipients and
            // copies are trimmed; the subject and body are kept exactly as typed.
            Reglages.MsgOut = new UMessageModele { Recipients = Destinataires.Text.Trim(), CopyTo = Copie.Text.Trim(), Subject = Sujet.Text, Body = Corps.Text };
        }
    }
}
