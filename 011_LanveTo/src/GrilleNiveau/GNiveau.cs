namespace LanveTo.GrilleNiveau
{
    /// <summary>
    /// Une grille de niveaux (les critères niveau1 à niveau4 proposés ensemble pour un modèle).
    /// </summary>
    public partial class GNiveau
    {
    }
}
