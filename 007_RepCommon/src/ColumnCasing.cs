namespace RepCommon
{
    /// <summary>
    /// Format d'affichage et de saisie d'une colonne de liste. Les fichiers écrivent certains
    /// formats de plusieurs façons: chaque orthographe pointe sur la même valeur.
    /// </summary>
    public enum ColumnCasing
    {
        /// <summary>Texte tel quel.</summary>
        Alpha = 0,
        Normal = Alpha, Standard = Alpha, None = Alpha, Text = Alpha, Texte = Alpha, Tout = Alpha,
        Utile = Alpha, Style = Alpha, Specifique = Alpha, NomProgiciel = Alpha, NomMagasin = Alpha,
        CASSQL = Alpha, CASVIRGULE = Alpha, UseNUR = Alpha, Min1MAJ2Normal3 = Alpha,

        /// <summary>Texte en majuscules.</summary>
        Majuscule = 1,
        Upper = Majuscule, UpperCase = Majuscule, cmcMajuscule = Majuscule,

        /// <summary>Première lettre (de chaque mot) en majuscule.</summary>
        FirstUpper = 2,
        FirstUpperCase = FirstUpper, Premiere = FirstUpper, WordNCase = FirstUpper, ConvertirveryWord = FirstUpper,

        /// <summary>Nombre entier.</summary>
        Entier = 3,
        Integer = Entier, PInteger = Entier, ENTIERNEGATIF = Entier,

        /// <summary>Nombre sans décimales imposées.</summary>
        Nombre = 4,
        Numeric = Nombre, Numerique = Nombre, Number = Nombre, ccNumber = Nombre, ChiffreAvecSeparateurMilliers = Nombre,

        /// <summary>Nombre décimal.</summary>
        Decimal = 5,
        PDecimal = Decimal, Coefficient = Decimal, AvRControlNumerique9_00 = Decimal,

        /// <summary>Quantité (avec total).</summary>
        Quantite = 6,
        Unite = Quantite, Metrique = Quantite, MetriqueSimple = Quantite, BaseMetrique = Quantite, SaisieMetrique = Quantite,

        /// <summary>Montant dans la monnaie courante.</summary>
        Monetaire = 7,
        Montant = Monetaire, Money = Monetaire, Prix = Monetaire, IsPrice = Monetaire, IsUnitPrice = Monetaire,

        /// <summary>Montant dans la monnaie de la ligne.</summary>
        CustomMonetaire = 8,

        /// <summary>Pourcentage.</summary>
        Pourcentage = 9,
        POURCENTAGE = Pourcentage, ccPourCent = Pourcentage,

        /// <summary>Date.</summary>
        Date = 10,

        /// <summary>Date et heure.</summary>
        DateHeure = 11,
        PDateTime = DateHeure,

        /// <summary>Identifiant (non affiché en nombre).</summary>
        UID = 12,

        /// <summary>Case à cocher.</summary>
        Check = 13,
        Logique = Check,

        /// <summary>Index d'image.</summary>
        ImageIndex = 14,

        /// <summary>Valeur d'énumération (affiche sa description).</summary>
        Enumeration = 15,

        /// <summary>Texte sur plusieurs lignes.</summary>
        MultiLine = 16
    }
}
