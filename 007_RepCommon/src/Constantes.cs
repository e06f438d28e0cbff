namespace RepCommon
{
    /// <summary>
    /// Constantes de la réplication.
    /// </summary>
    public static class Constantes
    {
        /// <summary>
        /// Droits requis pour intervenir sur un transfert, selon son type.
        /// </summary>
        public static class Rights
        {
            /// <summary>Transfert de magasin à magasin.</summary>
            public static readonly IOLicence.CSTRights[] Allowed_Transferts_TM = { IOLicence.CSTRights.EmissionTransfertServiceMag };
            /// <summary>Retour au fournisseur.</summary>
            public static readonly IOLicence.CSTRights[] Allowed_Transferts_TE = { IOLicence.CSTRights.DROIT_BON_RETOURS_FOURNISSEUR };
            /// <summary>Retour au magasin.</summary>
            public static readonly IOLicence.CSTRights[] Allowed_Transferts_RM = { IOLicence.CSTRights.EmissionTransfertRetourMag };
        }

        /// <summary>
        /// Priorité d'un envoi au réplicateur, de la plus faible à la plus forte; Local reste sur
        /// ce poste, WEB et RepPhotosActuel sont des files à part.
        /// </summary>
        public enum RepPriorities
        {
            Low = 0,
            Medium = 1,
            High = 2,
            realtime = 3,
            Local = 4,
            WEB = 5,
            RepPhotosActuel = 6,
            /// <summary>Envoi d'insertions seules (étiquettes), en file normale.</summary>
            InstructionInsert = 7,
            Normal = Medium,
            PRIORITY_NORMAL = Medium,
            Prioritaire = High,
            PRIORITY = High
        }

        /// <summary>
        /// Nature d'un travail de réplication.
        /// </summary>
        public enum JobTypes
        {
            Priority = 0,
            /// <summary>Travail prioritaire à reprendre (réessayé) s'il échoue.</summary>
            PriorityRit = 1,
            /// <summary>Travail d'un traitement utilitaire (mises à jour par fichier).</summary>
            Utilitaire = 2,
            /// <summary>Travail d'envoi (écritures à transmettre).</summary>
            Sending = 3
        }
    }
}
