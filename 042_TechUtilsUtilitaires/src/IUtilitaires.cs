using System;
using System.Data;
using RepCommon;
using RepGestionSQL;
using TemplateObjet;

namespace TechUtils.Utilitaires
{
    /// <summary>
    /// Un utilitaire technique, lancé par la fenêtre des utilitaires (FormUtilitaires) : il
    /// travaille sur une connexion à la base et rend compte de son avancement et de son journal
    /// à cette fenêtre.
    /// </summary>
    public abstract class IUtilitaires
    {
        private IDbConnection _SqlConnection;
        private ISqlConnectionsPool _Pool;
        private IDbTransaction _Transaction;

        /// <summary>La fenêtre qui lance l'utilitaire.</summary>
        public FormUtilitaires ParentForm { get; internal set; }

        /// <summary>La connexion ouverte par SqlConnexion.</summary>
        protected IDbConnection SqlConnection
        {
            get { return _SqlConnection; }
        }

        /// <summary>Fait le travail de l'utilitaire.</summary>
        public abstract void Run(ProgressTraitment Traitment);

        /// <summary>
        /// Le réplicateur de ce programme tourne dans le processus qui écrit : l'utilitaire
        /// s'assure seulement qu'il n'est pas lancé pendant un autre utilitaire de la fenêtre.
        /// </summary>
        protected void AssureRepIsNotOnline(ProgressTraitment Traitment)
        {
            if (ParentForm != null && ParentForm.EnCours != null && ParentForm.EnCours != this)
                throw new InvalidOperationException(string.Format("Un autre utilitaire est en cours : {0}", ParentForm.EnCours));
        }

        /// <summary>
        /// Ouvre la connexion à la base ; avec Instantane, toutes les lectures voient la base au
        /// même instant (transaction REPEATABLE READ jusqu'à SqlDeconnexion).
        /// </summary>
        protected void SqlConnexion(bool Instantane)
        {
            _Pool = ParentForm != null && ParentForm.Pool != null ? ParentForm.Pool : SqlConnectionsPool.Default;
            _SqlConnection = _Pool.GetConnection();
            if (Instantane)
                _Transaction = _SqlConnection.BeginTransaction(IsolationLevel.RepeatableRead);
        }

        /// <summary>Termine la transaction et rend la connexion.</summary>
        protected void SqlDeconnexion()
        {
            if (_Transaction != null)
            {
                _Transaction.Commit();
                _Transaction = null;
            }
            if (_SqlConnection != null)
                _Pool.ReleaseConnection(_SqlConnection);
            _SqlConnection = null;
        }

        /// <summary>Une commande SQL sur la connexion ouverte.</summary>
        protected IDbCommand CreateQuery(string SQL)
        {
            IDbCommand c = _SqlConnection.CreateCommand();
            c.CommandText = SQL;
            c.CommandTimeout = 0;
            c.Transaction = _Transaction;
            return c;
        }

        /// <summary>Écrit une ligne au journal de la fenêtre.</summary>
        protected void Log(string Message, LogType Type)
        {
            if (ParentForm != null)
                ParentForm.Log(Message, Type);
        }
    }
}
