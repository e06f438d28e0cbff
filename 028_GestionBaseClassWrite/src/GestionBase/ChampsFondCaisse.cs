/*
 * Holds a FondCaisse amount keyed by No_Monnaies, alongside No_GestionCaisse and Monnaies; the
 * two-argument constructor also copies the amount into OldFondCaisse, so both values start equal.
 */
namespace GestionBase {
    public class ChampsFondCaisse {
        public string No_Monnaies;
        public decimal FondCaisse = 0;
        public string No_GestionCaisse = null;
        public decimal OldFondCaisse = 0;
        public string Monnaies = null;

        public ChampsFondCaisse() {
        }

        public ChampsFondCaisse(string No_Monnaies, decimal FondCaisse) {
            this.FondCaisse = FondCaisse;
            this.No_Monnaies = No_Monnaies;
            OldFondCaisse = FondCaisse;
        }
    }
}
