/*
 * MSTest tests for the database upgrader; the one test looks up a PostgreSQL service by path, and
 * the assembly setup and cleanup hooks do nothing.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using upgrade_db;
using System.Data.SqlClient;

namespace TestsUnitaire
{
    [TestClass]
    public class TestAPI
    {
        [AssemblyInitialize()]
        public static void Classinit(TestContext context)
        {
        }


        [AssemblyCleanup()]
        public static void EndTest()
        {
        }

        [TestMethod]
        public void TestService()
        {
            // The ?. gives a null name instead of throwing when no service is returned, so this
            // test fails only if the lookup itself throws.
            string name =DatabaseUpgrader._GetPostgreSQLServiceWithPath("")?.ServiceName;
        }

    }
}
