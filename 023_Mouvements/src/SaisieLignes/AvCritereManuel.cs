using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using norteRo.Metier.Mouvement;

namespace AvTextBox
{
    /// <summary>
    /// Choix de l'article (critère) de la saisie : la case « tous » (Intitule) ou un article de la
    /// liste ; DataChanged suit chaque changement.
    /// </summary>
    public class AvCritereManuel : UserControl
    {
        private readonly CheckBox _Tous = new CheckBox { Dock = DockStyle.Left, Checked = true };
        private readonly ComboBox _Criteres = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly List<MetierModele.CritMod> _Liste = new List<MetierModele.CritMod>();
        private bool _Maj;

        public event EventHandler DataChanged;

        public AvCritereManuel()
        {
            Controls.Add(_Criteres);
            Controls.Add(_Tous);
            Height = 21;
            _Tous.CheckedChanged += delegate
            {
                _Criteres.Enabled = !_Tous.Checked;
                Change();
            };
            _Criteres.SelectedIndexChanged += delegate { Change(); };
            _Criteres.Enabled = false;
        }

        /// <summary>Tous les articles (la case cochée).</summary>
        public bool Checked
        {
            get { return _Tous.Checked; }
            set { _Tous.Checked = value; }
        }

        public bool HideCheckBox
        {
            get { return !_Tous.Visible; }
            set { _Tous.Visible = !value; }
        }

        /// <summary>Le libellé de la case.</summary>
        public string Intitule
        {
            get { return _Tous.Text; }
            set { _Tous.Text = value; }
        }

        /// <summary>La largeur de la case et de son libellé.</summary>
        public int LongueurIntitule
        {
            get { return _Tous.Width; }
            set { _Tous.Width = value; }
        }

        /// <summary>L'article choisi dans la liste (null si aucun).</summary>
        public MetierModele.CritMod CritModSelected
        {
            get { return _Criteres.SelectedIndex >= 0 && _Criteres.SelectedIndex < _Liste.Count ? _Liste[_Criteres.SelectedIndex] : null; }
        }

        /// <summary>Les articles proposés ; l'article choisi reste choisi s'il y est encore.</summary>
        public void ListCriteres(List<MetierModele.CritMod> Liste)
        {
            MetierModele.CritMod avant = CritModSelected;
            _Maj = true;
            try
            {
                _Liste.Clear();
                _Criteres.Items.Clear();
                if (Liste != null)
                    foreach (MetierModele.CritMod c in Liste)
                    {
                        _Liste.Add(c);
                        _Criteres.Items.Add(Texte(c));
                    }
                _Criteres.SelectedIndex = avant == null ? -1 : _Liste.FindIndex(c => c.Equals(avant));
            }
            finally
            {
                _Maj = false;
            }
        }

        /// <summary>Choisit l'article dans la liste (aucun avec null), sans changer la case.</summary>
        public void UpdateCritere(MetierModele.CritMod CritMod)
        {
            int i = CritMod == null ? -1 : _Liste.FindIndex(c => c.MagicCritMod.Magic == CritMod.MagicCritMod.Magic);
            if (i != _Criteres.SelectedIndex)
                _Criteres.SelectedIndex = i;
        }

        private static string Texte(MetierModele.CritMod c)
        {
            string niveaux = string.Join(" ", new[] { c.Niveau1, c.Niveau2, c.Niveau3, c.Niveau4 }.Where(n => !string.IsNullOrEmpty(n)));
            return (c.Libelle + " " + niveaux).Trim();
        }

        private void Change()
        {
            if (!_Maj && DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }
    }
}
