/*
 * Collects report generation statistics for one date range and turns them into one table row and
 * one chart row per report. ReadData first rebuilds mDict from the report forms that the loaded
 * plugins declare, then loads the grouped query result into EntryTable. Recalculate must run after
 * ReadData, because it joins those query rows against mDict by form id and empties the dictionary
 * as it goes. Reports with no generations in the range still appear, with zero counts and times,
 * and ChartTable mirrors the symbol and count columns of ResultTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Plugins;
using FentaTo.Log;

namespace Torlafen.Reports
{
    /// <summary>
    /// Report usage statistics - serves as functional part of report, that can be 
    /// operated "from outside" - to do things like fetching data, recalculation of
    /// data and accumulating it.
    /// </summary>
    public class RuraRDataSet : ReportDataSet
    {

        /// <summary>
        /// Private copy of the parameters. Only DateStart and DateStop are read, as the query's
        /// time range.
        /// </summary>
        private RuraRParamsObj mParam;
        /// <summary>
        /// Maps form id to form description for every report known to the plugins. InitAllRepList
        /// fills it and Recalculate removes entries as they are matched.
        /// </summary>
        Dictionary<int, FormInfo> mDict = new Dictionary<int, FormInfo>();
        /// <summary>
        /// ResultTable holds the joined rows ready for display, while ChartTable gets only the
        /// symbol and count columns that the chart uses.
        /// </summary>
        public RuraRDataSet()
        {
            AddColumn(this.ResultTable, "RepName", Type.GetType("System.String"));
            AddColumn(this.ResultTable, "RepSymbol", Type.GetType("System.String"));
            AddColumn(this.ResultTable, "GenCnt", Type.GetType("System.Int32"));
            AddColumn(this.ResultTable, "IdForm", Type.GetType("System.Int32"));
            AddColumn(this.ResultTable, "AvgGenTime", Type.GetType("System.Int32"));
            AddColumn(this.ResultTable, "MaxGenTime", Type.GetType("System.Int32"));

            AddColumn(this.ChartTable, "RepSymbol", Type.GetType("System.String"));            
            AddColumn(this.ChartTable, "GenCnt", Type.GetType("System.Int32"));

        }

        public override IReportParameters Parameters
        {
            get
            {
                return (IReportParameters)mParam;
            }

            // The value must be a non-null RuraRParamsObj because it is cast and passed to the
            // copy constructor. Later changes to the caller's object therefore do not reach this
            // data set.
            set
            {
                mParam = new RuraRParamsObj((RuraRParamsObj)value);
            }
        }

        public override bool ReadData()
        {
            // The report list is rebuilt before the query so that Recalculate joins against the
            // reports that are loaded at this moment.
            InitAllRepList();
            SqlStmt cmd = null;
            try
            {
                cmd = new SqlStmt(AGS.SqlConn);
                cmd.InitQuery();
                cmd.Append(@" SELECT rs.idForm AS IdForm,  Count(*) as GenCnt, AVG(rs.genTime) as AvgGenTime, ");
                cmd.Append(@" MAX(rs.genTime) as MaxGenTime ");
                cmd.Append(@" FROM ReportsStats rs ");
                // BETWEEN includes both ends of the range. Rows are grouped per form id, and ORDER
                // BY GenCnt DESC puts the most generated reports first, an order that ResultTable
                // keeps.
                cmd.Append(@" WHERE rs.start BETWEEN @start and @stop ");
                cmd.Append(@" GROUP BY rs.idForm  ");
                cmd.Append(@" ORDER BY GenCnt DESC  ");

                cmd.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                cmd.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);

                cmd.PrepareQuery();
                // The rows go into EntryTable, not ResultTable, and Recalculate copies them over.
                // RowsFetched here counts grouped form ids, one per report.
                EntryTable.Load(cmd.Execute());
                RowsFetched = EntryTable.Rows.Count;
                cmd.Close();                
            }
            catch (System.Data.SqlClient.SqlException sqlex)
            {
                // Only SQL errors are caught here. After logging and a localized message box the
                // method returns false and skips base.ReadData; any other exception propagates
                // after finally runs.
                if (cmd != null)
                    cmd.Close();
                    Logs.Log(Logs.LogLevel.Error, sqlex);
                    TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + sqlex.Message,
                        LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
            }
            finally
            {
                if (cmd != null)
                    cmd.Close();
            }
             return base.ReadData();    
        }
        public override bool Recalculate()
        {
            UseResultTable = true;
            foreach (DataRow r in EntryTable.Rows)
            {
                DataRow drEntry = ResultTable.NewRow();
                // A query row whose form id is not among the known reports finds no entry in mDict
                // and is left out of the result.
                int idForm = (int)r["IdForm"];
                FormInfo fi = null;
                if (mDict.TryGetValue(idForm, out fi))
                {
                    drEntry["RepName"] = fi.Title;
                    drEntry["RepSymbol"] = fi.UniqName;
                    drEntry["GenCnt"] = r["GenCnt"];
                    drEntry["IdForm"] = r["IdForm"];
                    drEntry["AvgGenTime"] = r["AvgGenTime"];
                    drEntry["MaxGenTime"] = r["MaxGenTime"];
                    ResultTable.Rows.Add(drEntry);
                    // Removing the matched entry leaves in mDict only reports without statistics,
                    // which the next loop adds. Example: known forms 5, 7 and 9, with query rows
                    // for 5 (GenCnt 12) and 11, give a row for 5 with 12, no row for 11, and zero
                    // rows for 7 and 9.
                    mDict.Remove(idForm);
                }
                
            }
            // Zero-usage reports follow the counted ones, in the dictionary's enumeration order.
            foreach (FormInfo fi in mDict.Values)
            {
                DataRow drEntry = ResultTable.NewRow();
                drEntry["RepName"] = fi.Title;
                drEntry["RepSymbol"] = fi.UniqName;
                drEntry["GenCnt"] = 0;
                drEntry["IdForm"] = fi.IdObject;
                drEntry["AvgGenTime"] = 0;
                drEntry["MaxGenTime"] = 0;
                ResultTable.Rows.Add(drEntry);
                
             }
            // Chart rows are copied from the finished ResultTable, so they keep its order and
            // include the zero rows.
            foreach (DataRow r in ResultTable.Rows)
            {
                DataRow drChart = ChartTable.NewRow();
                drChart["RepSymbol"] = r["RepSymbol"];
                drChart["GenCnt"] = r["GenCnt"];
                ChartTable.Rows.Add(drChart);
            }
            // Unlike the count in ReadData, this count also includes reports with no generations.
            RowsFetched = ResultTable.Rows.Count; 
            return true;
     
            
        }        
        private void InitAllRepList()
        {
            mDict.Clear();
            foreach (IModulePlugin mp in AGS.Glob.ModuleList.Values)
            {
                foreach (FormInfo fi in mp.Forms)
                {
                    // Both report form types are collected; every other form type is skipped.
                    if (fi.FormType == EFormType.Report || fi.FormType == EFormType.StdReport)
                    {
                        // Add throws ArgumentException if two plugins declare forms with the same
                        // IdObject.
                        mDict.Add(fi.IdObject, fi);
                    }
                }
            }
        }
    }
}
