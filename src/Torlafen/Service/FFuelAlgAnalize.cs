/*
 * Fuel algorithm analysis window. Generate takes the choice from the parameters panel, runs
 * BaseFuelAnalize.Read on a BackgroundWorker and fills the list from its FuelChanges when the run
 * completes. mAnalize is shared by Generate, the worker handlers and the elapsed-time display, and
 * each run gets a new one. Every list item carries its FuelChange in Tag. The toolbar handlers
 * write a grade or value through BaseFuelChange and update the object and repaint its row with
 * ShowChange only when that call succeeds. EnableButtons is called after each state change to
 * match the buttons to the worker and the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using WeifenLuo.WinFormsUI.Docking;
using Torlafen.FuelAgregationDefs;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Service.Tools;

namespace Torlafen.Service
{
	/// <summary>
	/// Analiza algorytmu paliwowego (service 6503): the parameters panel (FFuelAnalizeParams) docked
	/// on the right picks a vehicle, one of its fuel aggregations, the change type and grade; Generate
	/// reads the levels and changes of that aggregation in the background (BaseFuelAnalize) and lists
	/// them. The selected change shows its two assessments (FuelChangeDescCanv); it can be accepted,
	/// discarded or given another value (FEditFuelChangeVal), which for a pair of levels without a
	/// stored change adds one (BaseFuelChange).
	/// </summary>
	public class FFuelAlgAnalize : Torlafen.BaseForms.CFBaseForm, ILocalizable, IFormInitialize, IFormPlugin
	{
		private FormInfo mFormInfo;
		private Bar ToolBar;
		private ButtonItem BItemGenerate;
		private ButtonItem BItemCancel;
		private ButtonItem BItemAccept;
		private ButtonItem BItemDiscard;
		private ButtonItem BItemEditValue;
		private ButtonItem BItemHelp;
		private DockPanel DocPanel;
		private FuelAnalizeBar StatusBar;
		private DockContent mContent;
		private ListView LvChanges;
		private FuelChangeDescCanv DescCanv;
		private FFuelAnalizeParams mParamsPanel;
		private BackgroundWorker mWorker;
		private BaseFuelAnalize mAnalize;

		public FFuelAlgAnalize()
		{
			InitializeComponent();
			Localize();
		}

		#region IFormPlugin & IFormInitialize members

		public FormInfo Info
		{
			get { return mFormInfo; }
			set { mFormInfo = value; }
		}

		public Icon FormIcon
		{
			get { return base.Icon; }
		}

		public Dictionary<EFormImage, Image> FormImages
		{
			get { return null; }
		}

		public bool InitContent()
		{
			// Shows the list in the document area and the parameters panel on the right.
			// EnableButtons then leaves the edit buttons off, because nothing runs and nothing is
			// selected.
			mContent.Show(DocPanel, DockState.Document);
			mParamsPanel = new FFuelAnalizeParams();
			mParamsPanel.InitContent();
			mParamsPanel.Show(DocPanel, DockState.DockRight);
			EnableButtons();
			return true;
		}

		public void Localize()
		{
			if (LC.Localizer == null)
				return;
			Text = LC.Localizer["Service.FuelAlgAnalizeTitle"];
			BItemGenerate.Text = LC.Localizer["StdReports.BItemGenerateTitle"];
			BItemCancel.Text = LC.Localizer["StdReports.BItemCancelTitle"];
			BItemAccept.Text = LC.Localizer["Service.FuelChangeGradeAccepted"];
			BItemDiscard.Text = LC.Localizer["Service.FuelChangeGradeDiscard"];
			BItemEditValue.Text = LC.Localizer["Service.FEditFuelChangeValTitle"];
			BItemHelp.Text = LC.Localizer["CardFiles.HelpTitle"];
			LvChanges.Columns[0].Text = LC.Localizer["Service.LabelAggregStart"];
			LvChanges.Columns[1].Text = LC.Localizer["Service.LabelAggregEnd"];
			LvChanges.Columns[2].Text = LC.Localizer["Service.LabelValue"];
			LvChanges.Columns[3].Text = LC.Localizer["Service.LabelChangeSpeedUnit"];
			LvChanges.Columns[4].Text = LC.Localizer["Service.LabelNewChengeValue"];
			LvChanges.Columns[5].Text = LC.Localizer["Service.LabelGrade"];
			StatusBar.LabelCodeName.Text = "";
			StatusBar.LabelStatus.Text = "";
			StatusBar.LabelDateGen.Text = "";
			StatusBar.LabelTime.Text = "";
		}

		#endregion

		/// <summary>
		/// Takes the settings from the parameters panel (it warns and refuses an incomplete choice)
		/// and starts the reading.
		/// </summary>
		public bool Generate()
		{
			// One run at a time: a call made while the worker is busy is ignored.
			if (mWorker.IsBusy)
				return false;
			FuelAnalizeParams par = new FuelAnalizeParams();
			// A false return leaves the previous list, description and status untouched.
			if (!mParamsPanel.GetAggregationID(ref par))
				return false;

			mAnalize = new BaseFuelAnalize();
			mAnalize.Params = par;
			mAnalize.StartGenerate = DateTime.Now;
			LvChanges.Items.Clear();
			DescCanv.Clear();
			DescCanv.SetAlgParams(par.Parameters);
			StatusBar.LabelCodeName.Text = par.MOName;
			StatusBar.LabelDateGen.Text = mAnalize.StartGenerate.ToString("yyyy-MM-dd HH:mm");
			// OnWorkerProgress uses only the status text and never a percentage, so the bar runs
			// on its timer until the run ends.
			StatusBar.ProgressBar.UseTimer = true;
			EnableButtons();
			// The worker gets the same BaseFuelAnalize object as mAnalize, so OnWorkerCompleted
			// can read its FuelChanges on the UI thread.
			mWorker.RunWorkerAsync(mAnalize);
			return true;
		}

		private void OnWorkerDoWork(object sender, DoWorkEventArgs e)
		{
			BaseFuelAnalize analize = (BaseFuelAnalize)e.Argument;
			// Read runs off the UI thread and gets the worker for progress and cancellation. Its
			// bool becomes the run's result.
			e.Result = analize.Read((BackgroundWorker)sender);
			if (mWorker.CancellationPending)
				e.Cancel = true;
		}

		private void OnWorkerProgress(object sender, ProgressChangedEventArgs e)
		{
			FuelAnalizeResult res = e.UserState as FuelAnalizeResult;
			if (res != null)
				StatusBar.LabelStatus.Text = res.ToString();
		}

		private void OnWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			StatusBar.ProgressBar.UseTimer = false;
			TimeSpan elapsed = DateTime.Now - mAnalize.StartGenerate;
			// The elapsed span is printed as a time of day, for example 75 seconds as 00:01:15.
			StatusBar.LabelTime.Text = new DateTime(elapsed.Ticks).ToString("HH:mm:ss");
			// The order matters: reading e.Result throws when the run failed or was cancelled, so
			// Error and Cancelled are tested first. A false from Read is also shown as cancelled.
			if (e.Error != null || e.Cancelled || !(bool)e.Result)
			{
				StatusBar.LabelStatus.Text = LC.Localizer["Service.AnalizeCancel"];
				EnableButtons();
				return;
			}
			LvChanges.BeginUpdate();
			foreach (FuelChange change in mAnalize.FuelChanges)
			{
				ListViewItem li = LvChanges.Items.Add(change.Start.ToLocalTime().ToString());
				li.Tag = change;
				// Adds empty subitems for columns 1 to 5 so ShowChange can set them by index.
				for (int i = 1; i < LvChanges.Columns.Count; i++)
					li.SubItems.Add("");
				ShowChange(li);
			}
			LvChanges.EndUpdate();
			StatusBar.LabelStatus.Text = string.Format("{0}: {1}", LC.Localizer["Service.ColFuelChanges"], mAnalize.FuelChanges.Count);
			EnableButtons();
		}

		private void ShowChange(ListViewItem li)
		{
			FuelChange change = (FuelChange)li.Tag;
			li.SubItems[1].Text = change.Stop.ToLocalTime().ToString();
			li.SubItems[2].Text = change.ChangeVal.ToString("F1");
			li.SubItems[3].Text = change.Speed.ToString("F2");
			// A pair of levels without a stored change (ID 0) has no confirmed value to show.
			li.SubItems[4].Text = change.ID == 0 ? "" : change.AlgConfirmVal.ToString("F1");
			li.SubItems[5].Text = change.Grade.HasValue ? change.Grade.Value.ToString() : "";
		}

		private FuelChange SelectedChange
		{
			// With MultiSelect off, this is the change of the single selected row, or null when no
			// row is selected.
			get { return LvChanges.SelectedItems.Count == 1 ? (FuelChange)LvChanges.SelectedItems[0].Tag : null; }
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			FuelChange change = SelectedChange;
			if (change == null)
				DescCanv.Clear();
			else
				DescCanv.ShowFuelChange(change);
			EnableButtons();
		}

		private void EnableButtons()
		{
			bool busy = mWorker.IsBusy;
			FuelChange change = SelectedChange;
			BItemGenerate.Enabled = !busy;
			BItemCancel.Enabled = busy;
			// A pair of levels without a stored change (ID 0) can only get a value, which adds it.
			BItemAccept.Enabled = !busy && change != null && change.ID != 0;
			BItemDiscard.Enabled = !busy && change != null && change.ID != 0;
			BItemEditValue.Enabled = !busy && change != null;
		}

		private void OnGenerateClick(object sender, EventArgs e)
		{
			Generate();
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			if (mWorker.IsBusy)
				mWorker.CancelAsync();
		}

		private void OnAcceptClick(object sender, EventArgs e)
		{
			FuelChange change = SelectedChange;
			// The local grade changes only if BaseFuelChange.Accept returns true, so a failed call
			// leaves the row as it was.
			if (change != null && change.ID != 0 && BaseFuelChange.Accept(change.ID))
			{
				change.Grade = AcceptFuelChange.Checked;
				ShowChange(LvChanges.SelectedItems[0]);
			}
		}

		private void OnDiscardClick(object sender, EventArgs e)
		{
			FuelChange change = SelectedChange;
			if (change != null && change.ID != 0 && BaseFuelChange.Discard(change.ID))
			{
				change.Grade = AcceptFuelChange.Bad;
				ShowChange(LvChanges.SelectedItems[0]);
			}
		}

		private void OnEditValueClick(object sender, EventArgs e)
		{
			FuelChange change = SelectedChange;
			if (change == null)
				return;
			using (FEditFuelChangeVal dlg = new FEditFuelChangeVal())
			{
				// A new pair starts from its measured change value and a stored change from its
				// confirmed value. A positive change sets IsTank.
				dlg.FuelChangeValue = change.ID == 0 ? change.ChangeVal : change.AlgConfirmVal;
				dlg.IsTank = change.ChangeVal > 0;
				dlg.InitContent();
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return;
				bool ok;
				if (change.ID == 0)
				{
					// Adding the change for a pair with ID 0 also marks it Checked; a stored
					// change only gets its new value.
					ok = BaseFuelChange.AddChange(change, dlg.FuelChangeValue);
					if (ok)
						change.Grade = AcceptFuelChange.Checked;
				}
				else
				{
					ok = BaseFuelChange.ChangeVal(change.ID, dlg.FuelChangeValue);
					if (ok)
						change.SetNewValue(dlg.FuelChangeValue);
				}
				if (ok)
				{
					ShowChange(LvChanges.SelectedItems[0]);
					DescCanv.ShowFuelChange(change);
					EnableButtons();
				}
			}
		}

		private void OnFuelChangeUpdate(FuelChange change)
		{
			// DescCanv raises this when it changes a FuelChange. The row holding that same object,
			// found by reference, is repainted.
			foreach (ListViewItem li in LvChanges.Items)
			{
				if (li.Tag == change)
					ShowChange(li);
			}
		}

		private void OnHelpClick(object sender, EventArgs e)
		{
			AGS.ShowHelp(this, "FuelAlgAnalize");
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// This only requests cancellation; it does not wait for Read to return.
			if (mWorker.IsBusy)
				mWorker.CancelAsync();
			base.OnFormClosed(e);
		}

		private void InitializeComponent()
		{
			this.ToolBar = new Bar();
			this.BItemGenerate = new ButtonItem();
			this.BItemCancel = new ButtonItem();
			this.BItemAccept = new ButtonItem();
			this.BItemDiscard = new ButtonItem();
			this.BItemEditValue = new ButtonItem();
			this.BItemHelp = new ButtonItem();
			this.DocPanel = new DockPanel();
			this.StatusBar = new FuelAnalizeBar();
			this.mContent = new DockContent();
			this.LvChanges = new ListView();
			this.DescCanv = new FuelChangeDescCanv();
			this.mWorker = new BackgroundWorker();
			this.SuspendLayout();
			// ToolBar
			this.ToolBar.Dock = DockStyle.Top;
			this.ToolBar.Items.AddRange(new BaseItem[] {
				this.BItemGenerate, this.BItemCancel, this.BItemAccept, this.BItemDiscard, this.BItemEditValue, this.BItemHelp});
			this.ToolBar.Name = "ToolBar";
			this.ToolBar.Stretch = true;
			this.ToolBar.Size = new Size(900, 25);
			this.BItemGenerate.Name = "BItemGenerate";
			this.BItemGenerate.Click += new EventHandler(this.OnGenerateClick);
			this.BItemCancel.Name = "BItemCancel";
			this.BItemCancel.Click += new EventHandler(this.OnCancelClick);
			this.BItemAccept.Name = "BItemAccept";
			this.BItemAccept.BeginGroup = true;
			this.BItemAccept.Click += new EventHandler(this.OnAcceptClick);
			this.BItemDiscard.Name = "BItemDiscard";
			this.BItemDiscard.Click += new EventHandler(this.OnDiscardClick);
			this.BItemEditValue.Name = "BItemEditValue";
			this.BItemEditValue.Click += new EventHandler(this.OnEditValueClick);
			this.BItemHelp.Name = "BItemHelp";
			this.BItemHelp.ItemAlignment = eItemAlignment.Far;
			this.BItemHelp.Click += new EventHandler(this.OnHelpClick);
			// DocPanel
			this.DocPanel.Dock = DockStyle.Fill;
			this.DocPanel.DocumentStyle = DocumentStyle.DockingSdi;
			this.DocPanel.DockRightPortion = 300;
			this.DocPanel.Name = "DocPanel";
			// StatusBar
			this.StatusBar.Dock = DockStyle.Bottom;
			this.StatusBar.Name = "StatusBar";
			// LvChanges
			this.LvChanges.Dock = DockStyle.Fill;
			this.LvChanges.View = View.Details;
			this.LvChanges.FullRowSelect = true;
			this.LvChanges.MultiSelect = false;
			this.LvChanges.HideSelection = false;
			this.LvChanges.Name = "LvChanges";
			this.LvChanges.Columns.Add("Start", 130);
			this.LvChanges.Columns.Add("Stop", 130);
			this.LvChanges.Columns.Add("Value", 80, HorizontalAlignment.Right);
			this.LvChanges.Columns.Add("Speed", 80, HorizontalAlignment.Right);
			this.LvChanges.Columns.Add("Confirmed", 80, HorizontalAlignment.Right);
			this.LvChanges.Columns.Add("Grade", 90);
			this.LvChanges.SelectedIndexChanged += new EventHandler(this.OnSelectionChanged);
			// DescCanv
			this.DescCanv.Dock = DockStyle.Bottom;
			this.DescCanv.Name = "DescCanv";
			this.DescCanv.FuelChnageUpdEvent += new FuelChangeDescCanv.FuelChnageUpdDelegate(this.OnFuelChangeUpdate);
			// mContent
			this.mContent.CloseButtonVisible = false;
			this.mContent.DockAreas = DockAreas.Document;
			this.mContent.Controls.Add(this.LvChanges);
			this.mContent.Controls.Add(this.DescCanv);
			// mWorker
			this.mWorker.WorkerReportsProgress = true;
			this.mWorker.WorkerSupportsCancellation = true;
			this.mWorker.DoWork += new DoWorkEventHandler(this.OnWorkerDoWork);
			this.mWorker.ProgressChanged += new ProgressChangedEventHandler(this.OnWorkerProgress);
			this.mWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnWorkerCompleted);
			// FFuelAlgAnalize
			this.ClientSize = new Size(900, 600);
			this.Controls.Add(this.DocPanel);
			this.Controls.Add(this.StatusBar);
			this.Controls.Add(this.ToolBar);
			this.Name = "FFuelAlgAnalize";
			this.ResumeLayout(false);
		}
	}
}
