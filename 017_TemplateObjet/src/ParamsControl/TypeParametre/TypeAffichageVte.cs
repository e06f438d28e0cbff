using System;

namespace RepCommon
{
    /// <summary>
    /// Ce que montre la désignation d'une ligne de vente (masque). Déclaré ici, sous le nom de
    /// RepCommon, pour que les options de vente (OptionsVente) le portent. Les orthographes d'une
    /// même partie pointent sur la même valeur.
    /// </summary>
    [Flags]
    public enum TypeAffichageVte
    {
        Aucun = 0,
        /// <summary>Code du modèle.</summary>
        CodeModele = 1, CODE_MODELE = CodeModele,
        /// <summary>Libellé du modèle.</summary>
        LibelleGenerique = 2, LIBELLE_MODELE = LibelleGenerique,
        /// <summary>Libellés des niveaux 1 à 4.</summary>
        Hierarchie = 4, LIBELLE_FAMILLE = Hierarchie,
        /// <summary>Libellé de l'article (critmod).</summary>
        LibelleModele = 8, LIBELLE_MARQUE = LibelleModele,
        /// <summary>Taille.</summary>
        CodeTaille = 16, LIBELLE_TAILLE = CodeTaille
    }
}
