namespace norteRo.QueVeuxTu
{
    /// <summary>Un vendeur trouvé par son code.</summary>
    public class RetourVendeur : RetourRecherche
    {
        public string No_Vendeur = "";

        public RetourVendeur()
        {
            TypeInformation = TypeInformation.Vendeur;
        }
    }
}
