using System;
using System.Windows.Forms;

namespace VegaControl
{
    /// <summary>
    /// Case à cocher avec une icône du pack.
    /// </summary>
    public class VCheckBox : CheckBox
    {
        private string _ImageFromIconPack;

        /// <summary>Nom de l'icône du pack affichée à côté du libellé.</summary>
        public string ImageFromIconPack
        {
            get { return _ImageFromIconPack; }
            set
            {
                _ImageFromIconPack = value;
                if (!string.IsNullOrEmpty(value))
                    Image = IconPack.Get(value, 16);
            }
        }
    }

    public class VRadioButton : RadioButton
    {
    }

    /// <summary>
    /// Zone de saisie numérique ; ValueInt lit et écrit la valeur entière, DataChanged suit chaque changement.
    /// </summary>
    public class VNumericUpDown : NumericUpDown
    {
        public event EventHandler DataChanged;

        public int ValueInt
        {
            get { return (int)Value; }
            set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
            if (DataChanged != null)
                DataChanged(this, e);
        }
    }
}
