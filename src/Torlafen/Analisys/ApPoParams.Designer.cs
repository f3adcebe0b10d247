using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.BaseForms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo;
using Torlafen.Reports;
using Torlafen.Plugins;

namespace Torlafen.Analisys
{
	public class ApPoParams : ReportParams, ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;

		private MObjectList ObjectList;
		private ComboTreeUnits CBTreeUnits;
		private BevelLine BevelLCar;

		private ApPoParamsObj mReportParams = new ApPoParamsObj();

		public ApPoParams()
		{
			InitializeComponent();
			Localize();
		}
		
		private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
		{
			int unit = CBTreeUnits.SelectedUnitId;
			this.FillLViewVehicle(unit);
		}
		
		private void OnObjectListDblClick(object sender, EventArgs e)
		{
			if (this.ObjectList.SelectedVehicle > 0) this.GenerateReport();
		}
		
		private void FillLViewVehicle(int unit)
		{
			ObjectList.RefreshList(unit, MOTypes.MO_VEHICLE);
		}

		private BevelLine BevelLen;
		private Label LabelLen;
		private DevComponents.DotNetBar.Controls.TextBoxX TBLen;
		private Label label1;
		private CheckBox ChBoxVisitedAreas;
		private CheckBox ChBoxAlarms;
		private CheckBox ChBoxAreas;
		private BevelLine BevelOptions;
		private CheckBox checkBox1;
		
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
				BevelLen.Text = LC.Localizer["StdReports.BevelLenFiltr"];
				LabelLen.Text = LC.Localizer["StdReports.LabelLen"];

				BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
			}
		}

		public override bool InitContent()
		{
			this.CBTreeUnits.RefreshTree();

			base.SetDefaultDates("AP_PO", EReportDefDates.FromEmptyToToday, EPeriods.FullWeek);
			TBLen.Text = AGS.Config.GetValue("/Reports/AP_PO/RouteLen", 0).ToString();
			ChBoxAreas.Checked = AGS.Config.GetValue("/Reports/AP_PO/WidthAreas", true);
			ChBoxAlarms.Checked = AGS.Config.GetValue("/Reports/AP_PO/WidthAlarms", true);
			ChBoxFuel.Checked = AGS.Config.GetValue("/Reports/AP_PO/WidthFuel", true);
			ChBoxVisitedAreas.Checked = AGS.Config.GetValue("/Reports/AP_PO/VisitedAreas", true);
			ChBoxOtherEvents.Checked = AGS.Config.GetValue("/Reports/AP_PO/OtherEvents", true);

			BFind.Image = Torlafen.ResData.Properties.Resources.Zoom16;
			return true;
		}

		private bool CheckData()
		{
			if (mReportParams == null) mReportParams = new ApPoParamsObj();
			
			mReportParams.DateStart = DtRange.StartUTC;
			mReportParams.DateStop = DtRange.StopUTC;
			if (mReportParams.DateStop < mReportParams.DateStart)
			{
				TorlafenMessageBox.Show(LC.Localizer["StdReports.InvalidRangeTime"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			if ((mReportParams.DateStop - mReportParams.DateStart).TotalDays > 7)
			{
				TorlafenMessageBox.Show(LC.Localizer["StdReports.RangeTimeIsTolong"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			mReportParams.MOID = this.ObjectList.SelectedVehicle;
			mReportParams.VehicleName = this.ObjectList.SelectedMOName;
			if(mReportParams.MOID < 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			int LenInt = 0;
			if (!int.TryParse(TBLen.Text.Trim(), out LenInt))
			{
				TorlafenMessageBox.Show(LC.Localizer["StdReports.LenFilterFail"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			mReportParams.Len = LenInt;
			mReportParams.WithAlarms = ChBoxAlarms.Checked;
			mReportParams.WithAreas = ChBoxAreas.Checked;
			mReportParams.WithFuel = ChBoxFuel.Checked;
			mReportParams.VisitedAreas = ChBoxVisitedAreas.Checked;
			mReportParams.OtherEvents = ChBoxOtherEvents.Checked;
			return true;
		}

		public override void SetContent(IReportParameters par)
		{
			if (par == null) return;
			base.SetContent(par);
			ApPoParamsObj o = par as ApPoParamsObj;
			MeasureObjectsCache vehicles = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObject) as MeasureObjectsCache;
			if (vehicles == null) return;
			MeasureObjectObj vehicle = vehicles.GetItem(o.MOID);
			if (vehicle == null) return;

			this.CBTreeUnits.SelectedUnitId = vehicle.IdOwner;
			this.ObjectList.SelectedVehicle = o.MOID;
			TBLen.Text = o.Len.ToString();
			ChBoxAlarms.Checked = mReportParams.WithAlarms;
			ChBoxAreas.Checked = mReportParams.WithAreas;
			ChBoxFuel.Checked = mReportParams.WithFuel;
			ChBoxVisitedAreas.Checked = mReportParams.VisitedAreas;
			ChBoxOtherEvents.Checked = mReportParams.OtherEvents;

		}

		/// <summary>
		/// Parametry raportu
		/// </summary>
		[Browsable(false)]
		public override IReportParameters Parameters
		{
			
			get
			{
				if (!DesignMode)
				{
					if (CheckData()) return mReportParams;
					else return null;
				}
				else return null;
			}


			set
			{
				mReportParams = (ApPoParamsObj)value;
				
				SetContent(value);
			}
		}

		private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
		private DevComponents.DotNetBar.ButtonX BFind;
		private CheckBox ChBoxFuel;
		private CheckBox ChBoxOtherEvents;



		private void BFind_Click(object sender, EventArgs e)
		{
			DevComponents.DotNetBar.ButtonX bx = sender as DevComponents.DotNetBar.ButtonX;
			if (bx == null) return;
			if (bx.Checked)
			{
				TBFind.Text = "";
				CBTreeUnits.Visible = false;
				TBFind.Visible = true;
				TBFind.Focus();
				this.FillLViewVehicle(-1);
			}
			else
			{
				CBTreeUnits.Focus();
				TBFind.Visible = false;
				CBTreeUnits.Visible = true;
				int idSelVehicle = -1;
				if (ObjectList.SelectedMOData!=null)
				{
					idSelVehicle = this.ObjectList.SelectedVehicle;
					CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
				}

				int idComboSelItem = CBTreeUnits.SelectedUnitId;
				this.FillLViewVehicle(idComboSelItem);

				if (idSelVehicle > -1)
					ObjectList.SelectedVehicle = idSelVehicle;
			}
		}

		private void TBFind_TextChanged(object sender, EventArgs e)
		{
			ObjectList.Filter(TBFind.Text.ToLower());
		}

		private void OnCBoxAreasCheckedChange(object sender, EventArgs e)
		{
			ChBoxVisitedAreas.Enabled = ChBoxAreas.Checked;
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
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.ObjectList = new MObjectList();
			this.CBTreeUnits = new ComboTreeUnits(this.components);
			this.BevelLCar = new BevelLine();
			this.BevelLen = new BevelLine();
			this.TBLen = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.LabelLen = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.BevelOptions = new BevelLine();
			this.ChBoxAreas = new System.Windows.Forms.CheckBox();
			this.ChBoxAlarms = new System.Windows.Forms.CheckBox();
			this.ChBoxVisitedAreas = new System.Windows.Forms.CheckBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.TBFind = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.BFind = new DevComponents.DotNetBar.ButtonX();
			this.ChBoxFuel = new System.Windows.Forms.CheckBox();
			this.ChBoxOtherEvents = new System.Windows.Forms.CheckBox();
			this.BackPanelDt.SuspendLayout();
			this.BackPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ObjectList)).BeginInit();
			this.SuspendLayout();
			// 
			// BackPanelDt
			// 
			this.BackPanelDt.Size = new System.Drawing.Size(317, 130);
			this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.BackPanelDt.Style.GradientAngle = 90;
			// 
			// BackPanel
			// 
			this.BackPanel.Controls.Add(this.ChBoxOtherEvents);
			this.BackPanel.Controls.Add(this.ChBoxFuel);
			this.BackPanel.Controls.Add(this.TBFind);
			this.BackPanel.Controls.Add(this.BFind);
			this.BackPanel.Controls.Add(this.ChBoxVisitedAreas);
			this.BackPanel.Controls.Add(this.ChBoxAlarms);
			this.BackPanel.Controls.Add(this.ChBoxAreas);
			this.BackPanel.Controls.Add(this.BevelOptions);
			this.BackPanel.Controls.Add(this.label1);
			this.BackPanel.Controls.Add(this.LabelLen);
			this.BackPanel.Controls.Add(this.TBLen);
			this.BackPanel.Controls.Add(this.BevelLen);
			this.BackPanel.Controls.Add(this.ObjectList);
			this.BackPanel.Controls.Add(this.CBTreeUnits);
			this.BackPanel.Controls.Add(this.BevelLCar);
			this.BackPanel.Size = new System.Drawing.Size(317, 535);
			this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.BackPanel.Style.GradientAngle = 90;
			// 
			// DtRangeCanv
			// 
			this.DtRangeCanv.Size = new System.Drawing.Size(317, 108);
			// 
			// ObjectList
			// 
			this.ObjectList.AlternatingRowColor = Color.FromArgb(244, 244, 244);
			this.ObjectList.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left) 
            | AnchorStyles.Right);
			this.ObjectList.EnableWordWrap = true;
			this.ObjectList.FullRowSelect = true;
			this.ObjectList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.ObjectList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.ObjectList.Location = new System.Drawing.Point(3, 53);
			this.ObjectList.Name = "ObjectList";
			this.ObjectList.NoItemsText = "";
			this.ObjectList.SelectedVehicle = -1;
			this.ObjectList.ShowArchived = false;
			this.ObjectList.ShowCarerMO = true;
			this.ObjectList.Size = new System.Drawing.Size(314, 270);
			this.ObjectList.TabIndex = 50;
			this.ObjectList.Text = "mObjectList1";
			this.ObjectList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
			this.ObjectList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
			this.ObjectList.DoubleClick += new EventHandler(this.OnObjectListDblClick);
			// 
			// CBTreeUnits
			// 
			this.CBTreeUnits.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right);
			this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
			this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
			this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CBTreeUnits.ButtonDropDown.Visible = true;
			this.CBTreeUnits.ImageIndex = 0;
			this.CBTreeUnits.LicenseKey = "YOUR-LICENSE-KEY";
			this.CBTreeUnits.Location = new System.Drawing.Point(32, 24);
			this.CBTreeUnits.Name = "CBTreeUnits";
			this.CBTreeUnits.SelectedUnit = null;
			this.CBTreeUnits.SelectedUnitId = -1;
			this.CBTreeUnits.Size = new System.Drawing.Size(282, 23);
			this.CBTreeUnits.TabIndex = 49;
			this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
			// 
			// BevelLCar
			// 
			this.BevelLCar.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right);
			this.BevelLCar.Angle = 90;
			this.BevelLCar.BackColor = System.Drawing.Color.Transparent;
			this.BevelLCar.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelLCar.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelLCar.Location = new System.Drawing.Point(7, 1);
			this.BevelLCar.Name = "BevelLCar";
			this.BevelLCar.Size = new System.Drawing.Size(307, 18);
			this.BevelLCar.TabIndex = 48;
			this.BevelLCar.Text = "Pojazd";
			// 
			// BevelLen
			// 
			this.BevelLen.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right);
			this.BevelLen.Angle = 90;
			this.BevelLen.BackColor = System.Drawing.Color.Transparent;
			this.BevelLen.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelLen.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelLen.Location = new System.Drawing.Point(3, 329);
			this.BevelLen.Name = "BevelLen";
			this.BevelLen.Size = new System.Drawing.Size(307, 18);
			this.BevelLen.TabIndex = 51;
			this.BevelLen.Text = "Filtr długości tras";
			// 
			// TBLen
			// 
			this.TBLen.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.TBLen.Border.Class = "TextBoxBorder";
			this.TBLen.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TBLen.HideSelection = false;
			this.TBLen.Location = new System.Drawing.Point(19, 372);
			this.TBLen.MaxLength = 6;
			this.TBLen.Name = "TBLen";
			this.TBLen.Size = new System.Drawing.Size(54, 20);
			this.TBLen.TabIndex = 52;
			this.TBLen.Text = "0";
			this.TBLen.TextAlign = HorizontalAlignment.Right;
			// 
			// LabelLen
			// 
			this.LabelLen.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.LabelLen.AutoSize = true;
			this.LabelLen.Location = new System.Drawing.Point(16, 356);
			this.LabelLen.Name = "LabelLen";
			this.LabelLen.Size = new System.Drawing.Size(147, 13);
			this.LabelLen.TabIndex = 53;
			this.LabelLen.Text = "Nie pokazuj tras krótszych niż";
			// 
			// label1
			// 
			this.label1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(75, 376);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(15, 13);
			this.label1.TabIndex = 53;
			this.label1.Text = "m";
			// 
			// BevelOptions
			// 
			this.BevelOptions.Anchor = (((AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right));
			this.BevelOptions.Angle = 90;
			this.BevelOptions.BackColor = System.Drawing.Color.Transparent;
			this.BevelOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BevelOptions.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelOptions.Location = new System.Drawing.Point(3, 398);
			this.BevelOptions.Name = "BevelOptions";
			this.BevelOptions.Size = new System.Drawing.Size(307, 18);
			this.BevelOptions.TabIndex = 54;
			this.BevelOptions.Text = "Opcje analizy";
			// 
			// ChBoxAreas
			// 
			this.ChBoxAreas.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.ChBoxAreas.AutoSize = true;
			this.ChBoxAreas.Checked = true;
			this.ChBoxAreas.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ChBoxAreas.Location = new System.Drawing.Point(19, 422);
			this.ChBoxAreas.Name = "ChBoxAreas";
			this.ChBoxAreas.Size = new System.Drawing.Size(101, 17);
			this.ChBoxAreas.TabIndex = 55;
			this.ChBoxAreas.Text = "Analizuj obszary";
			this.ChBoxAreas.UseVisualStyleBackColor = true;
			this.ChBoxAreas.CheckedChanged += new EventHandler(this.OnCBoxAreasCheckedChange);
			// 
			// ChBoxAlarms
			// 
			this.ChBoxAlarms.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.ChBoxAlarms.AutoSize = true;
			this.ChBoxAlarms.Checked = true;
			this.ChBoxAlarms.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ChBoxAlarms.Location = new System.Drawing.Point(19, 464);
			this.ChBoxAlarms.Name = "ChBoxAlarms";
			this.ChBoxAlarms.Size = new System.Drawing.Size(95, 17);
			this.ChBoxAlarms.TabIndex = 56;
			this.ChBoxAlarms.Text = "Analizuj alarmy";
			this.ChBoxAlarms.UseVisualStyleBackColor = true;
			// 
			// ChBoxVisitedAreas
			// 
			this.ChBoxVisitedAreas.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.ChBoxVisitedAreas.AutoSize = true;
			this.ChBoxVisitedAreas.Location = new System.Drawing.Point(38, 442);
			this.ChBoxVisitedAreas.Name = "ChBoxVisitedAreas";
			this.ChBoxVisitedAreas.Size = new System.Drawing.Size(181, 17);
			this.ChBoxVisitedAreas.TabIndex = 57;
			this.ChBoxVisitedAreas.Text = "Analizuj tylko obszary z postojami";
			this.ChBoxVisitedAreas.UseVisualStyleBackColor = true;
			// 
			// checkBox1
			// 
			this.checkBox1.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(19, 439);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(101, 17);
			this.checkBox1.TabIndex = 55;
			this.checkBox1.Text = "Analizuj obszary";
			this.checkBox1.UseVisualStyleBackColor = true;
			// 
			// TBFind
			// 
			this.TBFind.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right);
			this.TBFind.Border.Class = "TextBoxBorder";
			this.TBFind.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TBFind.Location = new System.Drawing.Point(32, 26);
			this.TBFind.Name = "TBFind";
			this.TBFind.Size = new System.Drawing.Size(278, 20);
			this.TBFind.TabIndex = 59;
			this.TBFind.Visible = false;
			this.TBFind.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonFocused;
			this.TBFind.WatermarkText = "Szukaj pojazdu";
			this.TBFind.TextChanged += new EventHandler(this.TBFind_TextChanged);
			// 
			// BFind
			// 
			this.BFind.AccessibleRole = AccessibleRole.CheckButton;
			this.BFind.AutoCheckOnClick = true;
			this.BFind.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
			this.BFind.FocusCuesEnabled = false;
			this.BFind.Location = new System.Drawing.Point(5, 25);
			this.BFind.Name = "BFind";
			this.BFind.Size = new System.Drawing.Size(22, 22);
			this.BFind.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BFind.TabIndex = 58;
			this.BFind.Tooltip = "---Przełacznik\r\n  Filtrowanie po jednostkach lub wyszukiwanie." +
    "";
			this.BFind.Click += new EventHandler(this.BFind_Click);
			// 
			// ChBoxFuel
			// 
			this.ChBoxFuel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.ChBoxFuel.AutoSize = true;
			this.ChBoxFuel.Checked = true;
			this.ChBoxFuel.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ChBoxFuel.Location = new System.Drawing.Point(19, 487);
			this.ChBoxFuel.Name = "ChBoxFuel";
			this.ChBoxFuel.Size = new System.Drawing.Size(95, 17);
			this.ChBoxFuel.TabIndex = 60;
			this.ChBoxFuel.Text = "Analizuj paliwo";
			this.ChBoxFuel.UseVisualStyleBackColor = true;
			// 
			// ChBoxOtherEvents
			// 
			this.ChBoxOtherEvents.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.ChBoxOtherEvents.AutoSize = true;
			this.ChBoxOtherEvents.Checked = true;
			this.ChBoxOtherEvents.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ChBoxOtherEvents.Location = new System.Drawing.Point(19, 510);
			this.ChBoxOtherEvents.Name = "ChBoxOtherEvents";
			this.ChBoxOtherEvents.Size = new System.Drawing.Size(160, 17);
			this.ChBoxOtherEvents.TabIndex = 61;
			this.ChBoxOtherEvents.Text = "Analizuj pozostałe zdarzenia";
			this.ChBoxOtherEvents.UseVisualStyleBackColor = true;
			// 
			// ApPoParams
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(317, 643);
			this.Name = "ApPoParams";
			this.Text = "ApPoParams";
			this.BackPanelDt.ResumeLayout(false);
			this.BackPanel.ResumeLayout(false);
			this.BackPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
