namespace Listes
{
    public partial class ListeAvecBouton
    {
        private VegaControl.VMenuItem _menuItemAnnulTrie;

        /// <summary>
        /// Article « Annuler le tri » du menu de la liste (ajouté au premier accès) : l'écran
        /// qui s'abonne à son Click refait la liste dans l'ordre de sa construction.
        /// </summary>
        public VegaControl.VMenuItem menuItemAnnulTrie
        {
            get
            {
                if (_menuItemAnnulTrie == null)
                {
                    _menuItemAnnulTrie = new VegaControl.VMenuItem(LoadResources.LoadPack.Translate("Annuler le tri"));
                    MBrowse.MenuItems.Add(_menuItemAnnulTrie);
                }
                return _menuItemAnnulTrie;
            }
        }
    }
}
