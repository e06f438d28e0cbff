namespace RepCommon
{
    /// <summary>
    /// Statut de prix d'une ligne de vente (colonne detvte.statutvte). Les orthographes d'un
    /// même statut pointent sur la même valeur.
    /// </summary>
    public enum StatutVte
    {
        /// <summary>Pas de statut.</summary>
        AUCUN = 0, Aucun = AUCUN,
        /// <summary>Prix de saison (ni solde ni promotion).</summary>
        NoSolde = 1, Saison = NoSolde, normal = NoSolde, GENERAL = NoSolde,
        Promo = 2, PROMO = Promo, promo = Promo,
        /// <summary>Solde (première démarque).</summary>
        Solde = 3, SOLDE = Solde, solde = Solde, Solde1 = Solde,
        /// <summary>Deuxième démarque.</summary>
        Solde2 = 4,
        /// <summary>Solde appliqué à l'accessoire.</summary>
        soldeAccess = 5,
        /// <summary>Article payé en points.</summary>
        Point = 6,
        /// <summary>Prix du ticket (remise du ticket).</summary>
        Ticket = 7,
        REMISE = 8,
        Liquidation = 9
    }
}
