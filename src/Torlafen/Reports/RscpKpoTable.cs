/*
 * Table tab of the RSCP_KPO report. InitContent builds the columns once and binds each one to a
 * field of the result table; three of them are computed from other columns. SetContent then takes
 * the report parameters, fills the header and adds the rows from ReportData, which the owning form
 * assigns beforehand. The context menu opens per-day RSLOT_PO and ASP_PO reports, and
 * GetParameters builds their parameters from the clicked day and the stored vehicle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Plugins;
using XPTable.Models;

namespace Torlafen.Reports
{
    public class RscpKpoTable : ReportContent, ILocalizable, IFormInitialize
    {
        private RepHeader RscpKpoHead;
        private Torlafen.CommonComp.BrwsTableDs TableView;
        private RscpKpoDataSet mReportData;
        private RscpKpoParamsObj mParams;
        private System.ComponentModel.IContainer components;

        // =======================================================================
        // Konstruktor

        public RscpKpoTable()
        {
            InitializeComponent();
            this.Header = RscpKpoHead;
            Localize();
        }

        /// <summary>
        /// Used by RscpKpoForm; the parameterless constructor serves the designer. Both set Header
        /// only after InitializeComponent has created RscpKpoHead.
        /// </summary>
        public RscpKpoTable(FBaseDockReport parent): base(parent, ContentType.Table)
        {
            InitializeComponent();
            this.Header = RscpKpoHead;
            Localize();
        }

        // =======================================================================
        // Dane raportu

        public RscpKpoDataSet ReportData
        {
            get
            {
                return mReportData;
            }
            set
            {
                mReportData = value;
            }
        }

        public RscpKpoParamsObj Params
        {
            get
            {
                return mParams;
            }
            set
            {
                mParams = value;
            }
        }

        // =======================================================================
        // Deinstalaator

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Initialize
        // For Designer generated code
        // Metoda wywolywana przez skrypt Designera - z edytorem nie wspolpracowac! :-)

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.RscpKpoHead = new RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RscpKpoHead
            // 
            this.RscpKpoHead.BackColor = System.Drawing.Color.White;
            this.RscpKpoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RscpKpoHead.Location = new System.Drawing.Point(0, 0);
            this.RscpKpoHead.MainDescName = "Pojazd";
            this.RscpKpoHead.Name = "RscpKpoHead";
            this.RscpKpoHead.Size = new System.Drawing.Size(567, 79);
            this.RscpKpoHead.TabIndex = 5;
            // 
            // TableView
            // 
            this.TableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.TableView.BackSummary = System.Drawing.Color.Beige;
            this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            this.TableView.FullRowSelect = true;
            this.TableView.GridLines = XPTable.Models.GridLines.Both;
            this.TableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TableView.IndexCol = -1;
            this.TableView.IndexNameCol = null;
            this.TableView.Location = new System.Drawing.Point(0, 79);
            this.TableView.Name = "TableView";
            this.TableView.NoItemsText = "";
            this.TableView.ShowSummary = true;
            this.TableView.Size = new System.Drawing.Size(567, 475);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            // 
            // RscpKpoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 554);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RscpKpoHead);
            this.DoubleBuffered = true;
            this.Name = "RscpKpoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion Initialize

        // =======================================================================
        // Inicjalizacja

        public override bool InitContent()
        {
            // Points the base's BrwsTable at this table before any columns are added;
            // SetTableStyle later receives it through BrwsTable.
            BrwsTable = TableView;
            TableView.ColumnModel.HeaderHeight = 32;

            Header = RscpKpoHead;

            // Number format shared by the distance and fuel columns.
            string accuracy = GetAccuracy();

            XPTable.Models.Column col;

            // Lista dni raportu

            col = AddColumn(new XPTable.Models.UTCColumn(LC.Localizer["StdReports.ColDate"], 80), "WrkDay");
            // Shows month and day, then the abbreviated weekday, e.g. 5 March on a Tuesday shows
            // as "03-05 - Tue" under an English culture.
            col.Format = "MM-dd - ddd";

            // Each AddColumn call binds its column to the result-table field named in its second
            // argument.
            col = AddColumn(new XPTable.Models.UTCColumn(LC.Localizer["StdReports.ColStartWork"], 130), "StartTime");
            col = AddColumn(new XPTable.Models.UTCColumn(LC.Localizer["StdReports.ColEndWork"], 130), "StopTime");

            col = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColWorkTime"], 90), "WorkTime", true);
            col.Alignment = ColumnAlignment.Center;

            col = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColRouteTime"], 85), "RouteTime", true);
            col.Alignment = ColumnAlignment.Center;

            col = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColRouteLen"], 80), "Distance", true, accuracy);
            col.Alignment = ColumnAlignment.Center;

            col = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColBreakTime"], 85), "BreakTime", true);
            col.Alignment = ColumnAlignment.Center;

            col = AddColumn(new XPTable.Models.NumberColumn(LC.Localizer["StdReports.ColBreakCnt"], 60), "BreakCnt", true);
            col.Alignment = ColumnAlignment.Center;

            col = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColWorkTimeMO"], 100), "WorkTimeMo", true);
            col.Alignment = ColumnAlignment.Center;

            col = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColEffEngTime"], 100), "EngineTime", true);
            col.Alignment = ColumnAlignment.Center;

            // Read in postfix order, the expression divides EngineTime by WorkTimeMo, and P0 shows
            // the ratio as a whole percentage, e.g. 0.75 as 75 %.
            col = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColEffWork"], 80), "EffectTime", true, "P0");
            col.Alignment = ColumnAlignment.Center;
            TableView.ColumnAlgorithm(col, "EngineTime WorkTimeMo /");

            col = AddColumn(new XPTable.Models.TimeSpanColumn(LC.Localizer["StdReports.ColIdleTime"], 100), "IdleTime", true);
            col.Alignment = ColumnAlignment.Center;

            // FuelStart and FuelStop pass false as the third argument, where the other numeric
            // columns pass true.
            col = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColFuelStart"], 80), "FuelStart", false, accuracy);
            col.Alignment = ColumnAlignment.Center;

            col = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColFuelStop"], 80), "FuelStop", false, accuracy);
            col.Alignment = ColumnAlignment.Center;

            col = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColFuelUse"], 60), "FuelUsage", true, accuracy);
            col.Alignment = ColumnAlignment.Center;

            col = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColFuelAvgUse"], 100), "FUsagePH", true, accuracy);
            col.Alignment = ColumnAlignment.Center;
            // In postfix order, WorkTimeMo is divided by 3600 first and FuelUsage is then divided
            // by that result, e.g. FuelUsage 10 and WorkTimeMo 7200 give 10 / 2 = 5.
            TableView.ColumnAlgorithm(col, "FuelUsage WorkTimeMo 3600 / /");

            col = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColAvgFUsePerKm"], 100), "FUsageKM", true, accuracy);
            col.Alignment = ColumnAlignment.Center;
            // In postfix order, FuelUsage is divided by Distance and multiplied by 100, e.g. 12
            // over 150 gives 8.
            TableView.ColumnAlgorithm(col, "100 FuelUsage Distance / *");

            col = AddColumn(new XPTable.Models.DoubleColumn(LC.Localizer["StdReports.ColFuelTank"], 80), "FuelTank", true, accuracy);
            col.Alignment = ColumnAlignment.Center;
			
            // Items
            AddItemMenu("RSLOT_PO", true);
            // Menu entries for the per-day reports whose parameters GetParameters builds.
            AddItemMenu("ASP_PO", false);

            TableView.ContextMenuStrip = ContextPopMenu;
            // WrkDay is the only index column added, and GetParameters casts the first index entry
            // to DateTime.
            TableView.IndexNames.Add("WrkDay");

            ReportElements.SetTableStyle(BrwsTable);
            SetReportTitle();
            // Starts with an empty header and table. mParams is still null at this point, so the
            // title shows only the label.
            ClearContent();

            InitBrwsTableColumnsHints();

            return true;
        }

        // =======================================================================
        // Lokalizacja

        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                RscpKpoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
            }
        }

        // =======================================================================
        // Czyszczenie w przypadku generowania nowego raportu

        public override void ClearContent()
        {
            RscpKpoHead.ClearContent();
            TableView.BeginUpdate();
            TableView.ClearRows();
            TableView.EndUpdate();
        }

        // =======================================================================
        // Ustawianie parametrów

        public override void SetContent(IReportParameters param)
        {
            mParams = (RscpKpoParamsObj)param;

            // Parameter dates are held in UTC, since the panel fills them from StartUTC and
            // StopUTC, and they are shown here in local time.
            RscpKpoHead.DateFrom = mParams.DateStart.ToLocalTime();
            RscpKpoHead.DateTo = mParams.DateStop.ToLocalTime();

            RscpKpoHead.MainName = mParams.VehicleName + " [" + mParams.AggName + "]";

            // Rows come from mReportData.ResultTable, so ReportData must be assigned before this
            // call; BeginUpdate and EndUpdate wrap the insert.
            TableView.BeginUpdate();

            // Wyswietlenie danych uzyskanych z serwera
            TableView.AddRows(mReportData.ResultTable);

            TableView.EndUpdate();

            // The title is refreshed now that mParams holds the vehicle and aggregate names.
            SetReportTitle();
        }

        // =======================================================================
        // Pobranie parametrów wejściowych dla poszczególnych raportów

        public override IReportParameters GetParameters(string symbol, object index)
        {
            // Both branches copy MOID and VehicleName from mParams, so SetContent must have run
            // first.
            if (symbol == "ASP_PO")
            {
                if (!(index is System.Collections.IList))
                    throw new ArgumentException("Parameter \"index\" is not a IList type.");

                AspPoParamsObj p = new AspPoParamsObj();

                // The day is the first index entry. ToUniversalTime converts a Local or
                // Unspecified value from local time and leaves a Utc value as it is.
                p.DateStart = ((DateTime)((System.Collections.IList)index)[0]).ToUniversalTime();
                // 86399 seconds is one day minus one second, so a start at 00:00:00 ends at
                // 23:59:59 the same day.
                p.DateStop = p.DateStart.AddSeconds(86399);
                p.MOID = mParams.MOID;
                p.VehicleName = mParams.VehicleName;

                // Without the parameters cache no ASP_PO parameters are produced, and null is
                // returned.
                ParametersCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Parameters) as ParametersCache;
                if (cache == null)
                    return null;

                p.ParamList = new List<ParameterObjExt>();

                // Keeps only this vehicle's analog, analog-frequency and digital parameters, each
                // wrapped as ParameterObjExt.
                foreach (ParameterObj par in cache.Items)
                {
                    if (par.IdMObject == p.MOID)
                    {
                        if ((par.ParamType == ParamTypes.Analog) ||
                            (par.ParamType == ParamTypes.AnalogFreq) ||
                            (par.ParamType == ParamTypes.Digital))
                        {
                            p.ParamList.Add(new ParameterObjExt(par));
                        }
                    }
                }

                // Called only after ParamList has been fully filled.
                p.InitializeParamsLst();

                return p;
            }
            else if (symbol == "RSLOT_PO")
            {
                if (!(index is System.Collections.IList))
                    throw new ArgumentException("Parameter \"index\" is not a IList type.");

                RslotPoParamsObj p = new RslotPoParamsObj();

                p.DateStart = ((DateTime)((System.Collections.IList)index)[0]).ToUniversalTime();
                // Gives the same one-day window as ASP_PO, built as the next day minus one second,
                // e.g. 00:00:00 to 23:59:59.
                p.DateStop = p.DateStart.AddDays(1).AddSeconds(-1);
                p.MOID = mParams.MOID;
                p.VehicleName = mParams.VehicleName;

                return p;
            }

            // Any other symbol is passed to the base implementation.
            return base.GetParameters(symbol, index);
        }

        // =======================================================================

        private void SetReportTitle()
        {
            // The title is the label followed by "vehicle [aggregate]", or by an empty string
            // before any parameters are set.
            ReportTitle = string.Format("{0} {1}",
                        LC.Localizer["StdReports.RSCP_KPO_Label"],
                        mParams != null ? mParams.VehicleName + " [" + mParams.AggName + "]" : "");
        }

    }
}
