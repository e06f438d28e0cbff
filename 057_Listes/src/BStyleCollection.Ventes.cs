namespace Listes
{
    public partial class BStyleCollection
    {
        /// <summary>Rang du style dans la liste (l'Apparence d'une case), -1 s'il n'y est pas.</summary>
        public int IndexOf(BStyle Style)
        {
            return _List.IndexOf(Style);
        }
    }
}
