namespace RepCommon.TInstruction
{
    /// <summary>
    /// Type d'un code (colonne code.type): 0 à 2 codes d'article (2: code saisi sans sa clé),
    /// 3, 9 et 10 codes des clients (cartes, bons, membres), 11 code des cartes prépayées.
    /// </summary>
    public enum TTypeDeCode
    {
        /// <summary>Code EAN13 d'article.</summary>
        EAN13 = 1,
        /// <summary>Code électronique d'une carte client.</summary>
        TElectronique = 3,
        /// <summary>Code barre des bons et des membres (masque 28...).</summary>
        CodeBarreMembre = 9,
        /// <summary>Code d'activation associé.</summary>
        CodeActivation = 10,
        /// <summary>Code barre des cartes prépayées (masque 27...).</summary>
        CodeBarrePointFlottant = 11
    }
}
