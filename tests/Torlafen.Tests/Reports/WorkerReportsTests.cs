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

        /// <summary>RTR_PR: a worker's routes on a vehicle joined into one row, with the worker's and the report's totals.</summary>
        [Fact]
        public void RoutesOfWorkersAreSummedByVehicle()
        {
            var day = new DateTime(2033, 8, 9);
            int mo = AddVehicle("KR 3720", 1);
            AddWorkDay(mo, day);
            int worker = AddDriver(mo, "Olga", "Trasowa", day.AddHours(8), day.AddHours(15));

            FBaseDockReport form = Open("RTR_PR");
            try
            {
                form.ActRepData.DataSet.Parameters = new RtrPrParamsObj
                {
                    DateStart = day.ToUniversalTime(),
                    DateStop = day.AddDays(1).ToUniversalTime(),
                    WorkersList = new List<int> { worker },
                    AllProffesions = true,
                    RepType = RtrPrParamsObj.RtrPrRepType.Workers | RtrPrParamsObj.RtrPrRepType.Cars
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                RtrPrData[] rows = ((RtrPrDataSet)form.ActRepData.DataSet).MainList.ToArray();
                RtrPrData data = rows.Single(r => r.RowType == ERowType.Data);
                Assert.Equal("KR 3720", data.VehicleName);
                Assert.Equal(2, data.RoutesCount);
                Assert.Equal(10800, data.RoutesTime);
                Assert.Equal(125.0, data.Distance, 3);
                Assert.Equal(day.AddHours(8.5), data.WorkStart.Value.ToLocalTime());
                Assert.Equal(day.AddHours(14), data.WorkStop.Value.ToLocalTime());
                RtrPrData total = rows.Last(r => r.RowType == ERowType.Summary);
                Assert.Equal(1, total.VehiclesCount);
                Assert.Equal(10800, total.RoutesTime);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RDP_PR: a worker's day from the first route to the last, with the effective work inside the routes.</summary>
        [Fact]
        public void WorkOfAWorkerIsSummedByDay()
        {
            var day = new DateTime(2033, 8, 10);
            int mo = AddVehicle("KR 3721", 1);
            AddWorkDay(mo, day);
            int worker = AddDriver(mo, "Anna", "Dzienna", day.AddHours(8), day.AddHours(15));

            FBaseDockReport form = Open("RDP_PR");
            try
            {
                form.ActRepData.DataSet.Parameters = new RdpPrParamsObj
                {
                    DateStart = day.ToUniversalTime(),
                    DateStop = day.AddHours(23).ToUniversalTime(),
                    WorkerID = worker,
                    WorkerName = "Dzienna Anna",
                    IdOwner = 1
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow row = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Single();
                Assert.Equal(day, row["WrkDay"]);
                Assert.Equal(19800, row["WorkerTime"]);
                Assert.Equal(10800, row["RouteTime"]);
                Assert.Equal(125.0, (double)row["Distance"], 3);
                Assert.Equal(5400, row["EffectTime"]);
                Assert.Equal(0.5, (double)row["EffectWork"], 6);
                Assert.Equal(1, row["MOCnt"]);
            }
            finally
            {
                Close(form);
            }
        }
    }
}
