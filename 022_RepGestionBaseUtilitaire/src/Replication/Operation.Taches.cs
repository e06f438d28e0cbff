using System.Data;
using NetworkLayer.Comm;
using Npgsql;
using RepCommon;
using TemplateObjet;

namespace RepGestionBase.Replication
{
    /// <summary>
    /// Ce que les tâches planifiées (004, 035 ...) demandent d'un lot et du service, que leurs classes ne donnent pas.
    /// </summary>
    public static class OperationTaches
    {
        extension(Operation Ope)
        {
            /// <summary>
            /// Priorité du lot dans la file du réplicateur : le lot est appliqué tout de suite à la base locale,
            /// la file n'est pas reconstruite, la priorité n'a donc pas d'effet.
            /// </summary>
            public Constantes.RepPriorities Priority
            {
                set { }
            }

            /// <summary>
            /// Envoie le lot au réplicateur du service : il est appliqué à la base de la connexion dans une transaction
            /// propre au lot, par une connexion sœur quand un lecteur parcourt encore celle-ci ; rend les numéros écrits.
            /// </summary>
            public NoReturns TraitementOperation(ProgressTraitment Traitment, RepEnvironment Environment, IDbConnection Connexion)
            {
                NpgsqlConnection c = Connexion as NpgsqlConnection;
                if (c == null || (c.FullState & (ConnectionState.Executing | ConnectionState.Fetching)) == 0)
                    return Ope.TraitementOperation(Connexion);
                using (NpgsqlConnection soeur = new NpgsqlConnection(c.ConnectionString))
                {
                    soeur.Open();
                    return Ope.TraitementOperation(soeur);
                }
            }
        }

        extension(VNWDaemon Daemon)
        {
            /// <summary>
            /// Environnement du service : sa licence et le numéro de la machine.
            /// </summary>
            public VNWDaemonEnvironment Environment
            {
                get { return new VNWDaemonEnvironment(Daemon); }
            }
        }
    }

    /// <summary>
    /// Environnement du service qui exécute une tâche.
    /// </summary>
    public class VNWDaemonEnvironment
    {
        private readonly VNWDaemon _Daemon;

        public VNWDaemonEnvironment(VNWDaemon Daemon)
        {
            _Daemon = Daemon;
        }

        /// <summary>
        /// Identifiant de la licence du magasin.
        /// </summary>
        public string LicenceID
        {
            get { return _Daemon.Licence.LicenceID; }
        }

        /// <summary>
        /// Numéro de la machine (celui du journal du programme).
        /// </summary>
        public int NUR
        {
            get { return logger.ULog.AppLog.NUR; }
        }
    }
}
