using System;
using System.IO;
using System.Xml;

namespace RepGestionSQL
{
    /// <summary>
    /// Réglages de connexion lus dans Settings.xml (Host, Port, Database, User, Password, UserName).
    /// Le fichier est cherché à côté de l'assembly en cours, puis dans les dossiers parents.
    /// </summary>
    public class SqlSettings
    {
        public string Host = "localhost";
        public int Port = 5432;
        public string Database = "";
        public string User = "";
        public string Password = "";
        /// <summary>
        /// Utilisateur de l'application (et non du serveur SQL).
        /// </summary>
        public string UserName = "";
        /// <summary>
        /// Chemin du fichier lu.
        /// </summary>
        public string FileName = "";

        private static SqlSettings _Current;
        private static readonly object _Lock = new object();

        /// <summary>
        /// Réglages du fichier Settings.xml trouvé à côté du programme (lu une fois).
        /// </summary>
        public static SqlSettings Current
        {
            get
            {
                lock (_Lock)
                {
                    if (_Current == null) _Current = Load(FindFile());
                    return _Current;
                }
            }
        }

        /// <summary>
        /// Cherche Settings.xml à côté de l'assembly, du domaine d'application, puis plus haut.
        /// </summary>
        public static string FindFile()
        {
            string[] Departs = new string[]
            {
                Path.GetDirectoryName(typeof(SqlSettings).Assembly.Location),
                AppDomain.CurrentDomain.BaseDirectory,
                Environment.CurrentDirectory
            };
            foreach (string Depart in Departs)
            {
                for (DirectoryInfo d = string.IsNullOrEmpty(Depart) ? null : new DirectoryInfo(Depart); d != null; d = d.Parent)
                {
                    string f = Path.Combine(d.FullName, "Settings.xml");
                    if (File.Exists(f)) return f;
                }
            }
            throw new FileNotFoundException("Settings.xml introuvable", "Settings.xml");
        }

        /// <summary>
        /// Lit un fichier de réglages.
        /// </summary>
        public static SqlSettings Load(string FileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FileName);
            SqlSettings s = new SqlSettings();
            s.FileName = FileName;
            s.Host = Lire(doc, "Host", s.Host);
            s.Port = int.Parse(Lire(doc, "Port", s.Port.ToString()));
            s.Database = Lire(doc, "Database", s.Database);
            s.User = Lire(doc, "User", s.User);
            s.Password = Lire(doc, "Password", s.Password);
            s.UserName = Lire(doc, "UserName", s.UserName);
            return s;
        }

        private static string Lire(XmlDocument doc, string Nom, string Defaut)
        {
            XmlNode n = doc.DocumentElement.SelectSingleNode(Nom);
            return n == null ? Defaut : n.InnerText.Trim();
        }

        /// <summary>
        /// Chaîne de connexion Npgsql.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                Npgsql.NpgsqlConnectionStringBuilder b = new Npgsql.NpgsqlConnectionStringBuilder();
                b.Host = Host;
                b.Port = Port;
                b.Database = Database;
                b.Username = User;
                b.Password = Password;
                b.PersistSecurityInfo = true;
                b.CommandTimeout = 0;
                return b.ConnectionString;
            }
        }
    }
}
