using System;

namespace RepCommon
{
    /// <summary>
    /// Comportement d'un mode de règlement (colonne reglement.flag).
    /// Les bits 19 à 26 (masque CompteID, 0x7F80000) portent le type du règlement: un code sur
    /// 8 bits (espèces 0x200000, retour devise 0x300000, réception devise 0x280000, remise banque
    /// 0x580000, carte interne 0x880000...), dont certains bits se lisent seuls (Cmpt*, bons).
    /// Les bits 0 à 18 sont des options indépendantes (0x1000 remise, 0x800 remise automatique,
    /// 0x100 devise). Les bits 27 à 31 sont des options dont le sens dépend du type.
    /// Les noms écrits de plusieurs façons pointent sur la même valeur.
    /// </summary>
    [Flags]
    public enum ComportementReglement
    {
        Aucun = 0,

        // Options indépendantes (bits 0 à 18)
        Positif = 0x1,
        Negatif = 0x2,
        Ticket = 0x4,
        AffTiroirCaisse = 0x8,
        SaisieNumero = 0x10,
        SaisieMonnaies = 0x20,
        DateReglement = 0x40, Échéance = DateReglement, Echeance = DateReglement,
        NonModifiable = 0x80,
        Devise = 0x100, EspeceDevise = Devise,
        /// <summary>Règlement dans la seconde monnaie du magasin (montant converti, rendu en espèces).</summary>
        DeviseLibre = 0x200, Monnaie = DeviseLibre,
        DevisesOblige = 0x400,
        /// <summary>Remise automatique (bon d'achat lié): compte avec EstUneRemise.</summary>
        LierBonAchatAuto = 0x800,
        /// <summary>Le règlement est une remise.</summary>
        EstUneRemise = 0x1000, Remise = EstUneRemise,
        Identification = 0x2000, SaisieCarte = Identification,
        Indexe = 0x4000,
        IntervalleRemise = 0x8000,
        GestionCarte = 0x10000,
        Solde = 0x20000, SOLDE = Solde,
        Raison = 0x40000,

        // Masques du type
        CompteID = 0x7F80000, DetailCaisseNonEuro = CompteID,
        MaskingDebitCredit = CompteID | EstUneRemise, Masking = MaskingDebitCredit,

        // Bits du type lus seuls
        CmptBonAchat = 1 << 19,
        CmptBonEmit = 2 << 19,
        CmptBonEmitCumul = 4 << 19,
        CmptBonEmitEcart = 8 << 19,
        CmptBonEmitCDEcheance = 16 << 19,
        CmptCadeaux = 32 << 19,
        CmptCarteFiid = (64 << 19) | EstUneRemise,
        CmptCarte = 128 << 19,
        BonDeCommande = 1 << 19,
        BonACompter = 2 << 19,
        BonCadeaux = 3 << 19,
        BonValeur = 5 << 19,
        Special = 6 << 19,
        AvoirSAV = 64 << 19,
        RemboursementAvoirSAV = 128 << 19,

        // Types (code sur les bits 19 à 26)
        NumTicket = 3 << 19,
        EspeceLocale = 4 << 19, Espece = EspeceLocale,
        RecuDevise = 5 << 19,
        RetourDevise = 6 << 19,
        CarteBleu = 7 << 19,
        CarteDeDebit = 8 << 19,
        Acompte = 9 << 19,
        AcompteClient = 10 << 19,
        RemiseBanque = 11 << 19,
        CarteDeCredit = 12 << 19,
        Fidelite = (14 << 19) | EstUneRemise, Fid = Fidelite,
        Promo = (15 << 19) | EstUneRemise,
        CarteBanqueInterne = 17 << 19,
        Releve = 18 << 19,
        Avoir = 19 << 19,
        Cerfa = 20 << 19,
        Residence = 21 << 19,
        TicketRestaurant = 22 << 19,
        RenduMonnaie = 23 << 19, Rendu = RenduMonnaie,
        SousMonnaie = 24 << 19,
        DevisesLigne = 25 << 19,
        DevisesEditionAvecTotal = 26 << 19,
        AV_Especes = 27 << 19,
        Marque_Cheque = 28 << 19,
        CmptSolde = 29 << 19,
        /// <summary>Bons liés à la vente (comptés en remise quand les remises sont calculées).</summary>
        LierBons = 32 << 19,
        OptionDetaxeÉligible = 30 << 19,
        OuiCodeDetaxe = 31 << 19,
        DET = 33 << 19,
        OuiCode = 34 << 19,
        OuiCodeBE = 35 << 19,
        OuiCodeBN = 36 << 19,
        OuiCodeAV = 37 << 19,
        OuiCodeCheq = 38 << 19,
        OuiCodeEsp = 39 << 19,
        OuiCodeGZ = 40 << 19,
        OuiCodePC = 41 << 19,
        Cadeaux = (13 << 19) | EstUneRemise,
        AnnulationCarteFidel = (43 << 19) | EstUneRemise,
        Depot = (44 << 19) | EstUneRemise,
        RemiseChequeOR = (45 << 19) | EstUneRemise,
        RistourneChequeOR = (46 << 19) | EstUneRemise,
        RemiseJour = (47 << 19) | EstUneRemise,

        // Options selon le type (bits 27 à 31)
        Indexe_TVA = 1 << 27, CréditImmédiat = Indexe_TVA, Detaxable = Indexe_TVA, CHANGE = Indexe_TVA,
        AvoirPourcent = Indexe_TVA, ChequeEnEscomptes = Indexe_TVA, AffectationCaisse = Indexe_TVA,
        IndexeConfirm = 1 << 28, Créditdiferré = IndexeConfirm, DetaxePasAutorisee = IndexeConfirm,
        AvoirValeur = IndexeConfirm, BilletEnDevises = IndexeConfirm, AffectationMonnaieMonetique = IndexeConfirm,
        CréditMonnaie = 1 << 29, Carte = CréditMonnaie, IntervalleRemiseTVA = CréditMonnaie,
        CréditPrestation = 1 << 30, CommerçantCarte = CréditPrestation, CarteCommerçant = CréditPrestation,
        EspèceSeul = unchecked((int)0x80000000)
    }

    /// <summary>
    /// Constantes de ComportementReglement.
    /// </summary>
    public static class CSTComportementReglement
    {
        /// <summary>Masque du type de règlement (bits 19 à 26).</summary>
        public const int K_RG_ANY_TYPE = 0x7F80000;
    }
}
