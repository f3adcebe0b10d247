/*
 * Holds the settings of a worker-based report: date range, report name, selected worker ids, a
 * report type flag set, a per-day flag array, two agreement ids with their check flags, and
 * several display switches. Serialize writes each setting to a fixed path in a "Params" XML
 * document, and Deserialize reads the same paths back. Both then hand the loader to
 * SerializeTTParamsObj or DeserializeTTParamsObj, so inherited settings travel in the same
 * document. The copy constructor duplicates the list and the array instead of sharing them.
 * GetPrivRoutesWorkers queries the database directly and uses none of the stored settings.
 */
using System;
using System.Collections.Generic;
using FentaTo.Log;
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FentaTo;
using System.Security.Cryptography;
using System.Xml.Xsl;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.Utils;
using FentaTo.Log;
using System.Collections.Concurrent;
namespace Torlafen.Kernel
{
    /// <summary>
    /// Параметры для отчета JpJs
    /// </summary>
    public class JpJsWoParamsObj : WorkersTreeParamsObj, IReportParameters
    {
        /// <summary>
        /// Both dates start at the moment of construction and are written and read with the PL
        /// variants of the loader calls.
        /// </summary>
        private DateTime mDateStart;
        private DateTime mDateStop;
        private String mRapName;

        /// <summary>
        /// Null until it is set or loaded. After a successful Deserialize it always holds a new
        /// list built from the stored comma string.
        /// </summary>
        private List<int> mWorkersList;
        /// <summary>
        /// Starts as Empty, so a new object has no report kind chosen until RepType is set or a
        /// stored value is loaded.
        /// </summary>
        private JpJsWoRepType mRepType;
        /// <summary>
        /// One flag per entry, stored through BoolTabToStr and read back through BoolTabFromStr. It
        /// is null until set or loaded.
        /// </summary>
        private bool[] mDays;

        /// <summary>
        /// Both start at -1 rather than 0. Deserialize replaces them with the stored values.
        /// </summary>
        private int mPrivateAgrId = -1;
        private int mBusinesAgrId = -1;

        /// <summary>
        /// These five flags have no initializer, so they start false in a new object.
        /// </summary>
        private bool mPrivateAgrChecked;
        private bool mBusinesAgrChecked;
        private bool mUnknownRoutesChecked;
        private bool mHighlightBusinessInFreeDay;
        private bool mShowAnonimDrive;
        /// <summary>
        /// These three flags default to true; the other flags default to false.
        /// </summary>
        private bool mHideEmptyDays = true;
        private bool mShowWorkersPrivRoutesAccess = true;
        private bool mShowWorkersPrivRoutesDenied = true;

        /// <summary>
        /// Values are bit flags and can be combined; Empty (0) means none is set.
        /// </summary>
        [Flags]
        public enum JpJsWoRepType
        {
            Empty = 0,
            Workers = 1,
            /// <summary>
            /// Flags combine bitwise: Workers | WorkersDays is 3, and Serialize stores that integer
            /// unchanged.
            /// </summary>
            WorkersDays = 2
        };

        /// <summary>
        /// WorkersList and Days stay null here, so WorkersList must be assigned before
        /// GetMainParameter is called.
        /// </summary>
        public JpJsWoParamsObj()
        {
            mDateStart = System.DateTime.Now;
            mDateStop = System.DateTime.Now;
            mWorkersList = null;
            mRepType = JpJsWoRepType.Empty;
            mDays = null;
        }

        /// <summary>
        /// The workers list is copied; a null source WorkersList stays null.
        /// </summary>
        public JpJsWoParamsObj(JpJsWoParamsObj obj)
            : base(obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mRapName = obj.mRapName;
            // A new list, so adding or removing ids on the copy leaves the source list unchanged.
            mWorkersList = obj.mWorkersList == null ? null : new List<int>(obj.mWorkersList);
            mRepType = obj.mRepType;
            // Array.Clone on a bool array gives an independent array, so toggling a day on the
            // copy does not change the source.
            mDays = obj.mDays == null ? null : (bool[])obj.mDays.Clone();
            mPrivateAgrId = obj.mPrivateAgrId;
            mBusinesAgrId = obj.mBusinesAgrId;
            mPrivateAgrChecked = obj.mPrivateAgrChecked;
            mBusinesAgrChecked = obj.mBusinesAgrChecked;
            mUnknownRoutesChecked = obj.mUnknownRoutesChecked;
            mHighlightBusinessInFreeDay = obj.mHighlightBusinessInFreeDay;
            mShowAnonimDrive = obj.mShowAnonimDrive;
            mHideEmptyDays = obj.mHideEmptyDays;
            mShowWorkersPrivRoutesAccess = obj.mShowWorkersPrivRoutesAccess;
            mShowWorkersPrivRoutesDenied = obj.mShowWorkersPrivRoutesDenied;
            // This auto-property has no backing field in this class, so it is copied through the
            // property itself.
            AddKmRateToRouteWithoutDescription = obj.AddKmRateToRouteWithoutDescription;
        }

        public DateTime DateStart
        {
            get { return mDateStart; }
            set { mDateStart = value; }
        }

        public DateTime DateStop
        {
            get { return mDateStop; }
            set { mDateStop = value; }
        }

        public String RapName
        {
            get { return mRapName; }
            set { mRapName = value; }
        }

        /// <summary>
        /// WorkersList must be non-null here, because the List constructor rejects null.
        /// </summary>
        public ReportMainParameter GetMainParameter()
        {
            // Marks the ids as workers for the report's main parameter, and the list is copied so
            // the caller cannot alter mWorkersList through it.
            return new ReportMainParameter() { Type = ERepMainParamType.Worker, ParamsList = new List<int>(mWorkersList) };
        }

        public string Serialize()
        {
            // The root name "Params" matches the one Deserialize creates, and InitDocument has to
            // run before any PutValue call.
            XMLDocSupport loader = new XMLDocSupport("Params");
            loader.InitDocument();

            loader.PutValuePL("/DateStart", mDateStart);
            loader.PutValuePL("/DateStop", mDateStop);
            loader.PutValue("/RapName", mRapName);
            // Workers are stored as one comma string, RepType as its integer value, and Days
            // through BoolTabToStr.
            loader.PutValue("/WorkersList", AGS.IntListToStr(mWorkersList));
            // The enum is stored as its integer value, so any combination of flags survives a
            // round trip.
            loader.PutValue("/RepType", (int)mRepType);
            loader.PutValue("/Days", AGS.BoolTabToStr(mDays));
            loader.PutValue("/PrivateAgrId", mPrivateAgrId);
            loader.PutValue("/BusinesAgrId", mBusinesAgrId);
            loader.PutValue("/PrivateAgrChecked", mPrivateAgrChecked);
            loader.PutValue("/BusinesAgrChecked", mBusinesAgrChecked);
            loader.PutValue("/UnknownRoutesChecked", mUnknownRoutesChecked);
            loader.PutValue("/HighlightBusinessInFreeDay", mHighlightBusinessInFreeDay);
            loader.PutValue("/ShowAnonimDrive", mShowAnonimDrive);
            loader.PutValue("/HideEmptyDays", mHideEmptyDays);
            loader.PutValue("/ShowWorkersPrivRoutesAccess", mShowWorkersPrivRoutesAccess);
            loader.PutValue("/ShowWorkersPrivRoutesDenied", mShowWorkersPrivRoutesDenied);
            
            // AddKmRateToRouteWithoutDescription is neither written here nor read in Deserialize.
            // It lives only in memory and is carried over by the copy constructor.
            SerializeTTParamsObj(loader);

            return loader.DocumentRootXML;
        }

        public void Deserialize(string xml)
        {
            // The paths read below must match the names Serialize writes exactly. A renamed path
            // on one side would leave that setting at the loader's default on load.
            XMLDocSupport loader = new XMLDocSupport("Params");
            loader.LoadXML(xml);
            mDateStart = loader.GetDateTime("/DateStart");
            mDateStop = loader.GetDateTime("/DateStop");
            mRapName = loader.GetString("/RapName");
            string workersIds = loader.GetString("/WorkersList");
            // ToList gives a fresh list, so the loaded ids are not tied to any collection the
            // parser might keep.
            mWorkersList = AGS.ParseIntegerCommaString(workersIds).ToList();
            // The fallback of 1 is the Workers value. The cast does not check that the stored
            // number is a defined flag combination.
            mRepType = (JpJsWoRepType)loader.GetValue("/RepType", 1);
            mDays = AGS.BoolTabFromStr(loader.GetString("/Days"));
            // The stored ids replace the -1 defaults. An object built from XML therefore never
            // keeps those defaults unless -1 itself was saved.
            mPrivateAgrId = loader.GetInt("/PrivateAgrId");
            mBusinesAgrId = loader.GetInt("/BusinesAgrId");
            mPrivateAgrChecked = loader.GetBool("/PrivateAgrChecked");
            mBusinesAgrChecked = loader.GetBool("/BusinesAgrChecked");
            mUnknownRoutesChecked = loader.GetBool("/UnknownRoutesChecked");
            mHighlightBusinessInFreeDay = loader.GetBool("/HighlightBusinessInFreeDay");
            mShowAnonimDrive = loader.GetBool("/ShowAnonimDrive");
            // The three flags that default to true in a new object take the stored value on load,
            // whatever it is.
            mHideEmptyDays = loader.GetBool("/HideEmptyDays");
            mShowWorkersPrivRoutesAccess = loader.GetBool("/ShowWorkersPrivRoutesAccess");
            mShowWorkersPrivRoutesDenied = loader.GetBool("/ShowWorkersPrivRoutesDenied");
            DeserializeTTParamsObj(loader);
        }

        public List<int> GetWorkersListFiltrByTags()
        {
            // The workers are passed both as a list and as a comma string. The result comes from
            // GetLstWOsFromAppointments and may differ from WorkersList itself.
            List<int> allWorkersList = GetLstWOsFromAppointments(mWorkersList, AGS.IntListToStr(mWorkersList));
            return allWorkersList;
        }

        /// <summary>
        /// Returns ids of workers with PrivRoutesPermission 1 that are not archived (archived NULL
        /// or 0). It returns an empty list when none match and null after logging an SqlException,
        /// so callers must handle both. It does not depend on this object's settings.
        /// </summary>
        public List<int> GetPrivRoutesWorkers()
        {
            List<int> res = new List<int>();
            SqlStmt stmt = null;
            try
            {
                // Runs on the shared AGS.SqlConn connection. Only SqlException is caught below, so
                // other exceptions reach the caller.
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append(" select idUser from Workers where PrivRoutesPermission = 1 " +
                    "and (archived IS NULL OR archived = 0) "
                    );
                stmt.PrepareQuery();
                stmt.Execute();
                while (stmt.Read())
                {
                    // The explicit cast from SqlInt32 throws SqlNullValueException on a NULL
                    // idUser. That exception is not an SqlException, so the catch block does not
                    // handle it.
                    res.Add((int)stmt.GetSqlInt32(0));
                }
                stmt.Close();
            }
            catch (SqlException e)
            {
                // On the error path stmt is closed here, and the finally block closes it again
                // before null is returned.
                if (stmt != null) stmt.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
                return null;
            }
            finally { if (stmt != null) { stmt.Close(); } }
            return res;
        }

        /// <summary>
        /// The setter keeps the caller's list by reference, so later edits to that list show up
        /// here and in Serialize.
        /// </summary>
        public List<int> WorkersList
        {
            get { return mWorkersList; }
            set { mWorkersList = value; }
        }

        /// <summary>
        /// Any integer can be stored here through a cast. Serialize writes it as an integer
        /// regardless of whether it is a defined flag combination.
        /// </summary>
        public JpJsWoRepType RepType
        {
            get { return mRepType; }
            set { mRepType = value; }
        }

        /// <summary>
        /// The caller's array is kept by reference, not copied, unlike in the copy constructor.
        /// </summary>
        public bool[] Days
        {
            get { return mDays; }
            set { mDays = value; }
        }

        /// <summary>
        /// The -1 default stays until set or loaded. Serialize writes whatever value is held,
        /// including -1.
        /// </summary>
        public int PrivateAgrId
        {
            get { return mPrivateAgrId; }
            set { mPrivateAgrId = value; }
        }

        public int BusinesAgrId
        {
            get { return mBusinesAgrId; }
            set { mBusinesAgrId = value; }
        }

        public bool BusinesAgrChecked
        {
            get { return mBusinesAgrChecked; }
            set { mBusinesAgrChecked = value; }
        }
        public bool PrivateAgrChecked
        {
            get { return mPrivateAgrChecked; }
            set { mPrivateAgrChecked = value; }
        }

        public bool UnknownRoutesChecked
        {
            get { return mUnknownRoutesChecked; }
            set { mUnknownRoutesChecked = value; }
        }

        public bool HighlightBusinessInFreeDay
        {
            get { return mHighlightBusinessInFreeDay; }
            set { mHighlightBusinessInFreeDay = value; }
        }

        public bool ShowAnonimDrive
        {
            get { return mShowAnonimDrive; }
            set { mShowAnonimDrive = value; }
        }

        /// <summary>
        /// Скрывать дни без данных
        /// </summary>
        public bool HideEmptyDays
        {
            get { return mHideEmptyDays; }
            set { mHideEmptyDays = value; }
        }

        /// <summary>
        /// Показывать доступные сотрудникам частные поездки
        /// </summary>
        public bool ShowWorkersPrivRoutesAccess
        {
            get { return mShowWorkersPrivRoutesAccess; }
            set { mShowWorkersPrivRoutesAccess = value; }
        }

        /// <summary>
        /// Показывать запрещенные сотрудникам частные поездки
        /// </summary>
        public bool ShowWorkersPrivRoutesDenied
        {
            get { return mShowWorkersPrivRoutesDenied; }
            set { mShowWorkersPrivRoutesDenied = value; }
        }

        /// <summary>
        /// Add km rate to nonworking route without description
        /// </summary>
        public bool AddKmRateToRouteWithoutDescription { get; set; }

        /// <summary>
        /// Splits on commas, skips empty pieces and parses each piece with bool.Parse, which
        /// ignores case. "true,,False" gives [true, false], and any other word throws
        /// FormatException.
        /// </summary>
        private bool[] StrToBoolArray(string input)
        {
            return input.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => bool.Parse(s)).ToArray();
        }

    }
}
