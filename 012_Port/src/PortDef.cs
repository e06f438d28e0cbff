namespace Port
{
    /// <summary>
    /// Valeurs des réglages d'impression.
    /// </summary>
    public static class PortDef
    {
        /// <summary>
        /// Ce que la vente imprime à sa validation.
        /// </summary>
        public static class Ticket
        {
            public const int SansTicket = 0;
            public const int TicketVente = 1;
            public const int Facture = 2;
        }
    }
}
