using norroZo.IMail;

namespace RepGestionBase.Utilitaire.TacheCron
{
    /// <summary>
    /// Réglages d'une tâche qui envoie son résultat par un courriel fait d'un modèle (UMessageModeleConf les édite).
    /// </summary>
    public interface ISendResultCronTask
    {
        /// <summary>
        /// Modèle du courriel envoyé (null : celui par défaut de la tâche).
        /// </summary>
        UMessageModele MsgOut { get; set; }

        /// <summary>
        /// Valeurs par défaut du courriel de la tâche.
        /// </summary>
        UMessageSanitizer MsgSanitizer { get; }
    }
}
