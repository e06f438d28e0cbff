/*
 * A dialog that completes the data of a prepaid card being sold: the buyer's member number, the
 * start date, the password and the barcode. Each of these is shown only when its OptionCP flag is
 * set. _Ligne lays out the visible rows and skips the others. On validation the required text
 * fields are checked, then a fresh DonneeCarteInterne is built into Ret. Ret stays null when the
 * dialog is cancelled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AvForm;
using LoadResources;
using torbeZo;

namespace GestionVteBis.Cartepaiement
{
    /// <summary>
    /// Saisie des compléments d'une carte pré-payée vendue : l'acheteur, la date de début, le mot
    /// de passe et le code barre, chacun demandé seulement si les options de la carte l'exigent.
    /// Valider rend les données complétées dans Ret.
    /// </summary>
    public class AddInfoCarte : VForm
    {
        private readonly OptionCP _Option;
        private readonly DonneeCarteInterne _Donnee;
        private readonly TextBox _Membre = new TextBox();
        private readonly DateTimePicker _DateDeb = new DateTimePicker();
        private readonly TextBox _MotDePasse = new TextBox();
        private readonly TextBox _Code = new TextBox();
        private readonly Label _Erreur = new Label();

        /// <summary>
        /// Les données de la carte, complétées quand la saisie est validée.
        /// </summary>
        public DonneeCarteInterne Ret = null;

        public AddInfoCarte(OptionCP Option, DonneeCarteInterne Donnee, DateTime DateVte)
        {
            // A null Option is replaced by a default OptionCP. Donnee, on the other hand, is read
            // right away and must not be null.
            _Option = Option ?? new OptionCP();
            _Donnee = Donnee;
            Text = LoadPack.Translate("Carte pré-payée");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(340, 190);

            int Y = 10;
            Y = _Ligne("Acheteur (n° de membre)", _Membre, _Option.LierAvecAcheteur, Y);
            _DateDeb.Format = DateTimePickerFormat.Short;
            // The start date is never before the sale date: with Donnee.DateDeb on 1 March and
            // DateVte on 5 March, the picker opens on 5 March.
            _DateDeb.Value = Donnee.DateDeb < DateVte ? DateVte : Donnee.DateDeb;
            Y = _Ligne("Date de début", _DateDeb, _Option.DemanderDateDeb, Y);
            _MotDePasse.UseSystemPasswordChar = true;
            Y = _Ligne("Mot de passe", _MotDePasse, _Option.DemanderLePW, Y);
            Y = _Ligne("Code barre", _Code, _Option.ForceBarre, Y);
            // The boxes are filled even when hidden; the values of hidden fields are never read
            // back.
            _Membre.Text = Donnee.No_Membre ?? "";
            _MotDePasse.Text = Donnee.MotDePasse ?? "";
            _Code.Text = Donnee.Code ?? "";

            _Erreur.ForeColor = Color.Red;
            // The error label goes just below the last visible row. With all four rows shown, Y
            // ends at 130, so the label spans 130 to 150, just above the buttons at 190 - 35 =
            // 155.
            _Erreur.SetBounds(10, Y, 320, 20);
            Controls.Add(_Erreur);
            Button Ok = new Button();
            Ok.Text = LoadPack.Translate("Valider");
            Ok.SetBounds(170, ClientSize.Height - 35, 75, 25);
            Ok.Click += _Ok_Click;
            Button Annuler = new Button();
            Annuler.Text = LoadPack.Translate("Annuler");
            Annuler.DialogResult = DialogResult.Cancel;
            Annuler.Click += delegate { Close(); };
            Annuler.SetBounds(255, ClientSize.Height - 35, 75, 25);
            Controls.Add(Ok);
            Controls.Add(Annuler);
            AcceptButton = Ok;
            CancelButton = Annuler;
        }

        private int _Ligne(string Libelle, Control Saisie, bool Visible, int Y)
        {
            // A hidden row adds no control and does not move Y, so the visible rows stack 30
            // pixels apart with no gaps.
            if (!Visible) return Y;
            Label L = new Label();
            L.Text = LoadPack.Translate(Libelle);
            L.SetBounds(10, Y + 3, 150, 20);
            Saisie.SetBounds(165, Y, 165, 22);
            Controls.Add(L);
            Controls.Add(Saisie);
            return Y + 30;
        }

        /// <summary>
        /// Vérifie les champs demandés puis rend une copie des données complétées.
        /// </summary>
        private void _Ok_Click(object sender, EventArgs e)
        {
            string Manque = null;
            // Only the first missing field is reported, checked in the order buyer, password,
            // barcode. The date needs no check because the picker always holds a value. The
            // password is not trimmed, unlike the other two fields.
            if (_Option.LierAvecAcheteur && _Membre.Text.Trim() == "") Manque = "l'acheteur";
            else if (_Option.DemanderLePW && _MotDePasse.Text == "") Manque = "le mot de passe";
            else if (_Option.ForceBarre && _Code.Text.Trim() == "") Manque = "le code barre";
            if (Manque != null)
            {
                _Erreur.Text = LoadPack.StringFormat("Saisir {0}", LoadPack.Translate(Manque));
                return;
            }
            // A new object is built rather than editing _Donnee, so the caller's data stay
            // untouched unless it takes Ret. Fields that were not asked for keep their original
            // values.
            DonneeCarteInterne D = new DonneeCarteInterne();
            D.Option = _Donnee.Option;
            D.No_CP_Param = _Donnee.No_CP_Param;
            D.No_CP_Carte = _Donnee.No_CP_Carte;
            D.Montant = _Donnee.Montant;
            D.Date_Vte = _Donnee.Date_Vte;
            D.ModReg = _Donnee.ModReg;
            D.MagicModReg = _Donnee.MagicModReg;
            D.No_Membre = _Option.LierAvecAcheteur ? _Membre.Text.Trim() : _Donnee.No_Membre;
            D.DateDeb = _Option.DemanderDateDeb ? _DateDeb.Value.Date : _Donnee.DateDeb;
            D.MotDePasse = _Option.DemanderLePW ? _MotDePasse.Text : _Donnee.MotDePasse;
            D.Code = _Option.ForceBarre ? _Code.Text.Trim() : _Donnee.Code;
            Ret = D;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
