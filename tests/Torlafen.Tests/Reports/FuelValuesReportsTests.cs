using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Reports
{
    /// <summary>
    /// The fuel level readings of a vehicle's fuel parameter (ValuesFuel) in the SQL stand-in
    /// loaded with db/, as the fuel reports show them.
    /// </summary>
    [Collection("SqlServer")]
    public class FuelValuesReportsTests : IDisposable
    {
        readonly SqlServerFixture mSql;

        public FuelValuesReportsTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
        }

        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            AGS.SqlConnMgr.CloseAll();
        }

        void Exec(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                new SqlCommand(sql, c).ExecuteNonQuery();
            }
        }

        /// <summary>RZZIP_PO reads the period in two-hour pieces: every reading inside it once, in time order.</summary>
        [Fact]
        public void FuelValuesOfAVehicleAreListedInTimeOrderOverThePeriod()
        {
            const int idParam = 93601;
            Exec("INSERT INTO ValuesFuel (idParameter, time, value) VALUES " +
                 "(" + idParam + ", '2033-05-01 07:30', 80), (" + idParam + ", '2033-05-01 08:15', 72.5), " +
                 "(" + idParam + ", '2033-05-01 10:10', 60), (" + idParam + ", '2033-05-01 12:30', 55), " +
                 "(" + (idParam + 1) + ", '2033-05-01 09:00', 10)");
            var fuel = new ParameterObj { Name = "Paliwo", ParamType = ParamTypes.Fuel, IdMObject = 1 };
            fuel.Index = idParam;

            // The window hands its worker to the data set when it generates (FBaseDockReport).
            var ds = new RzzipPoDataSet { BWorker = new BackgroundWorker { WorkerSupportsCancellation = true } };
            ds.Parameters = new RzzipPoParamsObj
            {
                DateStart = new DateTime(2033, 5, 1, 8, 0, 0, DateTimeKind.Utc),
                DateStop = new DateTime(2033, 5, 1, 12, 0, 0, DateTimeKind.Utc),
                VehicleName = "KR 9360",
                ParamList = new List<ParameterObj> { fuel }
            };
            Assert.True(ds.ReadData());
            Assert.True(ds.Recalculate());

            Assert.Equal(2, ds.RowsFetched);
            Assert.Equal(new[] { 72.5, 60.0 }, ds.ChartTable.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["Fuel"])).ToArray());
        }
    }
}
