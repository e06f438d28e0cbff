using System;
using System.Collections.Generic;
using LienSGBDM;
using Npgsql;
using RepClient;
using RepGestionBase.Replication;
using RepGestionSQL;
using TemplateObjet;
using Xunit;

namespace Tests.Writes
{
    public class WritesTests
    {
        private static string Unique(string prefixe)
        {
            return prefixe + "-" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        private static object Scalaire(string sql, params object[] valeurs)
        {
            using (NpgsqlConnection c = new NpgsqlConnection(SqlSettings.Current.ConnectionString))
            {
                c.Open();
                using (NpgsqlCommand cmd = new NpgsqlCommand(sql, c))
                {
                    for (int i = 0; i < valeurs.Length; i++)
                        cmd.Parameters.AddWithValue("p" + i, valeurs[i]);
                    return cmd.ExecuteScalar();
                }
            }
        }

        private static NoReturns Envoie(Instructions ins)
        {
            RepMessage m = SGBDM.SendToReplicateur(new ProgressTraitment(), ins);
            Assert.True(m.AnswerCode == RepAnswerStatus.Succeed, m.ToString());
            return NoReturns.LoadFromXML(m.StrErr);
        }

        /// <summary>
        /// Instructions sent with SGBDM.SendToReplicateur insert a log with two nested detail lines
        /// (which get the new log's number), then update the log and delete one line; the new rows'
        /// numbers come back in the answer.
        /// </summary>
        [Fact]
        public void InsertUpdateDeleteRowsThroughTheReplicator()
        {
            string titre = Unique("ecriture");
            InstructionInsert log = new InstructionInsert("logapplicatif", new Field("titre", titre), new Field("type", 2), new Field("date", DateTime.Today));
            log.Instructions.Add(new InstructionInsert("detlog", new Field("message", "un"), new Field("type", 0)));
            log.Instructions.Add(new InstructionInsert("detlog", new Field("message", "deux"), new Field("type", 1)));
            NoReturns r = Envoie(new Instructions { log });

            string no = r.ReturnNo_Interne("logapplicatif");
            Assert.Equal(no, Convert.ToString(Scalaire("SELECT no_logapplicatif FROM logapplicatif WHERE titre = @p0", titre)));
            List<string> lignes = r.ReturnNo_Internes("detlog");
            Assert.Equal(2, lignes.Count);
            Assert.Equal(2L, Scalaire("SELECT count(*) FROM detlog WHERE no_logapplicatif = @p0", long.Parse(no)));

            Envoie(new Instructions
            {
                new InstructionUpdate("logapplicatif", new Field("flag", 3), no),
                new InstructionDelete("detlog", lignes[0])
            });
            Assert.Equal(3, Scalaire("SELECT flag FROM logapplicatif WHERE no_logapplicatif = @p0", long.Parse(no)));
            Assert.Equal("deux", Scalaire("SELECT string_agg(message, ',') FROM detlog WHERE no_logapplicatif = @p0", long.Parse(no)));
        }

        /// <summary>
        /// An instruction that fails (an update of a row that does not exist) rolls the whole batch
        /// back: the insert sent before it in the same batch is not kept.
        /// </summary>
        [Fact]
        public void AFailingInstructionRollsTheWholeBatchBack()
        {
            string titre = Unique("annule");
            RepMessage m = SGBDM.SendToReplicateur(new ProgressTraitment(), new Instructions
            {
                new InstructionInsert("logapplicatif", new Field("titre", titre)),
                new InstructionUpdate("logapplicatif", new Field("flag", 1), "-1")
            });
            Assert.Equal(RepAnswerStatus.ActionAborted, m.AnswerCode);
            Assert.Equal(0L, Scalaire("SELECT count(*) FROM logapplicatif WHERE titre = @p0", titre));
        }

        /// <summary>
        /// A conditional update that matches nothing fails the batch unless its Erreur is false.
        /// </summary>
        [Fact]
        public void AConditionalUpdateMatchingNothingFailsOnlyWhenErreurIsSet()
        {
            string titre = Unique("condition");
            Instructions lot = new Instructions
            {
                new InstructionInsert("logapplicatif", new Field("titre", titre)),
                new InstructionUpdateWithCondition("logapplicatif", new Field[] { new Field("flag", 5) }, "titre = '{0}' AND flag = 9", new Field("titre", titre)) { Erreur = false }
            };
            Envoie(lot);
            Assert.Equal(0, Scalaire("SELECT flag FROM logapplicatif WHERE titre = @p0", titre));

            RepMessage m = SGBDM.SendToReplicateur(new ProgressTraitment(), new InstructionUpdateWithCondition("logapplicatif", new Field[] { new Field("flag", 5) }, "titre = '{0}' AND flag = 9", new Field("titre", titre)));
            Assert.Equal(RepAnswerStatus.ActionAborted, m.AnswerCode);
        }

        /// <summary>
        /// An instruction listed in another's Liens gets that one's new number (no_&lt;table&gt;), and an
        /// AutoCode numbers rows one after another within their group.
        /// </summary>
        [Fact]
        public void LinkedInstructionsGetTheNewNumberAndAutoCodesCountPerGroup()
        {
            string titre = Unique("lien");
            InstructionInsert log = new InstructionInsert("logapplicatif", new Field("titre", titre));
            Instructions lot = new Instructions { log };
            for (int i = 0; i < 3; i++)
            {
                InstructionInsert det = new InstructionInsert("detlog", new Field[] { new Field("message", "l" + i) }, new AutoCalCul[] { new AutoCode("refsolution", "no_logapplicatif") });
                log.Liens.Add(det.IdInsttruction);
                lot.Add(det);
            }
            NoReturns r = Envoie(lot);
            long no = long.Parse(r.ReturnNo_Interne("logapplicatif"));
            Assert.Equal("l0:1,l1:2,l2:3", Scalaire("SELECT string_agg(message || ':' || refsolution, ',' ORDER BY refsolution) FROM detlog WHERE no_logapplicatif = @p0", no));
        }

        /// <summary>
        /// InstInsToUpdate updates the row whose key columns match, and inserts one when none does.
        /// </summary>
        [Fact]
        public void InsertOrUpdateMatchesOnItsKeyColumns()
        {
            string titre = Unique("insupd");
            Envoie(new Instructions { new InstInsToUpdate("logapplicatif", new string[] { "titre" }, new Field[] { new Field("titre", titre), new Field("flag", 1) }) });
            Envoie(new Instructions { new InstInsToUpdate("logapplicatif", new string[] { "titre" }, new Field[] { new Field("titre", titre), new Field("flag", 7) }) });
            Assert.Equal(1L, Scalaire("SELECT count(*) FROM logapplicatif WHERE titre = @p0", titre));
            Assert.Equal(7, Scalaire("SELECT flag FROM logapplicatif WHERE titre = @p0", titre));
        }

        private static int CleEan13(string douze)
        {
            int somme = 0;
            for (int i = 0; i < 12; i++)
                somme += (douze[i] - '0') * (i % 2 == 0 ? 1 : 3);
            return (10 - somme % 10) % 10;
        }

        /// <summary>
        /// Barcodes made from a mask ("29&lt;id&gt;______&lt;key&gt;") follow each other and end with their
        /// EAN-13 check digit; the voucher nested under each code gets that code's number.
        /// </summary>
        [Fact]
        public void BarcodesFromAMaskFollowEachOtherAndNestedRowsGetTheirNumber()
        {
            string libelle = Unique("bon");
            Instructions lot = new Instructions();
            for (int i = 0; i < 2; i++)
            {
                InstructionInsert code = new InstructionInsert("code", new Field[] { new Field("type", 9) }, new AutoCalCul[] { new AutoCodeBarres("29<id>______<key>") });
                code.Instructions.Add(new InstructionInsert("bon", new Field("libelle", libelle), new Field("montant", 10m)));
                lot.Add(code);
            }
            Envoie(lot);

            string[] codes = Convert.ToString(Scalaire("SELECT string_agg(c.code, ',' ORDER BY c.code) FROM bon AS b JOIN code AS c USING(no_code) WHERE b.libelle = @p0", libelle)).Split(',');
            Assert.Equal(2, codes.Length);
            foreach (string c in codes)
            {
                Assert.Matches("^29[0-9]{11}$", c);
                Assert.Equal(CleEan13(c), c[12] - '0');
            }
            Assert.Equal(long.Parse(codes[0].Substring(2, 10)) + 1, long.Parse(codes[1].Substring(2, 10)));
        }

        /// <summary>
        /// The card update of a sale adds the sale's totals to the loyalty card and moves its end
        /// date to the sale's date plus the card type's days.
        /// </summary>
        [Fact]
        public void ACardUpdateAddsTheSaleToTheCard()
        {
            NoReturns r = Envoie(new Instructions { new InstructionInsert("carte", new Field("total_vente", 100m), new Field("n_point", 5), new Field("total_passage", 2)) });
            string carte = r.ReturnNo_Interne("carte");
            InstMajCarte maj = new InstMajCarte(carte) { TotalVente = 25.5m, TotalPassage = 1, TotalArticle = 3, N_Point = 10, Date_Vte = new DateTime(2026, 3, 1), ModifDateValidite = true, NBJour = 30 };
            Envoie(new Instructions { maj });

            Assert.Equal("125.5|15|3|3|2026-03-31", Scalaire("SELECT total_vente::float8 || '|' || n_point || '|' || total_passage || '|' || total_article || '|' || to_char(date_validite, 'YYYY-MM-DD') FROM carte WHERE no_carte = @p0", long.Parse(carte)));
        }

        /// <summary>
        /// SGBDM.Action runs a job with a front-end context: its writes land and Termine follows;
        /// a failing write reaches Erreur instead, and nothing of it is kept.
        /// </summary>
        [Fact]
        public void AFrontEndActionWritesThenEndsOrReportsItsError()
        {
            string titre = Unique("action");
            bool termine = false;
            SGBDM.Action(null, c => c.SendToReplicateur(new InstructionInsert("logapplicatif", new Field("titre", titre))), t => termine = true);
            Assert.True(termine);
            Assert.Equal(1L, Scalaire("SELECT count(*) FROM logapplicatif WHERE titre = @p0", titre));

            string titre2 = Unique("action");
            Exception erreur = null;
            termine = false;
            SGBDM.Action(null, c => c.SendToReplicateur(new Instructions
            {
                new InstructionInsert("logapplicatif", new Field("titre", titre2)),
                new InstructionDelete("logapplicatif", "-1")
            }), t => termine = true, (t, e) => erreur = e);
            Assert.False(termine);
            Assert.IsType<ReplicationException>(erreur);
            Assert.Equal(0L, Scalaire("SELECT count(*) FROM logapplicatif WHERE titre = @p0", titre2));
        }
    }
}
