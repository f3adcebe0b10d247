using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.Utils;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Report parameters that take workers by appointment (profession): all the selected workers
    /// (AllAppointments) or only those holding one of the checked appointments.
    /// </summary>
    public class WorkersTreeParamsObj : TTParamsObj
    {
        private bool mAllAppointments = true;
        private List<int> mAppointmentsList = new List<int>();

        public WorkersTreeParamsObj()
        {
        }

        public WorkersTreeParamsObj(WorkersTreeParamsObj obj) : base(obj)
        {
            mAllAppointments = obj.mAllAppointments;
            mAppointmentsList = new List<int>(obj.mAppointmentsList);
            ProfNames = obj.ProfNames;
        }

        public bool AllAppointments
        {
            get { return mAllAppointments; }
            set { mAllAppointments = value; }
        }

        public List<int> AppointmentsList
        {
            get { return mAppointmentsList; }
            set { mAppointmentsList = value ?? new List<int>(); }
        }

        /// <summary>The name the report panels use for AllAppointments.</summary>
        public bool AllWorkers
        {
            get { return AllAppointments; }
            set { AllAppointments = value; }
        }

        /// <summary>The name the report panels use for AppointmentsList (the checked professions).</summary>
        public List<int> ProfList
        {
            get { return AppointmentsList; }
            set { AppointmentsList = value; }
        }

        /// <summary>The names of the checked professions, as the report header shows them.</summary>
        public string ProfNames { get; set; }

        /// <summary>
        /// The workers of woList (woListStr is the same list as text) that the report takes: all
        /// of them with AllAppointments, else those holding one of the checked appointments. Null
        /// after a database error (logged).
        /// </summary>
        public List<int> GetLstWOsFromAppointments(List<int> woList, string woListStr)
        {
            if (woList == null)
                return null;
            if (mAllAppointments)
                return new List<int>(woList);

            HashSet<int> appointed = new HashSet<int>();
            SqlStmt stmt = null;
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;
                stmt = new SqlStmt(conn);
                stmt.InitQuery();
                stmt.Append("SELECT idUser, idAppointment FROM Workers WHERE idAppointment IS NOT NULL");
                stmt.PrepareQuery();
                stmt.Execute();
                while (stmt.Read())
                {
                    if (mAppointmentsList.Contains(stmt.GetSqlInt32(1).Value))
                        appointed.Add(stmt.GetSqlInt32(0).Value);
                }
                stmt.Close();
            }
            catch (SqlException e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                return null;
            }
            finally
            {
                if (stmt != null) stmt.Close();
                AGS.SqlConnMgr.Unlock(conn);
            }
            return woList.Where(id => appointed.Contains(id)).ToList();
        }

        public override void SerializeTTParamsObj(XMLDocSupport doc)
        {
            base.SerializeTTParamsObj(doc);
            doc.PutValue("/AllAppointments", mAllAppointments);
            doc.PutValue("/AppointmentsList", AGS.IntListToStr(mAppointmentsList));
        }

        public override void DeserializeTTParamsObj(XMLDocSupport doc)
        {
            base.DeserializeTTParamsObj(doc);
            mAllAppointments = doc.GetValue("/AllAppointments", true);
            mAppointmentsList = AGS.ParseIntegerCommaString(doc.GetValue("/AppointmentsList", "")).ToList();
        }
    }
}
