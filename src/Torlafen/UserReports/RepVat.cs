/*
 * Holds helpers and data types for the VAT report. VatMapsTools validates coordinates and turns a
 * geocoded PointDescription into display strings. RepVatCfg saves and restores the report options
 * as XML under a ReportVAT root. Three plain record classes carry route, segment and description
 * data, using 361 as the marker for an unset position. DriversCache loads driver assignments for a
 * time range, grouped per vehicle and ordered by start, and then answers whether an interval
 * overlaps an assignment whose source number is lower than a given one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Reports;
using Torlafen.UserReports.Properties;
using FentaTo.Log;
using WeifenLuo.WinFormsUI.Docking;

namespace Torlafen.UserReports
{
    public static class VatMapsTools
    {
        public static bool CheckPosition(double lon, double lat)
        {
            // Both bounds are inclusive, so exactly ±90 and ±180 pass, while NaN fails both
            // comparisons.
            return Math.Abs(lat) <= 90 && Math.Abs(lon) <= 180;
        }

        /// <summary>
        /// Reads City, Street and Road without null checks, so all three must be set. The country
        /// and zip prefix survives only in the branches that keep the builder; the branches that
        /// start over drop it.
        /// </summary>
        public static string FormatAddress(PointDescription pd, bool zip, bool withCountry, bool lineBreak)
        {
            StringBuilder addr = new StringBuilder();

            // Addresses whose country is "Polska" get no country prefix.
            if (withCountry && pd.AreaName0 != "Polska")
            {
                addr.AppendFormat("{0}, ", pd.AreaName0);
            }

            if (zip)
            {
                addr.AppendFormat("{0} ", pd.Zip);
            }

            if (pd.City.Name != String.Empty)
            {
                string word = "ul.";

                addr.Append(pd.City.Name);

                if (pd.Street.Name != String.Empty)
                {
                    // When the street has the same name as the city, the city and any prefix are
                    // discarded, AreaName3 leads, and the street is written without "ul.". With
                    // AreaName3 "A" and city and street both "B", and no line break, the result is
                    // "A,  B" with two spaces, because the empty word still leaves its separator.
                    if (pd.Street.Name.Equals(pd.City.Name))
                    {
                        addr = new StringBuilder("");
                        if (pd.AreaName3 != String.Empty)        // only Gmina
                        {
                            addr.AppendFormat("{0}", pd.AreaName3);
                        }
                        word = "";
                    }

                    // Usual case: zip "00-000", city "C" and street "S" give "00-000 C, ul. S";
                    // with lineBreak, "ul. S" goes on a second line instead.
                    if (lineBreak)
                    {
                        addr.AppendFormat("\n{0} {1}", word, pd.Street.Name);
                    }
                    else
                    {
                        addr.AppendFormat(", {0} {1}", word, pd.Street.Name);
                    }
                }
                else if (pd.Road.Name != String.Empty)
                {
                    // No street but a road: the road follows the city after "dr.", e.g. "C dr. 7".
                    addr.AppendFormat(" dr. {0}", pd.Road.Name);
                }
                else
                {
                    // Neither street nor road: the builder starts over with AreaName3 followed by
                    // the city, so an empty AreaName3 leaves a result that begins with the
                    // separator, e.g. ", C".
                    addr = new StringBuilder("");
                    if (pd.AreaName3 != String.Empty)        // only Gmina
                    {
                        addr.AppendFormat("{0}", pd.AreaName3);
                    }
                    if (lineBreak)
                    {
                        addr.AppendFormat("\n{0}", pd.City.Name);
                    }
                    else
                    {
                        addr.AppendFormat(", {0}", pd.City.Name);
                    }
                }
            }
            else
            {
                // No city: AreaName3, street and road follow any country or zip prefix, separated
                // by spaces, and each empty part is skipped.
                if (pd.AreaName3 != String.Empty)
                {
                    addr.AppendFormat("{0}", pd.AreaName3);
                }
                if (pd.Street.Name != String.Empty)
                {
                    addr.AppendFormat(" {0}", pd.Street.Name);
                }
                if (pd.Road.Name != String.Empty)
                {
                    addr.AppendFormat(" dr. {0}", pd.Road.Name);
                }
            }
            return addr.ToString();
        }

        /// <summary>
        /// Unlike FormatAddress, this checks City and Street for null. Without a city name it falls
        /// back to "gm." plus AreaName3 and then the street, e.g. "gm.A, S". When AreaName3 is
        /// empty but a street exists, the result starts with ", ".
        /// </summary>
        public static string OnlyCity(PointDescription pd)
        {
            StringBuilder addr = new StringBuilder();
            if (pd.City != null && !String.IsNullOrEmpty(pd.City.Name))
            {
                addr.Append(pd.City.Name);
            }
            else
            {
                if (pd.AreaName3 != String.Empty)
                {
                    addr.AppendFormat("gm.{0}", pd.AreaName3);
                }
                if (pd.Street != null && pd.Street.Name != null && pd.Street.Name != String.Empty)
                {
                    addr.AppendFormat(", {0}", pd.Street.Name);
                }
            }
            return addr.ToString();
        }

        /// <summary>
        /// Zip, city and street separated by pipes, with a trailing pipe, e.g. "00-000|C|S|"; an
        /// empty part leaves two pipes side by side.
        /// </summary>
        public static string ConcatAddress(PointDescription pd)
        {
            return String.Format("{0}|{1}|{2}|", 
                pd.Zip, pd.City.Name, pd.Street.Name);
        }
    }

    // Konfiguracja Raportu KM
    public class RepVatCfg
    {
        /// <summary>
        /// Initial values match the defaults FromXml uses for missing entries.
        /// </summary>
        public bool AutoSendMail = false;
        public bool StreetName = true;
        public bool DriverNameFillEmpty = true;
        /// <summary>
        /// Stored in XML under the key NoShowShorter, not under its own name.
        /// </summary>
        public int HideRoutesShorter = 0;
        public bool ShowCounterStartRoute = false;
        public bool ShowCounterEndRoute = false;
        public bool ShowDriverName = true;
        public bool EmptyColSignature = false;
        public string Mail = "";
        public bool HideWeeks = false;
        public bool ShowAreas = false;
        public bool PutLogedUserNameToTaxpayerSign { get; set; }

        /// <summary>
        /// Each key written here must match a path read in FromXml, where the same names sit under
        /// ReportVAT.
        /// </summary>
        public string ToXml()
        {
            FentaTo.XmlHelper xw = new FentaTo.XmlHelper(new System.Xml.XmlDocument());
            xw.Node = xw.CreateNodes("ReportVAT");
            xw.PutValue("/AutoSendMail", AutoSendMail);
            xw.PutValue("/StreetName", StreetName);
            xw.PutValue("/DriverNameFillEmpty", DriverNameFillEmpty);
            xw.PutValue("/NoShowShorter", HideRoutesShorter);
            xw.PutValue("/ShowCounterStartRoute", ShowCounterStartRoute);
            xw.PutValue("/ShowCounterEndRoute", ShowCounterEndRoute);
            xw.PutValue("/ShowDriverName", ShowDriverName);
            xw.PutValue("/EmptyColSignature", EmptyColSignature);
            xw.PutValue("/Mail", Mail);
            xw.PutValue("/HideWeeks", HideWeeks);
            xw.PutValue("/ShowAreas", ShowAreas);
            xw.PutValue("/PutLogedUserNameToTaxpayerSign", PutLogedUserNameToTaxpayerSign);
            return xw.OwnerDoc.InnerXml;
        }

        /// <summary>
        /// Returns false on any exception, including malformed XML. Fields assigned before the
        /// exception keep their new values, and the rest stay as they were.
        /// </summary>
        public bool FromXml(string xml)
        {
            try
            {
                System.Xml.XmlDocument xd = new System.Xml.XmlDocument();
                xd.LoadXml(xml);
                FentaTo.XmlHelper xw = new FentaTo.XmlHelper(xd);
                AutoSendMail = xw.GetBool("ReportVAT/AutoSendMail", false);
                StreetName = xw.GetBool("ReportVAT/StreetName", true);
                DriverNameFillEmpty = xw.GetBool("ReportVAT/DriverNameFillEmpty", true);
                HideRoutesShorter = xw.GetInt("ReportVAT/NoShowShorter", 0);
                ShowCounterStartRoute = xw.GetBool("ReportVAT/ShowCounterStartRoute", false);
                ShowCounterEndRoute = xw.GetBool("ReportVAT/ShowCounterEndRoute", false);
                ShowDriverName = xw.GetBool("ReportVAT/ShowDriverName", true);
                EmptyColSignature = xw.GetBool("ReportVAT/EmptyColSignature", false);
                Mail = xw.GetString("ReportVAT/Mail", "");
                HideWeeks = xw.GetBool("ReportVAT/HideWeeks", false);
                ShowAreas = xw.GetBool("ReportVAT/ShowAreas", false);
                PutLogedUserNameToTaxpayerSign = xw.GetBool("ReportVAT/PutLogedUserNameToTaxpayerSign", false);
            }
            catch
            {
                return false;
            }

            return true;
        }
    }

    internal class RepVatRecord
    {
        /// <summary>
        /// -1 marks an unset event, worker or description id.
        /// </summary>
        public int IdEvent = -1;
        public DateTime RouteStart, RouteStop;
        public int IdWorker = -1;
        public int IdEventDesc = -1;
        public string RouteTarget = "";
        public float Distance;
        public string RouteFrom = "", RouteTo = "";
        /// <summary>
        /// 361 lies outside both coordinate ranges, so LocStartCorrect and LocStopCorrect report
        /// false until real positions are stored.
        /// </summary>
        public double LatitudeStart = 361, LongitudeStart = 361;
        public double LatitudeStop = 361, LongitudeStop = 361;
        public double OdometerStart;
        public double Odometer;

        /// <summary>
        /// Same inclusive bounds as VatMapsTools.CheckPosition.
        /// </summary>
        private bool IsLocationCorrect(double lat, double lon) { 
            return Math.Abs(lat) <= 90 && Math.Abs(lon) <= 180; 
        }
        public bool LocStartCorrect { get { return IsLocationCorrect(LatitudeStart, LongitudeStart);} }
        public bool LocStopCorrect { get { return IsLocationCorrect(LatitudeStop, LongitudeStop); } }
    }

    class RouteSegment
    {                
        public int IdSegment, IdVehicle;
        public DateTime StartTime;
        public DateTime StopTime;
        public float Length;
        public int IdDriver;
        public long RFID;
        public int IdArea;
        public string AddressStart = "";
        public string AddressStop = "";
        /// <summary>
        /// 361 marks an unset position here as well, so the Correct properties stay false until
        /// real positions are stored.
        /// </summary>
        public double LatitudeStart = 361, LongitudeStart = 361;
        public double LatitudeStop = 361, LongitudeStop = 361;

        private bool IsLocationCorrect(double lat, double lon) { 
            return Math.Abs(lat) <= 90 && Math.Abs(lon) <= 180; 
        }
        public bool LocStartCorrect { get { return IsLocationCorrect(LatitudeStart, LongitudeStart); } }
        public bool LocStopCorrect   { get { return IsLocationCorrect(LatitudeStop, LongitudeStop); } }
    }

    class VatRecDesc
    {
        /// <summary>
        /// -1 marks a description or worker that is not set.
        /// </summary>
        public int IdDescription = -1;
        public int IdWorker = -1;
        public string RouteTarget = "";
        public float Distance;
        public string FromDesc = "", ToDesc = "";
        public DateTime StartTime, StopTime;
    }

    public class DriversCache
    {
        /// <summary>
        /// Appends every row that GetVehicleDrivers returns for start and stop, with a non-null
        /// worker, to the list of its vehicle. The dictionary is never cleared, so a second call
        /// adds to the lists already there. Any exception is logged and gives false, and rows read
        /// before it stay in the cache.
        /// </summary>
        public bool Init(DateTime start, DateTime stop)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(Kernel.AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append(@" SELECT idMeasureObj, start, stop, idWorker, sourceType
                     FROM [dbo].[GetVehicleDrivers](-1, @start, @stop)
                     WHERE idWorker IS NOT NULL   
                     ORDER BY start ");
                stmt.AddParameter("@start", SqlDbType.DateTime, start);
                stmt.AddParameter("@stop", SqlDbType.DateTime, stop);
                stmt.PrepareQuery();
                 
                stmt.Execute(CommandBehavior.Default);
                // Rows arrive ordered by start and are appended in turn, so each vehicle's list
                // stays sorted by Start, which IsBetterDriver relies on.
                while (stmt.Read())
                {
                    DriverInfo item = new DriverInfo
                    {
                        IDMeasureObj = stmt.GetInt32(0),
                        Start = stmt.GetDateTime(1),
                        Stop = stmt.GetDateTime(2),
                        IDWorker = stmt.GetInt32(3),
                        Source = stmt.GetInt8(4)
                    };

                    List<DriverInfo> list;
                    // The first row for a vehicle creates its list.
                    if (!DriversByIDMO.TryGetValue(item.IDMeasureObj, out list)) 
                    {
                        list = new List<DriverInfo>();
                        DriversByIDMO.Add(item.IDMeasureObj, list);
                    }
                    list.Add(item);
                }
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return false;
            }
            finally
            {
                if (stmt != null)
                {
                    stmt.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when an assignment for the vehicle overlaps the interval from start to stop
        /// and has a lower Source than driverSource; an unknown vehicle gives false. With
        /// assignments 8:00–10:00 at source 2 and 10:00–12:00 at source 1, a query for 9:00–11:00
        /// at source 2 passes over the first (2 is not below 2) and returns true on the second.
        /// </summary>
        public bool IsBetterDriver(int idMeasureObj, DateTime start, DateTime stop, byte driverSource)
        {
            List<DriverInfo> list;
            if (DriversByIDMO.TryGetValue(idMeasureObj, out list))
            {
                foreach (var item in list)
                {
                    // Lists are sorted by Start, so once one item starts at or after stop, no
                    // later item can overlap.
                    if (item.Start >= stop)
                        break; 
                    // Touching intervals do not count: an item that ends exactly at start is
                    // skipped.
                    if (item.Stop > start)
                    {
                        if (item.Source < driverSource)
                            return true; 
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Maps a vehicle id to its assignments in start order; only Init fills it.
        /// </summary>
        Dictionary<int, List<DriverInfo>> DriversByIDMO = new Dictionary<int, List<DriverInfo>>();
    }

    /// <summary>
    /// One row from GetVehicleDrivers: the vehicle, the time span, the worker, and the source
    /// number that IsBetterDriver compares.
    /// </summary>
    class DriverInfo
    {
        public int IDMeasureObj { get; set; }
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
        public int IDWorker { get; set; }
        public byte Source { get; set; }
    }
}
