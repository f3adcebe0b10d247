using System;
using System.Data.SqlClient;
using System.Linq;
using BradeZa.Vehicle;
using Torlafen.Kernel;
using Xunit;

namespace Torlafen.Tests.SqlServer
{
    /// <summary>
    /// Computed result columns in the types SQL Server gives them, as the product's readers expect:
    /// 025 VehicleImpl's fuel usage reads the REALs of db/036's fuelUsage (CAST ... AS REAL, negated).
    /// </summary>
    [Collection("SqlServer")]
    public class ComputedColumnTypeTests
    {
        readonly SqlServerFixture mServer;

        public ComputedColumnTypeTests(SqlServerFixture server)
        {
            mServer = server;
        }

        static int Scalar(SqlConnection conn, string sql)
        {
            using (var cmd = new SqlCommand(sql, conn)) return Convert.ToInt32(cmd.ExecuteScalar());
        }

        [Fact]
        public void VehicleFuelUsageReadsTheRealsOfTheFuelUsageFunction()
        {
            using (var conn = new SqlConnection(mServer.ConnectionString()))
            {
                conn.Open();
                int mo = Scalar(conn, "INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR F101', 2, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
                int param = Scalar(conn, "INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Fuel', 7, " + mo + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
                int agg = Scalar(conn, "INSERT INTO FuelAgregation (idParameter, idAgregationType, start, idAggregationValue) VALUES (" + param + ", 1, '2035-01-01', 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
                Scalar(conn, "INSERT INTO FuelLevels (idFuelAgregation, start, stop, average) VALUES (" + agg + ", '2035-02-01 08:00', '2035-02-01 08:10', 60); " +
                             "INSERT INTO FuelLevels (idFuelAgregation, start, stop, average) VALUES (" + agg + ", '2035-02-01 09:00', '2035-02-01 09:10', 52.5); SELECT 1");

                // the vehicle as BradeZa.GetVehicle makes it from its cached MeasureObjectObj (VehicleImpl is internal)
                var vehicle = (IVehicle)Activator.CreateInstance(typeof(IVehicle).Assembly.GetType("BradeZa.Vehicle.VehicleImpl"),
                    new MeasureObjectObj { Index = mo }, conn, null);
                DateTime from = new DateTime(2035, 2, 1, 7, 0, 0), to = new DateTime(2035, 2, 1, 10, 0, 0);
                // ExecuteScalar gives a float for a REAL; anything else reads as no usage
                Assert.Equal(7.5, vehicle.GetFuelUsage(from, to));
                var data = vehicle.GetFuelUsageData(from, to, 1).Single();
                Assert.Equal(60f, data.FuelLevelStart);
                Assert.Equal(52.5f, data.FuelLevelStop);
                Assert.Equal(7.5f, data.FuelUsage);
                Assert.Equal(0, data.FuelTankCount);
            }
        }
    }
}
