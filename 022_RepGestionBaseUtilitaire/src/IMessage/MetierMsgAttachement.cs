using System;
using System.IO;

namespace RepGestionBase.Utilitaire.IMessage
{
    /// <summary>
    /// Priorité d'un message interne.
    /// </summary>
    public enum IMailPriorities
    {
        Low = 0,
        Normal = 1,
        High = 2,
        Eav_ImpressionsMails = Normal
    }

    /// <summary>
    /// État de lecture d'un message chez un profil.
    /// </summary>
    public enum IMessageMode
    {
        NonLu = 0,
        Lu = 1
    }

    /// <summary>
    /// Pièce jointe d'un message interne : un fichier ou un flux à envoyer, ou une pièce déjà en base (NoAttachment).
    /// </summary>
    public class MetierMsgAttachement
    {
        public string Name = "";
        /// <summary>
        /// Numéro de la pièce jointe en base ("" : pas encore enregistrée).
        /// </summary>
        public string NoAttachment = "";
        public long Size = -1;
        /// <summary>
        /// Flux des données à envoyer (sinon AttachmentDataSourceFilename).
        /// </summary>
        public Stream AttachmentDataSource;
        public string AttachmentDataSourceFilename = "";
        /// <summary>
        /// Copie locale des données téléchargées de la base.
        /// </summary>
        public string AttachmentDataTmpFilename = "";
        private bool _DeleteSource;

        public static MetierMsgAttachement CreateFromFile(string Filename, string Name, bool DeleteAfterSent)
        {
            MetierMsgAttachement a = new MetierMsgAttachement();
            a.Name = string.IsNullOrEmpty(Name) ? Path.GetFileName(Filename) : Name;
            a.AttachmentDataSourceFilename = Filename;
            a.Size = new FileInfo(Filename).Length;
            a._DeleteSource = DeleteAfterSent;
            return a;
        }

        public static MetierMsgAttachement CreateFromBytes(byte[] Datas, string Name)
        {
            MetierMsgAttachement a = new MetierMsgAttachement();
            a.Name = Name;
            a.AttachmentDataSource = new MemoryStream(Datas, false);
            a.Size = Datas.Length;
            return a;
        }

        public static MetierMsgAttachement CreateFromDatabase(string NoAttachment, string Name, int Size)
        {
            MetierMsgAttachement a = new MetierMsgAttachement();
            a.NoAttachment = NoAttachment;
            a.Name = Name;
            a.Size = Size;
            return a;
        }

        /// <summary>
        /// Fin d'usage : ferme le flux et supprime le fichier source s'il était à supprimer après envoi.
        /// </summary>
        public void Finished()
        {
            if (AttachmentDataSource != null) AttachmentDataSource.Dispose();
            AttachmentDataSource = null;
            if (_DeleteSource && AttachmentDataSourceFilename != "" && File.Exists(AttachmentDataSourceFilename)) File.Delete(AttachmentDataSourceFilename);
        }
    }
}

namespace RepGestionBase.Utilitaire.IMessage
{
    /// <summary>
    /// Groupe de diffusion des messages système : son nom en minuscules est groupe_profils.groupname.
    /// Le code ne nomme aucun groupe.
    /// </summary>
    public enum TypeInfoSyst
    {
    }
}

namespace RepGestionBase.Utilitaire.IMessage.Compatibilty
{
    /// <summary>
    /// Pièce jointe d'un message de l'ancien format XML (données en base64).
    /// </summary>
    public class PolarisMsgAttachment
    {
        public string Name = "";
        public string B64Encoded = "";
    }

    /// <summary>
    /// Corps d'un message interne de l'ancien format (XML) : texte et pièces jointes incluses.
    /// </summary>
    public class PolarisIMailBody : TemplateObjet.SerializableXml<PolarisIMailBody>
    {
        public string RawBody = "";
        public PolarisMsgAttachment[] RawAttachments = new PolarisMsgAttachment[0];
    }
}
