using System;
using System.Globalization;
using System.Windows.Forms;
using Listes;
using RepCommon;

namespace AvTextBox
{
    /// <summary>Saisie d'un nombre dans une case de liste (bornes et décimales de AvNumerique).</summary>
    public class AvRControlNumerique : ControlSaisie
    {
        public AvRControlNumerique()
            : this(2)
        {
        }

        public AvRControlNumerique(int Decimales)
            : base(new NumericUpDown())
        {
            AvNumerique.Minimum = 0;
            AvNumerique.Maximum = 999999999;
            AvNumerique.DecimalPlaces = Decimales;
            AvNumerique.TextAlign = HorizontalAlignment.Right;
        }

        /// <summary>La zone de saisie.</summary>
        public NumericUpDown AvNumerique
        {
            get { return (NumericUpDown)Control; }
        }

        /// <summary>Valeur d'une case (un nombre, ou { nombre, unité }) en décimal.</summary>
        protected static decimal Lit(object Valeur)
        {
            object o = Valeur is object[] && ((object[])Valeur).Length > 0 ? ((object[])Valeur)[0] : Valeur;
            if (o == null || o is DBNull) return 0m;
            if (o is string)
            {
                decimal d;
                return decimal.TryParse((string)o, NumberStyles.Any, CultureInfo.CurrentCulture, out d) ? d : 0m;
            }
            return Convert.ToDecimal(o);
        }

        public override object Donnee
        {
            get { return ValeurTapee(AvNumerique); }
            set
            {
                AvNumerique.Value = Math.Max(AvNumerique.Minimum, Math.Min(AvNumerique.Maximum, Lit(value)));
                // Sélectionné, le nombre affiché est remplacé par ce qui est tapé.
                AvNumerique.Select(0, AvNumerique.Text.Length);
            }
        }
    }

    /// <summary>
    /// Saisie d'un prix dans une case. Au mètre le prix gardé est celui d'un morceau de Taille
    /// centimètres et se saisit au mètre.
    /// </summary>
    public class AvRControlMonetaire : AvRControlNumerique
    {
        public AvRControlMonetaire()
            : base(2)
        {
        }

        public SystemeMetrique SystemeMetrique { get; set; } = SystemeMetrique.Quantite;

        /// <summary>Longueur (cm) d'un morceau, au mètre.</summary>
        public int Taille { get; set; } = 1;

        /// <summary>Longueur (cm) de l'unité de conversion.</summary>
        public int TailleConvert { get; set; } = 1;

        /// <summary>Prix gardé (du morceau) -> prix saisi (au mètre).</summary>
        public decimal GetConvertion(decimal Prix)
        {
            if (SystemeMetrique != SystemeMetrique.Metre || Taille <= 0) return Prix;
            return Prix * ConvertionMetrique.CentimetresParMetre / Taille;
        }

        /// <summary>Prix saisi -> prix gardé.</summary>
        public decimal GetConvertionInverce(decimal Prix)
        {
            if (SystemeMetrique != SystemeMetrique.Metre || Taille <= 0) return Prix;
            return Prix * Taille / ConvertionMetrique.CentimetresParMetre;
        }

        /// <summary>La dernière case en tableau ({ montant, symbole }) donnée à la saisie ; un montant seul la garde.</summary>
        private object[] _Case;

        /// <summary>{ montant saisi, symbole gardé } après une case en tableau ; le montant seul sinon.</summary>
        public override object Donnee
        {
            get
            {
                decimal montant = GetConvertionInverce(ValeurTapee(AvNumerique));
                if (_Case == null) return montant;
                object[] valeur = (object[])_Case.Clone();
                valeur[0] = montant;
                return valeur;
            }
            set
            {
                if (value is object[] && ((object[])value).Length > 0) _Case = (object[])value;
                AvNumerique.Value = Math.Max(AvNumerique.Minimum, Math.Min(AvNumerique.Maximum, GetConvertion(Lit(value))));
                AvNumerique.Select(0, AvNumerique.Text.Length);
            }
        }
    }
}
