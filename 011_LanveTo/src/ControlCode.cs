using System;
using System.Windows.Forms;

namespace LanveTo
{
    /// <summary>Saisie d'un code numérique (code de ligne, de bon...) : Value le donne, 0 s'affiche vide.</summary>
    public partial class ControlCode : VegaControl.VTextBox
    {
        public ControlCode()
        {
            TextAlign = HorizontalAlignment.Right;
        }

        /// <summary>Le code saisi (0 : aucun).</summary>
        public long Value
        {
            get
            {
                long v;
                return long.TryParse(Text.Trim(), out v) ? v : 0;
            }
            set { Text = value == 0 ? "" : value.ToString(); }
        }

        /// <summary>Seuls les chiffres sont acceptés.</summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar)) e.Handled = true;
            base.OnKeyPress(e);
        }
    }
}
