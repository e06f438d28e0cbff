using GestionBase.ClassWrite;

namespace piu_Transferts
{
    /// <summary>
    /// Un article (modèle, taille, magasin) et son stock ; NoArticle vide : article à créer à l'enregistrement.
    /// </summary>
    public class InfosArticle
    {
        public string NoArticle = "";
        public string NoMagasin = "";
        public string NoCritmod = "";
        public TLibTaille Taille;
        public int QteEnStock;
        /// <summary>
        /// Quantité vendue de l'article (article.qvt).
        /// </summary>
        public int QteVendue;

        public string Critmod
        {
            get { return NoCritmod; }
        }
    }
}
