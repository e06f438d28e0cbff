/*
 * Starts a throwaway SMTP or FTP server for tests as a python3 child process on a loopback port,
 * and reads back the mails the SMTP server stored. The private constructor picks a free port and
 * makes a temporary folder with tmp, new and cur subfolders. It then launches the module with
 * arguments that Smtp or Ftp build from that port and folder, and blocks until the port accepts a
 * connection. Mails waits for files in Dossier/new, then runs a generated Python script over them
 * and splits its output into one string array per mail. Dispose kills the process and deletes the
 * folder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using NetworkLayer.Comm;
using RepGestionBase;
using RepGestionBase.Utilitaire.IMessage;
using TemplateObjet;

namespace Tests.Cron
{
    /// <summary>A local server (Debian's aiosmtpd or pyftpdlib) on a free 127.0.0.1 port, stopped on Dispose.</summary>
    public sealed class ServeurEssai : IDisposable
    {
        public readonly int Port;
        public readonly string Dossier;
        private readonly Process _Process;

        private ServeurEssai(string Module, Func<int, string, string> Args)
        {
            // Binding to port 0 lets the system pick a free port; the listener is stopped right
            // after reading it so that the child process can bind the same port.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            Port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Dossier = Path.Combine(Path.GetTempPath(), "cron-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dossier);
            // The folder gets the maildir layout; Mails reads only new, and the FTP server uses
            // new as its root.
            foreach (string d in new[] { "tmp", "new", "cur" }) Directory.CreateDirectory(Path.Combine(Dossier, d));
            ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/python3", "-m " + Module + " " + Args(Port, Dossier));
            psi.UseShellExecute = false;
            // Both output streams are redirected and drained by empty handlers with asynchronous
            // reads, so the child's output is thrown away and never blocks it on a full pipe.
            psi.RedirectStandardOutput = psi.RedirectStandardError = true;
            _Process = Process.Start(psi);
            _Process.OutputDataReceived += (s, e) => { };
            _Process.ErrorDataReceived += (s, e) => { };
            _Process.BeginOutputReadLine();
            _Process.BeginErrorReadLine();
            // Tries up to 100 times, 100 ms apart (about 10 seconds), to connect to the port; the
            // first connection that succeeds is closed by the using block and returns from the
            // constructor.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (TcpClient c = new TcpClient("127.0.0.1", Port)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            // Reached only when none of the 100 connection attempts succeeded.
            throw new Exception(Module + " did not start on port " + Port);
        }

        /// <summary>An SMTP server that stores each mail in the maildir Dossier/new.</summary>
        public static ServeurEssai Smtp()
        {
            // The Mailbox handler class is given the folder d, so each mail received becomes a
            // file under d/new.
            return new ServeurEssai("aiosmtpd", (p, d) => "-n -l 127.0.0.1:" + p + " -c aiosmtpd.handlers.Mailbox " + d);
        }

        /// <summary>An FTP server on Dossier/new, user "essai", password "secret", writable.</summary>
        public static ServeurEssai Ftp()
        {
            // The -w flag makes the account writable and -d roots it at Dossier/new, so uploaded
            // files land where Mails looks.
            return new ServeurEssai("pyftpdlib", (p, d) => "-i 127.0.0.1 -p " + p + " -w -u essai -P secret -d " + Path.Combine(d, "new"));
        }

        /// <summary>The mails received, each as its headers and parts ("Subject: ...", "To: ...", "Part: name|text").</summary>
        public List<string[]> Mails(int Attendus)
        {
            // For each file in name order, the script prints the Subject and To headers, then one
            // "Part: filename|content" line per non-multipart part, then "--". Text content has
            // its newlines turned into spaces, and binary content is shown as "N bytes".
            const string script = "import email,email.policy,sys,os\n" +
                "for f in sorted(os.listdir(sys.argv[1])):\n" +
                " m=email.message_from_binary_file(open(os.path.join(sys.argv[1],f),'rb'),policy=email.policy.default)\n" +
                " print('Subject: '+str(m['subject']))\n print('To: '+str(m['to']))\n" +
                " for p in m.walk():\n" +
                "  if p.is_multipart(): continue\n" +
                "  c=p.get_content()\n" +
                "  print('Part: '+(p.get_filename() or '')+'|'+(c if isinstance(c,str) else ('%d bytes' % len(c))).replace('\\n',' '))\n" +
                " print('--')\n";
            string nouveaux = Path.Combine(Dossier, "new");
            // Waits up to about 10 seconds for at least Attendus files; if fewer arrive, it still
            // goes on and returns what is there.
            for (int i = 0; i < 100 && Directory.GetFiles(nouveaux).Length < Attendus; i++) Thread.Sleep(100);
            string fichier = Path.Combine(Dossier, "lire.py");
            // Writing the script inside Dossier means Dispose deletes it along with the mails.
            File.WriteAllText(fichier, script);
            ProcessStartInfo psi = new ProcessStartInfo("/usr/bin/python3", fichier + " " + nouveaux);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            using (Process p = Process.Start(psi))
            {
                // The output is read to the end before WaitForExit, so a large output cannot leave
                // the child blocked on a full pipe.
                string sortie = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                List<string[]> res = new List<string[]>();
                // Splitting on "--\n" gives one chunk per mail. Splitting that chunk on newlines,
                // with empty entries dropped, gives for example {"Subject: x", "To: y", "Part:
                // |hello"}.
                foreach (string m in sortie.Split(new[] { "--\n" }, StringSplitOptions.RemoveEmptyEntries))
                    res.Add(m.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                return res;
            }
        }

        public void Dispose()
        {
            // Kill throws if the process has already exited; the exception is swallowed so that
            // the handle is still disposed and the folder still deleted, and a failed delete is
            // ignored too.
            try { _Process.Kill(); } catch { }
            _Process.Dispose();
            try { Directory.Delete(Dossier, true); } catch { }
        }
    }

    /// <summary>The service as a task sees it, for tasks run outside RepDaemon.</summary>
    public class DaemonEssai : VNWDaemon
    {
        /// <summary>
        /// Every call throws NotSupportedException, so a task run against this daemon fails as soon
        /// as it tries to send a message.
        /// </summary>
        public override void SendIMessage(ProgressTraitment Traitment, RepEnvironment Environment, IDbConnection SqlConnection, string SenderName, string[] NoProfils, string Destinataires, string Subject, string Body, string Dossier, MetierMsgAttachement[] Attachments)
        {
            throw new NotSupportedException();
        }
    }
}
