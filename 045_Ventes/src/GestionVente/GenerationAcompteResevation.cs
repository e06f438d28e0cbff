/*
 * Asks for the kind and share of a reservation deposit. Two radio buttons choose between a deposit
 * and a reversal, and a whole-number percentage from 0 to 100 is entered. The caller reads Acompte
 * and P100 once the dialog closes with OK or Cancel.
 */
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;

namespace Ventes.GestionVente
{
    /// <summary>
    /// Acompte d'une réservation liée au débit : acompte (versé) ou reprise d'acompte, et le
    /// pourcentage du total de la réservation qu'il représente.
    /// </summary>
    public class GenerationAcompteResevation : VForm
    {
        /// <summary>
        /// Both radio buttons sit directly on the form, so Windows Forms makes them mutually
        /// exclusive; Acompte is false exactly when vReprise is checked.
        /// </summary>
        private readonly RadioButton vAcompte = new RadioButton();
        private readonly RadioButton vReprise = new RadioButton();
        private readonly NumericUpDown vP100 = new NumericUpDown();

        public GenerationAcompteResevation()
        {
            Text = LoadPack.Translate("Acompte de la réservation");
            ClientSize = new Size(300, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            vAcompte.Text = LoadPack.Translate("Acompte");
            vAcompte.SetBounds(10, 10, 130, 22);
            vAcompte.Checked = true;
            vReprise.Text = LoadPack.Translate("Reprise d'acompte");
            vReprise.SetBounds(150, 10, 140, 22);
            Label l = new Label() { Text = LoadPack.Translate("% du total"), Bounds = new Rectangle(10, 48, 90, 20) };
            vP100.SetBounds(110, 45, 80, 22);
            vP100.Maximum = 100;
            // The defaults are 100 % with Acompte checked, so accepting at once means a deposit of
            // the whole total.
            vP100.Value = 100;
            Button ok = new Button() { Text = LoadPack.Translate("OK"), DialogResult = DialogResult.OK, Bounds = new Rectangle(110, 95, 85, 25) };
            Button annuler = new Button() { Text = LoadPack.Translate("Annuler"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(205, 95, 85, 25) };
            ok.Click += delegate { Close(); };
            annuler.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { vAcompte, vReprise, l, vP100, ok, annuler });
            // Enter triggers OK and Escape triggers Cancel. The DialogResult of each button is
            // what the caller sees.
            AcceptButton = ok;
            CancelButton = annuler;
        }

        /// <summary>Vrai pour un acompte, faux pour une reprise d'acompte.</summary>
        public bool Acompte { get { return vAcompte.Checked; } }

        /// <summary>Le pourcentage du total.</summary>
        public decimal P100 { get { return vP100.Value; } }
    }
}
