namespace norteRo.QueVeuxTu
{
    /// <summary>
    /// Un règlement automatique : le type de règlement (son code), un montant et un pourcentage de
    /// ce montant en plus.
    /// </summary>
    public class RetourRegAuto : RetourAction
    {
        public decimal Montant = 0m;
        public decimal Pourcentage = 0m;
        public string CodeReglement = "";
    }
}
