using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Reports;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.CommonComp.TreeControls;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.DataTypes;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Parameters of the RWF_PO report: a period, the vehicles (narrowed by vehicle tags) and the
    /// daily norm (km) the vehicles' work is compared with.
    /// </summary>
    public class RwfPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        private IContainer components;
        private BevelLine BevelLUnit;
        private FilteredVehiclesTreeView VehiclesTree;
        private BevelLine BevelTags;
        private CheckBox CheckAllTags;
        private TagListView TagListView;
        private BevelLine BLineAlarm;
        private NumericUpDown NumDailyNorm;
        private RwfPoParamsObj mReportParams = new RwfPoParamsObj();

        public RwfPoParams()
        {
            InitializeComponent();
            this.Localize();
        }

        #region ILocalizable Members

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                this.BevelLUnit.Text = LC.Localizer["StdReports.RepBevelVehicles"];
                this.BevelTags.Text = LC.Localizer["StdReports.RepBevelTags"];
                this.CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];
                this.BLineAlarm.Text = LC.Localizer["StdReports.Rwf_PO_DailyNorm"];
            }
        }

        #endregion

        public override bool InitContent()
        {
            VehiclesTree.Initialize();
            TagListView.FillVehicleTags(null);
            SetDefaultDates("RWF_PO", EReportDefDates.CurrentDayLongAgo, EPeriods.OneDay);
            // Fires CheckAllTags_CheckedChanged, which disables the tag list.
            CheckAllTags.Checked = true;
            return true;
        }

        /// <summary>
        /// Copies the control state into mReportParams; returns false after warning the user when
        /// no vehicle is checked or tags are filtered with none checked.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null) mReportParams = new RwfPoParamsObj();
            mReportParams.DateStart = base.DtRange.StartUTC;
            mReportParams.DateStop = base.DtRange.StopUTC;
            mReportParams.MOList = VehiclesTree.GetCheckedObjectsIDs().ToList();
            if (mReportParams.MOList == null || !mReportParams.MOList.Any())
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"],
                             LC.Localizer["Messages.Warning"],
                             MessageBoxButtons.OK,
                             MessageBoxIconA.Warning);
                return false;
            }
            mReportParams.AllCars = CheckAllTags.Checked;
            mReportParams.TagsList = TagListView.CheckedItemsLst();
            if (!mReportParams.AllCars && mReportParams.TagsList.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"],
                             LC.Localizer["Messages.Warning"],
                             MessageBoxButtons.OK,
                             MessageBoxIconA.Warning);
                return false;
            }
            mReportParams.DailyNorm = (int)NumDailyNorm.Value;
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            base.SetContent(par);

            RwfPoParamsObj pp = par as RwfPoParamsObj;
            if (pp == null)
                return;
            if (pp.MOList != null) VehiclesTree.CheckObjects(pp.MOList);
            CheckAllTags.Checked = pp.AllCars;
            TagListView.UnCheckAll();
            if (pp.TagsList != null) TagListView.CheckItems(pp.TagsList.ToArray());
            NumDailyNorm.Value = Math.Min(NumDailyNorm.Maximum, Math.Max(0, pp.DailyNorm));
        }

        /// <summary>
        /// Reading this property validates the input and can show message boxes; it returns null
        /// when the input is invalid and always null in design mode.
        /// </summary>
        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                if (!DesignMode)
                {
                    if (CheckData())
                        return mReportParams;
                    return null;
                }
                return null;
            }
            set
            {
                mReportParams = value as RwfPoParamsObj;
                this.SetContent(value);
            }
        }

        private void CheckAllTags_CheckedChanged(object sender, EventArgs e)
        {
            TagListView.Enabled = !CheckAllTags.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.BevelLUnit = new BevelLine();
            this.VehiclesTree = new FilteredVehiclesTreeView();
            this.BevelTags = new BevelLine();
            this.CheckAllTags = new CheckBox();
            this.TagListView = new TagListView();
            this.BLineAlarm = new BevelLine();
            this.NumDailyNorm = new NumericUpDown();
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.NumDailyNorm);
            this.BackPanel.Controls.Add(this.BLineAlarm);
            this.BackPanel.Controls.Add(this.TagListView);
            this.BackPanel.Controls.Add(this.CheckAllTags);
            this.BackPanel.Controls.Add(this.BevelTags);
            this.BackPanel.Controls.Add(this.VehiclesTree);
            this.BackPanel.Controls.Add(this.BevelLUnit);
            this.BackPanel.Size = new Size(348, 513);
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.PeriodCombo = EPeriods.OneDay;
            this.DtRangeCanv.Size = new Size(348, 130);
            // 
            // BevelLUnit
            // 
            this.BevelLUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.BevelLUnit.Angle = 90;
            this.BevelLUnit.BackColor = Color.Transparent;
            this.BevelLUnit.ForeColor = Color.DarkBlue;
            this.BevelLUnit.Location = new Point(3, 0);
            this.BevelLUnit.Name = "BevelLUnit";
            this.BevelLUnit.Size = new Size(339, 18);
            this.BevelLUnit.TabIndex = 48;
            // 
            // VehiclesTree
            // 
            this.VehiclesTree.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.VehiclesTree.Location = new Point(3, 21);
            this.VehiclesTree.Name = "VehiclesTree";
            this.VehiclesTree.Size = new Size(342, 200);
            this.VehiclesTree.TabIndex = 49;
            // 
            // BevelTags
            // 
            this.BevelTags.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.BevelTags.Angle = 90;
            this.BevelTags.BackColor = Color.Transparent;
            this.BevelTags.ForeColor = Color.DarkBlue;
            this.BevelTags.Location = new Point(3, 224);
            this.BevelTags.Name = "BevelTags";
            this.BevelTags.Size = new Size(339, 18);
            this.BevelTags.TabIndex = 50;
            // 
            // CheckAllTags
            // 
            this.CheckAllTags.Location = new Point(6, 244);
            this.CheckAllTags.Name = "CheckAllTags";
            this.CheckAllTags.Size = new Size(336, 17);
            this.CheckAllTags.TabIndex = 51;
            this.CheckAllTags.CheckedChanged += new EventHandler(this.CheckAllTags_CheckedChanged);
            // 
            // TagListView
            // 
            this.TagListView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.TagListView.Location = new Point(3, 264);
            this.TagListView.Name = "TagListView";
            this.TagListView.Size = new Size(342, 80);
            this.TagListView.TabIndex = 52;
            // 
            // BLineAlarm
            // 
            this.BLineAlarm.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.BLineAlarm.Angle = 90;
            this.BLineAlarm.BackColor = Color.Transparent;
            this.BLineAlarm.ForeColor = Color.DarkBlue;
            this.BLineAlarm.Location = new Point(3, 348);
            this.BLineAlarm.Name = "BLineAlarm";
            this.BLineAlarm.Size = new Size(338, 18);
            this.BLineAlarm.TabIndex = 53;
            // 
            // NumDailyNorm
            // 
            this.NumDailyNorm.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.NumDailyNorm.Location = new Point(3, 368);
            this.NumDailyNorm.Maximum = 10000;
            this.NumDailyNorm.Name = "NumDailyNorm";
            this.NumDailyNorm.Size = new Size(120, 20);
            this.NumDailyNorm.TabIndex = 54;
            // 
            // RwfPoParams
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(348, 643);
            this.Name = "RwfPoParams";
            this.Text = "RwfPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
