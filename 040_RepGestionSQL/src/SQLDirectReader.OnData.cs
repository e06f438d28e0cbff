namespace RepGestionSQL
{
    /// <summary>
    /// Ecriture enchaînée des lecteurs : new SQLDirectReader(...).OnData(...).Execute(...).
    /// </summary>
    public static class SQLDirectReaderOnData
    {
        /// <summary>
        /// Abonne Traitement au résultat de la requête et rend le lecteur.
        /// </summary>
        public static SQLDirectReader OnData(this SQLDirectReader Reader, SQLDirectReader.DataTraitmentEventHandler Traitement)
        {
            Reader.DatasTraitment += Traitement;
            return Reader;
        }
    }
}
