namespace RepCommon
{
    /// <summary>
    /// Unité de vente d'un modèle (colonne modele.unite) : à la pièce ou au mètre. Les orthographes
    /// d'une même unité pointent sur la même valeur.
    /// </summary>
    public enum SystemeMetrique
    {
        AUCUN = 0,
        aucun = AUCUN,
        NonDefini = AUCUN,
        /// <summary>A la pièce.</summary>
        Quantite = 1,
        Unite = Quantite,
        Unitaire = Quantite,
        /// <summary>Au mètre : la quantité est comptée en morceaux de TailleEnVente centimètres.</summary>
        Metre = 2,
        Metric = Metre
    }
}
