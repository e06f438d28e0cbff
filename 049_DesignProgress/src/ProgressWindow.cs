/*
 * Shows a small fixed dialog that mirrors a Traitment's progress. The constructor subscribes to
 * the two ProgressStats events, each handler pushes its change onto the window's own thread
 * through OnUi, and OnFormClosed removes both handlers. The step label and the cancel button
 * follow ChangeStep, and the bar follows ChangeGeneralProgression. The cancel button only sets the
 * Traitment's cancel flag, and it is enabled only while the current step is cancellable and no
 * cancellation is pending here or in a parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LoadResources;
using TemplateObjet;

namespace DesignProgress
{
    /// <summary>Petite fenêtre d'avancement d'un traitement, avec son bouton d'annulation.</summary>
    internal class ProgressWindow : Form
    {
        private readonly Traitment _Traitment;
        private readonly Label _Step = new Label();
        private readonly ProgressBar _Bar = new ProgressBar();
        private readonly Button _Cancel = new Button();

        internal ProgressWindow(Traitment traitment)
        {
            _Traitment = traitment;
            Text = traitment.Title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 100);
            _Step.SetBounds(10, 10, 360, 32);
            _Bar.SetBounds(10, 45, 360, 18);
            _Cancel.SetBounds(290, 70, 80, 24);
            _Cancel.Text = LoadPack.Translate("Annuler");
            _Cancel.Enabled = false;
            // The click only raises the flag, so the work stops at its next CancelCheck; disabling
            // the button makes a second click do nothing more.
            _Cancel.Click += delegate { _Traitment.Cancel(); _Cancel.Enabled = false; };
            Controls.AddRange(new Control[] { _Step, _Bar, _Cancel });
            traitment.Stats.ChangeGeneralProgression += Stats_ChangeGeneralProgression;
            traitment.Stats.ChangeStep += Stats_ChangeStep;
            // ChangeStep may have fired before these subscriptions, so the current step is shown
            // at once. Before any step it is null, which leaves the label empty and Cancel
            // disabled.
            Stats_ChangeStep(traitment.Stats, traitment.Stats.CurrentStep);
        }

        private void OnUi(MethodInvoker m)
        {
            if (IsDisposed) return;
            // Stats events arrive on the worker thread, and BeginInvoke queues the update without
            // blocking it. While the window has no handle, the update is dropped.
            if (InvokeRequired) { if (IsHandleCreated) BeginInvoke(m); }
            else m();
        }

        private void Stats_ChangeGeneralProgression(ProgressStats Stats, int Pourcentage)
        {
            // ProgressBar.Value throws outside 0..100, hence the clamp.
            OnUi(delegate { _Bar.Value = Math.Max(0, Math.Min(100, Pourcentage)); });
        }

        private void Stats_ChangeStep(ProgressStats Stats, ProgressStep Step)
        {
            OnUi(delegate
            {
                _Step.Text = Step == null ? "" : Step.Titre + "\n" + Step.Description;
                _Cancel.Enabled = Step != null && Step.Annulable && !_Traitment.CancelRequested;
            });
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _Traitment.Stats.ChangeGeneralProgression -= Stats_ChangeGeneralProgression;
            _Traitment.Stats.ChangeStep -= Stats_ChangeStep;
            base.OnFormClosed(e);
        }
    }
}
