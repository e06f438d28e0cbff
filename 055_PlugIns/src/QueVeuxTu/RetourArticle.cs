namespace norteRo.QueVeuxTu
{
    /// <summary>
    /// Un article trouvé par une recherche : son article (critmod) et sa taille (null : aucun), le
    /// code lu, l'action demandée et son stock.
    /// </summary>
    public partial class RetourArticle : RetourRecherche
    {
        public long? No_CritMod = null;
        public long? No_LibTaille = null;
        public string No_Modele = "";
        public string Code = "";
        public TAction Action = TAction.Indeterminer;
        public object Tag = null;
        public int Stock = 0;

        public RetourArticle()
        {
            TypeInformation = TypeInformation.Article;
        }
    }
}
