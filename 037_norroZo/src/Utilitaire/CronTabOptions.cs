using System;

namespace norroZo.Utilitaire
{
    /// <summary>
    /// Options d'une tâche planifiée (colonne options de crontab, valeur entière des drapeaux).
    /// </summary>
    [Flags]
    public enum CronTabOptions
    {
        /// <summary>Le rapport n'est envoyé qu'en cas d'erreur.</summary>
        SendOnlyWhenError = 1,
        /// <summary>La progression est affichée.</summary>
        OSDInform = 2,
        /// <summary>La progression est affichée à tous les profils.</summary>
        OSDInformGlobal = 4,
        /// <summary>La progression est affichée au profil de la tâche.</summary>
        OSDInformProfil = 8,
        /// <summary>Tâche du service lui-même.</summary>
        SystemTask = 16,
        /// <summary>La tâche n'est pas exécutée si elle a plus d'une heure de retard.</summary>
        DoNotIfInLate = 32,
        /// <summary>La tâche est supprimée quand il ne reste plus d'exécution prévue.</summary>
        DeleteAfterExecution = 64
    }
}
