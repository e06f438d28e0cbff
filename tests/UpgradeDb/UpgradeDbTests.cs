/*
 * Each test lays out the machine with _Setup, may write a marker row with _WriteRow, runs
 * upgrade_db.exe through _Upgrade, then checks the exit code, the output text, the folders under
 * PgRoot and the database on port 5433. _Run launches every process: it puts stubs/bin first on
 * PATH and sets MONO_IOMAP and an http_proxy on port 8780, so the tools it starts see the scripted
 * environment. The constructor takes a machine-wide lock file, and Dispose runs setup.sh --reset
 * and then releases the lock, so each test runs between those two steps.
 */
using System;
using System.Diagnostics;
using System.IO;
using Npgsql;
using RepClient;
using TemplateObjet;
using Xunit;

namespace Tests.UpgradeDb
{
    /// <summary>
    /// upgrade_db.exe run from its command line against the stand-ins of stubs/ (setup.sh lays out a PostgreSQL
    /// install on port 5433 with the shop database, the replication service, the download server).
    /// The tests share that machine state: one class, run one after the other.
    /// </summary>
    public class UpgradeDbTests : IDisposable
    {
        private const string PgRoot = "/Program Files/PostgreSQL";
        /// <summary>
        /// Computed once, when the type is first used, by walking up from the folder of the test
        /// binaries.
        /// </summary>
        private static readonly string Repo = _FindRepo();

        private static string _FindRepo()
        {
            DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Climbs until a folder holds stubs/setup.sh; if none does, d becomes null past the
            // root and the next FullName throws NullReferenceException.
            while (!File.Exists(Path.Combine(d.FullName, "stubs", "setup.sh")))
                d = d.Parent;
            return d.FullName;
        }

        private static int _Run(string File, string Args, string WorkDir, out string Output)
        {
            ProcessStartInfo psi = new ProcessStartInfo(File, Args);
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.WorkingDirectory = WorkDir;
            // Prepending stubs/bin makes its executables win over any same-named ones found later
            // on PATH.
            psi.EnvironmentVariables["PATH"] = Path.Combine(Repo, "stubs", "bin") + ":" + Environment.GetEnvironmentVariable("PATH");
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Port 8780 is the port _Setup waits on for the download server.
            psi.EnvironmentVariables["http_proxy"] = "http://localhost:8780";
            using (Process p = Process.Start(psi))
            {
                // With stdin closed at once, a child that reads input gets end of file instead of
                // waiting.
                p.StandardInput.Close();
                string err = p.StandardError.ReadToEndAsync().Result;
                // The output is all of stdout followed by all of stderr, not interleaved in time.
                Output = p.StandardOutput.ReadToEnd() + err;
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        /// <summary>Lays out the stand-ins offering the given version; returns the current install's folder.</summary>
        private static string _Setup(string Offer)
        {
            string output;
            // The offered version is setup.sh's only argument; a non-zero exit fails the test with
            // the script's output as the message.
            Assert.True(_Run("bash", Path.Combine(Repo, "stubs", "setup.sh") + " " + Offer, Repo, out output) == 0, output);
            // the download server stand-in starts in the background: wait until it listens
            for (int i = 0; i < 100; i++)
            {
                // Breaks on the first connection that succeeds; after 100 refused tries 100 ms
                // apart (about 10 seconds) setup carries on without failing.
                try { using (new System.Net.Sockets.TcpClient("localhost", 8780)) break; }
                catch (System.Net.Sockets.SocketException) { System.Threading.Thread.Sleep(100); }
            }
            // With one install laid out this is its folder; with several, the order GetDirectories
            // returns decides which one is taken.
            return Directory.GetDirectories(PgRoot)[0];
        }

        private static int _Upgrade(string Args, out string Output)
        {
            // A fresh folder per run keeps whatever upgrade_db.exe writes to its working directory
            // from reaching the next test; finally deletes it even when the run throws.
            string work = Path.Combine(Path.GetTempPath(), "upgrade_db-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            try
            {
                // The exe path is quoted so spaces survive; Args is appended as is, so callers
                // quote their own values such as "pgPath=...".
                return _Run("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "upgrade_db.exe") + "\" " + Args, work, out Output);
            }
            finally
            {
                Directory.Delete(work, true);
            }
        }

        private static object _Scalar(string Sql, string Key)
        {
            // With pooling off, each call opens and closes its own connection, so no connection
            // made before the upgrade is reused after it.
            using (NpgsqlConnection c = new NpgsqlConnection("Host=localhost;Port=5433;Username=retail;Password=retail;Database=retail;Pooling=false"))
            {
                c.Open();
                using (NpgsqlCommand cmd = new NpgsqlCommand(Sql, c))
                {
                    // The parameter k is always added, even for statements that never use @k, such
                    // as the CREATE TABLE or the pg_tables count.
                    cmd.Parameters.AddWithValue("k", Key);
                    return cmd.ExecuteScalar();
                }
            }
        }

        private static string _WriteRow()
        {
            // A new key per call lets the row written before the upgrade be found by exact match
            // afterwards and avoids primary-key clashes between runs.
            string key = Guid.NewGuid().ToString("N");
            _Scalar("CREATE TABLE IF NOT EXISTS upgrade_check (k text PRIMARY KEY)", key);
            _Scalar("INSERT INTO upgrade_check (k) VALUES (@k)", key);
            return key;
        }

        // the stand-ins are one machine state: a lock file keeps two test runs from sharing it at once
        private const string LockFile = "/var/tmp/retail-stubs.lock";
        private readonly FileStream _Lock;

        public UpgradeDbTests()
        {
            DateTime end = DateTime.Now.AddMinutes(10);
            while (true)
            {
                try
                {
                    // CreateNew throws IOException when the file exists, so a successful create is
                    // the lock acquisition.
                    _Lock = new FileStream(LockFile, FileMode.CreateNew, FileAccess.Write);
                    return;
                }
                catch (IOException)
                {
                    // A lock not written for 10 minutes, or a wait past 10 minutes, is deleted;
                    // the loop retries a second later. Example: a file last written 11 minutes ago
                    // is removed on the first failure and taken on the next try.
                    if (DateTime.Now > end || File.GetLastWriteTime(LockFile) < DateTime.Now.AddMinutes(-10))
                        File.Delete(LockFile);
                    System.Threading.Thread.Sleep(1000);
                }
            }
        }

        public void Dispose()
        {
            string output;
            // The reset runs while the lock is still held, so the next holder starts from a reset
            // layout; its exit code is ignored.
            _Run("bash", Path.Combine(Repo, "stubs", "setup.sh") + " --reset", Repo, out output);
            _Lock.Dispose();
            File.Delete(LockFile);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)] // the new server's folder already holds a cluster, installed by the same account on the next port
        public void MajorUpgradeMigratesTheDataToTheNewServerOnTheOldPort(bool TargetInstalled)
        {
            string current = _Setup("16.0");
            string key = _WriteRow();

            string output;
            if (TargetInstalled)
            {
                // The postgres account's password comes from the laid-out accounts folder and
                // serves as both the service and the superuser password for an install on port
                // 5434.
                string password = File.ReadAllText("/var/tmp/retail-stubs/accounts/postgres");
                File.Copy("/var/tmp/retail-stubs/installer.exe", "/var/tmp/retail-stubs/setup/postgresql-16.0-1-windows-x64.exe");
                Assert.True(_Run("mono", "/var/tmp/retail-stubs/setup/postgresql-16.0-1-windows-x64.exe --mode unattended --superaccount postgres --serviceaccount postgres --servicepassword "
                                 + password + " --superpassword " + password + " --serverport 5434", Repo, out output) == 0, output);
            }
            // Expected afterwards: the old folder is gone, the new server's config says port 5433
            // and the marker row is still there.
            Assert.True(_Upgrade("\"pgPath=" + current + "\"", out output) == 0, output);

            Assert.False(Directory.Exists(current), output);
            Assert.Contains("port = 5433", File.ReadAllText(PgRoot + "/16.0/data/postgresql.conf"));
            Assert.Equal(1L, _Scalar("SELECT count(*) FROM upgrade_check WHERE k = @k", key));
            // the replication service's settings (the file it was started with) name the new server's tools
            Assert.Equal(PgRoot + "/16.0/bin/", RepConfigsCollection.LoadFromXmlFile("/etc/polaris/repdconf.xml").RepServices[0].BddSaveUtilities);

            // A "profiles" request to the replication service on port 7380 shows it answers after
            // the switch.
            RepStream stream = new RepStream();
            stream.Open(new ProgressTraitment(null), "localhost", 7380);
            RepMessage answer = stream.Send(new ProgressTraitment(null), "profiles");
            stream.Close();
            Assert.Equal(RepAnswerStatus.Succeed, answer.AnswerCode);
        }

        [Fact]
        public void MajorUpgradeKeepsTheOldServerWhenTheReplicationServiceDoesNotAnswer()
        {
            string current = _Setup("16.0");
            // the replication service comes back up after the migration but listens on no port
            string service = "/var/tmp/retail-stubs/services/PolarisRep";
            // Only StartCmd lines are replaced: starting the service then runs a detached sleep
            // and records its pid, so the service runs but answers nothing.
            string[] lines = File.ReadAllLines(service);
            for (int i = 0; i < lines.Length; i++)
                if (lines[i].StartsWith("StartCmd="))
                    lines[i] = "StartCmd=setsid sleep 600 </dev/null >/dev/null 2>&1 & echo $! > /var/tmp/retail-stubs/repd.pid";
            File.WriteAllLines(service, lines);

            string output;
            // Exit code 1, and the old install folder must still exist.
            Assert.True(_Upgrade("\"pgPath=" + current + "\"", out output) == 1, output);

            Assert.Contains("La migration des données à echouée", output);
            Assert.True(Directory.Exists(current), output);
        }

        [Fact]
        public void ResyncAsksTheReplicationServiceForALocalResyncInsteadOfMigrating()
        {
            string current = _Setup("16.0");

            // the replication service, asked for a local resync, stops; the new server gets an empty database for it
            string output;
            // resync=1 replaces the data migration, so the output must not mention it.
            Assert.True(_Upgrade("\"pgPath=" + current + "\" resync=1", out output) == 0, output);

            Assert.Contains("Le service est démarré la resynchronisation locale va débuter.", output);
            Assert.DoesNotContain("Migration des données", output);
            Assert.False(Directory.Exists(current), output);
            Assert.Contains("port = 5433", File.ReadAllText(PgRoot + "/16.0/data/postgresql.conf"));
            // the shop database on the new server is empty: nothing was migrated, the resync fills it
            Assert.Equal(0L, _Scalar("SELECT count(*) FROM pg_tables WHERE schemaname = 'public'", ""));
        }

        [Fact]
        public void MinorUpgradeStaysInPlace()
        {
            string output;
            // The first major.minor number in the pg_config output plus ".1" is the offered
            // version; for example "PostgreSQL 15.4" gives "15.4.1".
            _Run("pg_config", "--version", Repo, out output);
            string minor = System.Text.RegularExpressions.Regex.Match(output, @"\d+\.\d+").Value + ".1";
            string current = _Setup(minor);
            string key = _WriteRow();

            // minor=1 without pgPath; the single install folder must be unchanged and the marker
            // row kept.
            Assert.True(_Upgrade("minor=1", out output) == 0, output);

            Assert.Equal(new[] { current }, Directory.GetDirectories(PgRoot));
            Assert.Contains("Téléchargement de postgresql-" + minor, output);
            Assert.Equal(1L, _Scalar("SELECT count(*) FROM upgrade_check WHERE k = @k", key));
        }

        [Fact]
        public void MinorOnlyRefusesAMajorUpgrade()
        {
            string current = _Setup("16.0");

            string output;
            // Offering 16.0 with minor=1 must end with exit code 255 and the folder list under
            // PgRoot unchanged.
            int code = _Upgrade("\"pgPath=" + current + "\" minor=1", out output);

            Assert.Equal(255, code);
            Assert.Contains("Les migrations de bases de données sont désactivées", output);
            Assert.Equal(new[] { current }, Directory.GetDirectories(PgRoot));
        }
    }
}
