using System;
using System.Data;
using norteRo.QueVeuxTu;
using PlugIns;
using PlugIns.Addons.PluginComportement;
using RepGestionSQL;

namespace LectureCodeBarres
{
    /// <summary>
    /// Lecture du code d'un type de règlement (reglement.type_reg) à la caisse : le type trouvé est
    /// rendu en RetourReglement, que la vente ajoute en règlement (OVentes.AddReglement).
    /// </summary>
    public class PluginCodeReglement : IPluggable
    {
        public event EventHandler EvPlugIn;

        public void RunPlug(PluginEntry Options, object param)
        {
            object[] ctx = (object[])((PluginComportementEnvironment)param).Context;
            QueVeuxTuTA q = (QueVeuxTuTA)ctx[0];
            if (q.RechercheClient || q.ChampRecherche == "") return;
            SQLDirectReader reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
            reader.RawTraitement += delegate(SQLDirectReader Reader)
            {
                using (IDbCommand cmd = Reader.SQLConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT no_reglement FROM reglement WHERE upper(type_reg) = upper(@code)";
                    IDbDataParameter code = cmd.CreateParameter();
                    code.ParameterName = "code";
                    code.Value = q.ChampRecherche;
                    cmd.Parameters.Add(code);
                    using (IDataReader dr = cmd.ExecuteReader())
                        while (dr.Read())
                            q.Informations.Add(new RetourReglement { No_Reglement = Convert.ToString(dr.GetValue(0)) });
                }
            };
            reader.Execute(null);
            if (EvPlugIn != null) EvPlugIn(this, EventArgs.Empty);
        }
    }
}
