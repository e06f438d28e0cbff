using System;

namespace RepGestionBase.Utilitaire.TacheCron
{
    /// <summary>
    /// Contrôle de réglages d'une tâche planifiée, que le concepteur des tâches crée d'après le nom de type
    /// donné par l'entrée PluginCronTache.
    /// </summary>
    public interface ICronConfControl
    {
        /// <summary>Charge les arguments (XML) de la tâche dans le contrôle.</summary>
        void LoadFromString(string XML);

        /// <summary>Passe le profil de la tâche au contrôle.</summary>
        void PostData(string NoProfil);

        /// <summary>Les arguments (XML) saisis ; "" si la saisie n'est pas valide.</summary>
        string SaveToString();
    }

    /// <summary>Les façons d'envoyer le résultat d'une tâche.</summary>
    [Flags]
    public enum SendWorkMethods
    {
        File = 1,
        FTP = 2,
        EMail = 4
    }
}
