using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Reports
{
    /// <summary>
    /// The events of vehicles summed over a period (RZZDA_PO by vehicles, RFPS_PO by a unit's
    /// vehicles), opened and generated as the main form and the window's worker do, against the SQL
    /// stand-in loaded with db/.
    /// </summary>
    [Collection("SqlServer")]
    public class EventReportsTests : IDisposable
    {
        readonly SqlServerFixture mSql;
        readonly ReportsConfig mReports;
        readonly Configuration mConfig;

        public EventReportsTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            mReports = AGS.Reports;
            mConfig = AGS.Config;
            AGS.Config = new Configuration();
            AGS.Reports = new ReportsConfig();
            AGS.TableColSettings = new TableColumnSettings();
            AGS.CliConn = new Torlafen.ClientConn.ClientConn2();
            TorlafenMessageBox.NoShow = true;
        }

        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.Reports = mReports;
            AGS.Config = mConfig;
            AGS.TableColSettings = null;
            AGS.CliConn = null;
            AGS.Glob.User = null;
            AGS.CacheMgr = null;
            AGS.CacheConn = null;
            AGS.SqlConnMgr.CloseAll();
        }

        int Scalar(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return Convert.ToInt32(new SqlCommand(sql, c).ExecuteScalar());
            }
        }

        static FBaseDockReport Open(string name)
        {
            bool isNew;
            var form = (FBaseDockReport)MInf.ModInfo.FormFactory(MInf.ModInfo.Forms.Single(f => f.UniqName == name), out isNew);
            Assert.True(isNew);
            Assert.True(form.InitContent());
            return form;
        }

        static void Close(FBaseDockReport form)
        {
            MInf.ModInfo.RemoveForm(((IFormPlugin)form).Info);
            form.Dispose();
        }

        /// <summary>A vehicle of the owner with events 07:30-08:20, 08:40-09:30 and 11:00-11:10 of the day.</summary>
        int AddVehicleWithEvents(string name, int idOwner, string day)
        {
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('" + name + "', 1, " + idOwner + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            foreach (string[] ev in new[] { new[] { "07:30", "08:20" }, new[] { "08:40", "09:30" }, new[] { "11:00", "11:10" } })
                Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (1, 1); " +
                    "INSERT INTO Events (idMeasureObject, idEventCondition, start, stop) VALUES (" + mo +
                    ", CAST(SCOPE_IDENTITY() AS INT), '" + day + " " + ev[0] + "', '" + day + " " + ev[1] + "'); SELECT 1");
            return mo;
        }

        /// <summary>RZZDA_PO: the events of a vehicle that overlap the period, each cut to it, counted and summed in hours.</summary>
        [Fact]
        public void EventsOfVehiclesAreCountedAndTheirTimeCutToThePeriod()
        {
            int mo = AddVehicleWithEvents("KR 3697", 1, "2033-08-01");

            FBaseDockReport form = Open("RZZDA_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RzzdaPoParamsObj
                {
                    DateStart = new DateTime(2033, 8, 1, 8, 0, 0),
                    DateStop = new DateTime(2033, 8, 1, 10, 0, 0),
                    VehicleIds = new List<int> { mo }
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                // 20 and 50 minutes of the two events inside 08:00-10:00.
                DataRow row = form.ActRepData.DataSet.ChartTable.Rows.Cast<DataRow>().Single();
                Assert.Equal("KR 3697", ((string)row["MoName"]).Trim());
                Assert.Equal(2f, row["EventCnt"]);
                Assert.Equal(70 / 60f, (float)row["EventTime"], 4);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// Clicks the toolbar's Generate as the user does, then lets the window's worker and the
        /// table's loading end; the rows the table shows.
        /// </summary>
        internal static string[] GenerateFromToolbar(FBaseDockReport form)
        {
            ClickGenerate(form);
            return form.ActRepData.BrwsTable.TableModel.Rows.Cast<global::XPTable.Models.Row>()
                .Select(r => string.Join("|", r.Cells.Cast<global::XPTable.Models.Cell>().Select(c => Convert.ToString(c.Data ?? c.Text)))).ToArray();
        }

        /// <summary>As GenerateFromToolbar, for a window whose table is a grid: each row's cells as
        /// the grid shows them; Generate is enabled again.</summary>
        internal static string[] GenerateGridFromToolbar(FBaseDockReport form)
        {
            ClickGenerate(form);
            Assert.True(GenerateEnabled(form));
            var grid = form.ActRepData.TableView.Controls.OfType<DataGridView>().First();
            return grid.Rows.Cast<DataGridViewRow>()
                .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.FormattedValue)))).ToArray();
        }

        /// <summary>Clicks the grid's column header, as a user does to sort by that column.</summary>
        internal static void ClickColumnHeader(DataGridView grid, int column)
        {
            typeof(DataGridView).GetMethod("OnColumnHeaderMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(column, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
        }

        static void ClickGenerate(FBaseDockReport form)
        {
            var button = GenerateButton(form);
            // A window whose toolbar shows no Generate (its mask names none) generates by the main form's F5.
            if (button.Visible)
                button.RaiseClick();
            else
                form.GenerateReport(form, EventArgs.Empty);
            Assert.True(form.ActRepData.OnGenerate);
            var table = form.ActRepData.BrwsTable;
            var load = table == null ? null : (BackgroundWorker)typeof(BrwsTableDs).GetField("Worker", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(table);
            for (int i = 0; i < 4800 && (form.ActRepData.OnGenerate || (load != null && load.IsBusy)); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(25);
            }
            Assert.False(form.ActRepData.OnGenerate);
        }

        static DevComponents.DotNetBar.ButtonItem GenerateButton(FBaseDockReport form)
        {
            return (DevComponents.DotNetBar.ButtonItem)typeof(FBaseDockReport).GetField("BItemGenerate", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>Whether the window's Generate button is enabled (again, after a generation).</summary>
        internal static bool GenerateEnabled(FBaseDockReport form)
        {
            return GenerateButton(form).Enabled;
        }

        /// <summary>RZZDA_PO generated twice from its toolbar for the vehicle chosen in its panel: the same row both times.</summary>
        [Fact]
        public void AReportGeneratedTwiceShowsTheSameRows()
        {
            int mo = AddVehicleWithEvents("KR 3701", 1, "2033-08-03");

            FBaseDockReport form = Open("RZZDA_PO");
            try
            {
                form.ParamPanel.Parameters = new RzzdaPoParamsObj
                {
                    DateStart = new DateTime(2033, 8, 3, 8, 0, 0),
                    DateStop = new DateTime(2033, 8, 3, 10, 0, 0),
                    VehicleIds = new List<int> { mo },
                    AllCars = true
                };
                string[] first = GenerateFromToolbar(form);
                string[] second = GenerateFromToolbar(form);

                // The vehicle's row (its name, 2 events, 70 minutes in seconds) and the sums under it.
                Assert.Equal(new[] { "KR 3701|2|4200", " |2|4200" }, first);
                Assert.Equal(first, second);
                Assert.Equal(2f, form.ActRepData.DataSet.ChartTable.Rows.Cast<DataRow>().Single()["EventCnt"]);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RFPS_PO: the same sums for every vehicle of a unit, and none for vehicles of other units.</summary>
        [Fact]
        public void EventsOfAUnitsVehiclesAreSummedByVehicle()
        {
            int owner = Scalar("INSERT INTO Owners (name, idOwnerParent) VALUES ('Oddzial 3698', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            AddVehicleWithEvents("KR 3698", owner, "2033-08-02");
            AddVehicleWithEvents("KR 3699", owner, "2033-08-02");
            AddVehicleWithEvents("KR 3700", 1, "2033-08-02");

            FBaseDockReport form = Open("RFPS_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RfPsPoParamsObj
                {
                    DateStart = new DateTime(2033, 8, 2, 9, 0, 0),
                    DateStop = new DateTime(2033, 8, 2, 12, 0, 0),
                    UnitId = owner
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                // 30 minutes of the second event and the whole third one (10) for each vehicle of the unit.
                DataRow[] rows = form.ActRepData.DataSet.ChartTable.Rows.Cast<DataRow>().OrderBy(r => (string)r["MoName"]).ToArray();
                Assert.Equal(new[] { "KR 3698", "KR 3699" }, rows.Select(r => ((string)r["MoName"]).Trim()));
                Assert.All(rows, r => Assert.Equal(2f, r["EventCnt"]));
                Assert.All(rows, r => Assert.Equal(40 / 60f, (float)r["EventTime"], 4));
            }
            finally
            {
                Close(form);
            }
        }
    }
}
