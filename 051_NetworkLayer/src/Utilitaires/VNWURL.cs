/*
 * Splits a server address string into protocol, credentials, host, port and path with System.Uri,
 * and builds the string back from those fields. FromString unescapes the credentials and the path,
 * and ToString escapes them again.
 */
using System;
using System.Net;

namespace NetworkLayer.Utilitaires
{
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
            // Null or empty input gives all-empty fields and port 0, so ToString then returns "".
            if (string.IsNullOrEmpty(Url))
                return url;
            Uri uri = new Uri(Url);
            url.Protocol = uri.Scheme;
            url.Host = uri.Host;
            url.Port = uri.IsDefaultPort || uri.Port < 0 ? (ushort)0 : (ushort)uri.Port;
            // Splitting only at the first colon lets the password hold colons: "a:b:c" gives user
            // "a" and password "b:c".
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
            // Path is escaped as one value, so an inner "/" becomes %2F: "a/b" yields "/a%2Fb".
            return Protocol + "://" + user + Host + (Port == 0 ? "" : ":" + Port) + "/" + Uri.EscapeDataString(Path ?? "");
        }
    }
}
