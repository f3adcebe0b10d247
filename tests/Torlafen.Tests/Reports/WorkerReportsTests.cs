using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.Reports;
using Xunit;

namespace Torlafen.Tests.Reports
{
    /// <summary>
    /// The work time reports of workers (by the driver cards their vehicles read), opened from the
    /// module and generated as the window's worker does, with the helpers of WorkTimeReports2Tests.
    /// </summary>
    public partial class FuelAndShiftReportsTests
    {
        /// <summary>RZMP_PR: a worker's routes, work and effective work by shifts; without a work schedule the day is one free-time shift.</summary>
        [Fact]
        public void WorkOfAWorkerIsSummedByShifts()
        {
            var day = new DateTime(2033, 8, 7);
            int mo = AddVehicle("KR 3717", 1);
            AddWorkDay(mo, day);
            int worker = AddDriver(mo, "Ewa", "Zmianowa", day.AddHours(8), day.AddHours(11));

            FBaseDockReport form = Open("RZMP_PR");
            try
            {
                form.ActRepData.DataSet.Parameters = new RzmpPrParamsObj
                {
                    DateStart = day.ToUniversalTime(),
                    DateStop = day.AddDays(1).ToUniversalTime(),
                    WorkerID = worker,
                    WorkerName = "Zmianowa Ewa",
                    IdOwner = 1
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow row = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Single();
                Assert.Equal(4, row["Shift"]);
                Assert.Equal(7200, row["RouteTime"]);
                Assert.Equal(7200, row["WorkerTime"]);
                Assert.Equal(100.0, (double)row["Distance"], 3);
                Assert.Equal(5400, row["EffectTime"]);
                Assert.Equal(0.75, (double)row["EffectWork"], 6);
                Assert.Equal(1, row["MOCnt"]);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RZCP_PR: each chosen worker's route, work and effective work time; a worker who drove nothing stays listed without them.</summary>
        [Fact]
        public void WorkTimeOfWorkersIsSummedInThePeriod()
        {
            var day = new DateTime(2033, 8, 8);
            int mo = AddVehicle("KR 3718", 1);
            AddWorkDay(mo, day);
            int worker = AddDriver(mo, "Piotr", "Rejestrowany", day.AddHours(8), day.AddHours(11));
            int idle = AddDriver(AddVehicle("KR 3719", 1), "Pawel", "Wolny", day.AddDays(1), day.AddDays(1).AddHours(1));

            FBaseDockReport form = Open("RZCP_PR");
            try
            {
                form.ActRepData.DataSet.Parameters = new RzcpPrParamsObj
                {
                    DateStart = day.ToUniversalTime(),
                    DateStop = day.AddDays(1).ToUniversalTime(),
                    WorkersIds = new[] { worker, idle }
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow[] entries = form.ActRepData.DataSet.EntryTable.Rows.Cast<DataRow>().OrderBy(r => (int)r["idUser"]).ToArray();
                Assert.Equal(new[] { worker, idle }, entries.Select(r => (int)r["idUser"]).ToArray());
                Assert.Contains("Rejestrowany", (string)entries[0]["WorkerName"]);
                Assert.Equal(7200, entries[0]["RouteTime"]);
                Assert.Equal(100.0, (double)entries[0]["Distance"], 3);
                Assert.Equal(7200, entries[0]["WorkTime"]);
                Assert.Equal(5400, entries[0]["EffectiveTime"]);
                Assert.Equal(0.75f, entries[0]["Effective"]);
                Assert.Equal(DBNull.Value, entries[1]["RouteTime"]);
                DataRow chart = form.ActRepData.DataSet.ChartTable.Rows.Cast<DataRow>().Single();
                Assert.Equal(2f, chart["RouteTime"]);
                Assert.Equal(1.5f, chart["EffectiveTime"]);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RTR_PR generated from its toolbar: each worker's routes on a vehicle joined into one row, with the workers' and the report's totals.</summary>
        [Fact]
        public void RoutesOfWorkersAreSummedByVehicle()
        {
            FBaseDockReport form = OpenRoutesOfTwoWorkers(new DateTime(2033, 8, 9), "KR 3720", "KR 3730", 15);
            try
            {
                // Each worker's line and their total, then each worker's caption, vehicle (routes of
                // 08:30-14:00, 2:30 stopped) and total. Work start and stop follow, in local time.
                string[] shown = EventReportsTests.GenerateGridFromToolbar(form).Select(r => string.Join("|", r.Split('|').Take(7))).ToArray();
                Assert.Equal(11, shown.Length);
                Assert.Equal(new[] { "Iga Drogowa|Torlafen|1|125.0|2:30:00|2|3:00:00", "Olga Trasowa|Torlafen|1|125.0|2:30:00|2|3:00:00" }, shown.Take(2).OrderBy(r => r));
                Assert.Equal(new[] { "Razem||2|250.0|5:00:00|4|6:00:00", "||||||" }, shown.Skip(2).Take(2));
                foreach (string[] wo in new[] { new[] { "Olga Trasowa", "KR 3720" }, new[] { "Iga Drogowa", "KR 3730" } })
                {
                    int caption = Array.IndexOf(shown, wo[0] + "|Torlafen|||||");
                    Assert.Equal(new[] { wo[1] + "|Torlafen|1|125.0|2:30:00|2|3:00:00", "Razem||1|125.0|2:30:00|2|3:00:00" }, shown.Skip(caption + 1).Take(2));
                }
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// RTR_PR: a click on a column's header sorts the workers' lines by it and puts each
        /// worker's block in the same order; the totals and captions stay in their places.
        /// </summary>
        [Fact]
        public void SortingRoutesOfWorkersKeepsTheirTotals()
        {
            FBaseDockReport form = OpenRoutesOfTwoWorkers(new DateTime(2033, 8, 11), "KR 3731", "KR 3732", 11);
            try
            {
                EventReportsTests.GenerateGridFromToolbar(form);
                var grid = form.ActRepData.TableView.Controls.OfType<System.Windows.Forms.DataGridView>().First();
                foreach (var order in new[] { new[] { "Iga Drogowa", "Olga Trasowa" }, new[] { "Olga Trasowa", "Iga Drogowa" } })
                {
                    EventReportsTests.ClickColumnHeader(grid, grid.Columns["ColKm"].Index);
                    // 100 km for Iga's morning, 125 km for Olga's day: ascending, then descending.
                    Assert.Equal(new[] { order[0], order[1], "Razem", "", order[0], "KR", "Razem", "", order[1], "KR", "Razem" },
                        grid.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Select(r => Convert.ToString(r.Cells[0].FormattedValue)).Select(c => c.StartsWith("KR") ? "KR" : c).ToArray());
                }
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// Two vehicles working on the day, Olga Trasowa driving the first from 08:00 to 15:00 and Iga Drogowa
        /// the second from 08:00 to her stop hour, and RTR_PR opened with both workers' routes by vehicle.
        /// </summary>
        FBaseDockReport OpenRoutesOfTwoWorkers(DateTime day, string plate, string otherPlate, int secondStopHour)
        {
            int mo = AddVehicle(plate, 1);
            int other = AddVehicle(otherPlate, 1);
            AddWorkDay(mo, day);
            AddWorkDay(other, day);
            int worker = AddDriver(mo, "Olga", "Trasowa", day.AddHours(8), day.AddHours(15));
            int second = AddDriver(other, "Iga", "Drogowa", day.AddHours(8), day.AddHours(secondStopHour));

            FBaseDockReport form = Open("RTR_PR");
            try
            {
                form.ParamPanel.Parameters = new RtrPrParamsObj
                {
                    DateStart = day.ToUniversalTime(),
                    DateStop = day.AddDays(1).ToUniversalTime(),
                    WorkersList = new List<int> { worker, second },
                    AllProffesions = true,
                    RepType = RtrPrParamsObj.RtrPrRepType.Workers | RtrPrParamsObj.RtrPrRepType.Cars
                };
                return form;
            }
            catch
            {
                Close(form);
                throw;
            }
        }

        /// <summary>RDP_PR generated from its toolbar: a worker's days from the first route to the last, with the effective work inside the routes.</summary>
        [Fact]
        public void WorkOfAWorkerIsSummedByDay()
        {
            var day = new DateTime(2033, 8, 10);
            int mo = AddVehicle("KR 3721", 1);
            AddWorkDay(mo, day);
            AddWorkDay(mo, day.AddDays(1));
            int worker = AddDriver(mo, "Anna", "Dzienna", day.AddHours(8), day.AddDays(1).AddHours(15));

            FBaseDockReport form = Open("RDP_PR");
            try
            {
                form.ParamPanel.Parameters = new RdpPrParamsObj
                {
                    DateStart = day.ToUniversalTime(),
                    DateStop = day.AddDays(1).AddHours(23).ToUniversalTime(),
                    WorkerID = worker,
                    WorkerName = "Dzienna Anna",
                    IdOwner = 1
                };
                string[] shown = EventReportsTests.GenerateFromToolbar(form);
                Assert.True(EventReportsTests.GenerateEnabled(form));

                // Each day (08:30 to 14:00: 5:30 of work, 3 hours and 125 km of routes, 1.5 hours of
                // effective work, half the routes' time, 1 vehicle), then the sums.
                string[][] cells = shown.Select(r => r.Split('|')).ToArray();
                Assert.Equal(3, cells.Length);
                for (int i = 0; i < 2; i++)
                {
                    string d = day.AddDays(i).ToString("MM-dd");
                    Assert.Equal(new[] { d + " 08:30:00", d + " 14:00:00", "19800", "10800", "125" }, cells[i].Skip(1).Take(5));
                    Assert.Equal(new[] { "5400", 0.5.ToString(), "1" }, cells[i].Skip(7).Take(3));
                }
                Assert.Equal(new[] { "39600", "21600", "250" }, cells[2].Skip(3).Take(3));
                Assert.Equal(new[] { "10800", 0.5.ToString() }, cells[2].Skip(7).Take(2));
            }
            finally
            {
                Close(form);
            }
        }
    }
}
