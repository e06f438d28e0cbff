using System;
using System.Data;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;

namespace RepGestionBase
{
    /// <summary>
    /// Contexte d'un traitement qui lit la base et écrit par le réplicateur local. Sans Transaction(true),
    /// chaque envoi est appliqué et validé seul ; après Transaction(true), les envois s'appliquent dans
    /// une même transaction que Commit valide (et rend tous les numéros écrits) ou que RollBack annule.
    /// </summary>
    public partial class ContexteReplicateur : IDisposable
    {
        private readonly ISqlConnectionsPool _Pool;
        private readonly ProgressTraitment _ProgressTraitment;
        private IDbConnection _SqlConnection;
        private IDbTransaction _Transaction;
        private NoReturns _NoReturnsTransaction = new NoReturns();

        public IOLicence.Rights Rights;

        /// <summary>
        /// Réglages de l'utilisateur au nom duquel le traitement s'exécute.
        /// </summary>
        public TemplateObjet.ParamsControl.IParamsValues UserParams;

        public TemplateObjet.ParamsControl.IParamsValues UserParam
        {
            get { return UserParams; }
            set { UserParams = value; }
        }

        public ContexteReplicateur(ProgressTraitment ProgressTraitment, ISqlConnectionsPool Pool)
        {
            _ProgressTraitment = ProgressTraitment ?? new ProgressTraitment();
            _Pool = Pool ?? SqlConnectionsPool.Default;
        }

        public ISqlConnectionsPool Pool
        {
            get { return _Pool; }
        }

        public ProgressTraitment ProgressTraitment
        {
            get { return _ProgressTraitment; }
        }

        /// <summary>
        /// Connexion du contexte (ouverte à la première demande, gardée jusqu'à Dispose).
        /// </summary>
        public IDbConnection SqlConnection
        {
            get
            {
                if (_SqlConnection == null)
                    _SqlConnection = _Pool.GetConnection();
                return _SqlConnection;
            }
        }

        public bool InTransaction
        {
            get { return _Transaction != null; }
        }

        /// <summary>
        /// Ouvre (true) la transaction des envois suivants ; false l'annule si elle est ouverte.
        /// </summary>
        public void Transaction(bool Ouvrir)
        {
            if (!Ouvrir)
            {
                RollBack();
                return;
            }
            if (_Transaction == null)
            {
                _Transaction = SqlConnection.BeginTransaction();
                _NoReturnsTransaction = new NoReturns();
            }
        }

        /// <summary>
        /// Valide la transaction ouverte et rend les numéros de tout ce qu'elle a écrit.
        /// </summary>
        public NoReturns Commit()
        {
            NoReturns r = _NoReturnsTransaction;
            _NoReturnsTransaction = new NoReturns();
            if (_Transaction != null)
            {
                _Transaction.Commit();
                _Transaction.Dispose();
                _Transaction = null;
            }
            return r;
        }

        /// <summary>
        /// Annule la transaction ouverte.
        /// </summary>
        public void RollBack()
        {
            _NoReturnsTransaction = new NoReturns();
            if (_Transaction != null)
            {
                _Transaction.Rollback();
                _Transaction.Dispose();
                _Transaction = null;
            }
        }

        /// <summary>
        /// Applique les instructions (dans la transaction ouverte s'il y en a une) et rend les numéros
        /// écrits. Une instruction en échec lève ReplicationException et annule le lot (et la
        /// transaction ouverte).
        /// </summary>
        public NoReturns SendToReplicateur(Instructions Instructions)
        {
            ContexteReplicateur avant = _Courant;
            _Courant = this;
            try
            {
                return Envoyer(Instructions);
            }
            finally
            {
                _Courant = avant;
            }
        }

        [ThreadStatic]
        private static ContexteReplicateur _Courant;

        /// <summary>
        /// Le contexte dont les instructions s'appliquent en ce moment sur ce fil (null hors d'un envoi) :
        /// les tâches du réplicateur (InstructionTache) y lisent l'utilisateur et la progression.
        /// </summary>
        public static ContexteReplicateur Courant
        {
            get { return _Courant; }
        }

        private NoReturns Envoyer(Instructions Instructions)
        {
            Operation op = new Operation();
            op.Instructions.Add(Instructions);
            if (_Transaction == null)
                return op.TraitementOperation(SqlConnection);
            try
            {
                NoReturns r = op.TraitementOperation(SqlConnection, _Transaction);
                _NoReturnsTransaction.Add(r);
                return r;
            }
            catch
            {
                RollBack();
                throw;
            }
        }

        public NoReturns SendToReplicateur(Instruction Instruction)
        {
            return SendToReplicateur(new Instructions { Instruction });
        }

        /// <summary>
        /// Lit la première colonne de la première ligne (null s'il n'y en a pas).
        /// </summary>
        public object SQLReader(string SQL)
        {
            object valeur = null;
            bool lu = false;
            SQLReader(SQL, delegate(SQLReaderResult r)
            {
                if (!lu && !r.DataReader.IsDBNull(0))
                    valeur = r.DataReader.GetValue(0);
                lu = true;
            });
            return valeur;
        }

        /// <summary>
        /// Exécute la requête sur la connexion du contexte et passe chacune de ses lignes au traitement
        /// (lecteur LecteurLigne : NULL se lit null ou 0, un numéro se lit aussi en texte).
        /// </summary>
        public void SQLReader(string SQL, Action<SQLReaderResult> Traitement)
        {
            SQLDirectReader(SQL, Traitement);
        }

        public void SQLDirectReader(string SQL, Action<SQLReaderResult> Traitement)
        {
            SQLDirectReader reader = new SQLDirectReader(SqlConnection, SQL);
            reader.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult Result)
            {
                LecteurLigne ligne = new LecteurLigne(Result.DataReader);
                while (Result.DataReader.Read())
                    if (Traitement != null)
                        Traitement(new SQLReaderResult(ligne, Result.Query));
            };
            reader.Execute(_ProgressTraitment);
        }

        /// <summary>
        /// Donne un lecteur ouvert sur la connexion du contexte, pour des lectures à la suite.
        /// </summary>
        public void SQLDirectReader(Action<SQLDirectReader> Traitement)
        {
            SQLDirectReader reader = new SQLDirectReader(SqlConnection);
            reader.RawTraitement += delegate(SQLDirectReader Reader) { Traitement(Reader); };
            reader.Execute(_ProgressTraitment);
        }

        public virtual void Dispose()
        {
            RollBack();
            if (_SqlConnection != null)
            {
                _Pool.ReleaseConnection(_SqlConnection);
                _SqlConnection = null;
            }
        }
    }
}
