using IOLicence;
using LienSGBDM;
using RepCommon;

namespace Mouvements
{
    /// <summary>
    /// Ce que la liste des mouvements offre aux écrans qu'elle ouvre (saisie des mouvements, entêtes).
    /// </summary>
    public partial class ListeMouvements : AvForm.VForm
    {
        /// <summary>
        /// Ce que la liste passe à la saisie des mouvements : tout le filtre (Type 0), un modèle
        /// (Type 1) ou plusieurs (Type 2).
        /// </summary>
        public class ParamListeMouvements
        {
            public readonly int Type;
            public readonly Filters.FilterComponent Filter;
            public readonly string No_Critmod;
            public readonly string[] NoCritmods;

            public ParamListeMouvements(Filters.FilterComponent Filter)
            {
                Type = 0;
                this.Filter = Filter;
            }

            public ParamListeMouvements(string No_Critmod)
            {
                Type = 1;
                this.No_Critmod = No_Critmod;
            }

            public ParamListeMouvements(string[] NoCritmods)
            {
                Type = 2;
                this.NoCritmods = NoCritmods;
            }
        }

        /// <summary>
        /// Vrai quand l'utilisateur a le droit de saisir les bons de ce genre.
        /// </summary>
        public static bool TestDroit(TypeMvt Type)
        {
            CSTRights droit;
            switch (Type)
            {
                case TypeMvt.ReceptionStd:
                case TypeMvt.ArrivageImmobilisation:
                case TypeMvt.ReceptionCFournisseur:
                    droit = CSTRights.RIGHT_RECEPTION;
                    break;
                case TypeMvt.CorrectionStock:
                case TypeMvt.StockAdjustmentMinus:
                case TypeMvt.CorrectionStockSpeciale:
                    droit = CSTRights.RIGHT_CORRECTIONS;
                    break;
                case TypeMvt.ChangementPrix:
                case TypeMvt.ChangementTarifs:
                    droit = CSTRights.RIGHT_CHGTPRIX;
                    break;
                case TypeMvt.Tarification:
                    droit = CSTRights.RIGHT_TARIFICATIONS;
                    break;
                case TypeMvt.DemandesEtiquettes:
                    droit = CSTRights.RIGHT_DEMETIQUETTES;
                    break;
                case TypeMvt.RetourFournisseur:
                case TypeMvt.RetourC:
                case TypeMvt.RetourAutofacturationFournisseur:
                    droit = CSTRights.RIGHT_RETFOURNISSEUR;
                    break;
                case TypeMvt.RepriseSt:
                case TypeMvt.Inventaire:
                    droit = CSTRights.RIGHT_INVENTAIRE;
                    break;
                default:
                    return false;
            }
            Rights r = SGBDM.Replicateur.CurrentRights;
            return r != null && r.ContainsAll(droit);
        }
    }
}
