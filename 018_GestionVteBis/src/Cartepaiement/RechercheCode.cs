/*
 * Carries a card type's recognition code, No_CritMod and internal number for code searches.
 */
namespace GestionVteBis.Cartepaiement
{
    public class RechercheCode
    {
        public string RCode = "";
        public string No_CritMod = "";
        public string No_CP_Param = "";
    }
}
