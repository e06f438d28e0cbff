namespace Mouvements.SaisieLignes
{
    partial class BrowseCritere
    {
        /// <summary>Nombre de colonnes fixes de la grille (libellé, niveaux, saison, prix par taille, dates, zonage, ...).</summary>
        public int NBColonne { get; set; }
    }
}
