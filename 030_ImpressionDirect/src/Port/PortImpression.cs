using System;
using System.IO;

namespace ImpressionDirect
{
    /// <summary>
    /// Un périphérique : ce qui lui est envoyé s'ajoute au fichier que nomment les réglages.
    /// </summary>
    public class PortImpression
    {
        private static readonly object _Verrou = new object();

        public TypeDePort TypeDePort = TypeDePort.Aucun;

        public string Fichier = "";

        public PortImpression()
        {
        }

        public PortImpression(string Fichier)
        {
            SetFichier(Fichier);
        }

        /// <summary>
        /// Nomme le fichier du périphérique (vide : aucun port).
        /// </summary>
        public void SetFichier(string Fichier)
        {
            this.Fichier = Fichier ?? "";
            TypeDePort = this.Fichier == "" ? TypeDePort.Aucun : TypeDePort.Fichier;
        }

        /// <summary>
        /// Vrai si le port est paramétré.
        /// </summary>
        public bool IsParametrage
        {
            get { return TypeDePort != TypeDePort.Aucun && Fichier != ""; }
        }

        /// <summary>
        /// Ajoute d'un bloc les octets au fichier du périphérique.
        /// </summary>
        public void Envoyer(byte[] Octets)
        {
            if (!IsParametrage)
                throw new InvalidOperationException("Port non paramétré");
            lock (_Verrou)
            {
                string dossier = Path.GetDirectoryName(Path.GetFullPath(Fichier));
                if (!Directory.Exists(dossier))
                    Directory.CreateDirectory(dossier);
                using (FileStream f = new FileStream(Fichier, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                    f.Write(Octets, 0, Octets.Length);
            }
        }
    }
}
