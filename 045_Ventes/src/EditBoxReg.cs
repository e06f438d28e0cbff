using AvTextBox;
using Listes;

namespace Ventes
{
    /// <summary>
    /// Saisie d'un montant (prix d'une ligne, montant d'un règlement) : négatif pour un retour ou
    /// un remboursement.
    /// </summary>
    public class EditBoxReg : AvRControlMonetaire, iDefaut
    {
        public EditBoxReg()
        {
            AvNumerique.Minimum = -999999999;
        }

        /// <summary>Remet la saisie à 0.</summary>
        public void Defaut()
        {
            Donnee = 0m;
        }
    }
}
