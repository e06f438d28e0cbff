using System;
using System.Windows.Forms;
using RepCommon;

namespace Listes
{
    /// <summary>
    /// Saisie d'une quantité dans une case. Au mètre (SystemeMetrique.Metre) la quantité gardée
    /// compte des morceaux de Taille centimètres et se saisit en mètres.
    /// </summary>
    public class AvRControlQte : ControlSaisie
    {
        public AvRControlQte()
            : base(new NumericUpDown())
        {
            AvNumerique.Minimum = -999999999;
            AvNumerique.Maximum = 999999999;
            AvNumerique.TextAlign = HorizontalAlignment.Right;
        }

        /// <summary>La zone de saisie.</summary>
        public NumericUpDown AvNumerique
        {
            get { return (NumericUpDown)Control; }
        }

        public SystemeMetrique SystemeMetrique { get; set; } = SystemeMetrique.Quantite;

        /// <summary>Longueur (cm) d'un morceau, au mètre.</summary>
        public int Taille { get; set; } = 1;

        /// <summary>Longueur (cm) de l'unité de conversion.</summary>
        public int TailleConvert { get; set; } = 1;

        /// <summary>Quantité gardée (morceaux) -> quantité saisie (mètres au mètre).</summary>
        public decimal GetConvertion(decimal Qte)
        {
            if (SystemeMetrique != SystemeMetrique.Metre || Taille <= 0) return Qte;
            return Qte * Taille / ConvertionMetrique.CentimetresParMetre;
        }

        /// <summary>Quantité saisie -> quantité gardée.</summary>
        public decimal GetConvertionInverce(decimal Qte)
        {
            if (SystemeMetrique != SystemeMetrique.Metre || Taille <= 0) return Qte;
            return Qte * ConvertionMetrique.CentimetresParMetre / Taille;
        }

        /// <summary>La dernière case en tableau ({ quantité, unité }) donnée à la saisie ; une quantité seule la garde.</summary>
        private object[] _Case;

        public override object Donnee
        {
            // La quantité saisie, en tableau comme la lisent les grilles : { quantité, unité gardée de la case }.
            get
            {
                object[] valeur = _Case == null ? new object[1] : (object[])_Case.Clone();
                valeur[0] = GetConvertionInverce(ValeurTapee(AvNumerique));
                return valeur;
            }
            set
            {
                if (value is object[] && ((object[])value).Length > 0) _Case = (object[])value;
                decimal v = 0m;
                if (value != null && !(value is DBNull))
                {
                    object o = value is object[] && ((object[])value).Length > 0 ? ((object[])value)[0] : value;
                    if (o != null && !(o is DBNull)) decimal.TryParse(Convert.ToString(o), out v);
                }
                v = GetConvertion(v);
                AvNumerique.DecimalPlaces = SystemeMetrique == SystemeMetrique.Metre ? 2 : AvNumerique.DecimalPlaces;
                AvNumerique.Value = Math.Max(AvNumerique.Minimum, Math.Min(AvNumerique.Maximum, v));
                // Sélectionnée, la quantité affichée est remplacée par ce qui est tapé.
                AvNumerique.Select(0, AvNumerique.Text.Length);
            }
        }
    }
}
