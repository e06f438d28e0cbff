namespace RepGestionSQL
{
    /// <summary>
    /// Une requête d'une lecture à plusieurs requêtes, avec le numéro qui la désigne dans les résultats.
    /// </summary>
    public class SQLQuery
    {
        public readonly object UID;
        public readonly string Query;

        public SQLQuery(object UID, string Query)
        {
            this.UID = UID;
            this.Query = Query ?? "";
        }

        public override string ToString()
        {
            return Query;
        }
    }
}
