using AvTextBox;
using Listes;

namespace Ventes
{
    /// <summary>
    /// Saisie du pourcentage de remise (solde) d'une ligne du débit, de 0 à 100 ; la donnée est
    /// la fraction que la ligne garde (25 saisi : 0,25).
    /// </summary>
    public class EditBoxP100 : AvRControlP100, iDefaut
    {
        public override object Donnee
        {
            get { return (decimal)base.Donnee / 100; }
            set { base.Donnee = Lit(value) * 100; }
        }

        /// <summary>Remet la saisie à 0.</summary>
        public void Defaut()
        {
            Donnee = 0m;
        }
    }
}
