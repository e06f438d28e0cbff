using System;
using System.Data;
using norteRo.QueVeuxTu;
using PlugIns;
using PlugIns.Addons.PluginComportement;
using RepGestionSQL;

namespace LectureCodeBarres
{
    /// <summary>
    /// Lecture d'un code-barres d'article (recherche QueVeuxTuTA de la caisse) : le code lu donne
    /// le modèle-coloris et la taille (critcode), et l'article du magasin de la recherche son stock ;
    /// chaque article trouvé est rendu en RetourArticle.
    /// </summary>
    public class PluginCodeArticle : IPluggable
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
                    cmd.CommandText = "SELECT cc.no_critmod, cc.no_libtaille, c.code, COALESCE(a.stock, 0), COALESCE(a.quarantaine, 0) FROM code AS c "
                        + "JOIN critcode AS cc ON (cc.no_code = c.no_code) "
                        + "LEFT JOIN article AS a ON (a.no_critmod = cc.no_critmod AND a.no_libtaille = cc.no_libtaille AND a.no_magasin = @mag) "
                        + "WHERE upper(c.code) = upper(@code)";
                    IDbDataParameter code = cmd.CreateParameter();
                    code.ParameterName = "code";
                    code.Value = q.ChampRecherche;
                    cmd.Parameters.Add(code);
                    IDbDataParameter mag = cmd.CreateParameter();
                    mag.ParameterName = "mag";
                    mag.Value = q.No_Magasin;
                    cmd.Parameters.Add(mag);
                    using (IDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            q.Informations.Add(new RetourArticle
                            {
                                No_CritMod = dr.IsDBNull(0) ? (long?)null : Convert.ToInt64(dr.GetValue(0)),
                                No_LibTaille = dr.IsDBNull(1) ? (long?)null : Convert.ToInt64(dr.GetValue(1)),
                                Code = Convert.ToString(dr.GetValue(2)).Trim(),
                                Stock = Convert.ToInt32(dr.GetValue(3)),
                                Quarantaine = (RepCommon.TypeQuarantaine)Convert.ToInt32(dr.GetValue(4))
                            });
                        }
                    }
                }
            };
            reader.Execute(null);
            if (EvPlugIn != null) EvPlugIn(this, EventArgs.Empty);
        }
    }
}
