using AvTextBox;
using Listes;

namespace Ventes
{
    /// <summary>
    /// Saisie du pourcentage de remise (solde) d'une ligne du débit, de 0 à 100.
    /// </summary>
    public class EditBoxP100 : AvRControlP100, iDefaut
    {
        /// <summary>Remet la saisie à 0.</summary>
        public void Defaut()
        {
            Donnee = 0m;
        }
    }
}
