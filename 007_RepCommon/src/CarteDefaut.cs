namespace RepCommon
{
    /// <summary>
    /// Ligne de vente défectueuse ou non (colonne « défectueux » de la saisie des ventes).
    /// </summary>
    public enum CarteDefaut
    {
        Aucun = 0,
        Defaut = 1,
        Defauctueux = Defaut
    }
}
