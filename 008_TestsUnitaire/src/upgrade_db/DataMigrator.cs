/*
 * Copies every role and database from a running old PostgreSQL server into a running new one, then
 * checks the result. Run starts pg_dumpall against the old port and psql against the new port,
 * both taken from the new installation's bin folder. It pumps the dump's standard output into
 * psql's standard input in 64 KB blocks and prints a percentage against the expected size. Once
 * both processes exit successfully, _Check compares the databases and table counts on the two
 * servers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Npgsql;

namespace upgrade_db
{
    /// <summary>
    /// Copie toutes les données (rôles, bases) de l'ancien serveur vers le nouveau, les deux en marche :
    /// pg_dumpall de la nouvelle version lu par psql de la nouvelle version, puis contrôle que chaque
    /// base de l'ancien serveur existe sur le nouveau avec le même nombre de tables.
    /// </summary>
    public class DataMigrator
    {
        private readonly StreamWriter _Log;
        private readonly string _OldPath, _NewPath, _OldPort, _NewPort, _User, _Password;
        /// <summary>
        /// Expected dump size in bytes, used only as the 100% mark for progress; zero or less
        /// leaves the display at 0%.
        /// </summary>
        private readonly long _Size;

        public DataMigrator(StreamWriter Log, string OldPgPath, string NewPgPath, string OldPort, string NewPort, long Size, string User, string Password)
        {
            _Log = Log;
            _OldPath = OldPgPath;
            _NewPath = NewPgPath;
            _OldPort = OldPort;
            _NewPort = NewPort;
            _Size = Size;
            _User = User;
            _Password = Password;
        }

        private ProcessStartInfo _Start(string Program, string Port, string Args)
        {
            // Both servers are reached with the new installation's client programs; the password
            // goes through the PGPASSWORD environment variable, so it never appears on the command
            // line.
            ProcessStartInfo psi = new ProcessStartInfo(PostgreSqlUtils.BinPath(_NewPath, Program),
                string.Format("-h localhost -p {0} -U \"{1}\" {2}", Port, _User, Args));
            psi.UseShellExecute = false;
            psi.RedirectStandardError = true;
            psi.EnvironmentVariables["PGPASSWORD"] = _Password;
            return psi;
        }

        public void Run()
        {
            ProcessStartInfo dump = _Start("pg_dumpall", _OldPort, "");
            dump.RedirectStandardOutput = true;
            ProcessStartInfo restore = _Start("psql", _NewPort, "-q -d postgres");
            restore.RedirectStandardInput = true;
            restore.RedirectStandardOutput = true;

            StringBuilder dumpErr = new StringBuilder(), restoreErr = new StringBuilder();
            using (Process pDump = Process.Start(dump))
            using (Process pRestore = Process.Start(restore))
            {
                // Error streams are read asynchronously into buffers; otherwise a full stderr pipe
                // could stall a process while the main thread is busy copying stdout.
                pDump.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (dumpErr) dumpErr.AppendLine(e.Data); };
                pRestore.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (restoreErr) restoreErr.AppendLine(e.Data); };
                // psql's output is drained and discarded so that its output pipe never fills and
                // blocks the import.
                pRestore.OutputDataReceived += (s, e) => { };
                pDump.BeginErrorReadLine();
                pRestore.BeginErrorReadLine();
                pRestore.BeginOutputReadLine();

                byte[] buffer = new byte[65536];
                long copied = 0;
                int read, lastPercent = -1;
                Stream input = pRestore.StandardInput.BaseStream;
                while ((read = pDump.StandardOutput.BaseStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    input.Write(buffer, 0, read);
                    copied += read;
                    // Example: with _Size 1,000,000 and 250,000 bytes copied, percent is 25;
                    // Math.Min caps it at 100 when the dump outgrows the estimate, and the console
                    // line is rewritten in place only when the value changes.
                    int percent = _Size > 0 ? (int)Math.Min(100, copied * 100 / _Size) : 0;
                    if (percent != lastPercent)
                        Console.Write("\rMigration : {0}% ", percent);
                    lastPercent = percent;
                }
                // Closing psql's input signals end of data; without it psql would keep waiting and
                // WaitForExit below would never return.
                input.Close();
                pDump.WaitForExit();
                pRestore.WaitForExit();

                _Log.WriteLine("Migration : {0} octets copiés", copied);
                lock (restoreErr)
                    if (restoreErr.Length > 0)
                        _Log.WriteLine("Messages de psql :\r\n" + restoreErr);
                // Exit codes are checked only after both processes finish and psql's messages are
                // logged, so those messages reach the log even when the export fails.
                if (pDump.ExitCode != 0)
                    throw new Exception("Erreur durant l'export des données (pg_dumpall " + pDump.ExitCode + ") : " + dumpErr);
                if (pRestore.ExitCode != 0)
                    throw new Exception("Erreur durant l'import des données (psql " + pRestore.ExitCode + ") : " + restoreErr);
            }
            Console.WriteLine();
            _Check();
        }

        private NpgsqlConnection _Open(string Port, string Database)
        {
            NpgsqlConnectionStringBuilder sb = new NpgsqlConnectionStringBuilder();
            sb.Host = "localhost";
            sb.Port = int.Parse(Port);
            sb.Username = _User;
            sb.Password = _Password;
            sb.Database = Database;
            // Pooling is off so each connection is really closed when disposed.
            sb.Pooling = false;
            NpgsqlConnection conn = new NpgsqlConnection(sb.ToString());
            conn.Open();
            return conn;
        }

        private List<string> _Read(string Port, string Database, string Sql)
        {
            List<string> values = new List<string>();
            using (NpgsqlConnection conn = _Open(Port, Database))
            using (NpgsqlCommand command = new NpgsqlCommand(Sql, conn))
            using (NpgsqlDataReader reader = command.ExecuteReader())
                while (reader.Read())
                    values.Add(Convert.ToString(reader.GetValue(0)));
            return values;
        }

        private void _Check()
        {
            const string databases = "SELECT datname FROM pg_database WHERE datallowconn AND NOT datistemplate ORDER BY 1";
            const string tables = "SELECT count(*) FROM pg_tables WHERE schemaname NOT IN ('pg_catalog', 'information_schema')";
            List<string> newDatabases = _Read(_NewPort, "postgres", databases);
            foreach (string db in _Read(_OldPort, "postgres", databases))
            {
                if (!newDatabases.Contains(db))
                    throw new Exception("La base '" + db + "' manque sur le nouveau serveur !");
                // Counts are compared as text; the first missing database or differing count
                // aborts the check with an exception.
                string before = _Read(_OldPort, db, tables)[0], after = _Read(_NewPort, db, tables)[0];
                if (before != after)
                    throw new Exception(string.Format("La base '{0}' a {1} tables sur l'ancien serveur et {2} sur le nouveau !", db, before, after));
                _Log.WriteLine("Base '{0}' : {1} tables migrées", db, after);
            }
        }
    }
}
