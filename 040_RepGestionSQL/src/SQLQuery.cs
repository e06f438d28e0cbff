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

        public static implicit operator string(SQLQuery Q)
        {
            return Q == null ? null : Q.Query;
        }

        public static implicit operator SQLQuery(string Q)
        {
            return new SQLQuery(0, Q);
        }

        public override string ToString()
        {
            return Query;
        }
    }
}
