using System;
using System.Data;
using norteRo.QueVeuxTu;

namespace LectureCodeBarres
{
    /// <summary>
    /// Lecture du code d'un type de règlement (reglement.type_reg) à la caisse : le type trouvé est
    /// rendu en RetourReglement, que la vente ajoute en règlement (OVentes.AddReglement).
    /// </summary>
    public class PluginCodeReglement : PluginCodeSQL
    {
        protected override string Requete(QueVeuxTuTA Q)
        {
            return Q.RechercheClient ? null : "SELECT no_reglement FROM reglement WHERE upper(type_reg) = upper(@code)";
        }

        protected override RetourRecherche Retour(IDataReader Dr)
        {
            return new RetourReglement { No_Reglement = Convert.ToString(Dr.GetValue(0)) };
        }
    }
}
