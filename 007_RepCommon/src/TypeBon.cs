namespace RepCommon
{
    /// <summary>
    /// Genre de bon : commande fournisseur (entcde), mouvement de stock (entmvt), transfert (enttra).
    /// </summary>
    public enum TypeBon
    {
        Commande = 0,
        Mouvement = 1,
        Transfert = 2,
        BonMouvementDeStock = Mouvement,
        BonTransfert = Transfert
    }
}
