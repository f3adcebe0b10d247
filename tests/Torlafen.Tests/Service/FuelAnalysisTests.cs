/*
 * Exercises the fuel analysis code against the shared SQL Server fixture: rows are inserted with
 * plain SQL, the analysis object reads them, and its static edit methods change them. The analysis
 * and edit types are looked up by name. Read and Edit create and call them by reflection, and Get
 * reads their results by field or property name. Each test uses its own measure object id (31 or
 * 32), which keeps its rows apart from the other test's rows in the shared database.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using Torlafen.FuelAgregationDefs;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Service;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Service
{
    /// <summary>
    /// The fuel algorithm analysis (FFuelAlgAnalize's reading, BaseFuelAnalize, and its edits of a
    /// change, BaseFuelChange) against the SQL stand-in.
    /// </summary>
    [Collection("SqlServer")]
    public class FuelAnalysisTests : IDisposable
    {
        /// <summary>
        /// Fixture shared by the SqlServer collection; its connection string serves both the
        /// application's connection manager and Scalar.
        /// </summary>
        readonly SqlServerFixture mSql;

        public FuelAnalysisTests(SqlServerFixture sql)
        {
            mSql = sql;
            // Points the global connection manager at the fixture database, the one the analysis
            // code under test reads and writes.
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
        }

        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            // Closes the connections opened through the manager during the test.
            AGS.SqlConnMgr.CloseAll();
        }

        int Scalar(string sql)
        {
            // Opens a new connection for each batch. ExecuteScalar returns the first column of the
            // batch's SELECT, so inserts end with SELECT CAST(SCOPE_IDENTITY() AS INT) for the new
            // id, or with SELECT 1 when the id is not needed.
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return Convert.ToInt32(new SqlCommand(sql, c).ExecuteScalar());
            }
        }

        static object Get(object o, string name)
        {
            // Looks for a public field first and then a public property; a name that is neither
            // fails with NullReferenceException.
            var f = o.GetType().GetField(name);
            return f != null ? f.GetValue(o) : o.GetType().GetProperty(name).GetValue(o);
        }

        /// <summary>Aggregation of vehicle idMo with levels 40, 90 and 85 and the change 40 -> 90 with its two assessments (50 counting, 48 with move).</summary>
        int AddAnalysedAggregation(int idMo, out int idPar, out int idCh)
        {
            // Three levels give two neighbouring pairs, 40 -> 90 and 90 -> 85, and a change is
            // stored only for the first pair.
            idPar = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Fuel', 1, " + idMo + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int idAgg = Scalar("INSERT INTO FuelAgregation (idParameter, idAgregationType, start, offFlag) VALUES (" + idPar + ", 1, '2026-01-01', 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int l1 = Scalar("INSERT INTO FuelLevels (idFuelAgregation, start, stop, average) VALUES (" + idAgg + ", '2026-03-01 10:00', '2026-03-01 11:00', 40); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int l2 = Scalar("INSERT INTO FuelLevels (idFuelAgregation, start, stop, average) VALUES (" + idAgg + ", '2026-03-01 11:10', '2026-03-01 13:00', 90); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO FuelLevels (idFuelAgregation, start, stop, average) VALUES (" + idAgg + ", '2026-03-01 14:00', '2026-03-01 15:00', 85); SELECT 1");
            idCh = Scalar("INSERT INTO FuelChanges (idMeasureObject, idFuelAgregation, idFuelLevelStart, idFuelLevelStop, accepted, algoritmVer) VALUES (" + idMo + ", " + idAgg + ", " + l1 + ", " + l2 + ", 5, 3); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // Two assessments of the same interval, 50 without move and 48 with move; the tests
            // expect 50 to count until it is switched.
            Scalar("INSERT INTO FuelChangeDesc (idFuelChange, start, stop, changeVal, valRate, sdValRate, accepted, best, move) VALUES (" + idCh + ", '2026-03-01 11:00', '2026-03-01 11:10', 50, 0.9, 0.1, 5, 1, 0); SELECT 1");
            Scalar("INSERT INTO FuelChangeDesc (idFuelChange, start, stop, changeVal, valRate, sdValRate, accepted, best, move) VALUES (" + idCh + ", '2026-03-01 11:00', '2026-03-01 11:10', 48, 0.8, 0.2, 5, 0, 1); SELECT 1");
            return idAgg;
        }

        /// <summary>The changes as the analysis window reads them (Generate's background work).</summary>
        static IList Read(int idAgg, int idPar, int idMo)
        {
            var par = new FuelAnalizeParams { IdFuelAggregation = idAgg, IdFuelParameter = idPar, IdMeasureObj = idMo };
            // The true argument lets Activator use a non-public constructor; an unknown type name
            // throws instead of returning null.
            object analize = Activator.CreateInstance(typeof(FFuelAlgAnalize).Assembly.GetType("Torlafen.Service.BaseFuelAnalize", true), true);
            analize.GetType().GetField("Params").SetValue(analize, par);
            // Progress reporting is enabled because BackgroundWorker refuses ReportProgress
            // otherwise; the worker itself is never started.
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            Assert.True((bool)analize.GetType().GetMethod("Read").Invoke(analize, new object[] { worker }));
            return (IList)Get(analize, "FuelChanges");
        }

        static bool Edit(string method, params object[] args)
        {
            Type t = typeof(FFuelAlgAnalize).Assembly.GetType("Torlafen.Service.BaseFuelChange", true);
            // Public static methods are looked up by name and invoked with no instance.
            return (bool)t.GetMethod(method).Invoke(null, args);
        }

        [Fact]
        public void EditedValueAndSwitchedAssessmentAreReadBack()
        {
            // The global user is replaced by one with id 7 for the edits and restored in finally.
            UserInfo user = AGS.Glob.User;
            var editor = new UserInfo();
            editor.SetUserId(7);
            AGS.Glob.User = editor;
            try
            {
                int idPar, idCh;
                int idAgg = AddAnalysedAggregation(32, out idPar, out idCh);

                // "Value" on the stored change: the assessment that counts takes it.
                Assert.True(Edit("ChangeVal", idCh, 55f));
                var changes = Read(idAgg, idPar, 32);
                Assert.Equal(55f, (float)Get(changes[0], "AlgConfirmVal"));

                // Double click on the other assessment: it counts from now on.
                Assert.True(Edit("ChangeBestValue", changes[0]));
                changes = Read(idAgg, idPar, 32);
                Assert.Equal(48f, (float)Get(changes[0], "AlgConfirmVal"));

                // "Value" on the pair without a stored change adds one, accepted.
                Assert.True(Edit("AddChange", changes[1], 6f));
                changes = Read(idAgg, idPar, 32);
                // The placeholder had ID 0; after AddChange the pair reads back with a stored id
                // and the new value.
                Assert.NotEqual(0, (int)Get(changes[1], "ID"));
                Assert.Equal(6f, (float)Get(changes[1], "AlgConfirmVal"));
                Assert.Equal(AcceptFuelChange.Checked, (AcceptFuelChange?)Get(changes[1], "Grade"));
                // An added change gets algoritmVer 100, not the 3 stored by the setup.
                Assert.Equal(100, Scalar("SELECT algoritmVer FROM FuelChanges WHERE idFuelChange = " + (int)Get(changes[1], "ID")));

                // "Discard": the change stays, graded bad.
                Assert.True(Edit("Discard", idCh));
                // Checked through SQL, since the change stays stored and only its grade changes.
                Assert.Equal((int)AcceptFuelChange.Bad, Scalar("SELECT accepted FROM FuelChanges WHERE idFuelChange = " + idCh));
            }
            finally
            {
                AGS.Glob.User = user;
            }
        }

        [Fact]
        public void AnalysisPairsNeighbouringLevelsWithTheirStoredChanges()
        {
            // The same rows as AddAnalysedAggregation builds, here for measure object 31.
            int idPar = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Fuel', 1, 31); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int idAgg = Scalar("INSERT INTO FuelAgregation (idParameter, idAgregationType, start, offFlag) VALUES (" + idPar + ", 1, '2026-01-01', 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int l1 = Scalar("INSERT INTO FuelLevels (idFuelAgregation, start, stop, average) VALUES (" + idAgg + ", '2026-03-01 10:00', '2026-03-01 11:00', 40); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int l2 = Scalar("INSERT INTO FuelLevels (idFuelAgregation, start, stop, average) VALUES (" + idAgg + ", '2026-03-01 11:10', '2026-03-01 13:00', 90); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO FuelLevels (idFuelAgregation, start, stop, average) VALUES (" + idAgg + ", '2026-03-01 14:00', '2026-03-01 15:00', 85); SELECT 1");
            int idCh = Scalar("INSERT INTO FuelChanges (idMeasureObject, idFuelAgregation, idFuelLevelStart, idFuelLevelStop, accepted, algoritmVer) VALUES (31, " + idAgg + ", " + l1 + ", " + l2 + ", 5, 3); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO FuelChangeDesc (idFuelChange, start, stop, changeVal, valRate, sdValRate, accepted, best, move) VALUES (" + idCh + ", '2026-03-01 11:00', '2026-03-01 11:10', 50, 0.9, 0.1, 5, 1, 0); SELECT 1");
            Scalar("INSERT INTO FuelChangeDesc (idFuelChange, start, stop, changeVal, valRate, sdValRate, accepted, best, move) VALUES (" + idCh + ", '2026-03-01 11:00', '2026-03-01 11:10', 48, 0.8, 0.2, 5, 0, 1); SELECT 1");

            var par = new FuelAnalizeParams { IdFuelAggregation = idAgg, IdFuelParameter = idPar, IdMeasureObj = 31 };
            object analize = Activator.CreateInstance(typeof(FFuelAlgAnalize).Assembly.GetType("Torlafen.Service.BaseFuelAnalize", true), true);
            analize.GetType().GetField("Params").SetValue(analize, par);
            var worker = new BackgroundWorker { WorkerReportsProgress = true };
            Assert.True((bool)analize.GetType().GetMethod("Read").Invoke(analize, new object[] { worker }));

            // Two neighbouring pairs: the stored change with its two assessments (the one without
            // move counts), and a placeholder (ID 0) for the pair no change was stored for.
            var changes = (IList)Get(analize, "FuelChanges");
            // Three levels give two pairs, whether or not a change was stored for them.
            Assert.Equal(2, changes.Count);
            Assert.Equal(idCh, (int)Get(changes[0], "ID"));
            Assert.Equal(AcceptFuelChange.Checked, (AcceptFuelChange?)Get(changes[0], "Grade"));
            Assert.Equal(50f, (float)Get(changes[0], "AlgConfirmVal"));
            Assert.Equal(0, (int)Get(changes[1], "ID"));
            // The placeholder's value is the difference of its levels: 85 - 90 = -5.
            Assert.Equal(-5f, (float)Get(changes[1], "ChangeVal"));
        }
    }
}
