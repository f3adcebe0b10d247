/*
 * Holds the parameter panel for the RDP_PR report: choosing a unit in the tree refills the worker
 * list for that unit, and a double click on a worker starts generation. Reading Parameters runs
 * CheckData, which writes the date range, unit and worker into one held RdpPrParamsObj and yields
 * null when validation fails. Setting Parameters keeps the given object and pushes it back into
 * the controls through SetContent, with the unit chosen before the worker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using DevComponents.AdvTree;

using FentaTo;
using Torlafen.Kernel;
using Torlafen.DataTypes;

using Torlafen.Plugins;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Parameter panel with a date range, an organisational unit and a single worker.
	/// </summary>
	public class RdpPrParams : ReportParams, Torlafen.LangTools.ILocalizable, IFormInitialize
	{
		private System.ComponentModel.IContainer components;
		private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
		private Torlafen.Kernel.BevelLine BevelLWorker;
		private Torlafen.CommonComp.WorkerList WorkersList;
		/// <summary>
		/// The getter refills and returns this same instance each time, so an object returned
		/// earlier changes along with later reads.
		/// </summary>
		private RdpPrParamsObj mReportParams = new RdpPrParamsObj();


		public RdpPrParams() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			Localize();
		}
		
		private void CBTreeUnits_SelectionChanged(object sender, AdvTreeNodeEventArgs e) {
			// The ID is passed on as it stands, including the -1 the tree holds before any unit is
			// chosen.
			int unit = CBTreeUnits.SelectedUnitId;			
			FillLViewWorkers(unit);
		}

		private void FillLViewWorkers(int unit) {
			WorkersList.RefreshList(unit);			
		}

		private void OnWorkerDblClick(object sender, EventArgs e) {
			// A double click generates the report only when a worker is selected.
			if (WorkersList.SelectedWorker > 0)
				GenerateReport();
		}
			   
		public void Localize() {
			if (LC.Localizer != null) {
				BevelLWorker.Text = LC.Localizer["StdReports.RepBevelLWorker"];
			}
		}

		#region Set params

		public override bool InitContent() {
			CBTreeUnits.RefreshTree();
			// Uses the same symbol as the form, so both load the same stored default dates.
			SetDefaultDates("RDP_PR");
			return true;
		}

		/// <summary>
		/// Copies the panel state into mReportParams. It returns false, which makes Parameters
		/// return null, when the workers cache is missing or no worker is selected.
		/// </summary>
		private bool CheckData() {
			// The setter can store a null value, so a fresh object is created here before any
			// field is written.
			if (mReportParams == null) {
				mReportParams = new RdpPrParamsObj();
			}
			mReportParams.DateStart = DtRange.StartUTC;
			mReportParams.DateStop = DtRange.StopUTC;
			mReportParams.IdOwner = CBTreeUnits.SelectedUnitId;
			// If the worker lookup throws, the name is left empty but the report can still run.
			try {
				WorkersCache workers = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
				if (workers == null)
					return false;
				// With no worker picked, the ID looked up here is still -1, because the check for
				// a missing worker comes after this lookup.
				WorkerCacheObj workCO = workers.GetItem(WorkersList.SelectedWorker);
				mReportParams.WorkerName = workCO.ToString();
			}
			catch (Exception) {
				mReportParams.WorkerName = "";
			}
			// When this check fails, the dates, unit and name have already been written into
			// mReportParams.
			mReportParams.WorkerID = WorkersList.SelectedWorker;
			// SelectedWorker starts at -1, so a negative ID means no worker was picked.
			if (mReportParams.WorkerID < 0) {
					TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedWorker"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			return true;
		}

		public override void SetContent(IReportParameters par) {			
			if (par == null) return;
			base.SetContent(par);
			// With a negative IdOwner, the unit comes from the worker's cache entry. If the cache
			// or the entry is missing, the method returns before selecting the worker.
			if(((RdpPrParamsObj) par).IdOwner < 0)
			{
				WorkersCache workers = AGS.CacheMgr.GetCache(CardFiles.Workers) as WorkersCache;
				if (workers == null)
					return;
				WorkerCacheObj cache = workers.GetItem(((RdpPrParamsObj) par).WorkerID);
				if (cache == null)
					return;
				// Takes the worker's own unit, so the list below is filled with the unit that
				// contains this worker.
				CBTreeUnits.SelectedUnitId = cache.IdOwner;
			}
			else
			{
				CBTreeUnits.SelectedUnitId = ((RdpPrParamsObj) par).IdOwner;
			}
			// This is set after the unit so that the worker is chosen within that unit's list.
			WorkersList.SelectedWorker = ((RdpPrParamsObj) par).WorkerID;			
		}

		#endregion

		#region get/set Parameters

		[Browsable(false)]
		public override IReportParameters Parameters {
			get {
				// In the designer no parameters are built, so the cache and message box are not
				// touched.
				if (!DesignMode) {
					if (CheckData())
						return (IReportParameters)mReportParams;
					else
						return null;
				}
				return null;
			}
			set {
				// The next get overwrites this object's dates, unit and worker from the panel.
				mReportParams = (RdpPrParamsObj)value;
				// A null value makes SetContent return at once, leaving the controls unchanged.
				SetContent((IReportParameters)value);
			}
		}
		
		#endregion
		
		#region IDisposable Members

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code


		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
			this.BevelLWorker = new Torlafen.Kernel.BevelLine();
			this.WorkersList = new Torlafen.CommonComp.WorkerList();
			 
			 
			this.BackPanelDt.SuspendLayout();
			this.BackPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.WorkersList)).BeginInit();
			this.SuspendLayout();
			// 
			// BackPanelDt
			// 
			this.BackPanelDt.Size = new System.Drawing.Size(348, 130);
			this.BackPanelDt.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.BackPanelDt.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanelDt.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanelDt.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.BackPanelDt.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.BackPanelDt.Style.GradientAngle = 90;
			// 
			// BackPanel
			// 
			this.BackPanel.Controls.Add(this.WorkersList);
			this.BackPanel.Controls.Add(this.CBTreeUnits);
			this.BackPanel.Controls.Add(this.BevelLWorker);
			this.BackPanel.Size = new System.Drawing.Size(348, 535);
			this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
			this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.BackPanel.Style.GradientAngle = 90;
			// 
			// DtRangeCanv
			// 			 
			this.DtRangeCanv.ShowTime = false;
			this.DtRangeCanv.Size = new System.Drawing.Size(348, 108);
			// 
			// CBTreeUnits
			// 
			this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
			// 
			// 
			// 
			this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
			this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CBTreeUnits.ButtonDropDown.Visible = true;
			this.CBTreeUnits.ImageIndex = 0;
			this.CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
			this.CBTreeUnits.Location = new System.Drawing.Point(3, 24);
			this.CBTreeUnits.Name = "CBTreeUnits";
			this.CBTreeUnits.SelectedUnit = null;
			this.CBTreeUnits.SelectedUnitId = -1;			
			this.CBTreeUnits.Size = new System.Drawing.Size(342, 23);
			this.CBTreeUnits.TabIndex = 49;
			this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
			// 
			// BevelLWorker
			// 
			this.BevelLWorker.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.BevelLWorker.Angle = 90;
			this.BevelLWorker.BackColor = System.Drawing.Color.Transparent;
			this.BevelLWorker.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.BevelLWorker.ForeColor = System.Drawing.Color.DarkBlue;
			this.BevelLWorker.Location = new System.Drawing.Point(3, 0);
			this.BevelLWorker.Name = "BevelLWorker";			
			this.BevelLWorker.Size = new System.Drawing.Size(342, 18);
			this.BevelLWorker.TabIndex = 48;
			this.BevelLWorker.Text = "Pracownik";
			// 
			// WorkersList
			// 
			this.WorkersList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
			this.WorkersList.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left) 
				| AnchorStyles.Right)));
			this.WorkersList.EnableWordWrap = true;
			this.WorkersList.FullRowSelect = true;
			this.WorkersList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.WorkersList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.WorkersList.Location = new System.Drawing.Point(3, 53);
			this.WorkersList.Name = "WorkersList";
			this.WorkersList.SelectedWorker = -1;
			this.WorkersList.ShowArchived = false;
			this.WorkersList.Size = new System.Drawing.Size(342, 470);
			this.WorkersList.TabIndex = 51;
			this.WorkersList.Text = "workerList1";
			this.WorkersList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
			this.WorkersList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
			this.WorkersList.DoubleClick += new System.EventHandler(this.OnWorkerDblClick);
			// 
			// RdpPrParams
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(348, 643);
			this.Name = "RdpPrParams";
			this.Text = "RscpKpoParams";
			this.BackPanelDt.ResumeLayout(false);
			this.BackPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.WorkersList)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
