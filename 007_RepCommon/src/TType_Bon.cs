using System.ComponentModel;

#region TType_Bon

namespace RepCommon
{
    /// <summary>
    /// Type des bon d'avoir.
    /// </summary>
    public enum TType_Bon
    {
        /// <summary>
        /// Chèque cadeau.
        /// </summary>
        [Description("Chèque cadeau")]
        ChequeCadeaux,

        /// <summary>
        /// Bon cadeau.
        /// </summary>
        [Description("Bon cadeau")]
        BonCadeaux,

        /// <summary>
        /// Avoir.
        /// </summary>
        [Description("Avoir")]
        Avoir,

        /// <summary>
        /// Arrhes
        /// </summary>
        [Description("Arrhes")]
        Arrhes,

        /// <summary>
        /// Acompte
        /// </summary>
        [Description("Acompte")]
        Acompte,

        [Description("Bon d'acompte")]
        BonAcompte,

        [Description("Bon de commande")]
        BonDeCommande,

        [Description("Espèces")]
        Especes,

        [Description("Cerfa")]
        Cerfa,

        [Description("Résidence")]
        Residence,

        [Description("Ticket restaurant")]
        TR,

        [Description("Bon fidélité")]
        BonFidelite,

        [Description("Carte")]
        Carte,

        BonScadeaux = BonCadeaux
    }
}
#endregion
