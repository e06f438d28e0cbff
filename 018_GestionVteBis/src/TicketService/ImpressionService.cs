using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;
using norteRo.Metier.Vente;

namespace GestionVteBis.TicketService
{
    /// <summary>
    /// Avant l'impression d'un ticket de service (article de service vendu) : montre le titre et le
    /// texte du service, demande le numéro du client et un second texte. OK lance l'impression.
    /// </summary>
    public class ImpressionService : VForm
    {
        private readonly Label vTitre = new Label();
        private readonly Label vTexte = new Label();
        private readonly TextBox vNoClient = new TextBox();
        private readonly TextBox vTexte2 = new TextBox();

        public ImpressionService()
        {
            Text = LoadPack.Translate("Impression du ticket de service");
            ClientSize = new Size(420, 230);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            vTitre.SetBounds(10, 10, 400, 20);
            vTitre.Font = new Font(Font, FontStyle.Bold);
            vTexte.SetBounds(10, 35, 400, 50);
            Label l1 = new Label() { Text = LoadPack.Translate("N° client"), Bounds = new Rectangle(10, 95, 100, 20) };
            vNoClient.SetBounds(120, 92, 290, 20);
            Label l2 = new Label() { Text = LoadPack.Translate("Texte"), Bounds = new Rectangle(10, 125, 100, 20) };
            vTexte2.SetBounds(120, 122, 290, 60);
            vTexte2.Multiline = true;
            Button ok = new Button() { Text = LoadPack.Translate("Imprimer"), DialogResult = DialogResult.OK, Bounds = new Rectangle(240, 195, 80, 25) };
            Button annuler = new Button() { Text = LoadPack.Translate("Annuler"), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(330, 195, 80, 25) };
            Controls.AddRange(new Control[] { vTitre, vTexte, l1, vNoClient, l2, vTexte2, ok, annuler });
            AcceptButton = ok;
            CancelButton = annuler;
        }

        /// <summary>Le service dont le ticket va être imprimé.</summary>
        public void Init(MetierTicketService Service)
        {
            vTitre.Text = Service == null ? "" : Service.Titre;
            vTexte.Text = Service == null ? "" : Service.Texte;
        }

        /// <summary>Le numéro du client saisi.</summary>
        public string NoClient { get { return vNoClient.Text.Trim(); } }

        /// <summary>Le second texte du ticket.</summary>
        public string Texte2 { get { return vTexte2.Text; } }
    }
}
