using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Xunit;

namespace Torlafen.Tests.Reports
{
    /// <summary>
    /// The refuellings of the fleet by fuel (LPG_FL), the cost centres of locked road cards
    /// (RMPK_PO) and a vehicle's fuel readings (RZZIP_PO), opened from the module and generated as
    /// the window's worker does, with the helpers and the state after login of FuelAndShiftReportsTests.
    /// </summary>
    public partial class FuelAndShiftReportsTests
    {
        /// <summary>
        /// RZZIP_PO generated from its toolbar for a vehicle's fuel parameter: every reading of the
        /// period once, in time order (the period is read in two-hour pieces).
        /// </summary>
        [Fact]
        public void FuelValuesOfAVehicleAreListedInTimeOrderOverThePeriod()
        {
            int mo = AddVehicle("KR 9360", 1);
            int fuel = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Paliwo', " + (int)Torlafen.DataTypes.ParamTypes.Fuel + ", " + mo + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO ValuesFuel (idParameter, time, value) VALUES (" + fuel + ", '2033-05-01 07:30', 80), (" + fuel + ", '2033-05-01 08:15', 72.5), (" +
                fuel + ", '2033-05-01 10:10', 60), (" + fuel + ", '2033-05-01 12:30', 55); SELECT 1");

            FBaseDockReport form = Open("RZZIP_PO");
            try
            {
                form.ParamPanel.Parameters = new RzzipPoParamsObj
                {
                    DateStart = Utc("2033-05-01 08:00"),
                    DateStop = Utc("2033-05-01 12:00"),
                    ParamList = new List<ParameterObj> { new ParameterObj { Index = fuel, IdMObject = mo, ParamType = Torlafen.DataTypes.ParamTypes.Fuel } }
                };
                // The time, the fuel level and the fuel parameter's own column (after a generation
                // this window enables New, not Generate: RzzipPoForm.StopGenerate).
                string[] shown = EventReportsTests.GenerateFromToolbar(form);
                Assert.Equal(new[] { 72.5.ToString(), "60" }, shown.Select(r => r.Split('|')[1]));
                Assert.Equal(Utc("2033-05-01 08:15"), form.ActRepData.DataSet.ChartTable.Rows[0]["time"]);
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// LPG_FL: a petrol and a gas refuelling of a vehicle, each on a row of its own under its
        /// fuel (gas first), summed for the vehicle and in the summary of vehicles.
        /// </summary>
        [Fact]
        public void RefuellingsOfTheFleetAreSummedByVehicleAndFuel()
        {
            int mo = AddVehicle("KR 3729", 1);
            foreach (string[] e in new[] { new[] { "2033-08-22", "30", "150", "Benzyna" }, new[] { "2033-08-24", "20", "110", "LPG" } })
                Scalar("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value, cost, info) VALUES (" + mo + ", 1, '" + e[0] + " 10:00', " + e[1] + ", " + e[2] +
                    ", '<ExtraExpenseParams><FuelType>" + e[3] + "</FuelType></ExtraExpenseParams>'); SELECT 1");

            FBaseDockReport form = Open("LPG_FL");
            try
            {
                form.ActRepData.DataSet.Parameters = new LpgFlParamsObj
                {
                    DateStart = Utc("2033-08-22 00:00"),
                    DateStop = Utc("2033-08-25 00:00"),
                    MOList = new List<int> { mo },
                    SummaryRep = true,
                    DailyRep = true
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                // The summary of vehicles and its total, a blank line, then the vehicle's name, its refuellings, its sum and a blank line.
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { ERowType.GroupHeader, ERowType.Summary, ERowType.EmptyRow, ERowType.Header, ERowType.Detail, ERowType.Detail, ERowType.Summary, ERowType.EmptyRow },
                    rows.Select(r => (ERowType)(int)r["RowType"]).ToArray());
                Assert.Equal(new[] { "KR 3729", "Razem", "KR 3729" }, new[] { rows[0], rows[1], rows[3] }.Select(r => (string)r["RowName"]).ToArray());
                Assert.Equal(new object[] { 30.0, 150.0, DBNull.Value, DBNull.Value }, new[] { "TankPBValue", "CostPB", "TankLPGValue", "CostLPG" }.Select(c => rows[5][c]).ToArray());
                Assert.Equal(new object[] { DBNull.Value, DBNull.Value, 20.0, 110.0 }, new[] { "TankPBValue", "CostPB", "TankLPGValue", "CostLPG" }.Select(c => rows[4][c]).ToArray());
                foreach (DataRow sum in new[] { rows[0], rows[1], rows[6] })
                {
                    Assert.Equal(30.0, (double)sum["TankPBValue"], 3);
                    Assert.Equal(150.0, (double)sum["CostPB"], 3);
                    Assert.Equal(20.0, (double)sum["TankLPGValue"], 3);
                    Assert.Equal(110.0, (double)sum["CostLPG"], 3);
                }
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// RMPK_PO: a vehicle's locked road cards of the period, one row per cost centre and driver
        /// with the card's refuellings and the fuel used (start less end level plus refuelled); an
        /// open card and a vehicle without locked cards give no rows.
        /// </summary>
        [Fact]
        public void LockedRoadCardsAreListedByCostCentre()
        {
            int mo = AddVehicle("KR 3730", 1), other = AddVehicle("KR 3731", 1);
            Scalar("UPDATE MOVehicles SET SATNumber = N'SAT-3730' WHERE idMeasureObject = " + mo + "; SELECT 1");
            Scalar("INSERT INTO RoadCardCost (Number, CostCenterType) VALUES ('MPK-3730', 3), ('PSP-3730', 1); SELECT 1");
            int card = Scalar("INSERT INTO RoadCard (idMeasureObject, Type, Number, Status, DateFrom, DateTo, InitialFuelLevel, FinalFuelLevel, VehicleMeterUnit) VALUES (" +
                mo + ", 0, 'KD/3730', 5, '2033-09-01 00:00', '2033-09-10 23:59', 40, 25, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO RoadCard (idMeasureObject, Type, Number, Status, DateFrom, DateTo, InitialFuelLevel, FinalFuelLevel, VehicleMeterUnit) VALUES (" +
                mo + ", 0, 'KD/3730/2', 1, '2033-09-11 00:00', '2033-09-20 23:59', 25, 20, 1), (" +
                other + ", 0, 'KD/3731', 1, '2033-09-01 00:00', '2033-09-10 23:59', 30, 20, 1); SELECT 1");
            Scalar("INSERT INTO RoadCardRefueling (IdRoadCard, FuelAmountLitres, TotalPrice) VALUES (" + card + ", 30, 180.50), (" + card + ", 10, 60.25); SELECT 1");
            Scalar("INSERT INTO RoadCardTask (IdRoadCard, CostCentreNumber, distance, WorkTime, IgnitionTime, MachineTime, DriverFirstName, DriverLastName) VALUES (" +
                card + ", 'MPK-3730', 100, 3600, 1800, 600, 'Jan', 'Kowalski'), (" +
                card + ", 'MPK-3730', 50, 1800, 900, 300, 'Jan', 'Kowalski'), (" +
                card + ", 'PSP-3730', 20, 900, 600, 0, 'Anna', 'Nowak'); SELECT 1");

            FBaseDockReport form = Open("RMPK_PO");
            try
            {
                form.ActRepData.DataSet.Parameters = new RmpkPoParamsObj
                {
                    DateStart = Utc("2033-09-01 00:00"),
                    DateStop = Utc("2033-09-30 00:00"),
                    MOList = new List<int> { mo, other },
                    AllCars = true
                };
                Assert.True(form.ReadData());
                Assert.True(form.Recalculate());

                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().OrderBy(r => (string)r["CostCentreCode"]).ToArray();
                Assert.Equal(new[] { "MPK-3730", "PSP-3730" }, rows.Select(r => (string)r["CostCentreCode"]).ToArray());
                Assert.All(rows, r => Assert.Equal(new object[] { "KR 3730", "SAT-3730", "KD/3730", ERoadCardType.Monthly.ToLocalName(), "01 - " + new DateTime(2033, 9, 10).ToString("dd MMM yyyy"), 40.0, 240.75, 55.0 },
                    new[] { r["RegistrationNr"], r["SATNumber"], r["Number"], r["RoadCardType"], r["Period"], r["FuelAmount"], Math.Round((double)r["FuelCost"], 2), r["FuelUsed"] }));
                Assert.Equal(new object[] { 150.0, TimeSpan.FromSeconds(5400), TimeSpan.FromSeconds(2700), "Jan Kowalski" },
                    new[] { rows[0]["TotalDistancePerCostCentreCode"], rows[0]["WorkTimePerCostCentreCode"], rows[0]["DriveTimePerCostCentreCode"], rows[0]["DriverPerCostCentreCode"] });
                Assert.Equal(new object[] { 20.0, "Anna Nowak" }, new[] { rows[1]["TotalDistancePerCostCentreCode"], rows[1]["DriverPerCostCentreCode"] });
                Assert.Equal(new[] { LC.Localizer["CardFiles.CostTypeMpk"], LC.Localizer["CardFiles.CostTypePsp"] }, rows.Select(r => (string)r["CostCentreType"]).ToArray());
            }
            finally
            {
                Close(form);
            }
        }
    }
}
