using System.IO;

namespace RepGestionBase
{
    public partial class ContexteReplicateur
    {
        /// <summary>
        /// Nom d'un nouveau fichier temporaire : dans le dossier du service s'il y en a un, sinon celui du système.
        /// </summary>
        public string GetTempFilename()
        {
            return Daemon != null ? Daemon.GetNewTmpFilename() : Path.GetTempFileName();
        }
    }
}
