using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.Analisys;
using Torlafen.ClientConn;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Analysis
{
    /// <summary>
    /// The analysis module's (003) windows and reports against the SQL stand-in loaded with db/,
    /// with the program's state after login: each window is made as its module's FormFactory makes
    /// it and initialised, and a report is generated as the window's worker does (ReadData,
    /// Recalculate) for a period and vehicles the test put rows in.
    /// </summary>
    [Collection("SqlServer")]
    public class AnalysisDbTests : IDisposable
    {
        readonly SqlServerFixture mSql;
        readonly Configuration mConfig;
        readonly string mCfgFile;

        public AnalysisDbTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
            // What MainForm sets up after login: the column settings of the tables, the server link.
            AGS.TableColSettings = new TableColumnSettings();
            AGS.CliConn = new ClientConn2();
            // The settings file as the program loads it at start (which also sets AGS.Reports).
            mConfig = AGS.Config;
            mCfgFile = Path.Combine(Path.GetTempPath(), "analysis-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(mCfgFile);
            AGS.ApplicationDataPath = mCfgFile;
            File.Copy(Path.Combine(RepoFiles.ClientDir, "Galtavan.cfg"), AGS.ApplicationDataPath + @"\" + "Galtavan.cfg");
            AGS.Config = new Configuration();
            AGS.Config.LoadConfig("Galtavan.cfg");
        }

        public void Dispose()
        {
            AGS.Config = mConfig;
            Directory.Delete(mCfgFile, true);
            TorlafenMessageBox.NoShow = false;
            AGS.CliConn = null;
            AGS.TableColSettings = null;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        object Query(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return new SqlCommand(sql, c).ExecuteScalar();
            }
        }

        int Scalar(string sql)
        {
            return Convert.ToInt32(Query(sql));
        }

        int Vehicle(string name)
        {
            return Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('" + name + "', 2, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
        }

        /// <summary>The report window as the module's FormFactory hands it out, initialised.</summary>
        static T Open<T>(T form, ushort idForm, string name) where T : FBaseDockReport, IFormPlugin
        {
            form.Info = new FormInfo(9500, idForm, name, EFormType.Form, EGrantObjType.Plugin, "", "", "", EDialogType.None, null);
            form.Info.IsOpen = true;
            Assert.True(form.InitContent());
            return form;
        }

        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        [Fact]
        public void ExpensesAreAddedListedAndTheirDescriptionEdited()
        {
            int mo = Vehicle("WE 1001");
            using (var form = Open(new CostPoForm(), 9506, "COST_PO"))
                Assert.IsType<CostPoParams>(form.ParamPanel);

            var item = new CostItem { IdVehicle = mo, IdEType = 1, Date = new DateTime(2026, 4, 3, 10, 0, 0, DateTimeKind.Utc), Quantity = 50, Cost = 300 };
            Assert.True(BaseExpenses.AddExpense(item));
            int id = Scalar("SELECT MAX(idExpense) FROM FMVehicleExpenses WHERE idVehicle = " + mo);

            var param = new CostPoParamsObj { DateStart = new DateTime(2026, 4, 1), DateStop = new DateTime(2026, 4, 30), MOList = new List<int> { mo }, ExpenseTypesList = new List<int> { 1, 2 } };
            var ds = new CostPoDataSet { Parameters = param };
            Assert.True(ds.ReadData());
            Assert.True(ds.Recalculate());
            CostItem read = ds.ExpensesDict[mo].Single();
            Assert.Equal(id, read.IdExpense);
            Assert.Equal(300d, read.Cost);
            Assert.Equal(50d, read.Quantity);

            Assert.True(BaseExpenses.ModExpense(id, "Tankowanie Orlen"));
            Assert.Equal("Tankowanie Orlen", Query("SELECT info FROM FMVehicleExpenses WHERE idExpense = " + id));
        }

        [Fact]
        public void FuelConsumptionSumsTheRefuelsAndTheRoutesOfEachVehicle()
        {
            int mo = Vehicle("WE 1002");
            int cond = Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (1, 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (" + mo + ", " + cond + ", '2026-05-04 08:00', '2026-05-04 10:00', 200); " +
                   "INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (" + mo + ", 1, '2026-05-04 12:00', 40); " +
                   "INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (" + mo + ", 1, '2026-05-05 12:00', 20); " +
                   "INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (" + mo + ", 2, '2026-05-05 12:00', 5); SELECT 1");
            using (var form = new AvFuelForm())
            {
                form.Info = new FormInfo(9500, 9504, "AV_FUEL", EFormType.Form, EGrantObjType.Plugin, "", "", "", EDialogType.None, null);
                Assert.True(form.InitContent());
                Assert.IsType<AvFuelParams>(form.ParamPanel);
            }

            var ds = new AvFuelDataSet { Parameters = new AvFuelParamsObj { DateStart = new DateTime(2026, 5, 1), DateStop = new DateTime(2026, 5, 31), MOList = new List<int> { mo } } };
            Assert.True(ds.ReadData());
            Assert.True(ds.Recalculate());
            FuelCostData row = ds.FuelCostList.Single(r => r.IdMO == mo);
            Assert.Equal(60d, row.SumTank);
            Assert.Equal(7200, row.WorkTime);
            Assert.Equal(200d, row.Distance);
            Assert.Equal(30d, row.AvsUsage100km, 3);
        }

        [Fact]
        public void AgcvWindowSumsTheRoutesOfEachVehicleForThePeriod()
        {
            int mo = Vehicle("WE 1003");
            int cond = Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (1, 0); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (" + mo + ", " + cond + ", '2026-07-06 08:00', '2026-07-06 09:00', 80); " +
                   "INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (" + mo + ", " + cond + ", '2026-07-06 10:00', '2026-07-06 12:00', 120); SELECT 1");
            AgCvDataSet.FreeInstance();
            try
            {
                using (var form = new AGCVForm())
                {
                    form.Info = new FormInfo(9500, 9503, "AGCVForm", EFormType.FormFromFileSystem, EGrantObjType.Plugin, "", "", "", EDialogType.None, null);
                    form.Show();
                    var dtFrom = Field<DateTimePicker>(form, "DtFrom");
                    var dtTo = Field<DateTimePicker>(form, "DtTo");
                    dtFrom.Value = new DateTime(2026, 7, 6, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
                    dtTo.Value = new DateTime(2026, 7, 7, 0, 0, 0, DateTimeKind.Utc).ToLocalTime();
                    Field<Button>(form, "BApply").PerformClick();

                    ListViewItem row = Field<ListView>(form, "LvVehicles").Items.Cast<ListViewItem>()
                        .Single(i => ((FilteredData.VehicleStatObject)i.Tag).IDVehicle == mo);
                    var stat = (FilteredData.VehicleStatObject)row.Tag;
                    Assert.Equal(200f, stat.RouteLength, 3);
                    Assert.Equal(3f, stat.RouteTime, 3);
                }
            }
            finally
            {
                AgCvDataSet.FreeInstance();
            }
        }

        [Fact]
        public void PeriodEndingBeforeItsStartIsRefused()
        {
            using (var panel = new ApPoParams())
            {
                panel.DtRange.StartUTC = new DateTime(2026, 6, 2, 0, 0, 0, DateTimeKind.Utc);
                panel.DtRange.StopUTC = new DateTime(2026, 6, 1, 0, 0, 0, DateTimeKind.Utc);
                Assert.Null(panel.Parameters);
            }
        }

        [Fact]
        public void DynamicDriveSettingsPageSavesAndReadsTheChartChoice()
        {
            using (var canv = new AnalisysCfgCanv())
            {
                canv.InitContent();
                canv.SetContent();
                var box = Field<CheckBox>(canv, "ChBoxShowChart");
                Assert.True(box.Checked);
                box.Checked = false;
                Assert.True(canv.GetContent());
                Assert.False(AGS.Config.GetValue("/Main/Analisys/ASP_PO/ShowChart", true));
                box.Checked = true;
                canv.SetContent();
                Assert.False(box.Checked);
            }
        }
    }
}
