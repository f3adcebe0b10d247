/*
 * Two report views sit side by side here. RdzpdPoTable shows one vehicle's refuel results, one row
 * per day. InitContent defines the columns, the context-menu drill-downs and the hidden index
 * values. SetContent then fills the header from the parameters and adds rows from the report
 * data's result table. Its GetParameters overloads turn the selected rows into parameters for
 * follow-up reports, into map data, or into an add-refuel dialog. RecpPoChart builds a 3D column
 * chart with three work-time series keyed by unit name, binds it to the data set's chart table,
 * and fills its header in SetContent. In both classes, ReportData or DataSet and Params must be
 * set before the content methods read them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Maps;
using Torlafen.Plugins;
using XPTable.Models;
using DevComponents.DotNetBar;
using Torlafen.FleetMgr;

namespace Torlafen.Reports
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Contents of RDZPD_FM form, result tables and result charts
	/// for measurement object.
	/// </summary>
	public class RdzpdPoTable : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;

	    /// <summary>
	    /// Parameters of the report being shown. SetContent assigns them, and the drill-down
	    /// GetParameters overloads read them. They stay null until then, which SetReportTitle
	    /// tolerates and the other readers do not.
	    /// </summary>
	    private RdzpdPoParamsObj mParams;
		private RepHeader RdzpdPoHead;
		private Torlafen.CommonComp.BrwsTableDs TableView;
		/// <summary>
		/// Result data supplied from outside through ReportData; SetContent reads its ResultTable
		/// without a null check.
		/// </summary>
		private RdzpdPoDataSet mReportData;

		/// <summary>
		/// Initializes a new instance of the RdzpdPoTable.
		/// </summary>		
		public RdzpdPoTable()
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
			// Both constructors run the same steps: InitializeComponent must come first so
			// RdzpdPoHead exists before it becomes the header and Localize writes its label.
			Header = RdzpdPoHead;
			Localize();
		}

	    /// <summary>
	    /// Constructor used when the content is hosted in a docking report window; it registers
	    /// this content with the base as a table.
	    /// </summary>
	    public RdzpdPoTable(FBaseDockReport parent)
            : base(parent, ContentType.Table)
	    {
            InitializeComponent();
            Header = RdzpdPoHead;
            Localize();
	    }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is only created in InitializeComponent, so the null check guards disposal
			// when the designer code has not run.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Properties
		/// <summary>
		/// Report data
		/// </summary>
		public RdzpdPoDataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		/// <summary>
		/// Report parameters
		/// </summary>
		public RdzpdPoParamsObj Params
		{
			get {return mParams;}
			set {mParams = value;}
		}
		#endregion // Properties

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.RdzpdPoHead = new Torlafen.Reports.RepHeader();
            this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
            this.SuspendLayout();
            // 
            // RdzpdPoHead
            // 
            this.RdzpdPoHead.BackColor = System.Drawing.Color.White;
            this.RdzpdPoHead.Dock = System.Windows.Forms.DockStyle.Top;
            this.RdzpdPoHead.Location = new System.Drawing.Point(0, 0);
            this.RdzpdPoHead.MainDescName = "Pojazd";
            this.RdzpdPoHead.Name = "RdzpdPoHead";
            this.RdzpdPoHead.Size = new System.Drawing.Size(563, 79);
            this.RdzpdPoHead.TabIndex = 5;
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
            this.TableView.Size = new System.Drawing.Size(563, 519);
            this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
            this.TableView.TabIndex = 6;
            this.TableView.Text = "brwsTableDs1";
            this.TableView.TableModel.RowHeight = 50;
            this.TableView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TableView_KeyDown);
            this.TableView.MultiSelect = true;
            // 
            // RdzpdPoTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 598);
            this.Controls.Add(this.TableView);
            this.Controls.Add(this.RdzpdPoHead);
            this.DoubleBuffered = true;
            this.Name = "RdzpdPoTable";
            this.Text = "RdzpdPoTable";
            ((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Table content from report data
		/// Call after initializing report parameters
		/// </summary>
		public override bool InitContent()
		{
			// Hands the table and header to the base class, which the AddColumn and AddItemMenu
			// calls below work against.
			BrwsTable = TableView;
			Header = RdzpdPoHead;
			// The date column shows month-day, then the abbreviated day name, so a day in March
			// appears like "03-14 - Thu" (the name follows the current culture).
			AddColumn(new UTCColumn(LC.Localizer["StdReports.ColDate"], 150), "TankDay", @"MM-dd - ddd");
			// F1 keeps one decimal, so a fuel sum of 42.37 displays as 42.4; right alignment lines
			// up the decimals.
			AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelSum"], 120), "FuelSum",
				true, @"F1").Alignment = ColumnAlignment.Right;
			AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColFuelSumD"], 180), "FuelSumD", 
				true, "F1").Alignment = ColumnAlignment.Right;
            AddColumn(new DoubleColumn(LC.Localizer["StdReports.ColDifference"], 140), "Difference", 
				true, @"F1").Alignment = ColumnAlignment.Right;
            AddColumn(new TimeSpanColumn(LC.Localizer["StdReports.ColTankTime"], 80), "TankTime", true).Alignment = ColumnAlignment.Right;
			// Location text is rendered by GTextRenderer and truncated with an ellipsis when it is
			// longer than the 220-pixel column.
			Column locColumn = AddColumn(new TextColumn(LC.Localizer["GpsReports.ColPozHtml"], 220), "LocationHtml");
			locColumn.Alignment = ColumnAlignment.Left;
			locColumn.Renderer = new GTextRenderer(true, GTextWrapMode.TruncateWithEllipsis);

			// Each symbol added here comes back as the symbol argument of a GetParameters overload
			// when its menu item is chosen.
			AddItemMenu("ASP_PO", true);
			AddItemMenu("RZZIP_PO", false);
			AddItemMenu("RSLT_PO", false);
			// This item carries the extra value AddFMRefuel, which the three-argument
			// GetParameters matches to open the refuel dialog instead of a report.
			AddItemMenu("RDZPD_PO", false, LC.Localizer["StdReports.AddFMRefuel"], "AddFMRefuel");
			// The map drill-down is only offered when the maps module is loaded; the
			// FormReportsMap branch of GetParameters is otherwise unreachable from this menu.
			if (AGS.IsMapsModuleLoaded)
			{
				AddItemMenu("FormReportsMap", false);
			}
			// The menu is attached after all items are added, so the table opens the complete
			// list.
			this.TableView.ContextMenuStrip = this.ContextPopMenu;

			// The GetParameters overloads read these values by position. Position 0 is the object
			// id, 1 the day, 2 the fuel sum, and 3 and 4 latitude and longitude, which is the
			// order in which the names are added. Reordering these lines would need matching
			// changes there.
			TableView.IndexNames.Add("IdMeasureObject");
			TableView.IndexNames.Add("TankDay");
            TableView.IndexNames.Add("FuelSum");
			TableView.IndexNames.Add("latitude");
			TableView.IndexNames.Add("longitude");

            ReportElements.SetTableStyle(BrwsTable);

            // mParams may still be null here, so the title gets only the report label until
            // SetContent runs.
            SetReportTitle();
            // Starts the table empty; rows appear only after SetContent.
            ClearContent();

            InitBrwsTableColumnsHints();

            return true;
		}

		/// <summary>
		/// Localize report content according to a selected language.
		/// </summary>
		public override void Localize()
		{
			// The localizer can be null this early (the constructors call Localize), in which case
			// the designer's default label stays.
			if (LC.Localizer != null)
			{
				RdzpdPoHead.MainDescName = LC.Localizer["StdReports.Vehicle"];
			}
		}

		/// <summary>
		/// Remove old data from tables and charts
		/// </summary>
		public override void ClearContent()
		{
            // The header is emptied together with the rows so no old vehicle name or dates remain
            // beside an empty table.
            RdzpdPoHead.ClearContent();

			// BeginUpdate and EndUpdate bracket the change so the table redraws once rather than
			// per row.
			TableView.BeginUpdate();
			TableView.TableModel.Rows.Clear();
			TableView.EndUpdate();
		}

		/// <summary>
		/// Insert parameters and data into header and selected table or chart
		/// </summary>
		/// <param name="param">object of report parameters denoted by abstract parent</param>
		public override void SetContent(IReportParameters param)
		{
            // The cast throws InvalidCastException if another report's parameters are passed, and
            // a null param causes a NullReferenceException on the next line.
            mParams = (RdzpdPoParamsObj)param;
            // Parameter times are held in UTC and shown in the header in local time.
            RdzpdPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RdzpdPoHead.DateTo = mParams.DateStop.ToLocalTime();
            RdzpdPoHead.MainName = mParams.VehicleName;
			
			TableView.BeginUpdate();
			// Rows are added without clearing first, so ClearContent must run before SetContent to
			// avoid duplicated days.
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();

            // Recomputed now that mParams holds the vehicle name.
            SetReportTitle();
		}

		/// <summary>
		/// Create ReportParameters and do other actions before
		/// contents of report container will be set.
		/// </summary>
		/// <param name="symbol">Symbol name of report.</param>
		/// <param name="index">Index of report data.</param>
		/// <returns>object of report parameters denoted by abstract parent</returns>
		public override IReportParameters GetParameters(string symbol, object index)
		{
			switch(symbol)
			{
				// Builds parameters for a one-day drill-down on the selected row. Fuel-sensor, LLS
				// fuel-sensor and odometer parameters of the vehicle are included.
				case("ASP_PO"):
				{
					if(!(index is IList)) 
						throw new ArgumentException("Parameter \"index\" is not a IList type.");
					
					AspPoParamsObj aspPoParams = new AspPoParamsObj();
					// Position 1 of the index is the row's day. It is taken as local midnight and
					// converted to UTC, so the range covers the local calendar day. At UTC+2,
					// local 00:00 becomes 22:00 UTC of the previous day.
					aspPoParams.DateStart = ((DateTime)((IList)index)[1]).ToUniversalTime();
					// 60*60*24-1 = 86399 seconds, so the range ends one second before the next
					// midnight (00:00:00 to 23:59:59 local).
					aspPoParams.DateStop = aspPoParams.DateStart.AddSeconds(60 * 60 * 24 - 1);
					// The vehicle comes from the current report's parameters, not from position 0
					// of the index as in the other branches.
					aspPoParams.MOID = mParams.MOID;
					MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(CardFiles.MEASURE_OBJECTS) as MeasureObjectsCache;
					// A missing cache makes the drill-down return null rather than throw.
					if(moCache == null) return null;
					aspPoParams.VehicleName = moCache.GetItem(aspPoParams.MOID).ToString();

					ParametersCache paramCols = AGS.CacheMgr.GetCache(CardFiles.PARAMETERS) as ParametersCache;
					if(paramCols == null) return null;
					List<ParameterObjExt> parameters = new List<ParameterObjExt>();
					// Keeps only parameters of this vehicle and of the three listed types, each
					// wrapped as ParameterObjExt.
					foreach(ParameterObj par in paramCols.Items)
					{
						if(par.IdMObject != aspPoParams.MOID) continue;
						if(par.ParamType == ParamTypes.SensorFuel || par.ParamType == ParamTypes.SensorFuelLls ||
							par.ParamType == ParamTypes.ODOMETER)
						{
							parameters.Add(new ParameterObjExt(par));
						}
					}
				
					aspPoParams.ParamList = parameters; 
					// Called after ParamList is assigned, so it works on the filtered list.
					aspPoParams.InitializeParamsLst();
					return aspPoParams;
				}
				// Same one-day range as above, but the vehicle id is read from position 0 of the
				// index. Only plain fuel-sensor parameters of that vehicle are collected; LLS
				// sensors and odometers are left out.
				case("RZZIP_PO"):
				{
					if(!(index is IList)) 
						throw new ArgumentException("Parameter \"index\" is not a IList type.");
					IList ind = (IList)index;
					RzzipPoParamsObj rzzipPoParams = new RzzipPoParamsObj();
					rzzipPoParams.DateStart = ((DateTime)ind[1]).ToUniversalTime();
					rzzipPoParams.DateStop = rzzipPoParams.DateStart.AddSeconds(60 * 60 * 24 - 1);
                    MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(CardFiles.MEASURE_OBJECTS) as MeasureObjectsCache;
					if(moCache == null) return null;
					// The unboxing cast requires position 0 to hold a boxed int; any other type
					// throws InvalidCastException.
					int moId = (int)ind[0];
					rzzipPoParams.VehicleName = moCache.GetItem(moId).ToString();

					ParametersCache paramCols = AGS.CacheMgr.GetCache(CardFiles.PARAMETERS) as ParametersCache;
					if(paramCols == null) return null;
					rzzipPoParams.ParamList = new List<ParameterObj>();
					foreach(ParameterObj par in paramCols.Items)
					{
                        if (par.ParamType == ParamTypes.SensorFuel && par.IdMObject == moId)
							rzzipPoParams.ParamList.Add(par);
					}
					return rzzipPoParams;
				}		
				// One-day result report for the row's vehicle, limited to the main tank and
				// showing every kind of fuel change.
				case ("RSLT_PO"):
				{
					if (!(index is IList)) 
						throw new ArgumentException("Parameter \"index\" is not a IList type.");
					IList ind = (IList)index;
					RsltPoParamsObj rsltPoParams = new RsltPoParamsObj();
					rsltPoParams.DateStart = ((DateTime)ind[1]).ToUniversalTime();
					rsltPoParams.DateStop = rsltPoParams.DateStart.AddSeconds(60 * 60 * 24 - 1);
					rsltPoParams.MOID = (int)ind[0];
					rsltPoParams.MainTank = true;
					rsltPoParams.OtherTank = false;
					rsltPoParams.ViewOptions = FuelViewOptions.optShowAll;

					MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(CardFiles.MEASURE_OBJECTS) as MeasureObjectsCache;
					if (moCache == null) return null;
					rsltPoParams.VehicleName = moCache.GetItem((int)ind[0]).ToString();
					return rsltPoParams;
				}
			}
			// Symbols not handled here are passed to the base implementation.
			return base.GetParameters(symbol, index);
		}

		/// <summary>
		/// Create parameter for a report denoted by symbol.
		/// </summary>
		/// <param name="symbol">Symbol name of report.</param>
		/// <param name="rows">Selected rows.</param>
		/// <returns>Object of report parameters denoted by abstract parent</returns>
		public override object GetParameters(string symbol, Row[] rows)
		{
			// Builds map data with one point per selected row that has both coordinates.
			if (symbol == "FormReportsMap")
			{
				RsltPoMapData mapData = new RsltPoMapData();
				int missed = 0;
				foreach(Row row in rows)
				{
					// Rows without a Tag carry no data and are skipped without counting as missed.
					if(row.Tag == null) continue;
					IList dataRow = (IList)row.Tag;
					// A row lacking either latitude or longitude cannot be placed. It is counted,
					// and after the loop a single message reports all such rows at once.
					if(dataRow[3] == DBNull.Value || dataRow[4] == DBNull.Value)
					{
						++missed;
						continue;
					}
                    OneFuelChangeParams fuelParams = new OneFuelChangeParams();
                    // Start and Stop are the same instant, the row's day in UTC, so each point
                    // marks a day rather than a time span.
                    fuelParams.Start = ((DateTime)dataRow[1]).ToUniversalTime();
					fuelParams.Stop = ((DateTime)dataRow[1]).ToUniversalTime();
					fuelParams.Value = (double)dataRow[2];
					fuelParams.LonLat.Latitude = (double)dataRow[3];
                    fuelParams.LonLat.Longitude = (double)dataRow[4];
					// The point name shows the day's fuel value, and the description shows the
					// date formatted as year-month-day in local time.
					fuelParams.PointName = string.Format(LC.Localizer["StdReports.FuelDayVal"], fuelParams.Value);
					fuelParams.PointDesc = string.Format(LC.Localizer["StdReports.TankDayF"],
						fuelParams.Start.ToLocalTime().ToString("yyyy-MM-dd"));
                    mapData.ChangeData.Add(fuelParams);
				}
				if(missed > 0)
					TorlafenMessageBox.Show(LC.Localizer["StdReports.EmptyLocalizationForFuel"], LC.Localizer["StdReports.RDZPD_PO_Label"]);

				// Returns null when no selected row had coordinates, after any message has already
				// been shown.
				if(mapData.ChangeData.Count == 0) return null;
				// Vehicle identity comes from the report parameters, not from the rows, so all
				// points belong to the report's single vehicle.
				mapData.MOID = mParams.MOID;
				mapData.VehicleName = mParams.VehicleName;
				MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(CardFiles.MEASURE_OBJECTS) as MeasureObjectsCache;
				if(moCache == null) return null;
				MeasureObjectObj mo = moCache.GetItem(mapData.MOID);
				mapData.VehicleRefNr = mo.RefName;
				return mapData;
			}
			return base.GetParameters(symbol, rows);
		}

        /// <summary>
        /// Create reports parameter and select add refuel from or to main form
        /// if option isn't found in main form.
        /// </summary>
        /// <param name="symbol">Symbol name of report.</param>
        /// <param name="index">Index of report data.</param>
        /// <param name="special">Parameter for selecting of right action.</param>
        /// <returns>Object of report parameters denoted by abstract parent</returns>
        public override IReportParameters GetParameters(string symbol, object index, object special)
        {
            // The (string) cast throws if special is not a string. A null special passes the cast
            // and simply fails the comparison.
            if (symbol == "RDZPD_PO" && (string) special == "AddFMRefuel")
            {
                if (!(index is IList))
                    throw new ArgumentException("Parameter \"index\" is not a IList type.");
                IList ind = (IList) index;
                int measId = (int) ind[0];
                // The dialog opens for the row's object id, with its date range limited to the
                // report's days converted to local dates.
                var form = new FAddRefuel { IdMeasureObject = measId };
                form.RangeFrom = mParams.DateStart.ToLocalTime().Date;
                form.RangeTo = mParams.DateStop.ToLocalTime().Date;
                // The dialog is modal, so execution waits until it closes, then falls through to
                // the base implementation like any other symbol.
                form.ShowDialog();
            }

            return base.GetParameters(symbol, index, special);
        }

		private void TableView_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+A selects every row, so multi-row actions such as the map drill-down can take
			// the whole table.
			if (e.Control && e.KeyCode == Keys.A)
			{
				BrwsTable.SelectAllRows();
			}
		}
		
        /// <summary>
        /// Set symbol and parameters to report title.
        /// </summary>
        private void SetReportTitle()
        {
            // With no parameters the vehicle part is empty, leaving the label followed by one
            // space.
            ReportTitle = string.Format("{0} {1}", LC.Localizer["StdReports.RDZPD_PO_Label"],
                mParams != null ? mParams.VehicleName : "");
        }	
	}
	

	/// <summary>
	/// Contents of RECP_PO form, result tables and result charts
	/// for measurement object.
	/// </summary>
	public class RecpPoChart : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;

	    /// <summary>
	    /// Parameters set by SetContent; SelParams supplies the header's main name.
	    /// </summary>
	    private RecpPoParamsObj mParams;
		private RepHeader RecpPoHead;
		/// <summary>
		/// Chart source supplied through DataSet; InitContent reads ChartTable without a null
		/// check.
		/// </summary>
		private RecpPoDataSet mDataSet;

		/// <summary>
		/// Initializes a new instance of the RecpPoChart.
		/// </summary>		
		public RecpPoChart()
		{
			//
			// Required for Windows Form Designer support.
			//
			InitializeComponent();
			Header = RecpPoHead;
			Localize();
            // ChartBuilder runs after InitializeComponent because it sizes the chart from the
            // header's height and the form's size.
            ChartBuilder();            
		}

        /// <summary>
        /// Constructor for docked hosting; it registers this content with the base as a chart.
        /// </summary>
        public RecpPoChart(FBaseDockReport parent)
            : base(parent, ContentType.Chart)
        {
            InitializeComponent();
            Header = RecpPoHead;
		    Localize();
            ChartBuilder();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent here never creates components, so the null check is what
			// prevents a NullReferenceException on disposal.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Properties

		/// <summary>
		/// Report data
		/// </summary>
		public RecpPoDataSet DataSet
		{
			get { return mDataSet; }           
			set { mDataSet = value; }
		}

		/// <summary>
		/// Report parameters
		/// </summary>
		public RecpPoParamsObj Params
		{
			get {return mParams;}
			set {mParams = value;}
		}

	    #endregion // Properties

        /// <summary>
        /// Remove old data from tables and charts
        /// </summary>
        public override void ClearContent()
        {
        }

		/// <summary>
		/// Insert parameters and data into header and selected table or chart
		/// </summary>
		/// <param name="param">object of report parameters denoted by abstract parent</param>
		public override void SetContent(IReportParameters param)
		{
            // A null parameter leaves the header and chart unchanged.
            if(param == null) return;
			mParams = (RecpPoParamsObj)param;
			RecpPoHead.DateFrom = mParams.DateStart.ToLocalTime();
			RecpPoHead.DateTo = mParams.DateStop.ToLocalTime();
			RecpPoHead.MainName = mParams.SelParams;

			// Rebinds to the DataSource set in InitContent, so InitContent must have run first.
			ChartView.DataBind();
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.RecpPoHead = new RepHeader();
			this.SuspendLayout();
			// 
			// RecpPoHead
			// 
			this.RecpPoHead.BackColor = Color.White;
			this.RecpPoHead.DateFrom = new System.DateTime(0L);
			this.RecpPoHead.DateTo = new System.DateTime(0L);
			this.RecpPoHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RecpPoHead.Location = new System.Drawing.Point(0, 0);
			this.RecpPoHead.MainDescName = "Jednostka";
			this.RecpPoHead.Name = "RecpPoHead";
			this.RecpPoHead.Size = new System.Drawing.Size(741, 79);
			this.RecpPoHead.TabIndex = 3;
			// 
			// RecpPoChart
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.ClientSize = new System.Drawing.Size(741, 682);
			this.Controls.Add(this.RecpPoHead);
			this.Icon = global::Torlafen.Reports.Properties.Resources.Graph16;
			this.Name = "RecpPoChart";
			this.ResumeLayout(false);
		}


	    /// <summary>
	    /// Creates the chart in code and places it below the header. The three series share MoName
	    /// as X and each reads its own Y column by name, so the chart table must have columns named
	    /// MoName, WorkTime, WorkTimeEff and WorkTimeParam.
	    /// </summary>
	    private void ChartBuilder()
	    {
            ChartView = new Dundas.Charting.WinControl.Chart();
            ChartView.Palette = Dundas.Charting.WinControl.ChartColorPalette.BrightPastel;
            ChartView.BackColor = Color.FromArgb(243, 223, 193);
            // With the header's designer height of 79, the chart starts at y = 89, leaving a
            // 10-pixel gap under the header.
            int chartTop = RecpPoHead.Height + 10;
            // Leaves a 10-pixel margin on each side and 40 pixels at the bottom. The anchors then
            // keep these margins when the form is resized.
            ChartView.Size = new Size(Size.Width - 20, Size.Height - chartTop - 40);
            ChartView.Location = new Point(10, chartTop);
            ChartView.Anchor = AnchorStyles.Bottom | AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            ChartView.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
            ChartView.BorderLineColor = Color.FromArgb(181, 64, 1);
            ChartView.BorderLineWidth = 2;
            ChartView.BorderLineStyle = Dundas.Charting.WinControl.ChartDashStyle.Solid;
            ChartView.AlwaysRecreateHotregions = true;

            Dundas.Charting.WinControl.Series series_WorkTime = new Dundas.Charting.WinControl.Series();
            series_WorkTime.Name = "WorkTime";
            series_WorkTime.ValueMemberX = "MoName";
            series_WorkTime.ValueMembersY = "WorkTime";
            series_WorkTime.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            series_WorkTime.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            series_WorkTime.PaletteCustomColors = new Color[] { };
            series_WorkTime.LabelFormat = "F1";
            series_WorkTime.ShowLabelAsValue = true;
            // EmptyPointValue=Average draws a missing value as the average of its neighbours
            // instead of leaving a gap.
            series_WorkTime.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series_WorkTime.LegendText = LC.Localizer["StdReports.ChWorkTimeSeries"];
            ChartView.Series.Add(series_WorkTime);

            Dundas.Charting.WinControl.Series series_WorkTimeEff = new Dundas.Charting.WinControl.Series();
            series_WorkTimeEff.Name = "WorkTimeEff";
            series_WorkTimeEff.ValueMemberX = "MoName";
            series_WorkTimeEff.ValueMembersY = "WorkTimeEff";
            series_WorkTimeEff.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            series_WorkTimeEff.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            series_WorkTimeEff.PaletteCustomColors = new Color[] { };
            series_WorkTimeEff.LabelFormat = "F1";
            series_WorkTimeEff.ShowLabelAsValue = true;
            series_WorkTimeEff.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series_WorkTimeEff.LegendText = LC.Localizer["StdReports.ChWorkTimeEffSeries"];
            ChartView.Series.Add(series_WorkTimeEff);

            Dundas.Charting.WinControl.Series series_WorkTimeP = new Dundas.Charting.WinControl.Series();
            series_WorkTimeP.Name = "WorkTimeParam";
            series_WorkTimeP.ValueMemberX = "MoName";
            series_WorkTimeP.ValueMembersY = "WorkTimeParam";
            series_WorkTimeP.XValueType = Dundas.Charting.WinControl.ChartValueTypes.String;
            series_WorkTimeP.YValueType = Dundas.Charting.WinControl.ChartValueTypes.Double;
            series_WorkTimeP.PaletteCustomColors = new Color[] { };
            series_WorkTimeP.LabelFormat = "F1";
            series_WorkTimeP.ShowLabelAsValue = true;
            series_WorkTimeP.CustomAttributes = "LabelStyle=Auto, DrawingStyle=Cylinder, EmptyPointValue=Average, ColumnLabelStyle=Horizontal, DrawSideBySide=Auto, PointWidth=0.8";
            series_WorkTimeP.LegendText = LC.Localizer["StdReports.ChWorkTimeParamSeries"];
            ChartView.Series.Add(series_WorkTimeP);

            Dundas.Charting.WinControl.Legend legend1 = new Dundas.Charting.WinControl.Legend();
            legend1.Name = "Default";
            legend1.DockInsideChartArea = false;
            legend1.LegendStyle = Dundas.Charting.WinControl.LegendStyle.Row;
            legend1.AutoFitText = false;
            legend1.AutoFitMinFontSize = 5;
            legend1.BackColor = Color.Transparent;
            legend1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
            legend1.Docking = Dundas.Charting.WinControl.LegendDocking.Bottom;
            ChartView.Legends.Add(legend1);
            // Legend position is fixed in percent of the chart and Auto is turned off, so the
            // chart keeps this layout instead of recalculating it.
            legend1.Position.X = 13.500635F;
            legend1.Position.Y = 92.09201F;
            legend1.Position.Width = 70.30093F;
            legend1.Position.Height = 4.96898F;
            legend1.Position.Auto = false;

            Dundas.Charting.WinControl.ChartArea chartArea1 = new Dundas.Charting.WinControl.ChartArea();
            chartArea1.ShadowColor = Color.Transparent;
            chartArea1.BackColor = Color.OldLace;
            chartArea1.BackGradientType = Dundas.Charting.WinControl.GradientType.TopBottom;
            chartArea1.BackGradientEndColor = Color.White;
            chartArea1.BorderColor = Color.FromArgb(64, 64, 64, 64);
            chartArea1.Name = "Default";
            ChartView.ChartAreas.Add(chartArea1);

            chartArea1.AxisY.Title = LC.Localizer["StdReports.AxisTimeH"];
            chartArea1.AxisY.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisY.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);
            chartArea1.AxisX.LineColor = Color.FromArgb(64, 64, 64, 64);
            chartArea1.AxisX.MajorGrid.LineColor = Color.FromArgb(64, 64, 64, 64);
            Dundas.Charting.WinControl.StripLine xGrid = new Dundas.Charting.WinControl.StripLine();
            xGrid.BackColor = Color.FromArgb(224, 224, 224);
            chartArea1.AxisX.StripLines.Add(xGrid);
            chartArea1.AxisX.LabelStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point);

            // The chart area occupies about 90% of the height, leaving room for the legend placed
            // near 92%.
            chartArea1.Position.X = 0.77860534f;
            chartArea1.Position.Y = 1.5153794F;
            chartArea1.Position.Width = 97.74311F;
            chartArea1.Position.Height = 90.48663F;
            chartArea1.Position.Auto = false;

            chartArea1.Area3DStyle.RightAngleAxes = false;
            // Clustered places the three series side by side per unit in the 3D view rather than
            // one behind another.
            chartArea1.Area3DStyle.Clustered = true;
            chartArea1.Area3DStyle.Perspective = 10;
            chartArea1.Area3DStyle.XAngle = 15;
            chartArea1.Area3DStyle.YAngle = 10;
            chartArea1.Area3DStyle.WallWidth = 0;

            ChartView.BorderSkin.SkinStyle = Dundas.Charting.WinControl.BorderSkinStyle.Emboss;

            Controls.Add(ChartView);
            // Index 0 puts the chart at the front of the z-order, above the header control added
            // earlier.
            Controls.SetChildIndex(ChartView, 0);
	    }

	    /// <summary>
		/// Table content from report data
		/// Call after initializing report parameters
		/// </summary>
		public override bool InitContent()
		{
            // Binds the chart to the data set's chart table; each series then takes its columns by
            // the member names set in ChartBuilder.
            ChartView.DataSource = mDataSet.ChartTable;
		    ChartView.DataBind();
            ReportTitle = LC.Localizer["StdReports.RECP_PO_Label"];
            return true;
		}

		#endregion

		/// <summary>
		/// Localize report content according to a selected language.
		/// </summary>
		public override void Localize()
		{
			// The localizer can be null when the constructors call this, in which case the
			// designer's default label remains.
			if (LC.Localizer != null)
			{
				RecpPoHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
			}
		}
	}
}
