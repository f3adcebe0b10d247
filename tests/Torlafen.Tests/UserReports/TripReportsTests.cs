/*
 * Tests the trip reports of the UserReports module against the test SQL Server. Each test inserts
 * trips and related rows (attributes, locations, business events, operators, leasing terms or
 * tags) for its own vehicles and opens the window through the base class. Most tests generate and
 * read the result table. DEALLIMIT generates from the toolbar and compares the grid's text.
 * Expected values are worked out from the inserted trips, with a trip that crosses the period's
 * start or midnight counted by the share of its time inside. Every window is disposed in finally.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.Kernel.CommonClasses.ReportParameters.ParamsObj;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.UserReports;
using Xunit;

namespace Torlafen.Tests.UserReports
{
    /// <summary>
    /// 040's trip reports against the SQL stand-in, their windows made by the module's FormFactory
    /// as MainForm.RunFromFormInfo makes them: RDTP_PO (the trips of several vehicles, in series of
    /// one vehicle and day), RSDP_PO (a vehicle's business and private driving day by day),
    /// SYLETEC_R1 (each vehicle's trips of the period summed, with its operator), SYLETEC_R2 (the
    /// distance of working days and of weekends), SYLETEC_R3 (a vehicle's trips one by one), DEALLIMIT (the
    /// distance of a leased vehicle against its leasing limit).
    /// </summary>
    public class TripReportsTests : UserReportsTestBase
    {
        public TripReportsTests(SqlServerFixture sql) : base(sql)
        {
        }

        [Fact]
        public void RdtpPoPutsTheTripsInSeriesOfOneVehicleAndDay()
        {
            var day = new DateTime(2034, 4, 2);
            // Vehicle 71 drives twice on the first day and once on the next. Vehicles 72 and 73
            // drive once each, but 73 is left out of MOList.
            int first = AddTrip(71, day.AddHours(7), day.AddHours(8), 40.0, 80f);
            int second = AddTrip(71, day.AddHours(9), day.AddHours(9.5), 10.0, 50f);
            AddTrip(71, day.AddDays(1).AddHours(7), day.AddDays(1).AddHours(8), 20.0, 60f);
            AddTrip(72, day.AddHours(12), day.AddHours(13), 25.0, 70f);
            AddTrip(73, day.AddHours(12), day.AddHours(13), 5.0, 30f);
            // The first trip is marked with JPJSData's attribute and value, so it takes the JP
            // route type while the others take RU.
            Exec("INSERT INTO EventAttributes (idEvent, idAttribute, intValue) VALUES (@p0, @p1, @p2)",
                first, JPJSData.JPJSAttributeId, JPJSData.JPAttributeValue);
            // Only the second trip has a location, so only its start place is filled.
            Exec("INSERT INTO EventsLocation (idEvent, latitudeStart, longitudeStart, latitudeStop, longitudeStop) VALUES (@p0, 52.0, 21.0, 52.1, 21.2)", second);

            var form = Open("RDTP_PO");
            try
            {
                Generate(form, new RdtpPoParamsObj { DateStart = day, DateStop = day.AddDays(2), MOList = new List<int> { 71, 72 } });
                DataRow[] rows = ((RdtpPoDataSet)form.ActRepData.DataSet).ResultTableTmp.Rows.Cast<DataRow>().ToArray();
                // Vehicle 73's trip is gone, and the rows run by vehicle and then by time.
                Assert.Equal(new[] { 71, 71, 71, 72 }, rows.Select(r => (int)r["idMeasureObject"]).ToArray());
                // Series restarts at 1 for each vehicle and moves to 2 on vehicle 71's second day:
                // one series per vehicle and day.
                Assert.Equal(new[] { 1, 1, 2, 1 }, rows.Select(r => (int)r["Series"]).ToArray());
                // The break until the vehicle's next trip; the vehicle's last trip has none.
                Assert.Equal(3600, (int)rows[0]["StopTime"]);
                // A trip with no next trip gets DBNull, not 0.
                Assert.True(DBNull.Value.Equals(rows[2]["StopTime"]));
                Assert.True(DBNull.Value.Equals(rows[3]["StopTime"]));
                // 40 km in one hour.
                Assert.Equal(40.0, (double)rows[0]["AvgSpeed"], 3);
                Assert.Equal(LC.Localizer["UserReports.JP"], (string)rows[0]["RouteType"]);
                Assert.Equal(LC.Localizer["UserReports.RU"], (string)rows[1]["RouteType"]);
                Assert.False(DBNull.Value.Equals(rows[1]["RouteStartPoz"]));
                // The first trip has no EventsLocation row, so its place stays DBNull.
                Assert.True(DBNull.Value.Equals(rows[0]["RouteStartPoz"]));
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void RsdpPoSplitsEachDaysDrivingIntoBusinessAndPrivate()
        {
            var day = new DateTime(2034, 4, 12);
            // Vehicle 74's trips: 07:00 to 08:00 (40 km), 09:00 to 10:00 (20 km), 23:00 to 01:00
            // the next day (20 km), then 08:00 to 09:00 the next day (15 km).
            AddTrip(74, day.AddHours(7), day.AddHours(8), 40.0, 80f);
            AddTrip(74, day.AddHours(9), day.AddHours(10), 20.0, 60f);
            AddTrip(74, day.AddHours(23), day.AddHours(25), 20.0, 60f);     // over midnight
            AddTrip(74, day.AddHours(32), day.AddHours(33), 15.0, 60f);
            // The business aggregate (5) over the first half of the first trip.
            Exec("INSERT INTO EventConditions (idAggregateValue, idParameter) VALUES (5, 0); " +
                "INSERT INTO Events (idMeasureObject, idEventCondition, start, stop) VALUES (74, (SELECT MAX(idEventCondition) FROM EventConditions), @p0, @p1)",
                day.AddHours(7), day.AddHours(7.5));

            var form = Open("RSDP_PO");
            try
            {
                // Aggreg 5 selects the aggregate inserted above as business driving.
                Generate(form, new RsdpPoParamsObj { MOID = 74, Aggreg = 5, DateStart = day, DateStop = day.AddDays(2) });
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { day, day.AddDays(1) }, rows.Select(r => (DateTime)r["Day"]).ToArray());
                // The trip over midnight counts in each day by the part driven in it (a day ends at
                // 23:59:59).
                double part = 20.0 * 3599 / 7200;
                // First day: 40 + 20 + part.
                Assert.Equal(60.0 + part, (double)rows[0]["Distance"], 3);
                // 3600 + 3600 + 3599 s.
                Assert.Equal(2 * 3600 + 3599, (int)rows[0]["Time"]);
                // The business event covers 07:00 to 07:30, half of the 40 km trip: 20 km.
                Assert.Equal(20.0, (double)rows[0]["DistanceBusines"], 3);
                Assert.Equal(1800, (int)rows[0]["TimeBusines"]);
                // The rest is private: the other 20 km of the first trip, the 20 km trip, and
                // part.
                Assert.Equal(40.0 + part, (double)rows[0]["DistancePriv"], 3);
                Assert.Equal(2 * 3600 + 3599 - 1800, (int)rows[0]["TimePriv"]);
                // The second day counts the midnight trip's 3600 s after midnight, which is 10 km.
                // Adding the 15 km trip gives 25 to three decimals.
                Assert.Equal(25.0, (double)rows[1]["Distance"], 3);
                Assert.Equal(25.0, (double)rows[1]["DistancePriv"], 3);
                // No business driving that day gives DBNull rather than 0.
                Assert.True(DBNull.Value.Equals(rows[1]["DistanceBusines"]));
                Assert.Equal(0.0, (double)rows[1]["FuelUsedPriv"]);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void SyletecR1SumsEachVehiclesTripsClippedToThePeriod_WithItsOperator()
        {
            // Added by the vehicle card's wizard: the report names it by its evidence number.
            int car = Torlafen.Tests.CardFiles.VehicleCardTests.AddInWizard("SY 1", "SY-1");
            // The second vehicle is inserted directly with its refName and no operator, and its
            // Worker shows as '----'.
            int other = Scalar("INSERT INTO MeasureObjects (name, type, idOwner, refName) VALUES ('SY 2', 1, 1, 'SY-2'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int person = Scalar("INSERT INTO Persons (name, lastName) VALUES ('Jan', 'Kowalski'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            // Only the first vehicle gets an operator, shown as last name then first name.
            Exec("INSERT INTO VehicleOperators (idVehicle, idUser) VALUES (@p0, @p1)", car, person);
            var t0 = new DateTime(2034, 4, 20, 6, 0, 0);
            // The trip runs from 30 min before t0 to 30 min after, 10 km, so half of it lies in
            // the period.
            AddTrip(car, t0.AddMinutes(-30), t0.AddMinutes(30), 10.0, 50f);   // begun before the period
            AddTrip(car, t0.AddHours(1), t0.AddHours(2), 40.0, 80f);
            AddTrip(car, t0.AddHours(3), t0.AddHours(4), 20.0, 60f);
            AddTrip(other, t0.AddHours(1), t0.AddHours(2), 30.0, 60f);

            var form = Open("SYLETEC_R1");
            try
            {
                Generate(form, new SyletecR1ParamsObj { DateStart = t0, DateStop = t0.AddHours(12), VehicleIds = new List<int> { car, other } });
                // Sorted by IdVehicle so that the vehicle added first is row 0.
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().OrderBy(r => (int)r["IdVehicle"]).ToArray();
                Assert.Equal(2, rows.Length);
                Assert.Equal("SY-1", (string)rows[0]["Vehicle"]);
                Assert.Equal("Kowalski Jan", (string)rows[0]["Worker"]);
                Assert.Equal("----", (string)rows[1]["Worker"]);
                // StartTime is clipped to t0. StopTime is the last trip's end, t0 + 4 h.
                Assert.Equal(t0, (DateTime)rows[0]["StartTime"]);
                Assert.Equal(t0.AddHours(4), (DateTime)rows[0]["StopTime"]);
                // The trip begun before the period counts by its part in it: 5 km in 30 min.
                Assert.Equal(65.0, (double)rows[0]["RouteLen"], 3);
                // Driving inside the period: 1800 + 3600 + 3600 = 9000 s.
                Assert.Equal(1800 + 7200, (int)rows[0]["WorkTime"]);
                // Breaks from t0 + 30 min to t0 + 1 h, and from t0 + 2 h to t0 + 3 h.
                Assert.Equal(1800 + 3600, (int)rows[0]["BreakTime"]);
                Assert.Equal(3, (int)rows[0]["StopsCnt"]);
                // 65 km over 2.5 h of driving is 26 km/h.
                Assert.Equal(65.0 / 2.5, (double)rows[0]["AvgSpeed"], 3);
                // The other vehicle's single trip lies wholly inside the period.
                Assert.Equal(30.0, (double)rows[1]["RouteLen"], 3);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void SyletecR2SplitsEachVehiclesDistanceIntoWorkingDaysAndWeekends()
        {
            int car = Torlafen.Tests.CardFiles.VehicleCardTests.AddInWizard("SY 3", "SY-3");
            var friday = new DateTime(2034, 4, 28, 10, 0, 0);
            // Fails at once if the chosen day is not a Friday, which the weekday split relies on.
            Assert.Equal(DayOfWeek.Friday, friday.DayOfWeek);
            // 30 km on Friday and 10 km on Saturday, one hour each.
            AddTrip(car, friday, friday.AddHours(1), 30.0, 80f);
            AddTrip(car, friday.AddDays(1), friday.AddDays(1).AddHours(1), 10.0, 60f);   // Saturday

            var form = Open("SYLETEC_R2");
            try
            {
                Generate(form, new SyletecR2ParamsObj { DateStart = friday.Date, DateStop = friday.Date.AddDays(3), VehicleIds = new List<int> { car } });
                DataRow row = Assert.Single(form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>());
                Assert.Equal("----", (string)row["Worker"]);
                // 30 + 10 = 40 km.
                Assert.Equal(40.0, (double)row["RouteLen"], 3);
                // 40 km over 2 h of driving.
                Assert.Equal(20.0, (double)row["AvgSpeed"], 3);
                Assert.Equal(30.0, (double)row["RouteLenWork"], 3);
                Assert.Equal(10.0, (double)row["RouteLenWEnd"], 3);
                // The splits are shares, not percentages: 30/40 and 10/40.
                Assert.Equal(0.75, (double)row["RoutePrWork"], 3);
                Assert.Equal(0.25, (double)row["RoutePrWEnd"], 3);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>The window's data set keeps the columns of what it read first: an empty period's
        /// (reversed) result gives the operator's column the type of the name it selects.</summary>
        [Fact]
        public void SyletecR2GeneratedAfterAnEmptyPeriodInTheSameWindow_GivesTheOperator()
        {
            int car = AddVehicle("SY 5", "SY-5");
            int person = Scalar("INSERT INTO Persons (name, lastName) VALUES ('Anna', 'Nowak'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Exec("INSERT INTO VehicleOperators (idVehicle, idUser) VALUES (@p0, @p1)", car, person);
            var day = new DateTime(2034, 5, 2);
            AddTrip(car, day.AddHours(10), day.AddHours(11), 30.0, 80f);

            var form = Open("SYLETEC_R2");
            try
            {
                // The start is after the stop, so the reversed period reads no rows.
                Generate(form, new SyletecR2ParamsObj { DateStart = day.AddDays(1), DateStop = day, VehicleIds = new List<int> { car } });
                Assert.Empty(form.ActRepData.DataSet.ResultTable.Rows);
                // The same window and data set, now with the trip's day as the period.
                Generate(form, new SyletecR2ParamsObj { DateStart = day, DateStop = day.AddDays(1), VehicleIds = new List<int> { car } });
                DataRow row = Assert.Single(form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>());
                // The operator's name comes through on the second run, last name first.
                Assert.Equal("Nowak Anna", (string)row["Worker"]);
                Assert.Equal(30.0, (double)row["RouteLen"], 3);
            }
            finally
            {
                Torlafen.UserReports.MInf.ModInfo.RemoveForm(((Torlafen.Plugins.IFormPlugin)form).Info);
                form.Dispose();
            }
        }

        [Fact]
        public void SyletecR3ListsTheTrips_ATripCutByThePeriodStartsAtTheFirstFixInIt()
        {
            var t0 = new DateTime(2034, 4, 24, 6, 0, 0);
            // The trip runs 05:30 to 06:30 with 10 km, and the period starts at 06:00.
            int cut = AddTrip(77, t0.AddMinutes(-30), t0.AddMinutes(30), 10.0, 50f);
            int second = AddTrip(77, t0.AddHours(1), t0.AddHours(2), 40.0, 80f);
            // The cut trip's stored start and stop coordinates.
            Exec("INSERT INTO EventsLocation (idEvent, latitudeStart, longitudeStart, latitudeStop, longitudeStop) VALUES (@p0, 52.0, 21.0, 52.1, 21.1)", cut);
            // A fix one minute into the period at 21.05, 52.05. It becomes the cut trip's shown
            // start place.
            Exec("INSERT INTO ValuesGPS (idMeasureObject, time, longitude, latitude) VALUES (77, @p0, 21.05, 52.05)", t0.AddMinutes(1));

            var form = Open("SYLETEC_R3");
            try
            {
                Generate(form, new SyletecR3ParamsObj { MOID = 77, DateStart = t0, DateStop = t0.AddHours(12) });
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { cut, second }, rows.Select(r => (int)r["IdEvent"]).ToArray());
                // StartTime is clipped to the period's start, while the place comes from the first
                // fix after it.
                Assert.Equal(t0, (DateTime)rows[0]["StartTime"]);
                Assert.Equal(5.0, (double)rows[0]["RouteLen"], 3);
                // Half the trip's 10 km in its 30 minutes inside the period: 5 km at 10 km/h.
                Assert.Equal(10.0, (double)rows[0]["AvgSpeed"], 3);
                // Without the maps module the places are shown as coordinates.
                Assert.Equal(new Torlafen.MapInterface.PositionPoint(21.05, 52.05).ToString("{X}3 {k} - {x}3 {K}"), (string)rows[0]["LocStart"]);
                // The stop place is the stored stop, unchanged by the cut.
                Assert.Equal(new Torlafen.MapInterface.PositionPoint(21.1, 52.1).ToString("{X}3 {k} - {x}3 {K}"), (string)rows[0]["LocStop"]);
                // The second trip has no location row.
                Assert.True(DBNull.Value.Equals(rows[1]["LocStart"]));
                // From the cut trip's end at 06:30 to the second trip's start at 07:00.
                Assert.Equal(1800, (int)rows[1]["BreakTime"]);
                // WrkDay is filled only on a day's first row.
                Assert.Equal("2034-04-24", (string)rows[0]["WrkDay"]);
                Assert.Equal("", (string)rows[1]["WrkDay"]);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>DEALLIMIT generated from its toolbar for two leased vehicles: the grid shows each
        /// vehicle's distance since its leasing began against its limit, and the sum of their costs.</summary>
        [Fact]
        public void DealLimitShowsEachVehiclesDistanceAgainstItsLeasingLimit_AndTheSumOfTheCosts()
        {
            // Based on the current UTC date, so the leasing always began 100 days before the test
            // runs.
            DateTime dealStart = DateTime.UtcNow.Date.AddDays(-100);
            int car = AddVehicle("DL 1", "DL-1"), second = AddVehicle("DL 2", "DL-2");
            // Leased for 36 months, 2000 km a month (the second for 24 months, 1000 km), paying 0.25
            // a kilometre over the limit and 0.10 back under it.
            Exec("INSERT INTO MOVehicles (idMeasureObject, LeasingDateStart, LeasingPeriod, LeasingDistanceLimit, LeasingPaymentPer1km, LeasingBackPaymentPer1km) " +
                "VALUES (@p0, @p2, 36, 2000, 25, 10), (@p1, @p2, 24, 1000, 25, 10)", car, second, dealStart);
            // A 500 km trip 10 days before the leasing began. It counts in the odometer but not in
            // the distance since the deal's start.
            AddTrip(car, dealStart.AddDays(-10), dealStart.AddDays(-10).AddHours(8), 500.0, 90f);
            // 3000 km for the first vehicle inside the leasing, and 4000 km for the second on the
            // next line.
            AddTrip(car, DateTime.UtcNow.AddDays(-5), DateTime.UtcNow.AddDays(-5).AddHours(30), 3000.0, 90f);
            AddTrip(second, DateTime.UtcNow.AddDays(-5), DateTime.UtcNow.AddDays(-5).AddHours(30), 4000.0, 90f);

            var form = Open("DEALLIMIT");
            try
            {
                form.ParamPanel.Parameters = new DealLimitParamsObj { DateStart = DateTime.UtcNow, DateStop = DateTime.UtcNow, MOList = new List<int> { car, second }, SwapVehicles = false };
                string[] shown = Torlafen.Tests.Reports.EventReportsTests.GenerateGridFromToolbar(form);
                // Each vehicle: its unit, the leasing's start, end and months, the limit in all and a
                // month, the odometer and the kilometres left to the limit.
                Func<double, string> f = v => v.ToString("F1");
                string start = dealStart.ToString("yyyy-MM-dd");
                // Limit 36 × 2000 = 72000 km, 2000 a month, odometer 500 + 3000 = 3500, and 72000
                // − 3000 = 69000 km left.
                Assert.StartsWith(string.Join("|", "DL 1", "", "", "", "", "Torlafen", "", "", start, dealStart.AddMonths(36).ToString("yyyy-MM-dd"), "36", f(72000), f(2000), f(3500), f(69000), ""), shown[0]);
                // Limit 24 × 1000 = 24000 km, odometer 4000, and 24000 − 4000 = 20000 km left.
                Assert.StartsWith(string.Join("|", "DL 2", "", "", "", "", "Torlafen", "", "", start, dealStart.AddMonths(24).ToString("yyyy-MM-dd"), "24", f(24000), f(1000), f(4000), f(20000), ""), shown[1]);
                // The sum of the costs of both under "Razem".
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(3, shown.Length);
                // The sum line: its label, twenty empty cells, the summed CostLimit and 0, then
                // nine empty cells.
                Assert.Equal(string.Join("|", new[] { "Razem" }.Concat(Enumerable.Repeat("", 20)).Concat(new[] { f((double)rows[2]["CostLimit"]), f(0) }).Concat(Enumerable.Repeat("", 9))), shown[2]);
                // The sum row's CostLimit is the two vehicles' CostLimit added together.
                Assert.Equal((double)rows[0]["CostLimit"] + (double)rows[1]["CostLimit"], (double)rows[2]["CostLimit"], 3);
                Assert.Equal(3000.0, (double)rows[0]["DistanceFromDealStart"], 3);
                // 3000 km over the days since the deal's start, times 30: about 900 for 100 days.
                // The 0.2 margin allows for time passing between the report and this line.
                double perMonth = 3000.0 / (DateTime.UtcNow - dealStart).TotalDays * 30;
                Assert.InRange((double)rows[0]["AvgDistancePerMonth"], perMonth - 0.2, perMonth + 0.2);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>SYLETEC_R1's parameters put back into its panel with the vehicles of the tags'
        /// intersection chosen: the panel shows and gives back the intersection, not the sum.</summary>
        [Fact]
        public void SyletecR1ParametersPutBackWithTheTagsIntersection_KeepIt()
        {
            int car = AddVehicle("SY 6");
            // A new tag, with the cache refreshed so the parameter panel can list it.
            int tag = Scalar("INSERT INTO VehicleTypes (name) VALUES ('Wywrotka'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.VehicleTypes);

            var form = Open("SYLETEC_R1");
            try
            {
                // Sum false asks for the tags' intersection, and AllCars false keeps the explicit
                // vehicle list.
                form.ParamPanel.Parameters = new SyletecR1ParamsObj { VehicleIds = new List<int> { car }, AllCars = false, TagsList = new List<int> { tag }, Sum = false };
                var panel = (System.Windows.Forms.Control)form.ParamPanel;
                // The panel's RBInter radio button shows that the intersection was chosen.
                Assert.True(((System.Windows.Forms.RadioButton)panel.Controls.Find("RBInter", true)[0]).Checked);
                // Reading Parameters back still gives Sum false.
                Assert.False(((SyletecR1ParamsObj)form.ParamPanel.Parameters).Sum);
            }
            finally
            {
                Torlafen.UserReports.MInf.ModInfo.RemoveForm(((Torlafen.Plugins.IFormPlugin)form).Info);
                form.Dispose();
            }
        }
    }
}
