/*
 * Runs the EPP_PO mileage record end to end. The constructor writes a one-user JSON file, starts a
 * local web API server on a free port from that file, points the shared config at the server, and
 * signs the user in, so the record can ask the API for its customisation. The test inserts three
 * routes for one vehicle and generates the record. It then calls SetEventDesc, ModEventDesc and
 * DelEventDesc on the data set and checks both the result rows and the EventDescription table.
 * Dispose undoes the setup in reverse order: session, server, file, then the base class.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Torlafen.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.UserReports;
using WebApiLibrary.Authentication;
using WebApiLibrary.Config;
using Xunit;

namespace Torlafen.Tests.UserReports
{
    /// <summary>
    /// EPP_PO (MInf.ModInfo2): a vehicle's VAT mileage record against the SQL stand-in, the maps
    /// module connected (the record's places are degeocoded) and the user signed in to the web API stand-in as FormConnect signs in (the record asks the web
    /// API's customisation), its route descriptions added, changed and deleted as the table's
    /// description commands do.
    /// </summary>
    [Collection("MapCenter")]
    public class EppPoTests : MapReportsTestBase
    {
        /// <summary>
        /// Each test instance gets its own temporary user file, which the server reads. Dispose
        /// deletes it only after the server has stopped.
        /// </summary>
        readonly string mApiFile = Path.GetTempFileName();
        readonly WebApiServer.WebApiServer mApi;

        public EppPoTests(SqlServerFixture sql) : base(sql)
        {
            File.WriteAllText(mApiFile, @"{ ""Users"": [ { ""Login"": ""dispatcher"", ""Password"": ""s3cret"", ""Db"": ""FLEET"",
                ""Clients"": [ ""FLEET"" ], ""Modules"": [ ""Desktop"", ""Vehicle"" ], ""UserRights"": [ ""AppUser"" ] } ] }");
            int port = Torlafen.Tests.FentaToTests.CommunicationTests.FreePort();
            mApi = new WebApiServer.WebApiServer(port, mApiFile);
            mApi.Start();
            var config = new Config();
            config.ApiEndpointsList.Add(string.Format("http://127.0.0.1:{0}/", port));
            // Access without a web API connection is turned off, so the sign-in below depends on
            // the server started above.
            config.IsAccessWhenNotConnectedToWebAPI = false;
            BradeZaConfig.Instance.Config = config;
            BradeZaAuthentication.Instance.AuthenticateUserByDatabaseName("127.0.0.1", "FLEET", "dispatcher", "s3cret", true, "Linux", "host", "TorlafenClient 1.0");
        }

        public override void Dispose()
        {
            // The user's session is closed while the server is still running, before mApi is
            // disposed.
            WebApiLibrary.Common.BradeZaApi.Instance.CloseUserSession();
            mApi.Dispose();
            File.Delete(mApiFile);
            base.Dispose();
        }

        [Fact]
        public void EppPoListsTheRoutesWithTheOdometer_AndKeepsTheirDescriptions()
        {
            var day = new DateTime(2034, 10, 2);
            int car = AddVehicle("EP 1");
            // Gives the vehicle an MOVehicles row alongside the measure object that AddVehicle
            // made.
            Exec("INSERT INTO MOVehicles (idMeasureObject) VALUES (@p0)", car);
            int routes = AddCondition(car, 1);
            // Two routes on the first day (40 km and 20 km) and one on the next day (30 km), all
            // under the same condition.
            AddEventOf(routes, car, day.AddHours(8), day.AddHours(9), 40.0);
            AddEventOf(routes, car, day.AddHours(10), day.AddHours(11), 20.0);
            AddEventOf(routes, car, day.AddDays(1).AddHours(9), day.AddDays(1).AddHours(10), 30.0);

            var form = Open("EPP_PO", Torlafen.UserReports.MInf.ModInfo2);
            try
            {
                Generate(form, new EppPoParamsObj { MOID = car, VehicleName = "EP 1", DateStart = day, DateStop = day.AddDays(2), DefaultDescription = "" });
                var data = (EppPoDataSet)form.ActRepData.DataSet;
                DataRow[] rows = data.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { 40.0, 20.0, 30.0 }, rows.Select(r => Convert.ToDouble(r["Distance"])).ToArray());
                // The odometer carries on from route to route: the starts are 0, 40 (0 + 40) and
                // 60 (40 + 20), and the ends are 40, 60 and 90.
                Assert.Equal(new[] { 0.0, 40.0, 60.0 }, rows.Select(r => Convert.ToDouble(r["CounterStartRoute"])).ToArray());
                Assert.Equal(new[] { 40.0, 60.0, 90.0 }, rows.Select(r => Convert.ToDouble(r["Count"])).ToArray());

                // The first day's two routes described as one.
                DataRow described = data.SetEventDesc(day.AddHours(8), day.AddHours(11), 60f, 0, "Client visit");
                // The description covers 08:00 to 11:00 with 60 km, the first day's 40 plus 20, so
                // its row replaces both routes and three rows become two.
                int idDesc = (int)described["IdEventDesc"];
                Assert.Equal(2, data.ResultTable.Rows.Count);
                // The merged row keeps the first route's starting odometer of 0 and ends at 0 +
                // 60.
                Assert.Equal(0.0, Convert.ToDouble(described["CounterStartRoute"]));
                Assert.Equal(60.0, Convert.ToDouble(described["Count"]));
                Assert.Equal("Client visit", ((string)ScalarObj("SELECT routeTarget FROM EventDescription WHERE idDescription = @p0", idDesc)).Trim());

                // Generated again, the record shows the description in place of the routes.
                Generate(form, new EppPoParamsObj { MOID = car, VehicleName = "EP 1", DateStart = day, DateStop = day.AddDays(2), DefaultDescription = "" });
                // Regenerating reads the description from the database, so the id, text and 60 km
                // distance come from EventDescription.
                rows = data.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(2, rows.Length);
                Assert.Equal(idDesc, (int)rows[0]["IdEventDesc"]);
                Assert.Equal("Client visit", ((string)rows[0]["RouteTarget"]).Trim());
                Assert.Equal(60.0, Convert.ToDouble(rows[0]["Distance"]), 3);

                // ModEventDesc rewrites both the text and the distance, and the table is checked
                // for both.
                Assert.NotNull(data.ModEventDesc(idDesc, 55f, 0, "Office"));
                Assert.Equal("Office", ((string)ScalarObj("SELECT routeTarget FROM EventDescription WHERE idDescription = @p0", idDesc)).Trim());
                Assert.Equal(55.0, Convert.ToDouble(ScalarObj("SELECT distance FROM EventDescription WHERE idDescription = @p0", idDesc)));

                Assert.True(data.DelEventDesc(idDesc));
                // After DelEventDesc, no EventDescription row with that id remains.
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM EventDescription WHERE idDescription = @p0", idDesc));
            }
            finally
            {
                // Disposed in finally so that a failed assertion still releases the window.
                form.Dispose();
            }
        }
    }
}
