namespace RepCommon
{
    public enum TypeMailingMembre
    {
        /// <summary>
        /// Zero is the enum default, so unset values mean included.
        /// </summary>
        Mailling = 0,
        PasMailling = 1,
        /// <summary>
        /// Aucun choix : la valeur par défaut.
        /// </summary>
        Aucun = Mailling,
        AUCUN = Mailling
    }
}
