using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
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
    /// The fuel used by vehicles and units (RZZP_PO, RZZP_JO: the balance of the fuelUsage2
    /// function of db/036_Reports.sql), the refuellings by tanks (RZTU_POL) and the distances by
    /// shifts (SHIFTDET), opened and generated as the main form and the window's worker do, against
    /// the SQL stand-in loaded with db/, with the program's state after login.
    /// </summary>
    [Collection("SqlServer")]
    public partial class FuelAndShiftReportsTests : IDisposable
    {
        readonly SqlServerFixture mSql;
        readonly ReportsConfig mReports;
        readonly Configuration mConfig;

        public FuelAndShiftReportsTests(SqlServerFixture sql)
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

        /// <summary>Workers a test added; they leave the shared database, where the card-file tests list every worker.</summary>
        readonly System.Collections.Generic.List<int> mWorkers = new System.Collections.Generic.List<int>();

        /// <summary>The SQL that takes a worker a test added out of the database, with its card numbers.</summary>
        internal static string DeleteWorker(int w)
        {
            return "DELETE FROM ValuesRFID WHERE idObject = " + w + " AND idTable = 6; DELETE FROM WorkersNew WHERE idUser = " + w + "; DELETE FROM Persons WHERE idUser = " + w + "; SELECT 1";
        }

        public void Dispose()
        {
            foreach (int w in mWorkers)
                Scalar(DeleteWorker(w));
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

        static FBaseDockReport Open(FormInfo info)
        {
            bool isNew;
            var form = (FBaseDockReport)MInf.ModInfo.FormFactory(info, out isNew);
            Assert.True(isNew);
            Assert.True(form.InitContent());
            return form;
        }

        static FBaseDockReport Open(string name)
        {
            return Open(MInf.ModInfo.Forms.Single(f => f.UniqName == name));
        }

        static void Close(FBaseDockReport form)
        {
            MInf.ModInfo.RemoveForm(((IFormPlugin)form).Info);
            form.Dispose();
        }

        int AddVehicle(string name, int idOwner)
        {
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('" + name + "', 1, " + idOwner + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO MOVehicles (idMeasureObject, globalID, registrationNr) VALUES (" + mo + ", N'G-" + mo + "', N'" + name + "'); SELECT 1");
            return mo;
        }

        /// <summary>
        /// A fuel sensor of the vehicle aggregated under the routes (1): 50 l until 12:00, 60 l
        /// after; a refuelling of 40 l at 10:00 and a drop of 5 l at 14:00 (and a refused one of
        /// 7 l at 15:00), each from the first level to the second.
        /// </summary>
        void AddFuel(int mo, string day)
        {
            int param = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Paliwo', 278, " + mo + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int fg = Scalar("INSERT INTO FuelAgregation (idParameter, idAgregationType, start, idAggregationValue) VALUES (" + param + ", 1, '2030-01-01', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO FuelLevels (idFuelAgregation, start, stop, average) VALUES (" + fg + ", '" + day + " 06:00', '" + day + " 11:59', 50), (" +
                fg + ", '" + day + " 12:00', '" + day + " 23:00', 60); SELECT 1");
            string levels = Scalar("SELECT MIN(idFuelLevel) FROM FuelLevels WHERE idFuelAgregation = " + fg) + ", " + Scalar("SELECT MAX(idFuelLevel) FROM FuelLevels WHERE idFuelAgregation = " + fg);
            foreach (string[] ch in new[] { new[] { "10:00", "40", "1" }, new[] { "14:00", "-5", "1" }, new[] { "15:00", "-7", "0" } })
            {
                int change = Scalar("INSERT INTO FuelChanges (idMeasureObject, idFuelAgregation, idFuelLevelStart, idFuelLevelStop, accepted) VALUES (" + mo + ", " + fg + ", " + levels + ", " + ch[2] + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
                Scalar("INSERT INTO FuelChangeDesc (idFuelChange, start, stop, changeVal, best) VALUES (" + change + ", '" + day + " " + ch[0] + "', '" + day + " " + ch[0] + "', " + ch[1] + ", 1); SELECT 1");
            }
        }

        /// <summary>A route of the vehicle (aggregation 1) with its distance.</summary>
        void AddRoute(int mo, string start, string stop, double km)
        {
            int param = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('GPS', 1, " + mo + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int cond = Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter, start) VALUES (1, " + param + ", '2020-01-01'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO Events (idMeasureObject, idEventCondition, start, stop, distance) VALUES (" + mo + ", " + cond + ", '" + start + "', '" + stop + "', " +
                km.ToString(System.Globalization.CultureInfo.InvariantCulture) + "); SELECT 1");
        }

        static DateTime Utc(string s)
        {
            return DateTime.SpecifyKind(DateTime.Parse(s, System.Globalization.CultureInfo.InvariantCulture), DateTimeKind.Utc);
        }

        /// <summary>RZZP_PO: the fuel a vehicle used (level change less refuellings and drops) over its route time and distance.</summary>
        [Fact]
        public void FuelUsedByAVehicleIsItsBalanceOverTheRoutes()
        {
            int mo = AddVehicle("KR 3690", 1);
            AddFuel(mo, "2033-07-01");
            AddRoute(mo, "2033-07-01 08:30", "2033-07-01 10:30", 100);
            AddRoute(mo, "2033-07-01 13:00", "2033-07-01 14:00", 25);

            FBaseDockReport form = Open("RZZP_PO");
            try
            {
                Assert.IsType<RzzpPoDataSet>(form.ActRepData.DataSet);
                form.ActRepData.DataSet.Parameters = new RzzpPoParamsObj
                {
                    DateStart = Utc("2033-07-01 08:00"),
                    DateStop = Utc("2033-07-01 18:00"),
                    MoList = new List<int> { mo },
                    AggValue = 1
                };
                Assert.True(form.ReadData());

                // 60 - 50 - 40 + 5: 25 l used in 3 h and 125 km; the refused drop does not count.
                // (Recalculate unboxes the function's REAL columns as float; the stand-in hands
                // computed columns over as float8, so it is not run here.)
                DataRow row = form.ActRepData.DataSet.EntryTable.Rows.Cast<DataRow>().Single();
                Assert.Equal("KR 3690", row["MoName"]);
                Assert.Equal(25.0, Convert.ToDouble(row["Fuel"]), 3);
                Assert.Equal(40.0, Convert.ToDouble(row["FuelTank"]), 3);
                Assert.Equal(-5.0, Convert.ToDouble(row["FuelLoss"]), 3);
                Assert.Equal(10800, Convert.ToInt32(row["WorkTime"]));
                Assert.Equal(25.0 / 3, Convert.ToDouble(row["Average"]), 3);
                Assert.Equal(20.0, Convert.ToDouble(row["AverageKM"]), 3);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RZZP_JO: the fuel of a unit's vehicles summed; its window opens from the module under its name.</summary>
        [Fact]
        public void FuelUsedByAUnitSumsItsVehicles()
        {
            int owner = Scalar("INSERT INTO Owners (name, idOwnerParent) VALUES ('Oddzial 3691', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            AddFuel(AddVehicle("KR 3691", owner), "2033-07-02");
            AddFuel(AddVehicle("KR 3692", owner), "2033-07-02");

            var info = new FormInfo(MInf.ModInfo.IdObject, 4043, "RZZP_JO", EFormType.MdiForm, EGrantObjType.OwnerUnit,
                "", "", "", EDialogType.None, null, 0);
            FBaseDockReport form = Open(info);
            try
            {
                form.ActRepData.DataSet.Parameters = new RzzpJoParamsObj
                {
                    DateStart = Utc("2033-07-02 08:00"),
                    DateStop = Utc("2033-07-02 18:00"),
                    OrgUnits = new[] { owner },
                    AggValue = 1
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow row = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Single();
                Assert.Equal("Oddzial 3691", row["OwnerName"]);
                Assert.Equal(50.0, Convert.ToDouble(row["Fuel"]), 3);
                Assert.Equal(80.0, Convert.ToDouble(row["FuelTank"]), 3);
                Assert.Equal(2, Convert.ToInt32(row["TankCnt"]));
                Assert.Equal(10.0, Convert.ToDouble(row["FuelLoss"]), 3);
                Assert.Equal(2, Convert.ToInt32(row["LossCnt"]));
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RZZPD_JO: a unit's refuellings seen by the sensors against the fuel booked as its vehicles' expenses.</summary>
        [Fact]
        public void SensorRefuellingsOfAUnitAreSetAgainstTheBookedFuel()
        {
            int owner = Scalar("INSERT INTO Owners (name, idOwnerParent) VALUES ('Oddzial 3694', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int mo1 = AddVehicle("KR 3694", owner), mo2 = AddVehicle("KR 3695", owner);
            AddFuel(mo1, "2033-07-07");
            AddFuel(mo2, "2033-07-07");
            // Booked: 35 and 30 l of fuel in the period, a service (type 2) and a purchase of the day after do not count.
            Scalar("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (" + mo1 + ", 1, '2033-07-07 10:05', 35), (" + mo2 + ", 1, '2033-07-07 10:10', 30), (" +
                mo2 + ", 2, '2033-07-07 11:00', 500), (" + mo2 + ", 1, '2033-07-08 09:00', 50); SELECT 1");

            FBaseDockReport form = Open("RZZPD_JO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RzzpdJoParamsObj
                {
                    DateStart = Utc("2033-07-07 00:00"),
                    DateStop = Utc("2033-07-08 00:00"),
                    OrgUnits = new[] { owner }
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow row = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Single();
                Assert.Equal("Oddzial 3694", row["OwnerName"]);
                Assert.Equal(80.0, Convert.ToDouble(row["FuelSum"]), 3);
                Assert.Equal(65.0, Convert.ToDouble(row["FuelSumD"]), 3);
                Assert.Equal(15.0, Convert.ToDouble(row["Difference"]), 3);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RZTZ_PO: a vehicle's routes and fuel by shifts; without a work schedule the whole day is free time (shift 4).</summary>
        [Fact]
        public void RoutesAndFuelOfAVehicleAreSummedByShifts()
        {
            int mo = AddVehicle("KR 3696", 1);
            AddFuel(mo, "2033-07-09");
            AddRoute(mo, "2033-07-09 08:30", "2033-07-09 10:30", 100);
            AddRoute(mo, "2033-07-09 13:00", "2033-07-09 14:00", 25);

            FBaseDockReport form = Open("RZTZ_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RztzPoParamsObj
                {
                    DateStart = new DateTime(2033, 7, 9, 0, 0, 0, DateTimeKind.Local).ToUniversalTime(),
                    DateStop = new DateTime(2033, 7, 10, 0, 0, 0, DateTimeKind.Local).ToUniversalTime(),
                    VehicleIds = new List<int> { mo }
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow row = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Single();
                Assert.Equal("KR 3696", row["MoName"]);
                Assert.Equal(4, row["Shift"]);
                Assert.Equal(125.0, (double)row["Distance"], 3);
                Assert.Equal(10800, row["RoutesTime"]);
                Assert.Equal(2, row["RoutesCnt"]);
                Assert.Equal(125.0 / 3, (double)row["AvSpeed"], 3);
                // 25 l used (60 - 50 - 40 + 5) and 40 l refuelled: 20 l per 100 km.
                Assert.Equal(25.0, (double)row["FUsage"], 3);
                Assert.Equal(40.0, (double)row["FTank"], 3);
                Assert.Equal(20.0, (double)row["FUsagePH"], 3);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>SHIFTDET: without a work schedule all is free time; a route over midnight is shared between the two days by its time.</summary>
        [Fact]
        public void DistancesByShiftsAreSharedAmongTheDaysByTheRouteTime()
        {
            int mo = AddVehicle("KR 3693", 1);
            AddRoute(mo, "2033-07-03 10:00", "2033-07-03 11:00", 30);
            AddRoute(mo, "2033-07-03 23:00", "2033-07-04 01:00", 40);

            FBaseDockReport form = Open("SHIFTDET");
            try
            {
                Assert.IsType<ShiftDetDataSet>(form.ActRepData.DataSet);
                form.ActRepData.DataSet.Parameters = new ShiftDetParamsObj
                {
                    DateStart = new DateTime(2033, 7, 3, 0, 0, 0, DateTimeKind.Local).ToUniversalTime(),
                    DateStop = new DateTime(2033, 7, 4, 23, 59, 59, DateTimeKind.Local).ToUniversalTime(),
                    MOList = new List<int> { mo }
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                DataRow car = rows.Single(r => (int)r["RowType"] == (int)ERowType.CarRow);
                Assert.Equal("KR 3693", car["MOName"]);
                // The free time of a day ends at 23:59:59: 3599 of the route's 7200 s fall on the first day.
                Assert.Equal(30 + 40 * 7199 / 7200.0, (double)car["TotalDistance"], 6);
                Assert.Equal(DBNull.Value, car["Shift1Distance"]);
                double[] days = rows.Where(r => (int)r["RowType"] == (int)ERowType.DataRow).Select(r => (double)r["FreeTimeDistance"]).ToArray();
                Assert.Equal(new[] { 30 + 40 * 3599 / 7200.0, 20.0 }.Select(d => Math.Round(d, 6)), days.Select(d => Math.Round(d, 6)));
                Assert.Equal((double)car["TotalDistance"], (double)rows.Last()["TotalDistance"], 6);
            }
            finally
            {
                Close(form);
            }
        }

        static string Sql(DateTime local)
        {
            return local.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// SHIFTDET with the unit's plan (shifts I 6-14 and II 14-22 on Mondays, saved as the
        /// organizer saves it): a route over the change of shifts is shared between them, the
        /// evening drive after the shifts is free time.
        /// </summary>
        [Fact]
        public void DistancesAreSharedAmongTheShiftsOfTheUnitsPlan()
        {
            int owner = Scalar("INSERT INTO Owners (name, idOwnerParent) VALUES ('Oddzial 3701', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            var save = new Torlafen.Organizer.BaseShiftsSave { IdScheduleEntity = owner, EntityType = (short)Torlafen.DataTypes.EntityTypes.OrgUnit };
            var plan = new DateTime(2000, 1, 3);
            foreach (int nr in new[] { 1, 2 })
            {
                var shift = new Torlafen.Organizer.BaseShiftData
                {
                    StartDate = new DateTime(2000, 1, 2),
                    Recurrence = 1,
                    StartHour = plan.AddHours(nr == 1 ? 6 : 14).ToUniversalTime(),
                    StopHour = plan.AddHours(nr == 1 ? 14 : 22).ToUniversalTime(),
                    BreakTime = 15,
                    OrderNumber = nr,
                    DayOfWeek = (byte)DayOfWeek.Monday,
                    IdScheduleTask = nr,
                    StopDate = System.Data.SqlTypes.SqlDateTime.Null,
                };
                save.Shifts.Add(new Torlafen.Organizer.ShiftKey(nr, (byte)DayOfWeek.Monday), shift);
            }
            Assert.True(save.Save());
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.OrgUnit);

            int mo = AddVehicle("KR 3701", owner);
            // An open plan reaches until tomorrow (ScheduleDataCache), so the day is one past.
            var monday = new DateTime(2026, 11, 30);
            AddRoute(mo, Sql(monday.AddHours(13)), Sql(monday.AddHours(15)), 60);
            AddRoute(mo, Sql(monday.AddHours(22).AddMinutes(30)), Sql(monday.AddHours(23)), 20);

            FBaseDockReport form = Open("SHIFTDET");
            try
            {
                form.ActRepData.DataSet.Parameters = new ShiftDetParamsObj
                {
                    DateStart = monday.ToUniversalTime(),
                    DateStop = monday.AddDays(1).AddSeconds(-1).ToUniversalTime(),
                    MOList = new List<int> { mo },
                    Summary = false
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.DoesNotContain(rows, r => (int)r["RowType"] == (int)ERowType.CarRow);
                DataRow day = rows.Single(r => (int)r["RowType"] == (int)ERowType.DataRow);
                Assert.Equal(monday, (DateTime)day["Date"]);
                Assert.Equal(30.0, (double)day["Shift1Distance"], 3);
                Assert.Equal(30.0, (double)day["Shift2Distance"], 3);
                Assert.Equal(DBNull.Value, day["Shift3Distance"]);
                Assert.Equal(20.0, (double)day["FreeTimeDistance"], 3);
                Assert.Equal(80.0, (double)day["TotalDistance"], 3);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RZTU_POL: the chosen options are kept in the settings even when no vehicle is chosen, which is an empty report.</summary>
        [Fact]
        public void RefuellingsByTanksKeepTheOptionsAndNoVehicleIsAnEmptyReport()
        {
            var ds = new RztuPolDataSet();
            ds.Parameters = new RztuPolParamsObj
            {
                DateStart = Utc("2033-07-05 00:00"),
                DateStop = Utc("2033-07-06 00:00"),
                MOList = new List<int>(),
                Tanks = true,
                Losses = false,
                MainTank = true,
                OtherTank = false
            };
            Assert.True(ds.ReadData());
            Assert.Empty(ds.ResultTable.Rows);
            Assert.True(AGS.Config.GetValue("/Reports/RZTU_POL/Tanks", false));
            Assert.False(AGS.Config.GetValue("/Reports/RZTU_POL/Losses", true));
            Assert.True(AGS.Config.GetValue("/Reports/RZTU_POL/MainTank", false));
            Assert.False(AGS.Config.GetValue("/Reports/RZTU_POL/OtherTank", true));
        }
    }
}
