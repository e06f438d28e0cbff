using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GestionBase.ClassWrite;
using InfosReaders;

namespace piu_Transferts
{
    /// <summary>
    /// Quantités d'une taille d'une ligne de transfert (dettra) : demandée, annulée, transférée.
    /// </summary>
    public class ManageTransfertDetail
    {
        public string NoDetTra = "";
        public string NoLibTaille = "";
        public InfosArticle ArticleE;
        public InfosArticle ArticleR;
        public int QteDemandee;
        public int QteAnnulee;
        public int QteTransferee;

        /// <summary>
        /// Quantité demandée (ce que la saisie montre et modifie).
        /// </summary>
        public int QteATransferer
        {
            get { return QteDemandee; }
        }

        /// <summary>
        /// Ce qui reste à transférer : demandé moins annulé et transféré.
        /// </summary>
        public int QteRestante
        {
            get { return QteDemandee - QteAnnulee - QteTransferee; }
        }

        internal ManageTransfertDetail Copie()
        {
            return (ManageTransfertDetail)MemberwiseClone();
        }
    }

    /// <summary>
    /// Ligne d'un transfert (ligtra) : un modèle d'un magasin émetteur vers un magasin récepteur, avec
    /// ses tailles (parcourues par foreach).
    /// </summary>
    public class ManageTransfertLigne : IEnumerable<ManageTransfertDetail>
    {
        /// <summary>
        /// Nature de la ligne (ligtra.typeop).
        /// </summary>
        public enum TypeOperation
        {
            Demande = 0,
            AnnulationDemande = 1
        }

        internal List<ManageTransfertDetail> _Details = new List<ManageTransfertDetail>();

        public readonly ManageTransfert TransfertParent;
        public string NoLigneTransfert = "";
        public string CodeLigne = "";
        public string NoCritmod = "";
        public string NoMagasinE = "";
        public string NoMagasinR = "";
        /// <summary>
        /// ligtra.maj : 0 demande, 1 annulation demandée, 2 ligne mise à jour.
        /// </summary>
        public int Maj;

        public TypeOperation Operation
        {
            get { return Maj == 1 ? TypeOperation.AnnulationDemande : TypeOperation.Demande; }
            set
            {
                if (Maj != 2)
                    Maj = (int)value;
            }
        }

        internal ManageTransfertLigne(ManageTransfert Parent)
        {
            TransfertParent = Parent;
        }

        /// <summary>
        /// Vrai pour une ligne déjà enregistrée (modification).
        /// </summary>
        public bool bIsModification
        {
            get { return NoLigneTransfert != ""; }
        }

        public int Count
        {
            get { return _Details.Count; }
        }

        public ManageTransfertDetail GetDetail(string NoLibTaille)
        {
            return _Details.Find(d => d.NoLibTaille == NoLibTaille);
        }

        public int GetQteATransferer(TLibTaille Taille)
        {
            ManageTransfertDetail d = Taille == null ? null : GetDetail(Taille.No_Interne);
            return d == null ? 0 : d.QteATransferer;
        }

        /// <summary>
        /// Demande Qte pièces de la taille de ArtE vers ArtR. Faux (rien ne change) quand le stock de
        /// l'émetteur, après les autres transferts en cours, ne suffit pas ; une quantité négative vaut 0.
        /// </summary>
        public bool ModifierQteATransferer(InfosArticle ArtE, InfosArticle ArtR, int Qte)
        {
            if (Qte < 0)
                Qte = 0;
            string noTaille = ArtE.Taille.No_Interne;
            ManageTransfertDetail d = GetDetail(noTaille);
            int restantAvant = d == null ? 0 : d.QteRestante;
            int dejaFait = d == null ? 0 : d.QteAnnulee + d.QteTransferee;
            int restantApres = Qte - dejaFait;
            if (restantApres < 0)
                return false;
            if (restantApres > TransfertParent.GetQteEnStockApresTransfert(ArtE) + restantAvant)
                return false;
            if (d == null)
            {
                d = new ManageTransfertDetail { NoLibTaille = noTaille };
                _Details.Add(d);
            }
            d.ArticleE = ArtE;
            d.ArticleR = ArtR;
            d.QteDemandee = Qte;
            return true;
        }

        /// <summary>
        /// Ajoute Delta (positif ou négatif) à la quantité demandée de la taille de ArtE.
        /// </summary>
        public bool ModifierQteATransfererRelatif(InfosArticle ArtE, InfosArticle ArtR, int Delta)
        {
            return ModifierQteATransferer(ArtE, ArtR, GetQteATransferer(ArtE.Taille) + Delta);
        }

        /// <summary>
        /// Répartition depuis le dépôt : demande pour chaque taille Pourcentage % du stock du dépôt
        /// (ArticlesDepot) vers le magasin (ArticlesMagasin, créés au besoin) ; faux si une taille est refusée.
        /// </summary>
        public bool ModifierQteATransfererParRepartition(List<InfosArticle> ArticlesDepot, List<InfosArticle> ArticlesMagasin, int Pourcentage, WorkEnvironment WorkEnv, InfosMagasin Magasin)
        {
            bool ok = true;
            foreach (InfosArticle depot in ArticlesDepot)
            {
                if (depot.Taille == null)
                    continue;
                InfosArticle mag = ArticlesMagasin.Find(a => a.Taille != null && a.Taille.No_Interne == depot.Taille.No_Interne);
                mag = WorkEnv.AssumeExistsArticleR(mag, depot, Magasin);
                int qte = System.Math.Max(0, depot.QteEnStock) * Pourcentage / 100;
                ok &= ModifierQteATransferer(depot, mag, qte);
            }
            return ok;
        }

        /// <summary>
        /// Terminee quand la ligne a été mise à jour, sinon None.
        /// </summary>
        public RepCommon.OpMaj Statut
        {
            get { return Maj == 2 ? RepCommon.OpMaj.Terminee : RepCommon.OpMaj.None; }
        }

        public int CalculTotalQuantiteEnAnnulation()
        {
            return _Details.Sum(d => d.QteAnnulee);
        }

        public int CalculTotalQuantiteOriginaleDemandee()
        {
            return _Details.Sum(d => d.QteDemandee);
        }

        /// <summary>
        /// Total demandé de la ligne.
        /// </summary>
        public int CalculTotalQuantiteEnTransfert()
        {
            return _Details.Sum(d => d.QteDemandee);
        }

        internal ManageTransfertLigne Copie()
        {
            ManageTransfertLigne l = (ManageTransfertLigne)MemberwiseClone();
            l._Details = _Details.Select(d => d.Copie()).ToList();
            return l;
        }

        public IEnumerator<ManageTransfertDetail> GetEnumerator()
        {
            return _Details.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
