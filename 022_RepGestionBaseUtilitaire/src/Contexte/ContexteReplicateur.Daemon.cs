using System;
using System.Data;
using System.IO;
using logger;
using NetworkLayer.Comm;
using NetworkLayer.Utilitaires;
using RepGestionBase.Utilitaire.IMessage;
using RepGestionSQL;
using TemplateObjet;

namespace RepGestionBase
{
    public partial class ContexteReplicateur
    {
        /// <summary>
        /// Service qui exécute le traitement (tâches planifiées) : réglages, licence, messages internes.
        /// </summary>
        public VNWDaemon Daemon;

        /// <summary>
        /// Environnement du réplicateur (le service).
        /// </summary>
        public RepEnvironment RepEnvironment
        {
            get { return new RepEnvironment(Daemon); }
        }

        /// <summary>
        /// Journal du traitement.
        /// </summary>
        public ULog Logs
        {
            get { return ProgressTraitment.Logs; }
        }
    }

    /// <summary>
    /// Environnement du réplicateur : le service qui le porte.
    /// </summary>
    public class RepEnvironment
    {
        public readonly VNWDaemon Daemon;

        public RepEnvironment(VNWDaemon Daemon)
        {
            this.Daemon = Daemon;
        }
    }
}

namespace NetworkLayer.Comm
{
    /// <summary>
    /// Réglages du service : proxy des transferts, serveur SMTP et expéditeur des courriels, dossier temporaire.
    /// </summary>
    public class VNWDaemonConfig
    {
        public VNWURL Proxy = new VNWURL();
        public VNWURL Smtp = VNWURL.FromString("smtp://localhost:25");
        public string MailFrom = "repdaemon@localhost";
        public string TempFolder = Path.Combine(Path.GetTempPath(), "RepDaemon");
    }

    /// <summary>
    /// Le service qui exécute les tâches planifiées, tel que les tâches le voient.
    /// </summary>
    public abstract class VNWDaemon
    {
        public readonly VNWDaemonConfig Config = new VNWDaemonConfig();
        /// <summary>
        /// Licence du service.
        /// </summary>
        public IOLicence.IOLicence Licence = new IOLicence.IOLicence();
        public SqlConnectionsPool SqlPool = SqlConnectionsPool.Default;

        /// <summary>
        /// Progression d'une tâche affichée à tous (ici écrite au journal du traitement).
        /// </summary>
        public virtual void PushProgression(ProgressTraitment Traitment, string Libelle, int Progression)
        {
            Traitment.Logs.Debug("{0} : {1} %", Libelle, Progression);
        }

        /// <summary>
        /// Progression d'une tâche affichée au profil donné.
        /// </summary>
        public virtual void PushProgression(ProgressTraitment Traitment, string Libelle, string NoProfil, int Progression)
        {
            Traitment.Logs.Debug("{0} ({1}) : {2} %", Libelle, NoProfil, Progression);
        }

        /// <summary>
        /// Envoie un message interne aux profils (et listes) donnés, avec ses pièces jointes, rangé dans le dossier donné.
        /// </summary>
        public abstract void SendIMessage(ProgressTraitment Traitment, RepGestionBase.RepEnvironment Environment, IDbConnection SqlConnection, string SenderName, string[] NoProfils, string Destinataires, string Subject, string Body, string Dossier, MetierMsgAttachement[] Attachments);

        /// <summary>
        /// Nom d'un nouveau fichier dans le dossier temporaire du service.
        /// </summary>
        public string GetNewTmpFilename()
        {
            Directory.CreateDirectory(Config.TempFolder);
            return Path.Combine(Config.TempFolder, Guid.NewGuid().ToString("N") + ".tmp");
        }
    }
}
