using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.UserReports;
using Xunit;

namespace Torlafen.Tests.UserReports
{
    /// <summary>
    /// 040's engine work and fuel reports against the SQL stand-in, their windows made by the
    /// module's FormFactory: RPA (engine work, fuel used and the norm, per vehicle and day), PRDM1
    /// (fuel and working time against the norms), RZPUR (each day's distance, fuel and booked
    /// refuellings), RZZPMT_PO (the sensor's refuellings against the booked ones), TANK_GS's
    /// note editor.
    /// </summary>
    public class FuelReportsTests : UserReportsTestBase
    {
        public FuelReportsTests(SqlServerFixture sql) : base(sql)
        {
        }

        [Fact]
        public void RpaSumsEachVehiclesEngineWorkAndFuel_AndListsTheDaysItWorked()
        {
            var day = new DateTime(2034, 8, 7);
            int car = AddVehicle("RP 1");
            Exec("INSERT INTO MOVehicles (idMeasureObject, combustion) VALUES (@p0, 12.0)", car);
            int work = AddCondition(car, 2);
            AddEventOf(work, car, day.AddHours(8), day.AddHours(10));
            AddEventOf(work, car, day.AddHours(12), day.AddHours(13));
            AddEventOf(work, car, day.AddDays(2).AddHours(9), day.AddDays(2).AddHours(9.5));
            AddTrip(car, day.AddDays(1).AddHours(9), day.AddDays(1).AddHours(10), 30.0, 60f);
            AddFuelLevels(car, day.AddHours(6), 80.0, day.AddHours(14), 62.0, day.AddDays(2).AddHours(8), 62.0, day.AddDays(2).AddHours(10), 56.0);

            var form = Open("RPA");
            try
            {
                var par = new RpaParamsObj { DateStart = day, DateStop = day.AddDays(3), MOList = new List<int> { car } };
                Generate(form, par);
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                // The vehicle's total, a gap, the vehicle's caption and the two days it worked.
                Assert.Equal(5, rows.Length);
                DataRow total = rows[0];
                Assert.Equal((int)ERowType.RowTypeOneCar, (int)total["RowType"]);
                Assert.Equal("RP 1", (string)total["VehicleUniqeName"]);
                Assert.Equal(AGS.TimeSpanFormat(12600, false, false), (string)total["WorkTimeEngine"]);
                Assert.Equal(24.0, (double)total["FuelUsage"], 3);
                Assert.Equal(42.0, (double)total["FuelUsageByNorm"], 3);
                Assert.Equal(24.0 / 3.5, (double)total["FuelUsageAvg"], 3);
                Assert.Equal("0.0", ((string)total["OdometerStart"]).Replace(',', '.'));
                Assert.Equal("30.0", ((string)total["OdometerStop"]).Replace(',', '.'));
                Assert.Equal((int)ERowType.RowTypeOneCarDailyCaption, (int)rows[2]["RowType"]);
                Assert.Equal(new[] { 18.0, 6.0 }, rows.Skip(3).Select(r => Math.Round((double)r["FuelUsage"], 3)).ToArray());
                Assert.Equal(new[] { 36.0, 6.0 }, rows.Skip(3).Select(r => Math.Round((double)r["FuelUsageByNorm"], 3)).ToArray());
                Assert.Equal(new[] { 10800, 1800 }.Select(s => AGS.TimeSpanFormat(s, false, false)), rows.Skip(3).Select(r => (string)r["WorkTimeEngine"]));

                // The window's table shows every row: the total, the gap, the caption and the days.
                var table = (RpaTable)form.ActRepData.TableView;
                table.SetContent(par);
                Assert.Equal(5, table.GridTable.Rows.Count);
                Assert.Equal("RP 1", ((string)table.GridTable.Rows[0].Cells["ColCar"].Value).Trim());
            }
            finally
            {
                Torlafen.UserReports.MInf.ModInfo.RemoveForm(((Torlafen.Plugins.IFormPlugin)form).Info);
                form.Dispose();
            }
        }

        /// <summary>A vehicle with an engine-hours counter (a COUNTER parameter) has its engine
        /// hours (GetWorkTime_MotoHours) in place of the odometer.</summary>
        [Fact]
        public void RpaGivesTheEngineHoursOfAVehicleWithACounter()
        {
            var day = new DateTime(2034, 8, 21);
            int car = AddVehicle("RP 2");
            Exec("INSERT INTO MOVehicles (idMeasureObject, combustion) VALUES (@p0, 12.0)", car);
            Exec("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('mth', 74, @p0)", car);
            int work = AddCondition(car, 2);
            AddEventOf(work, car, day.AddDays(-1).AddHours(8), day.AddDays(-1).AddHours(10));
            AddEventOf(work, car, day.AddHours(8), day.AddHours(11));

            var form = Open("RPA");
            try
            {
                Generate(form, new RpaParamsObj { DateStart = day, DateStop = day.AddDays(1), MOList = new List<int> { car } });
                DataRow total = form.ActRepData.DataSet.ResultTable.Rows[0];
                Assert.Equal("2.0", ((string)total["OdometerStart"]).Replace(',', '.'));
                Assert.Equal("5.0", ((string)total["OdometerStop"]).Replace(',', '.'));
            }
            finally
            {
                Torlafen.UserReports.MInf.ModInfo.RemoveForm(((Torlafen.Plugins.IFormPlugin)form).Info);
                form.Dispose();
            }
        }

        /// <summary>PRDM1 generated from its toolbar for two vehicles, totals and days: the grid shows each
        /// vehicle's total against the norms, a gap, and each vehicle's caption over its days.</summary>
        [Fact]
        public void Prdm1ShowsEachVehiclesFuelAndWorkAgainstTheNorms_TotalAndDayByDay()
        {
            var day = new DateTime(2034, 8, 14);
            int car = AddVehicle("PR 1"), second = AddVehicle("PR 2");
            Exec("INSERT INTO MOVehicles (idMeasureObject, combustion, fuelCalc) VALUES (@p0, 8.0, 1), (@p1, 10.0, 1)", car, second);
            // Ignition (1) gives the distance, motion (2) the working time, engine work (3) the
            // time not idle.
            AddEvent(car, (int)SystemAgregation.Ignition, day.AddHours(8), day.AddHours(10), 100.0);
            AddEvent(car, (int)SystemAgregation.MotionStatus, day.AddHours(8), day.AddHours(10));
            AddEvent(car, (int)SystemAgregation.EngineWorks, day.AddHours(8), day.AddHours(9.5));
            AddEvent(car, (int)SystemAgregation.Ignition, day.AddDays(1).AddHours(9), day.AddDays(1).AddHours(10), 50.0);
            AddEvent(car, (int)SystemAgregation.MotionStatus, day.AddDays(1).AddHours(9), day.AddDays(1).AddHours(10));
            AddFuelLevels(car, day.AddHours(6), 60.0, day.AddHours(20), 52.0, day.AddDays(1).AddHours(20), 45.0);
            AddEvent(second, (int)SystemAgregation.Ignition, day.AddHours(8), day.AddHours(9), 50.0);
            AddEvent(second, (int)SystemAgregation.MotionStatus, day.AddHours(8), day.AddHours(9));
            AddFuelLevels(second, day.AddHours(6), 40.0, day.AddHours(20), 35.0);

            var form = Open("PRDM1");
            try
            {
                form.ParamPanel.Parameters = new Prdm1ParamsObj
                {
                    DateStart = day, DateStop = day.AddDays(2), MOList = new List<int> { car, second },
                    ReportSumamry = true, ReportDays = true, DayTimeNormeHouer = 8
                };
                string[] shown = Torlafen.Tests.Reports.EventReportsTests.GenerateGridFromToolbar(form);
                string[][] cells = shown.Select(r => r.Split('|')).ToArray();
                string mon = day.ToString("ddd dd.MM"), tue = day.AddDays(1).ToString("ddd dd.MM");
                Assert.Equal(new[] { "PR 1", "PR 2", "", "PR 1", mon, tue, "PR 2", mon, tue }, cells.Select(c => c[0]).ToArray());
                Func<double, string> f = v => v.ToString("F1");
                Func<int, string> t = s => AGS.TimeSpanFormat(s, true, false);
                // Each vehicle's total, then the same as the caption over its days: the norm and the
                // l/100 km, fuel used, by the norm, the difference in l and %, the time's norm, the
                // working time, the difference in time and %, the idle time.
                Assert.Equal(string.Join("|", "PR 1", "", f(8), "", f(10), f(15), f(12), f(3), f(25), t(16 * 3600), t(3 * 3600), "-" + t(13 * 3600), f(-81.2), t(5400)), shown[0]);
                Assert.Equal(string.Join("|", "PR 2", "", f(10), "", f(10), f(5), f(5), f(0), f(0), t(16 * 3600), t(3600), "-" + t(15 * 3600), f(-93.8), t(3600)), shown[1]);
                Assert.Equal(new[] { shown[0], shown[1] }, new[] { shown[3], shown[6] });
                Assert.Equal(new[] { f(8), f(14), f(10), "" }, new[] { 4, 5, 7, 8 }.Select(i => cells[i][4]).ToArray());
                Assert.Equal(new[] { f(8), f(7), f(5), f(0) }, new[] { 4, 5, 7, 8 }.Select(i => cells[i][5]).ToArray());
                Assert.Equal(t(1800), cells[4][13]);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void RzpUrGivesEachDaysDistanceAndFuel_AndSumsThemByVehicle()
        {
            var day = new DateTime(2034, 8, 28);
            int car = AddVehicle("UR 1");
            int routes = AddCondition(car, 1);
            AddEventOf(routes, car, day.AddHours(8), day.AddHours(9), 40.0);
            AddEventOf(routes, car, day.AddHours(10), day.AddHours(11), 20.0);
            AddEventOf(routes, car, day.AddDays(1).AddHours(9), day.AddDays(1).AddHours(10), 30.0);
            // The sensor's levels begin in the period (none in the month before it).
            AddFuelLevels(car, day.AddHours(6), 70.0, day.AddHours(20), 61.0, day.AddDays(1).AddHours(20), 55.0);
            // A refuelling booked by hand on the first day.
            Exec("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (@p0, 1, @p1, 25.0)", car, day.AddHours(12));

            var form = Open("RZPUR");
            try
            {
                Generate(form, new RzpUrParamsObj { DateStart = day, DateStop = day.AddDays(2), MOList = new List<int> { car }, SummaryRep = true, DailyRep = true });
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                // The vehicle's total, the total of all, a gap, the days and the vehicle's total again.
                Assert.Equal(6, rows.Length);
                DataRow total = rows[0];
                Assert.Equal("UR 1", (string)total["MoName"]);
                Assert.Equal(3 * 3600, (int)total["WorkTime"]);
                Assert.Equal(0.0, (double)total["OdometerStart"], 3);
                Assert.Equal(90.0, (double)total["OdometerStop"], 3);
                Assert.Equal(90.0, (double)total["Distance"], 3);
                Assert.Equal(70.0, (double)total["FuelStart"], 3);
                Assert.Equal(55.0, (double)total["FuelStop"], 3);
                Assert.Equal(15.0, (double)total["FuelUsage"], 3);
                Assert.Equal(5.0, (double)total["FuelUsagePH"], 3);
                Assert.Equal(15.0 / 90 * 100, (double)total["FuelUsageKM"], 3);
                Assert.Equal(25.0, (double)total["FuelTankFleet"], 3);
                Assert.Equal(new[] { day, day.AddDays(1) }, rows.Skip(3).Take(2).Select(r => (DateTime)r["WorkDay"]).ToArray());
                Assert.Equal(new[] { 60.0, 30.0 }, rows.Skip(3).Take(2).Select(r => Math.Round((double)r["Distance"], 3)).ToArray());
                Assert.Equal(new[] { 9.0, 6.0 }, rows.Skip(3).Take(2).Select(r => (double)r["FuelUsage"]).ToArray());
                Assert.Equal(day.AddHours(8), (DateTime)rows[3]["StartTime"]);
                Assert.Equal(day.AddHours(11), (DateTime)rows[3]["StopTime"]);
                Assert.Equal(15.0, (double)rows[5]["FuelUsage"], 3);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>RZPUR reads each day's fuel (fuelUsage, its day as WrkDay) into one table: a day with
        /// no fuel level gives no row, and the days after it are read into the same table.</summary>
        [Fact]
        public void RzpUrOverTwoVehicles_OneWithADayWithoutAFuelLevel_GivesEachVehiclesFuel()
        {
            var day = new DateTime(2034, 9, 4);
            int first = AddVehicle("UR 2"), second = AddVehicle("UR 3");
            AddFuelLevels(first, day.AddHours(6), 70.0, day.AddHours(20), 61.0, day.AddDays(1).AddHours(20), 55.0);
            AddFuelLevels(second, day.AddDays(1).AddHours(6), 50.0, day.AddDays(1).AddHours(20), 44.0);

            var form = Open("RZPUR");
            try
            {
                Generate(form, new RzpUrParamsObj { DateStart = day, DateStop = day.AddDays(2), MOList = new List<int> { first, second }, SummaryRep = true });
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { "UR 2", "UR 3" }, rows.Take(2).Select(r => (string)r["MoName"]).ToArray());
                Assert.Equal(new[] { 15.0, 6.0 }, rows.Take(2).Select(r => Math.Round((double)r["FuelUsage"], 3)).ToArray());
            }
            finally
            {
                Torlafen.UserReports.MInf.ModInfo.RemoveForm(((Torlafen.Plugins.IFormPlugin)form).Info);
                form.Dispose();
            }
        }

        [Fact]
        public void RzzpmtPoSetsTheSensorsRefuellingsAgainstTheBookedOnes_WithTheFuelAndDistanceBetween()
        {
            var day = new DateTime(2034, 9, 18);
            int car = AddVehicle("ZM 1");
            int fg = AddFuelLevels(car, day.AddHours(7), 10.0, day.AddHours(9), 50.0, day.AddDays(2).AddHours(7), 20.0, day.AddDays(2).AddHours(9), 55.0);
            foreach (var tank in new[] { Tuple.Create(day.AddHours(8), 40.0), Tuple.Create(day.AddDays(2).AddHours(8), 35.0) })
            {
                int change = Scalar("INSERT INTO FuelChanges (idMeasureObject, idFuelAgregation, accepted) VALUES (@p0, @p1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)", car, fg);
                Exec("INSERT INTO FuelChangeDesc (idFuelChange, start, stop, changeVal, best) VALUES (@p0, @p1, @p1, @p2, 1)", change, tank.Item1, tank.Item2);
            }
            Exec("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (@p0, 1, @p1, 42.0), (@p0, 1, @p2, 36.0)",
                car, day.AddHours(8.1), day.AddDays(2).AddHours(8.1));
            // The distance between refuellings is read from the route aggregate RoutesLst takes by default.
            AddEvent(car, (int)SystemAgregation.RouteSTD, day.AddDays(1).AddHours(10), day.AddDays(1).AddHours(11), 100.0);

            var form = Open("RZZPMT_PO");
            try
            {
                form.ParamPanel.Parameters = new RzzpmtPoParamsObj { DateStart = day, DateStop = day.AddDays(3), VehicleIds = new List<int> { car }, AllCars = true };
                // Generated from the toolbar: the table lists the vehicle's row and the sums, and Generate is enabled again.
                string[] shown = Torlafen.Tests.Reports.EventReportsTests.GenerateFromToolbar(form);
                Assert.Equal(2, shown.Length);
                Assert.StartsWith("ZM 1|75|78|-3|", shown[0]);
                Assert.True(Torlafen.Tests.Reports.EventReportsTests.GenerateEnabled(form));
                DataRow row = Assert.Single(form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>());
                Assert.Equal("ZM 1", ((string)row["MOName"]).Trim());
                Assert.Equal(75.0, (double)row["FuelSum"], 3);
                Assert.Equal(78.0, (double)row["FuelSumD"], 3);
                Assert.Equal(-3.0, (double)row["Difference"], 3);
                // Between the two refuellings: 100 km driven and 30 l used (20 - 10 - 40 refuelled).
                Assert.Equal(100.0, (double)row["LenFromTank"], 3);
                Assert.Equal(30.0, (double)row["FuelUsage"], 3);
                Assert.Equal(30.0, (double)row["AvgUsedFuel"], 3);
                Assert.Equal(78.0, (double)row["AvgUsedFuelDystr"], 3);
                Assert.Equal(1, (int)row["FlagOK"]);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>TANK_GS's note editor, opened on a refuelling row as the table's Note command
        /// (MenuItem_ClickNote) opens it: the sensor's refuelling keeps the note in FuelChanges, the
        /// booked one in the expense's info. The report itself reads the booked refuellings with
        /// XML's value() method, which the SQL stand-in does not run.</summary>
        [Fact]
        public void TankGsNoteEditorStoresTheRefuellingsNote()
        {
            int car = AddVehicle("TG 1");
            int fg = AddFuelLevels(car, new DateTime(2034, 9, 25, 8, 0, 0), 10.0);
            int change = Scalar("INSERT INTO FuelChanges (idMeasureObject, idFuelAgregation, accepted, description) VALUES (@p0, @p1, 1, 'full'); SELECT CAST(SCOPE_IDENTITY() AS INT)", car, fg);
            int expense = Scalar("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (@p0, 1, '2034-09-25 08:10', 42.0); SELECT CAST(SCOPE_IDENTITY() AS INT)", car);
            foreach (var ids in new[] { Tuple.Create((int?)change, (int?)null), Tuple.Create((int?)null, (int?)expense) })
            {
                using (var form = new FormFuelNote("full", ids.Item1, ids.Item2))
                {
                    form.Show();
                    form.Controls.Find("RichTBoxDesc", true)[0].Text = "half a tank";
                    ((Torlafen.CommonComp.OkCancelLogo)form.Controls.Find("OkCancelLogo1", true)[0]).ButtonOK.PerformClick();
                    Assert.Equal(System.Windows.Forms.DialogResult.OK, form.DialogResult);
                    Assert.Equal("half a tank", form.Note);
                }
            }
            Assert.Equal("half a tank", (string)ScalarObj("SELECT description FROM FuelChanges WHERE idFuelChange = @p0", change));
            Assert.Equal("half a tank", Convert.ToString(ScalarObj("SELECT info FROM FMVehicleExpenses WHERE idExpense = @p0", expense)));
        }

        /// <summary>RPA: a click on a column's header sorts the vehicle's days by it (a second click
        /// the other way) while the total, the gap and the caption stay where the table puts
        /// them.</summary>
        [Fact]
        public void SortingRpaByAColumnOrdersOnlyTheDays()
        {
            var day = new DateTime(2034, 10, 2);
            int car = AddVehicle("RP 3");
            Exec("INSERT INTO MOVehicles (idMeasureObject, combustion) VALUES (@p0, 12.0)", car);
            int work = AddCondition(car, 2);
            AddEventOf(work, car, day.AddHours(8), day.AddHours(10));
            AddEventOf(work, car, day.AddDays(1).AddHours(9), day.AddDays(1).AddHours(9.5));

            var form = Open("RPA");
            try
            {
                var par = new RpaParamsObj { DateStart = day, DateStop = day.AddDays(2), MOList = new List<int> { car } };
                Generate(form, par);

                var table = (RpaTable)form.ActRepData.TableView;
                table.SetContent(par);
                System.Windows.Forms.DataGridView grid = table.GridTable;
                Func<string[]> shown = () => grid.Rows.Cast<System.Windows.Forms.DataGridViewRow>()
                    .Select(r => Convert.ToString(r.Cells["ColCar"].Value).Trim() + "|" + Convert.ToString(r.Cells["ColWorkTimeEngine"].Value)).ToArray();
                string[] before = shown();
                Assert.Equal(5, before.Length);
                Assert.Equal(new[] { AGS.TimeSpanFormat(7200, false, false), AGS.TimeSpanFormat(1800, false, false) }, before.Skip(3).Select(r => r.Split('|')[1]));
                // Ascending puts the shorter day first; a second click turns the days back.
                foreach (int[] order in new[] { new[] { 0, 1, 2, 4, 3 }, new[] { 0, 1, 2, 3, 4 } })
                {
                    Torlafen.Tests.Reports.EventReportsTests.ClickColumnHeader(grid, grid.Columns["ColWorkTimeEngine"].Index);
                    Assert.Equal(order.Select(i => before[i]), shown());
                }
            }
            finally
            {
                Torlafen.UserReports.MInf.ModInfo.RemoveForm(((Torlafen.Plugins.IFormPlugin)form).Info);
                form.Dispose();
            }
        }
    }
}
