using System;
using System.Data;
using norteRo.QueVeuxTu;
using PlugIns;
using PlugIns.Addons.PluginComportement;
using RepGestionSQL;

namespace LectureCodeBarres
{
    /// <summary>
    /// Lecture du code d'un vendeur (vendeur.code_vendeur, un nombre) à la caisse : le vendeur
    /// trouvé est rendu en RetourVendeur, qui devient le vendeur des lignes suivantes (OVentes.ChangeVendeur).
    /// </summary>
    public class PluginCodeVendeur : IPluggable
    {
        public event EventHandler EvPlugIn;

        public void RunPlug(PluginEntry Options, object param)
        {
            object[] ctx = (object[])((PluginComportementEnvironment)param).Context;
            QueVeuxTuTA q = (QueVeuxTuTA)ctx[0];
            int codeVendeur;
            if (q.RechercheClient || !int.TryParse(q.ChampRecherche, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out codeVendeur)) return;
            SQLDirectReader reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
            reader.RawTraitement += delegate(SQLDirectReader Reader)
            {
                using (IDbCommand cmd = Reader.SQLConnection.CreateCommand())
                {
                    cmd.CommandText = "SELECT no_vendeur FROM vendeur WHERE code_vendeur = @code";
                    IDbDataParameter code = cmd.CreateParameter();
                    code.ParameterName = "code";
                    code.Value = codeVendeur;
                    cmd.Parameters.Add(code);
                    using (IDataReader dr = cmd.ExecuteReader())
                        while (dr.Read())
                            q.Informations.Add(new RetourVendeur { No_Vendeur = Convert.ToString(dr.GetValue(0)) });
                }
            };
            reader.Execute(null);
            if (EvPlugIn != null) EvPlugIn(this, EventArgs.Empty);
        }
    }
}
