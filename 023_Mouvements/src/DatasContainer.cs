using norteRo.Metier.Mouvement;

namespace Mouvements
{
    /// <summary>
    /// Les données d'un bon que se passent l'écran d'entête, la saisie des lignes et l'écran des
    /// lignes : son genre, son objet métier, la liste à rafraîchir et le filtre de la liste.
    /// </summary>
    internal partial class DatasContainer
    {
        protected MetierMvt.TypeRealMvt _TypeEntete;
        protected MetierEntrer _MetierEntrer;

        public MetierMvt.TypeRealMvt TypeEntete
        {
            get { return _TypeEntete; }
            set { _TypeEntete = value; }
        }

        public MetierEntrer MetierEntrer
        {
            get { return _MetierEntrer; }
            set { _MetierEntrer = value; }
        }

        /// <summary>La liste des mouvements à rafraîchir quand le bon change (null : aucune).</summary>
        public ListeMouvements toUpdate;

        /// <summary>Le filtre de la liste d'où le bon a été ouvert (null : aucun).</summary>
        public Filters.FilterComponent FilterComponent;
    }
}
