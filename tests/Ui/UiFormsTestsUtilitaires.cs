/*
 * Checks that the technical utilities window offers exactly one SauvegardeBase and that running it
 * dumps the database as SQL into the current directory. The test writes a profil row whose name
 * holds a quote, points the working folder at a temporary folder seeded with an older dump, runs
 * the utility, restores the folder, then reads the single file left to find the row's INSERT.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using RepGestionSQL;
using TechUtils.Utilitaires;
using Xunit;

namespace Tests.Ui
{
    /// <summary>
    /// The technical utilities window (042) and the SQL dump of the database it runs.
    /// </summary>
    [Collection("UiLists")]
    public class UiFormsTestsUtilitaires
    {
        /// <summary>
        /// The utilities window lists SauvegardeBase; run from it, the dump writes
        /// Base0000UTF8.sql in the working folder with an INSERT for a row the test wrote,
        /// quotes doubled and the row's number kept.
        /// </summary>
        [Fact]
        public void SauvegardeBaseDumpsTheDatabaseAsSql()
        {
            // The quote checks that the dump doubles it; the five characters "dump'" come before
            // the Guid, which the search below recovers with Substring(5).
            string nom = "dump'" + Guid.NewGuid().ToString("N");
            IDbConnection c = SqlConnectionsPool.Default.GetConnection();
            long no;
            try
            {
                using (IDbCommand cmd = c.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO profil (utilisateur, rights) VALUES (@u, '') RETURNING no_profil";
                    IDbDataParameter p = cmd.CreateParameter();
                    p.ParameterName = "u";
                    p.Value = nom;
                    cmd.Parameters.Add(p);
                    no = Convert.ToInt64(cmd.ExecuteScalar());
                }
            }
            finally
            {
                SqlConnectionsPool.Default.ReleaseConnection(c);
            }

            string dossier = Path.Combine(Path.GetTempPath(), "dump-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dossier);
            // An older dump under another number; the file list checked after the run expects only
            // Base0000UTF8.sql to remain.
            File.WriteAllText(Path.Combine(dossier, "Base0007UTF8.sql"), "-- ancienne sauvegarde");
            string avant = Environment.CurrentDirectory;
            using (FormUtilitaires f = new FormUtilitaires())
            {
                SauvegardeBase s = f.Utilitaires.OfType<SauvegardeBase>().Single();
                // The dump writes into the current directory, so it is pointed at the temporary
                // folder only around the run and restored in finally even if the run throws.
                Environment.CurrentDirectory = dossier;
                try
                {
                    f.Lancer(s);
                }
                finally
                {
                    Environment.CurrentDirectory = avant;
                }
                Assert.Contains("Fichier en cours : profil", f.Journal);
            }

            Assert.Equal(new[] { "Base0000UTF8.sql" }, Directory.GetFiles(dossier).Select(Path.GetFileName).ToArray());
            string sql = File.ReadAllText(Path.Combine(dossier, "Base0000UTF8.sql"));
            Assert.Contains("DELETE FROM profil;", sql);
            string ligne = sql.Split('\n').Single(l => l.Contains(Guid.Parse(nom.Substring(5)).ToString("N")));
            Assert.StartsWith("INSERT INTO profil (", ligne);
            Assert.Contains("'" + no + "'", ligne);
            // The name dump' as a SQL literal, its quote doubled.
            Assert.Contains("'dump''" , ligne);
        }
    }
}
