/*
 * Lists database operations; every member except NonLocked carries a French Description attribute,
 * readable through reflection.
 */
namespace RepGestionSQL
{
    public enum SqlMaintenanceOperation
    {
        /// <summary>
        /// As the zero value, NonLocked is the default for any unassigned field of this type, and
        /// the later members count up from 1.
        /// </summary>
        NonLocked = 0,

        [System.ComponentModel.Description("Restauration de la base de données")]
        RestoringBase,

        [System.ComponentModel.Description("Maintenance de la base de données")]
        Maintenance,

        [System.ComponentModel.Description("Mise à jour du format de la base")]
        Conversion,

        [System.ComponentModel.Description("Téléchargement de la base")]
        DownloadingBase
    }
}
