using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.UserReports
{
    /// <summary>
    /// What 040's report tests share: the program's state after login (FormConnect and LoginUser)
    /// against the SQL stand-in loaded with db/, the report windows made by the module's
    /// FormFactory as MainForm.RunFromFormInfo makes them, and the rows the tests put in.
    /// </summary>
    public abstract class UserReportsTestBase : IClassFixture<SqlServerFixture>, IDisposable
    {
        protected readonly SqlServerFixture mSql;
        readonly Configuration mConfig = AGS.Config;

        protected UserReportsTestBase(SqlServerFixture sql)
        {
            mSql = sql;
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            AGS.Config = new Configuration();
            if (AGS.Reports == null)
                AGS.Reports = new ReportsConfig();
            if (AGS.TableColSettings == null)
                AGS.TableColSettings = new TableColumnSettings();
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            // The user logged in (the vehicle trees show the units the user sees).
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            AGS.CliConn = new Torlafen.ClientConn.ClientConn2();
            TorlafenMessageBox.NoShow = true;
        }

        public virtual void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.CliConn = null;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
            AGS.Config = mConfig;
        }

        /// <summary>A window of MInf.ModInfo (or of ModInfo2 for EPP_PO), its content made.</summary>
        internal static FBaseDockReport Open(string uniqName, IModulePlugin module = null)
        {
            module = module ?? Torlafen.UserReports.MInf.ModInfo;
            FormInfo info = module.Forms.Single(f => f.UniqName == uniqName);
            bool isNew;
            var form = (FBaseDockReport)module.FormFactory(info, out isNew);
            Assert.True(isNew);
            Assert.True(((IFormInitialize)form).InitContent());
            return form;
        }

        internal static void Generate(FBaseDockReport form, IReportParameters par)
        {
            form.ActRepData.DataSet.Parameters = par;
            // As OnGenerateReport: the data set reads on the form's worker (not busy here).
            form.ActRepData.DataSet.BWorker = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            Assert.True(form.ReadData());
            Assert.True(form.Recalculate());
        }

        protected object ScalarObj(string sql, params object[] values)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                var cmd = new SqlCommand(sql, c);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        protected void Exec(string sql, params object[] values)
        {
            ScalarObj(sql, values);
        }

        protected int Scalar(string sql, params object[] values)
        {
            return Convert.ToInt32(ScalarObj(sql, values));
        }

        /// <summary>A vehicle of the user's unit.</summary>
        protected int AddVehicle(string name, string refName = null)
        {
            return Scalar("INSERT INTO MeasureObjects (name, type, idOwner, refName) VALUES (@p0, 1, 1, @p1); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                name, (object)refName ?? DBNull.Value);
        }

        /// <summary>An event of the aggregate (1 a trip) with its own condition.</summary>
        protected int AddEvent(int idMO, int idAggregateValue, DateTime start, DateTime stop, double? distance = null, float? maxSpeed = null)
        {
            return Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (@p0, 0); " +
                "INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance, maxSpeed) " +
                "VALUES (@p1, (SELECT MAX(idEventCondition) FROM EventConditions), @p2, @p3, @p4, @p5); " +
                "SELECT MAX(idEvent) FROM Events",
                idAggregateValue, idMO, start, stop, (object)distance ?? DBNull.Value, (object)maxSpeed ?? DBNull.Value);
        }

        /// <summary>A condition of the aggregate on a parameter of the vehicle, as BradeZa reads a
        /// vehicle's events by (GetRoutes, GetWork).</summary>
        protected int AddCondition(int idMO, int idAggregateValue)
        {
            int param = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('ign', 1, @p0); SELECT CAST(SCOPE_IDENTITY() AS INT)", idMO);
            return Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter, start) VALUES (@p0, @p1, '2020-01-01'); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                idAggregateValue, param);
        }

        protected int AddEventOf(int idCondition, int idMO, DateTime start, DateTime stop, double? distance = null)
        {
            return Scalar("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (@p0, @p1, @p2, @p3, @p4); SELECT MAX(idEvent) FROM Events",
                idMO, idCondition, start, stop, (object)distance ?? DBNull.Value);
        }

        /// <summary>A fuel sensor of the vehicle aggregated for routes (fuelUsage), with its averaged
        /// levels: pairs of time and level.</summary>
        protected int AddFuelLevels(int idMO, params object[] timesAndLevels)
        {
            int param = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('fuel', 1, @p0); SELECT CAST(SCOPE_IDENTITY() AS INT)", idMO);
            int fg = Scalar("INSERT INTO FuelAgregation (idParameter, idAgregationType, start, idAggregationValue) VALUES (@p0, 1, '2020-01-01', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)", param);
            for (int i = 0; i < timesAndLevels.Length; i += 2)
                Exec("INSERT INTO FuelLevels (idFuelAgregation, start, stop, average) VALUES (@p0, @p1, @p1, @p2)", fg, timesAndLevels[i], timesAndLevels[i + 1]);
            return fg;
        }

        protected int AddTrip(int idMO, DateTime start, DateTime stop, double distance, float maxSpeed)
        {
            return AddEvent(idMO, 1, start, stop, distance, maxSpeed);
        }

        protected void AddGps(int idMO, DateTime time, double lon, double lat)
        {
            Exec("INSERT INTO ValuesGPS (idMeasureObject, time, longitude, latitude) VALUES (@p0, @p1, @p2, @p3)", idMO, time, lon, lat);
        }
    }
}
