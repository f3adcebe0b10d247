/*
 * Collects report options, holds them, and shows the results of a per-unit GPS route report in a
 * grid. The RztpPrParams panel gets its options from a unit tree and a date range. When
 * ReportParams is read, CheckData copies them into one shared RztpPrParamsObj, or the read returns
 * null after a warning. RztpPrTable shows the results: InitContent builds the columns against
 * ReportData's DataSet and then clears the binding, and SetContent fills the header from a
 * RztpPrParamsObj and binds the "EntryTable" member again. ReportData must be set before the
 * table's InitContent runs, because that method reads mReportData.DataSet.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.GpsReports
{
	public class RztpPrParams : ReportParams,ILocalizable, IFormInitialize
	{
		private BevelLine BevelLUnit;
		private IContainer components;
		/// <summary>
		/// The one instance that the ReportParams getter hands out after CheckData has overwritten
		/// its fields, so callers hold a live reference to it rather than a snapshot.
		/// </summary>
		private RztpPrParamsObj mReportParams = new RztpPrParamsObj();
		private ComboTreeUnits CBTreeUnits;

        public RztpPrParams()
		{
			InitializeComponent();
            Localize();
		}
		
    #region Private methods

    private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
		{
			int unitId = CBTreeUnits.SelectedUnitId;
		}

		/// <summary>
		/// Runs from the constructor after InitializeComponent, so the localized caption replaces
		/// the text set by the designer.
		/// </summary>
		public void Localize()
        {
	    BevelLUnit.Text = LC.Localizer["StdReports.RepBevelLUnit"];
        } // Localize
		
		/// <summary>
		/// DateTime.Today is local midnight, so the range is the whole previous day: opening the
		/// panel on the 10th gives the 9th at 00:00 to the 10th at 00:00.
		/// </summary>
		public override bool InitContent()
		{
		  CBTreeUnits.RefreshTree();
		  DtRange.StartDateTime = DateTime.Today.AddDays(- 1);
		  DtRange.StopDateTime = DateTime.Today;
		  return true;
		}
		
		/// <summary>
		/// Recreates the object if a null was assigned through the setter. The fields are written
		/// before the check, so the object is changed even when validation fails and the method
		/// returns false.
		/// </summary>
		private bool CheckData()
		{
			if (mReportParams == null) mReportParams = new RztpPrParamsObj();
			
			mReportParams.DateStart = DtRange.StartUTC;
			mReportParams.DateStop = DtRange.StopUTC;
			mReportParams.UnitId = CBTreeUnits.SelectedUnitId;
			mReportParams.OrgUnitName = CBTreeUnits.SelectedUnitName;
			// A tree with no selection reports SqlStmt.NullInt as its id; the user is warned and
			// the caller gets false.
			if (mReportParams.UnitId == Torlafen.DBTools.SqlStmt.NullInt)
			{
				TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedUnit"],LC.Localizer["Messages.Warning"],MessageBoxButtons.OK,MessageBoxIconA.Warning);
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// A null argument returns before base.SetContent is called. Any other argument must be a
		/// RztpPrParamsObj, or the cast throws InvalidCastException.
		/// </summary>
		public override void SetContent(IReportParameters par)
		{
            if(par == null)
                return;

		    base.SetContent(par);
			CBTreeUnits.SelectedUnitId = ((RztpPrParamsObj)par).UnitId;
		}
		
		/// <summary>
		/// Hidden from the property grid. In design mode the getter returns null without calling
		/// CheckData, so no warning box appears in the designer.
		/// </summary>
		[Browsable(false)]
		public RztpPrParamsObj ReportParams
		{
			get
			{
				if (!this.DesignMode)
				{
					if (CheckData())
						return mReportParams;
					else
						return null;
				}
				else
					return null;
			}
			// Storing null is allowed: SetContent then returns early, and the next CheckData
			// creates a fresh object.
			set
			{
				mReportParams = value;
				this.SetContent(value);
			}
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(components);
			this.BevelLUnit = new Torlafen.Kernel.BevelLine();
			this.BackPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// BackPanel
			// 
			this.BackPanel.Controls.Add(this.CBTreeUnits);
			this.BackPanel.Controls.Add(this.BevelLUnit);
			this.BackPanel.Size = new System.Drawing.Size(345, 535);
			this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.BackPanel.Style.GradientAngle = 90;
			// 
			// DtRangeCanv
			// 
			this.DtRangeCanv.Size = new System.Drawing.Size(345, 108);
			// 
			// CBTreeUnits
			// 
			this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right));
			this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
			// 
			// 
			// 
			this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
			this.CBTreeUnits.ButtonDropDown.Visible = true;
			this.CBTreeUnits.ImageIndex = 0;
			this.CBTreeUnits.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.CBTreeUnits.Location = new System.Drawing.Point(3, 24);
			this.CBTreeUnits.Name = "CBTreeUnits";
			this.CBTreeUnits.SelectedUnitId = -1;
			this.CBTreeUnits.Size = new System.Drawing.Size(339, 23);
			this.CBTreeUnits.TabIndex = 49;
			this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
			// 
			// BevelLUnit
			// 
			this.BevelLUnit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
									| System.Windows.Forms.AnchorStyles.Right));
			this.BevelLUnit.Angle = 90;
			this.BevelLUnit.BackColor = System.Drawing.Color.Transparent;
			this.BevelLUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelLUnit.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelLUnit.Location = new System.Drawing.Point(3, 0);
			this.BevelLUnit.Name = "BevelLUnit";
			this.BevelLUnit.Size = new System.Drawing.Size(339, 18);
			this.BevelLUnit.TabIndex = 48;
			this.BevelLUnit.Text = "Jedn. org.";
			// 
			// RztpPrParams
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(345, 643);
			this.Name = "RztpPrParams";
			this.Text = "RztpPrParams";
			this.BackPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		
		#endregion
		#endregion
		
	}
	
	/// <summary>
	/// Holds a report's options: a UTC date range as written by the panel, the unit id and the
	/// unit's display name.
	/// </summary>
	public class RztpPrParamsObj : IReportParameters
	{
		private DateTime mDateStart;
		private DateTime mDateStop;
	    private string mRapName;
		private int mUnitId;
		private string mOrgUnitName;

		/// <summary>
		/// Defaults are local DateTime.Now for both bounds, an empty unit name and a unit id of -1;
		/// RapName stays null.
		/// </summary>
		public RztpPrParamsObj()
		  {
			mDateStart = DateTime.Now;
			mDateStop = DateTime.Now;
			mOrgUnitName = "";
		    mUnitId = -1;
		  }

		/// <summary>
		/// Copy constructor.
		/// </summary>
		public RztpPrParamsObj(RztpPrParamsObj obj)
		  {
			// Copies all five fields one by one, including RapName, and obj must not be null.
			// Strings are immutable, so sharing their references is enough.
			mDateStart = obj.mDateStart;
			mDateStop = obj.mDateStop;
			mRapName = obj.mRapName;
			mOrgUnitName = obj.mOrgUnitName;
			mUnitId = obj.mUnitId;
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
	      public string RapName
		  {
	        get { return mRapName; }
	        set { mRapName = value; }
		  }
		  
		public string Serialize()
		{
		  return "";
		}
		
		public ReportMainParameter GetMainParameter()
		{
		  return null;
		}
		
		public void Deserialize(string xml)
		{ 
		  return;
		}
		
		public int UnitId
		{
		  get { return mUnitId; }
		  set { mUnitId = value; }
		}
			
		public string OrgUnitName
		{
		  get { return mOrgUnitName; }
		  set { mOrgUnitName = value; }
		}
	}
	
	public class RztpPrTable : ReportContent, ILocalizable, IFormInitialize
	{
		private TableGridView TableView;
		private IContainer components;
		private RztpPrParamsObj mParams;
		private RztpPrDataSet mReportData;
		private RepHeader RztpPrHead;

   #region ctor
		/// <summary>
		/// Both constructors turn off column auto-generation, so only the columns added in
		/// InitContent appear, and they point Header at the designer-created RztpPrHead.
		/// </summary>
		public RztpPrTable()
		{
			InitializeComponent();
			this.TableView.AutoGenerateColumns = false;
		  Header = RztpPrHead;
		  Localize();
		}
		
		/// <summary>
		/// Passes ContentType.Table to the base together with the owning report window.
		/// </summary>
		public RztpPrTable(FBaseDockReport parent): base(parent,Torlafen.Reports.ContentType.Table)
		{
			InitializeComponent();
			this.TableView.AutoGenerateColumns = false; 
		  Header = RztpPrHead;
		  Localize();
		}
   #endregion
 
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public RztpPrDataSet ReportData
		{
		  get {
		    return mReportData;
		  }
		  set { mReportData = value; }
		}

		public RztpPrParamsObj Params
		{
			get {
				return mParams;
			}
			set{
				mParams = value;
			}
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			this.TableView = new Torlafen.Reports.TableGridView(components);
			this.RztpPrHead = new Torlafen.Reports.RepHeader();
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			// 
			// TableView
			// 
			this.TableView.AllowUserToAddRows = false;
			this.TableView.AllowUserToDeleteRows = false;
			this.TableView.AllowUserToOrderColumns = true;
			this.TableView.AllowUserToResizeRows = false;
			this.TableView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.TableView.DefaultCellStyle = dataGridViewCellStyle3;
			this.TableView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TableView.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
			this.TableView.HighlightSelectedColumnHeaders = false;
			this.TableView.Location = new System.Drawing.Point(0, 99);
			this.TableView.MultiSelect = false;
			this.TableView.Name = "TableView";
			this.TableView.ReadOnly = true;
			this.TableView.RowHeadersVisible = false;
			this.TableView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.TableView.Size = new System.Drawing.Size(563, 499);
			this.TableView.TabIndex = 4;
			this.TableView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.TableView_CellFormatting);
			// 
			// RztpPrHead
			// 
			this.RztpPrHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RztpPrHead.Location = new System.Drawing.Point(0, 29);
			this.RztpPrHead.MainDescName = "Name";
			this.RztpPrHead.Name = "RztpPrHead";
			this.RztpPrHead.Size = new System.Drawing.Size(563, 70);
			this.RztpPrHead.TabIndex = 5;
			this.RztpPrHead.MainDescName = "Jednostka";
			// 
			// RztpPrTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(563, 598);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RztpPrHead);
			this.DoubleBuffered = true;
			this.Name = "RztpPrTable";
			this.Text = "RztpPrTable";
			this.Controls.SetChildIndex(this.RztpPrHead, 0);
			this.Controls.SetChildIndex(this.TableView, 0);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		
		//******************** Методы ReportContent **********************
		public override bool InitContent()
		{
			TableView.AutoGenerateColumns = false;
			TableView.DataMember = "EntryTable";
			// mReportData must already be set here, or reading .DataSet throws
			// NullReferenceException.
			TableView.DataSource = mReportData.DataSet;
			TableView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			TableView.AutoGenerateColumns = false;
			// The third argument of each column ("cWorkerName", "cRouteLen" and so on) is the name
			// that TableView_CellFormatting matches on. Renaming one here stops its formatting.
			TableView.AddTextBoxColumn("WorkerName", LC.Localizer["StdReports.ColWorker"], "cWorkerName", 120); 
		    DataGridViewTextBoxColumn col1 = TableView.AddTextBoxColumn("RouteLen", LC.Localizer["StdReports.ColRouteLenKm"], "cRouteLen", 100);
		    col1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		    col1.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
		    DataGridViewTextBoxColumn col2 = TableView.AddTextBoxColumn("RouteTime", LC.Localizer["StdReports.ColRouteTime"], "cRouteTime", 100);
		    col2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		    col2.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
		    DataGridViewTextBoxColumn col3 = TableView.AddTextBoxColumn("UsedFuel", LC.Localizer["StdReports.ColFuelUsedL"], "cUsedFuel", 100);
		    col3.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		    col3.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
		    DataGridViewTextBoxColumn col4 = TableView.AddTextBoxColumn("RoutesCnt", LC.Localizer["StdReports.ColRouteCnt"], "cRoutesCnt", 50);
		    col4.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		    col4.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
		    DataGridViewTextBoxColumn col5 = TableView.AddTextBoxColumn("AvgSpeed", LC.Localizer["StdReports.ColAvgSpeed"], "cAvgSpeed", 120);
		    col5.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		    col5.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
		    DataGridViewTextBoxColumn col6 = TableView.AddTextBoxColumn("MaxSpeed", LC.Localizer["StdReports.ColMaxSpeed"], "cMaxSpeed", 120);
		    col6.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		    col6.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
		    DataGridViewTextBoxColumn col7 = TableView.AddTextBoxColumn("AvgUsedFuel", LC.Localizer["StdReports.ColAvgFUsePerKm"], "cAvgUsedFuel", 120);
		    col7.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
		    col7.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
		    ReportTitle = LC.Localizer["StdReports.RZTP_PR_Label"];
			// Ends with the grid unbound, so no rows show until SetContent sets DataMember again.
			ClearContent();
			return true;
		}
		
		public override void Localize()
		{
			// Overrides the designer's header caption, but only when a localizer exists.
			if(LC.Localizer != null)
				RztpPrHead.MainDescName = LC.Localizer["StdReports.OrgUnitShort"];
		}
		
		/// <summary>
		/// Empties DataMember but keeps DataSource, so the rows disappear while the columns stay;
		/// SetContent binds them again by restoring "EntryTable".
		/// </summary>
		public override void ClearContent()
		{
		  RztpPrHead.ClearContent();
		  TableView.SuspendLayout();
		  TableView.DataMember = "";
		  TableView.Refresh();
		  TableView.ResumeLayout();
		}
		
		/// <summary>
		/// The cast requires a RztpPrParamsObj. The UTC bounds written by the panel are shown as
		/// local time, so a start of 22:00 UTC shows as 00:00 the next day at UTC+2.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
			mParams = (RztpPrParamsObj)param;
		  RztpPrHead.DateFrom = mParams.DateStart.ToLocalTime();
		  RztpPrHead.DateTo = mParams.DateStop.ToLocalTime();
		  RztpPrHead.MainName = mParams.OrgUnitName;
		  TableView.SuspendLayout();
		  TableView.DataMember = "EntryTable";
		  TableView.Refresh();
		  TableView.ResumeLayout();
		}
		
		private void TableView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
      if(TableView.Columns[e.ColumnIndex].Name == "cRouteTime")
        SetFormDateFormat(e);
      else if (TableView.Columns[e.ColumnIndex].Name == "cRouteLen" ||
               TableView.Columns[e.ColumnIndex].Name == "cUsedFuel" ||
               TableView.Columns[e.ColumnIndex].Name == "cAvgSpeed" ||
               TableView.Columns[e.ColumnIndex].Name == "cMaxSpeed" ||
               TableView.Columns[e.ColumnIndex].Name == "cAvgUsedFuel")
      {
        if (e.Value != null)
        {
          try
          {
            e.Value = Convert.ToDouble(e.Value.ToString()).ToString("F1");
            e.FormattingApplied = true;
          }
          catch (Exception)
          {
            e.FormattingApplied = false;
          }
        } //if
      }
		}

    /// <summary>
    /// Treats the cell as whole seconds: 3725 becomes "01:02:05" and 90000 becomes "1.01:00:00". A
    /// value such as "12.5" or an empty DBNull string raises FormatException, which leaves the cell
    /// to the default formatting.
    /// </summary>
    private static void SetFormDateFormat(DataGridViewCellFormattingEventArgs formatting)
    {
      if (formatting.Value != null)
      {
        try 
        {
          TimeSpan ts = TimeSpan.FromSeconds(Convert.ToInt32(formatting.Value.ToString()));
          formatting.Value = ts.ToString();
          formatting.FormattingApplied = true;
        }
        catch(FormatException) 
        {
          formatting.FormattingApplied = false;
        } //try-catch
      } //if
    } // SetFormDateFormat
	} // RztpPrTable
} // Torlafen.GpsReports
