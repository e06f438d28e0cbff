using System.Drawing;
using System.Windows.Forms;
using AvForm;
using GestionBase.ClassWrite;
using LoadResources;

namespace Ventes.GestionVente
{
    /// <summary>
    /// Saisie du motif d'un article vendu défectueux (Ctrl+D, ou la colonne « défectueux » de la
    /// ligne) : le texte validé va dans le message de défaut de la ligne.
    /// </summary>
    public class MessageDefectueux : VForm
    {
        private readonly TextBox _Message = new TextBox();
        private readonly TDetVte _DetVte;

        private MessageDefectueux(TDetVte DetVte)
        {
            _DetVte = DetVte;
            Text = LoadPack.Translate("Article défectueux");
            ClientSize = new Size(360, 150);
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Label titre = new Label();
            titre.Text = LoadPack.Translate("Motif du défaut");
            titre.SetBounds(8, 8, 340, 18);
            _Message.Multiline = true;
            _Message.SetBounds(8, 28, 344, 80);
            _Message.Text = DetVte.MessageDefectueux;
            Button ok = new Button();
            ok.Text = LoadPack.Translate("&Valider");
            ok.SetBounds(186, 116, 80, 26);
            ok.Click += delegate
            {
                _DetVte.MessageDefectueux = _Message.Text.Trim();
                DialogResult = DialogResult.OK;
                Close();
            };
            Button annuler = new Button();
            annuler.Text = LoadPack.Translate("&Annuler");
            annuler.DialogResult = DialogResult.Cancel;
            annuler.Click += delegate { Close(); };
            annuler.SetBounds(272, 116, 80, 26);
            CancelButton = annuler;
            Controls.AddRange(new Control[] { titre, _Message, ok, annuler });
            FocusControl = _Message;
        }

        /// <summary>Ouvre la saisie du motif de la ligne, détenue par Owner.</summary>
        public static void Appel(TDetVte DetVte, Form Owner)
        {
            if (DetVte == null) return;
            new MessageDefectueux(DetVte).ShowOwned(Owner);
        }
    }
}
