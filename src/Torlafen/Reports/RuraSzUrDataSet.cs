/*
 * Builds a report of past report generations by one database user. ReadData loads rows from
 * ReportsStats whose start lies between the two parameter dates, optionally for one form only,
 * into EntryTable. Recalculate turns each of those rows into one ResultTable row, adding the
 * report's title and unique name and formatting the three times as local-time text. ReadData must
 * run before Recalculate, because ReadData fills both EntryTable and the form lookup that
 * Recalculate reads.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Kernel;
using FentaTo.Log;
using Torlafen.Plugins;
using System.Data.SqlClient;

#endregion

namespace Torlafen.Reports
{
    /// <summary>
    /// Dane raportu generowania raportów przez użytkownika
    /// </summary>
    public class RuraSzUrDataSet : ReportDataSet
    {
        #region Champs

        /// <summary>
        /// Holds a copy of the object given to Parameters. ReadData reads the user id, both dates
        /// and the form id from it, so Parameters must be set before ReadData.
        /// </summary>
        private RuraSzUrParamsObj mParam;

        #endregion

        /// <summary>
        /// Maps a form's IdObject to its FormInfo. InitAllRepList rebuilds it on every ReadData,
        /// and Recalculate uses it to name each row's report.
        /// </summary>
        private Dictionary<int, FormInfo> mDict = new Dictionary<int,FormInfo>();

        #region Constructors

        /// <summary>
        /// ResultTable keeps the three times as formatted strings and the ids and durations as
        /// Int32.
        /// </summary>
        public RuraSzUrDataSet() 
        {
            AddColumn(ResultTable,"RepName",Type.GetType("System.String"));
            AddColumn(ResultTable,"RepSymbol",Type.GetType("System.String"));
            AddColumn(ResultTable,"GenStart",Type.GetType("System.String"));
            AddColumn(ResultTable,"IdForm",Type.GetType("System.Int32"));
            AddColumn(ResultTable,"GenTime",Type.GetType("System.Int32"));
            AddColumn(ResultTable,"PeriodStart",Type.GetType("System.String"));
            AddColumn(ResultTable,"PeriodStop",Type.GetType("System.String"));
            AddColumn(ResultTable,"Period",Type.GetType("System.Int32"));
        }

        #endregion



        #region Public Methods

        /// <summary>
        /// Ustawienie odwolania do parametrow typu <see cref="RuraSzUrParamsObj"/> - parametry raportu.
        /// </summary>
        public override Torlafen.Kernel.IReportParameters Parameters
        {
            set
            {
                // The value is copied through the copy constructor, so later edits in the
                // parameter panel do not change this report. A value of any other type fails the
                // cast with InvalidCastException.
                mParam = new RuraSzUrParamsObj((RuraSzUrParamsObj)value);
            }
            get
            {
                return mParam;
            }
        }
        public override bool ReadData()
        {
            // The lookup is refreshed before the query so that Recalculate can name forms from any
            // module loaded at that moment.
            InitAllRepList();
            SqlStmt query = null;
            try
            {
                query = new SqlStmt(AGS.SqlConn);
                query.InitQuery();
                         query.Append(@" SELECT idForm AS IdForm, ");
                         query.Append(@"        start AS GenStart, ");
                         query.Append(@"        genTime AS GenTime, ");
                         query.Append(@"        fromTime AS PeriodStart, ");
                         query.Append(@"        toTime AS PeriodStop, ");
                         // Period is the requested period in whole seconds: a fromTime of 10:00:00
                         // and a toTime of 11:30:00 give 5400.
                         query.Append(@"        DATEDIFF(second, fromTime, toTime) AS Period ");
                         query.Append(@" FROM ReportsStats ");
                         query.Append(@" WHERE  idDBUser = @dBUser ");
                 // BETWEEN includes both ends, so a generation that started exactly at DateStop is
                 // included.
                 query.Append(@" AND start BETWEEN @start AND @stop ");
                // An IdForm of 0 or less, such as the default -1, means every report. The
                // parameter is added under the same test, so @idForm exists only when the query
                // names it.
                if (mParam.IdForm>0)
                    query.Append(@" AND idForm = @idForm ");
                 query.Append(@" ORDER BY start ");    
                 query.AddParameter("@dBUser", SqlDbType.Int, mParam.IdDBUser);
                 query.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                 query.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                 if (mParam.IdForm > 0)
                     query.AddParameter("@idForm", SqlDbType.Int, mParam.IdForm);
                query.PrepareQuery();
                EntryTable.Load(query.Execute());
                RowsFetched = EntryTable.Rows.Count;
                query.Close();
            }
            catch (SqlException e)
            {
                if (query != null)
                    query.Close();
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message,
                  LC.Localizer["Messages.SqlError"],
                  MessageBoxButtons.OK, MessageBoxIconA.Error);
                // After a SQL error the query is closed, the error is logged and shown, and false
                // is returned without calling base.ReadData.
                return false;
            }
            finally
            {
                if (query != null)
                    query.Close();
            }
            return base.ReadData();
        }

        public override bool Recalculate()
        {
            UseResultTable = true;
            foreach(DataRow row in EntryTable.Rows)
            {
                DataRow newrow = ResultTable.NewRow();
                // The cast needs IdForm to be a non-null int in every loaded row.
                int idform = (int)row["IdForm"];
                // An IdForm with no loaded Generic or Report form leaves the name and symbol empty.
                FormInfo frm;
                if (mDict.TryGetValue(idform, out frm))
                {
                    newrow["RepName"] = frm.Title;
                    newrow["RepSymbol"] = frm.UniqName;
                }
                newrow["IdForm"] = row["IdForm"];
                newrow["GenTime"] = row["GenTime"];
                DateTime start = (DateTime)row["PeriodStart"];
                DateTime stop = (DateTime)row["PeriodStop"];
                DateTime gstart = (DateTime)row["GenStart"];
                // ToLocalTime treats a DateTime of Unspecified kind as UTC. A stored 08:00:00
                // therefore shows as 10:00:00 in a UTC+2 zone.
                newrow["GenStart"] = gstart.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"); 
                newrow["PeriodStart"] = start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                newrow["PeriodStop"] = stop.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");
                newrow["Period"] = row["Period"];
                ResultTable.Rows.Add(newrow);
            }
            // Each entry row gives exactly one result row, so this count matches the number of
            // rows loaded.
            RowsFetched = ResultTable.Rows.Count;
            return true;
        }
        #endregion
        /// <summary>
        /// Collects every Generic and Report form of every loaded module plugin, keyed by IdObject
        /// cast to int. A second form with the same IdObject makes Add throw ArgumentException.
        /// </summary>
        private void InitAllRepList()
        {
            mDict.Clear();
            foreach (Torlafen.Plugins.IModulePlugin p in AGS.Glob.ModuleList.Values)
            {
                foreach(FormInfo info in p.Forms)
                {
                    if(info.FormType == EFormType.Generic ||
                        info.FormType == EFormType.Report)
                    {
                        mDict.Add((int)info.IdObject, info);
                    }
                }
            }
        }
    }
}
