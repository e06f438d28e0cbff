/*
 * Exercises SQLDirectReader on the test database. A reader runs its query in Execute or
 * BeginExecute, hands the result's data reader to its DatasTraitment handlers, and reports the
 * outcome to TraitmentComplete. A reader may be built on the pool or on another reader's
 * connection, which lets statements share one session or nest while rows are still being read. The
 * tests cover writing and reading in one scope, conversions between column types, errors on the
 * calling thread and on a worker thread, and the table sizes reported by the pool's schema.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using DesignProgress;
using RepCommon;
using RepGestionSQL;
using TemplateObjet;
using Xunit;

namespace Tests.Sql
{
    public class SQLDirectReaderTests
    {
        /// <summary>
        /// The prefix plus 12 hex characters give an unquoted table name that stays valid and
        /// differs on every run.
        /// </summary>
        private static string Unique()
        {
            return "t_sql_" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>
        /// The job: in a connection scope (RawTraitement) the test writes rows, then a reader on
        /// that connection hands the query's rows to its DatasTraitment handler.
        /// </summary>
        [Fact]
        public void ReadRowsHandsEachRowToDatasTraitment()
        {
            string table = Unique();
            // Whole seconds keep the timestamp's formatted text equal on the way in and out.
            DateTime quand = new DateTime(2026, 3, 14, 15, 9, 26);
            var lues = new List<string>();
            var scope = new SQLDirectReader(SqlConnectionsPool.Default);
            // All statements in this handler are built on Reader.SQLConnection, so the TEMP table,
            // which PostgreSQL keeps per session, is visible to the insert and the select.
            scope.RawTraitement += delegate (SQLDirectReader Reader)
            {
                new SQLDirectReader(Reader.SQLConnection, "CREATE TEMP TABLE " + table + " (no int, libelle text, montant numeric, quand timestamp)").Execute(Reader);
                // AddSlash escapes the quote in "l'un", and FormatSQLDecimal writes 12.75m as
                // "12.75", the form the final assertion expects.
                new SQLDirectReader(Reader.SQLConnection, string.Format(
                    "INSERT INTO {0} VALUES (1, '{1}', {2}, '{3}'), (2, 'deux', 0.5, '{3}')",
                    table, StringSQL.AddSlash("l'un"), StringSQL.FormatSQLDecimal(12.75m), StringSQL.FormatSQLDateTime(quand))).Execute(Reader);
                // GenerationIN turns the keys "1" and "2" into the IN list; ORDER BY fixes the
                // order of the rows collected.
                var lecture = new SQLDirectReader(Reader.SQLConnection,
                    "SELECT no, libelle, montant, quand FROM " + table + " WHERE no IN (" + StringSQL.GenerationIN(new[] { "1", "2" }) + ") ORDER BY no");
                lecture.DatasTraitment += delegate (SQLDirectReader r, SQLReaderResult SqlDataResult)
                {
                    Assert.Contains("FROM " + table, SqlDataResult.Query);
                    while (SqlDataResult.DataReader.Read())
                    {
                        r.CancelCheck();
                        IDataReader d = SqlDataResult.DataReader;
                        lues.Add(string.Format("{0}|{1}|{2}|{3}", d.GetInt32(0), d.GetString(1), StringSQL.FormatSQLDecimal(d.GetDecimal(2)), StringSQL.FormatSQLDateTime(d.GetDateTime(3))));
                    }
                };
                // Passing Reader runs this select inside the outer scope, on the same connection.
                lecture.Execute(Reader);
            };
            scope.Execute(new ProgressTraitment());

            // Row 2 shows the decimal 0.5 formatted back as "0.5", and both rows carry the same
            // timestamp.
            Assert.Equal(new[] { "1|l'un|12.75|2026-03-14 15:09:26", "2|deux|0.5|2026-03-14 15:09:26" }, lues);
        }

        /// <summary>
        /// The code reads keys (bigint columns) with GetString and counts with GetInt32: the reader converts.
        /// </summary>
        [Fact]
        public void KeysReadAsTextOrAsAnotherNumberTypeAreConverted()
        {
            string lu = null; int n = 0;
            // 9000000001 is beyond the Int32 range, so the first key is only read as text; 42
            // fits, so GetInt32 can read the second bigint.
            var lecture = new SQLDirectReader(SqlConnectionsPool.Default, "SELECT 9000000001::bigint, 42::bigint");
            lecture.DatasTraitment += delegate (SQLDirectReader r, SQLReaderResult d)
            {
                d.DataReader.Read();
                lu = d.DataReader.GetString(0);
                n = d.DataReader.GetInt32(1);
            };
            lecture.Execute(new ProgressTraitment());
            Assert.Equal("9000000001", lu);
            Assert.Equal(42, n);
        }

        /// <summary>
        /// Bad SQL run by Execute: TraitmentComplete sees the server's error, and with no handler
        /// marking it handled, the caller gets it as an exception.
        /// </summary>
        [Fact]
        public void BadSqlReachesTraitmentCompleteAndTheCaller()
        {
            var reader = new SQLDirectReader(SqlConnectionsPool.Default, "SELECT no FROM " + Unique());
            bool lignes = false;
            Exception vue = null;
            reader.DatasTraitment += delegate { lignes = true; };
            // The handler leaves ExceptionHandled false, so Execute rethrows what it saw.
            reader.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled) { vue = Error; };

            // The table named by Unique was never created, so the server reports an undefined
            // table.
            var e = Assert.Throws<Npgsql.PostgresException>(() => reader.Execute(new ProgressTraitment()));
            Assert.Equal("42P01", e.SqlState);
            // Same instance: the caller receives the very exception that TraitmentComplete saw,
            // not a wrapper.
            Assert.Same(e, vue);
            Assert.False(lignes);
        }

        /// <summary>
        /// BeginExecute without a window runs on a worker thread: the error goes to
        /// TraitmentComplete, which marks it handled.
        /// </summary>
        [Fact]
        public void BeginExecuteHandsTheErrorToTraitmentComplete()
        {
            // "SELEC" makes the server reject the statement with a syntax error.
            var reader = new SQLDirectReader(SqlConnectionsPool.Default, "SELEC 1");
            Exception vue = null;
            // The event is set from the worker thread; the 30-second wait keeps a lost callback
            // from hanging the test.
            var fini = new ManualResetEvent(false);
            reader.DatasTraitment += delegate { };
            reader.TraitmentComplete += delegate (Traitment Source, Exception Error, ref bool ExceptionHandled)
            {
                vue = Error;
                ExceptionHandled = true;
                fini.Set();
            };
            reader.BeginExecute(null);

            Assert.True(fini.WaitOne(30000));
            Assert.Equal("42601", Assert.IsType<Npgsql.PostgresException>(vue).SqlState);
            // Result still records Erreur, even though the handler marked the error handled.
            Assert.Equal(ProgressStats.TEndResult.Erreur, reader.Result);
        }

        /// <summary>
        /// A reader started on Reader.SQLConnection while the outer reader still walks its rows
        /// (the code does this in DatasTraitment handlers) reads on a sibling connection.
        /// </summary>
        [Fact]
        public void NestedReaderWhileTheOuterOneIsReading()
        {
            var paires = new List<string>();
            var outer = new SQLDirectReader(SqlConnectionsPool.Default, "SELECT g FROM generate_series(1, 3) AS g ORDER BY g");
            outer.DatasTraitment += delegate (SQLDirectReader Reader, SQLReaderResult SqlDataResult)
            {
                while (SqlDataResult.DataReader.Read())
                {
                    int g = SqlDataResult.DataReader.GetInt32(0);
                    // Built on the outer reader's connection while its rows are still open; the
                    // summary above says it reads on a sibling connection.
                    var inner = new SQLDirectReader(Reader.SQLConnection, "SELECT " + g + " * 10");
                    inner.DatasTraitment += delegate (SQLDirectReader r, SQLReaderResult d)
                    {
                        d.DataReader.Read();
                        paires.Add(g + ":" + d.DataReader.GetInt32(0));
                    };
                    inner.Execute(Reader, new object[] { g });
                }
            };
            outer.Execute(new ProgressTraitment());

            // The pairs follow the outer query's order, each value multiplied by 10.
            Assert.Equal(new[] { "1:10", "2:20", "3:30" }, paires);
        }

        /// <summary>
        /// The pool's schema lists the database's tables with their columns' sizes.
        /// </summary>
        [Fact]
        public void BaseSchemaDescribesTablesAndColumnSizes()
        {
            string table = Unique();
            // A pool of its own is built from the current settings and is used both to create the
            // table and to read the schema.
            var pool = new SqlConnectionsPool(SqlSettings.Current);
            var cree = new SQLDirectReader(pool, "CREATE TABLE " + table + " (no_x serial PRIMARY KEY, titre varchar(40), note text)");
            cree.Execute(new ProgressTraitment());
            try
            {
                // The table is looked up by its upper-cased name; varchar(40) reports a size of
                // 40, and text reports int.MaxValue.
                InfoTable t = pool.BaseSchema.ReturnObject(table.ToUpper());
                Assert.NotNull(t);
                Assert.Equal(40, t.Champs.ReturnObject("titre").Taille);
                Assert.Equal(int.MaxValue, t.Champs.ReturnObject("note").Taille);
            }
            finally
            {
                // Unlike the temp table, this one is permanent, so it is dropped in finally even
                // when an assertion fails.
                new SQLDirectReader(pool, "DROP TABLE " + table).Execute(new ProgressTraitment());
            }
        }
    }
}
