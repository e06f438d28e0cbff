namespace Mouvements.SaisieLignes
{
    /// <summary>
    /// Zones de saisie de la grille des quantités (index dans BrowseQte.ControlSaisies : 0 est la
    /// zone de texte de la liste, puis celles que le constructeur ajoute, dans l'ordre).
    /// </summary>
    static class EModeSaisie
    {
        public const int Quantite = 1;
        public const int Monetaire = 2;
        public const int MonetaireOrigine = 3;
        public const int MonetaireTTC = 4;
        public const int Numerique = 5;
    }
}
