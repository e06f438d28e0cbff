using System;
using System.Windows.Forms;

namespace LanveTo
{
    /// <summary>
    /// Bouton à bascule entre une saisie normale et une saisie avancée : coché, le panneau Avance
    /// remplace le panneau Normal, et ControlReTaille grandit (ou rapetisse) de la différence de
    /// hauteur des deux panneaux.
    /// </summary>
    public class VBAvancer : VegaControl.VCheckBox
    {
        /// <summary>Panneau de la saisie avancée.</summary>
        public Control Avance { get; set; }

        /// <summary>Panneau de la saisie normale.</summary>
        public Control Normal { get; set; }

        /// <summary>Contrôle (fenêtre) dont la hauteur suit le panneau montré.</summary>
        public Control ControlReTaille { get; set; }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (Avance != null) Avance.Visible = Checked;
            if (Normal != null) Normal.Visible = !Checked;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (Avance != null && Normal != null)
            {
                Control montre = Checked ? Avance : Normal, cache = Checked ? Normal : Avance;
                if (ControlReTaille != null && cache.Visible)
                    ControlReTaille.Height += montre.Height - cache.Height;
                cache.Visible = false;
                montre.Visible = true;
            }
            base.OnCheckedChanged(e);
        }
    }
}
