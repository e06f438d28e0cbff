/*
 * A modal password check for a card. The typed text must equal the expected password exactly, and
 * only then does the dialog close with DialogResult.OK. Annuler or Escape closes it with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;

namespace GestionVteBis.Paiement
{
    /// <summary>
    /// Demande le mot de passe d'une carte ; la fenêtre se ferme sur OK seulement quand il est le
    /// bon, sur Cancel quand on abandonne.
    /// </summary>
    public class EntrePass : VForm
    {
        private readonly string _MotDePasse;
        private readonly TextBox _Saisie = new TextBox();
        private readonly Label _Erreur = new Label();

        public EntrePass(string MotDePasse)
        {
            // A null password is treated as empty, so an empty entry is then accepted.
            _MotDePasse = MotDePasse ?? "";
            Text = LoadPack.Translate("Mot de passe de la carte");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(300, 110);
            Label L = new Label();
            L.Text = LoadPack.Translate("Mot de passe");
            L.SetBounds(10, 13, 100, 20);
            _Saisie.UseSystemPasswordChar = true;
            _Saisie.SetBounds(115, 10, 175, 22);
            _Erreur.ForeColor = Color.Red;
            _Erreur.SetBounds(10, 40, 280, 20);
            Button Ok = new Button();
            Ok.Text = LoadPack.Translate("Valider");
            Ok.SetBounds(130, 75, 75, 25);
            Ok.Click += _Ok_Click;
            Button Annuler = new Button();
            Annuler.Text = LoadPack.Translate("Annuler");
            Annuler.DialogResult = DialogResult.Cancel;
            Annuler.Click += delegate { Close(); };
            Annuler.SetBounds(215, 75, 75, 25);
            // The error label starts empty and is filled only after a wrong entry.
            Controls.AddRange(new Control[] { L, _Saisie, _Erreur, Ok, Annuler });
            AcceptButton = Ok;
            CancelButton = Annuler;
        }

        private void _Ok_Click(object sender, EventArgs e)
        {
            // The comparison is exact and case-sensitive, with no trimming. On a mismatch the
            // dialog stays open, shows the error and selects the entry so it can be retyped at
            // once.
            if (_Saisie.Text != _MotDePasse)
            {
                _Erreur.Text = LoadPack.Translate("Mot de passe incorrect");
                _Saisie.SelectAll();
                _Saisie.Focus();
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
