namespace norteRo.QueVeuxTu
{
    public partial class RetourArticle
    {
        /// <summary>Quarantaine de la ligne de vente que l'article trouvé va créer.</summary>
        public RepCommon.TypeQuarantaine Quarantaine = RepCommon.TypeQuarantaine.Aucune;
    }
}
