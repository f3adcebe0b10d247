/*
 * Tests five of the user reports end to end: each test writes its own rows through the base
 * class's SQL helpers, opens the report's window with Open, fills it through Generate and then
 * checks the result table row by row. The checked values are worked out from the inserted times,
 * distances and fuel levels, so changing one input means redoing the arithmetic behind its
 * asserts. The two driver-trip tests share their data through AddDriversTrips. JPJS_W and ZPDUD
 * also fill the window's table view with SetContent to check what the grid shows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Tests.SqlServer;
using Torlafen.UserReports;
using Xunit;

namespace Torlafen.Tests.UserReports
{
    /// <summary>
    /// More of 040's reports against the SQL stand-in, their windows made by the module's
    /// FormFactory: RDZPD_POD (a vehicle's refuellings day by day, sensor against booked), EVNEREX3
    /// (a scheduled route's points with the visits declared and made), JPJS_W and JPJS_WO (a
    /// driver's business and private trips, listed and summed a day), ZPDUD (the vehicles' fuel
    /// against their norms, split off for their add-on devices).
    /// </summary>
    public class UserReports2Tests : UserReportsTestBase
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each one gets the login, configuration and
        /// connections the base constructor sets up, and loses them again in the base's Dispose.
        /// </summary>
        public UserReports2Tests(SqlServerFixture sql) : base(sql)
        {
        }

        [Fact]
        public void RdzpdPodSetsEachDaysSensorRefuellingsAgainstTheBookedOnes_WithTheDistanceAndFuelSinceTheLast()
        {
            // The report runs over three days. The middle day has a route but no refuelling, so it
            // gets no row of its own.
            var day = new DateTime(2034, 10, 2);
            int car = AddVehicle("ZD 1");
            int fg = AddFuelLevels(car, day.AddHours(7), 10.0, day.AddHours(9), 50.0, day.AddDays(2).AddHours(7), 20.0, day.AddDays(2).AddHours(9), 55.0);
            foreach (var tank in new[] { Tuple.Create(day.AddHours(8), 40.0), Tuple.Create(day.AddDays(2).AddHours(8), 35.0) })
            {
                // Each sensor refuelling is an accepted fuel change on the same fuel aggregation,
                // with one best description whose start and stop are the same instant.
                int change = Scalar("INSERT INTO FuelChanges (idMeasureObject, idFuelAgregation, accepted) VALUES (@p0, @p1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)", car, fg);
                Exec("INSERT INTO FuelChangeDesc (idFuelChange, start, stop, changeVal, best) VALUES (@p0, @p1, @p1, @p2, 1)", change, tank.Item1, tank.Item2);
            }
            // The booked refuellings come six minutes after the sensor ones (hour 8.1 against
            // 8.0), on the same two days.
            Exec("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (@p0, 1, @p1, 42.0), (@p0, 1, @p2, 36.0)",
                car, day.AddHours(8.1), day.AddDays(2).AddHours(8.1));
            AddEvent(car, (int)SystemAgregation.RouteSTD, day.AddDays(1).AddHours(10), day.AddDays(1).AddHours(11), 100.0);
            // An odometer reading as the fleet's window stores it (counterF), read by the report as counter, its whole part.
            Assert.True(new Torlafen.FleetMgr.BaseSyncCounter { IdMeasureObject = car, ReadTime = day.AddDays(2).AddHours(8), Counter = 12400.6, IdUser = 1, IdSyncType = 1, IdCounterType = 1 }.AddSyncCounter());

            // Open asserts that the window is new and that its content was set up, so a report
            // name missing from the module fails here.
            var form = Open("RDZPD_POD");
            try
            {
                Generate(form, new RdzpdPoDParamsObj { DateStart = day, DateStop = day.AddDays(3), MOID = car });
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                // One row for each day with a sensor refuelling, in date order.
                Assert.Equal(new[] { day, day.AddDays(2) }, rows.Select(r => (DateTime)r["TankDay"]).ToArray());
                Assert.Equal(new[] { 40.0, 35.0 }, rows.Select(r => (double)r["FuelSum"]).ToArray());
                Assert.Equal(new[] { 42.0, 36.0 }, rows.Select(r => (double)r["FuelSumD"]).ToArray());
                // Sensor minus booked: 40 - 42 = -2 and 35 - 36 = -1. The result is rounded to
                // three places so that floating-point noise does not fail the comparison.
                Assert.Equal(new[] { -2.0, -1.0 }, rows.Select(r => Math.Round((double)r["Difference"], 3)).ToArray());
                // The first refuelling has no earlier one to measure from, so its distance column
                // is DBNull rather than zero.
                Assert.True(DBNull.Value.Equals(rows[0]["LenFromTank"]));
                // Since the first refuelling: 100 km driven and 30 l used (20 - 10 - 40 refuelled).
                Assert.Equal(100.0, (double)rows[1]["LenFromTank"], 3);
                Assert.Equal(30.0, (double)rows[1]["FuelUsage"], 3);
                // 30 l over the 100 km since the last refuelling gives 30 l per 100 km.
                Assert.Equal(30.0, (double)rows[1]["AvgUsedFuel"], 3);
                // The same rate from the booked litres: 36 l over 100 km gives 36.
                Assert.Equal(36.0, (double)rows[1]["AvgUsedFuelDystr"], 3);
                // The odometer reading is stamped at the second refuelling's time, so it lands in
                // that row.
                Assert.Equal(12400.0, (double)rows[1]["NumeratorDistrib"]);
                // The chart table also has one row per refuelling day.
                Assert.Equal(2, form.ActRepData.DataSet.ChartTable.Rows.Count);
            }
            finally
            {
                // Disposing in finally releases the window even when an assertion fails.
                form.Dispose();
            }
        }

        [Fact]
        public void Evnerex3GivesEachPlannedPointItsDeclaredVisit_TheAreaStayAndTheStopsInIt()
        {
            var t0 = new DateTime(2034, 10, 9, 8, 0, 0);
            int car = AddVehicle("EX 3");
            // The area is only an id here; the contractor link, the planned point and the stay
            // event are matched to each other through it.
            const int area = 93001;
            int contractor = Scalar("INSERT INTO Contractors (nameP1, nameP2, city) VALUES ('Shop One', 'S1', 'Opole'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Exec("INSERT INTO RelContractors (idContractor, idArea, idContrAreaType) VALUES (@p0, @p1, 1)", contractor, area);
            int route = Scalar("INSERT INTO RoutePlanners (name) VALUES ('EX 3 route'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int schedule = Scalar("INSERT INTO RoutePlannersSchedule (idRoutePlanner, idMO, startTime, stopTime) VALUES (@p0, @p1, @p2, @p3); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                route, car, t0, t0.AddHours(8));
            // The point's startTime of 3600 is an offset from the schedule's start, which the
            // PlanVisitTime assert checks as 9:00.
            int point = Scalar("INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea, startTime) VALUES (@p0, 1, @p1, 3600); SELECT CAST(SCOPE_IDENTITY() AS INT)", route, area);
            // The driver declared the visit, a telephone order was booked at the point that day.
            Exec("INSERT INTO ContractorEvents (idContractor, idRoutePlannersSchedule, idRoutePlannerPoint, start, stop, description) VALUES (@p0, @p1, @p2, @p3, @p4, 'delivered')",
                contractor, schedule, point, t0.AddHours(1), t0.AddHours(1.5));
            Exec("INSERT INTO DeliveryDocuments (idContractor, date, value, idRoutePlannerPoint, idOrderType) VALUES (@p0, @p1, 120.5, @p2, 2)", contractor, t0.Date, point);
            // In the area from 9:00 to 9:30, driven up to it and away from it 15 minutes later.
            int stay = AddEvent(car, (int)EAggregateValues.IN_AREA, t0.AddHours(1), t0.AddHours(1.5));
            // This row ties the stay event to the area, so the report can find the actual arrival
            // and departure.
            Exec("INSERT INTO EventsAreas (idEvent, idArea, flag) VALUES (@p0, @p1, 1)", stay, area);
            AddEvent(car, (int)EAggregateValues.Moving, t0.AddHours(0.5), t0.AddHours(1));
            AddEvent(car, (int)EAggregateValues.Moving, t0.AddHours(1.25), t0.AddHours(2));

            var form = Open("EVNEREX3");
            try
            {
                // The window, 7:00 to 18:00, covers the whole schedule and every event.
                Generate(form, new Evnerex3ParamsObj { DateStart = t0.AddHours(-1), DateStop = t0.AddHours(10), MOID = car });
                // One planned point gives exactly one row.
                DataRow row = Assert.Single(form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>());
                Assert.Equal("Shop One", (string)row["Name"]);
                Assert.Equal("Opole", (string)row["City"]);
                Assert.Equal(t0.AddHours(1), (DateTime)row["PlanVisitTime"]);
                Assert.Equal(t0.AddHours(1), (DateTime)row["DeclareArriveTime"]);
                Assert.Equal(t0.AddHours(1.5), (DateTime)row["DeclareDepartTime"]);
                Assert.Equal(t0.AddHours(1), (DateTime)row["ArriveTime"]);
                Assert.Equal(t0.AddHours(1.5), (DateTime)row["DepartTime"]);
                // 900 s is the gap between the end of the first drive at 9:00 and the start of the
                // next at 9:15.
                Assert.Equal(900, (int)row["StopTime"]);
                Assert.Equal(120.5, (double)row["Value"], 3);
                // OtherInfo joins the localized order-type text and the declared event's
                // description with a newline.
                Assert.Equal(LC.Localizer["RoutePlan.Telephone"] + "\ndelivered", (string)row["OtherInfo"]);
                Assert.Equal(point, (int)row["idRoutePlannerPoint"]);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>The user's route aggregates, private trips (TP) and business ones (TS), and a
        /// driver's business trip (8:00-9:00, 30 km) and private one (10:00-10:30, 20 km).</summary>
        int AddDriversTrips(DateTime t0, out int tp, out int ts, out int worker)
        {
            // Both aggregates are user-defined. The tests pass their ids as the report's private
            // and business kinds.
            tp = Scalar("INSERT INTO AggregationValues (name, isUserDefined) VALUES ('Trasa TP', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            ts = Scalar("INSERT INTO AggregationValues (name, isUserDefined) VALUES ('Trasa TS', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int car = AddVehicle("JP 1");
            worker = Scalar("INSERT INTO Persons (name, lastName, acronym) VALUES ('Anna', 'Nowak', 'AN'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Exec("INSERT INTO WorkersNew (idUser, idAppointment, idOwner) VALUES (@p0, 1, 1)", worker);
            // The driver's card read by the vehicle's reader all the day.
            int reader = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('rfid', 1, @p0); SELECT CAST(SCOPE_IDENTITY() AS INT)", car);
            // The card reading spans 7:00 to 18:00, so it covers both trips of this vehicle.
            Exec("INSERT INTO ValuesRFID (idParameter, startTime, stopTime, idObject, idTable) VALUES (@p0, @p1, @p2, @p3, 6)", reader, t0.AddHours(-1), t0.AddHours(10), worker);
            // The business trip's event id is returned so that a test can switch its kind later.
            int business = AddEvent(car, ts, t0, t0.AddHours(1), 30.0, 70f);
            AddEvent(car, tp, t0.AddHours(2), t0.AddHours(2.5), 20.0, 60f);
            AddEvent(AddVehicle("JP 2"), ts, t0, t0.AddHours(1), 10.0, 50f);    // no driver known
            // The out parameters give the two kinds' ids and the driver, so the callers can build
            // their report parameters.
            return business;
        }

        /// <summary>
        /// Checks the listing, then switches the business trip to private through the table and
        /// checks that the change is stored and read back.
        /// </summary>
        [Fact]
        public void JpjsWListsTheDriversBusinessAndPrivateTrips_AndTheTableSwitchesATripsKind()
        {
            var t0 = new DateTime(2034, 10, 16, 8, 0, 0);
            int tp, ts, worker;
            int business = AddDriversTrips(t0, out tp, out ts, out worker);

            // All three kinds are checked, including unknown, yet the other vehicle's trip still
            // does not appear.
            var par = new JpJsWParamsObj { DateStart = t0.AddHours(-1), DateStop = t0.AddHours(10), WorkerID = worker, WorkerName = "Nowak Anna",
                PrivateAggId = tp, BusinessAggId = ts, PrivateChecked = true, BusinessChecked = true, UnknownChecked = true };
            var form = Open("JPJS_W");
            // The module is registered here and removed in finally, so the global module list is
            // left as it was found.
            AGS.Glob.ModuleList[ERegisteredModules.modUserReports] = Torlafen.UserReports.MInf.ModInfo;
            // The user may edit the report (switching a trip's kind needs it), as read at login.
            Exec("INSERT INTO RelUserForm (idDbUser, idForm, rights) VALUES (@p0, @p1, 255)", AGS.Glob.User.IdDbUser, (int)AGS.GetFormByName("JPJS_W").IdObject);
            // User data is read again so that the right just inserted takes effect.
            Assert.True(AGS.Glob.User.ReadUserData());
            try
            {
                Generate(form, par);
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                // Only the two trips of the vehicle with a card reading; the trip with no driver
                // is not listed.
                Assert.Equal(2, rows.Length);
                // The column is compared trimmed and holds the vehicle's name.
                Assert.All(rows, r => Assert.Equal("JP 1", ((string)r["WrkName"]).Trim()));
                // Ordered by start time: the 8:00 business trip (0), then the 10:00 private one
                // (1).
                Assert.Equal(new[] { 0, 1 }, rows.Select(r => (int)r["IsJP"]).ToArray());
                Assert.Equal(new[] { 30.0, 20.0 }, rows.Select(r => (double)r["Distance"]).ToArray());
                // The business trip runs from 8:00 to 9:00, which is 3600 s.
                Assert.Equal(3600, Convert.ToInt32(rows[0]["StopTime"]));
                // 30 + 20 km over 1 h + 0.5 h of driving gives 33.33 km/h.
                Assert.Equal(50.0 / 1.5, (double)rows[1]["AverageSpeedSummary"], 3);

                // The table's command makes the business trip a private one (modEventsChanges).
                var table = (JpJsWTable)form.ActRepData.TableView;
                // The grid fills while the message loop runs, so the rows are awaited below.
                table.SetContent(par);
                // The trips' rows, then the summed columns' row.
                for (int i = 0; i < 4800 && table.BrwsTable.RowCount < 3; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                Assert.Equal(3, table.BrwsTable.RowCount);
                // Row 0 is the business trip, the first by start time.
                table.BrwsTable.TableModel.Selections.SelectCell(0, 0);
                table.AfterMenuClik("edit_jp");
                // The change is stored in EventsChanges against the event, with the private
                // aggregate's id.
                Assert.Equal(tp, Scalar("SELECT idAggregateValue FROM EventsChanges WHERE idEvent = @p0", business));
                // The DataRow read before the switch is updated in place; no new report is run.
                Assert.Equal(1, (int)rows[0]["IsJP"]);
                Assert.Equal(AGS.Glob.User.IdDbUser, (int)rows[0]["ChangedByIdUser"]);

                // A new report reads the trip as changed.
                var again = new JpJsWDataSet { Parameters = par, BWorker = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true } };
                // BWorker is set above because ReadData runs on it, as Generate does for a window.
                Assert.True(again.ReadData());
                Assert.True(again.Recalculate());
                // Both trips now read as private.
                Assert.Equal(new[] { 1, 1 }, again.ResultTable.Rows.Cast<DataRow>().Select(r => (int)r["IsJP"]).ToArray());

                // Saved parameters (an automatic report's) keep the report's own area setting.
                bool areas = !AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreas", false);
                var saved = new JpJsWParamsObj();
                // The round trip through Serialize and Deserialize is what a stored automatic
                // report goes through.
                saved.Deserialize(new JpJsWParamsObj(par) { ShowAreas = areas }.Serialize());
                form.ParamPanel.Parameters = saved;
                // The check box is found by its control name anywhere under the parameter panel.
                Assert.Equal(areas, ((System.Windows.Forms.CheckBox)((System.Windows.Forms.Control)form.ParamPanel).Controls.Find("ShowAreas", true)[0]).Checked);
            }
            finally
            {
                // Unregistering before Dispose keeps later tests from seeing this module in the
                // global list.
                AGS.Glob.ModuleList.Remove(ERegisteredModules.modUserReports);
                form.Dispose();
            }
        }

        [Fact]
        public void JpjsWoSumsEachDriversTripsOfADayByKind()
        {
            var t0 = new DateTime(2034, 10, 17, 8, 0, 0);
            int tp, ts, worker;
            AddDriversTrips(t0, out tp, out ts, out worker);

            var form = Open("JPJS_WO");
            try
            {
                // The window is exactly one day, all seven weekdays are selected, and the report
                // type combines the per-worker and per-day parts.
                Generate(form, new JpJsWoParamsObj { DateStart = t0.Date, DateStop = t0.Date.AddDays(1), WorkersList = new List<int> { worker },
                    Days = Enumerable.Repeat(true, 7).ToArray(), RepType = JpJsWoParamsObj.JpJsWoRepType.Workers | JpJsWoParamsObj.JpJsWoRepType.WorkersDays, PrivateAgrId = tp, BusinesAgrId = ts, PrivateAgrChecked = true, BusinesAgrChecked = true, UnknownRoutesChecked = true });
                // Only data rows are kept; any other row type is left out.
                DataRow[] days = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Where(r => (ERowType)(int)r["RowType"] == ERowType.Data).ToArray();
                // Three data rows for the one driver.
                Assert.Equal(3, days.Length);
                Assert.All(days, r => Assert.Equal("Nowak Anna", ((string)r["WorkerName"]).Trim()));
                // One business trip and one private trip; the third row has no count or length.
                Assert.Equal(new object[] { 1, 1, DBNull.Value }, days.Select(r => r["RoutesCnt"]).ToArray());
                Assert.Equal(new object[] { 30.0, 20.0, DBNull.Value }, days.Select(r => r["RoutesLen"]).ToArray());
                // The expected strings come from the same formatting helper, so the asserts do not
                // depend on the time format: 3600 s for the business trip, 1800 s for the private
                // one.
                Assert.Equal(AGS.TimeSpanFormat(3600, true, false), (string)days[0]["RoutesTime"]);
                Assert.Equal(AGS.TimeSpanFormat(1800, true, false), (string)days[1]["RoutesTime"]);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void ZpdudSetsEachVehiclesFuelAgainstTheNorms_WithTheAddOnDevicesShare()
        {
            var day = new DateTime(2034, 12, 4);
            int car = AddVehicle("ZP 1");
            // The second vehicle has no add-on device and no fuel sensor, so it tests the plain
            // case.
            int plain = AddVehicle("ZP 2");
            // Level measured in litres (4), usage in physical litres (7), 10 l/100 km.
            Exec("INSERT INTO MOVehicles (idMeasureObject, combustion, registrationNr, prodYear, IdFuelMeasureType, IdFuelUsageMeasureType) VALUES (@p0, 10.0, 'OP 1001', 2030, 4, 7)", car);
            // No measure types are given for this vehicle, unlike the first.
            Exec("INSERT INTO MOVehicles (idMeasureObject, combustion, registrationNr) VALUES (@p0, 8.0, 'OP 1002')", plain);
            // A pump using 4 l/h, its work found by an aggregate of its own.
            int pumpWork = Scalar("INSERT INTO AggregationValues (name, isUserDefined) VALUES ('Pompa', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int pump = Scalar("INSERT INTO DictAditionalDevices (name) VALUES ('Pompa'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // The stored procedure links the pump to the vehicle at 4 l/h, with pumpWork as the
            // aggregate that finds the pump's work.
            Exec("EXEC addRelDictAditionalDevicesToVehicles @p0, @p1, 4.0, @p2", car, pump, pumpWork);
            // A 100 km route from 8:00 to 10:00 gives the 2:00:00 route time.
            AddEventOf(AddCondition(car, 1), car, day.AddHours(8), day.AddHours(10), 100.0);
            // The event from 8:00 to 11:00 gives the 3:00:00 total operation time.
            AddEventOf(AddCondition(car, 2), car, day.AddHours(8), day.AddHours(11));
            // The pump runs from 10:00 to 11:30, which is 1:30:00.
            AddEventOf(AddCondition(car, pumpWork), car, day.AddHours(10), day.AddHours(11.5));
            // 30 l used in the day, 6 l of them while the pump worked.
            AddFuelLevels(car, day.AddHours(6), 80.0, day.AddHours(20), 50.0);
            int sensor = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('fuel', 1, @p0); SELECT CAST(SCOPE_IDENTITY() AS INT)", car);
            // A second sensor is aggregated on the pump's aggregate. Its levels, 50 l falling to
            // 44 l, give the pump's 6 l.
            int fg = Scalar("INSERT INTO FuelAgregation (idParameter, idAgregationType, start, idAggregationValue) VALUES (@p0, 1, '2020-01-01', @p1); SELECT CAST(SCOPE_IDENTITY() AS INT)", sensor, pumpWork);
            Exec("INSERT INTO FuelLevels (idFuelAgregation, start, stop, average) VALUES (@p0, @p1, @p1, 50.0), (@p0, @p2, @p2, 44.0)", fg, day.AddHours(10), day.AddHours(11.5));

            var form = Open("ZPDUD");
            try
            {
                // A one-day window; the report takes RstZzPoParamsObj parameters.
                var par = new RstZzPoParamsObj { DateStart = day, DateStop = day.AddDays(1) };
                Generate(form, par);
                var data = (ZpdudDataSet)form.ActRepData.DataSet;
                // Only rows whose plate starts with OP are checked, which picks out the two
                // vehicles added here.
                DataRow[] rows = data.ResultTable.Rows.Cast<DataRow>().Where(r => ((string)r["VehiclePlateNumber"]).StartsWith("OP")).ToArray();
                Assert.Equal(2, rows.Length);
                DataRow row = rows[0];
                Assert.Equal("OP 1001", (string)row["VehiclePlateNumber"]);
                Assert.Equal("Pompa", (string)row["AdditionalDeviceName"]);
                Assert.Equal(2030, (int)row["VehicleProductionYear"]);
                Assert.Equal(100.0, (double)row["DistanceTravelled"], 3);
                Assert.Equal("3:00:00", (string)row["TotalOperationTimeString"]);
                Assert.Equal("2:00:00", (string)row["RouteTimeString"]);
                Assert.Equal("1:30:00", (string)row["AdditionalDeviceTimeString"]);
                // Norm for the route: 100 km × 10 l/100 km = 10 l.
                Assert.Equal(10.0, (double)row["NormalFuelUsedForRoutes"], 3);
                // Norm for the pump: 1.5 h × 4 l/h = 6 l.
                Assert.Equal(6.0, (double)row["NormalFuelUsedByAdditionalDevice"], 3);
                // Measured from the route sensor: 80 - 50 = 30 l.
                Assert.Equal(30.0, (double)row["TotalFuelUsed"], 3);
                Assert.Equal(6.0, (double)row["FuelUsedByAdditionalDevice"], 3);
                // The pump's measured 6 l taken from the total: 30 - 6 = 24 l.
                Assert.Equal(24.0, (double)row["FuelUsedForRoutes"], 3);
                // 24 l over 100 km gives 24 l per 100 km.
                Assert.Equal(24.0, (double)row["AverageFuelUsedForRoutes"], 3);
                // 6 l over 1.5 h gives 4 l/h.
                Assert.Equal(4.0, (double)row["AverageFuelUsedByAdditionalDevice"], 3);
                // A vehicle without a device: its own row, nothing split off.
                Assert.Equal("", (string)rows[1]["AdditionalDeviceName"]);
                // With no device, the device norm is zero rather than DBNull.
                Assert.Equal(0.0, (double)rows[1]["NormalFuelUsedByAdditionalDevice"]);

                // The window's table shows the measured litres of a vehicle measured so.
                var table = (ZpdudTable)form.ActRepData.TableView;
                // SetContent fills the grid from the data set already generated.
                table.SetContent(par);
                var gridRow = table.GridTable.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Single(r => (string)r.Cells["columnVehiclePlateNumber"].Value == "OP 1001");
                // The expected text is formatted with the same N1 format and the current culture,
                // so the decimal separator matches the grid.
                Assert.Equal(24.0.ToString("N1"), gridRow.Cells["columnActualFuelUsedForRoutes"].Value);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>EVNEREX3 of a route that also calls at a depot (an area with no contractor), whose
        /// execution the aggregation stored for both points: the depot's visit is left out.</summary>
        [Fact]
        public void Evnerex3OfARouteWithADepotStoredInItsExecution_GivesTheShopsVisit()
        {
            var t0 = new DateTime(2034, 10, 23, 8, 0, 0);
            int car = AddVehicle("EX 4");
            const int shopArea = 93011, depotArea = 93012;
            int contractor = Scalar("INSERT INTO Contractors (nameP1, nameP2, city) VALUES ('Shop Two', 'S2', 'Nysa'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Exec("INSERT INTO RelContractors (idContractor, idArea, idContrAreaType) VALUES (@p0, @p1, 1)", contractor, shopArea);
            int route = Scalar("INSERT INTO RoutePlanners (name) VALUES ('EX 4 route'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int schedule = Scalar("INSERT INTO RoutePlannersSchedule (idRoutePlanner, idMO, startTime, stopTime) VALUES (@p0, @p1, @p2, @p3); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                route, car, t0, t0.AddHours(8));
            // The shop is planned at offset 3600 and the depot at 7200, the second point of the
            // route.
            int shop = Scalar("INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea, startTime) VALUES (@p0, 1, @p1, 3600); SELECT CAST(SCOPE_IDENTITY() AS INT)", route, shopArea);
            int depot = Scalar("INSERT INTO RoutePlannerPoints (idRoutePlanner, pointOrder, idArea, startTime) VALUES (@p0, 2, @p1, 7200); SELECT CAST(SCOPE_IDENTITY() AS INT)", route, depotArea);
            // The execution as the aggregation stores it: the shop 9:00-9:30, the depot 10:00-10:20.
            int execution = Scalar("INSERT INTO RoutePlannerExecutions (idRoutePlannersSchedule, startTime, stopTime, ready) VALUES (@p0, @p1, @p2, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)",
                schedule, t0, t0.AddHours(3));
            // Each itinerary row carries its own stop time: 600 s at the shop and 1200 s at the
            // depot.
            Exec("INSERT INTO RoutePlannerItinerary (idRoutePlannerExecution, idRoutePlannerPoint, itineraryNo, arriveTime, departTime, stopTime, visited) VALUES " +
                "(@p0, @p1, 1, @p3, @p4, 600, 1), (@p0, @p2, 1, @p5, @p6, 1200, 1)", execution, shop, depot, t0.AddHours(1), t0.AddHours(1.5), t0.AddHours(2), t0.AddHours(2) + TimeSpan.FromMinutes(20));

            var form = Open("EVNEREX3");
            try
            {
                Generate(form, new Evnerex3ParamsObj { DateStart = t0.AddHours(-1), DateStop = t0.AddHours(10), MOID = car });
                // Only the shop's row; the depot's area has no contractor link.
                DataRow row = Assert.Single(form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>());
                Assert.Equal("Shop Two", (string)row["Name"]);
                Assert.Equal(t0.AddHours(1), (DateTime)row["ArriveTime"]);
                Assert.Equal(t0.AddHours(1.5), (DateTime)row["DepartTime"]);
                // The stop time is the itinerary's 600 s, not the 1800 s between arrival and
                // departure.
                Assert.Equal(600, (int)row["StopTime"]);
            }
            finally
            {
                // As the window's closing does: the other EVNEREX3 test opens a new one.
                Torlafen.UserReports.MInf.ModInfo.RemoveForm(((Torlafen.Plugins.IFormPlugin)form).Info);
                form.Dispose();
            }
        }
    }
}
