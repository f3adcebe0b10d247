using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Torlafen.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.UserReports;
using Xunit;

namespace Torlafen.Tests.UserReports
{
    /// <summary>
    /// COUNTRY (the stays of vehicles or drivers in the countries of the shared base's hidden
    /// areas, found from their GPS points, with the time driven in them, their distances and a sum
    /// a country), with the maps module connected to the MapCenter stand-in for the places the
    /// borders were crossed at, and its per-vehicle export files (TACHOSPEED).
    /// </summary>
    [Collection("MapCenter")]
    public class CountryReportTests : MapReportsTestBase
    {
        public CountryReportTests(SqlServerFixture sql) : base(sql)
        {
        }

        /// <summary>A country outline (a polygon, area type 5) in the shared base, once a class.</summary>
        void AddGermany()
        {
            if (Scalar("SELECT COUNT(*) FROM [Ext_CommonData].[dbo].[AreasHidden]") > 0)
                return;
            Exec("INSERT INTO [Ext_CommonData].[dbo].[AreasHidden] (idArea, idAreaType, Info, Name, countryCode) VALUES (1, 5, 'D', 'Niemcy', 'DE')");
            Exec("INSERT INTO [Ext_CommonData].[dbo].[AreaPointsHidden] (idArea, idPoint, lon, lat) VALUES (1, 1, 6.0, 47.0), (1, 2, 14.0, 47.0), (1, 3, 14.0, 55.0), (1, 4, 6.0, 55.0)");
        }

        /// <summary>GPS points a vehicle sent (the report reads those of minute 1, 6, 11...): in
        /// Germany or out of it, far to the south-east.</summary>
        void AddPoints(int car, params object[] timesAndIn)
        {
            for (int i = 0; i < timesAndIn.Length; i += 2)
            {
                bool inside = (bool)timesAndIn[i + 1];
                AddGps(car, (DateTime)timesAndIn[i], inside ? 10.0 : 30.0, inside ? 50.0 : 40.0);
            }
        }

        [Fact]
        public void CountryGivesAVehiclesStaysInACountry_WithTheTimeDrivenAndTheDistance_AndSumsThem()
        {
            var day = new DateTime(2034, 11, 6);
            AddGermany();
            int car = AddVehicle("CT 1");
            int routes = AddCondition(car, 1);
            AddEventOf(routes, car, day.AddHours(7).AddMinutes(1), day.AddHours(7).AddMinutes(31), 15.0);
            AddEventOf(routes, car, day.AddHours(8).AddMinutes(1), day.AddHours(9).AddMinutes(1), 60.0);
            AddEventOf(routes, car, day.AddDays(1).AddHours(8).AddMinutes(31), day.AddDays(1).AddHours(9).AddMinutes(1), 25.0);
            AddPoints(car, day.AddHours(7).AddMinutes(1), false, day.AddHours(8).AddMinutes(1), true, day.AddHours(9).AddMinutes(1), true,
                day.AddHours(11).AddMinutes(1), false, day.AddDays(1).AddHours(8).AddMinutes(1), true, day.AddDays(1).AddHours(10).AddMinutes(1), false);

            var form = Open("COUNTRY");
            try
            {
                var par = new CountryParamsObj { DateStart = day, DateStop = day.AddDays(2), MOList = new List<int> { car } };
                Generate(form, par);
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                // The vehicle's title, its two stays and their sum.
                Assert.Equal(new[] { ERowType.CountryTitle, ERowType.CountryDetails, ERowType.CountryDetails, ERowType.CountrySum },
                    rows.Select(r => (ERowType)(int)r["RowType"]).ToArray());
                Assert.Equal(new[] { "CT 1", "CT 1", "CT 1", "Podsumowanie" }, rows.Select(r => ((string)r["RowName"]).Trim()).ToArray());
                Assert.All(rows.Skip(1), r => Assert.Equal("Niemcy D", (string)r["Country"]));
                Assert.Equal(new[] { "2034-11-06", "2034-11-07" }, rows.Skip(1).Take(2).Select(r => (string)r["CountryInDate"]).ToArray());
                Assert.Equal(new[] { "08:01:00", "11:01:00" }, new[] { (string)rows[1]["CountryInTime"], (string)rows[1]["CountryOutTime"] });
                Assert.Equal(new[] { 10800, 7200, 18000 }.Select(s => AGS.TimeSpanFormat(s, true, false)), rows.Skip(1).Select(r => (string)r["StayTime"]));
                Assert.Equal(new[] { 3600, 1800, 5400 }.Select(s => AGS.TimeSpanFormat(s, true, false)), rows.Skip(1).Select(r => (string)r["WorkTime"]));
                Assert.Equal(new[] { 7200, 5400, 12600 }.Select(s => AGS.TimeSpanFormat(s, true, false)), rows.Skip(1).Select(r => (string)r["StopTime"]));
                Assert.Equal(new[] { 60.0, 25.0, 85.0 }, rows.Skip(1).Select(r => Math.Round((double)r["RoutesLen"], 3)));
                // The places the border was crossed at, from the map's degeocoding.
                Assert.All(rows.Skip(1).Take(2), r => Assert.False(string.IsNullOrEmpty(r["InLocalize"] as string)));

                // The window's table shows the same rows.
                var table = (CountryTable)form.ActRepData.TableView;
                table.SetContent(par);
                Assert.Equal(new[] { "CT 1", "CT 1", "CT 1", "Podsumowanie" },
                    table.GridTable.Rows.Cast<DataGridViewRow>().Select(r => ((string)r.Cells["ColCar"].Value).Trim()).ToArray());
                Assert.Equal("85.0", ((string)table.GridTable.Rows[3].Cells["ColRoutesLen"].Value).Replace(',', '.'));
            }
            finally
            {
                // As the window's closing does: the next test opens a new one.
                Torlafen.UserReports.MInf.ModInfo.RemoveForm(((Torlafen.Plugins.IFormPlugin)form).Info);
                form.Dispose();
            }
        }

        [Fact]
        public void CountryByDriversWritesAFileAVehicleWithItsDriversAndBorderCrossings()
        {
            var day = new DateTime(2034, 11, 13);
            AddGermany();
            int car = AddVehicle("CT 2");
            int worker = Scalar("INSERT INTO Persons (name, lastName, acronym) VALUES ('Anna', 'Nowak', 'AN'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Exec("INSERT INTO WorkersNew (idUser, idAppointment, idOwner) VALUES (@p0, 1, 1)", worker);
            // The driver's card read by the vehicle's reader all the day.
            int reader = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('rfid', 1, @p0); SELECT CAST(SCOPE_IDENTITY() AS INT)", car);
            Exec("INSERT INTO ValuesRFID (idParameter, startTime, stopTime, idObject, idTable) VALUES (@p0, @p1, @p2, @p3, 6)", reader, day.AddHours(6), day.AddHours(20), worker);
            int routes = AddCondition(car, 1);
            AddEventOf(routes, car, day.AddHours(7).AddMinutes(1), day.AddHours(7).AddMinutes(31), 15.0);
            AddEventOf(routes, car, day.AddHours(8).AddMinutes(1), day.AddHours(10).AddMinutes(1), 40.0);
            // Into Germany at 9:01, out at 10:01, on the driver's second route.
            AddPoints(car, day.AddHours(8).AddMinutes(1), false, day.AddHours(9).AddMinutes(1), true, day.AddHours(10).AddMinutes(1), false);

            string dir = Path.Combine(Path.GetTempPath(), "country_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The program's users' culture: the files are named after the period's dates.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pl-PL");
            var form = (CountryForm)Open("COUNTRY");
            try
            {
                Generate(form, new CountryParamsObj { DateStart = day, DateStop = day.AddDays(1), RepModeIsCars = false, WorkersList = new List<int> { worker } });
                DataRow[] rows = form.ActRepData.DataSet.ResultTable.Rows.Cast<DataRow>().ToArray();
                Assert.Equal(new[] { ERowType.WorkerTitle, ERowType.CountryDetails, ERowType.CountrySum }, rows.Select(r => (ERowType)(int)r["RowType"]).ToArray());
                Assert.Equal("Anna Nowak", ((string)rows[0]["Worker"]).Trim());
                Assert.Equal("CT 2", ((string)rows[1]["RowName"]).Trim());
                Assert.Equal(AGS.TimeSpanFormat(3600, true, false), (string)rows[1]["WorkTime"]);
                // The share of the route in the country, from the odometer: 55 - 15 km.
                Assert.Equal(40.0, (double)rows[2]["RoutesLen"], 3);

                // As the TACHOSPEED button saves them into the folder chosen.
                var extra = form.ActRepData.DataSet.ExtraData;
                var files = (Dictionary<string, XmlDocument>)extra.GetType().GetField("ExtraDataTachospeed").GetValue(extra);
                form.SaveManyFiles(files, dir);
                string file = Assert.Single(Directory.GetFiles(dir));
                Assert.StartsWith("CT 2 [od ", Path.GetFileName(file));
                Assert.EndsWith("] TACHOSPEED.xml", file);
                var xml = new XmlDocument();
                xml.Load(file);
                Assert.Equal("Anna", xml.SelectSingleNode("/export/drivers/driver/firstName").InnerText);
                Assert.Equal("Nowak", xml.SelectSingleNode("/export/drivers/driver/surname").InnerText);
                XmlNode crossing = xml.SelectSingleNode("/export/borderCrossings/borderCrossing");
                Assert.Equal(worker.ToString(), crossing["driverID"].InnerText);
                Assert.Equal("13.11.2034 09:01:00", crossing["date"].InnerText);
                Assert.Equal("DE", crossing["country"].InnerText);
                // The stays abroad of each driver for 4Trans.
                var trans = (XmlDocument)extra.GetType().GetField("ExtraData4TransInelo").GetValue(extra);
                Assert.Equal("Nowak", trans.SelectSingleNode("//TSysKierowca/nazwisko").InnerText);
                Assert.Single(trans.SelectNodes("//TRozOdcinekZagr"));
            }
            finally
            {
                // As the window's closing does: the next test opens a new one.
                Torlafen.UserReports.MInf.ModInfo.RemoveForm(((Torlafen.Plugins.IFormPlugin)form).Info);
                form.Dispose();
                Thread.CurrentThread.CurrentCulture = culture;
                Directory.Delete(dir, true);
            }
        }
    }
}
