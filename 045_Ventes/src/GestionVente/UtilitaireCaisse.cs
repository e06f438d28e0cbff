using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using DesignProgress;
using ImpressionDirect;
using LoadResources;

namespace Ventes.GestionVente
{
    /// <summary>
    /// Utilitaires de la caisse (F8 entre deux ventes) : ouvrir le tiroir-caisse de la caisse de la
    /// journée de ventes (InfoVente).
    /// </summary>
    public class UtilitaireCaisse : VForm
    {
        /// <summary>La journée de ventes en cours.</summary>
        public InfoVente InfoVente;

        public UtilitaireCaisse()
        {
            Text = LoadPack.Translate("Utilitaires de caisse");
            ClientSize = new Size(260, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Button tiroir = new Button() { Text = LoadPack.Translate("Ouvrir le tiroir"), Bounds = new Rectangle(10, 10, 240, 30) };
            tiroir.Click += delegate { OuvrirTiroir(); };
            Button fermer = new Button() { Text = LoadPack.Translate("Fermer"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(10, 50, 240, 30) };
            fermer.Click += delegate { Close(); };
            Controls.AddRange(new Control[] { tiroir, fermer });
            CancelButton = fermer;
        }

        /// <summary>Ouvre le tiroir-caisse s'il est paramétré.</summary>
        public void OuvrirTiroir()
        {
            PortTiroir port = ParamIDirect.OptionIDirect.PortTiroir;
            if (port.IsParametrage)
                port.OpenTiroir(new Traitment());
            else
                MessageBox.Show(this, LoadPack.Translate("Aucun tiroir-caisse n'est paramétré."), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
