/*
 * Reads a POP3 mailbox over a TCP connection, optionally wrapped in TLS, sending one command per
 * line and requiring a +OK status for each. Connect comes first: it opens the stream, reads the
 * greeting and logs in with USER and PASS. ListMails then yields Mail objects holding only their
 * numbers, RetrieveMail fills their headers and body through Mail.Parse, and Delete marks one.
 * Disconnect sends QUIT and closes the socket even when QUIT fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using DesignProgress;

namespace NetworkLayer.Utilitaires.MailClients
{
    /// <summary>
    /// Un message d'une boîte aux lettres : son numéro, puis ses en-têtes et son corps une fois lu.
    /// </summary>
    public class Mail
    {
        public readonly int Numero;
        /// <summary>
        /// Header names match without regard to case, and a repeated header keeps its last value.
        /// </summary>
        public readonly Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string MessageBody = "";

        public Mail(int Numero)
        {
            this.Numero = Numero;
        }

        public string GetHeaderValue(string Name, string Default)
        {
            string v;
            return Headers.TryGetValue(Name, out v) ? v : Default;
        }

        /// <summary>
        /// Lit le message brut : en-têtes (lignes repliées jointes) puis corps après la ligne vide.
        /// </summary>
        public void Parse(string Raw)
        {
            Headers.Clear();
            // CRLF is normalized to LF, and the first empty line ends the headers.
            string[] lignes = Raw.Replace("\r\n", "\n").Split('\n');
            int i = 0;
            string nom = null;
            for (; i < lignes.Length && lignes[i] != ""; i++)
            {
                string l = lignes[i];
                // A line starting with a blank continues the last header after one space; before
                // any header it falls to the normal parse below.
                if ((l.StartsWith(" ") || l.StartsWith("\t")) && nom != null) Headers[nom] += " " + l.Trim();
                else
                {
                    int p = l.IndexOf(':');
                    // Lines with no colon, or with a colon first, are skipped.
                    if (p <= 0) continue;
                    nom = l.Substring(0, p).Trim();
                    Headers[nom] = l.Substring(p + 1).Trim();
                }
            }
            // E.g. "A: 1\n\nhi" splits into "A: 1", "", "hi"; the loop stops at 1 and the body is
            // "hi"; with no empty line the body is "".
            MessageBody = i + 1 < lignes.Length ? string.Join("\n", lignes, i + 1, lignes.Length - i - 1) : "";
        }
    }

    /// <summary>
    /// Client d'une boîte aux lettres.
    /// </summary>
    public interface IMailClient
    {
        void Connect(Traitment Traitment, VNWURL URL);
        Mail[] ListMails(Traitment Traitment);
        void RetrieveMail(Traitment Traitment, Mail Mail);
        void Delete(Traitment Traitment, Mail Mail);
        void Disconnect(Traitment Traitment);
    }

    /// <summary>
    /// Client POP3 (pop3 ; pop3s chiffré), port par défaut 110 (995 chiffré).
    /// </summary>
    public class Pop3MailClient : IMailClient
    {
        private TcpClient _Tcp;
        private StreamReader _In;
        private Stream _Out;

        /// <summary>
        /// A null line sends nothing and only reads a reply, as for the greeting; any reply not
        /// starting with +OK, or a closed connection, raises an IOException.
        /// </summary>
        private string _Commande(string Ligne)
        {
            if (Ligne != null)
            {
                byte[] b = Encoding.ASCII.GetBytes(Ligne + "\r\n");
                _Out.Write(b, 0, b.Length);
                _Out.Flush();
            }
            string rep = _In.ReadLine();
            if (rep == null || !rep.StartsWith("+OK")) throw new IOException("POP3 : " + (rep ?? "connexion fermée"));
            return rep;
        }

        /// <summary>
        /// Reads until the lone "." line, removes the extra leading dot the server adds to lines
        /// that start with one, and ends each line with CRLF.
        /// </summary>
        private string _LireMultiligne()
        {
            StringBuilder sb = new StringBuilder();
            string l;
            while ((l = _In.ReadLine()) != null && l != ".")
                sb.Append(l.StartsWith("..") ? l.Substring(1) : l).Append("\r\n");
            return sb.ToString();
        }

        public void Connect(Traitment Traitment, VNWURL URL)
        {
            // E.g. "pop3s" turns on TLS and, with port 0, uses 995; "pop3" uses 110.
            bool ssl = URL.Protocol.ToLower().EndsWith("s");
            _Tcp = new TcpClient(URL.Host, URL.Port != 0 ? URL.Port : (ssl ? 995 : 110));
            Stream s = _Tcp.GetStream();
            if (ssl)
            {
                SslStream ss = new SslStream(s);
                ss.AuthenticateAsClient(URL.Host);
                s = ss;
            }
            _Out = s;
            // ISO-8859-1 maps each byte to one character, so every byte of the message comes
            // through.
            _In = new StreamReader(s, Encoding.GetEncoding("ISO-8859-1"));
            // The greeting must be +OK before USER is sent.
            _Commande(null);
            _Commande("USER " + URL.User);
            _Commande("PASS " + URL.Password);
        }

        public Mail[] ListMails(Traitment Traitment)
        {
            _Commande("LIST");
            List<Mail> res = new List<Mail>();
            foreach (string l in _LireMultiligne().Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                res.Add(new Mail(int.Parse(l.Split(' ')[0])));
            return res.ToArray();
        }

        public void RetrieveMail(Traitment Traitment, Mail Mail)
        {
            _Commande("RETR " + Mail.Numero);
            Mail.Parse(_LireMultiligne());
        }

        public void Delete(Traitment Traitment, Mail Mail)
        {
            // The server only marks the message here.
            _Commande("DELE " + Mail.Numero);
        }

        /// <summary>
        /// QUIT : le serveur applique alors les suppressions.
        /// </summary>
        public void Disconnect(Traitment Traitment)
        {
            try { _Commande("QUIT"); }
            finally { _Tcp.Close(); }
        }
    }
}
