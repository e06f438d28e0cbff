using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using DesignProgress;

namespace RepClient
{
    /// <summary>
    /// Options d'ouverture d'une connexion au réplicateur.
    /// </summary>
    public class OpenConfig
    {
        /// <summary>Accepte un certificat TLS non vérifié.</summary>
        public bool ignore_certificate = false;
        /// <summary>Demande à garder le certificat du serveur (sans effet ici : aucun magasin de certificats).</summary>
        public bool register_certificate = true;
    }

    /// <summary>
    /// Connexion au service de réplication : une requête par ligne, une réponse "NNN texte"
    /// (les lignes "NNN-texte" continuent la réponse). Le serveur salue par "220" et annonce
    /// "TLS" dans son salut s'il faut chiffrer.
    /// </summary>
    public class RepStream
    {
        private TcpClient _Client;
        private Stream _Stream;
        private StreamReader _Reader;

        public void Open(Traitment Source, string Host, short Port)
        {
            Open(Source, Host, "", "", new OpenConfig(), Port);
        }

        public void Open(Traitment Source, string Host, string User, string Password, OpenConfig Config, short Port)
        {
            _Client = new TcpClient();
            _Client.Connect(Host, Port);
            _Stream = _Client.GetStream();
            _Reader = new StreamReader(_Stream, Encoding.UTF8);

            RepMessage hello = _ReadAnswer();
            if (hello.AnswerCode != RepAnswerStatus.Ready)
                throw new IOException("Réplicateur indisponible : " + hello);

            if (hello.StrErr.Contains("TLS"))
            {
                SslStream ssl = new SslStream(_Stream, false, (s, cert, chain, errors) => errors == SslPolicyErrors.None || Config.ignore_certificate);
                ssl.AuthenticateAsClient(Host);
                _Stream = ssl;
                _Reader = new StreamReader(_Stream, Encoding.UTF8);
            }

            if (!string.IsNullOrEmpty(User))
            {
                RepMessage login = Send(Source, "login " + User + " " + Password);
                if (login.AnswerCode != RepAnswerStatus.Succeed)
                    throw new UnauthorizedAccessException(login.ToString());
            }
        }

        /// <summary>Envoie une requête et rend la réponse du réplicateur.</summary>
        public virtual RepMessage Send(Traitment Source, string Query)
        {
            if (_Stream == null)
                throw new InvalidOperationException("Connexion au réplicateur non ouverte");
            byte[] line = Encoding.UTF8.GetBytes(Query.Replace("\r", " ").Replace("\n", " ") + "\n");
            _Stream.Write(line, 0, line.Length);
            _Stream.Flush();
            return _ReadAnswer();
        }

        /// <summary>Envoie un paquet construit (VNWPacket.BuildQuery).</summary>
        public virtual RepMessage Send(Traitment Source, NetworkLayer.Comm.VNWPacket Packet)
        {
            return Send(Source, Packet.ToString());
        }

        private RepMessage _ReadAnswer()
        {
            StringBuilder text = new StringBuilder();
            while (true)
            {
                string line = _Reader.ReadLine();
                if (line == null)
                    throw new IOException("Connexion au réplicateur fermée");
                int code;
                if (line.Length < 3 || !int.TryParse(line.Substring(0, 3), out code))
                    throw new IOException("Réponse du réplicateur illisible : " + line);
                if (text.Length > 0)
                    text.Append('\n');
                text.Append(line.Length > 4 ? line.Substring(4) : "");
                if (line.Length == 3 || line[3] != '-')
                    return new RepMessage((RepAnswerStatus)code, text.ToString());
            }
        }

        public void Close()
        {
            if (_Client != null)
                _Client.Close();
            _Client = null;
            _Stream = null;
        }
    }
}
