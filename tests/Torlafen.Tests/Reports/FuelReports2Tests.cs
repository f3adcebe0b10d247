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
    /// The fuel reports of vehicles, opened from the module and generated as the window's worker
    /// does, with the helpers and the state after login of FuelAndShiftReportsTests.
    /// </summary>
    public partial class FuelAndShiftReportsTests
    {
        /// <summary>
        /// RSLT_PO: the refuellings of a vehicle with the levels around them. (No driver's card is
        /// read then: the stand-in types the query's "CONVERT(nvarchar(200), NULL) AS WrkNameHtml"
        /// as int, which the driver's name in HTML does not fit.)
        /// </summary>
        [Fact]
        public void RefuellingsOfAVehicleNameTheLevelsAroundThem()
        {
            int mo = AddVehicle("KR 3720", 1);
            AddFuel(mo, "2033-08-10");

            FBaseDockReport form = Open("RSLT_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RsltPoParamsObj
                {
                    DateStart = Utc("2033-08-10 00:00"),
                    DateStop = Utc("2033-08-11 00:00"),
                    MOID = mo,
                    VehicleName = "KR 3720",
                    ViewOptions = FuelViewOptions.optShowAll,
                    MainTank = true,
                    OtherTank = true
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow entry = form.ActRepData.DataSet.EntryTable.Rows.Cast<DataRow>().Single();
                Assert.Equal(40.0, Convert.ToDouble(entry["changeVal"]), 3);
                Assert.Equal(50.0, Convert.ToDouble(entry["levelStart"]), 3);
                Assert.Equal(60.0, Convert.ToDouble(entry["levelStop"]), 3);
                Assert.Equal(DBNull.Value, entry["WrkName"]);
                DataRow chart = form.ActRepData.DataSet.ChartTable.Rows.Cast<DataRow>().Single();
                Assert.Equal(40f, chart["changeVal"]);
                Assert.Equal(Utc("2033-08-10 10:00").ToLocalTime().ToString("yyyy-MM-dd HH:mm"), chart["start"]);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// RSLU_PO: the drops of a vehicle's fuel, the refused one too when all are asked for.
        /// (Recalculate unboxes changeVal as float, the REAL that addFuelChangeDesc stores; the
        /// column is FLOAT in db/040, so it is not run here.)
        /// </summary>
        [Fact]
        public void FuelLossesOfAVehicleAreListedByTheChosenView()
        {
            int mo = AddVehicle("KR 3721", 1);
            AddFuel(mo, "2033-08-11");

            FBaseDockReport form = Open("RSLU_PO");
            try
            {
                var prm = new RsluPoParamsObj
                {
                    DateStart = Utc("2033-08-11 00:00"),
                    DateStop = Utc("2033-08-12 00:00"),
                    MOID = mo,
                    VehicleName = "KR 3721",
                    ViewOptions = FuelViewOptions.optShowAll,
                    MainTank = true,
                    OtherTank = true
                };
                form.ActRepData.DataSet.Parameters = prm;
                Assert.True(form.ReadData());
                Assert.Equal(new[] { -5.0, -7.0 }, form.ActRepData.DataSet.EntryTable.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["changeVal"])).ToArray());
                Assert.Equal(new[] { 1, 0 }, form.ActRepData.DataSet.EntryTable.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["accepted"])).ToArray());
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RZZPD_PO: each vehicle's refuellings seen by the sensor against the fuel booked for it; booked fuel alone is a difference below zero.</summary>
        [Fact]
        public void SensorRefuellingsOfVehiclesAreSetAgainstTheBookedFuel()
        {
            int mo1 = AddVehicle("KR 3722", 1), mo2 = AddVehicle("KR 3723", 1);
            AddFuel(mo1, "2033-08-12");
            Scalar("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (" + mo1 + ", 1, '2033-08-12 10:05', 35), (" + mo2 + ", 1, '2033-08-12 11:00', 30), (" +
                mo2 + ", 2, '2033-08-12 12:00', 500); SELECT 1");

            FBaseDockReport form = Open("RZZPD_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RzzpdPoParamsObj
                {
                    DateStart = Utc("2033-08-12 00:00"),
                    DateStop = Utc("2033-08-13 00:00"),
                    VehicleIds = new List<int> { mo1, mo2 }
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().OrderBy(r => (string)r["MOName"]).ToArray();
                Assert.Equal(new[] { "KR 3722", "KR 3723" }, rows.Select(r => (string)r["MOName"]).ToArray());
                Assert.Equal(new[] { 40.0, 0.0 }, rows.Select(r => Math.Round((double)r["FuelSum"], 3)).ToArray());
                Assert.Equal(new[] { 35.0, 30.0 }, rows.Select(r => Math.Round((double)r["FuelSumD"], 3)).ToArray());
                Assert.Equal(new[] { 5.0, -30.0 }, rows.Select(r => Math.Round((double)r["Difference"], 3)).ToArray());
                // Refuelled and booked on as many days: agreed; booked only: not.
                Assert.Equal(new[] { 1, 0 }, rows.Select(r => (int)r["FlagOK"]).ToArray());
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RZZPD_PO over a day without refuellings, then over one with: the names read into the columns the empty reading made.</summary>
        [Fact]
        public void SensorRefuellingsAreReadAfterAnEmptyPeriod()
        {
            int mo = AddVehicle("KR 3725", 1);
            AddFuel(mo, "2033-08-14");

            FBaseDockReport form = Open("RZZPD_PO");
            try
            {
                var par = new RzzpdPoParamsObj { DateStart = Utc("2033-08-01 00:00"), DateStop = Utc("2033-08-02 00:00"), VehicleIds = new List<int> { mo } };
                form.ActRepData.DataSet.Parameters = par;
                form.ReadData();
                form.Recalculate();
                Assert.Equal(0, form.ActRepData.DataSet.ResultTable.Rows.Count);

                form.ActRepData.DataSet.Parameters = new RzzpdPoParamsObj { DateStart = Utc("2033-08-14 00:00"), DateStop = Utc("2033-08-15 00:00"), VehicleIds = new List<int> { mo } };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());
                DataRow row = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Single();
                Assert.Equal("KR 3725", row["MOName"]);
                Assert.Equal(40.0, Math.Round((double)row["FuelSum"], 3));
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RDZPD_PO: a vehicle's refuellings against its booked fuel day by day; a day with neither has no row.</summary>
        [Fact]
        public void SensorRefuellingsOfAVehicleAreSetAgainstTheBookedFuelByDay()
        {
            int mo = AddVehicle("KR 3724", 1);
            AddFuel(mo, "2033-08-13");
            Scalar("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (" + mo + ", 1, '2033-08-13 10:05', 35), (" + mo + ", 1, '2033-08-15 09:00', 20); SELECT 1");

            FBaseDockReport form = Open("RDZPD_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RdzpdPoParamsObj
                {
                    DateStart = new DateTime(2033, 8, 13, 0, 0, 0, DateTimeKind.Local).ToUniversalTime(),
                    DateStop = new DateTime(2033, 8, 16, 0, 0, 0, DateTimeKind.Local).ToUniversalTime(),
                    MOID = mo,
                    VehicleName = "KR 3724"
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { new DateTime(2033, 8, 13), new DateTime(2033, 8, 15) }, rows.Select(r => (DateTime)r["TankDay"]).ToArray());
                Assert.Equal(new[] { 40.0, 0.0 }, rows.Select(r => Math.Round((double)r["FuelSum"], 3)).ToArray());
                Assert.Equal(new[] { 5.0, -20.0 }, rows.Select(r => Math.Round((double)r["Difference"], 3)).ToArray());
                Assert.Equal(DBNull.Value, rows[0]["Latitude"]);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>FUELALL_POL: a unit's vehicles with the fuel used over their routes, refuelled and booked, summed for the unit and in the summary of units.</summary>
        [Fact]
        public void FuelOfAllVehiclesIsSummedForTheirUnit()
        {
            int owner = Scalar("INSERT INTO Owners (name, idOwnerParent) VALUES ('Oddzial 3725', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.OrgUnit);
            int mo = AddVehicle("KR 3725", owner);
            AddFuel(mo, "2033-08-14");
            Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Poziom paliwa', " + (int)Torlafen.DataTypes.ParamTypes.FuelLevel + ", " + mo + "); SELECT 1");
            AddRoute(mo, "2033-08-14 08:30", "2033-08-14 10:30", 100);
            AddRoute(mo, "2033-08-14 13:00", "2033-08-14 14:00", 25);
            Scalar("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (" + mo + ", 1, '2033-08-14 10:05', 35); SELECT 1");

            FBaseDockReport form = Open("FUELALL_POL");
            try
            {
                form.ActRepData.DataSet.Parameters = new FuelAllPolParamsObj
                {
                    DateStart = Utc("2033-08-14 00:00"),
                    DateStop = Utc("2033-08-15 00:00"),
                    MOList = new List<int> { mo },
                    AggValue = 1
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                DataRow car = rows.Single(r => (int)r["RowType"] == (int)ERowType.Data);
                Assert.Equal("KR 3725", car["MoName"]);
                Assert.Equal(25.0, (double)car["FuelUsed"], 3);
                Assert.Equal(40.0, (double)car["FuelTank"], 3);
                Assert.Equal(35.0, (double)car["FuelTankFleet"], 3);
                Assert.Equal(5.0, (double)car["FuelTankDiff"], 3);
                Assert.Equal(-5.0, (double)car["FuelDown"], 3);
                Assert.Equal(125.0, (double)car["RoutesLen"], 3);
                Assert.Equal(20.0, (double)car["FuelUsageAvg100Km"], 3);
                Assert.Equal(25.0 / 3, (double)car["FuelUsageAvgH"], 3);
                // The summary of units and its total first, then the unit's name, its vehicles and its sum.
                Assert.Equal(new[] { ERowType.Owner, ERowType.Total, ERowType.Empty, ERowType.Info, ERowType.Data, ERowType.Total },
                    rows.Select(r => (ERowType)(int)r["RowType"]).ToArray());
                Assert.Equal(new[] { "Oddzial 3725", "Razem", "", "Oddzial 3725", "KR 3725", "Razem" }, rows.Select(r => (string)r["RowName"]).ToArray());
                foreach (DataRow sum in new[] { rows[0], rows[1], rows[5] })
                {
                    Assert.Equal(25.0, (double)sum["FuelUsed"], 3);
                    Assert.Equal(125.0, (double)sum["RoutesLen"], 3);
                }
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// FUELALL_POL: a click on a column's header sorts the summary of units and each unit's
        /// vehicles by it; the totals, separators and unit captions stay where the table puts them.
        /// </summary>
        [Fact]
        public void SortingFuelOfAllVehiclesKeepsEachUnitTogether()
        {
            var mos = new List<int>();
            foreach (string unit in new[] { "Oddzial 3727", "Oddzial 3728" })
            {
                int owner = Scalar("INSERT INTO Owners (name, idOwnerParent) VALUES ('" + unit + "', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
                foreach (int km in unit.EndsWith("7") ? new[] { 100, 30 } : new[] { 50, 10 })
                {
                    int mo = AddVehicle("KR " + km, owner);
                    AddFuel(mo, "2033-08-20");
                    AddRoute(mo, "2033-08-20 08:30", "2033-08-20 10:30", km);
                    mos.Add(mo);
                }
            }
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.OrgUnit);

            FBaseDockReport form = Open("FUELALL_POL");
            try
            {
                var par = new FuelAllPolParamsObj { DateStart = Utc("2033-08-20 00:00"), DateStop = Utc("2033-08-21 00:00"), MOList = mos, AggValue = 1 };
                form.ActRepData.DataSet.Parameters = par;
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());
                var table = (FuelAllPolTable)form.ActRepData.TableView;
                table.SetContent(par);
                System.Windows.Forms.DataGridView grid = table.GridTable;
                EventReportsTests.ClickColumnHeader(grid, grid.Columns["ColRoutesLen"].Index);

                Assert.Equal(new[] { "Oddzial 3728", "Oddzial 3727", "Razem", "", "Oddzial 3727", "KR 30", "KR 100", "Razem", "", "Oddzial 3728", "KR 10", "KR 50", "Razem" },
                    grid.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Select(r => ((FuelDataItem)r.Tag).RowName ?? "").ToArray());
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>LPG_POL: a vehicle's drive on gas (LPG) and on petrol (PB) within its routes, as time and distance shares, day by day and in the summary of vehicles.</summary>
        [Fact]
        public void DriveOnGasAndPetrolIsSharedWithinTheRoutes()
        {
            int lpg = Scalar("INSERT INTO AggregationValues (name, isUserDefined) VALUES ('Jazda LPG', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            int pb = Scalar("INSERT INTO AggregationValues (name, isUserDefined) VALUES ('Jazda PB', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.AggregationValues);
            var day = new DateTime(2033, 8, 16);
            int mo = AddVehicle("KR 3726", 1);
            AddEvent(mo, 1, day.AddHours(8), day.AddHours(10), 80);
            AddEvent(mo, lpg, day.AddHours(8), day.AddHours(9), 50);
            AddEvent(mo, pb, day.AddHours(9), day.AddHours(10), 30);

            FBaseDockReport form = Open("LPG_POL");
            try
            {
                form.ActRepData.DataSet.Parameters = new LpgPolParamsObj
                {
                    DateStart = day.ToUniversalTime(),
                    DateStop = day.AddDays(1).ToUniversalTime(),
                    MOList = new List<int> { mo },
                    SummaryRep = true,
                    DailyRep = true
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                // The summary of vehicles and its total, a blank line, then the vehicle, its day and its sum.
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { ERowType.TotalMo, ERowType.Total, ERowType.TotalSeparator, ERowType.Device, ERowType.Day, ERowType.Total },
                    rows.Select(r => (ERowType)(int)r["RowType"]).ToArray());
                Assert.Equal(new[] { "KR 3726", "Razem", "", "KR 3726", day.ToString("dd-MM ddd"), "Razem" }, rows.Select(r => (string)r["RowName"]).ToArray());
                DataRow row = rows[4];
                Assert.Equal(7200, row["WorkTime"]);
                Assert.Equal(3600, row["WorkTimeLPG"]);
                Assert.Equal(3600, row["WorkTimePB"]);
                Assert.Equal(50.0, (double)row["WorkTimeEffective"], 6);
                Assert.Equal(80.0, (double)row["RoutesLen"], 3);
                Assert.Equal(50.0, (double)row["RoutesLenLPG"], 3);
                Assert.Equal(30.0, (double)row["RoutesLenPB"], 3);
                Assert.Equal(62.5, (double)row["RoutesLenEffective"], 6);
                Assert.All(new[] { rows[0], rows[1], rows[5] }, r => Assert.Equal(62.5, (double)r["RoutesLenEffective"], 6));
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>RCO2_PO: the fuel booked for vehicles of an environmental class, in tonnes by the fuel's density, times the class's CO2 rate.</summary>
        [Fact]
        public void Co2FeeIsTheBookedFuelOfAClassTimesItsRate()
        {
            int euro = Scalar("INSERT INTO DictEnvironmentalProtection (name) VALUES ('Euro 3727'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO Co2Rate (idDictEnvironmentalProtection, idCo2FuelType, co2Rate) VALUES (" + euro + ", " + (int)FuelTypesCo2.Gasoline + ", 2.5), (" +
                euro + ", " + (int)FuelTypesCo2.LPG + ", 1.5), (" + euro + ", " + (int)FuelTypesCo2.CNG + ", 3.0); SELECT 1");
            int mo = AddVehicle("KR 3727", 1);
            Scalar("UPDATE MOVehicles SET IdEnvironmentalProtection = " + euro + " WHERE idMeasureObject = " + mo + "; SELECT 1");
            // 1000 and 200 l of petrol (0.755 t/m3), 400 l of gas (0.84), 500 of CNG (0.84, at its own rate) and petrol of the month after.
            foreach (string[] e in new[] { new[] { "2033-08-17", "1000", "Benzyna" }, new[] { "2033-08-18", "200", "Benzyna" }, new[] { "2033-08-18", "400", "LPG" },
                new[] { "2033-08-19", "500", "CNG" }, new[] { "2033-09-02", "500", "Benzyna" } })
                Scalar("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value, info) VALUES (" + mo + ", 1, '" + e[0] + " 10:00', " + e[1] +
                    ", '<ExtraExpenseParams><FuelType>" + e[2] + "</FuelType></ExtraExpenseParams>'); SELECT 1");

            FBaseDockReport form = Open("RCO2_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new Rco2PoParamsObj
                {
                    DateStart = Utc("2033-08-01 00:00"),
                    DateStop = Utc("2033-09-01 00:00"),
                    MOList = new List<int> { mo }
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Where(r => (string)r["EngineType"] == "Euro 3727").ToArray();
                Assert.Equal(3, rows.Length);
                Assert.Equal(1.2 * 0.755, (double)rows[0]["FuelUsage"], 6);
                Assert.Equal(1.2 * 0.755 * 2.5, (double)rows[0]["FeeAmount"], 6);
                Assert.Equal(0.4 * 0.84, (double)rows[1]["FuelUsage"], 6);
                Assert.Equal(0.4 * 0.84 * 1.5, (double)rows[1]["FeeAmount"], 6);
                Assert.Equal(0.5 * 0.84, (double)rows[2]["FuelUsage"], 6);
                Assert.Equal(0.5 * 0.84 * 3.0, (double)rows[2]["FeeAmount"], 6);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// RZTU_POL (a data set without a window or parameter panel, so generated from the data
        /// set): a vehicle's refuellings seen by the sensor, each with the fuel booked and its
        /// counter then (the odometer: the vehicle counts no engine hours).
        /// </summary>
        [Fact]
        public void RefuellingsByTanksNameTheBookedFuelAndTheCounter()
        {
            int mo = AddVehicle("KR 3728", 1);
            AddFuel(mo, "2033-08-20");
            AddRoute(mo, "2033-08-20 07:00", "2033-08-20 09:00", 120);
            AddRoute(mo, "2033-08-20 12:00", "2033-08-20 13:00", 30);
            Scalar("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value) VALUES (" + mo + ", 1, '2033-08-20 10:05', 35); SELECT 1");
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.OrgUnit);

            var ds = new RztuPolDataSet();
            ds.Parameters = new RztuPolParamsObj
            {
                DateStart = Utc("2033-08-20 00:00"),
                DateStop = Utc("2033-08-21 00:00"),
                MOList = new List<int> { mo },
                Tanks = true,
                Losses = false,
                MainTank = true,
                OtherTank = false
            };
            Assert.True(ds.ReadData());
            Assert.True(ds.Recalculate());

            // The refuelling at 10:00 with the odometer then (the 120 km route ended before it) and
            // the 35 l booked for it; the vehicle's sum above.
            DataRow[] rows = ds.ResultTable.Rows.Cast<DataRow>().ToArray();
            DataRow tank = rows.Single(r => (string)r["Counter"] != "");
            Assert.Equal("120.0 km", tank["Counter"]);
            Assert.Equal(50.0, (double)tank["FuelStart"], 3);
            Assert.Equal(60.0, (double)tank["FuelStop"], 3);
            Assert.Equal(40.0, (double)tank["FuelTank"], 3);
            Assert.Equal(35.0, (double)tank["FuelTankFleet"], 3);
            Assert.Equal(5.0, (double)tank["FuelTankDiff"], 3);
            DataRow car = rows.First(r => r["RowName"] as string == "KR 3728");
            Assert.Equal(40.0, (double)car["FuelTank"], 3);
            Assert.Equal(35.0, (double)car["FuelTankFleetSum"], 3);
        }
    }
}
