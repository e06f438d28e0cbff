using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using LoadResources;

namespace logger
{
    /// <summary>Niveau d'une ligne de journal.</summary>
    public enum LogLevel
    {
        DEBUG,
        INFO,
        WARNING,
        ERROR,
        CRITICAL,
        AUDIT
    }

    /// <summary>
    /// Journal de l'application. Chaque ligne est gardée en mémoire et, si le journal a un
    /// dossier, écrite dans le fichier du jour (LogFile) : "date TAB niveau TAB processus TAB texte".
    /// Les lignes AUDIT portent en plus une signature RSA/SHA1 qui couvre la ligne et la signature
    /// de l'audit précédent : la chaîne révèle une ligne modifiée ou retirée.
    /// </summary>
    public class ULog : IDisposable
    {
        private static ULog _AppLog;
        private static readonly object _StaticLock = new object();

        /// <summary>Journal du programme, dans le dossier Logs à côté de l'exécutable.</summary>
        public static ULog AppLog
        {
            get
            {
                lock (_StaticLock)
                {
                    if (_AppLog == null)
                        _AppLog = new ULog(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs"), 0, null);
                    return _AppLog;
                }
            }
            set
            {
                lock (_StaticLock) _AppLog = value;
            }
        }

        [ThreadStatic] private static Stack<LogProcess> _Processes;

        private readonly object _Lock = new object();
        private readonly List<ULogParsedLine> _Lines = new List<ULogParsedLine>();
        private readonly AsymmetricAlgorithm _SignKey;
        private LogFile _File;
        private byte[] _LastSign;

        /// <summary>Dossier des fichiers (null : journal en mémoire seulement).</summary>
        public readonly string LogPath;
        /// <summary>Numéro de la machine, porté par les fichiers.</summary>
        public readonly int NUR;

        /// <summary>Journal en mémoire seulement.</summary>
        public ULog()
        {
        }

        /// <summary>Journal écrit dans logPath ; les audits sont signés avec signKey s'il est donné.</summary>
        public ULog(string logPath, int NUR, AsymmetricAlgorithm signKey)
        {
            LogPath = logPath;
            this.NUR = NUR;
            _SignKey = signKey;
        }

        /// <summary>Lignes écrites par ce journal depuis sa création.</summary>
        public List<ULogParsedLine> Lines
        {
            get { lock (_Lock) return new List<ULogParsedLine>(_Lines); }
        }

        /// <summary>Nombre de lignes du niveau donné.</summary>
        public int Count(LogLevel level)
        {
            lock (_Lock) return _Lines.FindAll(l => l.Level == level).Count;
        }

        /// <summary>Écrit une ligne du niveau donné.</summary>
        public void Write(LogLevel level, string msg, params object[] args)
        {
            string text = msg;
            if (args != null && args.Length > 0)
            {
                try
                {
                    text = LoadPack.StringFormat(msg, args);
                }
                catch (FormatException)
                {
                    text = msg + " " + string.Join(" ", Array.ConvertAll(args, a => Convert.ToString(a)));
                }
            }
            text = (text ?? "").Replace("\r", "").Replace("\n", "\\n").Replace("\t", " ");
            LogProcess lp = CurrentProcess;
            string process = lp == null ? "" : lp.Name.Replace("\t", " ");
            lock (_Lock)
            {
                DateTime now = DateTime.Now;
                string body = ULogParsedLine.FormatBody(now, level, process, text);
                OpenFile(now);
                byte[] sign = null;
                if (level == LogLevel.AUDIT && _SignKey != null)
                {
                    sign = ULogParsedLine.Sign(_SignKey, _LastSign, body);
                    _LastSign = sign;
                }
                string line = sign == null ? body : body + "\t" + Convert.ToBase64String(sign);
                _Lines.Add(new ULogParsedLine(line, _Lines.Count + 1, null));
                WriteToFile(now, line);
            }
            if (level >= LogLevel.ERROR) Trace.WriteLine(text, level.ToString());
        }

        /// <summary>Ouvre le fichier du jour ; au changement de jour, l'ancien est verrouillé et signé.</summary>
        private void OpenFile(DateTime now)
        {
            if (LogPath == null) return;
            try
            {
                if (_File != null && !_File.IsOkayFor(now))
                {
                    _File.Lock(_SignKey, now);
                    _File.Close();
                    _File = new LogFile(LogPath, NUR, now, _File.Cpt + 1);
                    _LastSign = _File.LastSign;
                }
                if (_File == null)
                {
                    Directory.CreateDirectory(LogPath);
                    _File = OpenLast(now);
                    _LastSign = _File.LastSign;
                }
            }
            catch (IOException ex)
            {
                Trace.WriteLine(ex.Message, "ULog");
            }
            catch (UnauthorizedAccessException ex)
            {
                Trace.WriteLine(ex.Message, "ULog");
            }
        }

        private void WriteToFile(DateTime now, string line)
        {
            if (_File == null) return;
            try
            {
                _File.OpenForWrite();
                _File.LogStream.WriteLine(line);
                _File.LogStream.Flush();
            }
            catch (IOException ex)
            {
                Trace.WriteLine(ex.Message, "ULog");
            }
        }

        /// <summary>Reprend le dernier fichier du dossier s'il est du jour et ouvert, sinon en crée un.</summary>
        private LogFile OpenLast(DateTime now)
        {
            LogFile last = null;
            foreach (string f in Directory.GetFiles(LogPath, "*.log"))
            {
                LogFile lf = LogFile.CreateFromFilename(NUR, f);
                if (lf != null && (last == null || lf.Cpt > last.Cpt)) last = lf;
            }
            if (last == null) return new LogFile(LogPath, NUR, now, 1);
            if (last.IsOkayFor(now)) return last;
            last.Lock(_SignKey, now);
            last.Close();
            return new LogFile(LogPath, NUR, now, last.Cpt + 1);
        }

        /// <summary>Fichier du jour en cours d'écriture (null en mémoire).</summary>
        public string CurrentFilename
        {
            get { lock (_Lock) return _File == null ? null : _File.Filename; }
        }

        public void Debug(string msg, params object[] args) { Write(LogLevel.DEBUG, msg, args); }
        public void Info(string msg, params object[] args) { Write(LogLevel.INFO, msg, args); }
        public void Warning(string msg, params object[] args) { Write(LogLevel.WARNING, msg, args); }
        public void Error(string msg, params object[] args) { Write(LogLevel.ERROR, msg, args); }
        public void Critical(string msg, params object[] args) { Write(LogLevel.CRITICAL, msg, args); }
        /// <summary>Ligne d'audit, signée.</summary>
        public void Audit(string msg, params object[] args) { Write(LogLevel.AUDIT, msg, args); }

        private NF525Logs _NF525;

        /// <summary>Les événements d'audit fiscal (NF525), écrits en lignes AUDIT signées.</summary>
        public NF525Logs NF525
        {
            get { return _NF525 ?? (_NF525 = new NF525Logs(this)); }
        }

        public void Warning(Exception e) { Write(LogLevel.WARNING, FormatException(e, null)); }
        public void Warning(Exception e, string msg) { Write(LogLevel.WARNING, FormatException(e, msg)); }
        public void Error(Exception e) { Write(LogLevel.ERROR, FormatException(e, null)); }
        public void Error(Exception e, string msg) { Write(LogLevel.ERROR, FormatException(e, msg)); }
        public void AddError(Exception e) { Error(e); }
        public void AddCritical(Exception e) { Write(LogLevel.CRITICAL, FormatException(e, null)); }

        /// <summary>Texte d'une erreur et de ses causes, précédé du contexte s'il est donné.</summary>
        public string FormatException(Exception e, string context)
        {
            StringBuilder s = new StringBuilder();
            if (!string.IsNullOrEmpty(context)) s.Append(context).Append(" : ");
            for (Exception x = e; x != null; x = x.InnerException)
            {
                if (x != e) s.Append(" <- ");
                s.Append(x.GetType().Name).Append(" : ").Append(x.Message);
            }
            if (e != null && e.StackTrace != null) s.Append("\n").Append(e.StackTrace);
            return s.ToString();
        }

        #region Processus
        private LogProcess CurrentProcess
        {
            get
            {
                if (_Processes == null) return null;
                foreach (LogProcess lp in _Processes)
                    if (lp._Logs == this && !lp._Disposed) return lp;
                return null;
            }
        }

        /// <summary>Ouvre un processus : les lignes suivantes de ce fil portent son nom.</summary>
        public LogProcess Do(string name, params object[] args)
        {
            LogProcess lp = new LogProcess();
            lp._Logs = this;
            lp.Name = args != null && args.Length > 0 ? LoadPack.StringFormat(name, args) : name;
            lp.Args = args;
            lp.StartTime = DateTime.UtcNow.Ticks;
            if (_Processes == null) _Processes = new Stack<LogProcess>();
            _Processes.Push(lp);
            return lp;
        }

        /// <summary>Ouvre un processus et écrit son début.</summary>
        public LogProcess DoAndLog(string name, params object[] args)
        {
            LogProcess lp = Do(name, args);
            Info(LoadPack.StringFormat("Début : {0}", lp.Name));
            return lp;
        }

        /// <summary>Change l'étape du processus courant, et l'écrit.</summary>
        public void DoStep(string msg, params object[] args)
        {
            LogProcess lp = CurrentProcess;
            if (lp != null)
            {
                lp.Step = msg;
                lp.StepArgs = args;
            }
            Info(msg, args);
        }

        /// <summary>Ferme le processus (par LogProcess.Dispose) et écrit sa durée.</summary>
        public void EndDo(LogProcess lp)
        {
            lp._Disposed = true;
            Info(LoadPack.StringFormat("Fin : {0} ({1} ms)", lp.Name, lp.ChronoMS()));
            if (_Processes != null && _Processes.Contains(lp))
            {
                while (_Processes.Count > 0 && _Processes.Peek()._Disposed) _Processes.Pop();
            }
        }
        #endregion

        /// <summary>Ferme le fichier en cours.</summary>
        public void Dispose()
        {
            lock (_Lock)
            {
                if (_File != null) _File.Close();
                _File = null;
            }
        }

        /// <summary>
        /// Relit un fichier de journal et vérifie la chaîne des signatures avec la clé publique :
        /// rend la liste des lignes, chacune marquée SignatureValide ; la signature finale
        /// (« * SIGN : », posée à la fermeture du jour) est vérifiée sur tout ce qui la précède.
        /// </summary>
        public static List<ULogParsedLine> ReadFile(string filename, AsymmetricAlgorithm publicKey, out bool fileSignOk)
        {
            List<ULogParsedLine> lines = new List<ULogParsedLine>();
            fileSignOk = false;
            byte[] previous = null;
            SHA1Managed sha = new SHA1Managed();
            MemoryStream content = new MemoryStream();
            StreamWriter hashed = new StreamWriter(content);
            int n = 0;
            foreach (string line in File.ReadAllLines(filename, Encoding.UTF8))
            {
                n++;
                if (line.StartsWith("* SIGN : "))
                {
                    hashed.Flush();
                    byte[] hash = sha.ComputeHash(content.ToArray());
                    RSAPKCS1SignatureDeformatter d = new RSAPKCS1SignatureDeformatter(publicKey);
                    d.SetHashAlgorithm("SHA1");
                    try { fileSignOk = d.VerifySignature(hash, Convert.FromBase64String(line.Substring(9))); }
                    catch (FormatException) { fileSignOk = false; }
                    continue;
                }
                hashed.WriteLine(line);
                if (line.StartsWith("* ")) continue;
                ULogParsedLine p = new ULogParsedLine(line, n, filename);
                if (p.Level == LogLevel.AUDIT)
                {
                    p.SignatureValide = p.Signature != null && ULogParsedLine.Verify(publicKey, previous, p.Body, p.Signature);
                    previous = p.Signature;
                }
                lines.Add(p);
            }
            return lines;
        }
    }

    /// <summary>Événements d'audit fiscal (NF525) : code de l'événement, libellé, détail.</summary>
    public class NF525Logs
    {
        private readonly ULog _Log;

        internal NF525Logs(ULog log)
        {
            _Log = log;
        }

        private void Audit(int code, string evenement, string detail, object donnees)
        {
            string texte = LoadPack.StringFormat("NF525 {0} {1} : {2}", code, evenement, detail);
            if (donnees != null) texte += " [" + Convert.ToString(donnees, CultureInfo.InvariantCulture) + "]";
            _Log.Audit(texte);
        }

        /// <summary>Événement 140 : importation de données.</summary>
        public void Audit140_ImportationDonnees(string detail, object donnees)
        {
            Audit(140, "Importation de données", detail, donnees);
        }
    }

    /// <summary>Le journal partagé du produit.</summary>
    public static class PolarisLogs
    {
        public static ULog logs
        {
            get { return ULog.AppLog; }
        }
    }
}
