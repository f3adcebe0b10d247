/*
 * Collects field changes as description/old/new text rows, stamps them with the current user's
 * identity, machine, platform and UTC time, and stores them through the stored procedure
 * addAuditTrail. Rows reach ParamList either as a whole list or through the AddParam overloads,
 * which format dates, ints and bools as text. DTParams turns ParamList into a table-valued
 * parameter on each read. AddAuditTrail borrows AGS.SqlConn and hands it back through
 * AGS.SqlConnMgr.Unlock. On success it logs the stored rows as XML; on an SqlException it logs the
 * error and shows a message box.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;
using Torlafen.LangTools;
using FentaTo.Log;
using Torlafen.Kernel;

namespace Torlafen.Devices
{
    public class AuditTrail
    {
        public int Id;
        public int? IdUser;
        public int? IdMeasureObject;
        /// <summary>
        /// Stays MinValue only when the private constructor path is given MinValue; the public
        /// default constructor replaces it with DateTime.UtcNow.
        /// </summary>
        public DateTime Date = DateTime.MinValue;
        public string MachineName = "";
        public string WorkerName = "";
        public string UserName = "";
        public string Platform = "";
        public string ApplicationAndVersion = "";

        /// <summary>
        /// Builds a new table on every read, so it always reflects ParamList at that moment. A null
        /// or empty list yields null, which AddAuditTrail takes as nothing to store. Values are
        /// added to each row in the same order as the three columns.
        /// </summary>
        public DataTable DTParams
        {
            get
            {
                if (ParamList == null || ParamList.Count <= 0)
                    return null;
                DataTable dt = new DataTable("AuditTrail");
                dt.Columns.Add("Description", typeof(string));
                dt.Columns.Add("ValueOld", typeof(string));
                dt.Columns.Add("ValueNew", typeof(string));
                foreach (AuditTrailParam atp in ParamList)
                    dt.Rows.Add(atp.Description, atp.ValueOld, atp.ValueNew);
                return dt;
            }
        }
        public List<AuditTrailParam> ParamList = new List<AuditTrailParam>();

        /// <summary>
        /// Takes the identity from the logged-in user in AGS.Glob.User; WorkerName is first name, a
        /// space, then last name.
        /// </summary>
        public AuditTrail()
        {
            IdUser = AGS.Glob.User.IdDbUser;
            WorkerName = String.Format("{0} {1}", AGS.Glob.User.Name, AGS.Glob.User.LastName);
            UserName = AGS.Glob.User.Login;
            Date = DateTime.UtcNow;
            MachineName = AGS.ComputerName;
            Platform = AGS.Platform;
            ApplicationAndVersion = AGS.ApplicationAndVersion;
        }
        /// <summary>
        /// The given list replaces the empty default list, so later AddParam calls append to the
        /// caller's list object.
        /// </summary>
        public AuditTrail(int? idMO, List<AuditTrailParam> list)
            : this()
        {
            this.IdMeasureObject = idMO;
            this.ParamList = list;
        }
        /// <summary>
        /// Does not chain to the default constructor, so every identity field comes from the
        /// arguments and not from the current user, and ParamList stays the empty default.
        /// </summary>
        private AuditTrail(int? idUser, int? idMO, DateTime dt, string machineName, string workerName,
            string userName, string platform, string applicationAndVersion)
        {
            this.IdUser = idUser;
            this.IdMeasureObject = idMO;
            this.Date = dt;
            this.MachineName = machineName;
            this.WorkerName = workerName;
            this.UserName = userName;
            this.Platform = platform;
            this.ApplicationAndVersion = applicationAndVersion;
        }
        /// <summary>
        /// Builds a record for an explicit user and machine with exactly one change row already in
        /// ParamList.
        /// </summary>
        public AuditTrail(int? idUser, int? idMO, DateTime dt, string desc, string vOld, string vNew,
            string machineName, string workerName, string userName, string platform, string applicationAndVersion)
            : this(idUser, idMO, dt, machineName, workerName, userName, platform, applicationAndVersion)
        {
            AddParam(desc, vOld, vNew);
        }
        /// <summary>
        /// Returns false without opening a command when there are no rows. Returns true only when
        /// the procedure reports at least one affected row.
        /// </summary>
        public bool AddAuditTrail()
        {
            DataTable dtparams = DTParams;
            if (dtparams == null)
                return false;
            // The connection is taken before the try block so that the finally block can unlock it
            // on every exit path, including the plain false return.
            SqlConnection con = AGS.SqlConn;
            try
            {
                SqlCommand cmd = con.CreateCommand();
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.CommandText = "addAuditTrail";
                // A user without a database id is sent as DBNull rather than a number.
                cmd.Parameters.Add("@IdUser", SqlDbType.Int).Value = (IdUser.HasValue ? (object)IdUser.Value : DBNull.Value);
                // A null IdMeasureObject is passed as DBNull,
                // like IdUser.
                cmd.Parameters.Add("@IdMeasureObject", SqlDbType.Int).Value = (IdMeasureObject.HasValue ? (object)IdMeasureObject.Value : DBNull.Value);
                cmd.Parameters.Add("@Date", SqlDbType.DateTime).Value = Date;
                cmd.Parameters.Add("@MachineName", SqlDbType.NChar).Value = MachineName;
                cmd.Parameters.Add("@WorkerName", SqlDbType.NChar).Value = WorkerName;
                cmd.Parameters.Add("@UserName", SqlDbType.NChar).Value = UserName;
                cmd.Parameters.Add("@Platform", SqlDbType.NChar).Value = Platform;
                cmd.Parameters.Add("@ApplicationAndVersion", SqlDbType.NChar).Value = ApplicationAndVersion;
                // Structured sends the DataTable as a table-valued parameter, one row per change.
                cmd.Parameters.AddWithValue("@DTparams", dtparams).SqlDbType = SqlDbType.Structured;

                if (cmd.ExecuteNonQuery() > 0)
                {
                    using (System.IO.StringWriter textWriter = new System.IO.StringWriter())
                    {
                        // The same table is written out as XML so that the log holds the exact
                        // rows that were stored.
                        dtparams.WriteXml(textWriter);
                        string xml = textWriter.ToString();
                        // In the log text a missing IdUser shows as -1, while a missing
                        // IdMeasureObject formats as an empty string.
                        string info = string.Format("Zmiany w kartotece pojazdu: IdUser:{0},  IdMeasureObject:{1},  Date:{2}," +
                                " MachineName:{3},  WorkerName:{4},  UserName:{5},  Platform:{6},  ApplicationAndVersion:{7},{8}xml:{9}",
                                 IdUser.HasValue ? IdUser.Value : -1, IdMeasureObject, Date, MachineName, WorkerName, UserName, Platform,
                                 ApplicationAndVersion, Environment.NewLine, xml);
                        Logs.Log(Logs.LogLevel.Information, info);
                    }
                    return true;
                }
                return false;
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(con);
            }
        }

        public void AddParam(string desc, string vOld, string vNew)
        {
            ParamList.Add(new AuditTrailParam(desc, vOld, vNew));
        }
        /// <summary>
        /// Each date overload passes both values through the matching GetDate, so a null or missing
        /// date is recorded as an empty string.
        /// </summary>
        public void AddParam(string desc, SqlDateTime vOld, SqlDateTime vNew)
        {
            ParamList.Add(new AuditTrailParam(desc, GetDate(vOld), GetDate(vNew)));
        }
        public void AddParam(string desc, DateTime? vOld, DateTime? vNew)
        {
            ParamList.Add(new AuditTrailParam(desc, GetDate(vOld), GetDate(vNew)));
        }
        public void AddParam(string desc, DateTime vOld, DateTime vNew)
        {
            ParamList.Add(new AuditTrailParam(desc, GetDate(vOld), GetDate(vNew)));
        }
        public void AddParam(string desc, int? vOld, int? vNew)
        {
            ParamList.Add(new AuditTrailParam(desc, GetStr(vOld), GetStr(vNew)));
        }
        public void AddParam(string desc, bool? vOld, bool? vNew)
        {
            ParamList.Add(new AuditTrailParam(desc, GetStr(vOld), GetStr(vNew)));
        }

        public string GetDate(SqlDateTime dt)
        {
            if (!dt.IsNull)
                return GetDate(dt.Value);
            return "";
        }
        public string GetDate(DateTime? dt)
        {
            if (!dt.HasValue)
                return "";
            return GetDate(dt.Value);
        }
        public string GetDate(DateTime dt)
        {
            // Produces a 24-hour, zero-padded form, yyyy-MM-dd HH:mm:ss; a time of 9:05:03 pm
            // becomes 21:05:03.
            return String.Format("{0:yyyy}-{0:MM}-{0:dd} {0:HH}:{0:mm}:{0:ss}", dt);
        }
        /// <summary>
        /// A null int becomes an empty string, so a value being cleared is recorded as a number
        /// changing to "".
        /// </summary>
        public string GetStr(int? value)
        {
            if (!value.HasValue)
                return "";
            return value.Value.ToString();
        }
        /// <summary>
        /// Null and false both give "nie" and only true gives "tak", so a change from null to false
        /// produces identical old and new text.
        /// </summary>
        public string GetStr(bool? value)
        {
            if (!value.HasValue || value.Value == false)
                return "nie";
            return "tak";
        }
    }
}
