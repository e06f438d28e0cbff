/*
 * Checks that logs built in memory are written through the replicator and read back unchanged from
 * the database. Ecrit sends a LogWriter's instructions for a shop and takes the new logapplicatif
 * number from the XML answer in StrErr. Relit loads the log again by that number. Each test writes
 * a log, rereads it and compares fields, with random title suffixes keeping rows from other runs
 * apart.
 */
using System;
using System.Data;
using System.Linq;
using LienSGBDM;
using RepClient;
using RepCommon;
using RepGestionBase.Replication;
using RepGestionBase.Utilitaire;
using RepGestionSQL;
using TemplateObjet;
using Xunit;

namespace Tests.Writes
{
#pragma warning disable 612
    public class LogTests
    {
        private static string Ecrit(LogWriter Log, string No_Magasin)
        {
            // The test fails with the message text unless the answer is Succeed.
            RepMessage m = SGBDM.SendToReplicateur(new ProgressTraitment(), Log.InstructionsWrite(No_Magasin));
            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            return NoReturns.LoadFromXML(m.StrErr).ReturnNo_Interne("logapplicatif");
        }

        private static LogWriter Relit(string No_Log)
        {
            // The connection is disposed once Read returns, so the whole read happens inside this
            // using.
            using (IDbConnection c = SGBDM.ListeConnexions.GetConnection())
                return LogWriter.Read(new ProgressTraitment(), c, SGBDM.ListeConnexions.BaseSchema, No_Log);
        }

        /// <summary>
        /// LogWriter writes a log and its lines through the replicator and reads them back; the
        /// log's level is the highest of its lines'.
        /// </summary>
        [Fact]
        public void ALogIsWrittenAndReadBack()
        {
            // Eight hex characters from a new Guid make the title unique for this run.
            string titre = "journal-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            LogWriter log = new LogWriter(titre, TypeLogApplicatif.Information, SGBDM.ListeConnexions.BaseSchema);
            log.Add("première ligne");
            log.Add("ligne d'avertissement", Typeligne.Avertissement);
            log.Add("dernière ligne", Typeligne.Normal);
            // The shop is sent as the text "7"; the last assertion expects it back as the number
            // 7.
            string no = Ecrit(log, "7");

            LogWriter lu = Relit(no);
            Assert.Equal(titre, lu.Titre);
            Assert.Equal(TypeLogApplicatif.Information, lu.TypeLogApplicatif);
            // The warning line lifts the level above Normal, so the highest line level read back
            // is Avertissement.
            Assert.Equal(Typeligne.Avertissement, lu.NiveauErreur);
            Assert.Equal(new[] { "première ligne", "ligne d'avertissement", "dernière ligne" }, lu.LigneWriters.Select(l => l.Donnees).ToArray());
            Assert.Equal(7L, lu._No_MagasinSite);
        }

        /// <summary>
        /// PlagesParCollection writes one log line per collection with the ranges of its codes.
        /// </summary>
        [Fact]
        public void CodeRangesAreLoggedPerCollection()
        {
            LogWriter log = new LogWriter("plages-" + Guid.NewGuid().ToString("N").Substring(0, 8), TypeLogApplicatif.Information, SGBDM.ListeConnexions.BaseSchema);
            // Each collection's line starts with this format, its {0} replaced by the collection
            // name.
            solreVo.PlagesParCollection plages = new solreVo.PlagesParCollection(log, "Collection {0} : ");
            // Codes 1, 2, 3, 7 for A are expected to become "1-3, 7": a consecutive run collapses
            // into a range and a lone code stands by itself.
            foreach (long code in new long[] { 1, 2, 3, 7 })
                plages.AddCode("A", code);
            plages.AddCode("B", 20);
            plages.AddCode("B", 21);
            // Finish comes before Ecrit so that the range lines are in the log when its
            // instructions are written.
            plages.Finish();
            string no = Ecrit(log, "7");

            string[] lignes = Relit(no).LigneWriters.Select(l => l.Donnees).ToArray();
            Assert.Equal(new[] { "Collection A : 1-3, 7", "Collection B : 20-21" }, lignes);
        }

        /// <summary>
        /// An InstInsToLog writes one log for the day, shop and till, its fields making the log's
        /// line; it reads back as a log of that kind.
        /// </summary>
        [Fact]
        public void AnOperationLogIsAHeaderAndItsLine()
        {
            string message = "autorisation " + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Today's date, shop "7" and till 3 are the values checked after the reread.
            InstInsToLog ins = new InstInsToLog(DateTime.Today, "7", 3, TypeLogApplicatif.LogAutorisation,
                new Field("Datetime", StringSQL.FormatSQLDateTime(DateTime.UtcNow)), new Field("type", "1"), new Field("TypeMessage", "0"), new Field("Message", message));
            RepMessage m = SGBDM.SendToReplicateur(new ProgressTraitment(), ins, "7");
            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());

            LogWriter lu = Relit(NoReturns.LoadFromXML(m.StrErr).ReturnNo_Interne("logapplicatif"));
            Assert.Equal(TypeLogApplicatif.LogAutorisation, lu.TypeLogApplicatif);
            Assert.Equal(new[] { message }, lu.LigneWriters.Select(l => l.Donnees).ToArray());
            // No line type is passed here, yet the line is expected back as Avertissement.
            Assert.Equal(Typeligne.Avertissement, lu.LigneWriters[0].Typeligne);
            Assert.Equal(DateTime.Today, lu._datevte);
            Assert.Equal(3, lu._Caisse);
        }
    }
#pragma warning restore 612
}
