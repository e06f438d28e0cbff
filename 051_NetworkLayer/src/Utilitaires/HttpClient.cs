using System;
using System.IO;
using System.Net;
using DesignProgress;

namespace NetworkLayer.Utilitaires
{
    /// <summary>
    /// Nom et taille d'un fichier offert au téléchargement.
    /// </summary>
    public class HttpFileInfos
    {
        public string FileName = "";
        public long FileSize = -1;
    }

    /// <summary>
    /// Requêtes HTTP simples (le proxy du système est suivi) : l'information d'un fichier offert, l'envoi de données
    /// à un service (adresse de base, jeton d'accès).
    /// </summary>
    public class HttpClient
    {
        /// <summary>
        /// Adresse de base du service, devant les chemins relatifs.
        /// </summary>
        public string BaseAddress = "";
        public bool AllowAutoRedirect = true;
        private string _Bearer = null;

        /// <summary>
        /// Jeton envoyé en en-tête « Authorization: Bearer » (null : aucun).
        /// </summary>
        public void SetBearer(string Jeton)
        {
            _Bearer = Jeton;
        }

        /// <summary>
        /// Appelé pour chaque requête préparée, avant son envoi.
        /// </summary>
        protected virtual void OnInitWebRequest(HttpWebRequest request)
        {
        }

        /// <summary>
        /// Envoie les données (du début du flux) à l'adresse et rend le corps de la réponse ("" s'il est vide).
        /// </summary>
        /// <param name="Timeout">Délai en millisecondes (-1 : aucun)</param>
        /// <param name="Post">POST (sinon PUT)</param>
        public string Upload(Traitment Traitment, string Url, Stream Data, int Timeout, bool Post, string ContentType)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = Post ? "POST" : "PUT";
            request.AllowAutoRedirect = AllowAutoRedirect;
            request.ContentType = ContentType;
            request.Timeout = Timeout < 0 ? System.Threading.Timeout.Infinite : Timeout;
            if (_Bearer != null) request.Headers[HttpRequestHeader.Authorization] = "Bearer " + _Bearer;
            OnInitWebRequest(request);
            request.ContentLength = Data.Length - Data.Position;
            using (Stream s = request.GetRequestStream())
            {
                byte[] buf = new byte[65536];
                int n;
                while ((n = Data.Read(buf, 0, buf.Length)) > 0)
                {
                    if (Traitment != null) Traitment.CancelCheck();
                    s.Write(buf, 0, n);
                }
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                return sr.ReadToEnd();
        }

        /// <summary>
        /// Demande au serveur (HEAD) le fichier qu'il offre à cette adresse : nom d'après
        /// Content-Disposition (sinon la fin de l'adresse), taille d'après Content-Length.
        /// </summary>
        public static HttpFileInfos GetFileInfos(string Url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Method = "HEAD";
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                HttpFileInfos infos = new HttpFileInfos();
                infos.FileSize = response.ContentLength;

                string disposition = response.Headers["Content-Disposition"];
                const string pattern = "filename=";
                int index = disposition == null ? -1 : disposition.IndexOf(pattern, StringComparison.OrdinalIgnoreCase);
                if (index >= 0)
                    infos.FileName = disposition.Substring(index + pattern.Length).Split(';')[0].Trim().Trim('"');
                else
                    infos.FileName = System.IO.Path.GetFileName(response.ResponseUri.AbsolutePath);
                return infos;
            }
        }
    }
}
