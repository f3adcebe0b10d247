/*
 * Holds one automatic mail-report configuration: report symbol, serialized report parameters,
 * schedule, attachment format and assigned workers. GetList and GetListExtra read MailReports rows
 * into new instances and restore the schedule fields by assigning the stored period XML to
 * PeriodXml. Add and Del call the stored procedures addMailReport and delMailReport through the
 * shared connection from AGS and release it through AGS.SqlConnMgr. GetMainParameter uses
 * NewReportParams to pick a parameter object for the symbol, then loads ReportParamsXml into it.
 * RangeStr, AttTypeStr, RepName and GetImageNr derive display text and an image index from the
 * stored values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Torlafen.DataTypes;
using System.Data.SqlClient;
using Torlafen.LangTools;
using Torlafen.Utils;
using Torlafen.DBTools;
using System.Data;
using System.Xml;
using FentaTo.Log;
using Torlafen.Reports;


namespace Torlafen.Kernel
{
    public class AutoRepParams
    {
        /// <summary>
        /// mSendMode, mRange, mHourStart, mHourStop and mDayStart are stored in the database only
        /// as the PeriodXml document, not as separate columns.
        /// </summary>
        private ReportSendMode mSendMode;
        private ReportRange mRange;
        private List<int> mWorkersList = new List<int>();
        private int mHourStart;
        /// <summary>
        /// Hour bounds only appear in RangeStr for the HOURS range; mDayStart is used only for
        /// FIRST_DAY_OF_MONTH.
        /// </summary>
        private int mHourStop;
        private int mDayStart;
        private AttachmentType mAttType;
        private int mGenCounter;
        private String mRepSymbol;
        /// <summary>
        /// Stays null until set; GetMainParameter passes it as is to the parameter object's
        /// Deserialize.
        /// </summary>
        private String mReportParamsXml = null;
        private int mIdWorker;
        private int mIdUser;
        private int mIdMailReport;
        private DateTime mCreateDate;

        public AutoRepParams() {}

        /// <summary>
        /// The workers list is copied into a new List, so adding or removing workers on the copy
        /// leaves the source unchanged. WorkerName is not copied.
        /// </summary>
        public AutoRepParams(AutoRepParams p)
        {
            mIdMailReport       = p.IdMailReport;
            mIdWorker           = p.mIdWorker;
            mReportParamsXml    = p.mReportParamsXml;
            mIdUser             = p.mIdUser;
            mRepSymbol          = p.mRepSymbol;
            mAttType            = p.mAttType;
            mGenCounter         = p.mGenCounter;
            mCreateDate         = p.mCreateDate;
            mWorkersList        = new List<int>(p.mWorkersList);
            // The five schedule fields are copied by a round trip through the PeriodXml getter and
            // setter rather than one by one.
            PeriodXml = p.PeriodXml;
        }

        public string PeriodXml
        {
            get
            {
                // A fresh document with root "Period" is built on each read. Both enums are
                // written as their int values so that the setter can cast them back.
                XMLDocSupport doc = new XMLDocSupport("Period");
                doc.InitDocument();
                doc.PutValue("/ReportSendMode", (int)mSendMode);
                doc.PutValue("/ReportRange", (int)mRange);
                doc.PutValue("/HourStart", mHourStart);
                doc.PutValue("/HourStop", mHourStop);
                doc.PutValue("/DayStart", mDayStart);
                return doc.DocumentRootXML;
            }
            set
            {
                XMLDocSupport doc = new XMLDocSupport("Period");
                // An int with no matching enum member is cast as is; RangeStr then yields an empty
                // string and GetImageNr falls back to 0.
                doc.LoadXML(value);
                mSendMode = (ReportSendMode)doc.GetInt("/ReportSendMode");
                mRange = (ReportRange)doc.GetInt("/ReportRange");
                mHourStart = doc.GetInt("/HourStart");
                mHourStop = doc.GetInt("/HourStop");
                mDayStart = doc.GetInt("/DayStart");
            }
        }

        public string ReportParamsXml
        {
            get { return mReportParamsXml; }
            set { mReportParamsXml = value; }
        }

        public String RepSymbol
        {
           get { return mRepSymbol; }
           set { mRepSymbol = value; }
        }

        public ReportSendMode SendMode
        {
            get { return mSendMode; }
            set { mSendMode = value; }
        }

        public ReportRange Range
        {
            get { return mRange; }
            set { mRange = value; }
        }

        public List<int> WorkersList
        {
            get { return mWorkersList; }
            set { mWorkersList = value; }
        }

        public AttachmentType AttType
        {
            get { return mAttType; }
            set { mAttType = value; }
        }

        /// <summary>
        /// Treats AttachmentType as flags. For example, PDF|XLS gives "Pdf, Xls", XLS alone gives
        /// "Xls", and neither flag gives "".
        /// </summary>
        public string AttTypeStr
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                if ((mAttType & AttachmentType.PDF) > 0)
                {
                    sb.Append("Pdf");
                }

                if ((mAttType & AttachmentType.XLS) > 0)
                {
                    // The separator is added only when "Pdf" was already written, so a single
                    // format never starts with a comma.
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }

                    sb.Append("Xls");
                }

                return sb.ToString();
            }
        }

        public int HourStart
        {
            get { return mHourStart; }
            set { mHourStart = value; }
        }

        public int HourStop
        {
            get { return mHourStop; }
            set { mHourStop = value; }
        }

        public int DayStart
        {
            get { return mDayStart; }
            set { mDayStart = value; }
        }

        public int GenCounter
        {
            get { return mGenCounter; }
            set { mGenCounter = value; }
        }

        public DateTime CreateDate
        {
            get { return mCreateDate; }
            set { mCreateDate = value; }
        }

        public int IdWorker
        {
            get { return mIdWorker; }
            set { mIdWorker = value; }
        }

        public string WorkerName { get; set; }

        public int IdUser
        {
            get { return mIdUser; }
            set { mIdUser = value; }
        }

        public int IdMailReport
        {
            get { return mIdMailReport; }
            set { mIdMailReport = value; }
        }

        public string RepName
        {
            // The symbol is trimmed before the form lookup, and the form's Title is returned. A
            // null RepSymbol throws here.
            get { return AGS.GetFormByName(RepSymbol.Trim()).Title; }
        }

        /// <summary>
        /// Localized description of the schedule. HOURS fills the format with mHourStart and
        /// mHourStop (e.g. 8 and 16); FIRST_DAY_OF_MONTH fills it with mDayStart. Any other value
        /// gives "".
        /// </summary>
        public string RangeStr
        {
            get
            {
                StringBuilder sb = new StringBuilder("");

                switch (Range)
                {
                    case ReportRange.ALL:
                        sb.Append(LC.Localizer["CardFiles.RRAllDay"]);
                        break;

                    case ReportRange.HOURS:
                        sb.AppendFormat(LC.Localizer["CardFiles.RRHours"], mHourStart, mHourStop);
                        break;

                    case ReportRange.WEEK:
                        sb.Append(LC.Localizer["CardFiles.RRWeek"]);
                        break;

                    case ReportRange.WORK_DAYS_OF_WEEK:
                        sb.Append(LC.Localizer["CardFiles.RRWorkDaysWeek"]);
                        break;

                    case ReportRange.WEEKEND:
                        sb.Append(LC.Localizer["CardFiles.RRWeekEnd"]);
                        break;

                    case ReportRange.FIRST_DAY_OF_MONTH:
                        sb.AppendFormat(LC.Localizer["CardFiles.RRFirstDayOfMonth"], mDayStart);
                        break;
                }

                return sb.ToString();
            }
        }

        public static List<AutoRepParams> GetList(bool showAll, int idUser)
        {
            List<AutoRepParams> returnList = new List<AutoRepParams>();

            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();

                stmt.Append(" SELECT mr.idMailReport, rel.idWorker, mr.idUser, mr.symbol, mr.period, mr.reportParams, mr.format, mr.genCounter, mr.createDate ");
                stmt.Append(" FROM MailReports mr, RelWorkersMailReport rel  ");
                stmt.Append(" WHERE mr.idMailReport = rel.idMailReport ");

                if (!showAll)
                {
                    // The filter is appended only together with its parameter, so the SQL and the
                    // parameter list stay in step.
                    stmt.Append(" AND rel.idWorker = @idWorker ");
                    stmt.AddParameter("@idWorker", SqlDbType.Int, idUser);
                }

                stmt.PrepareQuery();
                stmt.Execute();

                while (stmt.Read())
                {
                    AutoRepParams params_ = new AutoRepParams();
                    params_.IdMailReport = stmt.GetInt32(0);
                    params_.IdWorker = stmt.GetInt32(1);
                    // A NULL idUser column becomes -1 instead of throwing.
                    params_.IdUser = (stmt.IsNull(2) ? -1 : stmt.GetInt32(2));
                    params_.RepSymbol = stmt.GetString(3);
                    params_.PeriodXml = stmt.GetXmlString(4, "");
                    params_.ReportParamsXml = stmt.GetXmlString(5, "");
                    // The format column is read as one byte and cast to the flags enum; Add writes
                    // it back the same way as a TinyInt.
                    params_.AttType = (AttachmentType)stmt.GetInt8(6);

                    params_.GenCounter = stmt.GetInt32(7);
                    params_.CreateDate = stmt.GetDateTime(8);

                    returnList.Add(params_);
                }

                stmt.Close();
            }
            catch (SqlException e)
            {
                if (stmt != null) stmt.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                return null;
            }
            finally
            {
                if (stmt != null) stmt.Close();
            }

            return returnList;
        }

        /// <summary>
        /// Returns one object per MailReports row, whatever its worker links. IdWorker is always -1
        /// here because the query selects the literal -1. Unlike GetList, idUser is read without a
        /// NULL check.
        /// </summary>
        public static List<AutoRepParams> GetListExtra()
        {
            List<AutoRepParams> returnList = new List<AutoRepParams>();

            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();

                stmt.Append(" SELECT mr.idMailReport, -1, mr.idUser, mr.symbol, mr.period, mr.reportParams, mr.format, mr.genCounter, mr.createDate ");
                stmt.Append(" FROM MailReports mr ");
                stmt.PrepareQuery();
                stmt.Execute();

                while (stmt.Read())
                {
                    AutoRepParams params_ = new AutoRepParams();
                    params_.IdMailReport = stmt.GetInt32(0);
                    params_.IdWorker = stmt.GetInt32(1);
                    params_.IdUser = stmt.GetInt32(2);
                    params_.RepSymbol = stmt.GetString(3);
                    params_.PeriodXml = stmt.GetXmlString(4, "");
                    params_.ReportParamsXml = stmt.GetXmlString(5, "");
                    params_.AttType = (AttachmentType)stmt.GetInt8(6);
                    params_.GenCounter = stmt.GetInt32(7);
                    params_.CreateDate = stmt.GetDateTime(8);
                    returnList.Add(params_);
                }

                stmt.Close();
            }
            catch (SqlException e)
            {
                if (stmt != null) stmt.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                return null;
            }
            finally
            {
                if (stmt != null) stmt.Close();
            }

            return returnList;
        }

        public static void AddedRepMessageBox(AutoRepParams p)
        {
            TorlafenMessageBox.Show(
                String.Format(LC.Localizer["StdReports.ConfigAutoRepOK"], p.RangeStr, p.RepName),
                LC.Localizer["Messages.Info"],
                MessageBoxButtons.OK,
                MessageBoxIconA.Correct
                );
        }

        /// <summary>
        /// Dodaje parametry raportu do bazy
        /// </summary>
        public static int Add(AutoRepParams p)
        {
            // Stays -1 when the stored procedure throws a SqlException, so callers can tell a
            // failed insert from a new id.
            int ret = -1;

            SqlConnection conn = null;

            try
            {
                conn = AGS.SqlConn;
                // The worker ids go to the procedure as a table-valued parameter of type
                // dbo.IdsType, one row per worker.
                DataTable metaFunctionIdList = CreateDataTable(p.WorkersList);

                SqlCommand command = conn.CreateCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "addMailReport";

                // The new report id comes back as the procedure's return value. It is read later
                // through Parameters[0], so this parameter must stay the first one added.
                command.Parameters.Add("@idMailReport", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
                SqlParameter param3 = command.Parameters.AddWithValue("@ids", metaFunctionIdList);
                param3.SqlDbType = System.Data.SqlDbType.Structured;
                param3.TypeName = "dbo.IdsType";
                // The owner is always the logged-in global user, not p.IdUser.
                command.Parameters.Add("@idUser", SqlDbType.Int).Value = AGS.Glob.User.IdDbUser;
                // The NChar size is the symbol's own length, so the whole symbol is sent with no
                // padding added here.
                command.Parameters.Add("@symbol", SqlDbType.NChar, p.RepSymbol.Length).Value = p.RepSymbol;
                command.Parameters.Add("@period", SqlDbType.Xml).Value = p.PeriodXml;
                command.Parameters.Add("@reportParams", SqlDbType.Xml).Value = p.ReportParamsXml;
                command.Parameters.Add("@format", SqlDbType.TinyInt).Value = (byte)p.AttType;
                command.ExecuteNonQuery();

                ret = (int)command.Parameters[0].Value;
            }
            catch (SqlException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
            }
            finally
            {
                // Runs on success and on failure, so the connection taken from AGS.SqlConn is
                // always handed back to the connection manager.
                AGS.SqlConnMgr.Unlock(conn);
            }

            return ret;
        }


        /// <summary>
        /// Usuwa powiązanie raportu automatycznego z pracownikiem
        /// </summary>
        public static bool Del(int idMailReport, int idWorker)
        {
            // Starts true and turns false only on a SqlException. It removes one worker's link to
            // one report and does not report whether any row matched.
            bool ret = true;

            SqlConnection conn = null;

            try
            {
                conn = AGS.SqlConn;

                SqlCommand command = conn.CreateCommand();
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "delMailReport";
                command.Parameters.Add("@idMailReport", SqlDbType.Int).Value = idMailReport;
                command.Parameters.Add("@idWorker", SqlDbType.Int).Value = idWorker;
                command.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                ret = false;
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(conn);
            }

            return ret;
        }

        /// <summary>
        /// Builds the single-column "ObjectId" table that dbo.IdsType expects. Duplicate ids are
        /// kept, and an empty list gives an empty table.
        /// </summary>
        public static DataTable CreateDataTable(List<int> workersList)
        {
            DataTable metaFunctionIdList = new DataTable();
            metaFunctionIdList.Columns.Add("ObjectId", typeof(int));

            foreach (int id in workersList)
            {
                metaFunctionIdList.Rows.Add(new object[] { id });
            }

            return metaFunctionIdList;
        }

        /// <summary>
        /// Groups ranges for display: 0 for daily ranges (ALL, HOURS), 1 for weekly ones (WEEK,
        /// WORK_DAYS_OF_WEEK, WEEKEND), 2 for FIRST_DAY_OF_MONTH. Any other value falls back to 0.
        /// </summary>
        public int GetImageNr()
        {
            switch (Range)
            {
                case ReportRange.ALL:
                case ReportRange.HOURS:
                    return 0;

                case ReportRange.WEEK:
                case ReportRange.WORK_DAYS_OF_WEEK:
                case ReportRange.WEEKEND:
                    return 1;

                case ReportRange.FIRST_DAY_OF_MONTH:
                    return 2;

            }

            return 0;
        }

        /// <summary>
        /// Konstruktor parametrów na podstawie parametrów raportu
        /// </summary>
        public ReportMainParameter GetMainParameter()
        {
            // The symbol is trimmed and upper-cased first, because NewReportParams compares
            // exactly against upper-case literals. For example, " rslot_po" still maps to
            // RslotPoParamsObj.
            IReportParameters obj = NewReportParams(this.mRepSymbol.Trim().ToUpper());

            if (obj == null)
            {
                Logs.Log(Logs.LogLevel.Error, "Nie utworzono parametrów raportu {0}. Uzupełnij funkcję NewReportParams (AutoRepParams.cs) ", this.mRepSymbol);
                return null;
            }

            ReportMainParameter mainParam = null;
            
            try
            {
                // Any exception from Deserialize or from the parameter object's GetMainParameter
                // is logged and turns into a null result.
                obj.Deserialize(this.mReportParamsXml);
                mainParam = obj.GetMainParameter();
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return null;
            }

            return mainParam;
        }


        /// <summary>
        /// Fixed lookup from report symbol to a new parameter object. A symbol with no branch here
        /// returns null and is logged, which makes GetMainParameter return null as well.
        /// </summary>
        private IReportParameters NewReportParams(string symbol)
        {
            IReportParameters ret = null;

            if (symbol.Equals("RSLOT_PO")) 
            {
                ret = new RslotPoParamsObj();
            }
            else if (symbol.Equals("RSCP_KPO"))
            {
                ret = new RscpKpoParamsObj();
            }
            else if (symbol.Equals("RZZP_PO"))
            {
                ret = new RzzpPoParamsObj();
            }
            else if (symbol.Equals("RZTZ_PO"))
            {
                ret = new RztzPoParamsObj();
            }
            else if (symbol.Equals("RSLPO_PO"))
            {
                ret = new RslpoPoParamsObj();
            }
            else if (symbol.Equals("EPP_PO"))
            {
                ret = new EppPoParamsObj();
            }
            else if (symbol.Equals("FUELALL_POL"))
            {
                ret = new FuelAllPolParamsObj();
            }
            else if (symbol.Equals("RAS_PO"))
            {
                ret = new RasPoParamsObj();
            }
            else if (symbol.Equals("RAZ_PO"))
            {
                ret = new RazPoParamsObj();
            }
            else if (symbol.Equals("SYLETEC_R1"))
            {
                ret = new SyletecR1ParamsObj();
            }
            else if (symbol.Equals("LORDALIN"))
            {
                ret = new LordalinParamsObj();
            }
            else if (symbol.Equals("RZMP_PO"))
            {
                ret = new RzmpPoParamsObj();
            }
            else if (symbol.Equals("RSDP_PO"))
            {
                ret = new RsdpPoParamsObj();
            }
            else if (symbol.Equals("ECO_CUP"))
            {
                ret = new EcoCupParamsObj();
            }
            else if (symbol.Equals("RZPP_ME"))
            {
                ret = new RzppMEParamsObj();
            }
            else if (symbol.Equals("ZT_PO"))
            {
                ret = new Torlafen.Kernel.CommonClasses.ReportParameters.ParamsObj.ZtPoParamsObj();
            }
            else if (symbol.Equals("RDTP_PO"))
            {
                ret = new Torlafen.Kernel.CommonClasses.ReportParameters.ParamsObj.RdtpPoParamsObj();
            }
            else if (symbol.Equals("JPJS_WO"))
            {
                ret = new JpJsWoParamsObj();
            }

            // A null result means no branch matched.
            if (ret == null)
            {
                Logs.Log(Logs.LogLevel.Error, "<<<< NewReportParams() zwróciła null. Nieobsłużony raport:{0}", symbol);
            }

            return ret;
        }
    }
}
