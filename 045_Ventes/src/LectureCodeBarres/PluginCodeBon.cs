using System;
using System.Data;
using norteRo.QueVeuxTu;
using PlugIns;
using PlugIns.Addons.PluginComportement;
using RepGestionSQL;

namespace LectureCodeBarres
{
    /// <summary>
    /// Lecture du code-barres d'un bon (avoir, acompte, bon d'achat ...) à la caisse : le bon qui
    /// porte ce code est rendu en RetourBon, que la vente prend en règlement (OVentes.AddBon).
    /// </summary>
    public class PluginCodeBon : IPluggable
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
                    cmd.CommandText = "SELECT b.no_bon FROM bon AS b JOIN code AS c ON (c.no_code = b.no_code) WHERE upper(c.code) = upper(@code)";
                    IDbDataParameter code = cmd.CreateParameter();
                    code.ParameterName = "code";
                    code.Value = q.ChampRecherche;
                    cmd.Parameters.Add(code);
                    using (IDataReader dr = cmd.ExecuteReader())
                        while (dr.Read())
                            q.Informations.Add(new RetourBon { No_Bon = Convert.ToString(dr.GetValue(0)) });
                }
            };
            reader.Execute(null);
            if (EvPlugIn != null) EvPlugIn(this, EventArgs.Empty);
        }
    }

    /// <summary>La lecture des codes-barres des bons à la caisse.</summary>
    public class PlugInfosLectureBon : Plugin
    {
        protected override PluginEntry[] GetEntries()
        {
            return new PluginEntry[] { new PluginLectureCode(typeof(PluginCodeBon)) };
        }
    }
}
