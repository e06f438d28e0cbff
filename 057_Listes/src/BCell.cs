namespace Listes
{
    /// <summary>Case d'une liste.</summary>
    public static class BCell
    {
        /// <summary>Apparence d'une case (BListViewModule.Apparence) : normale, ou grisée en lecture seule.</summary>
        public enum ApparenceCell
        {
            cell = 0,
            cellReadOnly = 1
        }
    }
}
