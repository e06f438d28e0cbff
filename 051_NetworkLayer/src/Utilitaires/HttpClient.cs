using System;
using System.Net;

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
    /// Requêtes HTTP simples (le proxy du système est suivi).
    /// </summary>
    public static class HttpClient
    {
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
