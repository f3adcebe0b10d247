/*
 * Report parameter panel that adds a vehicle-tag filter and a daily norm to the period and vehicle
 * choice it inherits. InitContent fills the tag list and checks the all-tags box, whose handler
 * disables the list while it is checked. SetChoices copies the controls into the parameter object,
 * and SetContent loads a saved object back into them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Reports;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Parameters of the RWF_PO report: a period, the vehicles (narrowed by vehicle tags) and the
    /// daily norm (km) the vehicles' work is compared with.
    /// </summary>
    public class RwfPoParams : VehiclesParams<RwfPoParamsObj>, ILocalizable
    {
        private BevelLine BevelTags;
        private CheckBox CheckAllTags;
        private TagListView TagListView;
        private BevelLine BLineAlarm;
        private NumericUpDown NumDailyNorm;

        public RwfPoParams() : base("RWF_PO", EReportDefDates.CurrentDayLongAgo, EPeriods.OneDay)
        {
            InitializeComponent();
            this.Localize();
        }

        #region ILocalizable Members

        /// <summary>
        /// The new modifier hides the base method, so calls through the base type skip the tag
        /// captions, while ILocalizable calls map here.
        /// </summary>
        public new void Localize()
        {
            base.Localize();
            // With no localizer set, the three captions keep their current text.
            if (LC.Localizer != null)
            {
                this.BevelTags.Text = LC.Localizer["StdReports.RepBevelTags"];
                this.CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];
                this.BLineAlarm.Text = LC.Localizer["StdReports.Rwf_PO_DailyNorm"];
            }
        }

        #endregion

        public override bool InitContent()
        {
            base.InitContent();
            TagListView.FillVehicleTags(null);
            // Fires CheckAllTags_CheckedChanged, which disables the tag list.
            CheckAllTags.Checked = true;
            return true;
        }

        /// <summary>
        /// Copies the tags and the norm into p; returns false after warning the user when tags are
        /// filtered with none checked.
        /// </summary>
        protected override bool SetChoices(RwfPoParamsObj p, DateTime start, DateTime stop, List<int> moList)
        {
            p.DateStart = start;
            p.DateStop = stop;
            p.MOList = moList;
            p.AllCars = CheckAllTags.Checked;
            p.TagsList = TagListView.CheckedItemsLst();
            // Tags are read even when AllCars is set; an empty list is rejected only when
            // filtering.
            if (!p.AllCars && p.TagsList.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"],
                             LC.Localizer["Messages.Warning"],
                             MessageBoxButtons.OK,
                             MessageBoxIconA.Warning);
                // Returning here leaves p.DailyNorm at its previous value.
                return false;
            }
            p.DailyNorm = (int)NumDailyNorm.Value;
            return true;
        }

        protected override List<int> GetMOList(RwfPoParamsObj p)
        {
            return p.MOList;
        }

        public override void SetContent(IReportParameters par)
        {
            base.SetContent(par);

            RwfPoParamsObj pp = par as RwfPoParamsObj;
            if (pp == null)
                return;
            // Setting Checked raises CheckedChanged, so the list's enabled state follows the saved
            // AllCars.
            CheckAllTags.Checked = pp.AllCars;
            // Clearing first makes the saved tags replace the current checks rather than add to
            // them.
            TagListView.UnCheckAll();
            if (pp.TagsList != null) TagListView.CheckItems(pp.TagsList.ToArray());
            // Value throws outside Minimum..Maximum, so the norm is clamped: 12000 becomes 10000
            // and -5 becomes 0.
            NumDailyNorm.Value = Math.Min(NumDailyNorm.Maximum, Math.Max(0, pp.DailyNorm));
        }

        private void CheckAllTags_CheckedChanged(object sender, EventArgs e)
        {
            TagListView.Enabled = !CheckAllTags.Checked;
        }

        private void InitializeComponent()
        {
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
            this.BackPanel.Size = new Size(348, 513);
            // 
            // DtRangeCanv
            // 
            this.DtRangeCanv.PeriodCombo = EPeriods.OneDay;
            this.DtRangeCanv.Size = new Size(348, 130);
            // 
            // BevelLUnit, VehiclesTree: the shared panel's, shorter here to leave room for the tags
            // 
            this.BevelLUnit.Size = new Size(339, 18);
            this.VehiclesTree.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.VehiclesTree.Size = new Size(342, 200);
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
            this.BackPanelDt.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
