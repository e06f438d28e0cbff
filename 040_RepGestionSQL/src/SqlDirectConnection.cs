using System;
using System.Data;
using RepCommon;

namespace RepGestionSQL
{
    /// <summary>
    /// Source de connexions qui rend toujours la même connexion, déjà ouverte (celle d'un
    /// traitement en cours) : les lectures faites par elle partagent cette connexion, que
    /// ReleaseConnection laisse ouverte. Le schéma est celui de la source d'origine.
    /// </summary>
    public class SqlDirectConnection : ISqlConnectionsPool
    {
        private readonly ISqlConnectionsPool _Pool;
        private readonly IDbConnection _Connexion;

        public SqlDirectConnection(ISqlConnectionsPool Pool, IDbConnection Connexion)
        {
            if (Connexion == null) throw new ArgumentNullException("Connexion");
            _Pool = Pool;
            _Connexion = Connexion;
        }

        public InfoTables BaseSchema
        {
            get { return _Pool == null ? null : _Pool.BaseSchema; }
        }

        public IDbConnection GetConnection()
        {
            if (_Connexion.State != ConnectionState.Open) _Connexion.Open();
            return _Connexion;
        }

        public void ReleaseConnection(IDbConnection Connexion)
        {
            if (Connexion != null && !ReferenceEquals(Connexion, _Connexion) && _Pool != null) _Pool.ReleaseConnection(Connexion);
        }
    }
}
