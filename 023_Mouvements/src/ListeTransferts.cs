/*
 * Movement list preset to show only transfer movements.
 */
namespace Mouvements
{
    class ListeTransferts : ListeMouvements
    {
        public ListeTransferts()
        {
            CurrentShow = norteRo.Metier.Mouvement.MetierMvt.TypeRealMvt.TRANSFERT;
        }
    }
}
