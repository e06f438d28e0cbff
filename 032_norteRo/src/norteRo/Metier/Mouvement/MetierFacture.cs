namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Factures des ventes et des transferts.
    /// </summary>
    public partial class MetierFacture
    {
        /// <summary>Genre d'une facture.</summary>
        public enum TypeFacture
        {
            Vente = 0,
            Transfert = 1
        }
    }
}
