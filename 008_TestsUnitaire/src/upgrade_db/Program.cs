/*
 * Upgrades a local PostgreSQL installation that backs a replication service on Windows, either as
 * an in-place minor install or as a move to a new major-version directory with data migration.
 * Main parses options with GetUpgradeArgs and resolves source and target directories with
 * GetUpgradeParams, which uses GetVersionToInstall, Is64BitsExe and, as a last resort, a folder
 * picker. It then checks services through WMI, disk space, config and ports, sets one fresh random
 * password everywhere, installs or reuses the target cluster, stops the replication service, runs
 * DataMigrator, swaps ports, saves the replication XML config and restarts services. Progress goes
 * to both the console and upgrade.log. ArgumentNullException is the "nothing to do" signal that
 * Main turns into exit code -1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LoadResources;
using NetworkLayer.Utilitaires;
using RepClient;
using TemplateObjet;

using NpgsqlTypes;
using Npgsql;


namespace upgrade_db
{
    /// <summary>
    /// Has no instance state; data passes between the static methods through UpgradeDbArgs,
    /// UpgradeParams and Main's locals.
    /// </summary>
    public class DatabaseUpgrader
    {
        /// <summary>
        /// Command-line options as read by GetUpgradeArgs; each field keeps its default when its
        /// key is missing or its value does not parse.
        /// </summary>
        public class UpgradeDbArgs
        {
            /// <summary>
            /// Set only when the pgPath value is an existing directory, and then always ends with a
            /// directory separator so it can match the dictionary keys built in GetUpgradeParams.
            /// </summary>
            public string CurrentPgPath = "";
            /// <summary>
            /// Compared to detected versions on three components (major.minor.build), so a fourth
            /// component given here is ignored.
            /// </summary>
            public Version ToUpgradeVersion = null;
            /// <summary>
            /// Set by minor=1; Main then takes the "nothing to do" exit whenever a full data
            /// migration would be needed.
            /// </summary>
            public bool MinorOnly = false;
            /// <summary>
            /// Set by resync=1; turns off data migration and makes Main ask each replication
            /// instance to resynchronise locally instead.
            /// </summary>
            public bool Resync = false;
            /// <summary>
            /// Built from a raw tick count; MinValue means no wait. Main hides the console and
            /// sleeps until this time after all checks but before any change is made.
            /// </summary>
            public DateTime WaitUntil = DateTime.MinValue;
        }

        /// <summary>
        /// Plan built by GetUpgradeParams and read by Main to drive installation, migration and
        /// cleanup.
        /// </summary>
        public class UpgradeParams
        {
            /// <summary>
            /// Source cluster directory; always ends with a separator once GetUpgradeParams
            /// returns.
            /// </summary>
            public string CurrentPgPath = "";
            /// <summary>
            /// Target directory: the same as CurrentPgPath for a minor install, otherwise Program
            /// Files\PostgreSQL\&lt;major.minor&gt; on the source's drive.
            /// </summary>
            public string NewPgPath = "";
            /// <summary>
            /// Local installer found by GetVersionToInstall, or empty, in which case Main downloads
            /// one before installing.
            /// </summary>
            public string SetupPath = "";
            /// <summary>
            /// Overwritten by GetVersionToInstall with the OS bitness and compared with the bitness
            /// of the source pg_config.exe to decide whether an in-place install is possible.
            /// </summary>
            public bool Install64b = true;
            /// <summary>
            /// Version of the installer to use, parsed from its file name by
            /// GetVersionFromInstallerName.
            /// </summary>
            public Version NewVersion = null;
            /// <summary>
            /// Cleared when the target directory is already a detected installation; Main then
            /// reads that cluster's own port instead of running an installer.
            /// </summary>
            public bool HaveToInstall = true;
            /// <summary>
            /// Set only after a download, so a downloaded installer is removed after use while a
            /// local one found on disk is kept.
            /// </summary>
            public bool DeleteSetupAfter = false;
            /// <summary>
            /// True when source and target share major.minor and bitness; the install then happens
            /// in place, with no data migration, no port swap and no removal of the old
            /// installation.
            /// </summary>
            public bool IsMinorInstall = false;
        }

        /// <summary>
        /// Windows service name and the account it runs under, read from WMI.
        /// </summary>
        public class ServiceInfos
        {
            public string ServiceName;
            /// <summary>
            /// For PostgreSQL services this is StartName without its first two characters, e.g.
            /// ".\postgres" becomes "postgres"; for the replication service it is the raw
            /// StartName.
            /// </summary>
            public string Owner;

            public ServiceInfos(string ServiceName, string Owner)
            {
                this.ServiceName = ServiceName;
                this.Owner = Owner;
            }
        }

        /// <summary>
        /// Describes a downloaded installer; Main reads only FileName from it.
        /// </summary>
        public class InstallerInfos
        {
            public string FileName;
            /// <summary>
            /// Major.minor string, e.g. "9.6" for version 9.6.2.
            /// </summary>
            public string MajorVersion;
            public bool DeleteAfterInstall;
            public bool Is64Bits;

            public InstallerInfos(string FileName, string MajorVersion, bool DeleteAfterInstall, bool Is64Bits)
            {
                this.FileName = FileName;
                this.MajorVersion = MajorVersion;
                this.DeleteAfterInstall = DeleteAfterInstall;
                this.Is64Bits = Is64Bits;
            }
        }

        /// <summary>
        /// Pairs a file name with its size in bytes.
        /// </summary>
        public class FileInf
        {
            public string FileName;
            public long FileSize;

            public FileInf(string FileName, long FileSize)
            {
                this.FileName = FileName;
                this.FileSize = FileSize;
            }
        }

        /// <summary>
        /// Turns "key=value" arguments into a dictionary. An argument with no usable "=" is kept as
        /// a bare value, and the last such value becomes pgPath unless pgPath was given explicitly.
        /// </summary>
        private static Dictionary<string, string> GetArgs(string[] args)
        {
            Dictionary<string, string> _Args = new Dictionary<string, string>();

            string val = "";
            if (args.Length > 0)
            {
                foreach (var Arg in args)
                {
                    // An "=" at index 0 or 1, or no "=" at all, makes the argument a bare value.
                    int i = Arg.IndexOf('=');
                    if (i > 1)
                    {
                        // The split happens at every "=", so only the text up to a second "=" is
                        // kept, e.g. "a1=b=c" stores "b"; a repeated key makes Add throw.
                        string[] splitted = Arg.Split('=');
                        _Args.Add(splitted[0], splitted[1]);
                    } else
                        val = Arg;
                }
            }

            // Fix for file drag and drop
            if (val != "" && !_Args.ContainsKey("pgPath"))
                _Args.Add("pgPath", val);
            
            return _Args;
        }

        /// <summary>
        /// Prefers the newest installer in the working directory when its version is at least
        /// LoadPack.PostgreSQL_Conseillee, and then sets SetupPath. Otherwise it asks the download
        /// endpoint only for the file name and leaves SetupPath empty, so Main downloads the file
        /// later.
        /// </summary>
        public static void GetVersionToInstall(StreamWriter log, UpgradeParams Params)
        {
            bool is64b = OsVersionHelper.Is64BitOperatingSystem();
            Params.Install64b = is64b;

            string ver64 = "";
            if (is64b)
                ver64 = "?get64bits=1";
            else
                ver64 = "?get64bits=0";


            // On 64-bit systems the search pattern becomes "postgresql-*x64*.exe", so only x64
            // installers match; on 32-bit systems every "postgresql-*.exe" matches.
            string _64bit_fn_suffix = string.Empty;
            if (is64b)
                _64bit_fn_suffix = "x64*";

            List<string> installerFiles = new List<string>();

            installerFiles.AddRange(Directory.GetFiles(Directory.GetCurrentDirectory(), "postgresql-*" + _64bit_fn_suffix + ".exe", SearchOption.TopDirectoryOnly));
            // Sorted with NaturalComparer.Comp and then reversed, so index 0 is taken as the
            // newest installer.
            installerFiles.Sort(NaturalComparer.Comp);
            installerFiles.Reverse();

            if (installerFiles.Count > 0)
            {
                Version fileversion = GetVersionFromInstallerName(Path.GetFileName(installerFiles[0]));

                // A local installer older than LoadPack.PostgreSQL_Conseillee is ignored and the
                // network is queried instead.
                if (fileversion >= LoadPack.PostgreSQL_Conseillee)
                {
                    Log(log, "La version à installer à étée trouvée sur le disque");
                    Params.SetupPath = installerFiles[0];
                    Params.NewVersion = fileversion;
                    return;
                }
            }

            // Only the advertised file name is used here; the version parsed from it sets
            // NewVersion, and the file itself is fetched by _DownloadPgSql.
            HttpFileInfos FileInfos = HttpClient.GetFileInfos("http://files.example/sgbdm.php" + ver64);
            Version newVersion = GetVersionFromInstallerName(FileInfos.FileName);
            Params.NewVersion = newVersion;
            Log(log, "La version à installer va être téléchargée");
        }

        /// <summary>
        /// Reads the PE header of an executable: it checks the MZ magic, follows e_lfanew to the PE
        /// signature and reads the COFF machine field. It returns true for AMD64 and false for
        /// I386, and throws ArgumentException for any other machine or a file that does not start
        /// with MZ. Callers pass bin\pg_config.exe, so this gives the bitness of the installed
        /// PostgreSQL build, not of the OS.
        /// </summary>
        public static bool Is64BitsExe(string ExePath)
        {
            using (FileStream fStream = File.Open(ExePath, FileMode.Open, FileAccess.Read))
            {
                using (BinaryReader bReader = new BinaryReader(fStream))
                {
                    if (bReader.ReadUInt16() == 23117) //check the MZ signature
                    {
                        fStream.Position = 0x3C; //seek to e_lfanew.
                        fStream.Position = bReader.ReadUInt32() + 4; //Move past the PE signature to the machine type.
                        ushort machineType = bReader.ReadUInt16(); //Read the machine type.
                        if (machineType == 34404)
                            return true; //AMD64 = 0x8664
                        else if (machineType == 332)
                            return false; //I386 = 0x014c
                        else if (machineType == 512)
                            throw new ArgumentException(); //IA64 = 0x0200
                        else
                            throw new ArgumentException();
                    }
                    else
                        throw new ArgumentException();
                }
            }
        }

        /// <summary>
        /// Removes "postgresql-" and keeps the leading run of digits and dots, e.g.
        /// "postgresql-9.6.2-1-windows-x64.exe" gives 9.6.2. Version.Parse throws when that run is
        /// empty, is a single number such as "10", or ends with a dot.
        /// </summary>
        public static Version GetVersionFromInstallerName(string InstallerName)
        {
            string VersionStr = InstallerName.Replace("postgresql-", "");
            VersionStr = new string(VersionStr.TakeWhile((c) => c == '.' || Char.IsDigit(c)).ToArray());
            return Version.Parse(VersionStr);
        }

        /// <summary>
        /// Gets the upgrade arguments from the command line params and pack
        /// other decisional arguments passed by command line.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static UpgradeDbArgs GetUpgradeArgs(String[] args)
        {
            UpgradeDbArgs _Args = new UpgradeDbArgs();

            var Args = GetArgs(args);

            // A pgPath that is not an existing directory is dropped silently, and the folder
            // picker may be used later.
            if (Args.ContainsKey("pgPath"))
            {
                string val = Args["pgPath"];
                if (Directory.Exists(val))
                {
                    _Args.CurrentPgPath = val;
                    if (!_Args.CurrentPgPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        _Args.CurrentPgPath += Path.DirectorySeparatorChar;
                }
            }

            if (Args.ContainsKey("minor"))
            {
                // Only the exact string "1" sets the flag; "true" or "yes" leave it false.
                if (Args["minor"]=="1")
                    _Args.MinorOnly = true;
            }
            if (Args.ContainsKey("resync"))
            {
                if (Args["resync"]=="1")
                    _Args.Resync = true;
            }
            if (Args.ContainsKey("toUpgradeVersion"))
            {
                string val = Args["toUpgradeVersion"];

                Version ver;
                // A value that does not parse is ignored, leaving ToUpgradeVersion null so no
                // version constraint applies.
                if (Version.TryParse(val, out ver))
                    _Args.ToUpgradeVersion = ver;
            }
            if (Args.ContainsKey("wait-until"))
            {
                long ticks;
                // The value is a DateTime tick count in 100-nanosecond units; a non-numeric value
                // means no wait.
                if (long.TryParse(Args["wait-until"], out ticks))
                    _Args.WaitUntil = new DateTime(ticks);
            }
            return _Args;
        }

        /// <summary>
        /// Returns the upgrade params, containing the path of the old Cluster (source)
        /// and the new Cluster (target).
        /// </summary>
        /// <param name="UpgradeArgs"></param>
        /// <returns></returns>
        public static UpgradeParams GetUpgradeParams(StreamWriter log, UpgradeDbArgs UpgradeArgs)
        {
            UpgradeParams Params = new UpgradeParams();

            // Every subdirectory of PostgreSQL under Program Files is a candidate; a directory
            // whose version cannot be read is left out of the dictionary.
            List<string> detectedPgSql = _DetectPgSql();
            Dictionary<string, Version> dico_PgSql_Versions = new Dictionary<string, Version>(detectedPgSql.Count);

            // we check version number
            foreach (string _path in detectedPgSql)
            {
                string path = _path;
                // Keys always end with a separator so that lookups with paths from arguments or
                // from the folder picker compare equal.
                if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    path += Path.DirectorySeparatorChar;

                Version ver = PostgreSqlUtils.ReadVersionFromBaseDir(path);
                if (ver != null)
                    dico_PgSql_Versions.Add(path, ver);
            }

            Log(log, string.Format("Detection de {0} versions installées", dico_PgSql_Versions.Count));

            // we get the next version to install
            GetVersionToInstall(log, Params);

            // Selection order: a single detected installation wins, then an explicit pgPath that
            // was detected, then a unique match on toUpgradeVersion, and finally the folder
            // picker.
            if (dico_PgSql_Versions.Count == 1) // If there is only one PostgreSql version installed, than we will upgrade this one.
            {
                string CurrentPath = dico_PgSql_Versions.First().Key;
                Version CurrentVer = dico_PgSql_Versions[CurrentPath];

                // With only one installation, a requested version that differs on
                // major.minor.build stops the upgrade rather than upgrading something else.
                if (UpgradeArgs.ToUpgradeVersion != null && CurrentVer.ToString(3) != UpgradeArgs.ToUpgradeVersion.ToString(3))
                    throw new ArgumentException("La version de PostgreSQL trouvée ne corresponds pas à celle demandée !");

                Params.CurrentPgPath = CurrentPath;

                // Bitness of the installed server, read from its pg_config.exe.
                bool is64b = Is64BitsExe(CurrentPath + @"bin" + Path.DirectorySeparatorChar + "pg_config.exe");

                // Same major.minor and same bitness means an in-place minor install, e.g. 9.6.2 to
                // 9.6.5 on x64. An installed version equal to or newer than the new one throws
                // ArgumentNullException, which Main reports as nothing to do.
                if (CurrentVer.ToString(2) == Params.NewVersion.ToString(2) && Params.Install64b == is64b)
                {
                    if (CurrentVer >= Params.NewVersion)
                        throw new ArgumentNullException();

                    Params.IsMinorInstall = true;
                    Params.NewPgPath = CurrentPath;
                }
                else
                    Params.NewPgPath = Path.GetPathRoot(CurrentPath) + "Program Files" + Path.DirectorySeparatorChar + "PostgreSQL" + Path.DirectorySeparatorChar + Params.NewVersion.ToString(2);
            } else if (UpgradeArgs.CurrentPgPath != "" && dico_PgSql_Versions.ContainsKey(UpgradeArgs.CurrentPgPath))
            {
                // pgPath counts only when it exactly equals a detected key, trailing separator and
                // letter case included.
                Params.CurrentPgPath = UpgradeArgs.CurrentPgPath;

                Version CurrentVer = dico_PgSql_Versions[UpgradeArgs.CurrentPgPath];

                bool is64b = Is64BitsExe(UpgradeArgs.CurrentPgPath + @"bin" + Path.DirectorySeparatorChar + "pg_config.exe");

                if (CurrentVer.ToString(2) == Params.NewVersion.ToString(2) && Params.Install64b == is64b)
                {
                    if (CurrentVer >= Params.NewVersion)
                        throw new ArgumentNullException();

                    Params.IsMinorInstall = true;
                    Params.NewPgPath = UpgradeArgs.CurrentPgPath;
                }
                else
                {
                    // The target is Program Files\PostgreSQL\<major.minor> on the source's drive,
                    // e.g. C:\Program Files\PostgreSQL\10.1 for version 10.1.3.
                    Params.NewPgPath = Path.GetPathRoot(UpgradeArgs.CurrentPgPath) + "Program Files" + Path.DirectorySeparatorChar + "PostgreSQL" + Path.DirectorySeparatorChar + Params.NewVersion.ToString(2);
                    // If that directory is already a detected installation, no installer runs and
                    // its existing cluster becomes the target.
                    if (dico_PgSql_Versions.ContainsKey(Params.NewPgPath))
                        Params.HaveToInstall = false;
                }
            } else if (UpgradeArgs.ToUpgradeVersion!=null)
            {
                // Collects each detected installation whose major.minor.build equals the requested
                // version. When two or more match, none is chosen and the folder picker decides.
                List<string> matchingVersion = new List<string>();
                foreach (var Pair in dico_PgSql_Versions)
                {
                    if (Pair.Value.ToString(3) == UpgradeArgs.ToUpgradeVersion.ToString(3))
                        matchingVersion.Add(Pair.Key);
                }
                if (matchingVersion.Count > 0)
                {
                    if (matchingVersion.Count == 1)
                    {
                        // With exactly one match, the same in-place versus new-directory decision
                        // as in the other branches applies.
                        Params.CurrentPgPath = matchingVersion[0];

                        Version CurrentVer = dico_PgSql_Versions[Params.CurrentPgPath];

                        bool is64b = Is64BitsExe(matchingVersion[0] + @"bin" + Path.DirectorySeparatorChar + "pg_config.exe");

                        if (CurrentVer.ToString(2) == Params.NewVersion.ToString(2) && Params.Install64b == is64b)
                        {
                            if (CurrentVer >= Params.NewVersion)
                                throw new ArgumentNullException();

                            Params.IsMinorInstall = true;
                            Params.NewPgPath = Params.CurrentPgPath;
                        } else
                        {
                            Params.NewPgPath = Path.GetPathRoot(Params.CurrentPgPath) + "Program Files" + Path.DirectorySeparatorChar + "PostgreSQL" + Path.DirectorySeparatorChar + Params.NewVersion.ToString(2);
                            if (dico_PgSql_Versions.ContainsKey(Params.NewPgPath))
                                Params.HaveToInstall = false;
                        }
                    }
                        
                }
            }

            // Otherwise we ask for path to upgrade
            if (Params.CurrentPgPath == "")
            {
                // Last resort: the user picks a directory. It must be one of the detected
                // installations, and a cancelled dialog stops the upgrade.
                string path = _AskForPgDirectory(dico_PgSql_Versions.Keys);

                if (path != "")
                {
                    Params.CurrentPgPath = path;
                    // A picked directory that is not among the detected installations has no known
                    // version and is rejected.
                    if (dico_PgSql_Versions.ContainsKey(path))
                    {
                        Version CurrentVer = dico_PgSql_Versions[path];
                        bool is64b = Is64BitsExe(path + @"bin" + Path.DirectorySeparatorChar + "pg_config.exe");

                        if (CurrentVer.ToString(2) == Params.NewVersion.ToString(2) && Params.Install64b == is64b)
                        {
                            if (CurrentVer >= Params.NewVersion)
                                throw new ArgumentNullException();

                            Params.IsMinorInstall = true;
                            Params.NewPgPath = path;
                        }
                        else
                        {
                            Params.NewPgPath = Path.GetPathRoot(path) + "Program Files" + Path.DirectorySeparatorChar + "PostgreSQL" + Path.DirectorySeparatorChar + Params.NewVersion.ToString(2);
                            if (dico_PgSql_Versions.ContainsKey(Params.NewPgPath))
                                Params.HaveToInstall = false;
                        }
                    } else
                        throw new ArgumentException("Impossible de déterminer la version de PostgreSQL à mettre à jour.");
                }
                else throw new ArgumentException("Impossible de déterminer la version de PostgreSQL à mettre à jour.");
            }

            // Both paths must end with a separator because later code appends "data" and "bin" to
            // them directly.
            if (!Params.CurrentPgPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                Params.CurrentPgPath += Path.DirectorySeparatorChar;

            if (!Params.NewPgPath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                Params.NewPgPath += Path.DirectorySeparatorChar;

            return Params;
        }

        /// <summary>
        /// Run the upgrade, throw an Exception if there is an error.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        static int Main(string[] args)
        {
            Console.OutputEncoding = Encoding.UTF8;
            Console.WriteLine("Utilitaire de migration PostgreSQL");

            // upgrade.log is created in the working directory and overwritten on each run;
            // AutoFlush keeps it complete up to the last message if the process ends midway.
            using (StreamWriter log = new StreamWriter("upgrade.log"))
            {
                log.AutoFlush = true;
                try
                {
                    UpgradeDbArgs uArgs = GetUpgradeArgs(args);
                    UpgradeParams Params = GetUpgradeParams(log, uArgs);
                    Log(log, string.Format("Service de base de données à mettre à jour : {0}", Params.CurrentPgPath));

                    // WMI (winmgmt) is set to automatic start and started, because the service
                    // lookups below query Win32_Service through it.
                    _SetServiceAuto("winmgmt");
                    ServiceUtils.StartService("winmgmt");

                    // We check Replicator service
                    ServiceInfos repService = _GetRepService();
                    // The replication service is found by its executable name; without it the
                    // upgrade stops before any change.
                    if (repService == null)
                        throw new Exception("Service de réplication introuvable !");

                    // On recherche la config du service de réplication
                    RepConfigsCollection _repConfigs = null;
                    string _repConfigsFile = null;
                    // Every logical drive is scanned and the last drive that holds the config file
                    // wins; its path is kept so the updated config can be saved back to the same
                    // file.
                    foreach (string drive in System.Environment.GetLogicalDrives())
                    {
                        string filepath = drive + @"etc\polaris\repdconf.xml";
                        if (File.Exists(filepath))
                            _repConfigs = RepConfigsCollection.LoadFromXmlFile(_repConfigsFile = filepath);
                    }
                    if (_repConfigs == null)
                        throw new Exception("Impossible de déterminer la configuration du service de réplication !");

                    // Makes the replication service depend on winmgmt.
                    _ExexcuteCmdAsRoot("sc config \"" + repService.ServiceName + "\" depend= winmgmt");

                    // Verify free disk space
                    bool DatabaseVersionUpgrade = true;
                    // A data migration is needed unless the install is minor or a resync was
                    // requested.
                    if (Params.IsMinorInstall)
                        DatabaseVersionUpgrade = false;

                    bool Resync = false;
                    if (uArgs.Resync)
                        Resync = true;
                    if (Resync)
                        DatabaseVersionUpgrade = false;

                    // MinorOnly forbids migrations; throwing ArgumentNullException sends control
                    // to the "nothing to do" exit.
                    if (DatabaseVersionUpgrade && uArgs.MinorOnly) // throw exception to stop process by dialog mode
                    {
                        Log(log, "Les migrations de bases de données sont désactivées, le programme va s'arrêter.");
                        Thread.Sleep(3000);
                        throw new ArgumentNullException();
                    }

                    // Total size in bytes of the source installation, used for the space check and
                    // passed to DataMigrator.
                    long currentPgSize = _GetDirectorySize(Params.CurrentPgPath);

                    if (DatabaseVersionUpgrade)
                    {
                        LogInLine(log, "Vérification de l'espace requis : ");
                        long freespace = _GetTotalFreeSpace(Path.GetPathRoot(Params.CurrentPgPath));
                        // Free space must be at least 1.5 times the source size, e.g. a 10 GB
                        // installation needs 15 GB free. _GetTotalFreeSpace returns -1 for a drive
                        // it cannot find, which fails this check for any non-empty source.
                        if (freespace < (currentPgSize * 1.5))
                            throw new ArgumentException("Espace disque insuffisant pour effectuer la migration !");
                        Log(log, "OK");
                    }

                    LogInLine(log, "Vérification de la configuration actuelle : ");
                    string ConfigPath = Params.CurrentPgPath + @"data" + Path.DirectorySeparatorChar + "postgresql.conf";
                    // The source config must be at data\postgresql.conf under the installation
                    // directory.
                    if (!File.Exists(ConfigPath))
                        throw new ArgumentException("Impossible de lire la configuration du service actuel '"+ConfigPath+"'");

                    string port = _ReadPortFromConfigFile(ConfigPath);
                    int OldPortInt;
                    // An empty or non-numeric port stops the upgrade before any change; this port
                    // is used to reach the old server and to derive the new one.
                    if (port == null || port == string.Empty || !Int32.TryParse(port, out OldPortInt))
                        throw new ArgumentException("Impossible de lire le port du service actuel !");

                    // Check version and service
                    ServiceInfos OldPostgresService = _GetPostgreSQLServiceWithPath(Params.CurrentPgPath);
                    // The old service is the one whose command line contains the source path and
                    // pg_ctl.exe.
                    if (OldPostgresService == null)
                        throw new ArgumentException("Impossible de trouver le service associé au serveur de base de données !");

                    Log(log, "OK");

                    // The scheduled wait comes after all checks but before any change, so a
                    // delayed run still fails early on bad input.
                    if (uArgs.WaitUntil > DateTime.Now)
                    {
                        ConsoleHelper.HideConsoleWindow();
                        Thread.Sleep(uArgs.WaitUntil - DateTime.Now);
                        ConsoleHelper.ShowConsoleWindow();
                    }

                    // The same 10-character password is used below for the Windows account, for
                    // both services' logon settings and for the postgres role of both clusters.
                    string NewMasterPassword = _CreateRandomPassword(10);

                    // We change service owner account password
                    string cmd = @"NET USER """ + OldPostgresService.Owner + @""" " + NewMasterPassword;
                    // NET USER changes the Windows password of the account that runs the old
                    // service; a non-zero exit stops the upgrade before any service setting is
                    // touched.
                    int errcode = _ExexcuteCmdAsRoot(cmd);

                    if (errcode != 0)
                        throw new InvalidOperationException("Impossible de modifier le mot de passe du compte " + OldPostgresService.Owner);
                    // The service's stored logon password has to match the account's new password,
                    // or the service could not log on at its next start.
                    _ExexcuteCmdAsRoot(string.Format("sc config \"{0}\" password= \"{1}\"", OldPostgresService.ServiceName, NewMasterPassword));

                    PostgreSqlUtils.DefineRolePassword(Params.CurrentPgPath, OldPostgresService.ServiceName, port, "postgres", NewMasterPassword);

                   // We ask Replicator to run in resync mode if necessary
                   if (Resync)
                   {
                       // Each replication instance must be reachable, and an instance with
                       // IsMasterRep set cannot be upgraded with resync.
                       foreach (var rep_service in _repConfigs.RepServices)
                       {
                           if (rep_service.IsMasterRep && Resync)
                               throw new InvalidOperationException("Impossible de migrer un TLR avec l'option de reynschronisation !");

                           string dbstatus = CheckRepDbStatus(rep_service.ListenPort);
                           if (dbstatus != "")
                               throw new Exception(string.Format("Le service de réplication '{0}' n'est pas disponible ! L'erreur renvoyée est {1} ", rep_service.HostName, dbstatus));

                           // Sets UPGRADEDB to 1 in the internaldatas table of the instance's
                           // database through the local server, then asks the replication service
                           // to check its local resync.
                           SetResync("postgres", NewMasterPassword, "127.0.0.1", rep_service.SQLServerURL.Port, rep_service.SQLServerURL.Path);
                           CheckLocalResync(new ProgressTraitment(), "127.0.0.1", rep_service.ListenPort);

                       }

                        LogInLine(log, "Préparation de la resynchronisation locale... ");
                        // Control stays here until ServiceUtils.WaitStop returns for the
                        // replication service, before the clusters are switched.
                        ServiceUtils.WaitStop(repService.ServiceName);
                        Log(log, "OK");
                    }

                    string NewPort;

                    // An in-place install keeps the old port. A new directory gets the old port
                    // plus one so both servers can run side by side during migration, e.g. 5432
                    // and 5433.
                    if (Params.CurrentPgPath == Params.NewPgPath)
                        NewPort = OldPortInt.ToString();
                    else
                        NewPort = (OldPortInt + 1).ToString();

                    // We install PostgreSQL or check current PG is enough
                    if (Params.HaveToInstall)
                    {
                        // No local installer was found, so one is downloaded and flagged for
                        // deletion afterwards.
                        if (Params.SetupPath == "")
                        {
                            InstallerInfos infos = _DownloadPgSql(log);
                            Params.SetupPath = infos.FileName;
                            Params.DeleteSetupAfter = true;
                        }

                        bool don_t_install = false;
                        // A different target directory that already has data\postgresql.conf is
                        // reused instead of running the installer.
                        if (Directory.Exists(Params.NewPgPath) && File.Exists(Params.NewPgPath + @"data" + Path.DirectorySeparatorChar + "postgresql.conf") &&
                            Params.NewPgPath != Params.CurrentPgPath)
                        {
                            don_t_install = true;
                        }

                        if (!don_t_install)
                        {
                            Log(log, "Installation de la dernière version du gestionnaire de bases de données");
                            // The installer creates the new service under the same account and
                            // password and makes it listen on NewPort.
                            _InstallPgSql(Params.SetupPath, OldPostgresService.Owner, NewMasterPassword, NewPort);
                        }

                        // Si on n'installe pas, il faut modifier pour les ports conflictuels
                        if (don_t_install)
                        {
                            // A reused target may listen on another port; it is moved to NewPort
                            // and its service restarted so the migration can reach it there. An
                            // empty port string leaves its config unchanged.
                            string port_new = _ReadPortFromConfigFile(Params.NewPgPath + @"data" + Path.DirectorySeparatorChar + "postgresql.conf");
                            if (port_new != string.Empty && port_new != NewPort)
                            {
                                // On converti les conflit de ports
                                PostgreSqlUtils.UpdatePortFromConfig(Params.NewPgPath + @"data" + Path.DirectorySeparatorChar + "postgresql.conf", port_new, NewPort);
                                ServiceInfos service_maj = _GetPostgreSQLServiceWithPath(Params.NewPgPath);
                                ServiceUtils.StopService(service_maj.ServiceName);
                                ServiceUtils.StartService(service_maj.ServiceName);
                            }
                        }

                        // Deletion is tried up to three times, 1.5 seconds apart; a final failure
                        // is logged but does not stop the upgrade.
                        if (Params.DeleteSetupAfter)
                        {
                            bool Deleted = false;

                            int i = 0;
                            do
                            {
                                try
                                {
                                    if (File.Exists(Params.SetupPath))
                                    {
                                        string exception = _SecureDeleteFile(Params.SetupPath);
                                        if (exception == "")
                                            Deleted = true;
                                        else throw new Exception(exception);
                                    }
                                    else
                                        Deleted = true;
                                }
                                catch (Exception ex)
                                {
                                    i++;
                                    if (i == 3)
                                    {
                                        Log(log, "Erreur durant la suppression du fichier d'installation de PostgreSQL !");
                                        Log(log, ex.Message);
                                        break;
                                    }

                                    Thread.Sleep(1500);
                                }
                            } while (Deleted == false && i < 3);
                                
                        }
                    }
                    else
                    {
                        // We detect target cluster port
                        string ConfigPathTarget = Params.NewPgPath + @"data" + Path.DirectorySeparatorChar + "postgresql.conf";
                        // The target is already installed, so its own configured port replaces the
                        // computed NewPort.
                        if (!File.Exists(ConfigPathTarget))
                            throw new ArgumentException("Impossible de lire la configuration du nouveau service !");

                        string _port = _ReadPortFromConfigFile(ConfigPathTarget);
                        if (_port == string.Empty)
                            throw new ArgumentException("Impossible de lire la configuration du nouveau service !");

                        NewPort = _port;
                    }

                    // Check new service for new cluster
                    ServiceInfos NewPostgresService = _GetPostgreSQLServiceWithPath(Params.NewPgPath);
                    // Found the same way as the old service; after a minor install it is the same
                    // service.
                    if (NewPostgresService == null)
                        throw new ArgumentException("Impossible de trouver le nouveau service de bases de données !");

                    // We change service owner account password
                    _ExexcuteCmdAsRoot(string.Format("sc config \"{0}\" password= \"{1}\"", NewPostgresService.ServiceName, NewMasterPassword));
                    // Both clusters now share the postgres password, which is the single
                    // credential given to DataMigrator.
                    PostgreSqlUtils.DefineRolePassword(Params.NewPgPath, NewPostgresService.ServiceName, NewPort, "postgres", NewMasterPassword);

                    // We stop Replicator Service
                    if (!Resync)
                    {
                        // Without resync the replication service is stopped here before data
                        // moves; with resync it was already waited on.
                        LogInLine(log, "Arrêt du service de réplication : ");
                        ServiceUtils.StopService(repService.ServiceName);
                        Log(log, "OK");
                    }

                    // We transfert data
                    if (DatabaseVersionUpgrade)
                    {
                        Log(log, "Migration des données");
                        // DataMigrator receives both directories, both ports, the source size and
                        // the shared account and password.
                        DataMigrator DbMigrate = new DataMigrator(log, Params.CurrentPgPath, Params.NewPgPath, port, NewPort, currentPgSize, OldPostgresService.Owner, NewMasterPassword);
                        DbMigrate.Run();
                    }

                    // We ensure end of services processes
                    ServiceUtils.StopService(NewPostgresService.ServiceName);
                    // Both servers are stopped before ports and configs change; after a minor
                    // install both names refer to the same service.
                    ServiceUtils.StopService(OldPostgresService.ServiceName);

                    // We change port for connection on new postgre, in order to launch the new one through Replicator
                    if (!Params.IsMinorInstall)
                    {
                        // The new cluster takes over the old port so clients and the replication
                        // service connect unchanged, e.g. 5433 goes back to 5432.
                        PostgreSqlUtils.UpdatePortFromConfig(Params.NewPgPath + @"data" + Path.DirectorySeparatorChar + "postgresql.conf", NewPort, port);

                        // We have to copy pg_hba.conf from sources.
                        PostgreSqlUtils.SyncPgHba(Params.CurrentPgPath + @"data" + Path.DirectorySeparatorChar + "pg_hba.conf",
                                                    Params.NewPgPath + @"data" + Path.DirectorySeparatorChar + "pg_hba.conf" );


                        // On met a jour la conf polaris (config du service de réplication)
                        foreach (var rep_service in _repConfigs.RepServices)
                            rep_service.BddSaveUtilities = Params.NewPgPath + "bin" + Path.DirectorySeparatorChar;
                        // Saves the new BddSaveUtilities value of each replication instance, which
                        // now points to the new bin directory, to the file it was loaded from.
                        _repConfigs.SaveToXmlFile(_repConfigsFile);
                    }
                        

                    if (!Resync)
                    {
                    

                        Log(log, "\r\nRedémarrage des services");

                        // The new server starts before the replication service, and each instance
                        // is then probed with CheckRepDbStatus; any error is reported as a failed
                        // migration.
                        ServiceUtils.StartService(NewPostgresService.ServiceName);
                        ServiceUtils.StartService(repService.ServiceName);


                        // We check repd is up and database is fine

                        foreach (var rep_service in _repConfigs.RepServices)
                        {
                            string dbstatus = CheckRepDbStatus(rep_service.ListenPort);
                            if (dbstatus != "")
                                throw new Exception("La migration des données à echouée !" + dbstatus);
                        }

                        

                        Log(log, "Les nouvelles données semblent intègres, l'ancien gestionnaire de bases de données va être supprimé");
                    }

                    // Cleany
                    if (!Params.IsMinorInstall && !_repConfigs.RepServices[0].IsMasterRep)
                        UninstallPostgreSQL(log, Params.CurrentPgPath);

                    // In resync mode the new cluster starts with only the roles and database
                    // created here, before the replication service is restarted for its local
                    // resync.
                    if (Resync && !Params.IsMinorInstall)
                    {
                        LogInLine(log, "Préparation de la nouvelle base de données : ");
                        // The new server is started alone; the replication service is still
                        // stopped at this point.
                        ServiceUtils.StartService(NewPostgresService.ServiceName);

                        // We recreate admins user/database
                        foreach (var rep_service in _repConfigs.RepServices)
                        {
                            // User names and passwords come from the replication config and are
                            // escaped with _QuoteIdentifier and _QuoteLiteral before they go into
                            // the SQL text.
                            string query = string.Format("CREATE USER {0} WITH PASSWORD {1}", _QuoteIdentifier(rep_service.SQLServerURL.User), _QuoteLiteral(rep_service.SQLServerURL.Password));
                            PostgreSqlUtils.ExecuteQuery("postgres", NewMasterPassword, "127.0.0.1", rep_service.SQLServerURL.Port, "postgres", query);
                            query = string.Format("CREATE USER {0} WITH PASSWORD {1}", _QuoteIdentifier(rep_service.SQLServerROURL.User), _QuoteLiteral(rep_service.SQLServerROURL.Password));
                            PostgreSqlUtils.ExecuteQuery("postgres", NewMasterPassword, "127.0.0.1", rep_service.SQLServerROURL.Port, "postgres", query);

                            // The database is named after the path of the read-write URL and is
                            // owned by that URL's user.
                            query = string.Format("CREATE DATABASE {0} OWNER {1}", _QuoteIdentifier(rep_service.SQLServerURL.Path), _QuoteIdentifier(rep_service.SQLServerURL.User));
                            PostgreSqlUtils.ExecuteQuery("postgres", NewMasterPassword, "127.0.0.1", rep_service.SQLServerURL.Port, "postgres", query);
                        }

                        Log(log, "OK");
                    
                        Log(log, "\r\nRedémarrage du service de réplication.");
                        ServiceUtils.StartService(repService.ServiceName);

                        Log(log, "Le service est démarré la resynchronisation locale va débuter.");

                        Console.WriteLine("Appuyez sur une touche pour quitter");
                        Console.ReadKey();

                        return 0;
                    }

                    Console.WriteLine("La migration du gestionnaire de bases de données a été réalisée avec succès !");
                    Console.WriteLine("Appuyez sur une touche pour quitter");
                    Console.ReadKey();

                    return 0;
                }
                catch (Exception ex)
                {
                    // ArgumentNullException is the "nothing to do" signal from several places:
                    // exit -1 after a three-second pause, with no key prompt.
                    if (ex is ArgumentNullException)
                    {
                        Console.WriteLine("Rien à faire");
                        Thread.Sleep(3000);
                        return -1;
                    }

                    // Any other failure is logged, its details are printed and the program waits
                    // for a key so the error stays visible; the exit code is 1.
                    Log(log, ex.Message);
                    Console.WriteLine("Erreur :"+ex.Message);
                    Console.WriteLine(ex.InnerException);
                    Console.WriteLine(ex.StackTrace);
                    Console.WriteLine("Appuyez sur une touche pour quitter");
                    Console.ReadKey();

                    return 1;
                }
            }
        }

        /// <summary>
        /// Runs PostgreSqlUtils.UninstallPostgreSQL and, when it returns an empty error string,
        /// deletes the directory with up to three tries 1.5 seconds apart. An exception from the
        /// uninstaller is logged, and since err then stays empty, directory deletion still follows.
        /// </summary>
        private static void UninstallPostgreSQL(StreamWriter log, string PostgreSQLPath)
        {
            string err = "";
            try
            {
                LogInLine(log, "Désinstallation de l'ancien gestionnaire de bases de données : ");
                err = PostgreSqlUtils.UninstallPostgreSQL(PostgreSQLPath);
            }
            catch (Exception ex)
            {
                Log(log, "Erreur durant la désinstallation de PostgreSQL !");
                Log(log, ex.Message);
            }

            if (err=="")
            {
                //Finally remove directory
                bool Deleted = false;

                int i = 0;
                do
                {
                    try
                    {
                        if (Directory.Exists(PostgreSQLPath))
                            Directory.Delete(PostgreSQLPath, true);

                        Deleted = true;
                    }
                    catch (Exception ex)
                    {
                        i++;
                        if (i == 3)
                        {
                            Log(log, "Erreur durant la suppression de l'ancien répertoire d'installation de PostgreSQL !");
                            Log(log, ex.Message);
                            break;
                        }

                        Thread.Sleep(1500);
                    }
                } while (Deleted == false && i < 3);

                Log(log, "OK");
            } else
            {
                Log(log, err);
            }
        }

        /// <summary>
        /// Writes a full line to both the console and the log file.
        /// </summary>
        private static void Log(StreamWriter Log, string Message)
        {
            Console.WriteLine(Message);
            Log.WriteLine(Message);
        }


        /// <summary>
        /// Writes with no newline, so a result such as "OK" can follow on the same line; "\r"
        /// messages rewrite the console line for download progress.
        /// </summary>
        private static void LogInLine(StreamWriter Log, string Message)
        {
            Console.Write(Message);
            Log.Write(Message);
        }

        /// <summary>
        /// FolderBrowserDialog needs an STA thread, so the dialog runs on a new STA thread while
        /// the caller blocks on Join. An invisible TopMost form owns the dialog so it appears above
        /// the console. The method returns the chosen path with a trailing separator, or an empty
        /// string when the user cancels.
        /// </summary>
        private static string _AskForPgDirectory(IEnumerable<string> Paths)
        {
            string path = string.Empty;

            Thread t = new Thread(() =>
            {
                Form form1 = new Form();
                form1.TopMost = true;
                form1.Visible = false;

                FolderBrowserDialog browseFolder = new FolderBrowserDialog();
                browseFolder.Description = "Selectionnez le repertoire d'installation de la version courante de PostgreSQL.";
                browseFolder.ShowNewFolderButton = false;

                if (browseFolder.ShowDialog(form1) == DialogResult.OK)
                {
                    path = browseFolder.SelectedPath;
                    if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                        path += Path.DirectorySeparatorChar;
                }

            });

            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();

            return path;
        }

        /// <summary>
        /// Sends the "localresync check" query to the replication service at Host:Port and throws
        /// unless the answer is Succeed; the stream is closed on every path.
        /// </summary>
        private static void CheckLocalResync(ProgressTraitment Source, string Host, short Port)
        {
            RepStream stream = new RepStream();
            try
            {
                stream.Open(Source, Host, Port);

                RepMessage rep = stream.Send(Source, NetworkLayer.Comm.VNWPacket.BuildQuery("localresync check"));
                if (rep.AnswerCode != RepAnswerStatus.Succeed)
                    throw new Exception("Impossible de déclencher la resynchronisation du réplicateur ! " + rep.StrErr);
            } finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// Inserts UPGRADEDB with value 1; ExecuteQuery returns "0" on success or an error code as
        /// a string. On code 23505 the existing row is updated to 1 instead, and any other code
        /// throws.
        /// </summary>
        private static void SetResync(string User, string Password, string Host, ushort Port, string Database)
        {
            string value = PostgreSqlUtils.ExecuteQuery(User, Password, Host, Port, Database,
                                                            "INSERT INTO internaldatas (data_name, data_value) VALUES ('UPGRADEDB', '1')");

            if (value != "0")
            {
                if (value == "23505")
                {
                    string value2 = PostgreSqlUtils.ExecuteQuery(User, Password, Host, Port, Database,
                                                                    "UPDATE internaldatas SET data_value = '1' WHERE data_name= 'UPGRADEDB'");
                    if (value2 != "0")
                        throw new Exception("Impossible de déclencher la resynchronisation du réplicateur ! " + value2);
                } else
                    throw new Exception("Impossible de déclencher la resynchronisation du réplicateur ! " +value);
            }
        }


        /// <summary>
        /// Reads the utilisateur and password columns of the profil row whose no_profil is 16384
        /// and returns them as a two-element array. Port 0 falls back to 5432, PostgreSQL's
        /// default.
        /// </summary>
        private static string[] ReadAdminPasswordFromDb(string User, string Password, string Host, ushort Port, string Database)
        {
            // We get admin account and password from profiles table
            string[] values = {"",""};

            NpgsqlConnectionStringBuilder sb = new NpgsqlConnectionStringBuilder();
            sb.Username = User;
            sb.Password = Password;
            sb.Host = Host;
            if (Port == 0)
                sb.Port = 5432;
            else sb.Port = Port;
            sb.Database = Database;
            

            NpgsqlConnection conn = new NpgsqlConnection(sb.ToString());

            try
            {
                conn.Open();

                NpgsqlCommand command = conn.CreateCommand();
                command.CommandText = "SELECT utilisateur, password FROM profil WHERE no_profil = 16384";
                NpgsqlDataReader dr = command.ExecuteReader();
                dr.Read();
                values[0] = dr.GetString(0);
                values[1] = dr.GetString(1);
            }
            catch (Exception err) {
                // Any failure, including a missing row that makes GetString throw, is rethrown
                // with the database, host, port and user in the message; the connection is closed
                // in every case.
                throw new Exception(String.Format("Erreur lors de la lecture de la base de données '{0}' sur '{1}:{2}' avec l'utilisateur '{3}' : {4}", Database, Host, sb.Port, User, err.Message));
            }
            finally
            {
                conn.Close();
            }

            return values;
        }


        /// <summary>
        /// Sets the service's start type to automatic through sc config; the exit code is ignored.
        /// </summary>
        private static void _SetServiceAuto(string Service)
        {
            _ExexcuteCmdAsRoot(@"sc config """ + Service + @""" start= auto");
        }
        /// <summary>
        /// Execute shell command as admin
        /// </summary>
        /// <param name="Command"></param>
        private static int _ExexcuteCmdAsRoot(string Command)
        {
            Process proc = new Process();
            // cmd /c runs the command and then exits, so the returned exit code belongs to that
            // command line.
            proc.StartInfo = new ProcessStartInfo("cmd", "/c" + Command);

            proc.StartInfo.UseShellExecute = false;
            proc.StartInfo.Verb = "runas";
            proc.StartInfo.RedirectStandardOutput = true;
            proc.StartInfo.RedirectStandardError = true;

            proc.Start();
            proc.WaitForExit();

            // Callers such as the NET USER step and _SecureDeleteFile treat a non-zero exit code
            // as failure.
            return proc.ExitCode;
        }

        /// <summary>
        /// Wraps the value in double quotes and doubles any quote inside it, e.g. my"user becomes
        /// "my""user"; null gives an empty quoted identifier.
        /// </summary>
        private static string _QuoteIdentifier(string Identifier)
        {
            return "\"" + (Identifier ?? "").Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Wraps the value in single quotes and doubles any inner one, e.g. it's becomes 'it''s';
        /// null becomes ''.
        /// </summary>
        private static string _QuoteLiteral(string Value)
        {
            return "'" + (Value ?? "").Replace("'", "''") + "'";
        }

        /// <summary>
        /// Shortcut for the local replication service at 127.0.0.1.
        /// </summary>
        private static string CheckRepDbStatus(short Port)
        {
            return CheckRepDbStatus("127.0.0.1", Port);
        }

        /// <summary>
        /// Opens a session to the replication service with certificate checks off and sends
        /// "profiles". It returns an empty string on Succeed, otherwise the answer code with its
        /// error text, or the exception message. A failed first attempt gets exactly one retry,
        /// whose result is returned.
        /// </summary>
        private static string CheckRepDbStatus(string Host, short Port)
        {
            RepStream stream = new RepStream();
            OpenConfig config = new OpenConfig();

            config.ignore_certificate = true;
            config.register_certificate = false;
            string err = "";
            try
            {
                stream.Open(new ProgressTraitment(), Host, "", "", config, Port);

                RepMessage rep = stream.Send(new ProgressTraitment(), "profiles");

                if (rep.AnswerCode == RepAnswerStatus.Succeed)
                    return "";

                err = rep.AnswerCode + " - " + rep.StrErr;
            }
            catch (Exception ex) { err = ex.Message; }
            finally
            {
                stream.Close();
            }

            if (err != "")
            {
                stream = new RepStream();
                try
                {
                    stream.Open(new ProgressTraitment(), Host, "", "", config, Port);

                    RepMessage rep = stream.Send(new ProgressTraitment(), "profiles");

                    if (rep.AnswerCode == RepAnswerStatus.Succeed)
                        return "";

                    return rep.AnswerCode + " - " + rep.StrErr;
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
                finally
                {
                    stream.Close();
                }
            }

            return err;
        }

        /// <summary>
        /// Get the total free space available for the current user
        /// </summary>
        /// <param name="driveName"></param>
        /// <returns></returns>
        private static long _GetTotalFreeSpace(string driveName)
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // driveName must equal DriveInfo.Name exactly, e.g. C:\ as produced by
                // Path.GetPathRoot; no match or a drive that is not ready gives -1.
                if (drive.IsReady && drive.Name == driveName)
                {
                    return drive.TotalFreeSpace;
                }
            }
            return -1;
        }

        /// <summary>
        /// The alphabet has 60 characters (no lowercase l, no uppercase I) and has no quotes or
        /// spaces, so the result can sit inside the quoted NET USER, sc and installer arguments.
        /// </summary>
        private static string _CreateRandomPassword(int passwordLength)
        {
            string allowedChars = "abcdefghijkmnopqrstuvwxyzABCDEFGHJKLMNOPQRSTUVWXYZ0123456789";
            char[] chars = new char[passwordLength];
            byte[] randomBytes = new byte[4];

            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                for (int i = 0; i < passwordLength; i++)
                {
                    rng.GetBytes(randomBytes);
                    // Each character takes four fresh random bytes modulo 60, e.g. a UInt32 of 125
                    // gives index 5, which is "f".
                    chars[i] = allowedChars[(int)(BitConverter.ToUInt32(randomBytes, 0) % (uint)allowedChars.Length)];
                }
            }

            return new string(chars);
        }

        /// <summary>
        /// Returns the value of the first line that starts exactly with "port =", cut at the first
        /// tab and trimmed, e.g. "port = 5432&lt;tab&gt;# note" gives "5432". Returns an empty
        /// string when no such line exists, so "#port =" or "port=5432" lines are not found. A
        /// comment after spaces instead of a tab stays in the result.
        /// </summary>
        private static string _ReadPortFromConfigFile(string PathToConf)
        {
            using (StreamReader reader = new StreamReader(PathToConf))
            {
                while (reader.Peek() >= 0)
                {
                    string ConfLine = reader.ReadLine();
                    if (ConfLine.StartsWith("port ="))
                    {
                        string _port = ConfLine.Substring("port =".Length);
                        int tabIndex = _port.IndexOf('\t');
                        return (tabIndex >= 0 ? _port.Substring(0, tabIndex) : _port).Trim();
                    }
                }

                return "";
            }
        }

        /// <summary>
        /// Scans every Win32_Service for one whose command line, with "/" turned into the
        /// separator, contains the given directory and has pg_ctl.exe after its first character.
        /// Returns its name and its StartName minus the first two characters, or null when nothing
        /// matches.
        /// </summary>
        public static ServiceInfos _GetPostgreSQLServiceWithPath(string PostgreSqlPath)
        {
            SelectQuery sQuery = new SelectQuery("Win32_Service");
            ManagementObjectSearcher mgmtSearcher = new ManagementObjectSearcher(sQuery);

            foreach (ManagementObject mgmtObj in mgmtSearcher.Get())
            {
                string path = mgmtObj["PathName"].ToString().Replace('/', Path.DirectorySeparatorChar);
                if (path.Contains(PostgreSqlPath))
                {
                    int SubStr = path.IndexOf("pg_ctl.exe");
                    if (SubStr > 0)
                    {
                        string login = mgmtObj["StartName"].ToString();
                        return new ServiceInfos(mgmtObj["Name"].ToString(), login.Substring(2));
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first service whose lower-cased command line contains the replication
        /// executable name; here Owner keeps the raw StartName.
        /// </summary>
        private static ServiceInfos _GetRepService()
        {
            SelectQuery sQuery = new SelectQuery("Win32_Service");
            ManagementObjectSearcher mgmtSearcher = new ManagementObjectSearcher(sQuery);

            foreach (ManagementObject mgmtObj in mgmtSearcher.Get())
            {
                if (mgmtObj["PathName"].ToString().ToLower().Contains("polarisrepservice.exe"))
                {
                    return new ServiceInfos(mgmtObj["Name"].ToString(), mgmtObj["StartName"].ToString());
                }
            }

            return null;
        }

        /// <summary>
        /// Sums the length of every file below p. A file whose size cannot be read is skipped, but
        /// an unreadable subdirectory makes GetFiles throw.
        /// </summary>
        private static long _GetDirectorySize(string p)
        {
            string[] files = Directory.GetFiles(p, "*.*", SearchOption.AllDirectories);
            long size = 0;
            foreach (string name in files)
            {
                try
                {
                    FileInfo fi = new System.IO.FileInfo(name);
                    size += fi.Length;
                }
                catch { }
            }
            return size;
        }

        /// <summary>
        /// Requests the installer for the OS bitness, takes its name from the "filename=" part of
        /// Content-Disposition and its size from Content-Length, then streams it in 4096-byte
        /// blocks to "&lt;name&gt;.downloading" before renaming. A version below
        /// LoadPack.PostgreSQL_Conseillee raises ArgumentNullException, but the catch below rewraps
        /// every exception, including that one, as ArgumentException.
        /// </summary>
        private static InstallerInfos _DownloadPgSql(StreamWriter LogFile)
        {
            // Chargement de fichier
            bool is64b = OsVersionHelper.Is64BitOperatingSystem();
            bool b_use64 = is64b;

            WebClient client = new WebClient();

            string ver64 = "";
            if (b_use64)
                ver64 = "?get64bits=1";
            else
                ver64 = "?get64bits=0";
            
            try
            {
                using (Stream stream = client.OpenRead("http://files.example/sgbdm.php" + ver64))
                {
                    string _fileName = string.Empty;
                    string _headerContentDisposition = client.ResponseHeaders["content-disposition"];
                    // A missing Content-Length makes long.Parse throw, and that ends as a download
                    // error.
                    long downloadLength = long.Parse(client.ResponseHeaders["content-length"]);
                    if (!string.IsNullOrEmpty(_headerContentDisposition))
                    {
                        const string _searchPattern = "filename=";
                        int index = _headerContentDisposition.IndexOf(_searchPattern, StringComparison.CurrentCultureIgnoreCase);
                        if (index >= 0)
                            _fileName = Path.GetFileName(_headerContentDisposition.Substring(index + _searchPattern.Length));
                    }

                    if (_fileName.Length > 0)
                    {
                        Version filever = GetVersionFromInstallerName(_fileName);

                        if (filever >= LoadPack.PostgreSQL_Conseillee)
                        {
                            Log(LogFile, "Téléchargement de " + _fileName);

                            string path = Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar + _fileName;
                            string path_down = path + ".downloading";
                            long downloaded = 0;

                            using (FileStream destination = File.OpenWrite(path_down))
                            {
                                int bytesReceived = 1;
                                while (bytesReceived > 0)
                                {
                                    byte[] bytes = new byte[4096];
                                    bytesReceived = stream.Read(bytes, 0, 4096);
                                    downloaded += bytesReceived;
                                    // Percent is the bytes so far over Content-Length, e.g. 2048
                                    // of 8192 bytes gives 25.
                                    int percent = (int)Math.Round(((decimal)downloaded / (decimal)downloadLength) * 100);
                                    LogInLine(LogFile, string.Format("\rTéléchargement à {0}% terminé ", percent.ToString()));
                                    if (bytesReceived > 0)
                                    {
                                        destination.Write(bytes, 0, bytesReceived);
                                    }

                                }
                            }

                            // The file gets its final name only once fully written, so an
                            // interrupted download never leaves a complete-looking installer;
                            // File.Move throws if that name already exists.
                            File.Move(path_down, path);

                            return new InstallerInfos(path, filever.ToString(2), true, b_use64);
                        }
                        else throw new ArgumentNullException();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException("Erreur durant le téléchargement du fichier : " + ex.Message);
            }

            // Reached when the header gives no usable file name.
            throw new ArgumentException("Erreur durant le téléchargement du fichier");
        }

        /// <summary>
        /// Runs the installer unattended with a French UI and locale, creating the superuser and
        /// service account with the given name and password on the given port. A non-zero exit code
        /// throws with that code and the installer's error output.
        /// </summary>
        private static void _InstallPgSql(string InstallerPath, string PostgresAccount, string PostgresPassword, string Port)
        {
            // Setup
            string[] Args = {"--unattendedmodeui minimal",
                             "--mode unattended",
                             "--installer-language fr",
                             "--superaccount "+PostgresAccount,
                             string.Format("--serviceaccount \"{0}\"", PostgresAccount),
                             string.Format("--servicepassword \"{0}\"", PostgresPassword),
                             "--create_shortcuts 1",
                             string.Format("--superpassword \"{0}\"", PostgresPassword),
                             string.Format("--serverport {0}", Port),
                             "--locale \"French, France\""
            };

            StringBuilder sArgs = new StringBuilder();
            foreach (string arg in Args)
            {
                sArgs.Append(arg);
                sArgs.Append(" ");
            }

            Process process = new Process();
            process.StartInfo = new ProcessStartInfo(InstallerPath, sArgs.ToString());
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardError = true;
            process.StartInfo.RedirectStandardOutput = true;
            process.Start();
            process.WaitForExit();

            if (process.ExitCode != 0)
                throw new Exception("Erreur pendant l'installation de PostgreSQL ! Erreur retournée :"+process.ExitCode+" "+process.StandardError.ReadToEnd());
        }

        /// <summary>
        /// Lists every subdirectory of Program Files\PostgreSQL and Program Files (x86)\PostgreSQL
        /// on each logical drive; the paths carry no trailing separator, which GetUpgradeParams
        /// adds.
        /// </summary>
        private static List<string> _DetectPgSql()
        {
            List<string> processed_paths = new List<string>();

            // We search paths
            foreach (string drive in System.Environment.GetLogicalDrives())
            {
                if (Directory.Exists(drive + @"Program Files" + Path.DirectorySeparatorChar + "PostgreSQL"))
                    processed_paths.AddRange(Directory.GetDirectories(drive + @"Program Files" + Path.DirectorySeparatorChar + "PostgreSQL"));

                if (Directory.Exists(drive + @"Program Files (x86)" + Path.DirectorySeparatorChar + "PostgreSQL"))
                    processed_paths.AddRange(Directory.GetDirectories(drive + @"Program Files (x86)" + Path.DirectorySeparatorChar + "PostgreSQL"));
            }

            return processed_paths;
        }

        /// <summary>
        /// Deletes the file with "del" through cmd and returns an empty string on success,
        /// otherwise an error message. A positive exit code counts as failure, and Main retries on
        /// any non-empty result.
        /// </summary>
        private static string _SecureDeleteFile(string Path)
        {
            string Error = "";

            try
            {

                if (_ExexcuteCmdAsRoot(@"del """ + Path + @"""") > 0)
                    Error = "Erreur durant la supression du fichier : " + Path;
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }

            return Error;
        }
    }
}
