using System;
using System.Collections.Generic;
using System.Data;
using Npgsql;
using TemplateObjet;

namespace RepGestionSQL
{
    /// <summary>
    /// Résultat d'une requête: le lecteur ouvert et le texte de la requête.
    /// </summary>
    public class SQLReaderResult
    {
        private readonly IDataReader _DataReader;
        private readonly SQLQuery _Query;

        public SQLReaderResult(IDataReader DataReader, SQLQuery Query)
        {
            _DataReader = DataReader;
            _Query = Query;
        }

        public IDataReader DataReader
        {
            get { return _DataReader; }
        }

        public SQLQuery Query
        {
            get { return _Query; }
        }
    }

    /// <summary>
    /// Traitement qui lit la base: il prend une connexion (du pool, ou celle donnée), lève
    /// RawTraitement (la connexion est alors dans SQLConnection, pour des lectures imbriquées),
    /// puis exécute la requête et passe ses lignes à DatasTraitment.
    /// </summary>
    public class SQLDirectReader : ProgressTraitment
    {
        public delegate void DataTraitmentEventHandler(SQLDirectReader Reader, SQLReaderResult SqlDataResult);
        public delegate void RawTraitementEventHandler(SQLDirectReader Reader);

        /// <summary>
        /// Reçoit le résultat de la requête.
        /// </summary>
        public event DataTraitmentEventHandler DatasTraitment;

        /// <summary>
        /// Reçoit le lecteur pendant que sa connexion est ouverte, avant la requête.
        /// </summary>
        public event RawTraitementEventHandler RawTraitement;

        private readonly ISqlConnectionsPool _Pool;
        private readonly IDbConnection _Connexion;
        private IDbConnection _SQLConnection;
        private string _Query;

        public SQLDirectReader(ISqlConnectionsPool Pool) : this(Pool, (string)null) { }

        public SQLDirectReader(ISqlConnectionsPool Pool, string SQL) : base()
        {
            if (Pool == null) throw new ArgumentNullException("Pool");
            _Pool = Pool;
            _Query = SQL;
        }

        private SQLQuery[] _Queries;

        public SQLDirectReader(ISqlConnectionsPool Pool, params SQLQuery[] Queries) : this(Pool, (string)null)
        {
            _Queries = Queries;
        }

        public SQLDirectReader(IDbConnection Connexion) : this(Connexion, null) { }

        public SQLDirectReader(IDbConnection Connexion, string SQL) : base()
        {
            if (Connexion == null) throw new ArgumentNullException("Connexion");
            _Connexion = Connexion;
            _Query = SQL;
        }

        /// <summary>
        /// Texte de la requête.
        /// </summary>
        public string Query
        {
            get { return _Query; }
            set { _Query = value; }
        }

        /// <summary>
        /// Connexion ouverte pendant le traitement (null en dehors).
        /// </summary>
        public IDbConnection SQLConnection
        {
            get { return _SQLConnection ?? _Connexion; }
        }

        protected override void OnTraitmentProc(ProgressStats Stats)
        {
            IDbConnection Connexion;
            bool Rendre = false, Fermer = false;
            if (_Connexion == null)
            {
                Connexion = _Pool.GetConnection();
                Rendre = true;
            }
            else if (EstOccupee(_Connexion))
            {
                // Lecture imbriquée pendant qu'un lecteur parcourt déjà cette connexion :
                // une connexion sœur sur la même base.
                Connexion = new NpgsqlConnection(((NpgsqlConnection)_Connexion).ConnectionString);
                Connexion.Open();
                Fermer = true;
            }
            else
            {
                Connexion = _Connexion;
                if (Connexion.State == ConnectionState.Closed)
                {
                    Connexion.Open();
                    Fermer = true;
                }
            }
            IDbConnection Avant = _SQLConnection;
            _SQLConnection = Connexion;
            try
            {
                base.OnTraitmentProc(Stats);
                CancelCheck();
                if (RawTraitement != null) RawTraitement(this);
                foreach (SQLQuery q in _Queries ?? new SQLQuery[] { new SQLQuery(0, _Query) })
                if (!string.IsNullOrEmpty(q.Query))
                {
                    CancelCheck();
                    using (IDbCommand Cmd = Connexion.CreateCommand())
                    {
                        Cmd.CommandText = q.Query;
                        Cmd.CommandTimeout = 0;
                        if (DatasTraitment == null)
                        {
                            Cmd.ExecuteNonQuery();
                        }
                        else
                        {
                            using (IDataReader Rd = Cmd.ExecuteReader())
                            {
                                DatasTraitment(this, new SQLReaderResult(new LecteurConverti(Rd), q));
                            }
                        }
                    }
                }
            }
            finally
            {
                _SQLConnection = Avant;
                if (Rendre) _Pool.ReleaseConnection(Connexion);
                else if (Fermer) Connexion.Dispose();
            }
        }

        /// <summary>Donne à Cmd les valeurs de ses paramètres @p0, @p1 ... dans l'ordre ; null se passe en NULL.</summary>
        public static void Parametres(IDbCommand Cmd, params object[] Valeurs)
        {
            for (int i = 0; i < Valeurs.Length; i++)
            {
                IDbDataParameter p = Cmd.CreateParameter();
                p.ParameterName = "p" + i;
                p.Value = Valeurs[i] ?? DBNull.Value;
                Cmd.Parameters.Add(p);
            }
        }

        /// <summary>Les lignes de Sql (valeurs en @p0, @p1 ...) lues sur une connexion de Pool ; NULL se lit null.</summary>
        public static List<object[]> Lignes(ISqlConnectionsPool Pool, string Sql, params object[] Valeurs)
        {
            List<object[]> res = new List<object[]>();
            IDbConnection c = Pool.GetConnection();
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = Sql;
                    Parametres(cmd, Valeurs);
                    using (IDataReader r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            object[] l = new object[r.FieldCount];
                            r.GetValues(l);
                            for (int i = 0; i < l.Length; i++)
                                if (l[i] is DBNull)
                                    l[i] = null;
                            res.Add(l);
                        }
                }
            }
            finally
            {
                Pool.ReleaseConnection(c);
            }
            return res;
        }

        private static bool EstOccupee(IDbConnection Connexion)
        {
            NpgsqlConnection c = Connexion as NpgsqlConnection;
            return c != null && (c.FullState & (ConnectionState.Executing | ConnectionState.Fetching)) != 0;
        }
    }
}
