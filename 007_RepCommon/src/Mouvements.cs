namespace RepCommon
{
    /// <summary>
    /// Genre d'un bon de mouvement de stock (entmvt.flag_type).
    /// </summary>
    public enum TypeMvt
    {
        Achat = 1, Reception = Achat,
        Prix = 2, ChangementPrix = Prix,
        Retour_Fournisseur = 3, RF = Retour_Fournisseur, RetourFournisseur = Retour_Fournisseur,
        RFDep = 4,
        Reception_Sur_Commande = 5, ReceptionSurCommande = Reception_Sur_Commande,
        // Genres des écrans de réception et de correction ; les orthographes d'un même genre
        // pointent sur la même valeur. Jusqu'à 63 : achats, de 64 à 127 : corrections techniques.
        ReceptionStd = Achat, RECEPTION = Achat, ReceptionsFourn = Achat,
        PriceChange = Prix,
        SupplierReturns = Retour_Fournisseur, RETOUR_FOURNISSEUR = Retour_Fournisseur,
        ArrivageImmobilisation = 6,
        ReceptionCFournisseur = 7,
        InitialStockReceipt = 8,
        CreationModelWithTariffs = 9,
        ChangementTarifs = 10, PriceTariffing = ChangementTarifs,
        Tarification = 11,
        DemandesEtiquettes = 12, DemandeEtiquettes = DemandesEtiquettes,
        RetourC = 13, SupplierReturnsDelivery = RetourC,
        SupplierReturnsWithAvoir = 14, FACTURE_AVOIR_FOURNISSEUR = SupplierReturnsWithAvoir,
        RetourAutofacturationFournisseur = 15, RETOUR_EN_FACTURE = RetourAutofacturationFournisseur,
        Reservation = 16,
        CustomerAwaiting = 17,
        TransferOrderSent = 18,
        TransferOrderSend = 19,
        TransferOrderReceived = 20,
        ReceptionDirecte = 21,
        ReceptionCentrale = 22,
        // Genres de réception dont la saisie des lignes (SaisieCdeRec) change : renfort (sans prix,
        // quantité au plus le stock), consignation et imprimerie (quantité de stock indicative),
        // validation d'un achat retourné.
        Renfort = 23,
        Consignation = 24,
        Imprimerie = 25,
        ValidationAchatRetour = 26,
        // Commande fournisseur à répartir ensuite entre les magasins (répartition).
        CommandeRepartition = 27,
        CorrectionStock = 64, StockAdjustmentPlus = CorrectionStock, AJUSTEMENT_PLUS = CorrectionStock,
        StockAdjustmentMinus = 65, AJUSTEMENT_MOINS = StockAdjustmentMinus,
        CorrectionStockSpeciale = 66,
        Inventaire = 67,
        RepriseSt = 68,
        Solde = 69,
        Intercoll = 70,
        // Genres des bons d'annulation (achats, corrections, autres) et genre par défaut du réseau.
        Commande = 128,
        Technique = 129,
        Tous = 130,
        Reseau = 256
    }

    /// <summary>
    /// Genre d'un fichier de lecture de codes (entrecbar.flag).
    /// </summary>
    public enum OpRec
    {
        Reception = 0,
        Prix = 1,
        Retour_Fournisseur = 2
    }

    /// <summary>
    /// État de quarantaine d'une ligne : Garde = ligne gardée (en service).
    /// </summary>
    public enum CSTStatus
    {
        Garde = 0,
        Quarantaine = 1
    }

    /// <summary>
    /// Quarantaine d'une ligne (NonSupprime = en service).
    /// </summary>
    public enum Quarantaine
    {
        NonSupprime = 0,
        Supprime = 1
    }

    /// <summary>
    /// États des lignes des fichiers de codes : OK/Aucun = à traiter (ou gardée), Modif = mise à jour
    /// faite ; ChgPrix est le genre (TypeMvt.Prix) des bons de changement de prix.
    /// </summary>
    public enum CSTRepStatus
    {
        StatusOK = 0,
        StatusAucun = 0,
        StatusModif = 1,
        StatusChgPrix = TypeMvt.Prix
    }

    /// <summary>
    /// Manière de reporter un prix sur les tailles d'un modèle.
    /// </summary>
    public enum Tarification
    {
        aucun = 0,
        Normal = 1,
        Est_TailleUnique = 2,
        Recalcul = 3
    }

    /// <summary>
    /// Parités des deux monnaies d'un magasin à une date (flag : 1 = multiplier, 0 = diviser).
    /// </summary>
    public class Parite
    {
        public decimal Parite1 = 1;
        public int Flag1 = 1;
        public decimal Parite2 = 1;
        public int Flag2 = 1;

        public Parite()
        {
        }

        public Parite(decimal Parite1, int Flag1, decimal Parite2, int Flag2)
        {
            this.Parite1 = Parite1;
            this.Flag1 = Flag1;
            this.Parite2 = Parite2;
            this.Flag2 = Flag2;
        }

        /// <summary>
        /// 1 quand la seconde monnaie a une parité (montants à convertir), sinon 0.
        /// </summary>
        public int CalculParite1
        {
            get { return Parite2 != 0 && Parite2 != 1 ? 1 : 0; }
        }

    }
}

namespace RepCommon
{
    /// <summary>
    /// Méthode de saisie d'un transfert (enttra.typetra). Les orthographes d'une même méthode
    /// pointent sur la même valeur.
    /// </summary>
    public enum TypeTra
    {
        MagToMag = 0, M_a_M = MagToMag,
        MultiMag = 1, Multi_Mag = MultiMag,
        Distribution = 2,
        RetourMag = 3,
        Editions = 4,
        Retours_Fournisseur = 5
    }

    /// <summary>
    /// Genre d'un transfert (enttra.optra) : émission, demande, commande interne, retours.
    /// </summary>
    public enum OpTra
    {
        Emission = 0, Transfert_magasin = Emission, OpTraEnvoie = Emission, Direct = Emission,
        Demande = 1, OpTraDemande = Demande,
        Interne = 2, OpTraCommandeInterne = Interne, InCdes = Interne,
        EmissionDepot = 3,
        RetourMag = 4, RetourMagasin = RetourMag, Retour_Magasin = RetourMag,
        Retour_Fournisseur = 5,
        Regulation = 6
    }

    /// <summary>
    /// Genre d'une commande (entcde.flag_type), à lire bit à bit : 0 commande normale.
    /// </summary>
    [System.Flags]
    public enum TypeCde
    {
        CdeNormale = 0, Achat = CdeNormale,
        CdeFacture = 1,
        AchatCentrale = 2,
        AvoirRetour = 4,
        AvoirNonRetour = 8,
        DevisAvoirRetour = 16 | AvoirRetour,
        DevisAvoirNonRetour = 16 | AvoirNonRetour,
        CmdAvoirRetour = 32 | AvoirRetour,
        CmdAvoirNonRetour = 32 | AvoirNonRetour,
        CdeAvoirRetourCards = 64 | AvoirRetour,
        CdeAvoirNonRetourCards = 64 | AvoirNonRetour,
        BLAvoirRetourCards = 128 | AvoirRetour,
        BLAvoirNonRetourCards = 128 | AvoirNonRetour
    }
}
