namespace norteRo.QueVeuxTu
{
    /// <summary>Une action avec son facteur (quantité, ou taux de solde / promotion / défaut).</summary>
    public class RetourMultiplicateur : RetourAction
    {
        public int Facteur = 1;
    }
}
