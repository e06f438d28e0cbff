namespace EditionsSpec.Etiquettes
{
    /// <summary>
    /// Ordre d'impression des étiquettes de stock.
    /// </summary>
    public enum SortEtiquettesStock
    {
        /// <summary>Dans l'ordre des bons (contenants) donnés.</summary>
        NoContener = 0,
        /// <summary>Par date de dernier mouvement, la plus récente d'abord.</summary>
        MaxLastDate = 1,
        /// <summary>Par numéro d'article.</summary>
        NoArticle = 2
    }
}
