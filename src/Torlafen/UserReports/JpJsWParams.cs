/*
 * Collects the JPJS_W parameters for one worker into a reused JpJsWParamsObj and shows stored
 * parameters back in the controls. The constructor builds the option column top to bottom:
 * business and private check boxes, each followed by its aggregation combo, then the unknown and
 * area options, the seven day boxes and finally the filter box. InitContent has to run before use,
 * since it loads the worker list, the default dates and the user-defined aggregations. The filter
 * text reaches OnFilterChanged as the user types and is also stored in the parameters.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Plugins;
using Torlafen.CommonComp;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Parameter panel of the JPJS_W report (one worker's business and private trips): period, the
    /// worker, the aggregates that mark business and private trips, the route types and week days
    /// taken, area names and a text filter that is applied to the shown table at once.
    /// </summary>
    public class JpJsWParams : ReportParams, ILocalizable, IFormInitialize
    {
        private JpJsWParamsObj mReportParams = new JpJsWParamsObj();
        private BevelLine BevelWorker;
        private FilteredWorkerList WorkerList;
        private FlowLayoutPanel Options;
        private CheckBox CBBusiness;
        private ComboAggregationValues CBBusinessAgg;
        private CheckBox CBPrivate;
        private ComboAggregationValues CBPrivateAgg;
        private CheckBox CBUnknown;
        private CheckBox CBShowAreas;
        private CheckBox CBShowAreasDesc;
        private TextBox TBFilter;
        private CheckBox[] CBDays = new CheckBox[7];

        /// <summary>Raised when the text filter changes, so the shown table is filtered again.</summary>
        public event FilterChangedDelegate OnFilterChanged;

        public JpJsWParams()
        {
            InitializeComponent();
            CBBusiness = AddOption("BusinessChecked", true);
            CBBusinessAgg = AddAggregation();
            CBPrivate = AddOption("PrivateChecked", true);
            CBPrivateAgg = AddAggregation();
            CBUnknown = AddOption("UnknownChecked", true);
            // Start values come from the /Reports/RSLOT_PO keys; this panel reads them but never
            // writes them back.
            CBShowAreas = AddOption("ShowAreas", AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreas", false));
            CBShowAreasDesc = AddOption("ShowAreasDesc", AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreasDesc", false));
            // Days are indexed by DayOfWeek, Sunday = 0.
            for (int i = 0; i < 7; i++)
                CBDays[i] = AddOption(((DayOfWeek)i).ToString(), true);
            TBFilter = new TextBox();
            TBFilter.Width = 200;
            // Fires on every keystroke with the whole current text, and also when SetContent
            // changes the text, so the table is filtered again as soon as stored parameters are
            // shown.
            TBFilter.TextChanged += delegate(object s, EventArgs e) { if (OnFilterChanged != null) OnFilterChanged(this, TBFilter.Text); };
            // Added last, so the filter box sits below the day boxes in the top-down flow.
            Options.Controls.Add(TBFilter);
            Localize();
        }

        private void InitializeComponent()
        {
            this.BevelWorker = new Torlafen.Kernel.BevelLine();
            this.WorkerList = new Torlafen.CommonComp.FilteredWorkerList();
            this.Options = new System.Windows.Forms.FlowLayoutPanel();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            this.BackPanel.Controls.Add(this.Options);
            this.BackPanel.Controls.Add(this.WorkerList);
            this.BackPanel.Controls.Add(this.BevelWorker);
            this.BackPanel.Size = new System.Drawing.Size(345, 535);
            this.BevelWorker.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.BevelWorker.Angle = 90;
            this.BevelWorker.BackColor = System.Drawing.Color.Transparent;
            this.BevelWorker.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelWorker.Location = new System.Drawing.Point(3, 0);
            this.BevelWorker.Name = "BevelWorker";
            this.BevelWorker.Size = new System.Drawing.Size(339, 18);
            this.BevelWorker.Text = "Pracownik";
            this.WorkerList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.WorkerList.Location = new System.Drawing.Point(2, 20);
            this.WorkerList.Name = "WorkerList";
            this.WorkerList.Size = new System.Drawing.Size(340, 215);
            this.Options.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Options.AutoScroll = true;
            this.Options.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.Options.Location = new System.Drawing.Point(6, 240);
            this.Options.Name = "Options";
            this.Options.Size = new System.Drawing.Size(336, 290);
            this.Options.WrapContents = false;
            this.ClientSize = new System.Drawing.Size(345, 643);
            this.Name = "JpJsWParams";
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private CheckBox AddOption(string name, bool isChecked)
        {
            CheckBox cb = new CheckBox();
            cb.AutoSize = true;
            cb.Name = name;
            // The text key is built from the name, e.g. the Monday box (i = 1) looks up
            // UserReports.JPJS_W_Monday; without a localizer the bare name is shown.
            cb.Text = LC.Localizer != null ? LC.Localizer["UserReports.JPJS_W_" + name] : name;
            cb.Checked = isChecked;
            // Each control is appended, so the order of calls in the constructor is the order on
            // screen.
            Options.Controls.Add(cb);
            return cb;
        }

        private ComboAggregationValues AddAggregation()
        {
            ComboAggregationValues cb = new ComboAggregationValues();
            cb.Width = 250;
            Options.Controls.Add(cb);
            return cb;
        }

        public void Localize()
        {
            if (LC.Localizer != null)
                BevelWorker.Text = LC.Localizer["StdReports.WorkersLabel"];
        }

        public override bool InitContent()
        {
            WorkerList.Initialize();
            SetDefaultDates("JPJS_W");
            CBBusinessAgg.RefreshUserDef();
            CBPrivateAgg.RefreshUserDef();
            return true;
        }

        private bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new JpJsWParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.WorkerID = WorkerList.SelectedWorkerId;
            mReportParams.WorkerName = WorkerList.SelectedWorkerName;
            // Without a selected worker a warning is shown and no parameters are returned.
            if (mReportParams.WorkerID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedWorkers"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            WorkersCache workers = AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.cfWorkers) as WorkersCache;
            WorkerCacheObj wo = workers == null ? null : workers.GetItem(mReportParams.WorkerID);
            // IdOwner is -1 when the cache is missing or does not hold the worker.
            mReportParams.IdOwner = wo == null ? -1 : wo.IdOwner;

            mReportParams.BusinessChecked = CBBusiness.Checked;
            // No selected aggregation is passed on as -1.
            mReportParams.BusinessAggId = CBBusinessAgg.SelectedID.HasValue ? CBBusinessAgg.SelectedID.Value : -1;
            mReportParams.PrivateChecked = CBPrivate.Checked;
            mReportParams.PrivateAggId = CBPrivateAgg.SelectedID.HasValue ? CBPrivateAgg.SelectedID.Value : -1;
            mReportParams.UnknownChecked = CBUnknown.Checked;
            mReportParams.ShowAreas = CBShowAreas.Checked;
            mReportParams.ShowAreasDesc = CBShowAreasDesc.Checked;
            mReportParams.TextFilter = TBFilter.Text;
            // A new array is built on each call and then replaces Days.
            bool[] days = new bool[7];
            for (int i = 0; i < 7; i++)
                days[i] = CBDays[i].Checked;
            mReportParams.Days = days;
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            base.SetContent(par);
            JpJsWParamsObj p = par as JpJsWParamsObj;
            if (p == null)
                return;
            WorkerList.SelectedWorkerId = p.WorkerID;
            CBBusiness.Checked = p.BusinessChecked;
            CBBusinessAgg.SelectedID = p.BusinessAggId;
            CBPrivate.Checked = p.PrivateChecked;
            CBPrivateAgg.SelectedID = p.PrivateAggId;
            CBUnknown.Checked = p.UnknownChecked;
            CBShowAreas.Checked = p.ShowAreas;
            CBShowAreasDesc.Checked = p.ShowAreasDesc;
            TBFilter.Text = p.TextFilter;
            // Copies at most seven days and stops early at a shorter array; with Days null the day
            // boxes keep their state.
            for (int i = 0; i < 7 && p.Days != null && i < p.Days.Length; i++)
                CBDays[i].Checked = p.Days[i];
        }

        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                if (DesignMode)
                    return null;
                return CheckData() ? mReportParams : null;
            }
            set
            {
                // Another parameter type throws InvalidCastException; otherwise the object is
                // shown through SetContent.
                mReportParams = (JpJsWParamsObj)value;
                SetContent(value);
            }
        }
    }
}
