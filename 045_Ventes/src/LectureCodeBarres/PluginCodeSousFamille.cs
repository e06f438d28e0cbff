using System;
using System.Data;
using norteRo.QueVeuxTu;
using PlugIns;
using PlugIns.Addons.PluginComportement;
using RepGestionSQL;

namespace LectureCodeBarres
{
    /// <summary>
    /// Lecture du code d'une sous-famille (sous_famille.code_rfs) à la caisse : la sous-famille
    /// trouvée est rendue en RetourSousFamille, vendue au rayon sans article (OVentes.AddSousFamille).
    /// </summary>
    public class PluginCodeSousFamille : IPluggable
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
                    cmd.CommandText = "SELECT no_sous_famille FROM sous_famille WHERE upper(code_rfs) = upper(@code)";
                    IDbDataParameter code = cmd.CreateParameter();
                    code.ParameterName = "code";
                    code.Value = q.ChampRecherche;
                    cmd.Parameters.Add(code);
                    using (IDataReader dr = cmd.ExecuteReader())
                        while (dr.Read())
                            q.Informations.Add(new RetourSousFamille { No_Sous_Famille = Convert.ToInt64(dr.GetValue(0)) });
                }
            };
            reader.Execute(null);
            if (EvPlugIn != null) EvPlugIn(this, EventArgs.Empty);
        }
    }
}
