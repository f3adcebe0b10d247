/*
 * Shows a per-object fuel or energy usage report as a header panel above a sortable table.
 * InitContent builds thirteen columns and three context menu entries, then clears the view.
 * SetContent fills the header from the parameters and loads rows from ReportData, so ReportData
 * must be set first. GetParameters turns a context menu choice and a row index into parameters for
 * a follow-up report. The two SetHeaders methods relabel and show or hide columns by position, so
 * they need InitContent's column order; the title depends on the header name and the electric
 * flag.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using XPTable.Models;

using Torlafen.LangTools;
using Torlafen.Kernel;
using FentaTo;

namespace Torlafen.Reports
{
	/// <summary>
	/// Стандартный отчет. Расход топлива по объектам.
	/// </summary>
	public class RzzpPoTable : ReportContent
	{
        /// <summary>
        /// Owns designer-created components such as the table view, released in Dispose.
        /// </summary>
        private Container components = null;
		private RepHeader rzzpPoHead;
        private CommonComp.BrwsTableDs tableView;

        /// <summary>
        /// Picks which localized label SetReportTitle uses; only the two SetHeaders methods change
        /// it.
        /// </summary>
        private bool tableForElectricVehicles = false;
        /// <summary>
        /// SetContent reads EntryTable from this without a null check, so it must be assigned
        /// before SetContent runs.
        /// </summary>
        public RzzpPoDataSet ReportData { get; set; }
        public RzzpPoParamsObj Params { get; set; }

        /// <summary>
		/// Конструктор. Для дизайнера.
		/// </summary>
		public RzzpPoTable()
		{
			// InitializeComponent must run first because it creates rzzpPoHead, which the next
			// line assigns to Header.
			InitializeComponent();

			Header = rzzpPoHead;

			// Localize checks for a null localizer, so this constructor can still run when no
			// localizer is set up.
			Localize();
            mCopyColumnsNames = true;
		}
		/// <summary>
		/// Конструктор.
		/// </summary>
		public RzzpPoTable(FBaseDockReport parent) 
            : base(parent, Reports.ContentType.Table)
		{
			InitializeComponent();

			Header = rzzpPoHead;

			Localize();
            mCopyColumnsNames = true;
		}
		/// <summary>
		/// Инициализация. 
		/// </summary>
		public override bool InitContent()
		{
			BrwsTable = tableView;
			Header = rzzpPoHead;
			
            // One accuracy value is shared by every DoubleColumn added below.
            string accs = GetAccuracy();

            // The order of these calls fixes column positions, which the SetHeaders methods use: 2
            // Fuel, 3 LevelStart, 4 FuelTank, 5 TankCnt, 6 FuelLoss, 7 LossCnt, 8 LevelStop, 9
            // WorkTime, 10 Average, 11 Distance, 12 AverageKM.
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColOrgUnit"], 190), "OwnerName");
            AddColumn(new TextColumn(LC.Localizer["StdReports.ColVehicle"], 190), "MoName");
            // The boolean argument is true for Fuel, FuelTank, TankCnt, FuelLoss, LossCnt,
            // WorkTime and Distance, and false for the levels and averages.
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelUsedL"], 100), "Fuel", true, accs)
                .Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColLevelStart"], 120), "LevelStart", false, accs)
                .Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelTank"], 100), "FuelTank", true, accs)
                .Alignment = ColumnAlignment.Right;
            AddColumn(new NumberColumn(LC.Localizer["StdReports.ColTankCnt"], 100), "TankCnt", true)
                .Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelLoss"], 80), "FuelLoss", true, accs)
                .Alignment = ColumnAlignment.Right;
            AddColumn(new NumberColumn(LC.Localizer["StdReports.ColLossCnt"], 90), "LossCnt", true)
                .Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColLevelStop"], 110), "LevelStop", false, accs)
                .Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColWorkTime"], 90), "WorkTime", true)
                .Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColAvgUse"], 100), "Average", false, accs)
                .Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColDistance"], 90), "Distance", true, accs)
                .Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColAvgFUsePerKm"], 100), "AverageKM", false, accs)
                .Alignment = ColumnAlignment.Right;

            // These symbols are the ones GetParameters handles itself; the first entry is the only
            // one added with true.
            AddItemMenu("RSCP_KPO", true);
            AddItemMenu("RSLT_PO", false);
            AddItemMenu("RSLU_PO", false);

            this.tableView.ContextMenuStrip = this.ContextPopMenu;

            ReportElements.SetTableStyle(BrwsTable);
            // Column 0 is the organisational unit, so rows start sorted by owner name.
            tableView.SetDefaultSortColumn(0, SortOrder.Ascending);

            // MainName is not set yet at this point, so the title holds only the label until
            // SetContent sets it again.
            SetReportTitle();

            this.ClearContent();
            this.InitBrwsTableColumnsHints();

			return true;
		}
        public override void Localize()
        {
            if (LC.Localizer != null)
            {
                // Only the header caption is relocalized here; column captions are set in
                // InitContent and the SetHeaders methods.
                rzzpPoHead.MainDescName = LC.Localizer["StdReports.ReportOtions"];
            }
        }
        public override void ClearContent()
        {
            rzzpPoHead.ClearContent();

            // Wrapping the clear in BeginUpdate/EndUpdate repaints the table once instead of for
            // each removed row.
            tableView.BeginUpdate();
            tableView.TableModel.Rows.Clear();
            tableView.EndUpdate();
        }
		/// <summary>
		/// Формирование содержимого отчета.
		/// </summary>
		/// <param name="param">Параметры отчета</param>
		public override void SetContent(IReportParameters param)
		{
			// A parameter object of any other type makes this cast throw InvalidCastException.
			this.Params = (RzzpPoParamsObj)param;

			// заполним шапку
            //
			rzzpPoHead.DateFrom = Params.DateStart.ToLocalTime();
			rzzpPoHead.DateTo = Params.DateStop.ToLocalTime();

            // Tag names are added only when a subset is chosen, e.g. AggName "Fleet" with
            // TagsNames "A, B" gives "Fleet, A, B".
            if (!Params.AllCars && !string.IsNullOrEmpty(Params.TagsNames))
            {
			    rzzpPoHead.MainName = this.Params.AggName + ", " + Params.TagsNames;
            }
            else
            {
			    rzzpPoHead.MainName = this.Params.AggName;
            }
			
            // fill table`s rows
            tableView.BeginUpdate();
            // Rows are keyed by the idMeasureObject column, which sets the table's index column.
            tableView.IndexNameCol = "idMeasureObject";
            tableView.AddRows(ReportData.EntryTable);
            tableView.EndUpdate();

            // The title is rebuilt because it includes the MainName set above.
            SetReportTitle();
		}
        /// <summary>
        /// Формирование конкретного типа запроса
        /// </summary>
        public override IReportParameters GetParameters(string symbol, object index)
        {
            // Each branch copies the period, unboxes index to an int object id and looks up its
            // name; index must be a boxed int or the cast throws.
            if (symbol == "RSLT_PO")
            {
                RsltPoParamsObj reportParams = new RsltPoParamsObj();

                reportParams.DateStart = this.Params.DateStart;
                reportParams.DateStop = this.Params.DateStop;
                reportParams.MOID = (int)index;

                MeasureObjectsCache cache =
                    AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
                // If the cache is missing or not a MeasureObjectsCache, no parameters are
                // returned.
                if (cache == null) return null;

                reportParams.VehicleName = cache.GetItem((int)index).ToString();

                // When AggValue is anything but 1, the follow-up report is switched from the main
                // tank to the other tanks; with 1 both flags keep their defaults.
                if (this.Params.AggValue != 1)
                {
                    reportParams.MainTank = false;
                    reportParams.OtherTank = true;
                }

                return reportParams;
            }
            else if (symbol == "RSLU_PO")
            {
                RsluPoParamsObj reportParams = new RsluPoParamsObj();

                reportParams.DateStart = this.Params.DateStart;
                reportParams.DateStop = this.Params.DateStop;
                reportParams.MOID = (int)index;

                MeasureObjectsCache cache =
                    AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
                if (cache == null) return null;

                reportParams.VehicleName = cache.GetItem((int)index).ToString();

                if (this.Params.AggValue != 1)
                {
                    reportParams.MainTank = false;
                    reportParams.OtherTank = true;
                }

                return reportParams;
            }
            // Unlike the two branches above, this report gets no tank selection.
            if (symbol == "RSCP_KPO")
            {
                RscpKpoParamsObj reportParams = new RscpKpoParamsObj();

                reportParams.DateStart = this.Params.DateStart;
                reportParams.DateStop = this.Params.DateStop;
                reportParams.MOID = (int)index;

                MeasureObjectsCache cache =
                    AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
                if (cache == null) return null;

                reportParams.VehicleName = cache.GetItem((int)index).ToString();

                return reportParams;
            }

            // Any other symbol is passed on to the base class.
            return base.GetParameters(symbol, index);
        }

        /// <summary>
        /// Restores the fuel captions set in InitContent and shows the loss columns 6 and 7 again,
        /// undoing SetHeadersForElectricEngineVehicles.
        /// </summary>
        public void SetHeadersForCombustionEngineVehicles()
        {
            this.BrwsTable.ColumnModel.Columns[2].Text = LC.Localizer["StdReports.ColFuelUsedL"];
            this.BrwsTable.ColumnModel.Columns[3].Text = LC.Localizer["StdReports.ColLevelStart"];
            this.BrwsTable.ColumnModel.Columns[4].Text = LC.Localizer["StdReports.ColFuelTank"];
            this.BrwsTable.ColumnModel.Columns[5].Text = LC.Localizer["StdReports.ColTankCnt"];

            this.BrwsTable.ColumnModel.Columns[6].Visible = true;
            this.BrwsTable.ColumnModel.Columns[7].Visible = true;

            this.BrwsTable.ColumnModel.Columns[8].Text = LC.Localizer["StdReports.ColLevelStop"];
            this.BrwsTable.ColumnModel.Columns[10].Text = LC.Localizer["StdReports.ColAvgUse"];
            this.BrwsTable.ColumnModel.Columns[12].Text = LC.Localizer["StdReports.ColAvgFUsePerKm"];

            this.tableForElectricVehicles = false;
            this.SetReportTitle();
        }
        /// <summary>
        /// Columns 9 (work time) and 11 (distance) keep their captions in both modes; columns 6 and
        /// 7, fuel loss and loss count, are hidden for electric vehicles.
        /// </summary>
        public void SetHeadersForElectricEngineVehicles()
        {
            this.BrwsTable.ColumnModel.Columns[2].Text = LC.Localizer["StdReports.EnergyUsed"];
            this.BrwsTable.ColumnModel.Columns[3].Text = LC.Localizer["StdReports.InitialLevelPercentage"];
            this.BrwsTable.ColumnModel.Columns[4].Text = LC.Localizer["StdReports.ChargesLevelPercentage"];
            this.BrwsTable.ColumnModel.Columns[5].Text = LC.Localizer["StdReports.ChargesCount"];

            this.BrwsTable.ColumnModel.Columns[6].Visible = false;
            this.BrwsTable.ColumnModel.Columns[7].Visible = false;

            this.BrwsTable.ColumnModel.Columns[8].Text = LC.Localizer["StdReports.FinalLevelPercentage"];
            this.BrwsTable.ColumnModel.Columns[10].Text = LC.Localizer["StdReports.AverageEnergyUse"];
            this.BrwsTable.ColumnModel.Columns[12].Text = LC.Localizer["StdReports.AverageEnergyUsedPer100Km"];

            this.tableForElectricVehicles = true;
            // Called last so the title picks up the flag just set.
            this.SetReportTitle();
        }
		/// <summary>
		/// Освобождение неуправляемых ресурсов.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components are disposed only on an explicit Dispose, not from a finalizer.
			if (disposing) 
				if (components != null) 
					components.Dispose();
			
            base.Dispose(disposing);
		}

		#region ===		Component Designer generated code	 ===
		/// <summary>
		/// Необходимый метод для поддержки конструктора - не изменяйте 
		/// содержимое этого метода с помощью редактора кода.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new Container();
            this.rzzpPoHead = new RepHeader();
            this.tableView = new CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.tableView)).BeginInit();
            this.SuspendLayout();
            // 
            // rzzpPoHead
            // 
            this.rzzpPoHead.BackColor = System.Drawing.Color.White;
            this.rzzpPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.rzzpPoHead.Location = new System.Drawing.Point(0, 0);
            this.rzzpPoHead.MainDescName = "Jednostka";
            this.rzzpPoHead.Name = "rzzpPoHead";
            this.rzzpPoHead.Size = new System.Drawing.Size(563, 79);
            this.rzzpPoHead.TabIndex = 6;
            // 
            // tableView
            // 
            this.tableView.AlternatingRowColor = System.Drawing.Color.WhiteSmoke;
            this.tableView.BackSummary = System.Drawing.Color.Beige;
            this.tableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableView.FontSummary = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tableView.ForeSummary = System.Drawing.SystemColors.WindowText;
            this.tableView.FullRowSelect = true;
            this.tableView.GridLines = XPTable.Models.GridLines.Both;
            this.tableView.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.tableView.IndexCol = -1;
            this.tableView.IndexNameCol = null;
            this.tableView.Location = new System.Drawing.Point(0, 79);
            this.tableView.Name = "tableView";
            this.tableView.NoItemsText = "";
            this.tableView.ShowSummary = true;
            this.tableView.Size = new System.Drawing.Size(563, 519);
            this.tableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.tableView.TabIndex = 7;
            this.tableView.Text = "brwsTableDs1";
            // 
            // RzzpPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 598);
            this.Controls.Add(this.tableView);
            this.Controls.Add(this.rzzpPoHead);
            this.DoubleBuffered = true;
            this.Name = "RzzpPoTable";
            this.Text = "RzzpPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.tableView)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region private methods
        /// <summary>
        /// Produces "label MainName", where the label is the energy-usage caption in electric mode
        /// and the fuel caption otherwise.
        /// </summary>
        private void SetReportTitle()
        {
            this.ReportTitle = string.Format("{0} {1}",
                this.tableForElectricVehicles ?
                    LC.Localizer["StdReports.EnergyUsageForVehicles"] :
                    LC.Localizer["StdReports.RZZP_PO_Label"],
                this.rzzpPoHead.MainName);
        }
        #endregion
    }
}
