using System;
using System.Data;
using norteRo.QueVeuxTu;

namespace LectureCodeBarres
{
    /// <summary>
    /// Lecture du code-barres d'un bon (avoir, acompte, bon d'achat ...) à la caisse : le bon qui
    /// porte ce code est rendu en RetourBon, que la vente prend en règlement (OVentes.AddBon).
    /// </summary>
    public class PluginCodeBon : PluginCodeSQL
    {
        protected override string Requete(QueVeuxTuTA Q)
        {
            return Q.RechercheClient ? null : "SELECT b.no_bon FROM bon AS b JOIN code AS c ON (c.no_code = b.no_code) WHERE upper(c.code) = upper(@code)";
        }

        protected override RetourRecherche Retour(IDataReader Dr)
        {
            return new RetourBon { No_Bon = Convert.ToString(Dr.GetValue(0)) };
        }
    }
}
