using System.ComponentModel;

namespace Port.Params
{
    /// <summary>
    /// Values are explicit, so persisted or compared numbers keep their meaning if members are
    /// reordered. The Description texts are French display labels for lists. LibCritOuNiveaux falls
    /// back to level labels only when no criterion label exists.
    /// </summary>
    public enum ModesAffichageCritere
    {
        /// <summary>
        /// sans information de critère
        /// </summary>
        [Description("Pas d'information de déclinaison")]
        Aucun = 0,
        /// <summary>
        /// on affiche le libellé du critère
        /// </summary>
        [Description("Libellé critère")]
        LibelleCritere = 1,
        /// <summary>
        /// on affiche les libellés des niveaux
        /// </summary>
        [Description("Déclinaisons")]
        LibellesDesNiveaux = 2,
        /// <summary>
        /// on affiche le libellé critère s'il existe, sinon les libellés des niveaux
        /// </summary>
        [Description("Libellé si existant, sinon déclinaisons")]
        LibCritOuNiveaux = 3,
        /// <summary>
        /// on affiche les libellés critère et libellés des niveaux
        /// </summary>
        [Description("Libellé et déclinaisons")]
        LesDeux = 4
    }
}
