using System.Collections.Generic;

namespace GestionVte.Lot.GestionPromo
{
    /// <summary>
    /// Un groupe de promotion (table promogroup) : remise et règles, avec ses unités.
    /// </summary>
    public class PromoGroup
    {
        public decimal Pourcentage = 0;
        public string Libelle = "";
        public bool VteRFS = false;
        public bool Solde = false;
        public bool IsFixe = false;
        public decimal PvFixe = 0;
        public bool IsNonLimite = false;
        public bool isDernier = false;
        /// <summary>
        /// Prix de l'article le moins cher et son prix remisé (mode "dernier article").
        /// </summary>
        public decimal PvMoinsChere = 0;
        public decimal PvDernier = 0;
        public List<PromoUnite> PromoUnites = new List<PromoUnite>();
    }

    /// <summary>
    /// Une unité de promotion (table promounite) : quantité demandée et articles ou sous-familles concernés.
    /// </summary>
    public class PromoUnite
    {
        public readonly PromoGroup Parent = null;
        public string No_PromoUnite = "";
        public int Qte = 0;
        public string RequeteArticle = "";
        public string RequeteRFS = "";
        private readonly Dictionary<string, bool> _Modeles = new Dictionary<string, bool>();
        private readonly Dictionary<string, bool> _SousFamilles = new Dictionary<string, bool>();

        public PromoUnite(PromoGroup Parent)
        {
            this.Parent = Parent;
        }

        /// <summary>
        /// Ajoute un article (no_critmod) concerné.
        /// </summary>
        public void AddModeles(string No_Critmod)
        {
            this._Modeles[No_Critmod] = true;
        }
        public void AddSousFamille(string No_Sous_Famille)
        {
            this._SousFamilles[No_Sous_Famille] = true;
        }
        public bool ExisteModele(string No_Critmod)
        {
            return No_Critmod != null && this._Modeles.ContainsKey(No_Critmod);
        }
        public bool ExisteRFS(string No_Sous_Famille)
        {
            return No_Sous_Famille != null && this._SousFamilles.ContainsKey(No_Sous_Famille);
        }
    }
}
