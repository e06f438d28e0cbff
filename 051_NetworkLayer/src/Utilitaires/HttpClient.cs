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

namespace NetworkLayer.Utilitaires
{
    // TEMPORARY HOME (H6): VNWURL belongs in its own file of 051 (H2's); move it there.
    /// <summary>
    /// Adresse d'un serveur : protocole://utilisateur:mot-de-passe@hôte:port/chemin.
    /// </summary>
    public class VNWURL
    {
        public string Protocol = "";
        public string Host = "";
        public ushort Port;
        public string User = "";
        public string Password = "";
        public string Path = "";

        public static VNWURL FromString(string Url)
        {
            VNWURL url = new VNWURL();
            if (string.IsNullOrEmpty(Url))
                return url;
            Uri uri = new Uri(Url);
            url.Protocol = uri.Scheme;
            url.Host = uri.Host;
            url.Port = uri.IsDefaultPort || uri.Port < 0 ? (ushort)0 : (ushort)uri.Port;
            string[] info = uri.UserInfo.Split(new[] { ':' }, 2);
            url.User = Uri.UnescapeDataString(info[0]);
            url.Password = info.Length > 1 ? Uri.UnescapeDataString(info[1]) : "";
            url.Path = Uri.UnescapeDataString(uri.AbsolutePath.TrimStart('/'));
            return url;
        }

        public override string ToString()
        {
            if (Host == "")
                return "";
            string user = User == "" ? "" : Uri.EscapeDataString(User) + (Password == "" ? "" : ":" + Uri.EscapeDataString(Password)) + "@";
            return Protocol + "://" + user + Host + (Port == 0 ? "" : ":" + Port) + "/" + Uri.EscapeDataString(Path ?? "");
        }
    }
}

namespace NetworkLayer.Comm
{
    // TEMPORARY HOME (H6): VNWPacket belongs in its own file of 051 (H2's); move it there.
    /// <summary>
    /// Requête au réplicateur : une commande et ses arguments, envoyés sur une ligne.
    /// </summary>
    public class VNWPacket
    {
        public readonly string Command;
        public readonly string Args;

        private VNWPacket(string Command, string Args)
        {
            this.Command = Command;
            this.Args = Args;
        }

        public static VNWPacket BuildQuery(string Command)
        {
            return new VNWPacket(Command, "");
        }

        public static VNWPacket BuildQuery(string Command, string Args)
        {
            return new VNWPacket(Command, Args ?? "");
        }

        public override string ToString()
        {
            return Args == "" ? Command : Command + " " + Args;
        }
    }
}
