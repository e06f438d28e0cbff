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
        Reception_Sur_Commande = 5, ReceptionSurCommande = Reception_Sur_Commande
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
