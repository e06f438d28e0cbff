/*
 * Builds and sends an SMTP e-mail with optional zipped attachments, using the service's SMTP
 * server and sender address unless another server is given. Recipients and attachments are
 * collected first, then Send builds the MailMessage, zips the attachments that _AZipper selects
 * into temporary files, and sends it. After a successful send it deletes the source files marked
 * DeleteAfterSent; the temporary zips are removed whether or not the send succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Text;
using NetworkLayer.Utilitaires;
using RepGestionBase;

namespace norroZo.IMail
{
    /// <summary>
    /// Compression d'une pièce jointe à l'envoi.
    /// </summary>
    public enum UMessageAttachmentZipMethod
    {
        /// <summary>Compressée si elle dépasse 1 Mo (ou si un mot de passe est donné) et n'est pas déjà un .zip.</summary>
        Auto,
        /// <summary>
        /// Never zipped, even when a password is set.
        /// </summary>
        Never,
        /// <summary>
        /// Always zipped.
        /// </summary>
        Always
    }

    /// <summary>
    /// Courriel HTML envoyé par SMTP (serveur et expéditeur : réglages du service).
    /// </summary>
    public partial class UMessage
    {
        /// <summary>
        /// An attachment together with how it is zipped at send time; a non-empty Password forces
        /// zipping unless the method is Never.
        /// </summary>
        private class PieceJointe
        {
            public UMessageAttachment Attachment;
            public string ZipName;
            public UMessageAttachmentZipMethod ZipMethod;
            public string Password;
        }

        private readonly List<string> _Recipients = new List<string>();
        private readonly List<PieceJointe> _Attachments = new List<PieceJointe>();
        public string Subject = "";
        /// <summary>
        /// Corps HTML du message.
        /// </summary>
        public string BigBody = "";
        /// <summary>
        /// Switched by SendNow; true wraps BigBody in an html and body element.
        /// </summary>
        private bool _Html = true;

        public IList<string> Recipients
        {
            // Read-only view; addresses are added only through AddRecipient and AddRecipients.
            get { return _Recipients.AsReadOnly(); }
        }

        public void AddRecipient(string Address)
        {
            // Blank or null addresses are ignored, and the rest are stored trimmed.
            if (Address != null && Address.Trim() != "") _Recipients.Add(Address.Trim());
        }

        /// <summary>
        /// Ajoute les adresses séparées par des « ; » ou des « , ».
        /// </summary>
        public void AddRecipients(string Addresses)
        {
            // Null gives nothing; "a@x; b@y,,c@z" adds three addresses, and the empty piece is
            // skipped.
            foreach (string a in (Addresses ?? "").Split(';', ',')) AddRecipient(a);
        }

        /// <param name="ZipName">Nom de l'archive quand la pièce est compressée ("" : nom de la pièce en .zip)</param>
        public void AddAttachment(UMessageAttachment Attachment, string ZipName, UMessageAttachmentZipMethod ZipMethod = UMessageAttachmentZipMethod.Auto, string Password = null)
        {
            // A null ZipName is stored as "", which Send reads as "derive the name from the
            // attachment".
            _Attachments.Add(new PieceJointe { Attachment = Attachment, ZipName = ZipName ?? "", ZipMethod = ZipMethod, Password = Password });
        }

        private static bool _AZipper(PieceJointe p)
        {
            // The checks run in order: Never wins over a password, then Always or a password
            // forces a zip, else Auto zips above 1 MiB. Example: a 2 MiB report.pdf is zipped, a 2
            // MiB data.ZIP is not.
            if (p.ZipMethod == UMessageAttachmentZipMethod.Never) return false;
            if (p.ZipMethod == UMessageAttachmentZipMethod.Always || !string.IsNullOrEmpty(p.Password)) return true;
            return p.Attachment.Size > 1024 * 1024 && !p.Attachment.Name.ToLower().EndsWith(".zip");
        }

        /// <summary>
        /// Envoie le message.
        /// </summary>
        /// <param name="ctx">Contexte du traitement (réglages du service)</param>
        /// <param name="Smtp">Serveur SMTP (null : celui des réglages du service)</param>
        public void Send(ContexteReplicateur ctx, VNWURL Smtp)
        {
            // Throws before anything is zipped or any connection is opened.
            if (_Recipients.Count == 0) throw new InvalidOperationException("Aucun destinataire pour le message « " + Subject + " »");
            // Without a service context a fresh default configuration supplies the server and
            // sender address.
            NetworkLayer.Comm.VNWDaemonConfig conf = ctx != null && ctx.Daemon != null ? ctx.Daemon.Config : new NetworkLayer.Comm.VNWDaemonConfig();
            // A given server with an empty host counts as none.
            if (Smtp == null || Smtp.Host == "") Smtp = conf.Smtp;
            List<string> temporaires = new List<string>();
            try
            {
                using (MailMessage m = new MailMessage())
                {
                    m.From = string.IsNullOrEmpty(SystemName) ? new MailAddress(conf.MailFrom) : new MailAddress(conf.MailFrom, SystemName);
                    foreach (string r in _Recipients) m.To.Add(r);
                    m.Subject = Subject;
                    m.SubjectEncoding = m.BodyEncoding = Encoding.UTF8;
                    m.IsBodyHtml = _Html;
                    m.Body = _Html ? "<html><body>\n" + BigBody + "\n</body></html>" : BigBody;
                    foreach (PieceJointe p in _Attachments)
                    {
                        string fichier = p.Attachment.DataFilename, nom = p.Attachment.Name, type = p.Attachment.ContentType;
                        if (_AZipper(p))
                        {
                            // Recorded at once, so the finally block removes it even when zipping
                            // or sending fails.
                            string zip = Path.GetTempFileName();
                            temporaires.Add(zip);
                            using (FileStream fs = File.Create(zip))
                            using (ZipSecurizedArchive za = new ZipSecurizedArchive(fs))
                            {
                                // An empty password is passed as null, giving an archive without a
                                // password.
                                za.Password = string.IsNullOrEmpty(p.Password) ? null : p.Password;
                                za.AddFile(fichier, nom);
                            }
                            fichier = zip;
                            // Example: report.pdf with no ZipName goes out as report.zip, typed
                            // application/zip.
                            nom = p.ZipName != "" ? p.ZipName : Path.GetFileNameWithoutExtension(nom) + ".zip";
                            type = "application/zip";
                        }
                        // An empty content type falls back to application/octet-stream.
                        Attachment a = new Attachment(fichier, string.IsNullOrEmpty(type) ? "application/octet-stream" : type);
                        a.Name = nom;
                        m.Attachments.Add(a);
                    }
                    // Port 0 means 25, the default SMTP port.
                    using (SmtpClient client = new SmtpClient(Smtp.Host, Smtp.Port == 0 ? 25 : Smtp.Port))
                    {
                        // SSL is used only when the protocol reads "smtps", compared without case.
                        client.EnableSsl = Smtp.Protocol.ToLower() == "smtps";
                        // Credentials are set only when a user name is configured.
                        if (Smtp.User != "") client.Credentials = new NetworkCredential(Smtp.User, Smtp.Password);
                        client.Send(m);
                    }
                }
                // Runs after the MailMessage, and with it the attachments holding the files, is
                // disposed, and only if sending succeeded; on failure the source files stay.
                foreach (PieceJointe p in _Attachments)
                    if (p.Attachment.DeleteAfterSent && File.Exists(p.Attachment.DataFilename)) File.Delete(p.Attachment.DataFilename);
            }
            finally
            {
                // Temporary zips are deleted whether or not the send succeeded.
                foreach (string t in temporaires) if (File.Exists(t)) File.Delete(t);
            }
        }
    }
}
