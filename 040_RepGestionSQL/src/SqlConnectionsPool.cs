using System;
using System.Data;
using Npgsql;
using RepCommon;

namespace RepGestionSQL
{
    /// <summary>
    /// Source de connexions à la base.
    /// </summary>
    public interface ISqlConnectionsPool
    {
        /// <summary>
        /// Schéma de la base (tables et colonnes), lu une fois.
        /// </summary>
        InfoTables BaseSchema { get; }

        /// <summary>
        /// Donne une connexion ouverte, à rendre par ReleaseConnection.
        /// </summary>
        IDbConnection GetConnection();

        /// <summary>
        /// Rend une connexion obtenue par GetConnection.
        /// </summary>
        void ReleaseConnection(IDbConnection Connexion);
    }

    /// <summary>
    /// Connexions PostgreSQL (Npgsql garde les connexions physiques en réserve).
    /// </summary>
    public class SqlConnectionsPool : ISqlConnectionsPool
    {
        private static SqlConnectionsPool _Default;
        private static readonly object _Lock = new object();
        private readonly string _ConnectionString;
        private InfoTables _BaseSchema;

        public SqlConnectionsPool(string ConnectionString)
        {
            _ConnectionString = ConnectionString;
        }

        public SqlConnectionsPool(SqlSettings Settings) : this(Settings.ConnectionString) { }

        /// <summary>
        /// Connexions de la base que nomme le Settings.xml trouvé à côté du programme.
        /// </summary>
        public static SqlConnectionsPool Default
        {
            get
            {
                lock (_Lock)
                {
                    if (_Default == null) _Default = new SqlConnectionsPool(SqlSettings.Current);
                    return _Default;
                }
            }
        }

        public string ConnectionString
        {
            get { return _ConnectionString; }
        }

        public InfoTables BaseSchema
        {
            get
            {
                lock (this)
                {
                    if (_BaseSchema == null)
                    {
                        IDbConnection c = GetConnection();
                        try
                        {
                            _BaseSchema = InfoTables.GetShema(c);
                        }
                        finally
                        {
                            ReleaseConnection(c);
                        }
                    }
                    return _BaseSchema;
                }
            }
        }

        /// <summary>
        /// Oublie le schéma lu (après un changement de structure).
        /// </summary>
        public void ResetSchema()
        {
            lock (this) _BaseSchema = null;
        }

        public IDbConnection GetConnection()
        {
            NpgsqlConnection c = new NpgsqlConnection(_ConnectionString);
            c.Open();
            return c;
        }

        public void ReleaseConnection(IDbConnection Connexion)
        {
            if (Connexion != null) Connexion.Dispose();
        }
    }
}
