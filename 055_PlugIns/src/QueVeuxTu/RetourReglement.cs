namespace norteRo.QueVeuxTu
{
    /// <summary>Un type de règlement trouvé par son code.</summary>
    public class RetourReglement : RetourRecherche
    {
        public string No_Reglement = "";

        public RetourReglement()
        {
            TypeInformation = TypeInformation.Reglement;
        }
    }
}
