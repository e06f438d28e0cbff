using System;
using System.Data;
using norteRo.QueVeuxTu;
using PlugIns;
using PlugIns.Addons.PluginComportement;
using RepGestionSQL;

namespace LectureCodeBarres
{
    /// <summary>
    /// Lecture du code d'une carte de client (carte de fidélité) à la caisse et dans
    /// l'aide client : la carte qui porte ce code (codecarte, codes de client) est rendue en
    /// RetourClient avec son membre (le membre d'abord pour les appelants, la carte sans membre sinon).
    /// </summary>
    public class PluginCodeClient : IPluggable
    {
        public event EventHandler EvPlugIn;

        public void RunPlug(PluginEntry Options, object param)
        {
            object[] ctx = (object[])((PluginComportementEnvironment)param).Context;
            QueVeuxTuTA q = (QueVeuxTuTA)ctx[0];
            if (q.ChampRecherche == "") return;
            SQLDirectReader reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
            reader.RawTraitement += delegate(SQLDirectReader Reader)
            {
                using (IDbCommand cmd = Reader.SQLConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT ca.no_carte, ca.no_membre FROM code AS c "
                        + "JOIN codecarte AS cc ON (cc.no_code = c.no_code) "
                        + "JOIN carte AS ca ON (ca.no_carte = cc.no_carte) "
                        + "WHERE upper(c.code) = upper(@code) AND (" + RepCommon.ConditionCode.RetourWhereClient("c") + ")";
                    IDbDataParameter code = cmd.CreateParameter();
                    code.ParameterName = "code";
                    code.Value = q.ChampRecherche;
                    cmd.Parameters.Add(code);
                    using (IDataReader dr = cmd.ExecuteReader())
                        while (dr.Read())
                            q.Informations.Add(new RetourClient
                            {
                                No_Carte = Convert.ToString(dr.GetValue(0)),
                                No_Membre = dr.IsDBNull(1) ? "" : Convert.ToString(dr.GetValue(1))
                            });
                }
            };
            reader.Execute(null);
            if (EvPlugIn != null) EvPlugIn(this, EventArgs.Empty);
        }
    }
}
