using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Torlafen.DataTypes;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.UserReports;
using Xunit;

namespace Torlafen.Tests.UserReports
{
    /// <summary>
    /// 040's event reports against the SQL stand-in, their windows made by the module's
    /// FormFactory: RLOKZD_PO (a vehicle's events of one kind with their places), RD_ARS and
    /// RDPP_ARS (a vehicle's working time day by day), RZPP_ME and LORDALIN
    /// (engine and effective work day by day, LORDALIN against a day's norm).
    /// </summary>
    public class EventReportsTests : UserReportsTestBase
    {
        public EventReportsTests(SqlServerFixture sql) : base(sql)
        {
        }

        [Fact]
        public void RlokzdPoListsTheVehiclesEventsOfTheKindClippedToThePeriod()
        {
            var t0 = new DateTime(2034, 5, 10, 8, 0, 0);
            int early = AddEvent(81, 3, t0.AddHours(-1), t0.AddHours(1));   // 'Effective work', begun before the period
            AddEvent(81, 3, t0.AddHours(2), t0.AddHours(3));
            AddEvent(81, 2, t0.AddHours(2), t0.AddHours(3));                // another kind
            AddEvent(82, 3, t0.AddHours(2), t0.AddHours(3));                // another vehicle
            Exec("INSERT INTO EventsLocation (idEvent, latitudeStart, longitudeStart, locationStartTime) VALUES (@p0, 50.0, 19.9, @p1)",
                early, t0.AddHours(-1).AddSeconds(-30));

            var form = Open("RLOKZD_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RlokzdPoParamsObj { MOID = 81, AggregationID = 3, DateStart = t0, DateStop = t0.AddHours(5) };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(2, rows.Length);
                Assert.All(rows, r => Assert.Equal("Effective work", ((string)r["EventName"]).Trim()));
                Assert.Equal(t0, (DateTime)rows[0]["EventStartTime"]);
                Assert.Equal(30, (int)rows[0]["EventStartTimeDif"]);
                Assert.False(DBNull.Value.Equals(rows[0]["EventCoords"]));
                Assert.True(DBNull.Value.Equals(rows[1]["EventCoords"]));
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void RlokzdPoGeneratedOverAnEmptyPeriodThenListsTheEventsOfAnother()
        {
            var t0 = new DateTime(2034, 5, 20, 8, 0, 0);
            int mo = AddVehicle("KR 8310");
            AddEvent(mo, 3, t0.AddHours(1), t0.AddHours(2));

            var form = Open("RLOKZD_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RlokzdPoParamsObj { MOID = mo, AggregationID = 3, DateStart = t0.AddDays(-1), DateStop = t0.AddDays(-1).AddHours(5) };
                form.ReadData();
                form.Recalculate();
                Assert.Equal(0, form.ActRepData.DataSet.ResultTable.Rows.Count);

                // The columns of the empty result, kept by the report, take the events' times.
                Generate(form, new RlokzdPoParamsObj { MOID = mo, AggregationID = 3, DateStart = t0, DateStop = t0.AddHours(5) });
                DataRow row = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Single();
                Assert.Equal(t0.AddHours(1), (DateTime)row["EventStartTime"]);
                Assert.Equal("Effective work", ((string)row["EventName"]).Trim());
            }
            finally
            {
                Torlafen.UserReports.MInf.ModInfo.RemoveForm(((Torlafen.Plugins.IFormPlugin)form).Info);
                form.Dispose();
            }
        }

        /// <summary>Work (1) twice, on site (2) and effective (3) on one day, work again two days on.</summary>
        DateTime AddWorkDays(out int idMO)
        {
            var day = new DateTime(2034, 7, 3);
            idMO = AddVehicle("KR 8300");
            AddEvent(idMO, 1, day.AddHours(7), day.AddHours(8));
            AddEvent(idMO, 1, day.AddHours(10), day.AddHours(11));
            AddEvent(idMO, 2, day.AddHours(7), day.AddHours(7.5));
            AddEvent(idMO, 3, day.AddHours(7), day.AddHours(7.25));
            AddEvent(idMO, 1, day.AddDays(2).AddHours(9), day.AddDays(2).AddHours(9).AddMinutes(10));
            AddEvent(idMO + 1000, 1, day.AddHours(7), day.AddHours(20));      // another vehicle
            return day;
        }

        [Fact]
        public void RdArsSumsTheWorkOfEachDay_AndFillsTheDaysWithout()
        {
            int idMO;
            DateTime day = AddWorkDays(out idMO);
            var form = Open("RD_ARS");
            try
            {
                form.ActRepData.DataSet.Parameters = new RdArsParamsObj { MOID = idMO, DateStart = day, DateStop = day.AddDays(2).AddHours(12) };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { day, day.AddDays(1), day.AddDays(2) }, rows.Select(r => (DateTime)r["WrkDay"]).ToArray());
                Assert.Equal(day.AddHours(7), (DateTime)rows[0]["StartTime"]);
                Assert.Equal(day.AddHours(11), (DateTime)rows[0]["StopTime"]);
                // Each event counts one second more (both its end seconds).
                Assert.Equal(7202, (int)rows[0]["WrkTimeIgn"]);
                Assert.Equal(1801, (int)rows[0]["WrkTimeR"]);
                Assert.Equal(901, (int)rows[0]["WrkTimeEffAgg"]);
                Assert.Equal(901.0 / 1801.0, (double)rows[0]["EfWrkTimeRPercent"], 6);
                Assert.Equal(4 * 3600, (int)rows[0]["WorkTime"]);
                Assert.Equal(4 * 3600 - 7202, (int)rows[0]["BreakTime"]);
                Assert.Equal(86400 - 7202, (int)rows[0]["BrTimeAll"]);
                Assert.True(DBNull.Value.Equals(rows[1]["StartTime"]));
                Assert.Equal(601, (int)rows[2]["WrkTimeIgn"]);
                Assert.True(DBNull.Value.Equals(rows[2]["WrkTimeR"]));
                Assert.True(DBNull.Value.Equals(rows[2]["EfWrkTimeRPercent"]));
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>RDPP_ARS generated from its toolbar for one of two vehicles: a row a day (the day
        /// without work only its week and date), then the sums row (no column of it sums), and Generate
        /// enabled again.</summary>
        [Fact]
        public void RdppArsShowsEachDaysWorkAndTheRestOfTheDayAsBreak()
        {
            int idMO;
            DateTime day = AddWorkDays(out idMO);
            AddEvent(AddVehicle("KR 8301"), 1, day.AddHours(6), day.AddHours(20));
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.CFR_MeasureObject);
            var form = Open("RDPP_ARS");
            try
            {
                form.ParamPanel.Parameters = new RdppArsParamsObj { MOID = idMO, DateStart = day, DateStop = day.AddDays(2).AddHours(12) };
                string[][] shown = Torlafen.Tests.Reports.EventReportsTests.GenerateFromToolbar(form).Select(r => r.Split('|')).ToArray();
                Assert.True(Torlafen.Tests.Reports.EventReportsTests.GenerateEnabled(form));
                Assert.Equal(4, shown.Length);
                Assert.Equal(new[] { day, day.AddDays(1), day.AddDays(2) }.Select(d => Convert.ToString(d)), shown.Take(3).Select(c => c[1]));
                // Start, stop, work (each event one second more: both its end seconds) and the rest of the day.
                Assert.Equal(new[] { Convert.ToString(day.AddHours(7)), Convert.ToString(day.AddHours(11)), "7202", (86400 - 7202).ToString() }, shown[0].Skip(8).Take(4));
                Assert.Equal("", shown[1][10]);
                Assert.Equal(new[] { Convert.ToString(day.AddDays(2).AddHours(9)), Convert.ToString(day.AddDays(2).AddHours(9).AddMinutes(10)), "601", (86400 - 601).ToString() }, shown[2].Skip(8).Take(4));
                Assert.All(shown[3], c => Assert.Equal("", c.Trim()));
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>RZPP_ME generated from its toolbar for two vehicles: the grid shows each vehicle's
        /// sums, a gap, then each vehicle's caption over its days' engine and effective work, its sum
        /// and a gap.</summary>
        [Fact]
        public void RzppMeShowsEachDaysEngineAndEffectiveWork_AndEachVehiclesSums()
        {
            var day = new DateTime(2034, 9, 4);
            int car = AddVehicle("ME 1"), second = AddVehicle("ME 2");
            // A vehicle with a work-on-object aggregate (2) works by it; effective work is 3.
            int engine = AddCondition(car, (int)SystemAgregation.MoveObject);
            int effective = AddCondition(car, (int)SystemAgregation.ApparatOpt);
            AddEventOf(engine, car, day.AddHours(7), day.AddHours(9));
            AddEventOf(engine, car, day.AddHours(10), day.AddHours(11));
            AddEventOf(effective, car, day.AddHours(7.5), day.AddHours(8.5));
            int engine2 = AddCondition(second, (int)SystemAgregation.MoveObject);
            AddEventOf(engine2, second, day.AddDays(1).AddHours(6), day.AddDays(1).AddHours(8));

            var form = Open("RZPP_ME");
            try
            {
                form.ParamPanel.Parameters = new RzppMEParamsObj { DateStart = day, DateStop = day.AddDays(2), MOList = new List<int> { car, second } };
                string[] shown = Torlafen.Tests.Reports.EventReportsTests.GenerateGridFromToolbar(form);
                string[][] cells = shown.Select(r => r.Split('|')).ToArray();
                // The vehicles' sums, a gap, then for each vehicle its unit's caption, its two days, its sum and a gap.
                Assert.Equal(new[] { "ME 1", "ME 2", "", "Torlafen", "ME 1", "ME 1", "Razem", "", "Torlafen", "ME 2", "ME 2", "Razem", "" }, cells.Select(c => c[0]).ToArray());
                Func<int, string> t = s => ((int?)s).TimeSpanFormat();
                // Operation, engine, stop, effective and idle time, work effective and usage.
                string first = string.Join("|", t(4 * 3600), t(3 * 3600), t(3600), t(3600), t(7200), 33.33f.ToString("F2") + "%", 25f.ToString("F2") + "%", "");
                string other = string.Join("|", t(7200), t(7200), "", "", "", "", "", "");
                Assert.Equal(new[] { "ME 1||||||" + first, "ME 2||||||" + other, "Razem||||||" + first, "Razem||||||" + other }, new[] { shown[0], shown[1], shown[6], shown[11] });
                Assert.Equal("2034-09-04", cells[4][2]);
                Assert.Equal(string.Join("|", t(7 * 3600), t(11 * 3600), first), string.Join("|", cells[4].Skip(4)));
                Assert.Equal(string.Join("|", t(6 * 3600), t(8 * 3600), other), string.Join("|", cells[10].Skip(4)));
                Assert.Equal("", cells[5][7]);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>LORDALIN generated from its toolbar for two vehicles: the grid shows each vehicle's
        /// caption, its days' work against the norm, its sum and a gap.</summary>
        [Fact]
        public void LordalinShowsEachDaysWorkAndTheNormsTimeLeft_AndEachVehiclesSum()
        {
            var day = new DateTime(2034, 9, 11);
            int car = AddVehicle("LD 1"), second = AddVehicle("LD 2");
            // A vehicle with a work aggregate (2) works by it; effective work is 3.
            int work = AddCondition(car, (int)SystemAgregation.Work);
            AddEventOf(work, car, day.AddHours(7), day.AddHours(9));
            AddEventOf(work, car, day.AddHours(10), day.AddHours(11));
            AddEvent(car, (int)SystemAgregation.Effective, day.AddHours(7.5), day.AddHours(8.5));
            int work2 = AddCondition(second, (int)SystemAgregation.Work);
            AddEventOf(work2, second, day.AddDays(1).AddHours(6), day.AddDays(1).AddHours(8));

            var form = Open("LORDALIN");
            try
            {
                form.ParamPanel.Parameters = new LordalinParamsObj { DateStart = day, DateStop = day.AddDays(2), MOList = new List<int> { car, second }, WorkNormHouers = 8 };
                string[] shown = Torlafen.Tests.Reports.EventReportsTests.GenerateGridFromToolbar(form);
                string[][] cells = shown.Select(r => r.Split('|')).ToArray();
                // For each vehicle its unit's caption, its two days, its sum and a gap.
                Assert.Equal(new[] { "Torlafen", "LD 1", "LD 1", "Razem", "", "Torlafen", "LD 2", "LD 2", "Razem", "" }, cells.Select(c => c[0]).ToArray());
                Assert.Equal(new[] { "2034-09-11", "2034-09-12" }, new[] { cells[1][3], cells[2][3] });
                Func<int, string> t = s => ((int?)s).TimeSpanFormat();
                // Operation, engine, stop, effective and idle time, work effective, the day's time left to the norm.
                string first = string.Join("|", t(4 * 3600), t(3 * 3600), t(3600), t(3600), t(7200), 33.33f.ToString("F2") + "%", t(5 * 3600));
                Assert.Equal(string.Join("|", t(7 * 3600), t(11 * 3600), first), string.Join("|", cells[1].Skip(5).Take(9)));
                Assert.Equal(first, string.Join("|", cells[3].Skip(7).Take(7)));
                Assert.Equal(string.Join("|", t(7200), t(7200), "", "", "", "", t(6 * 3600)), string.Join("|", cells[8].Skip(7).Take(7)));
                Assert.All(cells[2].Skip(5), c => Assert.Equal("", c));
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
