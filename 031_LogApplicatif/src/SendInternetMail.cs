using System;
using System.Net.Mail;
using System.Windows.Forms;
using DesignProgress;
using TemplateObjet;

namespace LogApplicatif
{
    /// <summary>
    /// Envoi d'un courrier par SMTP en arrière-plan ; Finish reçoit son issue.
    /// </summary>
    public class SendInternetMail
    {
        /// <summary>
        /// Relais SMTP de ce poste ("hôte[:port]") ; quand il est donné, les courriers passent par lui
        /// au lieu de l'hôte nommé par l'appelant.
        /// </summary>
        public static string Relais = null;

        /// <summary>Fin de l'envoi, avec l'erreur éventuelle.</summary>
        public event Traitment.TraitmentCompleteEventHandler Finish;

        private readonly string _Host;
        private readonly string _From;

        /// <summary>
        /// Host : le serveur SMTP (port 25) ; From : l'adresse de l'expéditeur (vide : l'adresse du support).
        /// </summary>
        public SendInternetMail(string Host, string From)
        {
            _Host = Host ?? "";
            _From = From ?? "";
        }

        /// <summary>
        /// Envoie le courrier sur un fil de travail lancé depuis la fenêtre Owner.
        /// </summary>
        public void Send(Form Owner, MailMessage Message)
        {
            Traitment t = new Traitment(LoadResources.LoadPack.Translate("Envoi du courrier"));
            t.TraitmentProc += delegate(Traitment Source, ProgressStats Stats)
            {
                Envoyer(Message);
            };
            t.TraitmentComplete += delegate(Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                if (Finish != null)
                    Finish(Source, Error, ref ExceptionHandled);
            };
            if (Owner != null && !Owner.IsDisposed && Owner.IsHandleCreated && Owner.InvokeRequired)
                Owner.BeginInvoke(new MethodInvoker(delegate { t.BeginExecute(Owner); }));
            else
                t.BeginExecute(Owner);
        }

        /// <summary>
        /// Envoie le courrier tout de suite, sur ce fil.
        /// </summary>
        public void Envoyer(MailMessage Message)
        {
            string hote = string.IsNullOrEmpty(Relais) ? _Host : Relais;
            int port = 25;
            int i = hote.LastIndexOf(':');
            if (i > 0)
            {
                port = Convert.ToInt32(hote.Substring(i + 1));
                hote = hote.Substring(0, i);
            }
            if (Message.From == null)
                Message.From = new MailAddress(_From != "" ? _From : LoadResources.LoadPack.SupportEmail);
            using (SmtpClient client = new SmtpClient(hote, port))
                client.Send(Message);
        }
    }
}
