using System;
using System.IO;
using System.Drawing;
using System.Security;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Torlafen.Utils;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using Torlafen.ClientConn;
using Torlafen.MapInterface;
using Torlafen.LangTools;
using Torlafen.Plugins;
using FentaTo.Log;
using FentaTo;
using System.Diagnostics;
using System.Windows;

namespace Torlafen.Kernel
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public sealed class AGS
    {
        #region --- Const
        public class Const
        {

            //---------------------
            // Kolory wiesza do tla
            public static readonly Color SumRowReportTableColor = Color.FromArgb(232, 225, 218);
            public static readonly Color InfoRowReportTableColor = Color.FromArgb(194, 177, 165);


            //---------------------
            // Colors description
            public static readonly Color TextBoxBgColor = Color.FromArgb(0xe1, 0xee, 0xff);
            public static readonly Color ListBgColor = Color.FromArgb(0xf5, 0xf9, 0xff);
            public static readonly Color DefaultTintColor = Color.FromArgb(0x80, 0x40, 0x00);

            //---------------------
            // Registry key of this application
            public const string ApplicationRegistryKey = @"SOFTWARE\Lannobex\BradeZa";

            //---------------------
            // Formatting of file name index
            public const string IndexFormat = "#{0:00000}";

            //---------------------
            // Formatting of Fuel Count
            public const string CountFormat = "{0:0000}";

            //---------------------
            // Maximum connections
            public const int MaxSqlConn = 10;

            //---------------------
            // Aplication Name
            public const string ApplicationName = "Galtavan";

            //---------------------
            // Name of Help File
            public const string HelpFileName = "Galtavan";

            //---------------------
            // Extension of Help File
            public const string HelpFileExt = "chm";

            //---------------------
            // Opertor Color
            public static readonly int ErrAreaColor = 0x46FF0000;

            //---------------------
            // Name of navi map directory
            public const string RepDirName = "rep";

            //---------------------
            // Name of navi map directory
            public const string PoiDirName = "poi";

            //---------------------
            // Name of point of interest file
            public const string PoiPointsFileName = "poi.poi";

            //---------------------
            // Name of version history directory
            public const string VerHistDirName = "verhist";

            //---------------------
            // Name of version history info file
            public const string VerHistFileName = "vh.xml";

            //---------------------
            // Name of fonts directory
            public const string FontsDirName = "fonts";

            //-------------------------------------
            // Name of MMC directory
            public const string MmcDirName = "MMC";

            //-------------------------------------
            // Name of MMC calibration files directory
            public const string MmcCalibDirName = "Calibration";

            //-------------------------------------
            // Name of MMC sended files directory
            public const string MmcSendDirName = "Sended";

            //-------------------------------------
            // Minimum version required
            public const int MinDBVersion = 179;

            //---------------------
            // Name of navi map directory
            public const string DctDirName = "dct";

            //---------------------
            // Extention of template filename
            public const string ExtTemplate = "dct";

            //---------------------
            // Version of structure of template
            public const int TemplVersion = 3;

            //---------------------
            // Fuelling when distance
            public const int FuelDistance = 10;

            //---------------------
            // Size of route points
            public const int SizeRoutePts = 2;

            //---------------------
            // Name of file with error image
            public const string ErrorScreenName = @"scr.gif";

            //---------------------
            // Name of file moving to rwgps
            public const string GaltavanToRwg = "galtavan2rwg.ini";

            //---------------------
            // Accuracy of number runned km.
            public const int Accuracy = 1;

            //--------------------------------
            // Values of format values data
            public const string DateTimeDefaultFormat = "yyyy-MM-dd HH:mm:ss";
            public static string [] KnownDateFormats = new string[]
            {
                "yyyy-MM-dd HH:mm:ss", "yy-MM-dd HH:mm:ss", "dd-MM-yyyy HH:mm:ss", "dd-MM-yy HH:mm:ss", // with dash and without Time
                "yyyy-MM-dd", "yy-MM-dd", "dd-MM-yyyy", "dd-MM-yy", 
                "yyyy.MM.dd HH:mm:ss", "yy.MM.dd HH:mm:ss", "dd.MM.yyyy HH:mm:ss", "dd.MM.yy HH:mm:ss", // with dot and without Time
                "yyyy.MM.dd", "yy.MM.dd", "dd.MM.yyyy", "dd.MM.yy",
                "M/d/yyyy h:mm:ss tt", "M/d/yyyy h:mm tt", "MM/dd/yyyy hh:mm:ss", "M/d/yyyy h:mm:ss",
                "M/d/yyyy hh:mm tt", "M/d/yyyy hh tt", "M/d/yyyy h:mm", "M/d/yyyy h:mm", "MM/dd/yyyy hh:mm", "M/dd/yyyy hh:mm"
            };

            //---------------------
            // Wersja statusu
            public const int StatusVersion = 52;

            /// <summary>
            /// Compatybile server version
            /// </summary>
            public const int CompatybileServerVersion = 34209817;

            public const string CompanyCardDefaultName = "Domyslna karta";

            /// <summary>
            /// Lordalin config path
            /// </summary>
            public const string LordalinCfgPath = "/UserReports/LORDALIN";

            public const string RzppMeCfgPath = "/UserReports/RZPP_ME";


            #region --- Reports
            //---------------------
            // Report name of jazda po pracy
            public const string RZTU_POL = "RZTU_POL";

            //---------------------
            // Report name of licznik postojow 
            public const string RSLU_PO = "RSLU_PO";

            //---------------------
            // Report name of podsumowanie miesieczne dokowane per PB Czas pracy
            public const string RSCP_KPO = "RSCP_KPO";

            //---------------------
            // Report name of licznik postojow 
            public const string RSLOT_PO = "RSLOT_PO";

            //---------------------
            // Report name of postoje podsumowanie 
            public const string RSLOT_WO = "RSLOT_WO";

            //---------------------
            // Report name of podsumowanie zdarzen 
            public const string RAST_PO = "RAST_PO";

            //---------------------
            // Report name of podsumowanie zdarzen per pojazd
            public const string RAS_PO = "RAS_PO";

            //---------------------
            // Report name of przekroczenia predkosci per pojazd 
            public const string ASP_PO = "ASP_PO";

            //---------------------
            // Report name of przekroczenia predkosci per pojazd 
            public const string ROK_SP = "ROK_SP";

            //---------------------
            // Report name of raport zestawienie zdarzen pojazdu
            public const string RZZIP_PO = "RZZIP_PO";

            //---------------------
            // Report name of raport raport tybletek
            public const string RRT_TR = "RRT_TR";

            //---------------------
            // Report name of raport zestawienie zdarzen pojazdu
            public const string RSRP_PO = "RSRP_PO";

            //---------------------
            // Report name of raport raport tybletek
            public const string RRT_PO = "RRT_PO";

            //---------------------
            // Report name of raport raport tybletek
            public const string RDZPD_POD = "RDZPD_POD";

            //---------------------
            // Report name of przebiegi per pojazd 
            public const string RSLT_PO = "RSLT_PO";

            //--------------------------------
            // Report name of oszczędność ekologiczna (zaoszczędzone litry)	
            public const string ECO_CUP = "ECO_CUP";
            //--------------------------------
            // Report name of	warunki pracy niestandardowe
            public const string LORDALIN = "LORDALIN";
                        
            //--------------------------------
            // Report name of	stacji przeładunkowej
            public const string RZPP_ME = "RZPP_ME";

            // Report name of ryzyka zdarzen podmioty
            public const string RZZP_PO = "RZZP_PO";
              
            //--------------------------------
            // Report name of	ryzyka zdarzen typy
            public const string RZTZ_PO = "RZTZ_PO";

            //--------------------------------
            // Report name of	czasu i liczby postojow pojazdow
            public const string RSLPO_PO = "RSLPO_PO";

               
            //--------------------------------
            // Report name of EPP
            public const string EPP_PO = "EPP_PO";

            //--------------------------------
            // Report name of spalania wszystkie
            public const string FUELALL_POL = "FUELALL_POL";

            /// <summary>
            /// CO2 report
            /// </summary>
            public const string ESGCO2 = "ESGCO2";

            //--------------------------------
            // Report name of zestawienie paliwa
            public const string RAZ_PO = "RAZ_PO";

            //--------------------------------
            // Report name of ASP RIM
            public const string SYLETEC_R1 = "SYLETEC_R1";

            //--------------------------------
            // Report name of	Zestawienie miesiecznej pracy
            public const string RZMP_PO = "RZMP_PO";

            /// <summary>
            /// Report name of 
            /// </summary>
            public const string RSDP_PO = "RSDP_PO";

            //--------------------------------
            // Report name of	Dzienny raport
            public const string RDTP_PO = "RDTP_PO";

            //--------------------------------
            // Report name of	Dzienny raport grupowany po nr rej. samochodu
            public const string RDTP_PO_ByCar = "RDTP_PO_ByCar";

            //--------------------------------
            // Report name of	Przpebieg analogowy
            public const string RPA = "RPA";

            //--------------------------------
            // Report name of st z zz
            public const string RST_ZZ_PO = "RST_ZZ_PO";

            //--------------------------------
            // Report name of stan paliwa
            public const string ZT_PO = "ZT_PO";

            //--------------------------------
            // Report name of szczegoly zmiany (eneas)
            public const string SHIFTDET = "SHIFTDET";

            //--------------------------------
            // Report name of przekroczenie ograniczenia grupowe
            public const string DEALLIMIT = "DEALLIMIT";

            //--------------------------------
            // Report name of brak uprawnien 
            public const string FormNoPermission = "FormNoPermission";

            public const string FormNoPermissionForCo2ReportString = "FormNoPermissionForCo2Report";


            //--------------------------------
            // Report name of Szczegoly z kart pojazdow 
            public const string TANK_GS = "TANK_GS";

            //--------------------------------
            // Report name of Raport kontroli pracy kompakotrów 
            public const string RCO2_PO = "RCO2_PO";

            //--------------------------------
            // Report name of Raport jazdy i postojy pojazdów
            public const string JPJS_WO = "JPJS_WO";

            //--------------------------------
            // Report name of Raport z pojazdami ciężarowymi
            public const string Eco_Heavy = "Eco_Heavy";

            //--------------------------------

            public const string GoogleAnalyticsTID = "UA-00000000-0";

            public const string GoogleAnalyticsHostName = "fleet-portal.example";

            public const string GoogleAnalyticsProtocolVersion = "1";

            //Google Analytics Actions
            public const string GA_Open = "Open";

            //Google Analytics Categories
            public const string GA_CategoryReport = "Raport";

            public const string ArchivedBaseNamePrefix = "Old_";

            public const string CurrentBaseNamePrefix = "Torlafen_";

            public const string AllClientsBaseName = "Torlafen_AllBases";

            // Report name of Limity karty drogowe
            public const string ETollBalanceForm = "ETollBalanceCardsList";

            public const string FormRoadCards = "FormRoadCards";
            //--------------------------------
            #endregion --- Reports
            #endregion --- Const
        }

        #region global events
        public static event FormRefreshDelegate OnRefreshContentEvent;

        public static void RiseRefreshEvent(ERefreshReason reason, RefreshArgs args)
        {
            // Raises the event only when someone has subscribed; handlers run on the caller's
            // thread.
            if (AGS.OnRefreshContentEvent != null) AGS.OnRefreshContentEvent(reason, args);
        }

        #endregion global events

        #region private vars
        private static ClientConn2 mCliConn;
        private static DiagConn2 mDiagConn;
        private static string mMainTitle;
        private static string mHelpFileName;
        private static string mApplicationDataPath;
        private static SpecCacheMngr mCacheMgr;
        private static SqlConnection mCacheConn;
        private static AppLogAdapter mLogAdapter;
        private static Configuration mConfig;
        private static Arguments mArguments;
        #endregion

        #region singleton and no instance of AGS class
        /// <summary>
        /// Restores accurance of singleton
        /// </summary>
        private class Nested
        {
            static Nested()
            {
            }

            public Nested()
            {
            }

            internal static readonly AGS instance = new AGS();
        }

        //------------------------------------------------------------------
        // Note: prevent construction of instance of this class
        private AGS() { }

        #endregion

        /// <summary>
        /// Counting hash code value
        /// </summary>
        /// <param name="str">Any string</param>
        /// <returns>Hash value</returns>
        public static long GetHashCodeEU(string str)
        {
            int hash1 = 5381;
            int hash2 = hash1;
            int c;

            // Characters are consumed in pairs: even indexes feed hash1 and odd indexes feed
            // hash2, so swapping two neighbouring characters changes the result. A null string
            // throws here; an empty string skips the loop.
            for (int i = 0; i < str.Length; i += 2)
            {
                c = (int) str[i];
                hash1 = ((hash1 << 5) + hash1) ^ c;
                // Stops after the last even-indexed character of an odd-length string so str[i +
                // 1] is never read past the end.
                if (i + 1 >= str.Length)
                    break;
                c = (int) str[i + 1];
                hash2 = ((hash2 << 5) + hash2) ^ c;
            }

            // Both halves are combined with wrapping int arithmetic, cast to uint so the sum lands
            // in 0..4294967295, then offset by 99990000000000; every result is therefore at least
            // 99990000000000. Example: the empty string leaves both halves at 5381, giving 5381 +
            // 5381*1566083941 wrapped to 32 bits, then offset.
            return (uint) (hash1 + (hash2 * 1566083941)) + 99990000000000;

        }

        //=======================================================
        // Open shell associated with exported file
        public static void ShowExportedFile(string fName)
        {
            try
            {
                ProcessStartInfo si = new ProcessStartInfo(fName);
                si.UseShellExecute = true;

                System.Diagnostics.Process.Start(si);
            }
            catch (System.Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
        }
        /// <summary>
        /// Deleting of character that cannot exists in file name 
        /// </summary>
        /// <param name="fileName">Default filename</param>
        /// <returns>Filename without characters that </returns>
        public static string DelInvalidFileNameChars(string fileName)
        {
            StringBuilder sb = new StringBuilder(fileName);
            // Each invalid character becomes a space rather than being removed, so the length
            // stays the same.
            foreach (char c in Path.GetInvalidFileNameChars())
                sb = sb.Replace(c, ' ');
            return sb.ToString();
        }

        //=======================

        //Obtains the input string, convert to SecureString, return it

        //=======================
        public static SecureString EncryptString(string pass)
        {
            // The BSTR is an unmanaged copy of the plain text; finally zeroes and frees it once
            // the SecureString has copied the characters.
            IntPtr bstrPtr = IntPtr.Zero;

            try
            {
                bstrPtr = Marshal.StringToBSTR(pass);
                unsafe
                {
                    return new SecureString((char*)bstrPtr, pass.Length);
                }
            }
            finally
            {
                if (bstrPtr != IntPtr.Zero)
                    Marshal.ZeroFreeBSTR(bstrPtr);
            }
        }

        /// <summary>
        /// Checks whether vehicle aggregateset has any tacho objects
        /// </summary>
        /// <returns>returns true if there are tachos defined</returns>
        public static bool CheckTachoStatusVisibility()
        {
            // SqlConn hands out a managed connection; finally returns it even when the query
            // fails.
            SqlConnection sqlConn = null;

            try
            {
                sqlConn = SqlConn;
                SqlCommand cmd = sqlConn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.Text;
                cmd.CommandText = " SELECT COUNT(*) from movehicles where HaveTacho IS NOT NULL and HaveTacho > 0 ";
                object value = cmd.ExecuteScalar();
                // COUNT(*) never yields NULL, but the DBNull check keeps the cast below from
                // throwing if it did.
                if (System.DBNull.Value.Equals(value))
                    return false;
                else
                    return ((int)value) > 0;
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                return false;
            }
            finally
            {
                SqlConnMgr.Unlock(sqlConn);
            }
        }

        //------------------------
        // Have fuel in nav unit ?
        public static int HasFuel(int idMO)
        {
            Torlafen.DBTools.SqlStmt stmt = null;
            try
            {
                stmt = new Torlafen.DBTools.SqlStmt(SqlConn);
                stmt.InitQuery();
                stmt.Append(" SELECT COUNT(*) FROM Parameters p ");
                stmt.Append(" WHERE p.idMeasureObject = @idMeasureObject ");
                stmt.Append(" AND p.idParamType IN (@idPT1, @idPT2) ");
                stmt.AddParameter("@idMeasureObject", SqlDbType.Int, idMO);
                stmt.AddParameter("@idPT1", SqlDbType.Int, ParamTypes.Fuel_Level);
                stmt.AddParameter("@idPT2", SqlDbType.Int, ParamTypes.Fuel_Level_2);
                stmt.PrepareQuery();
                stmt.Execute();
                // One row with the number of fuel level parameters, first or second sensor, set up
                // for this measure object; 0 means none.
                if (stmt.Read())
                    return stmt.GetSqlInt32(0).Value;
                else
                    return 0;
            }
            catch (SqlException ex)
            {
                // The stmt is also closed in finally, so on a SqlException it is closed twice.
                // Only SqlException is caught; other exceptions propagate after finally runs.
                if (stmt != null) stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                return 0;
            }
            finally { if (stmt != null) stmt.Close(); }
        }

        //=======================

        //Obtains the SecureString, convert to plaintext string, return it

        //=======================
        public static string DecryptString(SecureString pass)
        {
            char[] charArray = new char[pass.Length];
            IntPtr bstrPtr = IntPtr.Zero;

            try
            {
                // The characters are copied from a BSTR that is zeroed and freed in finally; the
                // returned string still holds the plain text in managed memory.
                bstrPtr = Marshal.SecureStringToBSTR(pass);
                charArray = new char[pass.Length];
                Marshal.Copy(bstrPtr, charArray, 0, pass.Length);
            }
            finally
            {
                if (bstrPtr != IntPtr.Zero)
                    Marshal.ZeroFreeBSTR(bstrPtr);
            }
            return new string(charArray);
        }

        //=======================
        public static unsafe bool SecureStrEquals(SecureString s1, SecureString s2)

        //=======================
        {
            if (s1 == null) { throw new ArgumentNullException("s1"); }
            if (s2 == null) { throw new ArgumentNullException("s2"); }

            //security : string length is not a secret, no need for constant-time implementation
            if (s1.Length != s2.Length) { return false; }


            IntPtr x1 = IntPtr.Zero, x2 = IntPtr.Zero;
            // Prepares the finally block up front so the BSTR copies are zeroed and freed even
            // under out-of-memory or thread aborts.
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                x1 = Marshal.SecureStringToBSTR(s1);
                x2 = Marshal.SecureStringToBSTR(s2);

                char* c1 = (char*)x1.ToPointer();
                char* c2 = (char*)x2.ToPointer();

                // Equal lengths were checked above, so walking to the first NUL compares every
                // character; an embedded NUL ends the comparison early.
                for (; *c1 != 0 && *c2 != 0; ++c1, ++c2)
                {
                    if (*c1 != *c2) { return false; }
                }

                return true;
            }
            finally
            {
                if (x1 != IntPtr.Zero) Marshal.ZeroFreeBSTR(x1);
                if (x2 != IntPtr.Zero) Marshal.ZeroFreeBSTR(x2);
            }
        }

        /// <summary>
        /// Shows help file
        /// </summary>
        /// <param name="parent">Control witch call a help file</param>
        /// <param name="keyword">Name of site (help file)</param>
        public static void ShowHelp(Control parent, string keyword)
        {
            string fName = Application.ExecutablePath;
            // The help path is built from the executable's folder plus HelpFileName; the page is
            // the keyword lower-cased and trimmed with ".htm" appended.
            fName = @"file://" + fName.Remove(fName.LastIndexOf("\\") + 1) + Torlafen.Kernel.AGS.HelpFileName;
            string helpFile = String.Format("{0}.htm", keyword.ToLower().Trim());
            Help.ShowHelp(parent, fName, helpFile);
        }


        /// <summary>
        /// Znajduje formularz o podanej nazwie w zainstalowanych i inicjowanych modułach
        /// dostarczanych w formie wtyczek.
        /// </summary>
        /// <param name="uniqName">Unikalna nazwa formularza</param>
        /// <returns></returns>
        public static FormInfo GetFormByName(string uniqName)
        {
            foreach (IModulePlugin module in Glob.ModuleList.Values)
            {
                foreach (FormInfo fi in module.Forms)
                    if (fi.UniqName.ToLower() == uniqName.ToLower())
                        return fi;
            }
            return null;
        }

        /// <summary>
        /// Returns name of table that holds values of passed parameter type
        /// </summary>
        /// <param name="pt">Parameter type</param>
        /// <returns>Table name</returns>
        public static string GetTableName(ParamTypes pt)
        {
            switch (pt)
            {
                case ParamTypes.Motor_Coolant_Temperature:
                case ParamTypes.Freezer_Temperature:
                case ParamTypes.Refrigerator_Temperature:
                case ParamTypes.Oil_Temperature:
                    return "dbo.ValuesBinary";
                case ParamTypes.Vehicle_Electric_Voltage:
                    return "dbo.ValuesVoltage";
                
                case ParamTypes.Fuel_Level:
                case ParamTypes.Fuel_Level_2:
                    return "dbo.ValuesFuel";

                case ParamTypes.Checkerboard_Counter:
                case ParamTypes.Compressor:
                case ParamTypes.Tempomat:
                    return "dbo.ValuesAnalog";

                case ParamTypes.Cargo_Temperature:
                    return "dbo.ValuesTemperature";

                case ParamTypes.Pressure:
                    return "dbo.ValuesPressure";

                case ParamTypes.Humidity:
                    return "dbo.ValuesHumidity";

                case ParamTypes.Electrical_Current:
                    return "dbo.ValuesElectricCurrent";

                case ParamTypes.Move:
                    return "dbo.ValuesMove";
                case ParamTypes.Rotation:
                    return "dbo.ValuesRotation";
                case ParamTypes.Digital_Input:
                    return "dbo.ValuesDigital";
                case ParamTypes.iButton_RFID_Reader:
                    return "dbo.ValuesRFID";
                case ParamTypes.Distance:
                    return "dbo.ValuesDistance";
                case ParamTypes.ECO:
                    return "dbo.ValuesECO";
                case ParamTypes.ESP_signal:
                case ParamTypes.GPS_POSITION:
                case ParamTypes.GPS_signal:
                case ParamTypes.TAXI_activity:
                case ParamTypes.VOICE_com_activity:
                case ParamTypes.VOICE_exclusive_com_activity:
                    return "dbo.ValuesGPS";
                default:
                    // Any type not listed has no values table and throws, so a new ParamTypes
                    // member needs a case here.
                    throw new ArgumentOutOfRangeException("pt", pt, "Unknown parameter type");
            }
        }

        //============================================
        public static string GetDegeolocalizeHtml(PointDescription desc, int ts, PositionPoint posPt)
        {
            return GetDegeolocalizeHtml(desc, ts, posPt, false);
        }

        //============================================
        public static string GetDegeolocalizeHtml(PointDescription desc, int ts, PositionPoint posPt, bool withOutTs)
        {
            StringBuilder result = new StringBuilder();

            // The HTML format is read from configuration once and cached in mHTMLFormat; an empty
            // string means not loaded yet, so assigning HTMLFormat = "" forces a reload on the
            // next call.
            if (Torlafen.Kernel.AGS.mHTMLFormat == "")
            {
                Torlafen.Kernel.AGS.mHTMLFormat = Torlafen.Kernel.AGS.Config.GetValue("/Main/Degeocode/HTMLFormat", "<b>{0}</b>; {1|woj.|;}<br/> {2|p.}; {3|g.}; {Z};<br/>{C|m.|;} {T|ul.|;} {R|dr.|;}");
                Torlafen.Kernel.AGS.mHTMLLines = Torlafen.Kernel.AGS.Config.GetValue("/Main/Degeocode/HTMLLines", 4);
                // Old stored formats used "S|ul" for the street token; it is rewritten to "T|ul"
                // so they still render streets. IndexOf > 0 skips a match at position 0.
                if (Torlafen.Kernel.AGS.mHTMLFormat.IndexOf("S|ul") > 0)
                    Torlafen.Kernel.AGS.mHTMLFormat = Torlafen.Kernel.AGS.mHTMLFormat.Replace("S|ul", "T|ul");
            }
            // A zero ts means no duration: the description is shown in normal colour and
            // coordinates go on a new line. A non-zero ts greys the description and keeps the
            // coordinates on the same line.
            if (ts == 0)
            {
                if (desc != null)
                    result.Append(desc.ToString(Torlafen.Kernel.AGS.mHTMLFormat));
            }
            else
            {
                if (desc != null)
                    result.Append(desc.ToString("<font color='gray'>" + Torlafen.Kernel.AGS.mHTMLFormat + "</font>"));
                //---------------------------------------
                // Print time interval on second line.
                if (!withOutTs)
                {
                    // ts is in seconds; TimeSpan.ToString prints e.g. 3725 as "01:02:05", with a
                    // day prefix once it passes 24 hours.
                    TimeSpan sp = TimeSpan.FromSeconds(ts);
                    result.AppendFormat("<br/>[{0}]", sp.ToString());
                }
            }

            //---------------------------------------
            // Show or hide coordinates
            if (Torlafen.Kernel.AGS.Config.GetValue("/Main/Degeocode/ShowCoords", false)
                && posPt != null)
            {
                string formatS = "<font color='black'>" + Torlafen.Kernel.AGS.Config.GetValue("/Main/Degeocode/CoordsFormat", "{X}5; {x}5") + "</font>";
                if (ts == 0)
                    formatS = "<br/>" + formatS;
                else
                    formatS = " " + formatS;
                result.Append(posPt.FromatString(formatS));
            }
            return result.ToString();
        }

        /// <summary>
        /// Convert total time in seconds to hours format
        /// </summary>
        /// <param name="totalSec">Total number of seconds</param>
        /// <param name="withSec">Include seconds field</param>
        /// <returns></returns>
        public static string TimeSpanFormat(int totalSec, bool withSec, bool cutSeconds=false)
        {
            // The day field is shown or not per the "/Reports/ShowDays" setting, which defaults to
            // true.
            return TimeSpanFormat(Config.GetValue("/Reports/ShowDays", true),
                                  totalSec, withSec, cutSeconds);
        }

        public static string TimeSpanFormat(double totalSec, bool withSec)
        {
            return TimeSpanFormat(Config.GetValue("/Reports/ShowDays", true),
                                  totalSec, withSec);
        }

        /// <summary>
        /// Zwraca skonwertowany łańcuch godzinowy zgodnie z definicją z wejściowych parametrów
        /// lub konfiguracji
        /// </summary>
        /// <param name="withDays">Jeżeli true wtedy drukuj dni.</param>
        /// <param name="totalSec">Liczba sekund.</param>
        /// <param name="withSec">Jeżeli true wtedy pokaż sekundy</param>
        /// <returns>Godzinowy łańcuch</returns>
        public static string TimeSpanFormat(bool withDays, int totalSec, bool withSec,bool cutSeconds=false)
        {
            return TimeSpanFormat(withDays, (double)totalSec, withSec, cutSeconds);
        }

        /// <summary>
        /// Zwraca skonwertowany łańcuch godzinowy zgodnie z definicją z wejściowych parametrów
        /// lub konfiguracji
        /// </summary>
        /// <param name="withDays">Jeżeli true wtedy drukuj dni.</param>
        /// <param name="totalSec">Liczba sekund.</param>
        /// <param name="withSec">Jeżeli true wtedy pokaż sekundy</param>
        /// <returns>Godzinowy łańcuch</returns>
        public static string TimeSpanFormat(bool withDays, double totalSec, bool withSec, bool cutSeconds = false, bool roundMinutesUp=true)
        {
            //Timespan(double): Clock ticks rounds milli up if mille>500
            TimeSpan ts = TimeSpan.FromSeconds(totalSec);
            string timeS = "";

            // Parts are taken as absolute values so a negative span is formatted as a positive one
            // and the sign is prefixed once at the end.
            int days = Math.Abs((int)ts.TotalDays);
            int totalHours = Math.Abs((int)ts.TotalHours);
            int hours = Math.Abs(ts.Hours);
            int minutes = Math.Abs(ts.Minutes);

            // A minute is rounded up when the leftover seconds reach roundStep. With
            // roundMinutesUp, 30 seconds rounds up for positive spans but needs 31 for negative
            // ones, so the magnitude of -90 s rounds as 1:30 down to "-0:01" while 90 s gives
            // "0:02".
            int roundStep = roundMinutesUp ? 30 : 31;
            if (totalSec < 0)
                roundStep = roundMinutesUp ? 31 : 30;

            int roundMinutes = Math.Abs(ts.Seconds) >= roundStep ? 1 : 0;
            // TimeSpan keeps milliseconds separately, so 500 ms or more adds one to the shown
            // seconds. Example: 59.6 s shows as 60 in the seconds field; nothing carries that over
            // into minutes.
            int miliPart = Math.Abs(ts.Milliseconds) >= 500 ? 1 : 0;
            int seconds = Math.Abs(Math.Abs(ts.Seconds) + Math.Abs(miliPart));

            // cutSeconds drops both the shown seconds and the minute rounding, so 119 s becomes
            // "0:01" without seconds.
            if (cutSeconds)
            {
                roundMinutes = 0;
                seconds = 0;
            }

            if (withDays)
            {
                if (withSec)
                {
                    timeS = GetDaysHoursMinutesSeconds(days, hours, minutes, seconds);
                }
                else
                {
                    // Rounding happens only when seconds are hidden; carries ripple minutes into
                    // hours and hours into days. Example: 86399 s with days gives 23:59 plus
                    // rounding, which carries to "1.00:00".
                    minutes += roundMinutes;
                    if (minutes >= 60)
                    {
                        minutes -= 60;
                        hours++;
                        if (hours >= 24)
                        {
                            hours -= 24;
                            days++;
                        }

                    }
                    timeS = GetDaysHoursMinutes(days, hours, minutes);
                }
            }
            else
            {
                if (withSec)
                    timeS = GetHoursMinutesSeconds(totalHours, minutes, seconds);
                else
                {
                    // Without days the hours are total hours, so a carry never wraps into a day.
                    // Example: 7199.5 s gives 1:59 plus one minute, which becomes "2:00".
                    minutes += roundMinutes;
                    if (minutes >= 60)
                    {
                        minutes -= 60;
                        totalHours++;
                    }
                    timeS = GetHoursMinutes(totalHours, minutes);
                }
            }
            // Only totalSec's sign decides the minus, so a negative span that rounds to zero still
            // prints as "-0:00".
            if (totalSec < 0)
                timeS = timeS.Insert(0, "-");
            return timeS;
        }

        //-------------------
        private static string GetDaysHoursMinutesSeconds(int days, int hours, int minutes, int seconds)
        {
            string time = "";
            if (days >= 1)
                time = string.Format("{0}.{1:D2}:{2:D2}:{3:D2}", days, hours, minutes, seconds);
            else
                time = string.Format("{0}:{1:D2}:{2:D2}", hours, minutes, seconds);
            return time;
        }

        //-------------------
        private static string GetDaysHoursMinutes(int days, int hours, int minutes)
        {
            string time = "";
            if (days >= 1)
                time = string.Format("{0}.{1:D2}:{2:D2}", days, hours, minutes);
            else
                time = string.Format("{0}:{1:D2}", hours, minutes);
            return time;
        }

        //-------------------
        private static string GetHoursMinutesSeconds(int hours, int minutes, int seconds)
        {
            return string.Format("{0}:{1:D2}:{2:D2}", hours, minutes, seconds);
        }

        //-------------------
        private static string GetHoursMinutes(int hours, int minutes)
        {
            return string.Format("{0}:{1:D2}", hours, minutes);
        }

        //=========================================
        // Convert list of int to comma sep string
        public static string IntListToStr(List<int> list)
        {
            // Null and empty both give an empty string, so the trailing comma removal below always
            // has a character to drop.
            if (list == null)
                return "";
            if (list.Count == 0)
                return "";
            StringBuilder sb = new StringBuilder();
            foreach (int value in list)
                sb.AppendFormat("{0},", value);
            sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        /// <summary>
        /// Parses a comma separated list of integers
        /// </summary>
        public static IEnumerable<int> ParseIntegerCommaString(string numbers)
        {
            if (string.IsNullOrEmpty(numbers))
                return Enumerable.Empty<int>();
            string[] tokens = numbers.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
            var numColl = new List<int>();
            foreach (string token in tokens)
            {
                // int.Parse throws on a non-numeric token; empty tokens from ",," are skipped by
                // RemoveEmptyEntries.
                numColl.Add(int.Parse(token));
            }
            return numColl;
        }

        //============================================
        // Converting of bool table to comma sep string
        public static string BoolTabToStr(bool[] tab)
        {
            if (tab == null)
                return "";
            if (tab.Length == 0)
                return "";
            StringBuilder sb = new StringBuilder();
            foreach (bool value in tab)
                sb.AppendFormat("{0},", value ? 1 : 0);
            sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }

        //=============================================
        // Converting of comma sep string to bool table
        public static bool[] BoolTabFromStr(string tab)
        {
            // Null or empty gives null, not an empty array, unlike BoolTabToStr which returns ""
            // for both.
            if (String.IsNullOrEmpty(tab))
                return null;
            string[] values = tab.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            bool[] result = new bool[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                string value = values[i];
                // Only "1" becomes true; any other integer becomes false, and a non-numeric value
                // throws.
                result[i] = ((int.Parse(value) == 1) ? true : false);
            }
            return result;
        }

        //=========================================
        // Writes time elapsed since start to console
        public static void GetTimeStamp(DateTime start)
        {
            TimeSpan delta = DateTime.Now - start;
            // Prints minutes, seconds and milliseconds without padding; whole hours are not shown.
            Console.WriteLine(delta.Minutes.ToString() + ":" + delta.Seconds.ToString() + ":" + delta.Milliseconds.ToString());
        }

        //=========================================
        // Writes description and time elapsed since start to console
        public static void GetTimeStamp(String desc, DateTime start)
        {
            TimeSpan delta = DateTime.Now - start;
            Console.WriteLine(desc + " " + delta.ToString());
        }

        //============================================
        public static string GetDegeolocalizeText(PointDescription desc, int ts, PositionPoint posPt)
        {
            return GetDegeolocalizeText(desc, ts, posPt, false);
        }

        //============================================
        public static string GetDegeolocalizeText(PointDescription desc, int ts, PositionPoint posPt, bool withOutTs)
        {
            StringBuilder result = new StringBuilder();
            // Same lazy load as the HTML format, with the same "S|ul" to "T|ul" rewrite. Unlike
            // the HTML variant, the description here keeps one style whatever ts is.
            if (Torlafen.Kernel.AGS.mTXTFormat == "")
            {
                Torlafen.Kernel.AGS.mTXTFormat = Torlafen.Kernel.AGS.Config.GetValue("/Main/Degeocode/TXTFormat", "{0}; {1|woj.|;}\n {2|p.}; {3|g.}; {Z};\n{C|m.|;} {T|ul.|;} {R|dr.|;}");
                if (Torlafen.Kernel.AGS.mTXTFormat.IndexOf("S|ul") > 0)
                    Torlafen.Kernel.AGS.mTXTFormat = Torlafen.Kernel.AGS.mTXTFormat.Replace("S|ul", "T|ul");
            }
            if (desc != null)
                result.Append(desc.ToString(Torlafen.Kernel.AGS.mTXTFormat));
            //---------------------------------------
            // Print time interval on second line.
            if ((ts > 0) && (!withOutTs))
            {
                TimeSpan sp = TimeSpan.FromSeconds(ts);
                result.AppendFormat(" [{0}]", sp.ToString());
            }
            //---------------------------------------
            // Show or hide coordinates
            if (Torlafen.Kernel.AGS.Config.GetValue("/Main/Degeocode/ShowCoords", false)
                && posPt != null)
            {
                string formatS = " " + Torlafen.Kernel.AGS.Config.GetValue("/Main/Degeocode/CoordsFormat", "{X}5; {x}5");
                result.Append(posPt.FromatString(formatS));
            }
            return result.ToString();
        }

        /// <summary>
        /// Wyświetla komunikat we właściwym typie ikony w zależności od typu wyjątku.
        /// </summary>
        /// <param name="exception">Wyjątek generowany przez bazę danych sqlServera.</param>
        public static void MessageBoxShowSqlException(Exception exception)
        {
            var s = exception as SqlException;
            if (s != null)
            {
                var err = s;
                // SQL Server error 229 is a denied permission and 547 a foreign key conflict;
                // those two get specific text, any other error shows the raw message.
                switch (err.Number)
                {
                    case 229: // The UPDATE permission was denied on the object
                        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"]+" Brak uprawnień do tej czynności. ", LC.Localizer["Messages.SqlError"], 
                            MessageBoxButtons.OK, MessageBoxIconA.Error);
                        break;
                    case 547: // The ALTER TABLE statement conflicted with the FOREIGN KEY ...
                        TorlafenMessageBox.Show(LC.Localizer["Messages.DBUsedElement"], LC.Localizer["Messages.Warning"],
                          MessageBoxButtons.OK, MessageBoxIconA.Warning);
                        break;
                    default:
                        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + exception.Message, LC.Localizer["Messages.SqlError"],
                                                MessageBoxButtons.OK, MessageBoxIconA.Error);
                        break;
                }
            }
            else
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + exception.Message, LC.Localizer["Messages.SqlError"],
                                   MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
        }

        /// <summary>
        /// Any SqlException is logged and shown to the user, and 0 is returned, so callers cannot
        /// tell a failure from a zero reading; null comes only from the vehicle itself.
        /// </summary>
        public static double? GetOdometer(int idmo, DateTime time)
        {
            SqlConnection cn = null;
            try
            {
                cn = SqlConn;
                var veh = BradeZa.BradeZa.CreateInstance(cn).GetVehicle(idmo);
                return veh.GetOdometer(time);
            }
            catch (SqlException ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return 0;
            }
            finally
            {
                // The pooled connection taken from SqlConn must be returned through Unlock in
                // every path.
                if (cn != null) SqlConnMgr.Unlock(cn);
            }
        }


        /// <summary>
        /// Pobiera i lokalnego pamięciowego cache'a pracowników obiekt pracownika
        /// na podstawie identyfikatora podanego w parametrze.
        /// </summary>
        /// <param name="idWorker">Identyfikatora pracownika.</param>
        ///<returns>Obiektu pracownika.</returns>
        public static WorkerCacheObj TryGetWorkerFromCache(int idWorker)
        {

            var cache = CacheMgr.GetCache(CardFiles.Workers, CacheRefreshType.OnlyIfNotExists) as WorkersCache;
            if (cache == null) return null;
            // The first lookup uses the cache as it is; only a miss pays for a refreshed cache, so
            // workers added since loading can still be found.
            if (cache.TryGetItem(idWorker) == null)
            {
                // Nie znalazł obiektu w cache-u, może spróbuje jeszcze raz z odświeżeniem cache-u...
                cache = CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
            }
            // Null when the worker is unknown even after the refresh.
            return cache.TryGetItem(idWorker);
        }

        /// <summary>
        /// Zwraca nazwę pracownika.
        /// </summary>
        /// <param name="worker">Obiektu pracownika.</param>
        /// <param name="format">Format zwracanego łańcucha.</param>
        /// <returns>Nazwa pracownika z formatowaniem <para>name lastName w formacie <i>FirstNameLastName</i></para>
        /// <para>lastName name w formacie <i>LastNameFirstName.</i></para></returns>
        public static string GetWorkerName(WorkerCacheObj worker, EWorkerNameFormat format = EWorkerNameFormat.FirstNameLastName)
        {
            // A missing worker gives an empty name, so callers can bind the result without
            // checking for null.
            if (worker == null) return string.Empty;
            switch (format)
            {
                case EWorkerNameFormat.LastNameFirstName:
                    // Trim keeps stray padding in stored names from doubling the separating space.
                    return string.Format("{0} {1}", worker.LastName.Trim(), worker.Name.Trim());
                case EWorkerNameFormat.Acronym:
                    return string.Format("{0}", worker.Acronym);
                default: //EWorkerNameFormat.FirstNameLastName
                    return string.Format("{0} {1}", worker.Name.Trim(), worker.LastName.Trim());
            }
        }


        /// <summary>
        /// Zwraca nazwę pracownika z cache'a na podstawie nazwy klucza obcego
        /// do cache'a pracowinkówprzekazanego w parametrze.
        /// </summary>
        /// <param name="format">Format zwracanego łańcucha.</param>
        /// <param name="idWorker">Nullable identyfikator pracownika.</param>
        /// <returns>Nazwę pracownika.</returns>
        public static string GetWorkerNameFromCache(EWorkerNameFormat format, int? idWorker)
        {
            if (!idWorker.HasValue) return string.Empty;
            return GetWorkerName(TryGetWorkerFromCache(idWorker.Value), format);
        }


        /// <summary>
        /// Zwraca nazwę pracownika z cache'a na podstawie nazwy klucza obcego
        /// do cache'a pracowinkówprzekazanego w parametrze.
        /// </summary>
        /// <param name="idWorker">Nullable identyfikator pracownika.</param>
        /// <returns>Nazwę pracownika.</returns>
        public static string GetWorkerNameFromCache(int? idWorker)
        {
            return GetWorkerNameFromCache(EWorkerNameFormat.FirstNameLastName, idWorker);
        }

        /// <summary>
        /// Zwraca nazwę pracownika z cache'a na podstawie nazwy klucza obcego
        /// do cache'a pracowinkówprzekazanego w parametrze.
        /// </summary>
        /// <param name="idWorker">Identyfikator pracownika.</param>
        /// <returns></returns>
        public static string GetWorkerNameFromCache(SqlInt32 idWorker)
        {
            // SqlInt32 null is mapped to an int? without a value so it follows the same empty-name
            // path.
            return GetWorkerNameFromCache(EWorkerNameFormat.FirstNameLastName, idWorker.IsNull ? new int?() : idWorker.Value);
        }

        public static string GetMPKName(int idMpk)
        {
            try
            {
                // The MPK cache is refreshed only if modified; any failure is logged and an empty
                // name returned, so the UI never sees an exception from here.
                var cache = CacheMgr.GetCache(CardFiles.DictMPK, CacheRefreshType.IfModified) as DictMPKCache;
                if (cache == null) return "";
                var dict = cache.TryGetItem(idMpk);
                if (dict == null) return "";
                return dict.Name;
            }
            catch (Exception e)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
            }
            return "";
        }

        public static bool IsCorectCoordinate(double lon, double lat)
        {
            if (Math.Abs(lon) > 180)
                return false;
            if (Math.Abs(lat) > 90)
                return false;
            return true;
        }

        /// <summary>
        /// Sprawdza czy użytkownik ma dostęp do zapisu do katalogu
        /// </summary>
        /// <param name="dirPath">Katalog do testowania</param>
        /// <returns>True jeśli użytkownik ma dostęp do zapisu do katalogu</returns>
        public static bool IsDirectoryWritable(string dirPath)
        {
            try
            {
                // Writability is tested by creating a randomly named one-byte-buffer file that the
                // OS deletes on close; any exception counts as not writable.
                using (System.IO.File.Create(System.IO.Path.Combine(dirPath, System.IO.Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose)) { }
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Trace, "User have write access to {0}", dirPath);
                return true;
            }
            catch
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Trace, "User haven't write access to {0}", dirPath);
                return false;
            }
        }


        /// <summary>
        /// Zwraca stos wiadomości InnerException w postaci łańcuch oddzielonych przełamaniem komórki HTML.
        /// </summary>
        /// <param name="ex">Generowany obiekt wyjątki.</param>
        /// <returns>Stos komunikatów w formacie html.</returns>
        public static string GetMessageFromInternalException(Exception ex)
        {
            var message = new StringBuilder();
            // Walks down the InnerException chain, outermost first; the loop stops before the
            // innermost, which the line after the loop adds. A null ex throws.
            for (; ex.InnerException != null; ex = ex.InnerException)
            {
                message.AppendFormat("{0}<br/>", ex.Message);
            }
            message.AppendFormat("{0}<br/>", ex.Message);
            return message.ToString();
        }

        /// <summary>
        /// Znajduje i zwraca już utworzony formularz po nazwie.
        /// </summary>
        /// <param name="formName">Nazwa formularza</param>
        /// <returns>Odnaleziony formularz lub null</returns>
        public static Form FindOpenedFormByName(string formName)
        {
            foreach (Form f in Application.OpenForms)
            {
                // Matches Form.Name exactly, case-sensitive; the first open match wins.
                if (f.Name == formName)
                    return f;
            }
            return null;
        }

        /// <summary>
        /// The 15-character minimum applies only when the current database is named "torlafen_taltevan",
        /// compared case-insensitively; the warning is shown here and false returned.
        /// </summary>
        public static bool IsMin15CharsPasswordTaltevan(int passwordLength)
        {
            if (passwordLength < 15 && CurrentDBName.Trim().ToLower() == "torlafen_taltevan")
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.ToShortPassword15chars"], LC.Localizer["Messages.Warning"],
                   MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Zwraca obiekt singletonowy.
        /// </summary>
        public static AGS Glob
        {
            // Nested's static initializer creates the single instance on first access to Glob.
            get { return Nested.instance; }
        }

        public static SqlConnection SqlConn
        {
            // Each read takes a connection from the manager; callers must release it with
            // SqlConnMgr.Unlock.
            get { return mSqlConnMgr.GetConnection(); }
        }

        public static SqlConnection CacheConn
        {
            get { return mCacheConn; }
            set { mCacheConn = value; }
        }

        public static SqlConnectionManager SqlConnMgr
        {
            get
            {
                return mSqlConnMgr;
            }
        }

        public static ClientConn2 CliConn
        {
            get { return mCliConn; }
            set { mCliConn = value; }
        }

        public static DiagConn2 DiagConn
        {
            get { return mDiagConn; }
            set { mDiagConn = value; }
        }

        public static bool IsDiagnosticMode
        {
            get { return mIsDiagnosticMode; }
            set { mIsDiagnosticMode = value; }
        }

        public UserInfo User
        {
            get { return mUser; }
            set { mUser = value; }
        }

        public static ReportsConfig Reports
        {
            get { return mReports; }
            set { mReports = value; }
        }

        public static TorlafenServers Servers
        {
            get { return mServers; }
            set { mServers = value; }
        }

        public static TableColumnSettings TableColSettings
        {
            get { return mTableColSettings; }
            set { mTableColSettings = value; }
        }

        public static NumberFormatInfo Nfi
        {
            get { return mNfi; }
        }

        /// <summary>
        /// Dodaje do nazwy użytkownika wymogow aplikacji.
        /// Jeżeli została podana w działającym kluczu prefix wtedy będzie
        /// on poprzedzony znakiem '_'
        /// </summary>
        /// <param name="login">Loginu do dodania prefixu</param>
        /// <returns>Wzbogacony lub niezmieniony login </returns>
        public static string AddPrefix(string login)
        {
            // A null or empty prefix leaves the login as is; otherwise "prefix_login".
            string prefix = LicenseKey.UserPrefix;
            if (prefix != null && prefix.Length > 0)
                return String.Format("{0}_{1}", prefix, login);
            else
                return login;
        }

        /// <summary>
        /// Usuwa z podanego loginu ewentualny prefix
        /// </summary>
        /// <param name="login">Login do zmodyfikowania</param>
        /// <returns>Zmodyfikowany login</returns>
        public static string RemPrefix(string login)
        {
            // Everything up to and including the first underscore is dropped, so a login without a
            // prefix that contains '_' is cut as well.
            int i = login.IndexOf('_');
            if (i >= 0)
                return login.Remove(0, i + 1);
            else
                return login;
        }

        public static string AppTitle
        {
            get
            {
                return mMainTitle;
            }
            set
            {
                mMainTitle = value;
            }
        }

        public static string HelpFileName
        {
            get { return AGS.mHelpFileName; }
            set { AGS.mHelpFileName = value; }
        }

        public static SpecCacheMngr CacheMgr
        {
            get { return AGS.mCacheMgr; }
            set { AGS.mCacheMgr = value; }
        }

        //=============================
        public static AppLogAdapter LogAdapter
        {
            get
            {
                return mLogAdapter;
            }
            set
            {
                mLogAdapter = value;
            }
        }

        //==============================
        public static Configuration Config
        {
            get
            {
                return mConfig;
            }
            set
            {
                mConfig = value;
            }
        }

        //-----------------
        public static LicenseKey LicenseKey
        {
            get { return mLicenseKey; }
            set { mLicenseKey = value; }
        }

        /// <summary>
        /// Pobiera nazwę stacji na której pracuje (a co jak się pracuje Terminal Serverze?)
        /// </summary>
        public static String ComputerName
        {
            get
            {
                try
                {
                    return SystemInformation.ComputerName;
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Pobiera ciąg format platformy "desktop".
        /// </summary>
        public static String Platform
        {
            get { return "desktop"; }
        }

        /// <summary>
        /// Pobiera ciąg "nazwa wersja" programu, np "BradeZa 1.39.10.0"
        /// </summary>
        public static string ApplicationAndVersion
        {
            get
            {
                try
                {
                    // Falls back to the bare name if the product version cannot be read.
                    return "BradeZa " + Application.ProductVersion;
                }
                catch
                {
                    return "BradeZa";
                }
            }
        }

        //------------------
        // Pobiera id stanowiska pracy
        public static string WorkstationID
        {
            get
            {
                string computer = ComputerName;
                string license = LicenseKey.LicenseID;
                // The license part is capped at 12 characters and the whole id, slash aside, at
                // 20; e.g. a 12-character license leaves 8 characters of computer name. An empty
                // computer name gives the license alone.
                if (license.Length > 12)
                    license = license.Substring(0, 12);
                if (computer != "")
                {
                    if ((license.Length + computer.Length) > 20)
                        computer = computer.Substring(0, 20 - license.Length);
                    license = license + "/" + computer;
                }
                return license;
            }
        }

        /// <summary>
        /// Pobiera argumenty przekazane do programu
        /// </summary>
        public static Arguments Args
        {
            get { return mArguments; }
            set { mArguments = value; }
        }

        public static bool ShowSplash
        {
            get { return mShowSplash; }
            set { mShowSplash = value; }
        }

        /// <summary>
        /// When true Maps control is loaded in ToolStrip.
        /// </summary>
        public static bool IsMapsModuleLoaded
        {
            get { return mIsMapsModuleLoaded; }
            set { mIsMapsModuleLoaded = value; }
        }
               
        /// <summary>
        /// Czy w raportach daty do wyliczania przedziałów mają być ustalane na podstawie ustawień systemowych
        /// </summary>
        public static bool ReportDatesFromCfg
        {
            // Throws if Reports has not been assigned yet, as mReports starts null.
            get { return mReports.ReportDatesFromCfg; }
            set { mReports.ReportDatesFromCfg = value; }
        }

        
        public static string ApplicationDataPath
        {
            get
            {
                return mApplicationDataPath;
            }

            set
            {
                mApplicationDataPath = value;
            }
        }

        //------------------------------------------------
        // ActivityAccount : Token numer for this session
        public static long ApplicationToken
        {
            get { return mApplicationToken; }
            set { mApplicationToken = value; }
        }


        //------------------------
        // Liczba otwartych zakładek Status
        public static int StatusFormCount
        {
            get { return mStatusFormCount; }
            set
            {
                mStatusFormCount = value;
                // The count is clamped at zero, so unbalanced decrements cannot make it negative.
                if (mStatusFormCount < 0)
                    mStatusFormCount = 0;

            }
        }

        public static bool StatusEngineOn
        {
            get { return mStatusEngineOn; }
            set { mStatusEngineOn = value; }
        }

        public static bool StatusShortFrames
        {
            get { return mStatusShortFrames; }
            set { mStatusShortFrames = value; }
        }

        public static bool StatusFrameDriver
        {
            get { return mStatusFrameDriver; }
            set { mStatusFrameDriver = value; }
        }

        //---------------------------------
        public static bool BlockDegeoInStatus { get { return mBlockDegeoInStatus; } set { mBlockDegeoInStatus = value; } }

        public static ushort GroupALLCheckedInForms
        {
            get
            {
                // Read from configuration on first access, defaulting to 0xFFFF; setting it writes
                // back and saves at once when the configuration reports a change.
                if (!mGroupALLCheckedInForms.HasValue)
                {
                    mGroupALLCheckedInForms = (ushort)Config.GetValue("/Status/GroupALLCheckedInForms", 0xFFFF);
                }
                return mGroupALLCheckedInForms.Value;
            }
            set
            {
                mGroupALLCheckedInForms = value;
                Config.PutValue("/Status/GroupALLCheckedInForms", (int)mGroupALLCheckedInForms.Value);
                if (Config.IsModified)
                    Config.SaveConfig();
            }
        }

        /// <summary>
        /// Zwraca nazwę pliku cache'a dat na aktualnym katalogu ustawień użytkownika i nazwy działającej bazy danych
        /// "\\" + CurrentDBName + ".User.sdf";
        /// </summary>
        public static string UserDatFilePath
        {
            get
            {
                // Before a license key is set the file is the shared User.sdf; after, it is per
                // database as "<db>.User.sdf".
                return LicenseKey == null ? (ApplicationDataPath + "\\User.sdf") : String.Format(@"{0}\{1}.User.sdf", ApplicationDataPath, CurrentDBName);
            }
        }

        /// <summary>
        /// Ścieżka do pliku schematu
        /// </summary>
        public static string RegInfoSchemaPath
        {
            get
            {
                string path = Application.ExecutablePath;
                return path.Remove(path.LastIndexOf("\\") + 1) + @"schema\regInfo.xml";
            }
        }

        /// <summary>
        /// Ścieżka do katalogu obsługi raportów
        /// </summary>
        public static string RepSchemaDir
        {
            get
            {
                // An empty override falls back to the "rep" folder beside the executable.
                if (String.IsNullOrEmpty(mRepSchemaDir))
                {
                    string path = Application.ExecutablePath;
                    return path.Remove(path.LastIndexOf("\\") + 1) + @"rep";
                }
                else
                    return mRepSchemaDir;
            }
            set
            {
                mRepSchemaDir = value;
            }
        }

        /// <summary>
        /// Ścieżka do katalogup POI
        /// </summary>
        public static string PoiDir
        {
            get
            {
                string path = Application.ExecutablePath;
                return path.Remove(path.LastIndexOf("\\") + 1) + @"poi";
            }
        }

        /// <summary>
        /// Ścieżka do pliku POI
        /// </summary>
        public static string PoiPointsFilePath
        {
            get
            {
                // Under Mono (no backslash folders) PoiDir is "poi" in the working folder: the client's folder.
                return Path.Combine(PoiDir, "poi.poi");
            }
        }

        //----------------------------
        // Zwracana nazwa użytkownika
        public static string CID
        {
            get
            {
                // "noLogin" stands in until a user is set.
                if (Glob.User != null)
                    return Glob.User.Login;
                else
                    return "noLogin";
            }
        }

        /// <summary>
        /// Returns path where version history file is installed
        /// </summary>
        public static string VersionHistoryDir
        {
            get
            {
                string path = Application.ExecutablePath;
                return path.Remove(path.LastIndexOf("\\") + 1) + @"verhist";
            }
        }

        //-------------------------------------------
        // Zwraca ścieżkę do katalogu z czcionkami
        public static string FontsDir
        {
            get
            {
                string path = Application.ExecutablePath;
                return path.Remove(path.LastIndexOf("\\") + 1) + @"fonts";
            }
        }

        //---------------------------
        // Zwraca katalog dla plików MMC
        public static string MmcDir
        {
            get
            {
                return ApplicationDataPath + "\\MMC";
            }
        }

        //---------------------------
        // Zwraca katalog for sending MMC calibration files
        public static string MmcCalibrationDir
        {
            get
            {
                return ApplicationDataPath + "\\MMC\\Calibration";
            }
        }

        //-------------------------
        // Zwraca katalog for stored copy of sended MMC files
        public static string MmcSendedCopyDir
        {
            get
            {
                return ApplicationDataPath + "\\MMC\\Sended";
            }
        }

        //--------------------------
        // Zwraca katalog roboczy dla modułu dct
        public static string DctDir
        {
            get
            {
                return ApplicationDataPath + "\\dct";
            }

        }

        //----------------
        // Modules list
        public Dictionary<ERegisteredModules, IModulePlugin> ModuleList { get { return mModuleList; } }

        //-----------------------
        // list of postion plugins
        public static PluginServices Plugins { get { return mPlugins; } }

        //-----------------
        // Nazwa bazy wzięta z connection string połączenia z bazą danych
        public static string CurrentDBName { get { return mCurrentDBName; } set { mCurrentDBName = value; } }

        public static string DatabaseServerAddress { get; set; }

        public static string ACAddress { get; set; }

        public static string ApiLogin { get; set; }

        //============================================
        // Format textu wyświetlanego przy degeolokalizacji (HTML)
        public static string HTMLFormat
        {
            get { return mHTMLFormat; }
            set { mHTMLFormat = value; }
        }

        //============================================
        // Liczba linii wyświetlanego przy degeolokalizacji (HTML)
        public static int HTMLLines
        {
            get { return mHTMLLines; }
            set { mHTMLLines = value; }
        }

        //============================================
        // Format textu wyświetlanego przy degeolokalizacji (Text)
        public static string TXTFormat
        {
            get { return mTXTFormat; }
            set { mTXTFormat = value; }
        }

        //==================================
        // Obiekt danych nawigacyjnych (Map) 
        public static Torlafen.ExternMap.ExternMapDS ExternMDS
        {
            get { return mExternMDS; }
            set { mExternMDS = value; }
        }

        //==================================
        // Obiekt danych nawigacyjnych (Poi) 
        public static Torlafen.POI.ExternPoiDS PoiDS
        {
            get { return mPoiDS; }
            set { mPoiDS = value; }
        }

        //===============================
        // Create a font size for form
        public static ScreenFontScale ScreenFontScale
        {
            get
            {
                // The scale is detected once from the first open form's DPI: above 96 is Big,
                // above 120 Large. With no open form it stays Unknown and is retried on the next
                // read.
                if (mScreenFontScale == ScreenFontScale.Unknown)
                {
                    try
                    {
                        // Exception if no form loaded here.
                        if (Application.OpenForms.Count > 0)
                        {
                            using (Graphics screen = Application.OpenForms[0].CreateGraphics())
                            {
                                mScreenFontScale = ScreenFontScale.Normal;
                                if (screen.DpiX > 96)
                                    mScreenFontScale = ScreenFontScale.Big;
                                if (screen.DpiX > 120)
                                    mScreenFontScale = ScreenFontScale.Large;
                            }
                        }
                    }
                    catch
                    {
                        mScreenFontScale = ScreenFontScale.Normal;
                    }
                }
                return mScreenFontScale;
            }
        }

        //-------------------------
        // Background color of App
        public static Color BackColor
        {
            get { return mBackColor; }
            set { mBackColor = value; }
        }

        public static int IdleTime
        {
            get { return mIdleTime; }
            set { mIdleTime = value; }
        }

        //------------------------
        // Unique name describing 
        public static string ExternalSystemName
        {
            get
            {
                return mExternalSystemName;
            }
            set
            {
                mExternalSystemName = value;
            }
        }

        public static bool TachoStatusIsVisible
        {
            get;
            set;
        }

        //---------------------------------------------
        // Is column 'Fuel Level' set on report jp & js 
        // grouped in order wth / without odometr
        public static bool JpJsWoReportFuelVisible
        {
            get;
            set;
        }

        /// <summary>
        /// Gets and sets Windows version.
        /// If no value is set, the version of the running operating system is returned.
        /// </summary>
        public static Version OperationSystemVersion
        {
            get
            {
                // An assigned version overrides the real OS version; null falls back to
                // Environment.OSVersion.
                if (mOperationSystemVersion == null)
                    return Environment.OSVersion.Version;

                return mOperationSystemVersion;
            }

            set
            {
                mOperationSystemVersion = value;
            }
        }

        /// <summary>
        /// Gets and sets version of database.
        /// </summary>
        public static Int32 DatabaseVersion
        {
            get;
            set;
        }

        #region ----- private variables -----
        private static UserInfo mUser = null;
        private static bool mShowSplash = true;
        private static bool mIsMapsModuleLoaded = false;
        private static Dictionary<ERegisteredModules, IModulePlugin> mModuleList = new Dictionary<ERegisteredModules, IModulePlugin>(10);
        private static SqlConnectionManager mSqlConnMgr = new SqlConnectionManager();
        private static LicenseKey mLicenseKey = null;
        private static ReportsConfig mReports = null;
        private static TorlafenServers mServers = new TorlafenServers();
        private static PluginServices mPlugins = new PluginServices();
        private static long mApplicationToken = 0;

        private static int mStatusFormCount = 0;
        private static bool mStatusEngineOn = false;
        private static bool mStatusShortFrames = false;
        private static bool mStatusFrameDriver = false;
        private static bool mBlockDegeoInStatus = true;
        private static ushort? mGroupALLCheckedInForms = null;
        private static bool mIsDiagnosticMode = false;
        private static string mCurrentDBName = "";

        /// <summary>
        /// Kolumny tabelki zestawieniowej
        /// </summary>
        private static TableColumnSettings mTableColSettings = null;

        // Object used to convert string type to string.
        private static NumberFormatInfo mNfi = new CultureInfo("pl-PL", false).NumberFormat;

        //--------------------------
        // Format textu wyświetlanego przy degeolokalizacji (HTML)
        private static string mHTMLFormat = "";

        //--------------------------
        // Liczba linii wyświetlanego przy degeolokalizacji (HTML)
        private static int mHTMLLines = 0;

        //--------------------------
        // Format textu wyświetlanego przy degeolokalizacji (Text)
        private static string mTXTFormat = "";

        //--------------------------
        // Obiekt danych nawigacyjnych (obszary bez pun zostania + ulice)
        private static Torlafen.ExternMap.ExternMapDS mExternMDS = null;

        //--------------------------
        // Obiekt danych nawigacyjnych POI
        private static Torlafen.POI.ExternPoiDS mPoiDS = null;

        //----------------------
        // Skala czcionki zastosowana na ekranie w bieżącej instancji aplikacji
        private static ScreenFontScale mScreenFontScale = ScreenFontScale.Unknown;

        //-------------
        // Kolor tła programu
        private static Color mBackColor = Color.Yellow;

        //--------------
        // Czas bezczynności
        private static int mIdleTime = 0;

        //------------------------------
        // Nazwa systemu używana do komunikacji z serwerem WebService
        private static string mExternalSystemName = "";

        private static Version mOperationSystemVersion = null;

        private static string mRepSchemaDir = "";
        #endregion

    }
}
