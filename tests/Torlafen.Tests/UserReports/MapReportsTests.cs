/*
 * Tests the reports that draw on their own map (RD_PO, RLOKZDM_PO, PPWOK_PO and ZT_PO), with the
 * maps module connected through the shared base class. Each test inserts trips, GPS fixes, events,
 * locations or fuel rows for its own vehicles and opens the report's window. It then either sets
 * Parameters on the data set and calls ReadData then Recalculate, or sets them on the parameter
 * panel and generates from the toolbar as a user would. The checks read the result table's rows,
 * the grid's text or the map control's layers. Every window is disposed in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using MapCenterStandIn;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.Kernel.CommonClasses.ReportParameters.ParamsObj;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.MapCenter;
using Torlafen.Tests.Maps;
using Torlafen.Tests.SqlServer;
using Torlafen.UserReports;
using Xunit;

namespace Torlafen.Tests.UserReports
{
    /// <summary>
    /// 040's reports that draw on a map of their own, with the maps module loaded and connected
    /// (behind its licence check) to the MapCenter stand-in: RD_PO (a vehicle's trips day by day),
    /// RLOKZDM_PO (a vehicle's events of every kind with the places they began at), PPWOK_PO (the
    /// vehicles that were near a place), ZT_PO (the vehicles' starts, stops and refuellings day by day,
    /// with their places).
    /// </summary>
    [Collection("MapCenter")]
    public class MapReportsTests : MapReportsTestBase
    {
        public MapReportsTests(SqlServerFixture sql) : base(sql)
        {
        }

        [Fact]
        public void RdPoSumsTheTripsDayByDay_AndDrawsTheSelectedDaysRoutesAndStops()
        {
            var day = new DateTime(2034, 6, 5);
            // Vehicle 71 has two trips on the first day and one on the next. Vehicle 72's trip
            // must not appear, because the parameters name only 71.
            int first = AddTrip(71, day.AddHours(7), day.AddHours(8), 40.0, 80f);
            int second = AddTrip(71, day.AddHours(9), day.AddHours(9.5), 10.0, 50f);
            AddTrip(71, day.AddDays(1).AddHours(7), day.AddDays(1).AddHours(8), 20.0, 60f);
            AddTrip(72, day.AddHours(12), day.AddHours(13), 25.0, 70f);
            // Only the first trip gets a stored location, which gives the first day its start
            // place. The second day has none.
            Exec("INSERT INTO EventsLocation (idEvent, latitudeStart, longitudeStart, latitudeStop, longitudeStop) VALUES (@p0, 52.20, 21.00, 52.25, 21.10)", first);
            // GPS fixes for the first day's two trips: three between 07:00 and 08:00, then two
            // between 09:00 and 09:30. The arguments are vehicle, time, longitude, latitude.
            AddGps(71, day.AddHours(7), 21.00, 52.20);
            AddGps(71, day.AddHours(7.5), 21.05, 52.22);
            AddGps(71, day.AddHours(8), 21.10, 52.25);
            AddGps(71, day.AddHours(9), 21.10, 52.25);
            AddGps(71, day.AddHours(9.5), 21.20, 52.30);

            var form = Open("RD_PO");
            try
            {
                var par = new RdPoParamsObj { MOID = 71, VehicleName = "WX 71", DateStart = day, DateStop = day.AddDays(2) };
                // ReadData needs Parameters set first, and Recalculate works on what ReadData
                // read.
                form.ActRepData.DataSet.Parameters = par;
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                // One row for each day that vehicle 71 drove.
                Assert.Equal(2, rows.Length);
                Assert.Equal(day.AddHours(7), (DateTime)rows[0]["RouteStart"]);
                // A day's row runs from its first trip's start to its last trip's stop.
                Assert.Equal(day.AddHours(9.5), (DateTime)rows[0]["RouteStop"]);
                Assert.Equal(50.0, (double)rows[0]["Distance"], 3);
                // Distance is 40 + 10 = 50 km. RouteTime counts driving only: 3600 + 1800 = 5400
                // s.
                Assert.Equal(5400, (int)rows[0]["RouteTime"]);
                // The breaks until the next trip, the overnight one included.
                Assert.Equal(3600 + 77400, (int)rows[0]["StopTime"]);
                Assert.Equal(80.0, (double)rows[0]["MaxSpeed"], 3);
                // AvgSpeed is distance over driving time: 50 × 3600 / 5400 ≈ 33.333.
                Assert.Equal(50.0 * 3600 / 5400, (double)rows[0]["AvgSpeed"], 3);
                Assert.Equal(20.0, (double)rows[1]["Distance"], 3);
                // The last day has no following trip, so its stop time is 0 rather than DBNull.
                Assert.Equal(0, (int)rows[1]["StopTime"]);
                Assert.False(string.IsNullOrEmpty(rows[0]["RouteStartPoz"] as string));
                // A day driven with no place known.
                Assert.Equal("Brak GPS", (string)rows[1]["RouteStartPoz"]);

                // The window shows it (FBaseDockReport.SetDataToView) and draws the day selected.
                var table = (RdPoTable)form.ActRepData.TableView;
                // SetContent gives the table the same parameters the data set used.
                table.SetContent(par);
                // The table builds its rows on its worker and adds them as it reports progress;
                // the summed columns' row comes last.
                for (int i = 0; i < 4800 && table.BrwsTable.RowCount < 3; i++)
                {
                    // Pumping messages lets the worker's progress reports add rows on this thread.
                    // The wait gives up after 4800 × 25 ms, which is two minutes.
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(25);
                }
                // Two day rows plus the summed row.
                Assert.Equal(3, table.BrwsTable.RowCount);
                // Selecting the first row makes the map draw that day.
                table.BrwsTable.TableModel.Selections.SelectCell(0, 0);
                Layer routes = table.MapCtrl.LayersLst.FindLayer("Routs");
                // One route per trip of the selected day: three fixes fall in the first trip's
                // hour and two in the second trip's half hour.
                Assert.Equal(new[] { 3, 2 }, routes.OfType<Route>().Select(r => r.PointsLst.Count).ToArray());
                // Routes carry their trips' event ids, in trip order.
                Assert.Equal(new[] { first, second }, routes.OfType<Route>().Select(r => r.Number).ToArray());
                Points stop = Assert.Single(table.MapCtrl.LayersLst.FindLayer("Breaks").OfType<Points>());
                // The only stored place is the first trip's start, latitude 52.20, and the single
                // break point is drawn there.
                Assert.Equal(52.20, stop.GetLonLats().Single().Latitude, 6);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void RlokzdmPoListsTheVehiclesEventsWithThePlacesTheyBeganAt()
        {
            var t0 = new DateTime(2034, 6, 20, 8, 0, 0);
            // Of vehicle 75's two events, this one began an hour before the period, so it is shown
            // cut to the period's start.
            int early = AddEvent(75, 3, t0.AddHours(-1), t0.AddHours(1));   // begun before the period
            AddEvent(75, 2, t0.AddHours(2), t0.AddHours(3));                // no place known
            AddEvent(76, 3, t0.AddHours(2), t0.AddHours(3));                // another vehicle
            // Begun at Krakow's Rynek Glowny, the place known 30 s before.
            Exec("INSERT INTO EventsLocation (idEvent, latitudeStart, longitudeStart, locationStartTime) VALUES (@p0, 50.0617, 19.9373, @p1)",
                early, t0.AddHours(-1).AddSeconds(-30));

            var form = Open("RLOKZDM_PO");
            try
            {
                // The period runs from t0 to t0 + 5 h, so the first event is cut to t0.
                form.ActRepData.DataSet.Parameters = new RlokzdmPoParamsObj { MOID = 75, AggregationID = 0, DateStart = t0, DateStop = t0.AddHours(5) };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                // Lp numbers the rows from 1, and vehicle 76's event is left out.
                Assert.Equal(new[] { 1, 2 }, rows.Select(r => (int)r["Lp"]).ToArray());
                Assert.Equal(t0, (DateTime)rows[0]["EventStartTime"]);
                Assert.Equal("Effective work", ((string)rows[0]["EventName"]).Trim());
                // 30 s is the gap between the location's time and the event's real start, not the
                // clipped start t0 that is shown.
                Assert.Equal(30, (int)rows[0]["EventStartTimeDif"]);
                Assert.Contains("Kraków", (string)rows[0]["EventStartPoz"]);
                // The event with no EventsLocation row gets the fixed text used when no place is
                // known.
                Assert.Equal("Brak GPS", (string)rows[1]["EventStartPoz"]);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void PpwokPoCountsTheFixesOfEachVehicleNearThePlace()
        {
            int near = AddVehicle("PP 1");
            int far = AddVehicle("PP 2");
            // The vehicles' cache follows the new vehicles, as after the server's change notice.
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.CFR_MeasureObject);
            var t0 = new DateTime(2034, 6, 25, 8, 0, 0);
            // The centre is 21.0122, 52.2297 with a radius of 1.0. The first two fixes lie inside,
            // the fix 30 minutes later is far off, and the one two days later falls outside the
            // one-day period.
            AddGps(near, t0, 21.0122, 52.2297);
            AddGps(near, t0.AddMinutes(5), 21.0130, 52.2300);
            AddGps(near, t0.AddMinutes(30), 21.3000, 52.5000);            // gone away
            AddGps(near, t0.AddDays(2), 21.0122, 52.2297);                 // after the period
            // The far vehicle's only fix is far from the centre, so it gets no row.
            AddGps(far, t0, 19.9373, 50.0617);

            var form = Open("PPWOK_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new PpwokPoParamsObj
                {
                    DateStart = t0.Date, DateStop = t0.Date.AddDays(1), VehicleIds = new List<int> { near, far },
                    Center = new LonLat(21.0122, 52.2297), Radius = 1.0
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());
                // Only a vehicle with fixes inside the circle and the period makes a row.
                DataRow row = Assert.Single(form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>());
                Assert.Equal(near, (int)row["idMO"]);
                Assert.Equal("PP 1", ((string)row["MOName"]).Trim());
                // Count is 2, and MinTime and MaxTime are the first and last fixes inside: t0 and
                // t0 + 5 min.
                Assert.Equal(2, (int)row["Count"]);
                Assert.Equal(t0, (DateTime)row["MinTime"]);
                Assert.Equal(t0.AddMinutes(5), (DateTime)row["MaxTime"]);
            }
            finally
            {
                form.Dispose();
                Torlafen.UserReports.MInf.ModInfo.RemoveForm(((Torlafen.Plugins.IFormPlugin)form).Info);
            }
        }

        /// <summary>PPWOK_PO generated from its toolbar with the area its map's New-area button draws.</summary>
        [Fact]
        public void PpwokPoListsTheVehiclesInTheCirclePlacedOnItsMap()
        {
            int near = AddVehicle("PP 3");
            int far = AddVehicle("PP 4");
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.CFR_MeasureObject);
            var t0 = new DateTime(2034, 6, 26, 8, 0, 0);
            var form = Open("PPWOK_PO");
            try
            {
                // The parameters are set on the panel, which the toolbar generation below starts
                // from. The period of three days surrounds t0.
                form.ParamPanel.Parameters = new PpwokPoParamsObj { DateStart = t0.Date.AddDays(-1), DateStop = t0.Date.AddDays(2), VehicleIds = new List<int> { near, far } };
                var table = (PpwokPoTable)form.ActRepData.TableView;
                // Showing the window brings up the map. The loop waits up to 2400 × 50 ms, two
                // minutes, for its first bitmap before the area button is pressed.
                form.Show();
                for (int i = 0; i < 2400 && table.MapCtrl.MapBitmap == null; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                ((DevComponents.DotNetBar.ButtonItem)typeof(PpwokPoTable).GetField("BItemNewArea", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(table)).RaiseClick();
                // The circle is drawn around the map's middle.
                LonLat center = table.MapCtrl.EditorObj.GetPoints()[0];
                // The near vehicle's fix is placed on the circle's centre, read from the editor's
                // first point, so it lies inside whatever area the map drew.
                AddGps(near, t0, center.Longitude, center.Latitude);
                // The far vehicle's fix stays well outside the circle.
                AddGps(far, t0, 19.9373, 50.0617);
                // Each grid line comes back as text, with cells joined by '|'.
                string[] rows = Torlafen.Tests.Reports.EventReportsTests.GenerateFromToolbar(form);
                // The table lists the vehicle seen in the circle (its name and count of fixes), then the summary.
                Assert.Equal(2, rows.Length);
                Assert.StartsWith("PP 3|", rows[0]);
                // The vehicle's line starts with its name and ends with its count of fixes, which
                // is 1.
                Assert.EndsWith("|1", rows[0]);
            }
            finally
            {
                form.Dispose();
                Torlafen.UserReports.MInf.ModInfo.RemoveForm(((Torlafen.Plugins.IFormPlugin)form).Info);
            }
        }

        /// <summary>ZT_PO generated from its toolbar for two vehicles: the table shows the rows its data
        /// set made, and Generate is enabled again.</summary>
        [Fact]
        public void ZtPoShowsEachDaysStartsStopsAndRefuellings_AndSumsTheDay()
        {
            var day = new DateTime(2034, 8, 21);
            int car = AddVehicle("ZT 1");
            int routes = AddCondition(car, 1);
            // ZT 1 drives 08:00 to 09:00 (40 km) and 10:00 to 11:00 (20 km). ZT 2 drives 12:00 to
            // 14:00 (70 km).
            int first = AddEventOf(routes, car, day.AddHours(8), day.AddHours(9), 40.0);
            int second = AddEventOf(routes, car, day.AddHours(10), day.AddHours(11), 20.0);
            int other = AddVehicle("ZT 2");
            int third = AddEventOf(AddCondition(other, 1), other, day.AddHours(12), day.AddHours(14), 70.0);
            // Every trip starts at one set of coordinates and stops at the other, which the place
            // cells check.
            foreach (int ev in new[] { first, second, third })
                Exec("INSERT INTO EventsLocation (idEvent, latitudeStart, longitudeStart, latitudeStop, longitudeStop) VALUES (@p0, 52.2297, 21.0122, 50.0617, 19.9373)", ev);
            // A fuel level of 30 at 06:00. The accepted refuelling of 50 at 09:30 falls between ZT
            // 1's two trips and has its own coordinates.
            int fg = AddFuelLevels(car, day.AddHours(6), 30.0);
            int change = Scalar("INSERT INTO FuelChanges (idMeasureObject, idFuelAgregation, accepted, latitude, longitude) VALUES (@p0, @p1, 1, 50.0617, 19.9373); SELECT CAST(SCOPE_IDENTITY() AS INT)", car, fg);
            Exec("INSERT INTO FuelChangeDesc (idFuelChange, start, stop, changeVal, best) VALUES (@p0, @p1, @p2, 50.0, 1)", change, day.AddHours(9.5), day.AddHours(9.6));
            // Refreshes the cached vehicles so that both new vehicles are known to the report.
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.CFR_MeasureObject);

            var form = Open("ZT_PO");
            try
            {
                // AllCars is set along with an explicit list of both vehicles.
                form.ParamPanel.Parameters = new ZtPoParamsObj { DateStart = day, DateStop = day.AddDays(1), MOList = new List<int> { car, other }, AllCars = true };
                string[][] shown = Torlafen.Tests.Reports.EventReportsTests.GenerateFromToolbar(form).Select(r => r.Split('|')).ToArray();
                // After generating, Generate is enabled again.
                Assert.True(Torlafen.Tests.Reports.EventReportsTests.GenerateEnabled(form));
                // Each vehicle's blank line, its day, starts, stops and refuelling, and the day's sum.
                string dayName = day.ToString("dddd").ToUpper();
                // The refuelling at 09:30 sits between the first trip's two lines and the second
                // trip's. The count line reads 2 for ZT 1 and 1 for ZT 2.
                Assert.Equal(new[] { "", dayName, "Pojazd uruchomiony", "Pojazd zatrzymany", "Tankowanie", "Pojazd uruchomiony", "Pojazd zatrzymany", "Uruchomienia pojazdu: 2",
                                     "", dayName, "Pojazd uruchomiony", "Pojazd zatrzymany", "Uruchomienia pojazdu: 1" }, shown.Select(c => c[1]));
                // Grid lines match data set rows one to one, blank lines included.
                Assert.Equal(form.ActRepData.DataSet.ResultTable.Rows.Count, shown.Length);
                // The columns from the route time on: route, stop, fuel used, in the tank, distance, odometer, driver.
                Assert.Equal(new[] { "3600", "3600", "0", "", "40", "", "" }, shown[3].Skip(4));
                // The refuelling line holds its 50 in the tank column.
                Assert.Equal("50", shown[4][7]);
                // Start lines show the start place. Stop lines and the refuelling line show the
                // place at the other coordinates.
                Assert.Contains("Warszawa", shown[2][3]);
                Assert.Contains("Kraków", shown[3][3]);
                Assert.Contains("Kraków", shown[4][3]);
                // ZT 1's sum line, skipping cell 1: 3 h from 08:00 to 11:00, 3600 + 3600 = 7200 s
                // driving, 86400 − 7200 = 79200 s standing, 50 refuelled, and 40 + 20 = 60 km.
                Assert.Equal(new[] { "ZT 1", TimeSpan.FromHours(3).ToString(), "", "7200", (86400 - 7200).ToString(), "0", "50", "60" }, shown[7].Take(9).Where((c, i) => i != 1).Select(c => c.Trim()));
                // ZT 2's sum line: 2 h, 7200 s driving, 79200 s standing, nothing refuelled, and
                // 70 km.
                Assert.Equal(new[] { "ZT 2", TimeSpan.FromHours(2).ToString(), "", "7200", (86400 - 7200).ToString(), "0", "0", "70" }, shown[12].Take(9).Where((c, i) => i != 1).Select(c => c.Trim()));
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
