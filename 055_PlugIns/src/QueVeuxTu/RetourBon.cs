namespace norteRo.QueVeuxTu
{
    /// <summary>Un bon trouvé par son code.</summary>
    public class RetourBon : RetourRecherche
    {
        public string No_Bon = "";

        public RetourBon()
        {
            TypeInformation = TypeInformation.Bon;
        }
    }
}
