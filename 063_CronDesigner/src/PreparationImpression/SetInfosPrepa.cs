/*
 * Collects, in a non-modal dialog, the options applied to print preparations: one per brand or
 * not, the receiving store, a message, and a column count for each label format passed in. The
 * constructor stacks the inputs from top to bottom, and ShowOwned disables the owner and shows the
 * window. The OK button copies the inputs into Options through Valider. Closing re-enables the
 * owner, then raises ApresParentReactive, where the caller reads DialogResult and Options.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LoadResources;
using VegaControl;

namespace CronDesigner.PreparationImpression
{
    /// <summary>
    /// Un format d'étiquettes à préparer et la largeur (colonnes) de la planche choisie pour lui.
    /// </summary>
    public class FormatPlanche
    {
        public string NoEtiquette = "";
        public string LibelleEtiquette = "";
        /// <summary>
        /// Column count of the sheet; the dialog clamps it into 1 to 20 when showing it.
        /// </summary>
        public int Format = 3;
    }

    /// <summary>
    /// Ce que l'utilisateur donne aux préparations : une par marque ou non, le magasin qui les
    /// reçoit ("" : celui de chaque bon), le message aux destinataires et les planches par format.
    /// </summary>
    public class PrepaOptions
    {
        public bool EtiMarque = false;
        public string NoMag = "";
        public string Message = "";
        public Dictionary<string, FormatPlanche> dicFormats = new Dictionary<string, FormatPlanche>();
    }

    /// <summary>
    /// Fenêtre des options des préparations d'impression ; ouverte par ShowOwned, elle rend la main
    /// par ApresParentReactive, DialogResult OK quand l'utilisateur valide.
    /// </summary>
    public class SetInfosPrepa : Form
    {
        private readonly VCheckBox _Marque = new VCheckBox();
        private readonly VTextBox _Magasin = new VTextBox();
        private readonly TextBox _Message = new TextBox();
        /// <summary>
        /// One NumericUpDown per format, keyed by NoEtiquette; only Valider reads them back.
        /// </summary>
        private readonly Dictionary<string, NumericUpDown> _Colonnes = new Dictionary<string, NumericUpDown>();
        private readonly PrepaOptions _Options = new PrepaOptions();
        private Form _Parent;

        public event EventHandler ApresParentReactive;

        public SetInfosPrepa(Dictionary<string, FormatPlanche> Formats)
        {
            Text = LoadPack.Translate("Préparations d'impression");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // The caller's dictionary is kept, not copied, so validating writes the chosen column
            // counts into the caller's FormatPlanche objects.
            _Options.dicFormats = Formats ?? new Dictionary<string, FormatPlanche>();
            int y = 8;
            _Marque.Text = LoadPack.Translate("Une préparation par marque");
            _Marque.Checked = true;
            Place(ref y, "", _Marque);
            Place(ref y, "Magasin qui reçoit (vide : celui du bon)", _Magasin);
            _Message.Multiline = true;
            _Message.Height = 60;
            Place(ref y, "Message", _Message);
            foreach (FormatPlanche f in _Options.dicFormats.Values)
            {
                // Format is clamped into the control's range, since assigning a value outside it
                // would throw: 0 shows as 1 and 25 as 20.
                NumericUpDown n = new NumericUpDown { Minimum = 1, Maximum = 20, Value = Math.Max(1, Math.Min(20, f.Format)) };
                _Colonnes[f.NoEtiquette] = n;
                Place(ref y, LoadPack.StringFormat("Colonnes de la planche {0}", f.LibelleEtiquette), n);
            }
            Button ok = new Button { Text = LoadPack.Translate("Valider"), DialogResult = DialogResult.OK, Location = new Point(180, y + 4) };
            Button annuler = new Button { Text = LoadPack.Translate("Annuler"), DialogResult = DialogResult.Cancel, Location = new Point(270, y + 4) };
            // Valider runs only on OK, so after Cancel or a plain close Options keeps the values
            // it was built with.
            ok.Click += delegate { Valider(); DialogResult = DialogResult.OK; Close(); };
            annuler.Click += delegate { DialogResult = DialogResult.Cancel; Close(); };
            Controls.Add(ok);
            Controls.Add(annuler);
            AcceptButton = ok;
            CancelButton = annuler;
            // The height leaves room for the buttons placed at y + 4.
            ClientSize = new Size(360, y + 36);
        }

        private void Place(ref int y, string Libelle, Control Saisie)
        {
            if (Libelle != "")
                Controls.Add(new Label { Text = LoadPack.Translate(Libelle), Location = new Point(8, y + 3), Size = new Size(170, Saisie.Height) });
            // An input without a caption takes the full width from the left edge; otherwise it
            // sits to the right of its 170-wide label.
            Saisie.Location = new Point(Libelle == "" ? 8 : 180, y);
            Saisie.Width = Libelle == "" ? 340 : 170;
            Controls.Add(Saisie);
            // y moves down by the control's height plus a 6-pixel gap, so the 60-high message box
            // advances it by 66.
            y += Saisie.Height + 6;
        }

        /// <summary>Les options saisies (lues à la validation).</summary>
        public PrepaOptions Options
        {
            get { return _Options; }
        }

        private void Valider()
        {
            _Options.EtiMarque = _Marque.Checked;
            _Options.NoMag = _Magasin.Text.Trim();
            _Options.Message = _Message.Text;
            // Precondition: the formats dictionary is keyed by each format's NoEtiquette, since
            // the counters were registered under that key.
            foreach (KeyValuePair<string, NumericUpDown> c in _Colonnes)
                _Options.dicFormats[c.Key].Format = (int)c.Value.Value;
        }

        /// <summary>Ouvre la fenêtre sans bloquer, Parent désactivée jusqu'à sa fermeture.</summary>
        public void ShowOwned(Form Parent)
        {
            // The owner is kept so it can be re-enabled on close; a null owner is allowed.
            _Parent = Parent;
            if (_Parent != null)
                _Parent.Enabled = false;
            Show(Parent);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // The owner is re-enabled before ApresParentReactive is raised, so handlers find it
            // usable again.
            if (_Parent != null)
                _Parent.Enabled = true;
            if (ApresParentReactive != null)
                ApresParentReactive(this, EventArgs.Empty);
        }
    }
}
