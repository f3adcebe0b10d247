/*
 * Builds the parameter form for a report on one worker over a date range. Choosing a unit in the
 * tree refills the worker list, and double-clicking a worker with a positive id starts the report.
 * Each read of Parameters runs CheckData, which copies the dates, the unit and the selected worker
 * into one shared RzmpPrParamsObj, looks up the worker's name in the workers cache, and rejects
 * the input when no worker is chosen. Assigning Parameters stores the object and restores the
 * controls through SetContent, setting the unit before the worker.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using FentaTo;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.Reports
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	public class RzmpPrParams : ReportParams, ILocalizable, IFormInitialize
	{
		/// <summary>
		/// One instance is filled in place and returned by every successful get; assigning
		/// Parameters replaces it with the caller's object, so later checks write into that object.
		/// </summary>
		private RzmpPrParamsObj mReportParams = new RzmpPrParamsObj();
		private System.ComponentModel.IContainer components;

		private ComboTreeUnits CBTreeUnits;
		private BevelLine BevelLWorker;
        private WorkerList WorkersList;

		public RzmpPrParams()
		{
			InitializeComponent();

			Localize();
		}

		/// <summary>
		/// Reloads the list with the workers of the unit now selected in the tree.
		/// </summary>
		private void CBTreeUnits_SelectionChanged(object sender,
			DevComponents.AdvTree.AdvTreeNodeEventArgs e)
		{
			int untId = CBTreeUnits.SelectedUnitId;
			FillLViewWorkers(untId);
		}

		private void FillLViewWorkers(int unit)
		{
		    WorkersList.RefreshList(unit);
		}

		private void OnWorkerDblClick(object sender, EventArgs e)
		{
			// Only a positive id opens the report; -1 is the list's value for no selection.
			if (WorkersList.SelectedWorker > 0)
			    GenerateReport();
		}

		#region ILocalizable Members

		public void Localize()
		{
		    if (LC.Localizer != null) {
                BevelLWorker.Text = LC.Localizer["StdReports.RepBevelLWorker"];
            }
		}

		#endregion

		#region IFormInitialize Members

		/// <summary>
		/// The unit tree is reloaded before the base class applies the default dates kept under the
		/// "RZMP_PR" key.
		/// </summary>
		public override bool InitContent()
		{
			CBTreeUnits.RefreshTree();
			SetDefaultDates("RZMP_PR");
			return true;
		}
		#endregion

		private bool CheckData()
		{
			// A null value here comes from assigning null to Parameters, since the cast of null
			// succeeds and SetContent returns at once.
			if (mReportParams == null)
				mReportParams = new RzmpPrParamsObj();

			mReportParams.DateStart = DtRange.StartUTC;
			mReportParams.DateStop = DtRange.StopUTC;

			// Stays -1 when no unit is chosen, which SetContent later reads as no stored unit.
			mReportParams.IdOwner = CBTreeUnits.SelectedUnitId;

			try
			{
				// Without a workers cache the parameters are rejected before the worker check
				// below.
				WorkersCache cache = AGS.CacheMgr.GetCache(CardFiles.ccRez) as WorkersCache;
				if (cache == null)
					return false;

				// If the worker is not found, ToString throws and the catch leaves the name empty,
				// so the id check still decides.
				WorkerCacheObj worker = cache.GetItem(WorkersList.SelectedWorker);
				mReportParams.WorkerName = worker.ToString();
			}
			catch (Exception)
			{
				mReportParams.WorkerName = "";
			}

			// The id is stored before the check below, so a rejected object still holds the
			// negative id.
			mReportParams.WorkerID = WorkersList.SelectedWorker;

			// Warns and returns false, so Parameters yields null and no report is run.
			if (mReportParams.WorkerID < 0)
			{
			    TorlafenMessageBox.Show(
			        LC.Localizer["StdReports.NotSelectedWorker"], LC.Localizer["Messages.Warning"],
			        MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}

			return true;
		}

		public override void SetContent(IReportParameters par)
		{
			if (par == null)
				return;
			// The base class restores its own part of the parameters before the unit and worker
			// are handled here.
			base.SetContent(par);

			// A negative unit means none was stored; the worker's own unit is selected instead, so
			// the list holds that worker.
			if (((RzmpPrParamsObj)par).IdOwner < 0)
			{
				WorkersCache cache = AGS.CacheMgr.GetCache(CardFiles.ccRez) as WorkersCache;
				if (cache == null)
					return;

				WorkerCacheObj worker = cache.GetItem(((RzmpPrParamsObj)par).WorkerID);
				if (worker == null)
					return;

				CBTreeUnits.SelectedUnitId = worker.IdOwner;
			}
			else
				CBTreeUnits.SelectedUnitId = ((RzmpPrParamsObj)par).IdOwner;

			// Set after the unit so the worker is picked from the list built for that unit.
			WorkersList.SelectedWorker = ((RzmpPrParamsObj)par).WorkerID;
		}

		[System.ComponentModel.Browsable(false)]
		public override IReportParameters Parameters
		{
			// Re-reads every control on each get; returns null in the designer or when validation
			// fails.
			get
			{
				if (DesignMode == false)
				{
					if (CheckData() == true)
						return mReportParams;
					else
						return null;
				}
				else
					return null;
			}
			set
			{
				// Only RzmpPrParamsObj is accepted; any other parameter type throws
				// InvalidCastException here.
				mReportParams = (RzmpPrParamsObj)value;
				SetContent(value);
			}
		}

		#region Component Designer generated code
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.BevelLWorker = new BevelLine();
			this.CBTreeUnits = new ComboTreeUnits(this.components);
            this.WorkersList = new WorkerList();
			((System.ComponentModel.ISupportInitialize)(this.WorkersList)).BeginInit();
			this.BackPanelDt.SuspendLayout();
			this.BackPanel.SuspendLayout();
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
			this.CBTreeUnits.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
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
			this.BevelLWorker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
			this.BevelLWorker.Angle = 90;
			this.BevelLWorker.BackColor = System.Drawing.Color.Transparent;
			this.BevelLWorker.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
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
			this.WorkersList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.WorkersList.EnableWordWrap = true;
			this.WorkersList.FullRowSelect = true;
			this.WorkersList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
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
			// RzmpPrParams
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(348, 643);
			this.Name = "RzmpPrParams";
			this.Text = "RzmpPrParams";
			((System.ComponentModel.ISupportInitialize)(this.WorkersList)).EndInit();
			this.BackPanelDt.ResumeLayout(false);
			this.BackPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}

	/// <summary>
	/// Report parameters for one worker; -1 in WorkerID and IdOwner means nothing selected.
	/// </summary>
	public class RzmpPrParamsObj:IReportParameters
	{
		private DateTime mDateStart;
		private DateTime mDateStop;

		private int mWorkerID;
		private string mWorkerName;

		private int mIdOwner;

		public RzmpPrParamsObj()
		{
			// Both dates start at local now; CheckData overwrites them with UTC values from the
			// range control.
			mDateStart = DateTime.Now;
			mDateStop = DateTime.Now;
			mWorkerName = "";

			// -1 in both ids matches the controls' own value for no selection.
			mWorkerID = -1;
			mIdOwner = -1;
		}

		/// <summary>
		/// Copies all five fields; a null source throws NullReferenceException.
		/// </summary>
		public RzmpPrParamsObj(RzmpPrParamsObj obj)
		{
			mDateStart = obj.mDateStart;
			mDateStop = obj.mDateStop;
			mWorkerName = obj.mWorkerName;

			mWorkerID = obj.mWorkerID;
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
		}

		public int WorkerID
		{
			get { return mWorkerID; }
			set { mWorkerID = value; }
		}

		public string WorkerName
		{
			get { return mWorkerName; }
			set { mWorkerName = value; }
		}

		public int IdOwner
		{
			get { return mIdOwner; }
			set { mIdOwner = value; }
		}
	}
}
