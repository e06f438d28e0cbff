namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Disponibilité d'une taille (MetierDisponibilite) : interdite, aucune, puis les niveaux
    /// de dispotaille au-delà de zéro.
    /// </summary>
    public enum DispoLed
    {
        INTERDICTION_DISPO = -1,
        AUCUNE_DISPO = 0
    }
}
