using System;
using System.Globalization;
using System.Windows.Forms;

namespace Listes
{
    public partial class ControlSaisie
    {
        private bool _NegatifAutorise = true;
        private decimal _MinimumNegatif;

        /// <summary>
        /// Une zone numérique accepte les valeurs négatives ; à faux, son minimum passe à zéro
        /// (il revient à sa valeur d'avant quand on remet vrai).
        /// </summary>
        public bool NegatifAutorise
        {
            get { return _NegatifAutorise; }
            set
            {
                NumericUpDown n = Control as NumericUpDown;
                if (n != null && value != _NegatifAutorise)
                {
                    if (!value)
                    {
                        _MinimumNegatif = n.Minimum;
                        if (n.Minimum < 0) n.Minimum = 0;
                    }
                    else
                        n.Minimum = _MinimumNegatif;
                }
                _NegatifAutorise = value;
            }
        }

        /// <summary>
        /// La valeur d'une zone numérique avec le texte tapé : sous Mono, Value ne suit le texte
        /// tapé qu'après coup (un chiffre tapé ne la change pas toujours).
        /// </summary>
        protected static decimal ValeurTapee(NumericUpDown Zone)
        {
            decimal d;
            if (!decimal.TryParse(Zone.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out d) || d == Zone.Value) return Zone.Value;
            return Math.Max(Zone.Minimum, Math.Min(Zone.Maximum, d));
        }
    }
}
