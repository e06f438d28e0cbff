using System;
using System.Data;
using norteRo.QueVeuxTu;

namespace LectureCodeBarres
{
    /// <summary>
    /// Lecture du code d'une carte de client (carte de fidélité) à la caisse et dans
    /// l'aide client : la carte qui porte ce code (codecarte, codes de client) est rendue en
    /// RetourClient avec son membre (le membre d'abord pour les appelants, la carte sans membre sinon).
    /// </summary>
    public class PluginCodeClient : PluginCodeSQL
    {
        protected override string Requete(QueVeuxTuTA Q)
        {
            return "SELECT ca.no_carte, ca.no_membre FROM code AS c "
                + "JOIN codecarte AS cc ON (cc.no_code = c.no_code) "
                + "JOIN carte AS ca ON (ca.no_carte = cc.no_carte) "
                + "WHERE upper(c.code) = upper(@code) AND (" + RepCommon.ConditionCode.RetourWhereClient("c") + ")";
        }

        protected override RetourRecherche Retour(IDataReader Dr)
        {
            return new RetourClient
            {
                No_Carte = Convert.ToString(Dr.GetValue(0)),
                No_Membre = Dr.IsDBNull(1) ? "" : Convert.ToString(Dr.GetValue(1))
            };
        }
    }
}
