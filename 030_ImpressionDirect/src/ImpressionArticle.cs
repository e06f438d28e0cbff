using GestionBase.ClassWrite.StuctureTable;
using GestionBase.ClassWrite;
using GestionBase;
using System.Windows.Forms;
using ImpressionDirect.Ticket;
using System.ComponentModel;

namespace ImpressionDirect
{
    /// <summary>
    /// Spécifie ce qu'il faut afficher sur les étiquettes Article
    /// </summary>
    public enum ImpressionArticle
    {
        /// <summary>
        /// Libellé des modèles
        /// </summary>
        [Description(@"Libellés modèles")]
        LibelleModele=0,
        /// <summary>
        /// Libellé des critères de modèles
        /// </summary>
        [Description(@"Libellés critères")]
        LibelleCritmod,
        /// <summary>
        /// Codes barres
        /// </summary>
        [Description(@"Codes barres")]
        Ean,
        /// <summary>
        /// Code des modèles
        /// </summary>
        [Description(@"Codes modèles")]
        CodeModele,
        /// <summary>
        /// RFS
        /// </summary>
        [Description(@"Libellé de la sous-famille")]
        RFS,
        /// <summary>
        /// Libellé des modèles et la taille
        /// </summary>
        [Description(@"Libellés modèles + Taille")]
        LibelleModeleTaille,
        /// <summary>
        /// Libellé des critères de modèles et la taille
        /// </summary>
        [Description(@"Libellés critères + Taille")]
        LibelleCritmodTaille,
        /// <summary>
        /// Codes barres et la taille
        /// </summary>
        [Description(@"Codes barres + Taille")]
        EanTaille,
        /// <summary>
        /// Code des modèles et la taille
        /// </summary>
        [Description(@"Codes modèles + Taille")]
        CodeModeleTaille,
        /// <summary>
        /// RFS et la taille
        /// </summary>
        [Description(@"Libellé de la sous-famille + Taille")]
        RFSTaille,
        /// <summary>
        /// Codes modèles et critères
        /// </summary>
        [Description(@"Codes modèles, Critères")]
        CodeModeleCrit,
        /// <summary>
        /// Codes modèles, critères et la taille
        /// </summary>
        [Description(@"Codes modèles, Critères + Taille")]
        CodeModeleCritTaille,
    };
}
