namespace norteRo.QueVeuxTu
{
    /// <summary>Une sous-famille trouvée par son code (vente au rayon, sans article).</summary>
    public class RetourSousFamille : RetourRecherche
    {
        public long? No_Sous_Famille = null;

        public RetourSousFamille()
        {
            TypeInformation = TypeInformation.SousFamille;
        }
    }
}
