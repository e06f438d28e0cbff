using System;
using System.Data;
using norteRo.QueVeuxTu;
using PlugIns;
using PlugIns.Addons.PluginComportement;
using RepGestionSQL;

namespace LectureCodeBarres
{
    /// <summary>
    /// Un lecteur de codes de la caisse : la recherche (QueVeuxTuTA) donne le code lu à Requete
    /// (paramètres @code et @mag, le magasin de la recherche) ; chaque ligne trouvée ajoute sa réponse
    /// (Retour) aux Informations de la recherche.
    /// </summary>
    public abstract class PluginCodeSQL : IPluggable
    {
        public event EventHandler EvPlugIn;

        /// <summary>La requête qui lit ce code, null si le code n'est pas de ce genre.</summary>
        protected abstract string Requete(QueVeuxTuTA Q);

        /// <summary>La réponse d'une ligne lue.</summary>
        protected abstract RetourRecherche Retour(IDataReader Dr);

        /// <summary>La valeur du paramètre @code.</summary>
        protected virtual object Code(QueVeuxTuTA Q)
        {
            return Q.ChampRecherche;
        }

        public void RunPlug(PluginEntry Options, object param)
        {
            QueVeuxTuTA q = (QueVeuxTuTA)((object[])((PluginComportementEnvironment)param).Context)[0];
            string requete = q.ChampRecherche == "" ? null : Requete(q);
            if (requete == null) return;
            SQLDirectReader reader = new SQLDirectReader(LienSGBDM.SGBDM.ListeConnexions);
            reader.RawTraitement += delegate(SQLDirectReader Reader)
            {
                using (IDbCommand cmd = Reader.SQLConnection.CreateCommand())
                {
                    cmd.CommandText = requete;
                    Parametre(cmd, "code", Code(q));
                    if (requete.Contains("@mag")) Parametre(cmd, "mag", q.No_Magasin);
                    using (IDataReader dr = cmd.ExecuteReader())
                        while (dr.Read())
                            q.Informations.Add(Retour(dr));
                }
            };
            reader.Execute(null);
            if (EvPlugIn != null) EvPlugIn(this, EventArgs.Empty);
        }

        private static void Parametre(IDbCommand Cmd, string Nom, object Valeur)
        {
            IDbDataParameter p = Cmd.CreateParameter();
            p.ParameterName = Nom;
            p.Value = Valeur;
            Cmd.Parameters.Add(p);
        }
    }
}
