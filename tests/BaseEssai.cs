using System.Data;
using RepGestionSQL;

namespace Tests
{
    /// <summary>What all the tests share: SQL on the test database (values as @p0, @p1 ...).</summary>
    internal static class BaseEssai
    {
        public static object Sql(string Requete, params object[] Valeurs)
        {
            IDbConnection c = SqlConnectionsPool.Default.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = Requete;
                    for (int i = 0; i < Valeurs.Length; i++)
                    {
                        IDbDataParameter p = cmd.CreateParameter();
                        p.ParameterName = "p" + i;
                        p.Value = Valeurs[i];
                        cmd.Parameters.Add(p);
                    }
                    return cmd.ExecuteScalar();
                }
            }
            finally
            {
                SqlConnectionsPool.Default.ReleaseConnection(c);
            }
        }
    }
}
