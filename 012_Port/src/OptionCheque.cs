namespace Port
{
    /// <summary>
    /// Ce qu'imprime l'imprimante de chèques.
    /// </summary>
    public class OptionCheque
    {
        public System.DateTime Date;

        public decimal Montant;

        /// <summary>
        /// Bénéficiaire du chèque.
        /// </summary>
        public string OrdreCheque = "";

        public string Ville = "";
    }
}
