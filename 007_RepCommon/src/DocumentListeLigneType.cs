namespace RepCommon
{
    /// <summary>
    /// Les lignes qu'une liste de lignes de bon montre : de commande (ligcde) ou de mouvement (ligmvt).
    /// </summary>
    public enum DocumentListeLigneType
    {
        Commande = 1,
        MouvementS = 2
    }
}
