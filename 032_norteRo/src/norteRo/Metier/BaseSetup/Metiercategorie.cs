namespace norteRo.Metier.BaseSetup
{
    /// <summary>Les catégories d'un modèle (tables categorie1 à categorie4).</summary>
    public static class Metiercategorie
    {
        /// <summary>La dimension : la catégorie 1 à 4 du modèle.</summary>
        public enum DimCategorie
        {
            Cat1 = 1,
            Cat2 = 2,
            Cat3 = 3,
            Cat4 = 4
        }
    }
}
