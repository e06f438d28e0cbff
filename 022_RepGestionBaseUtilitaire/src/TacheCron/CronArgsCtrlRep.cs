/*
 * Carries one control choice that pauses or resumes sending data to, receiving data from, or both
 * with the supervisor service, defaulting to resuming both.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using TemplateObjet;

namespace RepGestionBase.Utilitaire.TacheCron
{
    public class CronArgsCtrlRep : SerializableXml<CronArgsCtrlRep>
    {
        /// <summary>
        /// Values come in pause and resume pairs, one pair per direction plus one covering both;
        /// each Description holds the French label shown for its value.
        /// </summary>
        public enum TypeCtrlRep
        {
            [Description("Arrêter l'envoi des données vers le service superviseur")]
            PauseUpload,
            [Description("Reprendre l'envoi des données vers le service superviseur")]
            ResumeUpload,
            [Description("Arrêter la réception des données depuis le service superviseur")]
            PauseDownload,
            [Description("Reprendre la réception des données depuis le service superviseur")]
            ResumeDownload,
            [Description("Arrêter l'envoi vers, et la réception des données depuis, le service superviseur")]
            PauseUploadAndDownload,
            [Description("Reprendre l'envoi vers, et la réception des données depuis, le service superviseur")]
            ResumeUploadAndDownload,
        }

        /// <summary>
        /// An instance whose choice is never set asks to resume both directions rather than pause
        /// anything.
        /// </summary>
        public TypeCtrlRep TypeCtrl = TypeCtrlRep.ResumeUploadAndDownload;
    }
}
