namespace Listes
{
    public partial class BListView
    {
        /// <summary>Retire la ligne Item de la sélection multiple.</summary>
        public void SetAnnuleMultiSelect(BListViewItem Item)
        {
            _MultiSelection.Remove(Item);
        }
    }
}
