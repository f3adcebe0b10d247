/*
 * Shows route length, route time and refuel statistics from the shared AgCvDataSet in three lists:
 * time buckets, organisational units and vehicles. Every action asks the data set for filtered
 * data and passes the result to ShowData, which sorts it and refills all three lists. On load the
 * data set is refreshed and the whole held period is shown. Apply, Back and Clear change the
 * period or the filters. A double click on a row narrows the data to that bucket, unit or vehicle.
 * The data set keeps the filter state between calls, not the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Analisys
{
    /// <summary>
    /// AGCV window: the route length, route time and refuels of the data AgCvDataSet holds, summed
    /// per time bucket, per organisational unit and per vehicle. A period narrows the data (Apply),
    /// a double click on a unit or a vehicle narrows it to that one, Back returns to the previous
    /// period and Clear drops the unit and vehicle filters.
    /// </summary>
    public class AGCVForm : BaseForms.CFBaseForm, IFormPlugin, ILocalizable
    {
        /// <summary>
        /// This is static, so every AGCVForm instance shares one FormInfo.
        /// </summary>
        private static FormInfo mFormInfo;

        private DateTimePicker DtFrom;
        private DateTimePicker DtTo;
        private Button BApply;
        private Button BBack;
        private Button BClear;
        private ComboBox CBSort;
        private ListView LvTime;
        private ListView LvOwners;
        private ListView LvVehicles;

        public AGCVForm()
        {
            InitializeComponent();
            Localize();
        }

        public FormInfo Info
        {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return Icon; }
        }

        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }

        public void Localize()
        {
            if (LC.Localizer != null)
                Text = LC.Localizer["Analisys.AGCVForm_Title"];
        }

        /// <summary>
        /// Reads what is new in the database and shows the whole period held.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // If the refresh fails, the pickers and lists stay as they are.
            if (!AgCvDataSet.Instance.Refresh())
                return;
            // A start that is not later than the picker's minimum, such as an unset value, falls
            // back to today. The held start is converted to local time for display.
            DtFrom.Value = AgCvDataSet.Instance.Start > DtFrom.MinDate ? AgCvDataSet.Instance.Start.ToLocalTime() : DateTime.Today;
            DtTo.Value = AgCvDataSet.Instance.Stop > DtTo.MinDate ? AgCvDataSet.Instance.Stop.ToLocalTime() : DateTime.Now;
            // The picker values are local and are converted back to UTC before filtering.
            ShowData(AgCvDataSet.Instance.SetTimeFilter(DtFrom.Value.ToUniversalTime(), DtTo.Value.ToUniversalTime()));
        }

        /// <summary>
        /// Fills the three lists, sorted as CBSort says.
        /// </summary>
        internal void ShowData(FilteredData data)
        {
            // A null result leaves the lists as they were.
            if (data == null)
                return;
            // With no sort item selected, SelectedIndex is -1 and Math.Max turns it into 0, the
            // first sort type. The combo holds the enum names in value order, so the index is cast
            // straight back to ESortType.
            data.SortData((FilteredData.ESortType)Math.Max(0, CBSort.SelectedIndex));
            Fill(LvTime, data.TimeStatistics);
            Fill(LvOwners, data.OwnerStatistics);
            Fill(LvVehicles, data.VehicleStatistics);
        }

        private static void Fill(ListView lv, List<FilteredData.StatObject> stats)
        {
            lv.BeginUpdate();
            lv.Items.Clear();
            foreach (FilteredData.StatObject so in stats)
            {
                ListViewItem it = new ListViewItem(so.Name);
                // Each value is shown with one decimal, for example 12.345 becomes "12.3", using
                // the current culture's separator.
                it.SubItems.Add(so.RouteLength.ToString("F1"));
                it.SubItems.Add(so.RouteTime.ToString("F1"));
                it.SubItems.Add(so.TankValue.ToString("F1"));
                // The double-click handlers read the row's statistics object back from Tag and
                // cast it to the list's subtype.
                it.Tag = so;
                lv.Items.Add(it);
            }
            lv.EndUpdate();
        }

        private void BApply_Click(object sender, EventArgs e)
        {
            ShowData(AgCvDataSet.Instance.SetTimeFilter(DtFrom.Value.ToUniversalTime(), DtTo.Value.ToUniversalTime()));
        }

        private void BBack_Click(object sender, EventArgs e)
        {
            ShowData(AgCvDataSet.Instance.BackTimeFilter());
        }

        private void BClear_Click(object sender, EventArgs e)
        {
            // The result of this call is not shown. Only the data returned by ClearVehicleFilter,
            // called after it, reaches the lists.
            AgCvDataSet.Instance.ClearOwnerFilter();
            ShowData(AgCvDataSet.Instance.ClearVehicleFilter());
        }

        private void LvOwners_DoubleClick(object sender, EventArgs e)
        {
            // Guards against a double click with no selected row. MultiSelect is off, so at most
            // one row can be selected.
            if (LvOwners.SelectedItems.Count == 1)
                ShowData(AgCvDataSet.Instance.SetOwnerFilter(new List<int> { ((FilteredData.OwnerStatObject)LvOwners.SelectedItems[0].Tag).IDOwner }));
        }

        private void LvVehicles_DoubleClick(object sender, EventArgs e)
        {
            if (LvVehicles.SelectedItems.Count == 1)
                ShowData(AgCvDataSet.Instance.SetVehicleFilter(new List<int> { ((FilteredData.VehicleStatObject)LvVehicles.SelectedItems[0].Tag).IDVehicle }));
        }

        private void LvTime_DoubleClick(object sender, EventArgs e)
        {
            if (LvTime.SelectedItems.Count != 1)
                return;
            FilteredData.TimeStatObject ts = (FilteredData.TimeStatObject)LvTime.SelectedItems[0].Tag;
            // Narrows the period to the clicked bucket's bounds, then reuses Apply, which converts
            // them to UTC and refilters.
            DtFrom.Value = ts.From;
            DtTo.Value = ts.To;
            BApply_Click(sender, e);
        }

        private static ListView NewList(string name)
        {
            ListView lv = new ListView();
            lv.Name = name;
            lv.View = View.Details;
            lv.FullRowSelect = true;
            lv.MultiSelect = false;
            lv.Dock = DockStyle.Fill;
            // The first column is titled with the list name. The three right-aligned columns
            // follow the order in which Fill adds route length, route time and refuel value.
            lv.Columns.Add(name, 160);
            lv.Columns.Add("km", 80, HorizontalAlignment.Right);
            lv.Columns.Add("h", 80, HorizontalAlignment.Right);
            lv.Columns.Add("l", 80, HorizontalAlignment.Right);
            return lv;
        }

        /// <summary>
        /// The top strip is added after the lists, so it takes the top edge before the fill-docked
        /// lists take the remaining space.
        /// </summary>
        private void InitializeComponent()
        {
            FlowLayoutPanel top = new FlowLayoutPanel();
            TableLayoutPanel lists = new TableLayoutPanel();
            DtFrom = new DateTimePicker();
            DtTo = new DateTimePicker();
            BApply = new Button();
            BBack = new Button();
            BClear = new Button();
            CBSort = new ComboBox();
            LvTime = NewList("LvTime");
            LvOwners = NewList("LvOwners");
            LvVehicles = NewList("LvVehicles");
            SuspendLayout();
            DtFrom.Format = DateTimePickerFormat.Custom;
            DtFrom.CustomFormat = "yyyy-MM-dd HH:mm";
            DtTo.Format = DateTimePickerFormat.Custom;
            DtTo.CustomFormat = "yyyy-MM-dd HH:mm";
            BApply.Name = "BApply";
            BApply.Text = "OK";
            BApply.Click += new EventHandler(BApply_Click);
            BBack.Name = "BBack";
            BBack.Text = "<<";
            BBack.Click += new EventHandler(BBack_Click);
            BClear.Name = "BClear";
            BClear.Text = "X";
            BClear.Click += new EventHandler(BClear_Click);
            CBSort.DropDownStyle = ComboBoxStyle.DropDownList;
            CBSort.Items.AddRange(Enum.GetNames(typeof(FilteredData.ESortType)));
            CBSort.SelectedIndex = 0;
            LvTime.DoubleClick += new EventHandler(LvTime_DoubleClick);
            LvOwners.DoubleClick += new EventHandler(LvOwners_DoubleClick);
            LvVehicles.DoubleClick += new EventHandler(LvVehicles_DoubleClick);
            top.Dock = DockStyle.Top;
            top.Height = 30;
            top.Controls.AddRange(new Control[] { DtFrom, DtTo, BApply, BBack, BClear, CBSort });
            lists.Dock = DockStyle.Fill;
            lists.ColumnCount = 3;
            lists.RowCount = 1;
            for (int i = 0; i < 3; i++)
                lists.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.3F));
            lists.Controls.Add(LvTime, 0, 0);
            lists.Controls.Add(LvOwners, 1, 0);
            lists.Controls.Add(LvVehicles, 2, 0);
            ClientSize = new Size(900, 500);
            Controls.Add(lists);
            Controls.Add(top);
            Name = "AGCVForm";
            Text = "AGCVForm";
            ResumeLayout(false);
        }
    }
}
