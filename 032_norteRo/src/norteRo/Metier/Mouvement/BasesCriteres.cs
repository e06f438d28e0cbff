namespace norteRo.Metier.Mouvement
{
    /// <summary>Valeurs des critères des articles que les écrans de saisie comparent.</summary>
    public static class BasesCriteres
    {
        /// <summary>Niveaux de disponibilité d'une taille (MetierDisponibilite.GetDisponibiliteTypeDispo*).</summary>
        public static class Dispo
        {
            public const int AucuneDisponibilite = (int)DispoLed.AUCUNE_DISPO;
        }
    }
}
