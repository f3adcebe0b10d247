/*
 * Opens report windows the way the reports module builds them and runs their data reads against
 * the shared SQL Server database. The constructor sets the same connection, cache, user and
 * localizer globals as the mailing tests. It then saves AGS.Reports and AGS.Config and swaps in an
 * empty ReportsConfig, Configuration, TableColumnSettings and ClientConn2, which Dispose restores
 * or clears. Open asks MInf.ModInfo's FormFactory for a new window, checks that the window carries
 * the FormInfo it was made from and runs InitContent. Close removes the window from the module
 * before disposing of it. Each test inserts its rows with literal SQL, sets the window's
 * parameters and calls ReadData and, where results are summed, Recalculate.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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
    /// Report windows opened as the main form opens them (MInf.ModInfo's FormFactory, then
    /// InitContent) and generated as the window's worker does (ReadData, Recalculate), against the
    /// SQL stand-in loaded with db/, with the program's state after login.
    /// </summary>
    [Collection("SqlServer")]
    public class ReportWindowsTests : IDisposable
    {
        readonly SqlServerFixture mSql;
        /// <summary>
        /// Hold the globals this class replaces, so Dispose can put back what other test classes
        /// share.
        /// </summary>
        readonly ReportsConfig mReports;
        readonly Configuration mConfig;

        public ReportWindowsTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            AGS.CacheConn = AGS.SqlConnMgr.GetCacheConnection();
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            // What loading a configuration without report settings leaves (Configuration.LoadConfig),
            // and what MainForm makes after login: the tables' column settings, the server link.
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

        /// <summary>The report window of the name, new from the module and initialised.</summary>
        static FBaseDockReport Open(string name)
        {
            // Single throws when the name is not registered, or is registered more than once.
            FormInfo info = MInf.ModInfo.Forms.Single(f => f.UniqName == name);
            bool isNew;
            // isNew is asserted true, so the module must not already hold a window for this
            // FormInfo.
            var form = (FBaseDockReport)MInf.ModInfo.FormFactory(info, out isNew);
            Assert.True(isNew);
            Assert.Same(info, ((IFormPlugin)form).Info);
            Assert.True(form.InitContent());
            return form;
        }

        static void Close(FBaseDockReport form)
        {
            // Unregisters the window from the module first, then frees its controls.
            MInf.ModInfo.RemoveForm(((IFormPlugin)form).Info);
            form.Dispose();
        }

        [Fact]
        public void EventsReportFromTheModuleClipsTheEventsToThePeriod()
        {
            // Type 1 with owner 1, the same values the other vehicle test uses.
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 4321', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // This aggregation value's name is what the report shows as the event name.
            int stop = Scalar("INSERT INTO AggregationValues (name) VALUES ('Tankowanie'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // Three events: 07:30–08:20, 08:40–09:30 and 11:00–11:10. Each batch inserts its own
            // condition and takes that condition's id with SCOPE_IDENTITY for the event.
            foreach (string[] ev in new[] { new[] { "07:30", "08:20" }, new[] { "08:40", "09:30" }, new[] { "11:00", "11:10" } })
                Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (" + stop + ", 1); " +
                    "INSERT INTO Events (idMeasureObject, idEventCondition, start, stop) VALUES (" + mo +
                    ", CAST(SCOPE_IDENTITY() AS INT), '2033-04-01 " + ev[0] + "', '2033-04-01 " + ev[1] + "'); SELECT 1");

            FBaseDockReport form = Open("RSZDA_PO");
            try
            {
                Assert.IsType<RszdaPoDataSet>(form.ActRepData.DataSet);
                // One hour, 08:00 to 09:00, for this object only.
                form.ActRepData.DataSet.Parameters = new RszdaPoParamsObj
                {
                    DateStart = new DateTime(2033, 4, 1, 8, 0, 0),
                    DateStop = new DateTime(2033, 4, 1, 9, 0, 0),
                    MOID = mo
                };
                Assert.True(form.ReadData());

                // The two events that overlap the hour, each cut to it: 20 and 20 minutes.
                DataRow[] rows = form.ActRepData.DataSet.EntryTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(2, rows.Length);
                Assert.All(rows, r => Assert.Equal("Tankowanie", r["EventName"]));
                // EventTime is in seconds: 07:30–08:20 is cut to 08:00–08:20 and 08:40–09:30 to
                // 08:40–09:00, and 20 × 60 = 1200 each. The 11:00 event gives no row.
                Assert.Equal(new[] { 1200, 1200 }, rows.Select(r => Convert.ToInt32(r["EventTime"])).ToArray());
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>ECO_PO: a vehicle's routes of a day summed with their eco statistics, rated as ECO_WO rates workers.</summary>
        [Fact]
        public void EcoDrivingOfVehiclesSumsTheRoutesOfEachDay()
        {
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 3601', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // A vehicle record whose registration matches the object's name.
            Scalar("INSERT INTO MOVehicles (idMeasureObject, globalID, registrationNr) VALUES (" + mo + ", N'G-3601', N'KR 3601'); SELECT 1");
            int param = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('GPS', 1, " + mo + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The condition starts well before the report's day, so both route events fall under
            // it.
            int cond = Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter, start) VALUES (1, " + param + ", '2033-01-01'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // Two routes of 40 and 20 km in one hour each; 6 km of them over 120 km/h.
            foreach (string[] r in new[] { new[] { "08:00", "09:00", "40", "4" }, new[] { "12:00", "13:00", "20", "2" } })
            {
                // Both routes reach 130 km/h, above the 120 km/h threshold the over-speed length
                // column counts.
                int ev = Scalar("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance, maxSpeed) VALUES (" + mo + ", " + cond +
                    ", '2033-06-01 " + r[0] + "', '2033-06-01 " + r[1] + "', " + r[2] + ", 130); SELECT CAST(SCOPE_IDENTITY() AS INT)");
                // Both routes get the same acceleration and braking sums; only the over-120 length
                // differs, 4 and 2 km.
                Scalar("INSERT INTO DynamicStats (idEvent, accelSum, accelCnt, decelSum, decelCnt, accIntensitySum, overSpeedLen120) VALUES (" + ev +
                    ", 300, 50, 450, 50, 120000, " + r[3] + "); SELECT 1");
            }

            FBaseDockReport form = Open("ECO_PO");
            try
            {
                // One UTC day. Turning daily output on and the summary off makes one data row for
                // the day, under a row for the vehicle.
                form.ActRepData.DataSet.Parameters = new EcoPoParamsObj
                {
                    DateStart = new DateTime(2033, 6, 1, 0, 0, 0, DateTimeKind.Utc),
                    DateStop = new DateTime(2033, 6, 2, 0, 0, 0, DateTimeKind.Utc),
                    MOList = new System.Collections.Generic.List<int> { mo },
                    SummaryRep = false,
                    DailyRep = true
                };
                Assert.True(form.ReadData());
                // ResultTable is read only after Recalculate has run on the entries ReadData
                // loaded.
                Assert.True(form.Recalculate());

                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                DataRow day = rows.Single(r => (int)r["RowType"] == (int)ERowType.Data);
                // 40 + 20 = 60 km over 2 routes.
                Assert.Equal(60.0, (double)day["RoutesLen"], 6);
                Assert.Equal(2, day["RoutesCount"]);
                // 60 km in two hours of driving gives 30 km/h.
                Assert.Equal(30.0, (double)day["AvgSpeed"], 6);
                // 6 km of 60 over 120 km/h: 10 km per 100 km.
                Assert.Equal(10.0, (double)day["SpeedExceedingLen100"], 6);
                // The vehicle's row is named 'KR 3601', the name given to both the object and its
                // registration.
                Assert.Equal("KR 3601", rows.Single(r => (int)r["RowType"] == (int)ERowType.Car)["RowName"]);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// Default periods: a report's dates chosen in FCfgDefDates from the reports' settings page
        /// (last week for ROK_OO) are kept in AGS.Reports and set in the window's parameter panel
        /// when it opens; the dialog refuses to close without a report.
        /// </summary>
        [Fact]
        public void ADefaultPeriodSetForAReportIsTheOneItsWindowOpensWith()
        {
            // What MainForm.InsertReportForm registers for each report window.
            foreach (FormInfo fi in new ModuleInfo().Forms)
                AGS.Reports.InsertRepInfo(fi);
            // A fresh module's settings page, filled from AGS.Reports by InitContent and then
            // SetContent.
            var page = new ModuleInfo().ConfigCanvas.OfType<ReportsCfgCanv>().Single();
            page.InitContent();
            page.SetContent();

            bool refused = false;
            // ButAdd_Click does not return until the dialog closes, so the dialog is driven by a
            // Windows Forms timer ticking in the message loop that runs while it is shown.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Polls every 100 ms until a visible FCfgDefDates exists.
                FCfgDefDates dlg = Application.OpenForms.OfType<FCfgDefDates>().FirstOrDefault(f => f.Visible);
                if (dlg == null)
                    return;
                // Stopped before the OK handler is invoked, so a later tick cannot run it again.
                timer.Stop();
                MethodInfo ok = typeof(FCfgDefDates).GetMethod("okCancelLogo1_ClickOk", BindingFlags.Instance | BindingFlags.NonPublic);
                var dates = (ComboBox)typeof(FCfgDefDates).GetField("CBDateDefault", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg);
                // The dialog's list: import from another report, then this/last/next... day, week: 7 is last week.
                dates.SelectedIndex = 7;
                // The first OK has no report chosen; DialogResult staying None records the
                // refusal.
                ok.Invoke(dlg, new object[] { dlg, EventArgs.Empty });
                refused = dlg.DialogResult == DialogResult.None;
                ((Torlafen.CommonComp.ComboReports)typeof(FCfgDefDates).GetField("CBReports", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dlg)).SelectItem("ROK_OO");
                // With ROK_OO chosen, this OK stores its period and closes the dialog, letting
                // ButAdd_Click return.
                ok.Invoke(dlg, new object[] { dlg, EventArgs.Empty });
            };
            using (timer)
            {
                timer.Start();
                typeof(ReportsCfgCanv).GetMethod("ButAdd_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { page, EventArgs.Empty });
            }

            Assert.True(refused);
            // The stored period is keyed by the report's unique name.
            Assert.Equal(EReportDefDates.LastWeek, AGS.Reports.ReportDatesList["ROK_OO"].Dates);
            FBaseDockReport form = Open("ROK_OO");
            try
            {
                // The window reads AGS.Reports when it opens, so its start is the start of last
                // week computed now.
                Assert.Equal(DateUtilities.GetStartOfLastWeek(), ((ReportParamsControl)form.ParamPanel).DtRange.StartDateTime);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void EveryBuiltReportWindowOpensFromTheModuleAndAnUnknownNameGivesNone()
        {
            // Each name is opened and closed in turn, so no two windows are ever open at once.
            string[] built = { "RSCP_KPO", "RSCP_KPR", "RSLT_PO", "RSLU_PO", "RZCP_PO", "RZCP_PR", "RECP_PO", "RDP_PR", "RZMP_PR", "RZMP_PO", "RCPP_PO", "FUELALL_POL", "RTR_PR", "LPG_POL", "LPG_FL", "SAFE_WO", "ECO_WO", "RCO2_PO",
                "ROK_OO", "ROK_SO", "ROK_SP", "RZTZ_PO", "SPEED_PP", "RMPK_PO", "RZZIP_PO", "Eco_Heavy", "ECO_PO", "ROK_POO" };
            foreach (string name in built)
            {
                FBaseDockReport form = Open(name);
                try
                {
                    // InitContent made the window's first report, with its own data set.
                    Assert.NotNull(form.ActRepData.DataSet);
                    // The window holds exactly one report, and it is the active one.
                    Assert.Same(form.ActRepData, form.Reports.Single());
                }
                finally
                {
                    Close(form);
                }
            }

            bool isNew;
            // A FormInfo carrying the module's IdObject and a name no report window has.
            var other = new FormInfo(MInf.ModInfo.IdObject, 1, "NO_SUCH_REPORT", EFormType.MdiForm, EGrantObjType.OwnerUnit,
                "", "", "", EDialogType.None, null, 0);
            // An unknown name gives no window and leaves isNew false.
            Assert.Null(MInf.ModInfo.FormFactory(other, out isNew));
            Assert.False(isNew);
        }
    }
}
