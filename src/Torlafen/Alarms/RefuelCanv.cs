/*
 * Provides the settings panel for a refuel alarm: a minimum refuel amount, a daily per-vehicle
 * alarm cap, a driver filter and an area filter. SetAlarmOptions copies a StdRefuel into the
 * controls, and ReadAlarmOptions validates the controls and writes them back. Each combo box keeps
 * its chosen enum value in its Tag, so the selection survives when Localize rebuilds the items. A
 * worker list and an area tree are built in code and take turns in the one ObjectPanel, shown by
 * the two ">" buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;

namespace Torlafen.Alarms
{
    public class RefuelCanv : UserControl, ILocalizable, IAlarmOptions
    {
        /// <summary>
        /// The order matters: designer controls must exist before InitContent wires the pickers,
        /// and Localize fills the filter combo boxes that SetAlarmOptions later selects from.
        /// </summary>
        public RefuelCanv()
        {
            InitializeComponent();
            InitContent();
            Localize();
        }

        /// <summary>
        /// Built in InitContent rather than the designer, and placed into ObjectPanel only while
        /// the area picker is open.
        /// </summary>
        private Torlafen.MapControl.AreasTreeView AreasTreeView = null;
        /// <summary>
        /// Also built in code and hosted in ObjectPanel only on demand; a SelectedWorkerId of -1
        /// means no driver chosen.
        /// </summary>
        private Torlafen.CommonComp.FilteredWorkerList WorkerList = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label LabelMinValue;
        private System.Windows.Forms.TextBox TBoxMinValue;
        private System.Windows.Forms.Label LabelMaxAlarms;
        private System.Windows.Forms.GroupBox DriverFilters;
        private System.Windows.Forms.Button BtnSelectWorker;
        private System.Windows.Forms.TextBox TBoxWorkerName;
        private System.Windows.Forms.ComboBox CBoxDriverFilter;
        private System.Windows.Forms.GroupBox AreaFilter;
        private System.Windows.Forms.ComboBox CBoxAreaFilter;
        private System.Windows.Forms.Button BtnSelectArea;
        private System.Windows.Forms.TextBox TBoxAreaName;
        private System.Windows.Forms.NumericUpDown NuMaxAlarms;
        private System.Windows.Forms.Panel ObjectPanel;

        /// <summary>
        /// Both pickers start hidden and unparented; BtnSelectArea_Click and BtnSelectWorker_Click
        /// later put them into ObjectPanel.
        /// </summary>
        private void InitContent()
        {
            AreasTreeView = new Torlafen.MapControl.AreasTreeView();
            AreasTreeView.HideSelection = false;
            AreasTreeView.Location = new System.Drawing.Point(0, 0);
            AreasTreeView.MapControl = null;
            AreasTreeView.Name = "AreasTreeView";
            AreasTreeView.SelectedArea = null;
            AreasTreeView.SelectedAreaId = 0;
            AreasTreeView.SelectedTagId = 0;
            AreasTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            AreasTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(AreasTreeView_AfterSelect);
            AreasTreeView.Visible = false;
            AreasTreeView.InitializeHelper();
            AreasTreeView.ShowCheckBoxes = false;
            AreasTreeView.RefreshTree();

            WorkerList = new Torlafen.CommonComp.FilteredWorkerList();
            WorkerList.Dock = DockStyle.Fill;
            WorkerList.Location = new System.Drawing.Point(0, 0);
            WorkerList.Name = "WorkerList";
            WorkerList.SelectedWorkerId = -1;
            WorkerList.TabIndex = 7;
            WorkerList.Text = "workerList1";
            WorkerList.WorkerSelectionChanged +=new EventHandler(WorkerList_WorkerSelectionChanged);
            WorkerList.Visible = false;
            WorkerList.Initialize();
        }

        /// <summary>
        /// Items are recreated so their display names pick up the current language; the Tag, if
        /// set, restores the previous choice.
        /// </summary>
        private void SetupWorkerFilters()
        {
            CBoxDriverFilter.Items.Clear();
            CBoxDriverFilter.Items.Add(new DriverFilterType(DataTypes.EDriverFilter.Off));
            CBoxDriverFilter.Items.Add(new DriverFilterType(DataTypes.EDriverFilter.NoDriverLogged));
            CBoxDriverFilter.Items.Add(new DriverFilterType(DataTypes.EDriverFilter.DriverLogged));

            if (CBoxDriverFilter.Tag != null)
                SelectFilter<DataTypes.EDriverFilter, DriverFilterType>(CBoxDriverFilter, (DataTypes.EDriverFilter)CBoxDriverFilter.Tag);
        }

        private void SetupAreaFilters()
        {
            CBoxAreaFilter.Items.Clear();
            CBoxAreaFilter.Items.Add( new AreaFilterType(DataTypes.EAreaFilter.Off) );
            CBoxAreaFilter.Items.Add(new AreaFilterType(DataTypes.EAreaFilter.OutOfArea));
            CBoxAreaFilter.Items.Add(new AreaFilterType(DataTypes.EAreaFilter.OnlyInArea));

            if (CBoxAreaFilter.Tag != null)
                SelectFilter<DataTypes.EAreaFilter, AreaFilterType>(CBoxAreaFilter, (DataTypes.EAreaFilter)CBoxAreaFilter.Tag);
        }

        /// <summary>
        /// Does nothing when no localizer is loaded, so the combo boxes then stay empty.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                LabelMaxAlarms.Text = LC.Localizer[@"AlarmMod.RefuelMaxAlarms"];
                LabelMinValue.Text = LC.Localizer[@"AlarmMod.RefuelMinValue"];
                AreaFilter.Text = LC.Localizer[@"AlarmMod.RefuelAreaFilter"];
                DriverFilters.Text = LC.Localizer[@"AlarmMod.RefuleWorkerFilters"];

                SetupAreaFilters();
                SetupWorkerFilters();
            }
        }

        public void SetObjects(List<AlarmObject> objs)
        {}

        /// <summary>
        /// Filters are selected before the worker and area ids are restored, because changing
        /// SelectedIndex runs the change handlers, and those clear the picker selection when the
        /// filter is Off or not DriverLogged.
        /// </summary>
        public void SetAlarmOptions(Alarms alarm)
        {
            StdRefuel ds = alarm as StdRefuel;
            TBoxMinValue.Text = ds.MinValue.ToString();

            // The stored cap is clamped into the spinner's 1..29 range: 40 becomes 29 and 0
            // becomes 1, so assigning Value cannot go out of range.
            int val = Math.Min(ds.MaximumAlarmsPerVehiclePerDay, (int)NuMaxAlarms.Maximum);
            val = Math.Max(val, (int)NuMaxAlarms.Minimum);
            NuMaxAlarms.Value = val;

            CBoxAreaFilter.Tag = ds.AreaFilter;
            SelectFilter<DataTypes.EAreaFilter, AreaFilterType>(CBoxAreaFilter, (DataTypes.EAreaFilter)CBoxAreaFilter.Tag);

            CBoxDriverFilter.Tag = ds.DriverFilter;
            SelectFilter<DataTypes.EDriverFilter, DriverFilterType>(CBoxDriverFilter, (DataTypes.EDriverFilter)CBoxDriverFilter.Tag);

            // A specific area id wins over an area tag; a tag is used only when no area id above
            // zero is stored.
            if (ds.AreaFilter != DataTypes.EAreaFilter.Off)
            {
                if (ds.IdArea > 0)
                    AreasTreeView.SelectedAreaId = ds.IdArea;
                else if (ds.IdAreaTag > 0)
                    AreasTreeView.SelectedTagId = ds.IdAreaTag;
            }
            if (ds.DriverFilter == DataTypes.EDriverFilter.DriverLogged && ds.IdWorker > 0)
                WorkerList.SelectedWorkerId = ds.IdWorker;
        }

        /// <summary>
        /// Checks run in order and the first failure shows an error and returns false without
        /// touching the alarm; only when all pass are the fields written.
        /// </summary>
        public bool ReadAlarmOptions(Alarms alarm)
        {
            int minVal;
            // Input is trimmed and must be an integer of at least 1, so " 12 " gives 12 while "0"
            // or "abc" are rejected; MaxLength 4 limits it to 9999.
            if (!int.TryParse(TBoxMinValue.Text.Trim(), out minVal) || minVal < 1)
            {
                Torlafen.Kernel.TorlafenMessageBox.Show(LC.Localizer[@"AlarmMod.MsgRefuelInvalidMinValue"], LC.Localizer[@"Messages.Error"],
                    MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Error);
                return false;
            }

            DataTypes.EDriverFilter drv = (DataTypes.EDriverFilter)CBoxDriverFilter.Tag;
            // The DriverLogged filter needs a worker picked in the list.
            if (drv == DataTypes.EDriverFilter.DriverLogged && WorkerList.SelectedWorkerId <= 0)
            {
                Torlafen.Kernel.TorlafenMessageBox.Show(LC.Localizer[@"AlarmMod.MsgRefuelSelectDriver"], LC.Localizer[@"Messages.Error"], 
                    MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Error);
                return false;
            }

            DataTypes.EAreaFilter areafilter = (DataTypes.EAreaFilter)CBoxAreaFilter.Tag;
            // Any active area filter needs either an area or an area tag picked in the tree.
            if (areafilter != DataTypes.EAreaFilter.Off && AreasTreeView.SelectedAreaId <= 0 && AreasTreeView.SelectedTagId <= 0)
            {
                Torlafen.Kernel.TorlafenMessageBox.Show(LC.Localizer[@"AlarmMod.MsgRefuelSelectAreas"], LC.Localizer[@"Messages.Error"],
                   MessageBoxButtons.OK, Torlafen.Kernel.MessageBoxIconA.Error);
                return false;
            }

            StdRefuel ds = alarm as StdRefuel;
            ds.MinValue = minVal;
            ds.MaximumAlarmsPerVehiclePerDay = Convert.ToInt32(NuMaxAlarms.Value);
            ds.DriverFilter = drv;
            // When the driver filter is not DriverLogged the change handler has already reset this
            // id to -1, and with the area filter Off both area ids are 0.
            ds.IdWorker = WorkerList.SelectedWorkerId;
            ds.AreaFilter = areafilter;
            ds.IdArea = AreasTreeView.SelectedAreaId;
            ds.IdAreaTag = AreasTreeView.SelectedTagId;
            return true;
        }

        private void WorkerList_WorkerSelectionChanged(object sender, EventArgs e)
        {
            TBoxWorkerName.Text = WorkerList.SelectedWorkerName;
        }

        /// <summary>
        /// The name box shows the chosen area's name, or the tag name when a tag node is chosen; if
        /// neither is set the box keeps its old text.
        /// </summary>
        private void AreasTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Torlafen.MapControl.BaseArea ba = AreasTreeView.SelectedArea;
            if (ba != null)
            {
                TBoxAreaName.Text = ba.Name;
            }
            else
            {
                Torlafen.Kernel.AreaTagsObj ag = AreasTreeView.SelectedAreaTag;
                if (ag != null)
                    TBoxAreaName.Text = ag.TagName;
            }
        }

        /// <summary>
        /// Keeps Tag equal to the selected filter and enables the worker button only for
        /// DriverLogged. Any other choice, or no selection, drops the chosen worker and closes an
        /// open worker list.
        /// </summary>
        private void DriverFilterChanged(object sender, EventArgs e)
        {
            bool changed = false;
            DriverFilterType type = CBoxDriverFilter.SelectedItem as DriverFilterType;
            if (type != null)
            {
                CBoxDriverFilter.Tag = type.Filter;
                BtnSelectWorker.Enabled = type.Filter == DataTypes.EDriverFilter.DriverLogged;

                if (type.Filter != DataTypes.EDriverFilter.DriverLogged)
                {
                    WorkerList.SelectedWorkerId = -1;
                    TBoxWorkerName.Text = String.Empty;
                    changed = true;
                }
            }
            else
            {
                CBoxDriverFilter.Tag = null;
                BtnSelectWorker.Enabled = false;
                WorkerList.SelectedWorkerId = -1;
                TBoxWorkerName.Text = String.Empty;
                changed = true;
            }

            if (changed && WorkerList.Visible)
            {
                WorkerList.Visible = false;
                ObjectPanel.Controls.Clear();
            }
        }

        /// <summary>
        /// Mirrors DriverFilterChanged for areas: every filter but Off enables the area button, and
        /// Off or no selection clears the area and tag ids and closes an open area tree.
        /// </summary>
        private void AreaFilterChanged(object sender, EventArgs e)
        {
            bool changed = false;
            AreaFilterType type = CBoxAreaFilter.SelectedItem as AreaFilterType; 
            if (type != null)
            {
                CBoxAreaFilter.Tag = type.Filter;
                BtnSelectArea.Enabled = type.Filter != DataTypes.EAreaFilter.Off;

                if (type.Filter == DataTypes.EAreaFilter.Off)
                {
                    AreasTreeView.SelectedAreaId = 0;
                    AreasTreeView.SelectedTagId = 0;
                    TBoxAreaName.Text = String.Empty;
                    changed = true;
                }
            }
            else
            {
                CBoxAreaFilter.Tag = null;
                BtnSelectArea.Enabled = false;
                AreasTreeView.SelectedAreaId = 0;
                AreasTreeView.SelectedTagId = 0;
                TBoxAreaName.Text = String.Empty;
                changed = true;
            }

            if (changed && AreasTreeView.Visible)
            {
                AreasTreeView.Visible = false;
                ObjectPanel.Controls.Clear();
            }
        }

        /// <summary>
        /// Hides the area tree first, so ObjectPanel only ever shows one picker; the panel is
        /// refilled only when the list was not already shown.
        /// </summary>
        private void BtnSelectWorker_Click(object sender, EventArgs e)
        {
            AreasTreeView.Visible = false;

            if (!WorkerList.Visible)
            {
                WorkerList.Visible = true;
                ObjectPanel.Controls.Clear();
                ObjectPanel.Controls.Add(WorkerList);
            }
        }

        /// <summary>
        /// The counterpart of BtnSelectWorker_Click: hides the worker list and puts the area tree
        /// alone into ObjectPanel.
        /// </summary>
        private void BtnSelectArea_Click(object sender, EventArgs e)
        {
            WorkerList.Visible = false;

            if (!AreasTreeView.Visible)
            {
                AreasTreeView.Visible = true;
                ObjectPanel.Controls.Clear();
                ObjectPanel.Controls.Add(AreasTreeView);
            }
        }

        /// <summary>
        /// Searches the items in order and selects the first one whose Filter equals the value; if
        /// none matches, the current selection stays as it is.
        /// </summary>
        private void SelectFilter<F, T>(ComboBox box, F filter) where T : FilterType<F>
        {
            for (int i = 0; i < box.Items.Count; ++i)
            {
                if (((T)box.Items[i]).Filter.Equals(filter))
                {
                    box.SelectedIndex = i;
                    return;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the fixed controls and hooks the combo box and button events; the
        /// spinner starts at 5 within 1..29.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelMinValue = new System.Windows.Forms.Label();
            this.TBoxMinValue = new System.Windows.Forms.TextBox();
            this.LabelMaxAlarms = new System.Windows.Forms.Label();
            this.DriverFilters = new System.Windows.Forms.GroupBox();
            this.CBoxDriverFilter = new System.Windows.Forms.ComboBox();
            this.BtnSelectWorker = new System.Windows.Forms.Button();
            this.TBoxWorkerName = new System.Windows.Forms.TextBox();
            this.AreaFilter = new System.Windows.Forms.GroupBox();
            this.CBoxAreaFilter = new System.Windows.Forms.ComboBox();
            this.BtnSelectArea = new System.Windows.Forms.Button();
            this.TBoxAreaName = new System.Windows.Forms.TextBox();
            this.NuMaxAlarms = new System.Windows.Forms.NumericUpDown();
            this.ObjectPanel = new System.Windows.Forms.Panel();
            this.DriverFilters.SuspendLayout();
            this.AreaFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NuMaxAlarms)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelMinValue
            // 
            this.LabelMinValue.AutoSize = true;
            this.LabelMinValue.Location = new System.Drawing.Point(19, 17);
            this.LabelMinValue.Name = "LabelMinValue";
            this.LabelMinValue.Size = new System.Drawing.Size(196, 13);
            this.LabelMinValue.TabIndex = 0;
            this.LabelMinValue.Text = "--Minimalna ilość zatankowanego paliwa";
            // 
            // TBoxMinValue
            // 
            this.TBoxMinValue.Location = new System.Drawing.Point(22, 33);
            this.TBoxMinValue.MaxLength = 4;
            this.TBoxMinValue.Name = "TBoxMinValue";
            this.TBoxMinValue.Size = new System.Drawing.Size(105, 20);
            this.TBoxMinValue.TabIndex = 1;
            this.TBoxMinValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelMaxAlarms
            // 
            this.LabelMaxAlarms.AutoSize = true;
            this.LabelMaxAlarms.Location = new System.Drawing.Point(19, 59);
            this.LabelMaxAlarms.Name = "LabelMaxAlarms";
            this.LabelMaxAlarms.Size = new System.Drawing.Size(237, 13);
            this.LabelMaxAlarms.TabIndex = 2;
            this.LabelMaxAlarms.Text = "--Maksymalna liczna alarmów dla pojazdu / dzień";
            // 
            // DriverFilters
            // 
            this.DriverFilters.Controls.Add(this.CBoxDriverFilter);
            this.DriverFilters.Controls.Add(this.BtnSelectWorker);
            this.DriverFilters.Controls.Add(this.TBoxWorkerName);
            this.DriverFilters.Location = new System.Drawing.Point(22, 103);
            this.DriverFilters.Name = "DriverFilters";
            this.DriverFilters.Size = new System.Drawing.Size(250, 85);
            this.DriverFilters.TabIndex = 4;
            this.DriverFilters.TabStop = false;
            this.DriverFilters.Text = "--Filtr kierowcy";
            // 
            // CBoxDriverFilter
            // 
            this.CBoxDriverFilter.FormattingEnabled = true;
            this.CBoxDriverFilter.Location = new System.Drawing.Point(20, 23);
            this.CBoxDriverFilter.Name = "CBoxDriverFilter";
            this.CBoxDriverFilter.Size = new System.Drawing.Size(178, 21);
            this.CBoxDriverFilter.TabIndex = 5;
            this.CBoxDriverFilter.SelectedIndexChanged += new System.EventHandler(this.DriverFilterChanged);
            // 
            // BtnSelectWorker
            // 
            this.BtnSelectWorker.Enabled = false;
            this.BtnSelectWorker.Location = new System.Drawing.Point(204, 50);
            this.BtnSelectWorker.Name = "BtnSelectWorker";
            this.BtnSelectWorker.Size = new System.Drawing.Size(25, 25);
            this.BtnSelectWorker.TabIndex = 4;
            this.BtnSelectWorker.Text = ">";
            this.BtnSelectWorker.UseVisualStyleBackColor = true;
            this.BtnSelectWorker.Click += new System.EventHandler(this.BtnSelectWorker_Click);
            // 
            // TBoxWorkerName
            // 
            this.TBoxWorkerName.Location = new System.Drawing.Point(20, 53);
            this.TBoxWorkerName.Name = "TBoxWorkerName";
            this.TBoxWorkerName.ReadOnly = true;
            this.TBoxWorkerName.Size = new System.Drawing.Size(178, 20);
            this.TBoxWorkerName.TabIndex = 3;
            // 
            // AreaFilter
            // 
            this.AreaFilter.Controls.Add(this.CBoxAreaFilter);
            this.AreaFilter.Controls.Add(this.BtnSelectArea);
            this.AreaFilter.Controls.Add(this.TBoxAreaName);
            this.AreaFilter.Location = new System.Drawing.Point(22, 197);
            this.AreaFilter.Name = "AreaFilter";
            this.AreaFilter.Size = new System.Drawing.Size(250, 85);
            this.AreaFilter.TabIndex = 6;
            this.AreaFilter.TabStop = false;
            this.AreaFilter.Text = "--Filtr obszarów";
            // 
            // CBoxAreaFilter
            // 
            this.CBoxAreaFilter.FormattingEnabled = true;
            this.CBoxAreaFilter.Location = new System.Drawing.Point(20, 23);
            this.CBoxAreaFilter.Name = "CBoxAreaFilter";
            this.CBoxAreaFilter.Size = new System.Drawing.Size(178, 21);
            this.CBoxAreaFilter.TabIndex = 5;
            this.CBoxAreaFilter.SelectedIndexChanged += new System.EventHandler(this.AreaFilterChanged);
            // 
            // BtnSelectArea
            // 
            this.BtnSelectArea.Enabled = false;
            this.BtnSelectArea.Location = new System.Drawing.Point(204, 51);
            this.BtnSelectArea.Name = "BtnSelectArea";
            this.BtnSelectArea.Size = new System.Drawing.Size(25, 25);
            this.BtnSelectArea.TabIndex = 4;
            this.BtnSelectArea.Text = ">";
            this.BtnSelectArea.UseVisualStyleBackColor = true;
            this.BtnSelectArea.Click += new System.EventHandler(this.BtnSelectArea_Click);
            // 
            // TBoxAreaName
            // 
            this.TBoxAreaName.Location = new System.Drawing.Point(20, 54);
            this.TBoxAreaName.Name = "TBoxAreaName";
            this.TBoxAreaName.ReadOnly = true;
            this.TBoxAreaName.Size = new System.Drawing.Size(178, 20);
            this.TBoxAreaName.TabIndex = 3;
            // 
            // NuMaxAlarms
            // 
            this.NuMaxAlarms.Location = new System.Drawing.Point(22, 77);
            this.NuMaxAlarms.Maximum = new decimal(new int[] { 29, 0, 0, 0 });
            this.NuMaxAlarms.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.NuMaxAlarms.Name = "NuMaxAlarms";
            this.NuMaxAlarms.Size = new System.Drawing.Size(105, 20);
            this.NuMaxAlarms.TabIndex = 7;
            this.NuMaxAlarms.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.NuMaxAlarms.Value = new decimal(new int[] { 5, 0, 0, 0 });
            // 
            // ObjectPanel
            // 
            this.ObjectPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ObjectPanel.Location = new System.Drawing.Point(287, 17);
            this.ObjectPanel.Name = "ObjectPanel";
            this.ObjectPanel.Size = new System.Drawing.Size(241, 265);
            this.ObjectPanel.TabIndex = 8;
            // 
            // RefuelCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ObjectPanel);
            this.Controls.Add(this.NuMaxAlarms);
            this.Controls.Add(this.AreaFilter);
            this.Controls.Add(this.DriverFilters);
            this.Controls.Add(this.LabelMaxAlarms);
            this.Controls.Add(this.TBoxMinValue);
            this.Controls.Add(this.LabelMinValue);
            this.Name = "RefuelCanv";
            this.Size = new System.Drawing.Size(544, 299);
            this.DriverFilters.ResumeLayout(false);
            this.DriverFilters.PerformLayout();
            this.AreaFilter.ResumeLayout(false);
            this.AreaFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.NuMaxAlarms)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Pairs a filter enum value with its localized display text; ToString returns that text,
        /// which is what the combo box shows.
        /// </summary>
        private abstract class FilterType<T>
        {
            protected abstract string LocalName(T filter);
            public T Filter {get; internal set;}
            public string DisplayName { get; internal set; }
            public FilterType(T filter)
            {
                Filter = filter;
                // The name is taken once at construction, so a language change needs new items,
                // which is why Localize rebuilds both lists.
                DisplayName = LocalName(filter);
            }

            public override string ToString()
            {
                return DisplayName;
            }
        }

        private class AreaFilterType : FilterType<DataTypes.EAreaFilter>
        {
            public AreaFilterType(DataTypes.EAreaFilter filter) : base(filter)
            {}

            /// <summary>
            /// Any value outside the three handled cases throws, so a new enum member needs a case
            /// here before it can be added to the list.
            /// </summary>
            protected override string LocalName(DataTypes.EAreaFilter filter)
            {
                switch (filter)
                {
                    case DataTypes.EAreaFilter.Off: return LC.Localizer[@"AlarmMod.FilterOff"];
                    case DataTypes.EAreaFilter.OnlyInArea: return LC.Localizer[@"AlarmMod.InAreas"];
                    case DataTypes.EAreaFilter.OutOfArea: return LC.Localizer[@"AlarmMod.OutOffAreas"];
                }
                throw new Exception("Unknown area filter");
            }
        }

        private class DriverFilterType : FilterType<DataTypes.EDriverFilter>
        {
            public DriverFilterType(DataTypes.EDriverFilter filter)
                : base(filter)
            { }

            /// <summary>
            /// As with areas, an unhandled driver filter value throws while the item is being
            /// built.
            /// </summary>
            protected override string LocalName(DataTypes.EDriverFilter filter)
            {
                switch (filter)
                {
                    case DataTypes.EDriverFilter.Off: return LC.Localizer[@"AlarmMod.FilterOff"];
                    case DataTypes.EDriverFilter.DriverLogged: return LC.Localizer[@"AlarmMod.DriverLogged"];
                    case DataTypes.EDriverFilter.NoDriverLogged: return LC.Localizer[@"AlarmMod.NoDriverLogged"];
                }
                throw new Exception("Unknown worker filter");
            }
        }
    }
}
