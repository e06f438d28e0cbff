/*
 * Runs a back-margin discount task for the replicator by converting the task arguments and handing
 * them, with a wrapped connection pool, to CalculRemiseArriere.Calcul. The wrappers form a chain:
 * PoolLignes hands out Connexion objects, each Connexion creates Commande objects, and each
 * Commande returns LecteurNul readers. As a result, every row read through ExecuteReader sees NULL
 * as the default value of the column's type. Only GetValue readings change; ExecuteScalar,
 * ExecuteNonQuery and every other member pass straight through to the pooled objects.
 */
using System;
using System.Data;
using RepGestionBase;
using RepGestionBase.Replication;
using RepGestionSQL;

namespace quaveZa.RemiseArriere
{
    /// <summary>
    /// Tâche du réplicateur qu'envoie la saisie d'une remise arrière : Args = fournisseur, date de début,
    /// date de fin, montant. Elle répartit la remise sur les prix d'achat des réceptions de la période
    /// et recalcule les prix moyens (CalculRemiseArriere) ; ses corrections s'appliquent dans le même lot.
    /// </summary>
    public class InsRemise : ITacheServeur
    {
        public Instructions Executer(ContexteReplicateur Contexte, object[] Args)
        {
            // Args must hold four values in this order. Convert.ToDateTime and Convert.ToDecimal
            // throw if Args[1], Args[2] or Args[3] cannot be converted, and Convert.ToString turns
            // a null supplier into an empty string.
            CalculRemiseArriere calcul = new CalculRemiseArriere(Convert.ToString(Args[0]), Convert.ToDateTime(Args[1]), Convert.ToDateTime(Args[2]), Contexte.UserParams);
            return calcul.Calcul(Contexte.ProgressTraitment, new PoolLignes(Contexte.Pool), Convert.ToDecimal(Args[3]));
        }

        /// <summary>
        /// Connexions du pool dont les lectures rendent NULL comme la valeur par défaut du type de la
        /// colonne (0, faux, null), comme les lit CalculRemiseArriere (une somme sur aucune ligne vaut 0).
        /// </summary>
        private class PoolLignes : ISqlConnectionsPool
        {
            private readonly ISqlConnectionsPool _Pool;

            public PoolLignes(ISqlConnectionsPool Pool) { _Pool = Pool; }
            public RepCommon.InfoTables BaseSchema { get { return _Pool.BaseSchema; } }
            public IDbConnection GetConnection() { return new Connexion(_Pool.GetConnection()); }
            /// <summary>
            /// Only a connection obtained from GetConnection may be released here, because the cast
            /// unwraps it so the pool gets back the connection it handed out; any other
            /// IDbConnection throws InvalidCastException.
            /// </summary>
            public void ReleaseConnection(IDbConnection Connexion) { _Pool.ReleaseConnection(((Connexion)Connexion).C); }
        }

        private class Connexion : IDbConnection
        {
            /// <summary>
            /// Public so that PoolLignes can hand the underlying connection back to the pool.
            /// </summary>
            public readonly IDbConnection C;

            public Connexion(IDbConnection C) { this.C = C; }
            public string ConnectionString { get { return C.ConnectionString; } set { C.ConnectionString = value; } }
            public int ConnectionTimeout { get { return C.ConnectionTimeout; } }
            public string Database { get { return C.Database; } }
            public ConnectionState State { get { return C.State; } }
            public IDbTransaction BeginTransaction() { return C.BeginTransaction(); }
            public IDbTransaction BeginTransaction(IsolationLevel il) { return C.BeginTransaction(il); }
            public void ChangeDatabase(string databaseName) { C.ChangeDatabase(databaseName); }
            public void Close() { C.Close(); }
            /// <summary>
            /// The only member that wraps its result, so commands built on this connection read
            /// through LecteurNul.
            /// </summary>
            public IDbCommand CreateCommand() { return new Commande(C.CreateCommand()); }
            public void Open() { C.Open(); }
            public void Dispose() { C.Dispose(); }
        }

        private class Commande : IDbCommand
        {
            private readonly IDbCommand _C;

            public Commande(IDbCommand C) { _C = C; }
            public string CommandText { get { return _C.CommandText; } set { _C.CommandText = value; } }
            public int CommandTimeout { get { return _C.CommandTimeout; } set { _C.CommandTimeout = value; } }
            public CommandType CommandType { get { return _C.CommandType; } set { _C.CommandType = value; } }
            public IDbConnection Connection { get { return _C.Connection; } set { _C.Connection = value; } }
            public IDataParameterCollection Parameters { get { return _C.Parameters; } }
            public IDbTransaction Transaction { get { return _C.Transaction; } set { _C.Transaction = value; } }
            public UpdateRowSource UpdatedRowSource { get { return _C.UpdatedRowSource; } set { _C.UpdatedRowSource = value; } }
            public void Cancel() { _C.Cancel(); }
            public IDbDataParameter CreateParameter() { return _C.CreateParameter(); }
            public int ExecuteNonQuery() { return _C.ExecuteNonQuery(); }
            public IDataReader ExecuteReader() { return new LecteurNul(_C.ExecuteReader()); }
            public IDataReader ExecuteReader(CommandBehavior behavior) { return new LecteurNul(_C.ExecuteReader(behavior)); }
            /// <summary>
            /// Not wrapped, so a NULL scalar comes back as the provider returns it, without the
            /// default-value substitution.
            /// </summary>
            public object ExecuteScalar() { return _C.ExecuteScalar(); }
            public void Prepare() { _C.Prepare(); }
            public void Dispose() { _C.Dispose(); }
        }

        /// <summary>
        /// Listing IDataReader again re-implements the interface, so calls made through IDataReader
        /// or IDataRecord reach the new GetValue instead of the base one.
        /// </summary>
        private class LecteurNul : LecteurLigne, IDataReader
        {
            public LecteurNul(IDataReader Reader) : base(Reader) { }

            public new object GetValue(int i)
            {
                if (!IsDBNull(i))
                    return base.GetValue(i);
                // For example, a NULL int column gives 0, a NULL decimal gives 0m, a NULL bool
                // gives false and a NULL string column gives null.
                Type t = GetFieldType(i);
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
        }
    }
}
