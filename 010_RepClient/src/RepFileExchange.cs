using System;
using IOLicence;
using NetworkLayer.Utilitaires;
using LoadResources;
using TemplateObjet;

namespace RepClient
{
    public class RepFileExchange
    {
        static public string HttpFileProtocol = "http://me/";
        static public string FileProtocol = "file://";
        static public string ProxyProtocol = "proxy://";

        static public string ProxyURL = "transferrelay.example";
        static public int ProxyTTL = 24;

        public event FtpClient.GetTmpFileEventHandler GetTmpFileEvent;
        /// <summary>
        /// Subscribers to GetTmpFileEvent may supply a temporary file name. If there is no
        /// subscriber, or the name comes back empty, a name from Path.GetTempFileName is used
        /// instead, which also creates an empty file on disk.
        /// </summary>
        private string CreateTmpFile()
        {
            string TmpFilename = "";
            if (GetTmpFileEvent != null)
            {
                FtpClient.GetTmpFileEventArgs Args = new FtpClient.GetTmpFileEventArgs();
                GetTmpFileEvent(this, Args);
                TmpFilename = Args.TmpFilename;
            }

            if (TmpFilename == "")
            {
                TmpFilename = System.IO.Path.GetTempFileName();
            }

            return TmpFilename;
        }

        public ResumeTransfertCapability ResumePoint;
        public readonly RepStream Replicateur;
        public VNWURL WebProxyURL;

        /// <summary>
        /// Builds the relay's login from the licence: the user is "proxy" followed by LicenceID,
        /// and the password is the PasswordTransfert option. The protocol is pftps unless the
        /// marker file exists, in which case it is pftp.
        /// </summary>
        public static VNWURL GetProxyURL(IOLicence.IOLicence Licence)
        {
            VNWURL URL = new VNWURL();
            URL.Host = ProxyURL;
            URL.Protocol = "pftps";
            URL.User = "proxy" + Licence.LicenceID;
            URL.Password = Licence.GetOption(IOLicenceOptions.PasswordTransfert);
            try
            {
                if (System.IO.File.Exists("/etc/Polaris/proxy-ssl-disabled"))
                {
                    URL.Protocol = "pftp";
                }
            }
            catch
            {
            }
            return URL;
        }

        /// <summary>
        /// A null replicator is rejected because Download locks on its mutex and uses its licence.
        /// WebProxyURL is stored as given and passed to every FtpClient created here.
        /// </summary>
        public RepFileExchange(RepStream replicateur, VNWURL WebProxyURL)
        {
            if (replicateur == null)
            {
                throw new ArgumentException();
            }
            Replicateur = replicateur;
            this.WebProxyURL = WebProxyURL;
        }

        public int BufferSize = 16384;

        public object Tag;
        public bool UseZipping = false;

        public class ExchangeFileName
        {
            public readonly string LocalFilename = "";
            public string RemoteFilename = "";
            /// <summary>
            /// Uses the same name for the local and the remote side.
            /// </summary>
            public ExchangeFileName(string Filename) : this(Filename, Filename) { }
            public ExchangeFileName(string Local, string Remote)
            {
                LocalFilename = Local;
                RemoteFilename = Remote;
            }
        }

        /// <summary>
        /// Convenience overload that wraps one local/remote pair in a one-element array.
        /// </summary>
        public void Download(ProgressTraitment Traitment, string RemoteName, string LocalName, bool CreateAlternateTmpFile)
        {
            Download(Traitment, new ExchangeFileName[] { new ExchangeFileName(LocalName, RemoteName) }, CreateAlternateTmpFile);
        }

        public class ServiceFullException : Exception
        {
            public ServiceFullException() : base(LoadPack.Translate("Les espaces transferts de données sont actuellement tous occupés. Réessayez plus tard !")) { }
        }

        public class BaseInPreparation : Exception
        {
            public BaseInPreparation() : base(LoadPack.Translate("La base de données est en préparation sur le poste superviseur. Réessayez plus tard !")) { }
        }

        public class EventProgressChangeEventArgs
        {
            public readonly ProgressTraitment Traitment;
            public readonly ExchangeFileName CurrentFile;
            public readonly float CurrentFileProgress;
            public readonly float GeneralProgress;
            internal EventProgressChangeEventArgs(ProgressTraitment Traitment, ExchangeFileName CurrentFile, float CurrentFileProgress, float GeneralProgress)
            {
                this.Traitment = Traitment;
                this.CurrentFile = CurrentFile;
                this.CurrentFileProgress = CurrentFileProgress;
                this.GeneralProgress = GeneralProgress;
            }
        }

        public delegate void EventProgressChangeHandler(RepFileExchange Source, EventProgressChangeEventArgs Args);
        public event EventProgressChangeHandler Progress;

        /// <summary>
        /// Files are handled in array order. A remote name with none of the recognised prefixes is
        /// skipped without error.
        /// </summary>
        public void Download(ProgressTraitment Traitment, ExchangeFileName[] Filenames, bool CreateAlternateTmpFile)
        {
            // The counter goes up under the replicator's mutex and comes down in the finally
            // block, so a cancellation or a failure cannot leave it raised.
            lock (Replicateur.ShouldSuspendIdleCheckMutex)
                Replicateur.ShouldSuspendIdleCheckCounter++;

            try
            {
                int NbFiles = Filenames.Length;
                for (int i = 0; i < NbFiles; i++)
                {
                    // Cancellation is checked once before each file starts, not during a transfer.
                    if (Traitment != null) Traitment.CancelCheck();
                    // Overall progress before file i is i*100/NbFiles; with 4 files, the third
                    // file (i=2) starts at 50.
                    if (Progress != null) Progress(this, new EventProgressChangeEventArgs(Traitment, Filenames[i], 0, i * 100f / NbFiles));
                    string RemoteFilename = Filenames[i].RemoteFilename;

                    // hack sur l'URL du fichier si il s'agit en fait de votre machine
                    if (RemoteFilename.StartsWith(FileProtocol))
                    {
                        RemoteFilename = HttpFileProtocol + RemoteFilename.Substring(FileProtocol.Length);
                    }
                    
                    // Depuis local
                    if (RemoteFilename.StartsWith(HttpFileProtocol))
                    {
                        Replicateur.DownloadFile(Traitment, RemoteFilename, Filenames[i].LocalFilename, true, 10);
                        continue;
                    }
                    
                    // Depuis le proxy Zalvaren, fichier présent ou non
                    if (RemoteFilename.StartsWith(ProxyProtocol))
                    {
                        RemoteFilename = RemoteFilename.Substring(ProxyProtocol.Length);
                        FtpClient FTP = new FtpClient(WebProxyURL);
                        // Temporary files that FtpClient needs are named through CreateTmpFile, so
                        // this class's own GetTmpFileEvent subscribers decide where they go.
                        FTP.GetTmpFileEvent += (Object Source, FtpClient.GetTmpFileEventArgs Args) => Args.TmpFilename = CreateTmpFile();
                        FTP.URL = GetProxyURL(Replicateur.CurrentLicence);
                        // The same ResumePoint object is handed to every FtpClient that this
                        // instance creates.
                        FTP.ResumePoint = ResumePoint;
                        try
                        {
                            FTP.Login(Traitment);
                            if (Progress != null)
                            {
                                FTP.DownloadProgress += delegate(FtpClient Client, FtpClient.DownloadProgressEventArgs Args)
                                {
                                    // Overall progress folds the current file's percentage into
                                    // its slot: for i=1, PercentProgress=60 and 4 files,
                                    // (100+60)*100/400 gives 40.
                                    Progress(this, new EventProgressChangeEventArgs(Traitment, Filenames[i], Args.PercentProgress, (i * 100 + Args.PercentProgress) * 100 / (100 * NbFiles)));
                                };
                            }
                            FTP.Download(Traitment, RemoteFilename, Filenames[i].LocalFilename);
                        }
                        catch (FtpClient.ServiceFullException)
                        {
                            // The FtpClient exception is turned into this class's
                            // ServiceFullException, which carries a translated message. The
                            // finally block below still closes the connection.
                            throw new ServiceFullException();
                        }
                        finally
                        {
                            FTP.Close();
                        }
                        continue;
                    }

                    // Depuis le poste superviseur
                    if (RemoteFilename.StartsWith("ftp://") || RemoteFilename.StartsWith("pftp://") || RemoteFilename.StartsWith("ftps://") || RemoteFilename.StartsWith("pftps://"))
                    {
                        FtpClient FTP = new FtpClient(WebProxyURL);
                        FTP.GetTmpFileEvent += (Object Source, FtpClient.GetTmpFileEventArgs Args) => Args.TmpFilename = CreateTmpFile();
                        // Host, protocol and credentials come from the URL itself rather than from
                        // the licence.
                        FTP.URL = VNWURL.FromString(RemoteFilename);
                        FTP.ResumePoint = ResumePoint;
                        try
                        {
                            // After parsing, only the URL's path is passed to FTP.Download.
                            RemoteFilename = FTP.URL.Path;
                            FTP.Login(Traitment);
                            if (Progress != null)
                            {
                                FTP.DownloadProgress += delegate(FtpClient Client, FtpClient.DownloadProgressEventArgs Args)
                                {
                                    Progress(this, new EventProgressChangeEventArgs(Traitment, Filenames[i], Args.PercentProgress, (i * 100 + Args.PercentProgress) * 100 / (100 * NbFiles)));
                                };
                            }
                            FTP.Download(Traitment, RemoteFilename, Filenames[i].LocalFilename);
                        }
                        catch (FtpClient.ServiceFullException)
                        {
                            throw new ServiceFullException();
                        }
                        finally
                        {
                            FTP.Close();
                        }
                        continue;
                    }
                }
                // A final event with no current file and 100/100 marks completion. It is raised
                // only when every file finished without an exception.
                if (Progress != null) Progress(this, new EventProgressChangeEventArgs(Traitment, null, 100, 100));
            }
            finally
            {
                lock (Replicateur.ShouldSuspendIdleCheckMutex) Replicateur.ShouldSuspendIdleCheckCounter--;
            }
        }
    }
}
