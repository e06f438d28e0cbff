namespace RepCommon
{
    /// <summary>
    /// Portée d'une réception sur commande (les 3 bits bas du drapeau de l'entête) : un magasin, tous
    /// les magasins du bon ou de la commande, les magasins choisis ; ou la manière de répartir la
    /// réception (réception seule, par priorité des magasins, selon la formule de réservation).
    /// </summary>
    public enum TSaisieRecCde
    {
        Magasin = 0, OneMagasin = Magasin,
        AllMagasin = 1,
        AllMagasinCde = 2,
        AllSelectMagasin = 3,
        ReceptionSeule = 4,
        PriorisationMagasin = 5,
        FormurleResa = 6
    }
}
