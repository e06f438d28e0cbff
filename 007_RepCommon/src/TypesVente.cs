namespace RepCommon
{
    /// <summary>
    /// Type d'une ligne de vente. typ_NORMAL est une autre orthographe de Normal.
    /// </summary>
    public enum TTypeVente
    {
        Normal = 0, typ_NORMAL = Normal,
        /// <summary>Ligne non soumise (hors stock).</summary>
        NS = 1,
        Ticket = 2
    }

    /// <summary>
    /// Type d'un sélecteur de remise.
    /// </summary>
    public enum TypeSelecteur
    {
        Aucun = 0,
        Valeurfix,
        Pourcentage,
        Travail,
        Cadeaux,
        SA_HT,
        SA_TTC,
        DPoints,
        EXCLUSION
    }

    /// <summary>
    /// Façon de facturer un client.
    /// </summary>
    public enum TypeClient
    {
        plafacturedetail = 0
    }

    /// <summary>
    /// Type d'une adresse (colonne adresses.typeadresse).
    /// </summary>
    public enum TypeAdresses
    {
    }

    /// <summary>
    /// Type d'une ligne de journal.
    /// </summary>
    public enum LogType
    {
        Infos = 0,
        Debit = 1
    }
}
