namespace RepCommon
{
    /// <summary>
    /// État de mise à jour d'une opération (colonnes maj): -1 en cours, 0 à faire, puis les états
    /// atteints. Les orthographes d'un même état pointent sur la même valeur.
    /// </summary>
    public enum OpMaj
    {
        /// <summary>Mise à jour en cours.</summary>
        ENCOURS = -1, En_Cours = ENCOURS,
        /// <summary>Rien de fait encore.</summary>
        None = 0, __AUCUNE = None, RAF = None,
        /// <summary>Mise à jour faite.</summary>
        Succes = 1, Terminee = Succes, MiseAJour = Succes, ADejaMisAjour = Succes,
        MiseAJourPartielle = 2,
        /// <summary>Commande clôturée : elle peut être réceptionnée (maj = 2 des listes de commandes à recevoir).</summary>
        CdeCloturees = MiseAJourPartielle,
        Ajout = 4, Insert = Ajout,
        Update = 5, UpdLocal = Update,
        UpdLocalQT = 6,
        Annulation = 7, Annulee = Annulation,
        Suppression = 8, Suppr = Suppression, Supprimer = Suppression, delete = Suppression,
        /// <summary>Mise à jour sans mouvement de stock.</summary>
        MajSansStock = 9,
        ReadWrite = 10,
        /// <summary>Ligne verrouillée: jamais réécrite.</summary>
        Lock = 11,
        EnCoursOrigine = 12,
        EnCoursDestination = 13,
        EnCoursOrigineEtDestination = 14
    }
}
