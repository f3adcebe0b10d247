/*
 * Lets the user pick one vehicle and a date range, then shows that vehicle's report as a header
 * plus a table with one row per working day. RdArsParams is the dialog. Each read of its
 * Parameters property copies the dialog state into a RdArsParamsObj. Setting Parameters restores
 * the dialog from one. RdArsTable takes that parameter object in SetContent, but its ReportData
 * must already hold the result set, whose ResultTable fills the grid. The vehicle can be chosen
 * through the unit tree or through a text search, and BFind switches between the two.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo;
using Torlafen.Reports;
using Torlafen.Plugins;
using Torlafen.CommonComp;
using Torlafen.ResData;
using Torlafen.DataTypes;
using XPTable.Models;

namespace Torlafen.UserReports
{
	#region RdArs params dialog class

	/// <summary>
	/// Dialog that owns one parameter object, mReportParams. Reads of Parameters refill that
	/// object, and writes to Parameters replace it.
	/// </summary>
	public class RdArsParams : ReportParams, ILocalizable, IFormInitialize
	{
		// Required designer variable.
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Vehicle list. Its SelectedVehicle becomes the report's MOID, and the designer starts it
		/// at -1, meaning no vehicle.
		/// </summary>
		private MObjectList ObjectList;
		/// <summary>
		/// Unit picker. Its selected unit decides which vehicles the list shows, and it is hidden
		/// while search mode is on.
		/// </summary>
		private ComboTreeUnits CBTreeUnits;
		private Torlafen.Kernel.BevelLine BevelLCar;
		private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
		private DevComponents.DotNetBar.ButtonX BFind;

		/// <summary>
		/// Starts with the defaults of RdArsParamsObj, MOID -1 and IdOwner -1. Assigning Parameters
		/// replaces it with the caller's instance.
		/// </summary>
		private RdArsParamsObj mReportParams = new RdArsParamsObj();

		public RdArsParams()
		{
			InitializeComponent();
			Localize();
		}

		#region Event handlers

		/// <summary>
		/// Refills the vehicle list with the cars of the unit now selected in the tree.
		/// </summary>
		private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
		{
			int unitId = CBTreeUnits.SelectedUnitId;
			FillLViewVehicle(unitId);
		}

		/// <summary>
		/// Loads only objects of type MOTypes.CARS for the given unit id. BFind_Click passes -1
		/// when search mode is on.
		/// </summary>
		private void FillLViewVehicle(int unit)
		{
			ObjectList.RefreshList(unit, MOTypes.CARS);
		}

		#endregion

		#region IPluginsParams Members

		/// <summary>
		/// When no localizer is set, the texts assigned in InitializeComponent stay in place.
		/// </summary>
		public void Localize()
		{
			#region Labels

			if (LC.Localizer != null)
			{
				BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
				BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
			}
			#endregion
		}

		/// <summary>
		/// Loads the unit tree and applies the default dates stored under the "Rd_Ars" key. It
		/// always returns true.
		/// </summary>
		public override bool InitContent()
		{
			CBTreeUnits.RefreshTree();
			SetDefaultDates("Rd_Ars");

			BFind.Image = Torlafen.ResData.Properties.Resources.Zoom16;

			return true;
		}

		/// <summary>
		/// Copies the date range and the current selection into mReportParams, then checks the
		/// vehicle id. An MOID of 0 passes this check, while OnObjectListDblClick asks for an id
		/// above 0.
		/// </summary>
		private bool CheckData()
		{
			// Parameters' setter may have stored null through the cast, so the object is created
			// again before it is filled.
			if (mReportParams == null)
			{
				mReportParams = new RdArsParamsObj();
			}

			// DtRange gives UTC values, which RdArsTable.SetContent turns back into local time for
			// the header.
			mReportParams.DateStart = DtRange.StartUTC;
			mReportParams.DateStop = DtRange.StopUTC;

			mReportParams.MOID = ObjectList.SelectedVehicle;
			mReportParams.VehicleName = ObjectList.SelectedMOName;
			mReportParams.IdOwner = CBTreeUnits.SelectedUnitId;

			// A negative MOID means no vehicle is selected. The user is warned, and Parameters
			// then returns null, so no report runs.
			if (mReportParams.MOID < 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Restores the dialog from a saved parameter object. A null argument is ignored, and
		/// base.SetContent runs first for the parts the base class handles.
		/// </summary>
		public override void SetContent(Torlafen.Kernel.IReportParameters par)
		{
			if (par == null) return;
			base.SetContent(par);

			// Without the cache or the vehicle, the dialog keeps its current unit and vehicle
			// selection.
			MeasureObjectsCache caMO = Torlafen.Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
			if (caMO == null)
				return;

			// The cast throws InvalidCastException when par is not a RdArsParamsObj.
			MeasureObjectObj mOb = caMO.GetItem(((RdArsParamsObj)par).MOID);
			if (mOb == null)
				return;

			// The unit is set before the vehicle. Changing the unit refills the list, and the
			// vehicle id can only be selected once it is in that list.
			CBTreeUnits.SelectedUnitId = mOb.IdOwner;
			ObjectList.SelectedVehicle = ((RdArsParamsObj)par).MOID;
		}


		#endregion

		#region RepBaseParams Members

		/// <summary>
		/// Browsable(false) keeps this property out of the designer's property grid.
		/// </summary>
		[Browsable(false)]
		public override IReportParameters Parameters
		{
			// This getter is not free of side effects. Each read copies the current dialog state
			// into mReportParams and can show a warning box.
			get
			{
				// In design mode the getter returns null, so CheckData and its message box never
				// run inside the designer.
				if (DesignMode == false)
				{
					if (CheckData())
						return mReportParams;
					else
						return null;
				}
				else
					return null;
			}
			set
			{
				// The dialog keeps the caller's own instance, so later reads of Parameters write
				// the dialog state into that same object. A value of another IReportParameters
				// type throws here.
				mReportParams = (RdArsParamsObj)value;
				SetContent(value);
			}
		}

		#endregion

		/// <summary>
		/// Switches between choosing a vehicle through the unit tree and searching for it by text.
		/// </summary>
		private void BFind_Click(object sender, EventArgs e)
		{
			DevComponents.DotNetBar.ButtonX btn = sender as DevComponents.DotNetBar.ButtonX;
			if (btn == null)
				return;

			// AutoCheckOnClick flips Checked before Click fires, so Checked here is the new state:
			// true means search mode, false means unit-tree mode.
			if (btn.Checked)
			{
				// Emptying the box clears any earlier filter through TBFind_TextChanged, but only
				// when the box held text.
				TBFind.Text = "";
				CBTreeUnits.Visible = false;
				TBFind.Visible = true;
				TBFind.Focus();
				// The tree is hidden in search mode, so the list is filled with -1 instead of a
				// unit id and TBFind filters what is shown.
				FillLViewVehicle(-1);
			}
			else
			{
				CBTreeUnits.Focus();
				TBFind.Visible = false;
				CBTreeUnits.Visible = true;

				// The selection is read before the list is refilled, because FillLViewVehicle
				// rebuilds the list and can drop it.
				int selMO_ID = -1;
				if (ObjectList.SelectedMOData != null)
				{
					selMO_ID = ObjectList.SelectedVehicle;
					// Moving the tree to the vehicle's owner unit keeps the vehicle in the
					// refilled list, so it can be selected again below.
					CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
				}

				// Read after the possible move to the owner unit, so the list is refilled for the
				// vehicle's own unit.
				int unit = CBTreeUnits.SelectedUnitId;
				FillLViewVehicle(unit);

				// -1 means nothing was selected, and the list is left without a selection.
				if (selMO_ID > -1)
				{
					ObjectList.SelectedVehicle = selMO_ID;
				}
			}
		}

		/// <summary>
		/// The list is filtered again on every text change, so each keystroke narrows or widens it
		/// at once.
		/// </summary>
		private void TBFind_TextChanged(object sender, EventArgs e)
		{
			// The search text is lowercased before it is passed to the filter.
			ObjectList.Filter(TBFind.Text.ToLower());
		}

		/// <summary>
		/// Double-clicking a vehicle starts the report straight away, without a separate confirm
		/// step.
		/// </summary>
		private void OnObjectListDblClick(object sender, EventArgs e)
		{
			// Only a positive vehicle id starts the report.
			if (ObjectList.SelectedVehicle > 0)
			{
				GenerateReport();
			}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support .
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            this.ObjectList = new Torlafen.CommonComp.MObjectList();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.BevelLCar = new Torlafen.Kernel.BevelLine();
            this.TBFind = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.BFind = new DevComponents.DotNetBar.ButtonX();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).BeginInit();
            this.SuspendLayout();
            // BackPanelDt
            this.BackPanelDt.Size = new System.Drawing.Size(345, 130);
            this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.BackPanelDt.Style.GradientAngle = 90;
            // BackPanel
            this.BackPanel.Controls.Add(this.TBFind);
            this.BackPanel.Controls.Add(this.BFind);
            this.BackPanel.Controls.Add(this.ObjectList);
            this.BackPanel.Controls.Add(this.CBTreeUnits);
            this.BackPanel.Controls.Add(this.BevelLCar);
            this.BackPanel.Size = new System.Drawing.Size(345, 513);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.BackPanel.Style.GradientAngle = 90;
            // DtRangeCanv
            this.DtRangeCanv.ShowTime = false;
            this.DtRangeCanv.Size = new System.Drawing.Size(345, 130);
            // ObjectList
            this.ObjectList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.ObjectList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ObjectList.EnableWordWrap = true;
            this.ObjectList.FullRowSelect = true;
            this.ObjectList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ObjectList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.ObjectList.Location = new System.Drawing.Point(3, 55);
            this.ObjectList.Name = "ObjectList";
            this.ObjectList.NoItemsText = "";
            this.ObjectList.OnlyEPP = false;
            this.ObjectList.RedCarsList = null;
            this.ObjectList.RedMode = Torlafen.CommonComp.MObjectList.RedIconEnum.None;
            this.ObjectList.SelectedVehicle = -1;
            this.ObjectList.SelectionForeColor = System.Drawing.Color.Black;
            this.ObjectList.ShowArchived = false;
            this.ObjectList.ShowCarerMO = true;
            this.ObjectList.Size = new System.Drawing.Size(339, 446);
            this.ObjectList.TabIndex = 50;
            this.ObjectList.Text = "mObjectList1";
            this.ObjectList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.ObjectList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.ObjectList.DoubleClick += new System.EventHandler(this.OnObjectListDblClick);
            // CBTreeUnits
            this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.CBTreeUnits.Location = new System.Drawing.Point(32, 25);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(310, 23);
            this.CBTreeUnits.TabIndex = 49;
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
            // BevelLCar
            this.BevelLCar.Angle = 90;
            this.BevelLCar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.BevelLCar.BackColor = System.Drawing.Color.Transparent;
            this.BevelLCar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLCar.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLCar.Location = new System.Drawing.Point(3, 2);
            this.BevelLCar.Name = "BevelLCar";
            this.BevelLCar.Size = new System.Drawing.Size(339, 18);
            this.BevelLCar.TabIndex = 48;
            this.BevelLCar.Text = "Pojazd";
            // TBFind
            this.TBFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TBFind.Border.Class = "TextBoxBorder";
            this.TBFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBFind.Location = new System.Drawing.Point(31, 26);
            this.TBFind.Name = "TBFind";
            this.TBFind.Size = new System.Drawing.Size(310, 20);
            this.TBFind.TabIndex = 58;
            this.TBFind.Visible = false;
            this.TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
            this.TBFind.WatermarkText = "Szukaj pojazdu";
            this.TBFind.TextChanged += new System.EventHandler(this.TBFind_TextChanged);
            // BFind
            this.BFind.AccessibleRole = System.Windows.Forms.AccessibleRole.CheckButton;
            this.BFind.AutoCheckOnClick = true;
            this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BFind.FocusCuesEnabled = false;
            this.BFind.Location = new System.Drawing.Point(4, 25);
            this.BFind.Name = "BFind";
            this.BFind.Size = new System.Drawing.Size(22, 22);
            this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BFind.TabIndex = 57;
            this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie.";
            this.BFind.Click += new System.EventHandler(this.BFind_Click);
            // RdArsParams
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(345, 643);
            this.Name = "RdArsParams";
            this.Text = "RdArsParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}

	#endregion
	
	#region RdArs Parameters

	/// <summary>
	/// Holds the report parameters: a UTC date range, the vehicle id and name, and the owner unit
	/// id.
	/// </summary>
	public class RdArsParamsObj : IReportParameters
	{
		private DateTime mDateStart;
		private DateTime mDateStop;

		private string mRapName;
		private int mMOID;
		private string mVehicleName;
		private int mIdOwner;

		/// <summary>
		/// The default dates are local DateTime.Now values, while CheckData stores UTC values from
		/// DtRange.
		/// </summary>
		public RdArsParamsObj()
		{
			// Defaults use -1 for "no vehicle" and "no unit", matching the checks in CheckData.
			mDateStart = DateTime.Now;
			mDateStop = DateTime.Now;
			mVehicleName = "";
			mMOID = -1;
			mIdOwner = -1;
		}

		/// <summary>
		/// Copies all six fields. Passing null throws a NullReferenceException.
		/// </summary>
		public RdArsParamsObj(RdArsParamsObj obj)
		{
			mDateStart = obj.mDateStart;
			mDateStop = obj.mDateStop;
			mRapName = obj.mRapName;
			mVehicleName = obj.mVehicleName;
			mMOID = obj.mMOID;
			mIdOwner = obj.mIdOwner;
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

		#region IReportParameters Members

		public string RapName
		{
			get
			{
				return mRapName;
			}
			set
			{
				mRapName = value;
			}
		}

		public string Serialize()
		{
			return "";
		}

		public Torlafen.Kernel.ReportMainParameter GetMainParameter()
		{
			return null;
		}

		public void Deserialize(string xml)
		{
		}

		/// <summary>
		/// The value -1 means no vehicle. CheckData rejects any negative value.
		/// </summary>
		public int MOID { get { return mMOID; } set { mMOID = value; } }

		public string VehicleName { get { return mVehicleName; } set { mVehicleName = value; } }

		/// <summary>
		/// Unit id taken from the tree when the dialog is read.
		/// </summary>
		public int IdOwner { get { return mIdOwner; } set { mIdOwner = value; } }

		#endregion
	}

	#endregion

	#region RdArs results table

	/// <summary>
	/// Report view with a header and a grid. The grid is filled from mReportData.ResultTable, and
	/// the header and title use mParams.
	/// </summary>
	public class RdArsTable : ReportContent, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components = null;
		private RdArsParamsObj mParams;

		private RepHeader RdArsHead;
		private BrwsTableDs TableView;

		private RdArsDataSet mReportData;


		/// <summary>
		/// Both constructors create the controls first and then assign RdArsHead as the base
		/// header, because RdArsHead only exists after InitializeComponent.
		/// </summary>
		public RdArsTable()
		{
			InitializeComponent();
			base.Header = RdArsHead;
			Localize();
		}

		/// <summary>
		/// Passes ContentType.History to the base together with the parent report window.
		/// </summary>
		public RdArsTable(FBaseDockReport parent)
			: base(parent, ContentType.History)
		{
			InitializeComponent();
			base.Header = RdArsHead;
			Localize();
		}

		#region Properties

		public RdArsDataSet ReportData
		{
			get { return mReportData; }
			set { mReportData = value; }
		}

		public RdArsParamsObj Params
		{
			get { return mParams; }
			set { mParams = value; }
		}

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.RdArsHead = new Torlafen.Reports.RepHeader();
			this.TableView = new Torlafen.CommonComp.BrwsTableDs(this.components);
			((System.ComponentModel.ISupportInitialize)(this.TableView)).BeginInit();
			this.SuspendLayout();
			// RdArsHead
			this.RdArsHead.BackColor = System.Drawing.Color.White;
			this.RdArsHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.RdArsHead.Location = new System.Drawing.Point(0, 0);
			this.RdArsHead.MainDescName = "Pojazd";
			this.RdArsHead.Name = "RdArsHead";
			this.RdArsHead.Size = new System.Drawing.Size(572, 79);
			this.RdArsHead.TabIndex = 5;
			// TableView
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
			this.TableView.Size = new System.Drawing.Size(572, 475);
			this.TableView.SortedColumnBackColor = System.Drawing.Color.Transparent;
			this.TableView.TabIndex = 6;
			this.TableView.Text = "brwsTableDs1";
			// RdArsTable
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(572, 554);
			this.Controls.Add(this.TableView);
			this.Controls.Add(this.RdArsHead);
			this.DoubleBuffered = true;
			this.Name = "RdArsTable";
			((System.ComponentModel.ISupportInitialize)(this.TableView)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		#region ReportContent Members
		/// <summary>
		/// Declares the grid columns. Each column is bound to a field name that ResultTable must
		/// provide, for example WrkDay, WeekNo, StartTime or WrkTimeEffAgg.
		/// </summary>
		public override bool InitContent()
		{
			BrwsTable = TableView;
			base.Header = RdArsHead;
			// The month, date and weekday columns all bind to WrkDay and differ only in format.
			// Column order here is the order shown.
			base.AddColumn(new UTCColumn(LC.Localizer["UserReports.ColMonth"], 100), "WrkDay", false, "MMMM");
			base.AddColumn(new TextColumn(LC.Localizer["UserReports.ColWeekNo"], 70), "WeekNo", false);
			base.AddColumn(new UTCColumn(LC.Localizer["UserReports.ColDate"], 80), "WrkDay", false, "yyyy-MM-dd");
			base.AddColumn(new UTCColumn(LC.Localizer["UserReports.ColDayName"], 80), "WrkDay", false, "dddd");
			// "HH:mm" gives a 24-hour clock, so 14:05 shows as 14:05, not 2:05.
			base.AddColumn(new XPTable.Models.DateTimeColumn(LC.Localizer["UserReports.ColStartTime"], 90), "StartTime", false, "HH:mm").Alignment = ColumnAlignment.Center;
			base.AddColumn(new XPTable.Models.DateTimeColumn(LC.Localizer["UserReports.ColStopTime"], 90), "StopTime", false, "HH:mm").Alignment = ColumnAlignment.Center;
			TimeSpanColumn tcol = new TimeSpanColumn(LC.Localizer["UserReports.ColWorkTime"], 90);
			Column col = base.AddColumn(tcol, "WorkTime", false);
			// FormatWithSec is set after AddColumn on the same instance, so the column object is
			// shared.
			tcol.FormatWithSec = false;
			col.Alignment = ColumnAlignment.Center;
			base.AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColBreakTime"], 90), "BreakTime", false).Alignment = ColumnAlignment.Center;
			base.AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColBrTimeAll"], 60), "BrTimeAll", false).Alignment = ColumnAlignment.Center;
			base.AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColWrkTimeIgn"], 60), "WrkTimeIgn", false).Alignment = ColumnAlignment.Center;
			base.AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColWrkTimeR"], 60), "WrkTimeR", false).Alignment = ColumnAlignment.Center;
			base.AddColumn(new TimeSpanColumn(LC.Localizer["UserReports.ColEfWrkTimeR"], 60), "WrkTimeEffAgg", false).Alignment = ColumnAlignment.Center;
			// "P0" multiplies by 100 and rounds, so EfWrkTimeRPercent must be a fraction. For
			// example, 0.853 shows as 85 %.
			base.AddColumn(new DoubleColumn(LC.Localizer["UserReports.ColEfWrkTimeRPercent"], 60), "EfWrkTimeRPercent", false, "P0").Alignment = ColumnAlignment.Center;
			TableView.ContextMenuStrip = base.ContextPopMenu;

			TableView.IndexNames.Add("WrkDay");
			ReportElements.SetTableStyle(base.BrwsTable);
			TableView.ColumnModel.HeaderHeight = 42;
			SetReportTitle();
			// The table starts empty until SetContent fills it with a result.
			this.ClearContent();

			base.InitBrwsTableColumnsHints();

			return true;
		}

		public override void Localize()
		{
			#region Localization
			if (LC.Localizer != null)
			{
				RdArsHead.MainDescName = LC.Localizer["UserReports.Vehicle"];
			}
			#endregion
		}

		/// <summary>
		/// Clears the header and all grid rows, wrapping the row removal in BeginUpdate and
		/// EndUpdate as SetContent does when it adds rows.
		/// </summary>
		public override void ClearContent()
		{
			RdArsHead.ClearContent();
			TableView.BeginUpdate();
			TableView.ClearRows();
			TableView.EndUpdate();
		}

		/// <summary>
		/// The cast throws when param is not a RdArsParamsObj. The header dates, the vehicle name
		/// and the title all come from this object.
		/// </summary>
		public override void SetContent(IReportParameters param)
		{
			mParams = (RdArsParamsObj)param;

			// The parameter dates are UTC, from DtRange.StartUTC and StopUTC, and the header shows
			// them in local time.
			RdArsHead.DateFrom = mParams.DateStart.ToLocalTime();
			RdArsHead.DateTo = mParams.DateStop.ToLocalTime();
			RdArsHead.MainName = mParams.VehicleName;
 
			TableView.BeginUpdate();
			// ReportData must be assigned before SetContent, because its ResultTable is read here.
			TableView.AddRows(mReportData.ResultTable);
			TableView.EndUpdate();	
			SetReportTitle();
		}


		/// <summary>
		/// Adds nothing of its own and passes the call on to the base class.
		/// </summary>
		public override IReportParameters GetParameters(string symbol, object index)
		{
			return base.GetParameters(symbol, index);
		}

		#endregion

		/// <summary>
		/// With label "L" and vehicle "V" the title is "L V". Before the first run it is "L " with
		/// a trailing space.
		/// </summary>
		private void SetReportTitle()
		{
			// mParams is null before the first run, and the title then has only the label.
			ReportTitle = String.Format("{0} {1}", LC.Localizer["UserReports.Rd_Ars_Label"], mParams == null? "" : mParams.VehicleName);
		}
	}


	#endregion

}
