namespace Mouvements.SaisieLignes
{
    /// <summary>
    /// Zones de saisie de la grille des quantités (index dans BrowseQte.ControlSaisies, dans l'ordre
    /// où le constructeur les ajoute).
    /// </summary>
    static class EModeSaisie
    {
        public const int Quantite = 0;
        public const int Monetaire = 1;
        public const int MonetaireOrigine = 2;
        public const int MonetaireTTC = 3;
        public const int Numerique = 4;
    }
}
