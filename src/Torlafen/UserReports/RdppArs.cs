/*
 * Builds a per-day summary of work and break time for one measure object, together with the form
 * that shows it. ReadData runs one parameterized SQL query for each calendar day of the chosen
 * range and appends at most one aggregated row per day to EntryTable. Recalculate then copies
 * those rows to ResultTable in order, inserting empty filler rows for days that have no data and
 * deriving break time and week labels. RdppArsForm wires an RdppArsParams panel, this dataset and
 * an RdppArsTable document together for each new report, creates no chart, and puts the vehicle
 * name in the header.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using FentaTo.Log;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Rendering;
using DevComponents.DotNetBar.Schedule;
using Torlafen.CommonComp;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Utils;
using Torlafen.Reports;
namespace Torlafen.UserReports
{
    /// <summary>
    /// Obciążenia zmianowe
    /// </summary>
    public class RdppArsDataSet : ReportDataSet
    {
        /// <summary>
        /// Recalculate in this class fills WrkDay, WeekNo, StartTime, StopTime, WorkTime and
        /// BreakTime; WorkTime and BreakTime are in seconds.
        /// </summary>
        public RdppArsDataSet()
        {
            AddColumn(ResultTable, "WeekNo", Type.GetType("System.String"));
            AddColumn(ResultTable, "WrkDay", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "Project", Type.GetType("System.String"));
            AddColumn(ResultTable, "NoDays", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "NoShifts", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "HourPerShift", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "HourPerDay", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "StartTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "StopTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "WorkTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "BreakTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "OperBreak", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "ServBreak", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "RestBreak", Type.GetType("System.Int32"));
        }

        RdppArsParamsObj mParam;
        public override IReportParameters Parameters
        {
            get { return this.mParam; }
            // Stores a new RdppArsParamsObj constructed from the given value instead of the passed
            // reference; a value of any other type makes the cast throw.
            set { mParam = new RdppArsParamsObj((RdppArsParamsObj)value); }
        }


        public override bool Recalculate()
        {
            // nextStartDate holds the last day emitted. On the first row it is seeded to the day
            // before, so the gap is 1 and no filler rows precede the first day.
            DateTime nextStartDate = DateTime.MinValue;
            DateTime breakEndDate = DateTime.MinValue;
            int i = 0;
            foreach (DataRow row in this.EntryTable.Rows)
            {
                if (i++ == 0)
                {
                    nextStartDate = (DateTime)row["WrkDay"];
                    nextStartDate = nextStartDate.AddDays(-1.0);
                }
                breakEndDate = (DateTime)row["WrkDay"];
                // Comparing date-only values makes the gap a whole number of days, regardless of
                // the time of day.
                DateTime d1 = new DateTime(breakEndDate.Year, breakEndDate.Month, breakEndDate.Day);
                DateTime d2 = new DateTime(nextStartDate.Year, nextStartDate.Month, nextStartDate.Day);

                TimeSpan ts = d1 - d2;
                int a = ts.Days;
                // ReadData returns no row for a day without events, so gaps are filled here. If
                // the previous row was for the 3rd and this one is for the 6th, a is 3, and the
                // loop adds rows for the 4th and 5th holding only WrkDay and WeekNo.
                if (a > 1)
                {
                    for (int j = 1; j < a; ++j)
                    {
                        DataRow breakRow = this.ResultTable.NewRow();
                        nextStartDate = nextStartDate.AddDays(1.0);
                        breakRow["WrkDay"] = nextStartDate;
                        breakRow["WeekNo"] = String.Format("Tydzień {0}", DateUtilities.GetWeekNumber(nextStartDate.ToLocalTime()));
                        this.ResultTable.Rows.Add(breakRow);
                    }
                }
                // Set after the fillers, so the next row's gap is measured from this row's day.
                nextStartDate = breakEndDate;
                try
                {
                    DataRow newRow = this.ResultTable.NewRow();
                    newRow["WrkDay"] = row["WrkDay"];
                    // Start and stop are converted with ToLocalTime for display.
                    newRow["StartTime"] = ((DateTime)row["StartTime"]).ToLocalTime();
                    newRow["StopTime"] = ((DateTime)row["StopTime"]).ToLocalTime();
                    newRow["WorkTime"] = row["WorkTime"];
                    Int32 brkt;
                    if (!DBNull.Value.Equals(row["WorkTime"]))
                        brkt = (Int32)row["WorkTime"];
                    else brkt = 0;
                    // Break time is the rest of an 86400-second day. A WorkTime of 30000 gives
                    // 56400, and a missing WorkTime gives 86400.
                    newRow["BreakTime"] = 24*60*60 - brkt;
                    if (!DBNull.Value.Equals(row["WrkDay"]))
                    {
                        DateTime d = (DateTime)row["WrkDay"];
                        newRow["WeekNo"] = String.Format("Tydzień {0}", DateUtilities.GetWeekNumber(d.ToLocalTime()));
                    }
                    this.ResultTable.Rows.Add(newRow);
                }
                catch (Exception ex)
                {
                    // A row that fails while being copied is logged and skipped. Its day is then
                    // absent from the result, but any filler rows already added stay, and the loop
                    // goes on.
                    Logs.Log(Logs.LogLevel.Error, ex);
                }
            }
            // Marks ResultTable as the table to use once the rows are built.
            UseResultTable = true;
            return true;
        }

        /// <summary>
        /// Linear scan that returns the first row whose WrkStart equals t1 exactly, or null when
        /// none matches.
        /// </summary>
        private DataRow GetTimeRow(DateTime t1, DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                if ((DateTime)row["WrkStart"] == t1)
                    return row;
            }
            return null;
        }

        public override bool ReadData()
        {
            SqlStmt stmt = null;
            RowsFetched = 0;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // Each event is clipped to the @start to @stop window before the query takes the
                // earliest start, the latest stop and the summed duration. DATEDIFF counts whole
                // seconds and the +1 adds one second per event, so an event from 08:00:00 to
                // 08:00:59 counts as 60.
                stmt.Append("SELECT ei.idMeasureObject, Min((CASE WHEN ei.start < @start THEN @start ELSE ei.start END)) as StartTime, ");
                stmt.Append("        Max((CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) as StopTime,  ");
                stmt.Append("        SUM(DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), ");
                stmt.Append("       (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END))+1) AS WorkTime, @wrkDay AS WrkDay");
                stmt.Append("   FROM EventConditions eic, Events ei ");
                stmt.Append("  WHERE eic.idAggregateValue = @idWorkAgg  ");
                stmt.Append("    AND ei.idEventCondition = eic.idEventCondition  ");
                stmt.Append("    AND ei.idMeasureObject = @idMO  ");
                // Keeps every event that overlaps the window, even partly; the clipping above
                // trims the overlapping ends.
                stmt.Append("    AND ei.start < @stop AND ei.stop > @start  ");
                // Grouping on the single requested object gives at most one row per day, and a day
                // without events gives none.
                stmt.Append(" GROUP BY ei.idMeasureObject ");
                
                // @start, @stop and @wrkDay are set for each day inside the loop; the object id
                // and the aggregate id stay fixed for all executions.
                stmt.AddParameter("@start", SqlDbType.DateTime);
                stmt.AddParameter("@stop", SqlDbType.DateTime);
                stmt.AddParameter("@wrkDay", SqlDbType.DateTime);
                stmt.AddParameter("@idMO", SqlDbType.Int, mParam.MOID);
                stmt.AddParameter("@idWorkAgg", SqlDbType.Int, 1);

                // Prepared once and executed once per day.
                stmt.PrepareQuery();
                DateTime date = this.mParam.DateStart.ToLocalTime().Date;
                DateTime endDate = this.mParam.DateStop.ToLocalTime();
                DateTime startDate = this.mParam.DateStart.ToLocalTime();
                // Counts calendar days inclusively in local time. DateStart on the 1st at 22:00
                // and DateStop on the 3rd at 01:00 give 3 days: the 1st, the 2nd and the 3rd.
                int daysInterval = (endDate.Date - startDate.Date).Days + 1;
                for (int i = 0; i < daysInterval; ++i)
                {
                    stmt.SetValue("@start", DateUtilities.GetStartOfDayUTC(date));
                    stmt.SetValue("@stop", DateUtilities.GetEndOfDayUTC(date));
                    // The local date is returned as the WrkDay column, so each fetched row carries
                    // its own day.
                    stmt.SetValue("@wrkDay", date);
                    // Load appends each day's result to EntryTable, and Tick receives the running
                    // total of rows.
                    EntryTable.Load(stmt.Execute());
                    Tick(EntryTable.Rows.Count);
                    date = date.AddDays(1.0);
                }
                RowsFetched = EntryTable.Rows.Count;
                stmt.Close();
            }
            catch (SqlException ex)
            {
                // On an SQL error the statement is closed, the error is logged and shown, and
                // false is returned without calling base.ReadData. The finally block closes the
                // statement on every exit path, and other exception types propagate.
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }
            // On success the base ReadData finishes the read.
            return base.ReadData();
        }
    }

    public class RdppArsForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize
    {
        /// <summary>
        /// Static, so the plugin info is shared by every RdppArsForm instance.
        /// </summary>
        private static FormInfo mFormInfo;

        public RdppArsForm() : base("RDPP_ARS")
        {
            InitializeComponent();
            // Localize follows InitializeComponent, so the localized title overrides the
            // designer's Text.
            Localize();
            ButtonsMask = (EToolbarItems)65531;
        }

        public override bool InitContent()
        {
            // The parameter panel has to exist before OnNewReport, which calls SetDefaultDates on
            // it.
            ParamPanel = new RdppArsParams();
            return base.InitContent();
        }

        public override void Localize()
        {
            base.Localize();
            if (LC.Localizer != null)
            {
                this.Text = LC.Localizer["UserReports.RdppArsForm"];
            }
        }

        public FormInfo Info { get { return mFormInfo; } set { mFormInfo = value; } }
        public System.Drawing.Icon FormIcon { get { return this.Icon; } }
        public Dictionary<EFormImage, System.Drawing.Image> FormImages { get { return null; } }

        protected override void OnNewReport(object sender, EventArgs e)
        {
            ReportElements rep = new ReportElements();
            rep.DataSet = new RdppArsDataSet();
            rep.DataSet.Caption = Symbol;
            rep.DataSet.Symbol = Symbol;
            rep.DataSet.Title = null;
            Reports.Add(rep);

            // Set before CreateNewDocument, because the tab title uses rep.Index.
            rep.Index = LastIndex;
            ActRepData = rep;
            CreateNewDocument(rep);
            ParamPanel.SetDefaultDates(rep.DataSet.Symbol);
            // ustawia nazwę w rybonie
            this.ReportStatus.LabelCodeName.Text = rep.DataSet.Symbol;
            base.OnNewReport(sender, e);
        }

        /// <summary>
        /// Uzupełnienie nagłówka raportu
        /// </summary>
        protected override RepViewHeader FillActiveRepHead(ReportElements repData)
        {
            // Expects the dataset's parameters to be an RdppArsParamsObj. The header text is the
            // localized vehicle label followed by VehicleName.
            RdppArsParamsObj param = repData.DataSet.Parameters as RdppArsParamsObj;
            return new RepViewHeader(repData, LC.Localizer["StdReports.Vehicle__"]+param.VehicleName, true);
        }

        protected override void CreateNewDocument(ReportElements rep)
        {
            RdppArsTable table = new RdppArsTable(this);
            table.Text = String.Format("{0} {1}",
                LC.Localizer["StdReports.TableTab"], rep.Index);
            table.ReportData = rep.DataSet as RdppArsDataSet;
            table.InitContent();

            rep.TableView = table;
            table.Show(DocPanel);
        }

        /// <summary>
        /// Left empty, so this report creates no chart view.
        /// </summary>
        protected override void CreateNewChart(ReportElements rep)
        {
        }

        protected override void OnExportToExcel(object sender, EventArgs e)
        {
            // Export is handed entirely to the base implementation.
            base.OnExportToExcel(sender, e);
        }

        #region Dispose - elementy do wyczyszczenia

        /// <summary>
        /// Disposes designer components only on an explicit Dispose call, then lets the base
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RdppArsForm));
            this.SuspendLayout();
            // 
            // ReportStatus
            // 
            this.ReportStatus.Size = new System.Drawing.Size(765, 25);
            // 
            // RdppArsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(765, 552);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RdppArsForm";
            this.Text = "RdppArsForm";
            this.ResumeLayout(false);

        }
        private IContainer components;
        #endregion Windows Form Designer generated code

        #endregion Dispose - elementy do wyczyszczenia
    }
}
