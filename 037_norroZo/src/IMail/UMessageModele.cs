using System;
using LoadResources;

namespace norroZo.IMail
{
    /// <summary>
    /// Modèle du courriel qu'une tâche envoie (sujet, corps HTML, destinataires), enregistré avec ses réglages.
    /// </summary>
    public class UMessageModele
    {
        public string Subject = "";
        public string Body = "";
        /// <summary>
        /// Adresses séparées par des « ; ».
        /// </summary>
        public string Recipients = "";
        /// <summary>
        /// Adresses en copie, séparées par des « ; ».
        /// </summary>
        public string CopyTo = "";
    }

    /// <summary>
    /// Complète un modèle de courriel par les valeurs par défaut de la tâche.
    /// </summary>
    public class UMessageSanitizer
    {
        public readonly string DefaultSubject;
        public readonly string DefaultBody;
        public readonly string DefaultRecipients;
        public readonly string DefaultCopyTo;
        /// <summary>
        /// Un modèle sans destinataire est admis.
        /// </summary>
        public readonly bool AllowNoRecipient;

        public UMessageSanitizer(string DefaultSubject, string DefaultBody, string DefaultRecipients, string DefaultCopyTo, bool AllowNoRecipient)
        {
            this.DefaultSubject = DefaultSubject ?? "";
            this.DefaultBody = DefaultBody ?? "";
            this.DefaultRecipients = DefaultRecipients ?? "";
            this.DefaultCopyTo = DefaultCopyTo ?? "";
            this.AllowNoRecipient = AllowNoRecipient;
        }

        /// <summary>
        /// Un nouveau modèle : les champs vides du modèle donné (ou tous, s'il est null) prennent la valeur par défaut.
        /// Sans destinataire, et s'il en faut un, lève une exception.
        /// </summary>
        public UMessageModele Sanitize(UMessageModele Modele)
        {
            UMessageModele m = Modele ?? new UMessageModele();
            UMessageModele r = new UMessageModele
            {
                Subject = string.IsNullOrWhiteSpace(m.Subject) ? DefaultSubject : m.Subject,
                Body = string.IsNullOrWhiteSpace(m.Body) ? DefaultBody : m.Body,
                Recipients = string.IsNullOrWhiteSpace(m.Recipients) ? DefaultRecipients : m.Recipients,
                CopyTo = string.IsNullOrWhiteSpace(m.CopyTo) ? DefaultCopyTo : m.CopyTo
            };
            if (!AllowNoRecipient && r.Recipients.Trim(' ', ';', ',') == "")
                throw new ArgumentException(LoadPack.StringFormat("Aucun destinataire pour le message « {0} »", r.Subject));
            return r;
        }
    }
}
