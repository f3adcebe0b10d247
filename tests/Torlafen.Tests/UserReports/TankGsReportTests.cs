/*
 * Tests the TANK_GS fuel comparison. Each test gives a new vehicle fuel levels and a refuelling
 * seen by the sensor (a FuelChanges row with its FuelChangeDesc), and sometimes refuellings booked
 * as vehicle expenses. It then opens and generates the window through the base class and reads the
 * result rows. The first test pairs booked and sensed refuellings by day. The second turns on
 * percentage levels for a vehicle whose tank capacity reads 0. Windows are disposed in finally,
 * and the second is also passed to the module's RemoveForm.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torlafen.Tests.SqlServer;
using Torlafen.UserReports;
using Xunit;

namespace Torlafen.Tests.UserReports
{
    /// <summary>
    /// TANK_GS, the tank sensors' refuellings set against the booked ones (fuel expenses), its
    /// window made by the module's FormFactory and generated as the window's worker does.
    /// </summary>
    public class TankGsReportTests : UserReportsTestBase
    {
        public TankGsReportTests(SqlServerFixture sql) : base(sql)
        {
        }

        /// <summary>
        /// A booked refuelling of the sensor's day is set against it; one of a day without a
        /// sensor's refuelling stands alone with the note of its info XML (value()).
        /// </summary>
        [Fact]
        public void BookedRefuellingsAreSetAgainstTheSensorsOfTheirDay()
        {
            var day = new DateTime(2034, 10, 2, 0, 0, 0, DateTimeKind.Utc);
            int car = AddVehicle("TG 2");
            // Levels of 10 at 09:00 and 55.3 at 11:00 in one aggregation. The subqueries below
            // take the lowest and highest level ids of that aggregation as the refuelling's start
            // and stop.
            int fg = AddFuelLevels(car, day.AddHours(9), 10.0, day.AddHours(11), 55.3);
            int change = Scalar("INSERT INTO FuelChanges (idMeasureObject, idFuelAgregation, idFuelLevelStart, idFuelLevelStop, accepted, description) " +
                "VALUES (@p0, @p1, (SELECT MIN(idFuelLevel) FROM FuelLevels WHERE idFuelAgregation = @p1), (SELECT MAX(idFuelLevel) FROM FuelLevels WHERE idFuelAgregation = @p1), 1, 'czujnik'); " +
                "SELECT CAST(SCOPE_IDENTITY() AS INT)", car, fg);
            // The sensed refuelling: 45.3 between 10:00 and 10:30, marked best.
            Exec("INSERT INTO FuelChangeDesc (idFuelChange, start, stop, changeVal, best) VALUES (@p0, @p1, @p2, 45.3, 1)", change, day.AddHours(10), day.AddHours(10.5));
            // Two booked refuellings. The first is 40 on the sensor's day at 12:00. The second is
            // 30 on the next day, which has no sensed refuelling. Each note sits in its info XML's
            // ExpenseInfo.
            Exec("INSERT INTO FMVehicleExpenses (idVehicle, idEType, date, value, info) VALUES (@p0, 1, @p1, 40, @p2), (@p0, 1, @p3, 30, @p4)",
                car, day.AddHours(12), "<ExtraExpenseParams><ExpenseInfo>Orlen</ExpenseInfo></ExtraExpenseParams>",
                day.AddDays(1).AddHours(11), "<ExtraExpenseParams><ExpenseInfo>Shell Krakow</ExpenseInfo></ExtraExpenseParams>");

            var form = Open("TANK_GS");
            try
            {
                // Both TanksComatible and TanksUncomatible are on, so the booking with no sensed
                // match is listed too.
                Generate(form, new TankGSParamsObj
                {
                    DateStart = day, DateStop = day.AddDays(2), MOList = new List<int> { car },
                    MainTank = true, ShowCarsDetails = true, TanksComatible = true, TanksUncomatible = true
                });
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(2, rows.Length);
                Assert.Equal(45.3, (double)rows[0]["FuelTank"], 3);
                Assert.Equal(40.0, (double)rows[0]["FuelTankFleet"], 3);
                // TankDiff is sensed minus booked: 45.3 − 40 = 5.3.
                Assert.Equal(5.3, (double)rows[0]["TankDiff"], 3);
                // A matched pair takes its note from the FuelChanges description.
                Assert.Equal("czujnik", rows[0]["Note"]);
                Assert.Equal(DBNull.Value, rows[1]["FuelTank"]);
                Assert.Equal(30.0, (double)rows[1]["FuelTankFleet"], 3);
                // With no sensed refuelling that day, FuelTank is DBNull and TankDiff is 0 − 30 =
                // −30.
                Assert.Equal(-30.0, (double)rows[1]["TankDiff"], 3);
                // An unmatched booking takes its note from its own ExpenseInfo.
                Assert.Equal("Shell Krakow", rows[1]["Note"]);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// A vehicle with no tank capacities (the capacity read is 0) leaves its levels empty in
        /// percentage mode, as a vehicle with no capacity known does.
        /// </summary>
        [Fact]
        public void WithoutTankCapacitiesThePercentageLevelsStayEmpty()
        {
            var day = new DateTime(2034, 10, 9, 0, 0, 0, DateTimeKind.Utc);
            int car = AddVehicle("TG 3");
            // The MOVehicles row sets only the registration, which leaves the vehicle with a tank
            // capacity that reads 0.
            Exec("INSERT INTO MOVehicles (idMeasureObject, registrationNr) VALUES (@p0, 'TG 3')", car);
            // Levels rise from 10 to 55, matching the refuelling's 45 below.
            int fg = AddFuelLevels(car, day.AddHours(9), 10.0, day.AddHours(11), 55.0);
            int change = Scalar("INSERT INTO FuelChanges (idMeasureObject, idFuelAgregation, idFuelLevelStart, idFuelLevelStop, accepted) " +
                "VALUES (@p0, @p1, (SELECT MIN(idFuelLevel) FROM FuelLevels WHERE idFuelAgregation = @p1), (SELECT MAX(idFuelLevel) FROM FuelLevels WHERE idFuelAgregation = @p1), 1); " +
                "SELECT CAST(SCOPE_IDENTITY() AS INT)", car, fg);
            Exec("INSERT INTO FuelChangeDesc (idFuelChange, start, stop, changeVal, best) VALUES (@p0, @p1, @p2, 45.0, 1)", change, day.AddHours(10), day.AddHours(10.5));

            var form = Open("TANK_GS");
            try
            {
                Generate(form, new TankGSParamsObj
                {
                    DateStart = day, DateStop = day.AddDays(1), MOList = new List<int> { car },
                    MainTank = true, ShowCarsDetails = true, TanksComatible = true, TanksUncomatible = true, ShowPercentageFuelLevel = true
                });
                DataRow row = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().Single();
                // The refuelling's own 45 still shows. Only the start and stop levels, which need
                // a capacity, are DBNull.
                Assert.Equal(45.0, (double)row["FuelTank"], 3);
                Assert.Equal(DBNull.Value, row["FuelStart"]);
                Assert.Equal(DBNull.Value, row["FuelStop"]);
            }
            finally
            {
                Torlafen.UserReports.MInf.ModInfo.RemoveForm(((Torlafen.Plugins.IFormPlugin)form).Info);
                form.Dispose();
            }
        }
    }
}
