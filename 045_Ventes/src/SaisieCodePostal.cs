using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;

namespace Ventes
{
    /// <summary>
    /// Saisie du code postal du client en fin de débit (localisation des ventes). CP rend le code
    /// saisi quand la fenêtre se ferme sur OK ; en saisie forcée, l'abandon est impossible.
    /// </summary>
    public class SaisieCodePostal : VForm
    {
        private readonly TextBox vCP = new TextBox();
        private readonly Button vOk = new Button();
        private readonly Button vAnnuler = new Button();

        public SaisieCodePostal()
        {
            Text = LoadPack.Translate("Code postal du client");
            ClientSize = new Size(280, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Label l = new Label() { Text = LoadPack.Translate("Code postal"), Location = new Point(10, 14), AutoSize = true };
            vCP.Location = new Point(100, 10);
            vCP.Width = 160;
            vOk.Text = LoadPack.Translate("OK");
            vOk.Location = new Point(100, 50);
            vOk.Click += delegate
            {
                if (vCP.Text.Trim() == "") return;
                DialogResult = DialogResult.OK;
                Close();
            };
            vAnnuler.Text = LoadPack.Translate("Annuler");
            vAnnuler.Location = new Point(185, 50);
            vAnnuler.DialogResult = DialogResult.Cancel;
            vAnnuler.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { l, vCP, vOk, vAnnuler });
            AcceptButton = vOk;
            CancelButton = vAnnuler;
        }

        /// <summary>Le code postal saisi.</summary>
        public string CP
        {
            get { return vCP.Text.Trim(); }
            set { vCP.Text = value; }
        }

        /// <summary>La saisie devient obligatoire : pas d'abandon possible.</summary>
        public void activeSaisieForcee()
        {
            vAnnuler.Enabled = false;
            CancelButton = null;
            ControlBox = false;
        }
    }
}
