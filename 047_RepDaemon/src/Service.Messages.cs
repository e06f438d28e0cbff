using System.Data;
using System.Linq;
using norroZo.IMail;
using RepGestionBase;
using RepGestionBase.Utilitaire.IMessage;
using TemplateObjet;

namespace RepDaemon
{
    public partial class Service
    {
        /// <summary>
        /// Envoie un message interne (norroZo.IMail.MetierMsg) aux profils et aux noms ou listes donnés,
        /// rangé chez eux dans le dossier donné (la boîte de réception sinon), avec ses pièces jointes.
        /// Le service écrit au nom de l'utilisateur des réglages, avec tous les droits.
        /// </summary>
        public override void SendIMessage(ProgressTraitment Traitment, RepEnvironment Environment, IDbConnection SqlConnection, string SenderName, string[] NoProfils, string Destinataires, string Subject, string Body, string Dossier, MetierMsgAttachement[] Attachments)
        {
            using (ContexteMetier ctx = new ContexteMetier(Traitment, SqlPool))
            {
                ctx.Daemon = this;
                ctx.Rights = IOLicence.Rights.FromString("*", false);
                // Les listes de diffusion sont celles de l'utilisateur des réglages (lu au démarrage).
                ctx.UserParams = Parametre.CurrentUser.Params ?? norroZo.Parametre.ParametresUtilisateur.Charger(ctx, Licence, Set, "", "");
                MetierMsg msg = new MetierMsg(SenderName, Subject);
                msg.MessageBody = Body ?? "";
                msg.TargetDirectory = Dossier ?? "";
                msg.SaveToSentDirectory = false;
                if (Attachments != null)
                    msg.AddAttachment(Attachments.Where(a => a != null));
                msg.SetDestinataires(Destinataires ?? "");
                msg.AddDestinataireNos((NoProfils ?? new string[0]).Where(n => !string.IsNullOrEmpty(n)).ToArray());
                msg.Send(ctx);
            }
        }
    }
}
