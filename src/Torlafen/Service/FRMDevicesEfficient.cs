/*
 * Builds a device efficiency report on a background worker, shows it in a docked content pane, and
 * lets the user preview, print, or export it to PDF or Excel. After the constructor, InitContent
 * creates the content and parameter panes and the print table. Generate reads the parameters,
 * clears the old result and starts BkgWorker. GetReportData runs the analysis off the UI thread,
 * and OnGetDataComplited either reports a cancel, error or message, or shows the result and stores
 * it in mData. Every output action needs mData, and every button also needs the access flag set by
 * SetGrants.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.SuperGrid.Style;
using ProgressODoom;
using WeifenLuo.WinFormsUI.Docking;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.CommonComp;

using FentaTo.Log;


namespace Torlafen.Service
{
	/// <summary>
	/// Raport Skuteczność urządzeń
	/// </summary>
	public class FRMDevicesEfficient : Torlafen.BaseForms.CFBaseForm, ILocalizable, IFormInitialize, IFormPlugin
	{
		/// <summary>
		/// Localize runs after InitializeComponent because it writes to StatusBar and Tooltips,
		/// which exist only from then on. ChangeColors then replaces the placeholder images that
		/// the designer puts on every button.
		/// </summary>
		public FRMDevicesEfficient()
		{
			InitializeComponent();
			Localize();
			ChangeColors();
		}
		#region fields
		/// <summary>
		/// Pane that displays the generated result; ClearContent and ShowData are called on it
		/// around each run.
		/// </summary>
		private FRMDevEffContent mContent;
		/// <summary>
		/// Pane the user fills in; GetParams copies its values into the parameters of each run.
		/// </summary>
		private FRMDevEffParams	mProperties;

		/// <summary>
		/// Defaults to false, so EnableButtons keeps every button disabled until SetGrants grants
		/// access.
		/// </summary>
		private bool mAccessGranted;

		/// <summary>
		/// Null until a run succeeds and reset to null when a new run starts, so preview, print and
		/// export only ever see a completed result.
		/// </summary>
		private BaseDeviceEfficientAnalize mData;		//wynik generowania raportu do "préview"
		/// <summary>
		/// Created once in InitContent and reused; FillPrintTable refills the same object each
		/// time.
		/// </summary>
		private DataTable mPrintTable;
		#endregion

		#region IFormPlugin & IFormInitialize members
		/// <summary>
		/// Static, so the value is shared by every instance of this form; setting Info on one
		/// instance changes it for all.
		/// </summary>
		private static FormInfo mFormInfo = null;

		public FormInfo Info
		{
			get { return mFormInfo; }
			set { mFormInfo = value; }
		}

		public System.Drawing.Icon FormIcon
		{
			get { return base.Icon; }
		}

		public Dictionary<EFormImage, Image> FormImages
		{
			// No extra image set is supplied; callers receive null.
			get { return null; }
		}

		/// <summary>
		/// Both panes are shown in DocPanel, content first. The print table columns must exist
		/// before any output action, which is why they are created here. Always returns true.
		/// </summary>
		public bool InitContent() {
            base.Icon = Properties.Resources.Service;
			mContent = new FRMDevEffContent(this);
			mContent.InitContent();
			mContent.Show(DocPanel);

			mProperties = new FRMDevEffParams();
			mProperties.InitContent();
			mProperties.Show(DocPanel);

			StatusBar.LabelDateGen.Text = "";
			StatusBar.LabelTime.Text = "";
			StatusBar.CurrentPartProgress.Visible = false;
			EnableButtons(false);
			CreatePrintTableColumns();
			return true;
		}

		/// <summary>
		/// Without a localizer, the designer texts and empty tooltips stay as they are.
		/// </summary>
		public void Localize()
		{
			if (LC.Localizer != null)
			{
				this.Text = LC.Localizer["Service.FRMDeviceEfficientTitle"];
				StatusBar.LabelStatus.Text = LC.Localizer["Common.Ready"];
				Tooltips.SetSuperTooltip(BItemGenerate, new SuperTooltipInfo(LC.Localizer["StdReports.BItemGenerateTitle"], "", LC.Localizer["StdReports.BItemGenerateHint"], null, null, eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemCancel, new SuperTooltipInfo(LC.Localizer["StdReports.BItemCancelTitle"], "", LC.Localizer["StdReports.BItemCancelHint"], null, null, eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemHelp, new SuperTooltipInfo(LC.Localizer["CardFiles.HelpTitle"], "", LC.Localizer["CardFiles.HelpHint"], null, null, eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemPreview, new SuperTooltipInfo(LC.Localizer["StdReports.BItemPreviewTitle"], "", LC.Localizer["StdReports.BItemPreviewHint"], null, null, eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemPrint, new SuperTooltipInfo(LC.Localizer["StdReports.BItemPrintTitle"], "", LC.Localizer["StdReports.BItemPrintHint"], null, null, eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemPDF, new SuperTooltipInfo(LC.Localizer["StdReports.BItemDocTitle"], "", LC.Localizer["StdReports.BItemDocHint"], null, null, eTooltipColor.Yellow));
				Tooltips.SetSuperTooltip(BItemExcel, new SuperTooltipInfo(LC.Localizer["StdReports.BItemExcelTitle"], "", LC.Localizer["StdReports.BItemExcelHint"], null, null, eTooltipColor.Yellow));
			}
		}

		public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
		{
			base.RefreshContent(reason, param);
		}

		public override bool SetGrants(EUserRightLevel level)
		{
			// These four levels lose access and every other level gets it; the method reports
			// success in both cases.
			if (level == EUserRightLevel.Preview || level == EUserRightLevel.NotEnoughRights || level == EUserRightLevel.Mngr || level == EUserRightLevel.SupMngr)
				mAccessGranted = false;
			else
				mAccessGranted = true;
			return true;
		}

		#endregion

		#region helpers, events & handlers

		/// <summary>
		/// Passing true means a run is in progress: only Cancel is enabled. Passing false enables
		/// Generate, and enables the four output buttons only if mData holds a result. Every button
		/// still needs access.
		/// </summary>
		private void EnableButtons(bool generate)
		{
			BItemGenerate.Enabled = mAccessGranted && !generate;
			BItemCancel.Enabled = mAccessGranted && generate;
			BItemExcel.Enabled = mAccessGranted && !generate && (mData != null);
			BItemPDF.Enabled = mAccessGranted && !generate && (mData != null);
			BItemPreview.Enabled = mAccessGranted && !generate && (mData != null);
			BItemPrint.Enabled = mAccessGranted && !generate && (mData != null);
		}

		private void ChangeColors()
		{
			BItemGenerate.Image = ResData.Properties.Resources.Generate16;
			BItemCancel.Image = ResData.Properties.Resources.Cancel16;
			BItemExcel.Image = ResData.Properties.Resources.ExcelExport16;
			BItemPDF.Image = ResData.Properties.Resources.Exportpdf16;
			BItemPreview.Image = ResData.Properties.Resources.Preview16;
			BItemPrint.Image = ResData.Properties.Resources.Printer16;
			BItemHelp.Image = ResData.Properties.Resources.Info16;
		}

		//raport generation
		private void OnBtnGenerateClick(object sender, EventArgs e)
		{
			DevEfficientAnalizeParams par = new DevEfficientAnalizeParams();
			// If GetParams returns false, nothing else runs: the old result, status bar and
			// buttons stay unchanged.
			if (!mProperties.GetParams(par))
				return;

			//poinformuj kontener o rozpoczęciu generowania raportu (jeżeli potrzeba zablokuj menu na kontenerze)
			if (ContentNotify != null)
				ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.ReportGenerating));

			StatusBar.ProgressBar.Start();
			StatusBar.LabelDateGen.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
			StatusBar.LabelStatus.Text = LC.Localizer["Service.DevEfficientStart"];
			StatusBar.LabelTime.Text = "";
			StatusBar.CurrentPartProgress.Visible = true;
			// The old result is dropped before the run, so a cancelled or failed run leaves
			// nothing to print that no longer matches the cleared content pane.
			mData = null;

			// Disabling Generate here also keeps a second RunWorkerAsync from starting while the
			// worker is busy; BackgroundWorker throws if that happens.
			EnableButtons(true);
			mContent.ClearContent();

			BaseDeviceEfficientAnalize work = new BaseDeviceEfficientAnalize();
			work.StartGenerate = DateTime.Now;
			work.Params = par;

			// The analysis object carries the parameters and start time to the worker thread and
			// comes back as the result.
			BkgWorker.RunWorkerAsync(work);
		}

		private void OnBtnCancelClick(object sender, EventArgs e)
		{
			if (TorlafenMessageBox.Show(LC.Localizer["Service.MsgDevEfficientBreakGenerate"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == DialogResult.Yes)
			{
				// CancelAsync only sets CancellationPending; the run stops only when Read notices
				// it.
				BkgWorker.CancelAsync();
			}
		}

		private void OnBtnHelpClick(object sender, EventArgs e)
		{
			AGS.ShowHelp(this, "FRMDeviceEfficient");
		}

		private void GetReportData(object sender, DoWorkEventArgs e)
		{
			// Runs on the worker thread and lowers its priority so the UI stays responsive during
			// a long read.
			Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;

			BackgroundWorker worker = sender as BackgroundWorker;
			BaseDeviceEfficientAnalize b = e.Argument as BaseDeviceEfficientAnalize;

			if (b.Read(worker))
				e.Result = b;
			else
			{
				// If Read failed while a cancel was pending, the run counts as cancelled.
				// Otherwise the error text becomes the result, which OnGetDataComplited shows as a
				// message.
				e.Cancel = worker.CancellationPending;
				e.Result = b.ErrorMsg;
			}
		}

		private void OnGetDataProgress(object sender, ProgressChangedEventArgs e)
		{
			// A UserState, when present, replaces the status text. The percentage updates in both
			// branches.
			if (e.UserState != null)
			{
				StatusBar.LabelStatus.Text = e.UserState.ToString();
				StatusBar.CurrentPartProgress.Value = e.ProgressPercentage;
			}
			else
				StatusBar.CurrentPartProgress.Value = e.ProgressPercentage;
		}

		private void OnGetDataComplited(object sender, RunWorkerCompletedEventArgs e)
		{
			// Leaves generating mode at once. Because mData is still null here, the output buttons
			// stay disabled until the successful branch calls this again.
			EnableButtons(false);
			StatusBar.ProgressBar.Stop(true);
			StatusBar.CurrentPartProgress.Value = 0;
			StatusBar.CurrentPartProgress.Visible = false;

			// Cancelled is checked first because, on a cancelled run, reading e.Result throws
			// InvalidOperationException.
			if (e.Cancelled)
			{
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.ReportFailed));

                StatusBar.LabelTime.Text = "";
                StatusBar.LabelStatus.Text = LC.Localizer["Service.AnalizeCancel"];
                StatusBar.LabelDateGen.Text = "";
			}
			else
			{
				if (ContentNotify != null)
					ContentNotify(this, new ContentNotifyArgs(0, EContentNotifyType.ReportFinished));

				// An exception thrown in GetReportData arrives here. It is shown, then logged, and
				// the early return skips storing any result.
				if (e.Error != null)
				{
					TorlafenMessageBox.Show(e.Error.Message, LC.Localizer["TorlafenClient.AppTitle"], MessageBoxButtons.OK, MessageBoxIconA.Information);
					Logs.Log(Logs.LogLevel.Error, e.Error);
					return;
				}

				// A string result is the ErrorMsg from a failed Read that was not cancelled.
				if (e.Result is string)
					TorlafenMessageBox.Show(e.Result as string, LC.Localizer["TorlafenClient.AppTitle"], MessageBoxButtons.OK, MessageBoxIconA.Information);
				else
				{
					BaseDeviceEfficientAnalize b = e.Result as BaseDeviceEfficientAnalize;
					// The elapsed time is truncated to whole seconds, so 83.7 s shows as 00:01:23.
					TimeSpan delta = TimeSpan.FromSeconds((long)((DateTime.Now - b.StartGenerate).TotalSeconds)); ;
					StatusBar.LabelTime.Text = delta.ToString();

					StatusBar.LabelStatus.Text = LC.Localizer["Common.Ready"];
					mContent.ShowData(b);
					mData = b;
				}
				// Runs again now that mData is set, so the output buttons become enabled.
				EnableButtons(false);
			}
		}
		#endregion

		#region Print, Preview, PDF, Excel
		/// <summary>
		/// Returns null when there is no result; every caller shown checks mData first. Both period
		/// dates are converted with ToLocalTime before formatting.
		/// </summary>
		public MSRepViewHeader FillPrintHeader()
		{
			if (mData == null)
				return null;
			MSRepViewHeader MSRep = new MSRepViewHeader();
			MSRep.FillMembers();
			MSRep.Landscape = true;      // bool Landscape, Gorizontal - true, Vertical - false;                        
			MSRep.RepSymbol = "DevEfficient";    // Identyfikator raportu, Dowolne unikatowe slowo Idzie do stopki czyli do pola: 
			MSRep.RepParamsLine1 = string.Format("Okres raportu {0} - {1}", mData.Params.DateStart.ToLocalTime().ToString(), mData.Params.DateStop.ToLocalTime().ToString());
			MSRep.RepParamsLine2 = mData.Params.ToString();
			return MSRep;
		}

		/// <summary>
		/// Every column is a string so that empty text can mark a category with no events. The
		/// names must match the keys written in FillPrintTable.
		/// </summary>
		private void CreatePrintTableColumns()
		{
			mPrintTable = new DataTable("PrintTable");
			AddColumn(mPrintTable, "Company", System.Type.GetType("System.String"));
			AddColumn(mPrintTable, "Device", System.Type.GetType("System.String"));
			AddColumn(mPrintTable, "Vehicle", System.Type.GetType("System.String"));
			AddColumn(mPrintTable, "OnOffCnt", System.Type.GetType("System.String"));
			AddColumn(mPrintTable, "OnOffTime", System.Type.GetType("System.String"));
			AddColumn(mPrintTable, "NoGPSCnt", System.Type.GetType("System.String"));
			AddColumn(mPrintTable, "NoGPSTime", System.Type.GetType("System.String"));
			AddColumn(mPrintTable, "NoDataCnt", System.Type.GetType("System.String"));
			AddColumn(mPrintTable, "NoDataTime", System.Type.GetType("System.String"));
			AddColumn(mPrintTable, "JumpsCnt", System.Type.GetType("System.String"));
			AddColumn(mPrintTable, "JumpsLen", System.Type.GetType("System.String"));
			AddColumn(mPrintTable, "PowerFailCnt", System.Type.GetType("System.String"));
			AddColumn(mPrintTable, "PowerFailTime", System.Type.GetType("System.String"));
		}

		/// <summary>
		/// The column is added to dt and also returned; adding a name that already exists makes
		/// DataTable throw.
		/// </summary>
		public DataColumn AddColumn(DataTable dt, string name, Type typ)
		{
			DataColumn dc = new DataColumn(name, typ);
			dt.Columns.Add(dc);
			return dc;
		}

		/// <summary>
		/// Clears the rows first so that repeated print or export calls do not pile up rows. When
		/// SkipEfficient is set, devices marked Efficient are left out.
		/// </summary>
		private DataTable FillPrintTable()
		{
			mPrintTable.Rows.Clear();
			String strPeriod;
			foreach (EfficientDeviceInfo ei in mData.Devices)
			{
				if (mData.Params.SkipEfficient && ei.Efficient)
					continue;

				DataRow dr = mPrintTable.NewRow();

				// Drops the "Torlafen_" prefix of BaseName. BaseName must be at least that long, or
				// Substring throws and the whole print, preview or export fails.
				dr["Company"] = ei.BaseName.Substring("Torlafen_".Length);
				dr["Device"] = ei.SerialNR;
				dr["Vehicle"] = ei.MOName;

				// A category with no events gets empty cells rather than 0 and 00:00:00. Hours
				// come from TotalHours, so they can go past 24: 26 h 5 min 3 s prints as 26:05:03.
				if (ei.OnOff.Count > 0)
				{
					strPeriod = string.Format("{0:D2}:{1:D2}:{2:D2}", (long)ei.SummOnOff.TotalHours, (long)ei.SummOnOff.Minutes, (long)ei.SummOnOff.Seconds);
					dr["OnOffCnt"] = ei.OnOff.Count.ToString();
					dr["OnOffTime"] = strPeriod;
				}
				else
				{
					dr["OnOffCnt"] = "";
					dr["OnOffTime"] = "";
				}

				if (ei.NoGPS.Count > 0)
				{
					strPeriod = string.Format("{0:D2}:{1:D2}:{2:D2}", (long)ei.SummNoGPS.TotalHours, (long)ei.SummNoGPS.Minutes, (long)ei.SummNoGPS.Seconds);
					dr["NoGPSCnt"] = ei.NoGPS.Count.ToString();
					dr["NoGPSTime"] = strPeriod;
				}
				else
				{
					dr["NoGPSCnt"] = "";
					dr["NoGPSTime"] = "";
				}

				if (ei.NoData.Count > 0)
				{
					strPeriod = string.Format("{0:D2}:{1:D2}:{2:D2}", (long)ei.SummNoData.TotalHours, (long)ei.SummNoData.Minutes, (long)ei.SummNoData.Seconds);
					dr["NoDataCnt"] = ei.NoData.Count.ToString();
					dr["NoDataTime"] = strPeriod;
				}
				else
				{
					dr["NoDataCnt"] = "";
					dr["NoDataTime"] = "";
				}

				if (ei.Jumps.Count > 0)
				{
					dr["JumpsCnt"] = ei.Jumps.Count.ToString();
					// Formatted with two decimal places, for example 12.345 becomes 12.35 in the
					// current culture.
					dr["JumpsLen"] = ei.SummJumps.ToString("F2");
				}
				else
				{
					dr["JumpsCnt"] = "";
					dr["JumpsLen"] = "";
				}

				if (ei.PowerFail.Count > 0)
				{
					strPeriod = string.Format("{0:D2}:{1:D2}:{2:D2}", (long)ei.SummPowerFail.TotalHours, (long)ei.SummPowerFail.Minutes, (long)ei.SummPowerFail.Seconds);
					dr["PowerFailCnt"] = ei.PowerFail.Count.ToString();
					dr["PowerFailTime"] = strPeriod;
				}
				else
				{
					dr["PowerFailCnt"] = "";
					dr["PowerFailTime"] = "";
				}

				mPrintTable.Rows.Add(dr);
			}
			return mPrintTable;
		}

		// Preview RepView
		private void OnBtnPreviewClick(object sender, EventArgs e)
		{
			// Returns early without data, even though the button is already disabled in that
			// state.
			if (mData == null)
				return;
			MSRepViewHeader MSRep = FillPrintHeader();
			RepPreviewForm form = new RepPreviewForm(FillPrintTable(), MSRep);
			form.ShowDialog();
		}

		private void OnBtnPrintClick(object sender, EventArgs e)
		{
			if (mData == null)
				return;
			MSRepViewHeader MSRep = FillPrintHeader();
			PrintByMSRepView Print = new PrintByMSRepView();
			Print.Print(FillPrintTable(), MSRep); 
		}

		private void OnBtnPDFClick(object sender, EventArgs e)
		{
			if (mData == null)
				return;
			// The export runs only when the user confirms a file name; cancelling the dialog does
			// nothing.
			if (SaveToPDFDlg.ShowDialog() == DialogResult.OK)
			{
				MSRepViewHeader MSRep = FillPrintHeader();
				new ExportByMSRepView().Export(FillPrintTable(), ExportType.PDF, SaveToPDFDlg.FileName, MSRep);
			}
		}

		private void OnBtnExcelClick(object sender, EventArgs e)
		{
			if (mData == null)
				return;
			if (SaveToExcelDlg.ShowDialog() == DialogResult.OK)
			{
				MSRepViewHeader MSRep = FillPrintHeader();
				new ExportByMSRepView().Export(FillPrintTable(), ExportType.Excel, SaveToExcelDlg.FileName, MSRep);
			}
		}
		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the designer component container before the base form.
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
		/// Designer setup. It connects every button to its click handler, and connects BkgWorker to
		/// GetReportData, OnGetDataProgress and OnGetDataComplited. It also turns on progress
		/// reporting and cancellation, without which ReportProgress and CancelAsync would throw.
		/// </summary>
		private void InitializeComponent()
		{
			WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
			WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
			this.ToolBar = new DevComponents.DotNetBar.Bar();
			this.BItemPreview = new DevComponents.DotNetBar.ButtonItem();
			this.BItemPrint = new DevComponents.DotNetBar.ButtonItem();
			this.BItemPDF = new DevComponents.DotNetBar.ButtonItem();
			this.BItemExcel = new DevComponents.DotNetBar.ButtonItem();
			this.BItemGenerate = new DevComponents.DotNetBar.ButtonItem();
			this.BItemCancel = new DevComponents.DotNetBar.ButtonItem();
			this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
			this.DocPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
			this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
			this.BkgWorker = new System.ComponentModel.BackgroundWorker();
			this.StatusBar = new DevEfficientBar();
			this.SaveToPDFDlg = new System.Windows.Forms.SaveFileDialog();
			this.SaveToExcelDlg = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
			this.SuspendLayout();
			// 
			// ToolBar
			// 
			this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
			this.ToolBar.AntiAlias = true;
			this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
			this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
				this.BItemPreview,
				this.BItemPrint,
				this.BItemPDF,
				this.BItemExcel,
				this.BItemGenerate,
				this.BItemCancel,
				this.BItemHelp});
			this.ToolBar.Location = new System.Drawing.Point(0, 0);
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.RoundCorners = false;
			this.ToolBar.Size = new System.Drawing.Size(753, 25);
			this.ToolBar.Stretch = true;
			this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ToolBar.TabIndex = 3;
			this.ToolBar.TabStop = false;
			this.ToolBar.Text = "bar1";
			// 
			// BItemPreview
			// 
			this.BItemPreview.Image = Properties.Resources.FStatus16;
			this.BItemPreview.Name = "BItemPreview";
			this.BItemPreview.Click += new System.EventHandler(this.OnBtnPreviewClick);
			// 
			// BItemPrint
			// 
			this.BItemPrint.Image = Properties.Resources.FStatus16;
			this.BItemPrint.Name = "BItemPrint";
			this.BItemPrint.Click += new System.EventHandler(this.OnBtnPrintClick);
			// 
			// BItemPDF
			// 
			this.BItemPDF.Image = Properties.Resources.FStatus16;
			this.BItemPDF.Name = "BItemPDF";
			this.BItemPDF.Click += new System.EventHandler(this.OnBtnPDFClick);
			// 
			// BItemExcel
			// 
			this.BItemExcel.Image = Properties.Resources.FStatus16;
			this.BItemExcel.Name = "BItemExcel";
			this.BItemExcel.Click += new System.EventHandler(this.OnBtnExcelClick);
			// 
			// BItemGenerate
			// 
			this.BItemGenerate.BeginGroup = true;
			this.BItemGenerate.Image = Properties.Resources.FStatus16;
			this.BItemGenerate.Name = "BItemGenerate";
			this.BItemGenerate.Click += new System.EventHandler(this.OnBtnGenerateClick);
			// 
			// BItemCancel
			// 
			this.BItemCancel.Image = Properties.Resources.FStatus16;
			this.BItemCancel.Name = "BItemCancel";
			this.BItemCancel.Click += new System.EventHandler(this.OnBtnCancelClick);
			// 
			// BItemHelp
			// 
			this.BItemHelp.Image = Properties.Resources.FStatus16;
			this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
			this.BItemHelp.Name = "BItemHelp";
			this.BItemHelp.Click += new System.EventHandler(this.OnBtnHelpClick);
			// 
			// DocPanel
			// 
			this.DocPanel.ActiveAutoHideContent = null;
			this.DocPanel.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.DocPanel.DefaultFloatWindowSize = new System.Drawing.Size(800, 600);
			this.DocPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DocPanel.DockBackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.DocPanel.DockLeftPortion = 270D;
			this.DocPanel.DockRightPortion = 270D;
			this.DocPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
			this.DocPanel.Location = new System.Drawing.Point(0, 25);
			this.DocPanel.Name = "DocPanel";
			this.DocPanel.ShowDocumentIcon = true;
			this.DocPanel.Size = new System.Drawing.Size(753, 457);
			dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
			autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
			tabGradient1.EndColor = System.Drawing.SystemColors.Control;
			tabGradient1.StartColor = System.Drawing.SystemColors.Control;
			tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			autoHideStripSkin1.TabGradient = tabGradient1;
			dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
			tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
			tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
			dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
			dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
			dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
			tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
			dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
			tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
			tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
			tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
			dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
			tabGradient5.EndColor = System.Drawing.SystemColors.Control;
			tabGradient5.StartColor = System.Drawing.SystemColors.Control;
			tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
			dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
			dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
			dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
			tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
			tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
			tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
			dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
			tabGradient7.EndColor = System.Drawing.Color.Transparent;
			tabGradient7.StartColor = System.Drawing.Color.Transparent;
			tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
			dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
			dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
			dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
			this.DocPanel.Skin = dockPanelSkin1;
			this.DocPanel.TabIndex = 6;
			// 
			// Tooltips
			// 
			this.Tooltips.HoverDelayMultiplier = 1;
			this.Tooltips.IgnoreFormActiveState = true;
			this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
			// 
			// BkgWorker
			// 
			this.BkgWorker.WorkerReportsProgress = true;
			this.BkgWorker.WorkerSupportsCancellation = true;
			this.BkgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.GetReportData);
			this.BkgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnGetDataComplited);
			this.BkgWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.OnGetDataProgress);
			// 
			// StatusBar
			// 
			this.StatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.StatusBar.Location = new System.Drawing.Point(0, 482);
			this.StatusBar.Name = "StatusBar";
			this.StatusBar.Size = new System.Drawing.Size(753, 25);
			this.StatusBar.TabIndex = 4;
			// 
			// SaveToPDFDlg
			// 
			this.SaveToPDFDlg.DefaultExt = "pdf";
			this.SaveToPDFDlg.Filter = "PDF (*.pdf)|*.pdf";
			this.SaveToPDFDlg.Title = "Eksport do pliku PDF";
			// 
			// SaveToExcelDlg
			// 
			this.SaveToExcelDlg.DefaultExt = "xls";
			this.SaveToExcelDlg.Filter = "Excel (*.xls)|*.xls";
			this.SaveToExcelDlg.Title = "Eksport do Excela";
			// 
			// FRMDevicesEfficient
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(753, 507);
			this.Controls.Add(this.DocPanel);
			this.Controls.Add(this.StatusBar);
			this.Controls.Add(this.ToolBar);
			this.Name = "FRMDevicesEfficient";
			this.Text = "FRMDevicesEfficient";
			((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
			this.ResumeLayout(false);
		}

		private DevComponents.DotNetBar.Bar ToolBar;
		private DevComponents.DotNetBar.ButtonItem BItemGenerate;
		private DevComponents.DotNetBar.ButtonItem BItemCancel;
		private DevComponents.DotNetBar.ButtonItem BItemHelp;
		/// <summary>
		/// Holds the progress bar, part progress and labels that the generate, progress and
		/// completion handlers update.
		/// </summary>
		private DevEfficientBar StatusBar;
		protected WeifenLuo.WinFormsUI.Docking.DockPanel DocPanel;
		protected DevComponents.DotNetBar.SuperTooltip Tooltips;
		/// <summary>
		/// Its handlers share state only through the analysis object passed in and returned, plus
		/// the UI thread callbacks.
		/// </summary>
		private System.ComponentModel.BackgroundWorker BkgWorker;
		private DevComponents.DotNetBar.ButtonItem BItemPreview;
		private DevComponents.DotNetBar.ButtonItem BItemPrint;
		private DevComponents.DotNetBar.ButtonItem BItemPDF;
		private DevComponents.DotNetBar.ButtonItem BItemExcel;
		private System.Windows.Forms.SaveFileDialog SaveToPDFDlg;
		private System.Windows.Forms.SaveFileDialog SaveToExcelDlg;

		#endregion
    }
}
