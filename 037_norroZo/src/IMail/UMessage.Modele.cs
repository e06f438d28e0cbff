using System;
using RepGestionBase;

namespace norroZo.IMail
{
    public partial class UMessage
    {
        /// <summary>
        /// Nom de l'expéditeur affiché.
        /// </summary>
        public string SystemName = "";

        public UMessage() { }

        /// <summary>
        /// Un message fait du modèle : sujet, corps, destinataires et copies.
        /// </summary>
        public UMessage(UMessageModele Modele)
        {
            Subject = Modele.Subject;
            BigBody = Modele.Body;
            AddRecipients(Modele.Recipients);
            AddRecipients(Modele.CopyTo);
        }

        /// <summary>
        /// Envoie le message tout de suite par le serveur SMTP du service.
        /// </summary>
        /// <param name="SenderName">Nom de l'expéditeur quand SystemName est vide</param>
        /// <param name="Html">Corps HTML (sinon texte)</param>
        /// <param name="RaiseErrors">Une erreur d'envoi est levée (sinon écrite au journal du traitement et false rendu)</param>
        /// <param name="ZipAttachments">Toutes les pièces jointes sont compressées</param>
        public bool SendNow(ContexteReplicateur ctx, string SenderName, bool Html, bool RaiseErrors, bool ZipAttachments)
        {
            if (string.IsNullOrEmpty(SystemName)) SystemName = SenderName ?? "";
            _Html = Html;
            if (ZipAttachments)
                foreach (PieceJointe p in _Attachments) p.ZipMethod = UMessageAttachmentZipMethod.Always;
            try
            {
                Send(ctx, null);
                return true;
            }
            catch (Exception e)
            {
                if (RaiseErrors || ctx == null) throw;
                ctx.Logs.Error(e, "Envoi du message « " + Subject + " »");
                return false;
            }
        }
    }
}
