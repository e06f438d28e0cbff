namespace norteRo.Metier.Mouvement
{
    /// <summary>
    /// Soldes de prix de vente.
    /// </summary>
    public partial class MetierSolde
    {
        /// <summary>
        /// Un prix soldé demandé : Actif s'il s'applique ; IsFixe : Valeur est le prix, sinon la
        /// remise en part du prix (0,25 : 25 %).
        /// </summary>
        public class InfoCalcul
        {
            public readonly bool Actif;
            public readonly bool IsFixe;
            public readonly decimal Valeur;

            public InfoCalcul(bool Actif, bool IsFixe, decimal Valeur)
            {
                this.Actif = Actif;
                this.IsFixe = IsFixe;
                this.Valeur = Valeur;
            }

            /// <summary>Le prix soldé du prix Prix (Prix lui-même quand le solde ne s'applique pas).</summary>
            public decimal Calcul(decimal Prix)
            {
                if (!Actif) return Prix;
                return IsFixe ? Valeur : System.Math.Round(Prix * (1 - Valeur), 2);
            }
        }
    }
}
