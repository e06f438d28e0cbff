using Listes;

namespace Browse
{
    public partial class Browse
    {
        private PAppelTraitement _AppelTraitement;
        private bool _AppelTraitementBranche;

        /// <summary>
        /// Complète les lignes lues par la requête de la liste (montants lus à part ...) : appelé
        /// dans le même traitement, après la lecture, sur les lignes construites.
        /// </summary>
        public new event PAppelTraitement AppelTraitement
        {
            add
            {
                if (!_AppelTraitementBranche)
                {
                    _AppelTraitementBranche = true;
                    ListDelegateOrder lecture = ThreadStart;
                    ThreadStart = delegate(ref BListViewItem IndexDeSelection, BListViewItemCollection Items)
                    {
                        if (lecture != null) lecture(ref IndexDeSelection, Items);
                        if (_AppelTraitement != null)
                        {
                            DesignProgress.Traitment t = new DesignProgress.Traitment();
                            _AppelTraitement(t, t.Stats, ref IndexDeSelection, Items);
                        }
                    };
                }
                _AppelTraitement += value;
            }
            remove
            {
                _AppelTraitement -= value;
            }
        }
    }
}
