using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AvForm.VirtualForms;

namespace AvForm
{
    /// <summary>
    /// Bulle d'erreur posée contre un contrôle : un message, ou un code numérique qui s'affiche
    /// tel quel (les textes des codes ne sont pas dans le dépôt). Elle se ferme au clic, quand le
    /// contrôle change ou disparaît ; une nouvelle bulle sur le même contrôle remplace l'ancienne.
    /// </summary>
    public class VCtrlHotSpot : VVirtualForm
    {
        private static readonly Dictionary<Control, VCtrlHotSpot> _Ouvertes = new Dictionary<Control, VCtrlHotSpot>();

        private readonly Control _Cible;
        private readonly Label _Texte;

        /// <summary>Bulle du code numérique Code.</summary>
        public VCtrlHotSpot(object Cible, int Code)
            : this(Cible, Code.ToString())
        {
        }

        /// <summary>Bulle du message Message.</summary>
        public VCtrlHotSpot(object Cible, string Message)
        {
            _Cible = Cible as Control;
            BackColor = SystemColors.Info;
            Padding = new Padding(4);
            _Texte = new Label();
            _Texte.AutoSize = true;
            _Texte.MaximumSize = new Size(360, 0);
            _Texte.ForeColor = SystemColors.InfoText;
            _Texte.Text = Message ?? "";
            _Texte.Location = new Point(4, 4);
            _Texte.Click += delegate { Close(); };
            Controls.Add(_Texte);
            Click += delegate { Close(); };
            Size = new Size(_Texte.PreferredSize.Width + 10, _Texte.PreferredSize.Height + 10);

            if (_Cible != null)
            {
                VCtrlHotSpot ancienne;
                if (_Ouvertes.TryGetValue(_Cible, out ancienne) && !ancienne.IsDisposed)
                    ancienne.Close();
                _Ouvertes[_Cible] = this;
                _Cible.TextChanged += Cible_Change;
                _Cible.Disposed += Cible_Change;
                _Cible.VisibleChanged += Cible_Change;
            }
            ShowNear(_Cible);
        }

        /// <summary>Le texte affiché.</summary>
        public string Message
        {
            get { return _Texte.Text; }
        }

        /// <summary>La bulle ouverte sur un contrôle, ou null.</summary>
        public static VCtrlHotSpot Sur(Control Cible)
        {
            VCtrlHotSpot h;
            return Cible != null && _Ouvertes.TryGetValue(Cible, out h) && !h.IsDisposed ? h : null;
        }

        private void Cible_Change(object sender, EventArgs e)
        {
            if (!IsDisposed)
                Close();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (_Cible != null)
            {
                _Cible.TextChanged -= Cible_Change;
                _Cible.Disposed -= Cible_Change;
                _Cible.VisibleChanged -= Cible_Change;
                VCtrlHotSpot h;
                if (_Ouvertes.TryGetValue(_Cible, out h) && h == this)
                    _Ouvertes.Remove(_Cible);
            }
            base.OnFormClosed(e);
        }
    }
}
