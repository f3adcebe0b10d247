/*
 * Builds the RAZ_PO parameter panel from a vehicle tree, a vehicle-tag list with an "all tags"
 * switch, and a list of alarm types, placed under the base class's period selector. InitContent
 * fills these lists and sets the default period. Reading Parameters runs CheckData, which copies
 * the control state into mReportParams and validates it. Assigning Parameters stores the object
 * and pushes it back into the controls through SetContent. The CheckAllTags handler keeps the tag
 * list disabled whenever all tags are used.
 */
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

namespace Torlafen.Alarms
{
    /// <summary>
    /// Parameters of the RAZ_PO report: a period, the vehicles (narrowed by vehicle tags) and the
    /// alarm types counted; no checked alarm type counts all of them.
    /// </summary>
    public class RazPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        private IContainer components;
        private BevelLine BevelLUnit;
        private FilteredVehiclesTreeView VehiclesTree;
        private BevelLine BevelTags;
        private CheckBox CheckAllTags;
        private TagListView TagListView;
        private BevelLine BLineAlarm;
        private AlarmList AlarmTypeList;
        /// <summary>
        /// Parameters returns this same instance, and every read overwrites its fields in place, so
        /// an object obtained earlier changes with the next read.
        /// </summary>
        private RazPoParamsObj mReportParams = new RazPoParamsObj();

        public RazPoParams()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes to the controls created there.
            // Without a localizer, the texts keep their designer values.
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
                this.BLineAlarm.Text = LC.Localizer["AlarmMod.RepBLineAlarms"];
            }
        }

        #endregion

        public override bool InitContent()
        {
            VehiclesTree.Initialize();
            TagListView.FillVehicleTags(null);
            SetDefaultDates("RAZ_PO", EReportDefDates.CurrentDayLongAgo, EPeriods.OneDay);
            // Fires CheckAllTags_CheckedChanged, which disables the tag list.
            CheckAllTags.Checked = true;
            // The list is emptied before RefreshList, so a repeated InitContent starts from an
            // empty list.
            AlarmTypeList.Items.Clear();
            AlarmTypeList.RefreshList(FentaTo.CacheRefreshType.All);
            return true;
        }

        /// <summary>
        /// Copies the control state into mReportParams; returns false after warning the user when
        /// no vehicle is checked or tags are filtered with none checked.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null) mReportParams = new RazPoParamsObj();
            mReportParams.DateStart = base.DtRange.StartUTC;
            mReportParams.DateStop = base.DtRange.StopUTC;
            // The checked IDs are copied into a new list. An empty list stops the check below with
            // the "no vehicle" warning.
            mReportParams.VehicleIds = VehiclesTree.GetCheckedObjectsIDs().ToList();
            if (mReportParams.VehicleIds == null || !mReportParams.VehicleIds.Any())
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"],
                             LC.Localizer["Messages.Warning"],
                             MessageBoxButtons.OK,
                             MessageBoxIconA.Warning);
                return false;
            }
            // When CheckAllTags is checked, the tag list is not checked for a selection. When it
            // is unchecked and no tag is checked, the warning below shows and the method returns
            // false.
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
            // This is reached only when both checks pass. After a failed check, the fields already
            // set above (dates, vehicles, AllCars, TagsList) keep their new values.
            mReportParams.TagsNames = TagListView.CheckedTags2();
            // This is not validated, so an empty selection passes.
            mReportParams.Alarms = AlarmTypeList.CheckedAlarmTypes;
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            // The base part runs for any parameters object. The rest runs only when par is a
            // RazPoParamsObj.
            base.SetContent(par);

            RazPoParamsObj pp = par as RazPoParamsObj;
            if (pp == null)
                return;
            VehiclesTree.CheckObjects(pp.VehicleIds);
            // This fires CheckAllTags_CheckedChanged, so the tag list's enabled state follows the
            // restored value.
            CheckAllTags.Checked = pp.AllCars;
            // Clearing the tag list first keeps tags checked before this call from staying checked
            // next to the restored ones.
            TagListView.UnCheckAll();
            TagListView.CheckItems(pp.TagsList.ToArray());
            AlarmTypeList.CheckedAlarmTypes = pp.Alarms;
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
                // A value that is not a RazPoParamsObj leaves the field null. The next read of
                // Parameters then starts from a new object (CheckData creates it).
                mReportParams = value as RazPoParamsObj;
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
                // components owns AlarmTypeList, which is created with it in InitializeComponent.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The vehicle and tag sections are anchored to the top and the alarm section to the
        /// bottom. Resizing the panel therefore moves the alarm list with the bottom edge, while
        /// the tree and tag list keep their heights.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.BevelLUnit = new BevelLine();
            this.VehiclesTree = new FilteredVehiclesTreeView();
            this.BevelTags = new BevelLine();
            this.CheckAllTags = new CheckBox();
            this.TagListView = new TagListView();
            this.BLineAlarm = new BevelLine();
            this.AlarmTypeList = new AlarmList(this.components);
            this.BackPanelDt.SuspendLayout();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // BackPanel
            // 
            this.BackPanel.Controls.Add(this.AlarmTypeList);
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
            // AlarmTypeList
            // 
            this.AlarmTypeList.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.AlarmTypeList.CheckOnClick = true;
            this.AlarmTypeList.FormattingEnabled = true;
            this.AlarmTypeList.Location = new Point(3, 368);
            this.AlarmTypeList.Name = "AlarmTypeList";
            this.AlarmTypeList.Size = new Size(342, 138);
            this.AlarmTypeList.TabIndex = 54;
            // 
            // RazPoParams
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(348, 643);
            this.Name = "RazPoParams";
            this.Text = "RazPoParams";
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
