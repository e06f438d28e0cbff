namespace RepCommon
{
    /// <summary>
    /// Valeur de la colonne quarantaine: 0 la ligne vit, 1 elle est retirée (supprimée ou
    /// annulée), 2 retirée dans la quarantaine du destinataire. Les fichiers nomment ces états
    /// de bien des façons: chaque nom pointe sur l'une des trois valeurs.
    /// </summary>
    public enum TypeQuarantaine
    {
        /// <summary>Ligne active, gardée.</summary>
        Aucune = 0,
        Aucun = Aucune, None = Aucune, Normal = Aucune, AConserver = Aucune, Defaut = Aucune,
        NonDefinie = Aucune, faux = Aucune, Actif = Aucune, HorsQuarantaine = Aucune,
        NotQuarantaine = Aucune, Stock = Aucune,

        /// <summary>Ligne retirée (en quarantaine).</summary>
        Quarantaine = 1,
        PourSupprimer = Quarantaine, Supprimer = Quarantaine, Supprime = Quarantaine,
        Suppression = Quarantaine, Oui = Quarantaine, InQuarantaine = Quarantaine,
        EnQuarantaine = Quarantaine, QuarantaineSimple = Quarantaine, ForceQuarantaine = Quarantaine,
        NonActif = Quarantaine, Active = Quarantaine, Interdit = Quarantaine,
        elLotOQuarantaine = Quarantaine, NePasVendre = Quarantaine, ObjetProcram = Quarantaine,
        Version5 = Quarantaine, Source = Quarantaine,

        /// <summary>Ligne retirée dans la quarantaine du destinataire.</summary>
        Target = 2
    }
}
