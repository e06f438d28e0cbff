using System;
using System.IO;
using System.Data;
using System.Collections.Generic;
using System.Text;
using RepGestionBase;
using NetworkLayer.Utilitaires;
using logger;
using RepGestionBase.Replication;
using RepCommon;
using RepGestionSQL;
using PlugIns;
using TemplateObjet;
using TemplateObjet.API;
using norroZo.IMail;
using LoadResources;
using System.Web.Caching;

namespace norroZo.Utilitaire
{
    /// --------------------------------------------------------------------------------------------------------------------------
    /// <summary>
    /// CRON est un utilitaire de tâches programmées qui permet de gérer l'automatisation de la sauvegarde ou de la réplication: 
    /// il gère des sauvegardes planifiées avec une périodicité établie et enregistre dans la base de données les fichiers ainsi 
    /// copiés ce qui est surtout utile pour la réplication
    /// </summary>
    public partial class CronTache
    {
        /// <summary>
        /// Argument en retour d'une tâche Cron lors du lancement de la tâche périodique
        /// </summary>
        public class CronTacheRunOutArgs
        {
            /// <summary>
            /// Sortie du traitement
            /// </summary>
            public string Message = "";
            /// <summary>
            /// Résultat du traitement
            /// </summary>
            public bool IsError = false;
            /// <summary>
            /// Pièces jointes éventuelles (elles sont envoyées immédiatement en cas d'option appropriée pour la tâche cron)
            /// </summary>
            public readonly List<UMessageAttachment> Attachments = new List<UMessageAttachment>();
        }
        /// <summary>
        /// Objet responsable de la synchronisation du traitement JS de la date pour éviter tout problème inter-thread
        /// </summary>
        protected readonly object ObjSyncCron = new object();
        /// <summary>
        /// Informations associées à la tâche cron
        /// </summary>
        private string _Config = "";
        /// <summary>
        /// Renvoie les informations associées à la tâche cron
        /// </summary>
        public virtual string Config
        {
            get { return _Config; }
            set { _Config = value; }
        }
        /// <summary>
        /// Libellé de la tâche cron (optionnel)
        /// </summary>
        public string Libelle = "";
        /// <summary>
        /// Minutes auxquels effectuer la tâche
        /// </summary>
        private int[] _Minutes = null;
        /// <summary>
        /// Heures auxquelles effectuer la tâche
        /// </summary>
        private int[] _Heures = null;
        /// <summary>
        /// Jours du mois auxquels effectuer la tâche
        /// </summary>
        private int[] _Jours = null;
        /// <summary>
        /// Mois de l'année
        /// </summary>
        private int[] _Mois = null;
        /// <summary>
        /// Année
        /// </summary>
        private int[] _Annee = null;
        /// <summary>
        /// Jours de la semaine auxquels effectuer la tâche
        /// </summary>
        private int[] _JdS = null;
        /// <summary>
        /// Renvoie les minutes auxquelles effectuer la tâche (null pour toutes)
        /// </summary>
        public int[] Minutes
        {
            get { return _Minutes; }
        }
        /// <summary>
        /// Renvoie les heures auxquelles effectuer la tâche (null pour toutes)
        /// </summary>
        public int[] Heures
        {
            get { return _Heures; }
        }
        /// <summary>
        /// Renvoie les jours du mois auxquels effectuer la tâche (null pour tous)
        /// </summary>
        public int[] Jours
        {
            get { return _Jours; }
        }
        /// <summary>
        /// Renvoie les jours de la semaine auxquels effectuer la tâche (null pour tous)
        /// </summary>
        public int[] JdS
        {
            get { return _JdS; }
        }
        /// <summary>
        /// Renvoie les mois auxquels effectuer la tâche (null pour tous)
        /// </summary>
        public int[] Mois
        {
            get { return _Mois; }
        }
        /// <summary>
        /// Renvoie les années auxquelles effectuer la tâche (null pour toutes)
        /// </summary>
        public int[] Annee
        {
            get { return _Annee; }
        }
        /// <summary>
        /// Sauvegarde du dernier timing d'excécution
        /// </summary>
        public DateTime LastExecution;
        /// <summary>
        /// Sauvegarde du prochain timing d'excécution
        /// </summary>
        public DateTime NextExecution;
        /// <summary>
        /// Profil associé à la tâche (la tâche est commune à tous les profils)
        /// </summary>
        public string NoProfil = "";
        /// <summary>
        /// Numéro de la tâche cron dans la base de données
        /// </summary>
        public string NoTache = "";
        /// <summary>
        /// Réplicateur propriétaire de la tâche (pour les tâches systèmes)
        /// </summary>
        public string NoReplicateur;
        /// <summary>
        /// Mode de fonctionnement de la tâche cron système
        /// </summary>
        public CronTabOptions Flags = CronTabOptions.SendOnlyWhenError|CronTabOptions.OSDInform;
        /// <summary>
        /// Email du destinataire d'un rapport sur l'éxecution de la tâche
        /// </summary>
        public string SendReportTo="";
        private PluginCronTache _PluginInfos = null;
        /// <summary>
        /// Renvoie les informations sur le plugin associé à cette tâche.
        /// </summary>
        /// <exception cref="System.Exception">Rend l'exception si le plugin n'est pas trouvée !</exception>
        public PluginCronTache PluginInfos
        {
            get
            {
                if (_PluginInfos == null)
                {
                    // An empty entry name throws before the lookup. A lookup that fails also
                    // throws, so this getter never returns null.
                    if (_PluginEntryName == null || _PluginEntryName == "") throw new ArgumentException(LoadPack.StringFormat("Aucun plugin indiqué pour la tâche «{0}» !", Libelle));
                    _PluginInfos = PluginManager.DefaultManager.SearchCronTaskByEntryName(_PluginEntryName);
                    // Only a successful lookup is cached. A failed one is retried on the next
                    // read.
                    if (_PluginInfos == null) throw new ArgumentException(LoadPack.StringFormat("Le plugin «{0}» pour la tâche CRON souhaitée est introuvable !", _PluginEntryName));
                }
                return _PluginInfos;
            }
        }
        /// <summary>
        /// La tâche a-t-elle plus de une heure de retard?
        /// </summary>
        public bool InLate
        {
            get
            {
                // Uses the absolute gap, so a run more than an hour early also counts as late.
                // With NextExecution at 10:00, 11:01 is late and 10:59 is not.
                return Math.Abs((DateTime.Now - NextExecution).TotalHours) > 1;
            }
        }
        private string _PluginEntryName;
        /// <summary>
        /// Désigne le nom du point d'entrée dans le plugin! Par exemple RepDaemon|RepDaemon.TachCron
        /// </summary>
        public string PluginEntryName
        {
            get { return _PluginEntryName; }
            // Changing the entry name clears the cached plug-in information, so the next read
            // looks it up again.
            set { _PluginEntryName = value; _PluginInfos = null; }
        }
        private int[] MakeConsistent(string Str, int min, int max)
        {
            // Null means "every value". PutBloc and bit_is_set read null the same way, so the
            // field round-trips as "*".
            if (Str == "*") return null;
            string[] db = Str.Split(',');
            int[] Ret = new int[db.Length];
            for (int db_id = 0; db_id < db.Length; db_id++)
            {
                Ret[db_id] = Convert.ToInt32(db[db_id]);
                if (min > -1 && max > -1)
                {
                    // A value outside the range is replaced by the minimum rather than rejected.
                    // For example, minute "75" becomes 0 and month "13" becomes 1. A bound of -1
                    // (years) turns this check off.
                    if (Ret[db_id] < min || Ret[db_id] > max) Ret[db_id] = min;
                }
            }
            return Ret;
        }
        /// <summary>
        /// Spécifie la chaine de date pour controler l'exécution de la tâche
        /// </summary>
        /// <param name="DateString">Chaine de date qui a le format suivant :
        /// {min} {hour} {day} {month} {year} {day_of_week}
        /// {min} 0-59 
        /// {hour} from 0 to 23
        /// {day} 1 to 31
        /// {month} 1 to 12
        /// {year}
        /// {day_of_week} 0 to 6 [0 == sunday]
        /// "*" signifie TOUS, "," spécifie une suite de valeur (par exemple 1,2,3,4)
        /// </param>
        public void SetDateString(string DateString)
        {
            // The whole schedule is replaced under the lock, so NeedExecute never sees a mix of
            // old and new fields. The lock is re-entrant, so the NeedExecute calls inside
            // GetNextExecution do not deadlock.
            lock (ObjSyncCron)
            {
                // Splits on single spaces only. Exactly six fields are expected, and fewer raises
                // IndexOutOfRangeException. The order here (minute hour day month year weekday)
                // matches GetDateString.
                string[] d = DateString.Split(' ');
                _Minutes = MakeConsistent(d[0], 0, 59);
                _Heures = MakeConsistent(d[1], 0, 23);
                _Jours = MakeConsistent(d[2], 1, 31);
                _Mois = MakeConsistent(d[3], 1, 12);
                _Annee = MakeConsistent(d[4], -1, -1);
                _JdS = MakeConsistent(d[5], 0, 6);
                NextExecution = GetNextExecution(DateTime.Now);
            }
        }
        /// <summary>
        /// Spécifie la chaine de date pour controler l'exécution de la tâche
        /// </summary>
        /// <param name="MinutePart">Minutes de 0 à 59.
        /// "*" signifie TOUS, "," spécifie une suite de valeur (par exemple 1,2,3,4)</param>
        /// <param name="HeurePart">Heures de 0 à 23
        /// </param>
        /// <param name="JourDuMoisPart">Jours du mois de 1 à 31
        /// </param>
        /// <param name="JourSemainePart">Jours de la semaine de 0 à 6 [0 == dimanche]
        /// </param>
        /// <param name="MoisPart">Mois de 1 à 12
        /// </param>
        /// <param name="AnneePart">Années
        /// </param>
        public void SetDateString(string MinutePart, string HeurePart, string JourDuMoisPart, string JourSemainePart, string MoisPart, string AnneePart)
        {
            // This overload takes the weekday before the month, unlike the six-field string. The
            // values are still stored in the same fields.
            lock (ObjSyncCron)
            {
                _Minutes = MakeConsistent(MinutePart, 0, 59);
                _Heures = MakeConsistent(HeurePart, 0, 23);
                _Jours = MakeConsistent(JourDuMoisPart, 1, 31);
                _Mois = MakeConsistent(MoisPart, 1, 12);
                _Annee = MakeConsistent(AnneePart, -1, -1);
                _JdS = MakeConsistent(JourSemainePart, 0, 6);
                NextExecution = GetNextExecution(DateTime.Now);
            }
        }
        private string PutBloc(int[] bits)
        {
            if (bits == null || bits.Length == 0) return "*";
            string Ret = "";
            foreach (int b in bits) Ret += "," + b.ToString();
            return Ret.Substring(1);
        }
        /// <summary>
        /// Renvoie la chaine d'éxecution correspondant au programme
        /// </summary>
        /// <returns></returns>
        public string GetDateString()
        {
            lock (ObjSyncCron)
            {
                // The field order must stay the same as the SetDateString(string) parser so the
                // string can be read back.
                return PutBloc(_Minutes) + " " + PutBloc(_Heures) + " " + PutBloc(_Jours) + " " + PutBloc(_Mois) + " " + PutBloc(_Annee) + " " + PutBloc(_JdS);
            }
        }
        private bool bit_is_set(int[] table, int value)
        {
            // An empty or null table matches any value.
            if (table == null || table.Length == 0) return true;
            foreach (int a in table) if (a == value) return true;
            return false;
        }
        /// <summary>
        /// Renvoi la prochaine date d'exécution à partir de la date LastExecution
        /// </summary>
        /// <param name="LastExecution">Date de départ de la recherche (non comprise)</param>
        /// <returns>Prochaine date d'exécution</returns>
        public DateTime GetNextExecution(DateTime LastExecution)
        {
            // The start minute itself is excluded: seconds are dropped and one minute is added, so
            // 10:37:45 starts the search at 10:38.
            DateTime dt = new DateTime(LastExecution.Year, LastExecution.Month, LastExecution.Day, LastExecution.Hour, LastExecution.Minute, 0).AddMinutes(1);
            int minb = 0, heureb = 0;
            bool fd;
            //#################################################################################################################################Recherche Minutes
            if (_Minutes != null && _Minutes.Length > 0)
            {
                fd = false;
                minb = _Minutes[0];
                for (int z = 0; z < _Minutes.Length; z++)
                {
                    if (dt.Minute <= _Minutes[z])
                    {
                        fd = true;
                        dt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, _Minutes[z], 0);
                        break;
                    }
                }
                // No listed minute is left in this hour, so the search moves to the first listed
                // minute of the next hour. With minutes 0,30 and a start at 10:38, the result is
                // 11:00.
                if (fd == false) dt = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, minb, 0).AddHours(1);
            }
            //#################################################################################################################################Recherche Heures
            if (_Heures != null && _Heures.Length > 0)
            {
                fd = false;
                heureb = _Heures[0];
                for (int z = 0; z < _Heures.Length; z++)
                {
                    // Assumes the hour list is in ascending order, like the minute loop above. The
                    // first hour greater than the current one wins.
                    if (dt.Hour < _Heures[z])
                    {
                        fd = true;
                        // Moving to a later hour restarts at the first listed minute, or at 0 when
                        // minutes are "*". Starting at 10:38 with hours 6,22 gives 22:00 (with
                        // minutes 0,30).
                        dt = new DateTime(dt.Year, dt.Month, dt.Day, _Heures[z], minb, 0);
                        break;
                    }
                    else if (dt.Hour == _Heures[z])
                    {
                        // In the same hour, the minute already found above is kept.
                        fd = true;
                        break;
                    }
                }
                if (fd == false)
                {
                    // All listed hours have passed today, so the search moves to the first listed
                    // hour and minute of the next day.
                    dt = new DateTime(dt.Year, dt.Month, dt.Day, heureb, minb, 0).AddDays(1);
                }
            }
            //#################################################################################################################################Recherche Annee
            bool again;
            do
            {
                fd = false;
                if (_Annee != null && _Annee.Length > 0)
                {
                    again = false;
                    for (int z = 0; z < _Annee.Length; z++)
                    {
                        if (dt.Year < _Annee[z])
                        {
                            fd = true;
                            again = true;
                            // A later listed year jumps to 1 January of that year at the first
                            // hour and minute. The loop then runs again so the day, weekday and
                            // month filters are checked in that year.
                            dt = new DateTime(_Annee[z], 1, 1, heureb, minb, 0);
                            break;
                        }
                        else if (dt.Year == _Annee[z])
                        {
                            again = true;
                            break;
                        }
                    }
                    // Returns the 1 January 2000 sentinel when every listed year is already past,
                    // or when the candidate lies more than 20 years ahead. Callers treat a year of
                    // 2000 or less as "no next run".
                    if (again == false || dt.Year > DateTime.Now.Year + 20)//Trop tard? On arrête la recherche là et on renvoie un truc bidon en 2000
                    {
                        return new DateTime(2000, 1, 1);
                    }
                }
                //#################################################################################################################################
                if ((_JdS != null && _JdS.Length > 0) || (_Jours != null && _Jours.Length > 0) || (_Mois != null && _Mois.Length > 0))
                {
                    int i_stop = 0;
                    // NeedExecute also tests the minute and hour, and dt is already on a listed
                    // minute and hour, so only the day-level fields can fail here.
                    while (NeedExecute(dt) == false)
                    {
                        // Caps the day-by-day search at 1461 steps, about four years of days, so a
                        // day, weekday and month combination that never matches (for example 31 in
                        // February only) ends with the 2000 sentinel instead of looping forever.
                        if ((i_stop++) > 365 + 365 + 365 + 366)//Time out de recherche
                        {
                            return new DateTime(2000, 1, 1);
                        }
                        // Each step moves to the next day, resetting to the first listed hour and
                        // minute.
                        dt = new DateTime(dt.Year, dt.Month, dt.Day, heureb, minb, 0).AddDays(1);
                    }
                }
            } while (fd);
            return dt;
        }
        /// <summary>
        /// Indique si la tâche cron a besoin d'être exécutée MAINTENANT
        /// </summary>
        /// <param name="Now">Date actuelle du système</param>
        /// <returns>Renvoie vrai si la tache doit être executée</returns>
        public bool NeedExecute(DateTime Now)
        {
            lock (ObjSyncCron)
            {
                if (
                    bit_is_set(_Minutes, Now.Minute) &&
                    bit_is_set(_Heures, Now.Hour) &&
                    bit_is_set(_Mois, Now.Month) &&
                    bit_is_set(_Annee, Now.Year) &&
                    bit_is_set(_JdS, (int)Now.DayOfWeek) &&
                    bit_is_set(_Jours, Now.Day)) return true;
                return false;
            }
        }
        /// <summary>
        /// Indique si la tâche doit être exécutée un moment entre les deux dates
        /// </summary>
        /// <param name="Start">Date de départ de la vérification</param>
        /// <param name="End">Date de fin de la vérification</param>
        /// <returns>Vrai si la tâche doit être effectuée dans l'intervale Start-End</returns>
        public bool NeedExecute(DateTime Start, DateTime End)
        {
            DateTime next = GetNextExecution(Start);
            // Start itself is excluded and End is included.
            if (next > Start && next <= End) return true;
            else return false;
        }
        /// <summary>
        /// Evènement déclenché en cas de progression lors de l'uplaod de fichier
        /// </summary>
        public event UploadProgressEventHandler UploadProgress;
        public delegate void UploadProgressEventHandler(CronTache Tache, UploadProgressEventArgs Args);
        public class UploadProgressEventArgs
        {
            public int PercentProgress = 0;
            public string RemoteFileName = "";
            public UploadProgressEventArgs(string RemoteFile, int Progress)
            {
                PercentProgress = Progress;
                RemoteFileName = RemoteFile;
            }
        };
        /// <summary>
        /// Méthode permettant de sauvegarder les ficiers résultats associés au plugin à la locale indiquée
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="UploadURL"></param>
        /// <param name="EmailAddress"></param>
        /// <param name="NoDestinataire"></param>
        /// <param name="Destinataires"></param>
        /// <param name="Subject"></param>
        /// <param name="Body"></param>
        /// <param name="ResultsFiles"></param>
        /// <param name="ResultsFinalNames"></param>
        /// <param name="DeleteFiles"></param>
        /// <param name="Compression"></param>
        public void SendFiles(ContexteReplicateur ctx, VNWURL UploadURL, string EmailAddress, string NoDestinataire, string Destinataires, string Subject, string Body, string[] ResultsFiles, string[] ResultsFinalNames, bool DeleteFiles, bool Compression)
        {
            try
            {
                // The two arrays are paired by index: entry i is sent under final name i.
                if (ResultsFiles.Length != ResultsFinalNames.Length) throw new UEG_Exception(16777344);//Cas Impossible
                if (Compression)
                {
                    for (int i = 0; i < ResultsFiles.Length; i++)
                    {
                        if (ResultsFiles[i] != "")
                        {
                            FileInfo fi = new FileInfo(ResultsFiles[i]);
                            // The temporary file is renamed in its own directory to its final
                            // name, so that name is the entry name stored inside the ZIP.
                            string ffn = fi.DirectoryName + @"\" + ResultsFinalNames[i];
                            //on renomme le fichier temporaire
                            try { System.IO.File.Delete(ffn); }
                            catch { }
                            System.IO.File.Move(ResultsFiles[i], ffn);//On renomme le fichier original pour que le nom protège le nom du fichier au dessus du ZIP
                            FileInfo fi2 = new FileInfo(ffn);
                            //On compresse maintenant le fichier en le renommant en .zip
                            int lastdot = fi2.Name.IndexOf('.');
                            string zfinal = "";
                            if (lastdot >= 0)
                            {
                                // Cuts at the first dot, not the last. "report.2.csv" becomes
                                // "report.zip", so two final names with the same prefix produce
                                // the same archive name.
                                zfinal = fi2.Name.Substring(0, fi2.Name.IndexOf('.')) + ".zip";
                            }
                            else zfinal = fi2.Name + ".zip";
                            string zipfilepath = fi.DirectoryName + @"\" + zfinal;
                            // Create truncates any existing archive file, so the new archive
                            // replaces it entirely.
                            using (System.IO.FileStream streamWriter = new System.IO.FileStream(zipfilepath, System.IO.FileMode.Create))
                            {
                                using (ZipSecurizedArchive zipStream = new ZipSecurizedArchive(streamWriter))
                                {
                                    zipStream.Password = null;
                                    zipStream.AddFile(ffn, ResultsFinalNames[i]);
                                }
                            }
                            // The uncompressed copy is removed. The slot now points at the
                            // archive, so the transports below send the ZIP.
                            try { System.IO.File.Delete(ffn); }
                            catch { }
                            // The caller's arrays are changed in place, and the finally block then
                            // deletes the archive rather than the original.
                            ResultsFiles[i] = zipfilepath;
                            ResultsFinalNames[i] = zfinal;
                        }
                    }
                }
                switch (UploadURL.Protocol.ToLower())
                {
                    case "pftps":
                    case "ftps":
                    case "pftp":
                    case "ftp":
                        _SendFTP(ctx, UploadURL, ResultsFiles, ResultsFinalNames);
                        break;
                    case "file":
                        // Forward slashes are normalised and a trailing separator is added, so the
                        // final name can be appended directly.
                        string dir = UploadURL.Path.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                        if (dir.Length > 0)
                            if (dir[dir.Length - 1] != Path.AltDirectorySeparatorChar && dir[dir.Length - 1] != Path.DirectorySeparatorChar) dir = dir + Path.DirectorySeparatorChar;
                        for (int i = 0; i < ResultsFiles.Length; i++)
                        {
                            if (ResultsFiles[i] != "")
                            {
                                // File.Delete does nothing when the file is missing, so this only
                                // clears a previous copy that would make Move fail.
                                System.IO.File.Delete(dir + ResultsFinalNames[i]);
                                System.IO.File.Move(ResultsFiles[i], dir + ResultsFinalNames[i]);
                            }
                        }
                        break;
                    case "imsg":
                        RepGestionBase.Utilitaire.IMessage.MetierMsgAttachement[] msgatts = new RepGestionBase.Utilitaire.IMessage.MetierMsgAttachement[ResultsFiles.Length];
                        // Slots with an empty path stay null in the attachment array.
                        for (int i = 0; i < ResultsFiles.Length; i++) if (ResultsFiles[i] != "") msgatts[i] = RepGestionBase.Utilitaire.IMessage.MetierMsgAttachement.CreateFromFile(ResultsFiles[i], ResultsFinalNames[i], false);
                        ctx.Daemon.SendIMessage(ctx.ProgressTraitment, ctx.RepEnvironment, ctx.SqlConnection, LoadPack.Translate("Robot de tâche automatisées"), new string[] { NoDestinataire }, Destinataires, Subject, Body, LoadPack.Translate("Rapports de tâches"), msgatts);
                        break;
                    case "email":
                        UMessage msg = new UMessage();
                        // Several addresses may be separated by ';'. Each one is trimmed.
                        string[] mls = EmailAddress.Split(';');
                        for (int i = 0; i < mls.Length; i++)
                        {
                            string em = mls[i];
                            msg.AddRecipient(em.Trim());
                        }
                        msg.Subject = Subject;
                        msg.BigBody = Body;
                        if (ResultsFiles != null)
                        {
                            for (int i = 0; i < ResultsFiles.Length; i++) msg.AddAttachment(UMessageAttachment.CreateFromFile(ResultsFiles[i], ResultsFinalNames[i], null, false), "", UMessageAttachmentZipMethod.Auto, null);
                        }
                        msg.Send(ctx, null);
                        break;
                }
            }
            catch (Exception e)
            {
                throw new Exception(LoadPack.StringFormat("Erreur lors de la sauvegarde du résultat sur le support choisi ({0})", UploadURL.Protocol.ToLower()), e);
            }
            finally
            {
                // Runs even when sending failed, so the local result files are removed either way
                // when DeleteFiles is set.
                if (DeleteFiles)
                    for (int i = 0; i < ResultsFiles.Length; i++)
                    {
                        if (ResultsFiles[i] != "")
                        {
                            if (File.Exists(ResultsFiles[i])) File.Delete(ResultsFiles[i]);
                        }
                    }
            }
        }
        private void _SendFTP(ContexteReplicateur ctx, VNWURL UploadURL, string[] ResultsFiles, string[] ResultsFinalNames)
        {
            FtpClient cl = new FtpClient(ctx.Daemon.Config.Proxy);
            cl.URL = UploadURL;
            cl.Login(ctx.ProgressTraitment);
            if (UploadProgress != null)
            {
                cl.UploadProgress += delegate(FtpClient Client, FtpClient.UploadProgressEventArgs Args)
                {
                    if (ResultsFiles.Length > 0)//Pour tenir compte de la progression générale sur tous les fichiers
                    {
                        // Each file's percentage is divided by the file count. With 3 files, 90%
                        // of one file reports 30. Files are not added together, so the value
                        // restarts for each file.
                        UploadProgress(this, new UploadProgressEventArgs(Args.RemoteFileName, Args.PercentProgress / ResultsFiles.Length));
                    }
                };
            }
            // Checks for cancellation after login, before any upload starts.
            ctx.ProgressTraitment.CancelCheck();
            try
            {
                for (int i = 0; i < ResultsFiles.Length; i++)
                {
                    if (ResultsFiles[i] != "")
                    {
                        try
                        {
                            // Deleting the remote copy first lets the upload replace it. The error
                            // is ignored because the file may not exist yet.
                            cl.DeleteRemoteFile(ctx.ProgressTraitment, ResultsFinalNames[i]);
                            ctx.ProgressTraitment.CancelCheck();
                        }
                        catch { }
                        cl.Upload(ctx.ProgressTraitment, ResultsFiles[i], ResultsFinalNames[i]);
                        ctx.ProgressTraitment.CancelCheck();
                    }
                }
            }
            finally
            {
                // The connection is closed even when an upload fails or is cancelled.
                cl.Close();
            }
        }


        /// <summary>
        /// Renvoie la chaine SQL associé au set de champs pour récuperer les infos les plus utiles sur les tâches en cours
        /// </summary>
        /// <param name="alias_crontab"></param>
        /// <returns></returns>
        public static string GetSQLFields(string alias_crontab)
        {
            //ne pas oublier d'incrémmenter dans appelants le décalage du nombre de champs si tu augmentes ici (idem pour le fichier ChronMonitor.cs)
            return string.Format("{0}.no_crontab AS {0}_no_crontab, {0}.no_profil AS {0}_no_profil, {0}.libelle AS {0}_libelle, {0}.operation AS {0}_operation, {0}.args AS {0}_args, {0}.options AS {0}_options, UPPER({0}.lastexecution) AS {0}_lastexecution, {0}.minutes AS {0}_minutes, {0}.heures AS {0}_heures, {0}.jom AS {0}_jom, {0}.mois AS {0}_mois, {0}.annee AS {0}_annee, {0}.jos AS {0}_jos, {0}.no_rep_replicateur AS {0}_no_rep_replicateur, {0}.send_report_to AS {0}_send_report_to", alias_crontab);
        }

        /// <summary>
        /// Permet de charger un objet à partir de son numéro dans le tableau des tâches cron associé aux descriptions d'objets cron
        /// </summary>
        /// <param name="LoadTraitment">Traitement de chargement</param>
        /// <param name="SqlConnection">Connexion à la base de données</param>
        /// <param name="Nos">Numéros des tâches à charger</param>
        /// <returns>Objet chargé à partir de la description utilisateur</returns>
        public static CronTache[] LoadFromNo(ProgressTraitment LoadTraitment, IDbConnection SqlConnection, params string[] Nos)
        {
            List<CronTache> Objets = new List<CronTache>();
            // The numbers are inlined in an IN list, with quoting done by
            // StringSQL.GenerationINCote.
            SQLDirectReader loader = new SQLDirectReader(SqlConnection, "SELECT " + GetSQLFields("c") + " FROM crontab AS c WHERE c.no_crontab IN (" + StringSQL.GenerationINCote(Nos) + ")");
            loader.ContextReturnData = Objets;
            loader.DatasTraitment += new SQLDirectReader.DataTraitmentEventHandler(loadCronTache_DatasTraitment);
            loader.Execute(LoadTraitment);
            return Objets.ToArray();
        }
        private static void loadCronTache_DatasTraitment(SQLDirectReader Reader, SQLReaderResult SqlDataResult)
        {
            List<CronTache> Objets = (List<CronTache>)Reader.ContextReturnData;
            while (SqlDataResult.DataReader.Read())
            {
                // Lets a cancellation stop loading between rows.
                Reader.CancelCheck();
                try
                {
                    CronTache ctache = LoadCronFromDataReader(SqlDataResult.DataReader, "c");
                    Objets.Add(ctache);
                }
                catch { }
            }
        }
        /// <summary>
        /// Permet de charger une tâche cron à partir d'un IDataReader
        /// </summary>
        /// <param name="DataReader">Data reader</param>
        /// <param name="alias_crontab"></param>
        /// <returns>Objet crée</returns>
        public static CronTache LoadCronFromDataReader(IDataReader DataReader, string alias_crontab)
        {
            string operation = DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_operation"));
            // The instance type comes from the plug-in named in the operation column. If no
            // plug-in is found, ArgumentException is thrown before any other column is read.
            CronTache tache = CreateFromOperation(operation);
            tache.NoTache = DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_no_crontab"));
            tache.NoReplicateur = DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_no_rep_replicateur"));
            tache.NoProfil = DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_no_profil"));
            tache.Libelle = DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_libelle"));
            tache.Config = DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_args"));
            // The options column is stored as the integer value of the flags.
            tache.Flags = (CronTabOptions)DataReader.GetInt32(DataReader.GetOrdinal(alias_crontab + "_options"));
            tache.LastExecution = StringSQL.FromSQLUDateTime(DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_lastexecution")));
            tache.SendReportTo = DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_send_report_to"));
            // The arguments are passed in the overload's order: the weekday column comes before
            // the month.
            tache.SetDateString(
                DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_minutes")),
                DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_heures")),
                DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_jom")),
                DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_jos")),
                DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_mois")),
                DataReader.GetString(DataReader.GetOrdinal(alias_crontab + "_annee"))
            );
            // A last run older than the previous calendar year is moved to exactly one year ago,
            // so the next-run search does not start from an ancient or default date.
            if (tache.LastExecution.Year < DateTime.Now.Year - 1) tache.LastExecution = DateTime.Now.AddYears(-1);
            // This overrides the NextExecution that SetDateString computed from the current time.
            // It counts from the stored last run, so a slot missed while the service was stopped
            // comes out as already due.
            tache.NextExecution = tache.GetNextExecution(tache.LastExecution);
            return tache;
        }

        /// <summary>
        /// Met systématiquement à jour les tâches systèmes du réplicateur. Cette méthode est appelée à chaque connexion
        /// </summary>
        public static Instructions CreateCronTaskForNewRep(string No_Profil, string User, bool IsMaster)
        {
            Instructions instrs = new Instructions();
            CronTache cTache;

            cTache = new CronTache();
            cTache.PluginEntryName = "RepDaemon|RepDaemon.TachesCron.PurgeTempFiles";
            // OR keeps the default flags (SendOnlyWhenError, OSDInform) and adds the system-task
            // flag.
            cTache.Flags |= CronTabOptions.SystemTask;
            // Every day at 00:00.
            cTache.SetDateString("0", "0", "*", "*", "*", "*");
            cTache.NoProfil = No_Profil;
            cTache.Libelle = LoadPack.Translate("Purge du répertoire temporaire");
            instrs.Add(cTache.InstructionSave());

            if (IsMaster)
            {
                cTache = new CronTache();
                cTache.PluginEntryName = "RepDaemon|RepDaemon.TachesCron.SearchUpdate";
                cTache.Flags |= CronTabOptions.SystemTask | CronTabOptions.SendOnlyWhenError;
                cTache.SendReportTo = User;
                // Mondays at 06:00, since weekday 0 is Sunday, matching DayOfWeek. This task
                // exists only on the master.
                cTache.SetDateString("0", "6", "*", "1", "*", "*");
                cTache.NoProfil = No_Profil;
                cTache.Libelle = LoadPack.Translate("Recherche de mises à jour");
                instrs.Add(cTache.InstructionSave());
            }

            cTache = new CronTache();
            cTache.PluginEntryName = "RepDaemon|RepDaemon.TachesCron.RepostOperations";
            cTache.Flags |= CronTabOptions.SystemTask | CronTabOptions.SendOnlyWhenError;
            // Every day at 22:00.
            cTache.SetDateString("0", "22", "*", "*", "*", "*");
            cTache.NoProfil = No_Profil;
            cTache.Libelle = LoadPack.Translate("Remise en exploitation des opérations râtées");
            instrs.Add(cTache.InstructionSave());

            cTache = new CronTache();
            cTache.PluginEntryName = "RepDaemon|RepDaemon.TachesCron.BDDMaintenance";
            cTache.Flags |= CronTabOptions.SystemTask | CronTabOptions.SendOnlyWhenError;
            // Mondays at 07:00.
            cTache.SetDateString("0", "7", "*", "1", "*", "*");
            cTache.NoProfil = No_Profil;
            cTache.Libelle = LoadPack.Translate("Maintenance hebdomadaire de la base");
            instrs.Add(cTache.InstructionSave());

            return instrs;
        }
        /// <summary>
        /// Transmet la progression de la tâche au service selon les options d'affichage de la tâche
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="progression">Pourcentage de progression (borné entre 0 et 100)</param>
        private void SetProgression(ContexteReplicateur ctx, int progression)
        {
            // Clamps to the 0 to 100 range before it is pushed.
            if (progression > 100) progression = 100;
            if (progression < 0) progression = 0;
            // The global display takes precedence. The profile display is used only when the
            // global flag is off, and with neither flag nothing is pushed.
            if ((Flags & CronTabOptions.OSDInformGlobal) != 0)
            {
                ctx.Daemon.PushProgression(ctx.ProgressTraitment, FormatString.Style(Libelle), progression);
            }
            else if ((Flags & CronTabOptions.OSDInformProfil) != 0)
            {
                ctx.Daemon.PushProgression(ctx.ProgressTraitment, FormatString.Style(Libelle), NoProfil, progression);
            }
        }
        /// <summary>
        /// Créé une instance de l'objet CronTask en fonction du nom du plugin (ex: RepDaemon|RepDaemon.TachesCron.PurgeTempFiles)
        /// </summary>
        /// <param name="PluginEntryName"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException">Erreur avec l'opération indiquée</exception>
        public static CronTache CreateFromOperation(string PluginEntryName)
        {
            PluginCronTache pi = PluginManager.DefaultManager.SearchCronTaskByEntryName(PluginEntryName);
            if (pi == null) throw new ArgumentException(LoadPack.StringFormat("Le plugin «{0}» pour la tâche CRON souhaitée est introuvable !", PluginEntryName));
            CronTache T = Activator.CreateInstance(pi.CallEntry) as CronTache;
            if (T == null) throw new ArgumentException(LoadPack.StringFormat("Le plugin de la tâche cron «{0}» n'est pas correct ou n'a pas été trouvé !", pi.Name));
            // Sets the field directly rather than the property, so the plug-in information cached
            // under that name is not cleared.
            T._PluginEntryName = PluginEntryName;
            return T;
        }
        //##################################################Exécution
        /// <summary>
        /// Execute la tâche demandée
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="ServiceName">Nom du service</param>
        /// <returns>Message de résultat ou message d'erreur si c'est le cas</returns>
        public string Run(ContexteReplicateur ctx, string ServiceName)
        {
            CronTacheRunOutArgs oArgs = new CronTacheRunOutArgs();
            DateTime tBegin = DateTime.Now;
            try
            {
                // Forwards the general progress of the shared ProgressTraitment to the service
                // display of this task.
                ProgressStats.ChangeGeneralProgressionEventHandler stat = delegate(ProgressStats stat2, int perc)
                {
                    SetProgression(ctx, perc);
                };
                // Clears the steps left by a previous task on the same ProgressTraitment, so the
                // progress starts from zero.
                ctx.ProgressTraitment.Stats.ClearSteps();
                ctx.ProgressTraitment.Stats.ChangeGeneralProgression += stat;
                try
                {
                    SetProgression(ctx, 0);
                    // A refused right becomes an error result, like any exception from the task.
                    if (CanExecute(ctx) == false) throw new UEG_Exception(33554581);
                    // The lateness check applies only with DoNotIfInLate. Without that flag, a
                    // late task still runs.
                    if ((Flags & CronTabOptions.DoNotIfInLate) == 0 || InLate == false)
                    {
                        Run(ctx, oArgs);
                    }
                    else throw new Exception(LoadPack.Translate("Exécution de la tâche annulée car elle a plus d'une heure de retard sur l'horaire prévu"));
                }
                catch (Exception ex)
                {
                    oArgs.IsError = true;
                    // The whole exception text, with its stack trace, becomes the message reported
                    // and returned.
                    oArgs.Message = ex.ToString();
                }
                finally
                {
                    // Always ends at 100. The handler is removed so later tasks on the same
                    // ProgressTraitment do not report through this task.
                    SetProgression(ctx, 100);//prend en compte les progressions pour les tâches cron
                    ctx.ProgressTraitment.Stats.ChangeGeneralProgression -= stat;
                }
                DateTime tEnd = DateTime.Now;
                //#################################################Sauvegarde pour la prochaine éxecution
                if (NoTache != "")
                {
                    try
                    {
                        // The last run is the end time, not the start time, so the next slot is
                        // counted from the end of a long run.
                        LastExecution = DateTime.Now;
                        DateTime next = GetNextExecution(LastExecution);
                        Operation oper = new Operation();
                        RepGestionBase.Replication.Instruction instr = null;
                        // A year above 2000 is a real date. The sentinel means no future slot
                        // remains.
                        if (next.Year > 2000)//La mise à jour des bases ou un truc du genre
                        {
                            instr = new InstructionUpdate("crontab", new Field[2] { 
                                new Field("lastexecution", StringSQL.FormatSQLUDateTime(LastExecution)),
                                new Field("nextexecution", StringSQL.FormatSQLUDateTime(next))
                            }, NoTache);
                            instr.Erreur = false;//L'erreur en cas d'absence ne compte pas
                            instr.DNRAM = true;//Donc pas de ack
                        }
                        else//Aucune date de prochaine exécution! On fait du ménage
                        {
                            // With DeleteAfterExecution, a task with no future slot is removed
                            // from the table. Otherwise the sentinel date is stored.
                            if ((Flags & CronTabOptions.DeleteAfterExecution) != 0)
                            {
                                instr = new InstructionDelete("crontab", NoTache);
                                instr.Erreur = false;//La tâche peut ne pas exister
                            }
                            else
                            {
                                instr = new InstructionUpdate("crontab", new Field[2] { 
                                    new Field("lastexecution", StringSQL.FormatSQLUDateTime(LastExecution)),
                                    new Field("nextexecution", StringSQL.FormatSQLUDateTime(next))
                                }, NoTache);
                                instr.Erreur = false;//L'erreur en cas d'absence ne compte pas
                                instr.DNRAM = true;//Donc pas de ack
                            }
                        }
                        oper.Instructions.Add(instr);
                        // A failure to save only marks the result as an error. The report below is
                        // still sent.
                        oper.TraitementOperation(ctx);
                    }
                    catch (Exception e)
                    {
                        oArgs.IsError = true;
                        oArgs.Message = LoadPack.Translate("Erreur à la sauvegarde de la prochaine éxécution de la tâche !") + "\n\n" + e.ToString();
                        ctx.Logs.Error(e, "Erreur à la sauvegarde de la prochaine éxécution de la tâche !");
                    }
                }
                //#################################################On vérifie s'il doit y avoir un reporting
                if (SendReportTo != null && SendReportTo != "")
                {
                    // Without SendOnlyWhenError every run is reported. With it, only runs that
                    // failed are reported.
                    if ((Flags & CronTabOptions.SendOnlyWhenError) == 0 || oArgs.IsError)
                    {
                        //Création du code HTML
                        StringBuilder body = new StringBuilder();
                        body.AppendLine("<p class=\"salutations\">");
                        body.AppendLine(LoadPack.Translate("Bonjour,"));
                        body.AppendLine("</p>");
                        body.AppendLine("<p>");
                        body.AppendLine(LoadPack.Translate("Vous recevez ce message pour vous prévenir que conformément à votre demande,"));
                        body.AppendLine(LoadPack.StringFormat("la tâche «{0}» a été exécutée sur {1}. ", Libelle, ServiceName));
                        body.AppendLine("</p>");
                        if (oArgs.Message != "")
                        {
                            body.AppendLine("<p>");
                            if (oArgs.IsError) body.AppendLine(LoadPack.Translate("La tâche a renvoyé les erreurs suivantes :"));
                            else body.AppendLine(LoadPack.Translate("La tâche a renvoyé les informations suivantes :"));
                            body.AppendLine("</p>");
                            body.AppendLine("<code>");
                            // The message is inserted as is, with only its line breaks turned into
                            // <br/>.
                            body.AppendLine(oArgs.Message.Replace("\n", "<br/>"));
                            body.AppendLine("</code>");
                        }
                        else
                        {
                            body.AppendLine("<p>");
                            body.AppendLine(LoadPack.Translate("La tâche n'a pas renvoyé d'information, ce qui signifie le plus souvent qu'elle s'est terminée sans erreur."));
                            body.AppendLine("</p>");
                        }
                        body.AppendLine();
                        DateTime next = GetNextExecution(DateTime.Now);
                        // The next-run and duration notes appear only when a future slot exists.
                        if (next.Year > 2000)
                        {
                            body.AppendLine("<p class=\"notes\">");
                            body.AppendLine(LoadPack.StringFormat("Pour information, cette tâche a été planifiée pour s'exécuter de nouveau le {0} à {1}, heure locale du service.", next.ToLongDateString(), next.ToShortTimeString()));
                            body.AppendLine("</p>");
                            body.AppendLine("<p class=\"notes\">");
                            body.AppendLine(LoadPack.StringFormat("La tâche a été effectuée en {0}.", LoadPack.FormatDuration(tEnd - tBegin)));
                            body.AppendLine("</p>");
                        }
                        body.AppendLine();
                        body.AppendLine("<div class=\"sign\"><p class=\"name\">");
                        body.AppendLine(LoadPack.Translate("Le planificateur de tâches."));
                        body.AppendLine("</p>");

                        UMessage msg = new UMessage();
                        // The whole SendReportTo string is passed to AddRecipients as given.
                        msg.AddRecipients(SendReportTo);
                        msg.BigBody = body.ToString();
                        msg.Subject = LoadPack.StringFormat("Tâche «{0}» finie !", Libelle);
                        if (oArgs.Attachments != null)
                        {
                            // Adds the attachments collected by the task during Run.
                            foreach (UMessageAttachment atta in oArgs.Attachments) msg.AddAttachment(atta, "", UMessageAttachmentZipMethod.Auto, null);
                        }
                        msg.Send(ctx, null);
                    }
                }
            }
            finally
            {
                DateTime t = DateTime.Now;
                // The search starts one minute after the current minute, and GetNextExecution adds
                // one more. A run ending at 10:37:20 therefore schedules the next run no earlier
                // than 10:39, so the minute that just ran cannot be picked again.
                NextExecution = GetNextExecution(new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, 0).AddMinutes(1));
            }
            // Returns the error text when the task failed, or the task's own message, which may be
            // empty.
            return oArgs.Message;
        }

        /// <summary>
        /// Execute une tache cron : cette méthode doit etre surchargée
        /// </summary>
        /// <param name="ctx"></param>
        /// <param name="OutArgs">Informations spécifiques renvoyées à l'appelant</param>
        /// <exception cref="Exception">En cas d'erreur : le message de retour est la description de l'exception</exception>
        protected virtual void Run(ContexteReplicateur ctx, CronTacheRunOutArgs OutArgs)
        {
        }

        /// <summary>
        /// Permet de controler les droits associés au connecté en rapport avec la tâche à exécuter. Par exemple la tâche «Sauvegarde» sera autorisée avec les droits sauvegarde incrémentale ou complète. Si la méthode renvoie faux ou fausse alors une exception antilope est levée avec un message indiquant que l'utilisateur ne peut exécuter cette tâche (droits insuffisants)
        /// Le comportement de base est de tester le plugin PluginCronTask.Control
        /// </summary>
        /// <param name="ctx"></param>
        /// <returns></returns>
        protected virtual bool CanExecute(ContexteReplicateur ctx)
        {
            // The getter throws rather than returning null, so a missing plug-in stops the run
            // through the catch in Run.
            if (PluginInfos == null) return true;
            if (PluginInfos.Control(ctx.Daemon.Licence, ctx.Rights) == false) return false;
            return true;
        }

        /// <summary>
        /// Renvoie une instruction permettant d'enregistrer cette tâche cron associée au profil propriétaire dans la base
        /// </summary>
        /// <returns></returns>
        public Instruction InstructionSave()
        {
            Field[] fds = new Field[] { 
                new Field("no_profil", NoProfil), 
                new Field("no_rep_replicateur", NoReplicateur), 
                new Field("libelle", Libelle.ToLower ()), 
                new Field("minutes", PutBloc(_Minutes)), 
                new Field("heures", PutBloc(_Heures)), 
                new Field("jom", PutBloc(_Jours)),
                new Field("mois", PutBloc(_Mois)),
                new Field("annee", PutBloc(_Annee)),
                new Field("jos", PutBloc(_JdS)),
                new Field("operation", _PluginEntryName),
                new RefXMLField("args", Config),
                new Field("options", Convert.ToString((int)Flags)), 
                new Field("send_report_to", SendReportTo), 
                new Field("nextexecution", StringSQL.FormatSQLUDateTime(GetNextExecution(DateTime.Now))), 
                new Field("lastexecution", StringSQL.FormatSQLUDateTime(DateTime.Now)) 
            };
            // An empty number means the task is not in the table yet, so an insert is made.
            // Otherwise the existing row is updated.
            if (NoTache == "")
                return new InstructionInsert("crontab", fds);
            else
                return new InstructionUpdate("crontab", fds, NoTache);
        }

        /// <summary>
        /// Renvoie l'instruction pour supprimer cette tâche cron
        /// </summary>
        /// <param name="Quarantaine">Numéro du profil place en quarantaine (identique à celui de la tache si on est le propriétaire de la tâche)</param>
        /// <returns></returns>
        public Instruction InstructionDelete(string Quarantaine)
        {
            return InstructionDelete(NoTache, Quarantaine);
        }
        /// <summary>
        /// Renvoie l'instruction pour supprimer cette tâche cron et aller la mettre directement dans la quarantaine du profil propriétaire
        /// </summary>
        /// <returns></returns>
        public Instruction InstructionDelete()
        {
            TypeQuarantaine quarantaine = TypeQuarantaine.Source;
            // Always goes into the quarantine of the source profile.
            return new InstructionQuarantaine("crontab", NoTache, quarantaine);
        }
        /// <summary>
        /// Permet de créer une instruction de suppression avec quarantaine pour une tâche cron en spécifiant dynamiquement le numéro de tâche et pas forcément celui de l'objet courant
        /// </summary>
        /// <param name="numero">Numéro de la tâche cron cible</param>
        /// <param name="Quarantaine">Numéro du profil de quarantaine (idem si le destinataire est aussi le propriétaire de la tâche)</param>
        /// <returns></returns>
        public static Instruction InstructionDelete(string numero, string Quarantaine)
        {
            TypeQuarantaine quarantaine = TypeQuarantaine.Source;
            // "0" selects the source (owner) quarantine. Any other profile number selects the
            // target quarantine.
            if (Quarantaine != "0") quarantaine = TypeQuarantaine.Target;
            return new InstructionQuarantaine("crontab", numero, quarantaine);
        }
    } ;
}
