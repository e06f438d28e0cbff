/*
 * Wraps FtpWebRequest so that each operation (listing, upload, download, delete) builds a new
 * request from URL through _Request, runs it with keep-alive off, and turns a WebException into a
 * ServiceFullException or an IOException through _Erreur. Login only runs a listing and sets a
 * flag that Close clears, so no session stays open between calls. Transfers go through _Copie,
 * which checks for cancellation on each block and reports percent progress to UploadProgress or
 * DownloadProgress. Download can write into a temporary file named by a GetTmpFileEvent handler,
 * then move it over the local file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using DesignProgress;

namespace NetworkLayer.Utilitaires
{
    /// <summary>
    /// Client FTP sur le dossier que désigne URL (ftp, ftps ; pftp, pftps en mode passif).
    /// </summary>
    public partial class FtpClient
    {
        /// <summary>
        /// Le serveur refuse le fichier faute de place (réponses 452 et 552).
        /// </summary>
        public class ServiceFullException : Exception
        {
            public ServiceFullException(string Message, Exception Inner) : base(Message, Inner) { }
        }
        public class UploadProgressEventArgs
        {
            public readonly string RemoteFileName;
            public readonly int PercentProgress;
            public UploadProgressEventArgs(string RemoteFileName, int PercentProgress)
            {
                this.RemoteFileName = RemoteFileName;
                this.PercentProgress = PercentProgress;
            }
        }
        public class DownloadProgressEventArgs : UploadProgressEventArgs
        {
            public DownloadProgressEventArgs(string RemoteFileName, int PercentProgress) : base(RemoteFileName, PercentProgress) { }
        }
        public class GetTmpFileEventArgs
        {
            /// <summary>
            /// Left as "", the download is written straight to the final local file; a handler sets
            /// it to divert the transfer.
            /// </summary>
            public string TmpFilename = "";
        }
        public delegate void UploadProgressEventHandler(FtpClient Client, UploadProgressEventArgs Args);
        public delegate void DownloadProgressEventHandler(FtpClient Client, DownloadProgressEventArgs Args);
        public delegate void GetTmpFileEventHandler(object Source, GetTmpFileEventArgs Args);

        public event UploadProgressEventHandler UploadProgress;
        public event DownloadProgressEventHandler DownloadProgress;
        /// <summary>
        /// Donne le fichier temporaire où télécharger avant de le placer (sinon le fichier final est écrit directement).
        /// </summary>
        public event GetTmpFileEventHandler GetTmpFileEvent;

        /// <summary>
        /// Serveur et dossier distant.
        /// </summary>
        public VNWURL URL = new VNWURL();
        /// <summary>
        /// Null or with an empty Host means the requests go without a proxy; a port of 0 becomes
        /// 8080 in _Request.
        /// </summary>
        private readonly VNWURL _Proxy;
        /// <summary>
        /// Set only by Login and cleared only by Close; the transfer methods do not read it.
        /// </summary>
        private bool _Connected = false;

        /// <param name="Proxy">Proxy HTTP à traverser (null ou sans hôte : aucun)</param>
        public FtpClient(VNWURL Proxy)
        {
            _Proxy = Proxy;
        }

        private FtpWebRequest _Request(string RemoteName, string Method)
        {
            // Fails before any network use when there is no host to reach.
            if (URL == null || URL.Host == "") throw new InvalidOperationException("FTP : aucun serveur indiqué");
            string proto = URL.Protocol.ToLower();
            // Slashes are trimmed and one is put back, e.g. Path "/in/" with RemoteName "a.txt"
            // gives "/in/a.txt", and with RemoteName null (listing) gives "/in/".
            string dir = (URL.Path ?? "").Trim('/');
            string path = dir == "" ? "" : dir + "/";
            if (RemoteName != null) path += RemoteName;
            // The Uri scheme is always ftp; TLS and passive mode come from the protocol name
            // below, and a port of 0 becomes 21.
            UriBuilder ub = new UriBuilder("ftp", URL.Host, URL.Port == 0 ? 21 : URL.Port, "/" + path);
            FtpWebRequest req = (FtpWebRequest)WebRequest.Create(ub.Uri);
            req.Method = Method;
            // An empty user logs in as anonymous.
            req.Credentials = new NetworkCredential(URL.User == "" ? "anonymous" : URL.User, URL.Password);
            // The protocol name is read by its ends: "pftps" turns on both TLS and passive mode,
            // "ftps" TLS only, "pftp" passive only, "ftp" neither.
            req.EnableSsl = proto.EndsWith("s");
            req.UsePassive = proto.StartsWith("p");
            req.UseBinary = true;
            // Each request closes its own connection, which is why Close has no connection to
            // shut.
            req.KeepAlive = false;
            req.Proxy = _Proxy == null || _Proxy.Host == "" ? null : new WebProxy(_Proxy.Host, _Proxy.Port == 0 ? 8080 : _Proxy.Port);
            return req;
        }

        private static Exception _Erreur(Exception ex, string Quoi)
        {
            // Only a WebException that carries an FtpWebResponse has a status code to test;
            // otherwise r stays null and the exception message is used.
            FtpWebResponse r = ex is WebException ? ((WebException)ex).Response as FtpWebResponse : null;
            // The two status codes tested here give a ServiceFullException; every other failure,
            // with or without a response, becomes an IOException with the server's status text or
            // the exception message.
            if (r != null && (r.StatusCode == FtpStatusCode.ActionNotTakenInsufficientSpace || r.StatusCode == FtpStatusCode.ActionAbortedUnknownPageType))
                return new ServiceFullException(Quoi + " : " + r.StatusDescription, ex);
            return new IOException(Quoi + " : " + (r != null ? r.StatusDescription : ex.Message), ex);
        }

        /// <summary>
        /// Se connecte et vérifie l'accès au dossier distant.
        /// </summary>
        public void Login(Traitment Traitment)
        {
            // If the listing fails its exception propagates and the flag is left as it was.
            GetFileList(Traitment);
            _Connected = true;
        }

        /// <summary>
        /// Noms des fichiers du dossier distant.
        /// </summary>
        public string[] GetFileList(Traitment Traitment)
        {
            List<string> noms = new List<string>();
            try
            {
                // ListDirectory yields one name per line; blank lines are dropped and GetFileName
                // strips any folder the server puts in front, e.g. "in/a.txt" gives "a.txt".
                using (FtpWebResponse resp = (FtpWebResponse)_Request(null, WebRequestMethods.Ftp.ListDirectory).GetResponse())
                using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
                {
                    string l;
                    while ((l = sr.ReadLine()) != null)
                        if (l.Trim() != "") noms.Add(Path.GetFileName(l.Trim()));
                }
            }
            catch (WebException ex)
            {
                // Only a WebException is translated; other exceptions pass through unchanged.
                throw _Erreur(ex, "FTP " + URL.Host);
            }
            return noms.ToArray();
        }

        /// <summary>
        /// Noms des fichiers du dossier distant qui répondent au masque (* et ?, sans distinction de casse).
        /// </summary>
        public string[] GetFileList(Traitment Traitment, string Masque)
        {
            // The mask becomes an anchored pattern: Escape protects every character, then the
            // escaped * and ? are turned back into wildcards, e.g. "CDE*.t?t" gives
            // "^CDE.*\.t.t$", which matches "cde01.txt"; a null mask matches every name.
            string motif = "^" + System.Text.RegularExpressions.Regex.Escape(Masque ?? "*").Replace("\\*", ".*").Replace("\\?", ".") + "$";
            // Without this case "*.*" would demand a dot in the name; here it matches names
            // without one too.
            if (Masque == "*.*") motif = "^.*$";
            return Array.FindAll(GetFileList(Traitment), n => System.Text.RegularExpressions.Regex.IsMatch(n, motif, System.Text.RegularExpressions.RegexOptions.IgnoreCase));
        }

        /// <summary>
        /// Envoie le fichier local sous le nom distant donné.
        /// </summary>
        public void Upload(Traitment Traitment, string LocalFilename, string RemoteFilename)
        {
            try
            {
                FtpWebRequest req = _Request(RemoteFilename, WebRequestMethods.Ftp.UploadFile);
                using (FileStream src = File.OpenRead(LocalFilename))
                {
                    // The length is set before GetRequestStream opens the data channel.
                    req.ContentLength = src.Length;
                    using (Stream dst = req.GetRequestStream())
                        _Copie(Traitment, src, dst, src.Length, p => { if (UploadProgress != null) UploadProgress(this, new UploadProgressEventArgs(RemoteFilename, p)); });
                }
                // The server's final reply to the upload arrives here, so a refusal for lack of
                // space surfaces at this point as a WebException.
                req.GetResponse().Close();
            }
            catch (WebException ex)
            {
                throw _Erreur(ex, "FTP STOR " + RemoteFilename);
            }
        }

        /// <summary>
        /// Télécharge le fichier distant dans le fichier local.
        /// </summary>
        public void Download(Traitment Traitment, string RemoteFilename, string LocalFilename)
        {
            GetTmpFileEventArgs tmp = new GetTmpFileEventArgs();
            if (GetTmpFileEvent != null) GetTmpFileEvent(this, tmp);
            // An empty TmpFilename, the default when no handler is attached, writes directly to
            // LocalFilename.
            string cible = tmp.TmpFilename == "" ? LocalFilename : tmp.TmpFilename;
            try
            {
                // Stays -1 when the size query fails, since that failure is swallowed; _Copie then
                // reports 0 until its closing 100.
                long taille = -1;
                try
                {
                    using (WebResponse r = _Request(RemoteFilename, WebRequestMethods.Ftp.GetFileSize).GetResponse()) taille = r.ContentLength;
                }
                catch (WebException) { }
                using (WebResponse resp = _Request(RemoteFilename, WebRequestMethods.Ftp.DownloadFile).GetResponse())
                using (Stream src = resp.GetResponseStream())
                using (FileStream dst = File.Create(cible))
                    _Copie(Traitment, src, dst, taille, p => { if (DownloadProgress != null) DownloadProgress(this, new DownloadProgressEventArgs(RemoteFilename, p)); });
            }
            catch (WebException ex)
            {
                throw _Erreur(ex, "FTP RETR " + RemoteFilename);
            }
            // Reached only when the transfer succeeded; an existing local file is deleted first so
            // that File.Move can take its name.
            if (cible != LocalFilename)
            {
                if (File.Exists(LocalFilename)) File.Delete(LocalFilename);
                File.Move(cible, LocalFilename);
            }
        }

        /// <summary>
        /// Supprime le fichier distant.
        /// </summary>
        public void DeleteRemoteFile(Traitment Traitment, string RemoteFilename)
        {
            try
            {
                // The response is closed at once; only a failure status matters here.
                _Request(RemoteFilename, WebRequestMethods.Ftp.DeleteFile).GetResponse().Close();
            }
            catch (WebException ex)
            {
                throw _Erreur(ex, "FTP DELE " + RemoteFilename);
            }
        }

        public bool Connected
        {
            get { return _Connected; }
        }

        /// <summary>
        /// Fin de session (chaque requête ferme sa connexion).
        /// </summary>
        public void Close()
        {
            // Only resets the flag; with keep-alive off no connection remains open.
            _Connected = false;
        }

        /// <summary>
        /// Copies in 64 KiB reads, checking for cancellation before each write, and raises progress
        /// only when the whole percent changes; e.g. 200000 bytes read in full blocks report 32,
        /// 65, 98, then 100.
        /// </summary>
        private static void _Copie(Traitment Traitment, Stream Src, Stream Dst, long Taille, Action<int> Progression)
        {
            byte[] buf = new byte[65536];
            long fait = 0;
            int n, dernier = -1;
            while ((n = Src.Read(buf, 0, buf.Length)) > 0)
            {
                if (Traitment != null) Traitment.CancelCheck();
                Dst.Write(buf, 0, n);
                fait += n;
                int p = Taille > 0 ? (int)(fait * 100 / Taille) : 0;
                if (p != dernier) { dernier = p; Progression(p); }
            }
            // Ensures a final 100 when the size was unknown (every step reported 0) or the source
            // was empty and the loop never ran.
            if (dernier != 100) Progression(100);
        }
    }
}
