/*
 * Sets a list column's display format from a named data type, and shows, hides or bolds a column
 * from a usage value. ForceFormat records the type on browse columns. It then works by group of
 * types: money or number aligned right, a check box, or a shop name with a capitalised first
 * letter whose SQL field can come from a table alias. Types in no group change nothing else.
 * PDisplay turns an enum value into visibility and title weight.
 */
using System;
using System.Drawing;
using Listes;
using RepCommon;

namespace Browse
{
    /// <summary>Formats types de colonnes des listes.</summary>
    public enum FormatHeaderType
    {
        /// <summary>
        /// Values run on from 0 by one each, so ArticleSaison is 11.
        /// </summary>
        Defaut = 0,
        ArticleCaracteristiqueCategorie1,
        ArticleCaracteristiqueCategorie2,
        ArticleCaracteristiqueCategorie3,
        ArticleCaracteristiqueCategorie4,
        ArticleCaracteristiqueNiv1,
        ArticleCaracteristiqueNiv2,
        ArticleCaracteristiqueNiv3,
        ArticleCaracteristiqueNiv4,
        ArticleCollection,
        ArticleMarque,
        ArticleSaison,
        // 12 est Magasin (en bas).
        ArticleSousFamille = 13,
        BCategorie1,
        BCategorie2,
        BCategorie3,
        BCategorie4,
        BLibtaille,
        BMarque,
        BModele,
        BRangFamille,
        CATEGORIE1,
        CATEGORIE2,
        CATEGORIE3,
        CATEGORIE4,
        CODECALCULBONMOUVEMENT,
        CODEGRAPHIQUE,
        COLLECTION,
        Cat1,
        Cat2,
        Cat3,
        Cat4,
        CategParent,
        Categorie1,
        Categorie2,
        Categorie3,
        Categorie4,
        CategorieTarif1,
        CategorieTarif2,
        CategorieTarif3,
        CategorieTarif4,
        Check,
        Code,
        CodeAlpha,
        CodeAnalyse,
        CodeLigne,
        CodeModele,
        CodeRef,
        CodeRefM,
        CodeRefMod,
        Collection,
        ComboMagasin,
        CritereModele,
        CritereNCB,
        EntFRS,
        Informartion,
        LIBCRITERE,
        LIBMODELE,
        LibCriteres,
        LibModele,
        LibelleAlpha,
        LibelleCaracteristique,
        LibelleCrit,
        LibelleCritere,
        LibelleModele,
        LigneDeCommande,
        Ligne_Code_Ligne,
        Ligne_Critere_Dimension,
        Ligne_Marque,
        Ligne_Modele_MODELES_par_virgules,
        Ligne_Niveau1,
        Ligne_Niveau2,
        Ligne_Niveau3,
        Ligne_Niveau4,
        Ligne_Saison,
        Ligne_Sous_famille,
        MAGASIN,
        MARQUE,
        MODELECOULEUR,
        Magasins,
        Marque,
        MarqueFrs,
        Modele,
        ModeleComplet,
        ModeleNCB,
        Modele_Categorie_1,
        Modele_Categorie_2,
        Modele_Categorie_3,
        Modele_Categorie_4,
        Modele_Libelle,
        Modele_Libelle_Collection,
        Modele_PA_d_achat,
        Modele_PV_TTC,
        Monetaire,
        Monetaire_HT_Entete_PA,
        Money,
        MonnaieCaisse,
        Montant,
        MontantMagasin,
        Multi,
        MvtMagasin,
        NOLIGNE_TPID,
        NUMBER,
        Niveau,
        Niveau1,
        Niveau2,
        Niveau3,
        Niveau4,
        NoCom,
        NumMagasin,
        NumRef,
        NumeroDocument,
        Prix,
        PrixAchat,
        RFS,
        RayonFamilleSousFamille,
        Ref,
        RefEtCrt,
        ReferenceFourni,
        Rfs,
        SAISON,
        SF,
        Saison,
        SaisonTarif,
        Souligne,
        SousFamille,
        SousTypeMvt,
        Statut,
        TSousType,
        TextLeft,
        TreeFile,
        TrisAuto1Center,
        TrisAuto1Left,
        TypePiece,
        Utile,
        ValeurMonetaire,
        Valeurs,
        formatMagasin,
        formatNoCollBrCdeFrs,
        formatPriceHT,
        formatTypeTarif,
        n52Number1,
        /// <summary>
        /// The explicit 12 fills the gap left before ArticleSousFamille; without it Magasin would
        /// take the value after n52Number1.
        /// </summary>
        Magasin = 12
    }

    /// <summary>Pose sur une colonne le format d'un type de donnée (montant, magasin...).</summary>
    public static class AutoFormat
    {
        /// <summary>
        /// Format du type : montants et valeurs en monétaire alignés à droite, nombres en nombre,
        /// magasins (et arbre des magasins) lus par le nom de la table d'alias Alias[0].
        /// </summary>
        public static void ForceFormat(BColumnHeader Column, FormatHeaderType Type, params string[] Alias)
        {
            // A null column is ignored.
            if (Column == null) return;
            // Only a BrowseColumnHeader keeps the forced type; other headers only get the format
            // set below.
            if (Column is BrowseColumnHeader) ((BrowseColumnHeader)Column).FormatForce = Type;
            // Only the first alias is used; a null or empty array gives null.
            string alias = (Alias != null && Alias.Length > 0) ? Alias[0] : null;
            switch (Type)
            {
                // Price, amount and money types share the monetary format, aligned right.
                case FormatHeaderType.Prix:
                case FormatHeaderType.PrixAchat:
                case FormatHeaderType.Montant:
                case FormatHeaderType.MontantMagasin:
                case FormatHeaderType.Monetaire:
                case FormatHeaderType.Monetaire_HT_Entete_PA:
                case FormatHeaderType.Money:
                case FormatHeaderType.ValeurMonetaire:
                case FormatHeaderType.Valeurs:
                case FormatHeaderType.MonnaieCaisse:
                case FormatHeaderType.Modele_PA_d_achat:
                case FormatHeaderType.Modele_PV_TTC:
                case FormatHeaderType.formatPriceHT:
                    Column.FormatChamp = ColumnCasing.Monetaire;
                    Column.ColAlign = ContentAlignment.MiddleRight;
                    break;
                // Plain number types get the number format, also aligned right.
                case FormatHeaderType.NUMBER:
                case FormatHeaderType.n52Number1:
                    Column.FormatChamp = ColumnCasing.Nombre;
                    Column.ColAlign = ContentAlignment.MiddleRight;
                    break;
                // A check column gets both the check format and a check box.
                case FormatHeaderType.Check:
                    Column.FormatChamp = ColumnCasing.Check;
                    Column.CheckBox = true;
                    break;
                case FormatHeaderType.Magasin:
                case FormatHeaderType.MAGASIN:
                case FormatHeaderType.Magasins:
                case FormatHeaderType.MvtMagasin:
                case FormatHeaderType.ComboMagasin:
                case FormatHeaderType.formatMagasin:
                case FormatHeaderType.TreeFile:
                    Column.FormatChamp = ColumnCasing.FirstUpper;
                    // An existing ChampSQL is kept. With alias m and no field set, the column
                    // reads m.nom; with no alias, the field stays as it is.
                    if (alias != null && string.IsNullOrEmpty(Column.ChampSQL)) Column.ChampSQL = alias + ".nom";
                    break;
            }
        }

        /// <summary>
        /// Montre la colonne d'une propriété selon son utilisation (-1 non utilisée : cachée,
        /// 0 utilisée, 1 obligatoire : titre en gras).
        /// </summary>
        public static void PDisplay(BColumnHeader Column, Enum Utilisation)
        {
            if (Column == null) return;
            // A null usage counts as 0. Convert.ToInt32 reads the enum's numeric value, so any
            // negative value hides the column and any positive value, such as 1 or 2, bolds its
            // title.
            int u = Utilisation == null ? 0 : Convert.ToInt32(Utilisation);
            Column.NonVisible = u < 0;
            // A new Font is built from the current one, or from the control default when none is
            // set, keeping its family and size and changing only the style. A value of 0 or less
            // therefore removes bold again.
            Column.Font = new Font(Column.Font ?? System.Windows.Forms.Control.DefaultFont, u > 0 ? FontStyle.Bold : FontStyle.Regular);
        }
    }
}
