using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using logger;
using NetworkLayer.Comm;
using NetworkLayer.Utilitaires;
using norroZo.Parametre;
using norroZo.Utilitaire;
using RepGestionBase;
using RepGestionBase.Utilitaire.IMessage;
using RepGestionSQL;
using TemplateObjet;
using TemplateObjet.ParamsControl;

namespace RepDaemon
{
    /// <summary>
    /// Le service : ses réglages (Settings.xml), et un passage qui exécute les tâches de crontab arrivées à échéance.
    /// </summary>
    public partial class Service : VNWDaemon
    {
        public readonly ULog Logs;
        public readonly string ServiceName = "RepDaemon@" + Environment.MachineName;

        /// <summary>
        /// Le jeu des paramètres connus (ceux des réglages et des plug-ins chargés).
        /// </summary>
        public ParamsSet Set = new ParamsSet();

        /// <param name="Reglages">« Nom=valeur » qui l'emportent sur les éléments de Settings.xml (Smtp, MailFrom, Proxy, TempFolder)</param>
        public Service(ULog Logs, params string[] Reglages)
        {
            this.Logs = Logs;
            XmlDocument doc = new XmlDocument();
            doc.Load(SqlSettings.Current.FileName);
            Dictionary<string, string> r = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string nom in new[] { "Smtp", "MailFrom", "Proxy", "TempFolder" })
            {
                XmlNode n = doc.DocumentElement.SelectSingleNode(nom);
                if (n != null && n.InnerText.Trim() != "") r[nom] = n.InnerText.Trim();
            }
            foreach (string a in Reglages)
            {
                int i = a.IndexOf('=');
                if (i > 0) r[a.Substring(0, i)] = a.Substring(i + 1);
            }
            string v;
            if (r.TryGetValue("Smtp", out v)) Config.Smtp = VNWURL.FromString(v);
            if (r.TryGetValue("MailFrom", out v)) Config.MailFrom = v;
            if (r.TryGetValue("Proxy", out v)) Config.Proxy = VNWURL.FromString(v);
            if (r.TryGetValue("TempFolder", out v)) Config.TempFolder = v;
        }

        /// <summary>
        /// Au démarrage : l'utilisateur que nomment les réglages (CurrentUser.Profil) et ses paramètres
        /// (CurrentUser.Params), avec ceux que déclarent les plug-ins chargés ; les options de vente en
        /// découlent et les plug-ins les reçoivent.
        /// </summary>
        public void ChargerUtilisateur(PlugIns.PluginManager Manager)
        {
            Set = ParametresUtilisateur.Jeu(Manager, new Param(quaveZa.ParamVente.Cle, new quaveZa.ParamVente(), ParamLocation.Magasin));
            IDbConnection c = SqlPool.GetConnection();
            try
            {
                Parametre.CurrentUser.Profil = Parametre.Profil.Charger(c, SqlSettings.Current.UserName);
            }
            finally
            {
                SqlPool.ReleaseConnection(c);
            }
            Parametre.Profil profil = Parametre.CurrentUser.Profil;
            using (ProgressTraitment pt = new ProgressTraitment(Logs))
            using (ContexteMetier ctx = new ContexteMetier(pt, SqlPool))
                Parametre.CurrentUser.Params = ParametresUtilisateur.Charger(ctx, Manager.Licence, Set, profil.No_Magasin, profil.No_Profil);
            quaveZa.ParamVente.Charger(Parametre.CurrentUser.Params);
            Manager.ApplyOptions(Parametre.CurrentUser.Params);
        }

        /// <summary>
        /// Charge les tâches vivantes de crontab et exécute celles dont l'exécution est due à l'heure donnée.
        /// Renvoie le nombre de tâches exécutées.
        /// </summary>
        public int RunDueTasks(DateTime Now)
        {
            List<CronTache> taches = new List<CronTache>();
            using (ProgressTraitment pt = new ProgressTraitment(Logs))
            {
                SQLDirectReader lecteur = new SQLDirectReader(SqlPool, "SELECT " + CronTache.GetSQLFields("c") + " FROM crontab AS c WHERE c.quarantaine = 0 ORDER BY c.no_crontab");
                lecteur.DatasTraitment += delegate(SQLDirectReader Reader, SQLReaderResult Result)
                {
                    while (Result.DataReader.Read())
                    {
                        try
                        {
                            taches.Add(CronTache.LoadCronFromDataReader(Result.DataReader, "c"));
                        }
                        catch (Exception ex)
                        {
                            Logs.Error(ex, "Tâche planifiée n° " + Result.DataReader.GetValue(Result.DataReader.GetOrdinal("c_no_crontab")) + " illisible");
                        }
                    }
                };
                lecteur.Execute(pt);
            }
            int nb = 0;
            foreach (CronTache t in taches)
            {
                if (!t.NeedExecute(t.LastExecution, Now)) continue;
                nb++;
                using (ProgressTraitment pt = new ProgressTraitment(Logs))
                using (ContexteMetier ctx = new ContexteMetier(pt, SqlPool))
                {
                    ctx.Daemon = this;
                    string noMagasin;
                    ctx.Rights = _Droits(ctx, t.NoProfil, out noMagasin);
                    ctx.RepNoMagasin = noMagasin;
                    Logs.Info("Tâche «{0}» ({1}) lancée", t.Libelle, t.PluginEntryName);
                    try
                    {
                        // La tâche s'exécute avec les paramètres de son profil.
                        ctx.UserParams = ParametresUtilisateur.Charger(ctx, Licence, Set, noMagasin, t.NoProfil);
                        string res = t.Run(ctx, ServiceName);
                        Logs.Info("Tâche «{0}» finie : {1}", t.Libelle, res);
                        Console.WriteLine("Tâche «" + t.Libelle + "» finie : " + res);
                    }
                    catch (Exception ex)
                    {
                        // The task's result is saved before its report is mailed: a failed report stops only this task.
                        Logs.Error(ex, "Tâche «" + t.Libelle + "»");
                        Console.WriteLine("Tâche «" + t.Libelle + "» : " + ex.Message);
                    }
                }
            }
            return nb;
        }

        /// <summary>
        /// Droits du profil propriétaire de la tâche (aucun si le profil n'existe pas).
        /// </summary>
        private static IOLicence.Rights _Droits(ContexteReplicateur ctx, string NoProfil, out string NoMagasin)
        {
            using (IDbCommand cmd = ctx.SqlConnection.CreateCommand())
            {
                cmd.CommandText = "SELECT rights, no_magasin FROM profil WHERE no_profil::text = @p";
                IDbDataParameter p = cmd.CreateParameter();
                p.ParameterName = "p";
                p.Value = NoProfil ?? "";
                cmd.Parameters.Add(p);
                using (IDataReader r = cmd.ExecuteReader())
                {
                    NoMagasin = "";
                    if (!r.Read())
                        return IOLicence.Rights.FromString("", false);
                    if (!r.IsDBNull(1))
                        NoMagasin = Convert.ToString(r.GetValue(1));
                    return IOLicence.Rights.FromString(r.IsDBNull(0) ? "" : r.GetString(0), false);
                }
            }
        }
    }
}
