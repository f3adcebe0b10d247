/*
 * Adds a worker list plus trip-length, area, extra-column and stop filters to the vehicle page, so
 * one page serves both RSLOT_PO and RSLOT_WO. The constructor picks the report key from the type
 * and builds the extra controls, and InitContent swaps the vehicle selectors for ComboWorker in
 * worker mode. Reading Parameters runs CheckData, which writes every control into the one
 * mReportParams instance and demands a chosen vehicle or worker. The text box bypasses that path
 * and pushes its filter at once.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.GpsReports
{
    /// <summary>
    /// Parameters of the RSLOT_PO / RSLOT_WO reports: one vehicle (chosen as in RspGpsPoParams) or
    /// one worker, the period, the shortest trip kept, the areas shown, the extra parameter column,
    /// and the filters of the stops; a change of the text filter is passed on at once
    /// (OnFilterChanged), so the form filters the rows already calculated.
    /// </summary>
    public class RslotPoParams : RspGpsPoParams
    {
        RslotPoParamsObj mReportParams = new RslotPoParamsObj();

        /// <summary>
        /// Fixed at construction; decides between the vehicle and worker paths in every method
        /// below.
        /// </summary>
        private readonly RslotPoForm.RSLOT_POType mType;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboWorker;
        private System.Windows.Forms.NumericUpDown NumLen;
        private System.Windows.Forms.CheckBox CheckShowAreas;
        private System.Windows.Forms.CheckBox CheckShowAreasDesc;
        private Torlafen.CommonComp.ComboRslotPoParamTypes ComboOtherParams;
        private System.Windows.Forms.ComboBox ComboStandFilter;
        private System.Windows.Forms.NumericUpDown NumFilterTime;
        private System.Windows.Forms.ComboBox ComboAreaFilter;
        private DevComponents.DotNetBar.Controls.TextBoxX TBTextFilter;

        /// <summary>
        /// Raised from TBTextFilter.TextChanged with the new text, including changes made by
        /// SetContent.
        /// </summary>
        public event FilterChangedDelegate OnFilterChanged;

        public RslotPoParams(RslotPoForm.RSLOT_POType type)
            : base(type == RslotPoForm.RSLOT_POType.Vehicle ? "RSLOT_PO" : "RSLOT_WO")
        {
            mType = type;
            Name = Text = "RslotPoParams";
            // Runs after the base constructor because it resizes the base ObjectList and adds to
            // BackPanel.
            AddFilterControls();
        }

        public override bool InitContent()
        {
            // The base result is ignored, and this method always reports success.
            base.InitContent();
            ComboOtherParams.RefreshCombo();
            if (mType == RslotPoForm.RSLOT_POType.Worker)
            {
                // The worker report lists workers in place of the unit tree and vehicle list.
                CBTreeUnits.Visible = ObjectList.Visible = BFind.Visible = false;
                ComboWorker.Visible = true;
                // Cleared first so that repeated calls do not duplicate workers; archived workers
                // are left out.
                ComboWorker.Items.Clear();
                WorkersCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers) as WorkersCache;
                if (cache != null)
                    foreach (WorkerCacheObj w in cache.Items)
                        if (!w.IsArchived)
                            ComboWorker.Items.Add(w);
            }
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            // A null argument leaves the controls unchanged, and any type other than
            // RslotPoParamsObj makes the cast throw.
            if (par == null)
                return;
            RslotPoParamsObj newPar = (RslotPoParamsObj)par;
            base.SetContent(par);

            // Len must fall within 0..1000000, the NumLen range, and FilterTime within 0..100000,
            // or these assignments throw.
            NumLen.Value = newPar.Len;
            CheckShowAreas.Checked = newPar.ShowAreas;
            CheckShowAreasDesc.Checked = newPar.ShowAreasDesc;
            ComboOtherParams.SelectedType = newPar.OtherParamType;
            // The enum values are used as list indexes, so Filter must map to 0..2 in the order -,
            // >, < and AreaFilter to 0..2 in the order -, +, !.
            ComboStandFilter.SelectedIndex = (int)newPar.Filter;
            NumFilterTime.Value = newPar.FilterTime;
            ComboAreaFilter.SelectedIndex = (int)newPar.AreaFilter;
            // This fires the TextChanged handler, which copies the text into mReportParams and
            // raises OnFilterChanged.
            TBTextFilter.Text = newPar.TextFilter;
            if (mType == RslotPoForm.RSLOT_POType.Worker)
            {
                foreach (object o in ComboWorker.Items)
                    if (((WorkerCacheObj)o).Index == newPar.WorkerID)
                        ComboWorker.SelectedItem = o;
                // The worker path returns here, so the vehicle list is never touched in worker
                // mode.
                return;
            }
            SelectVehicle(newPar.MOID);
        }

        bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new RslotPoParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            // The cast truncates toward zero; NumLen shows no decimal places, so whole numbers are
            // expected.
            mReportParams.Len = (int)NumLen.Value;
            mReportParams.ShowAreas = CheckShowAreas.Checked;
            mReportParams.ShowAreasDesc = CheckShowAreasDesc.Checked;
            mReportParams.OtherParamType = ComboOtherParams.SelectedType;
            // SelectedIndex is -1 when nothing is selected; Math.Max turns that into 0, the first
            // enum value.
            mReportParams.Filter = (RslotPoParamsObj.StandFilter)Math.Max(0, ComboStandFilter.SelectedIndex);
            mReportParams.FilterTime = (int)NumFilterTime.Value;
            mReportParams.AreaFilter = (RslotPoParamsObj.AreasFilter)Math.Max(0, ComboAreaFilter.SelectedIndex);
            mReportParams.TextFilter = TBTextFilter.Text;
            int id;
            if (mType == RslotPoForm.RSLOT_POType.Worker)
            {
                WorkerCacheObj worker = ComboWorker.SelectedItem as WorkerCacheObj;
                // With no worker chosen, the id becomes -1 and the name empty, which the check
                // below rejects.
                id = mReportParams.WorkerID = worker != null ? worker.Index : -1;
                mReportParams.WorkerName = worker != null ? worker.ToString() : "";
            }
            else
            {
                // The vehicle id comes straight from the list, and its name is kept for the table
                // header.
                id = mReportParams.MOID = ObjectList.SelectedVehicle;
                mReportParams.VehicleName = ObjectList.SelectedMOName;
            }

            // Any value below 0, such as the list default of -1, counts as nothing chosen.
            if (id < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            return true;
        }

        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // Returns null in the designer, or when validation fails after the warning has
                // been shown.
                if (!DesignMode && CheckData())
                    return mReportParams;
                return null;
            }
            set
            {
                // The new object is stored before SetContent, so the text-filter handler writes
                // into it and not into the old one.
                mReportParams = (RslotPoParamsObj)value;
                SetContent(value);
            }
        }

        /// <summary>
        /// Builds the extra controls in code at fixed positions below the resized ObjectList.
        /// ComboWorker sits at the top and stays hidden until worker mode shows it.
        /// </summary>
        private void AddFilterControls()
        {
            ComboWorker = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            ComboWorker.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboWorker.Location = new System.Drawing.Point(4, 24);
            ComboWorker.Size = new System.Drawing.Size(341, 21);
            ComboWorker.Visible = false;
            ObjectList.Size = new System.Drawing.Size(342, 260);
            NumLen = new NumericUpDown { Maximum = 1000000, Location = new System.Drawing.Point(4, 318), Size = new System.Drawing.Size(100, 20) };
            CheckShowAreas = new CheckBox { Location = new System.Drawing.Point(110, 318), Size = new System.Drawing.Size(110, 20) };
            CheckShowAreasDesc = new CheckBox { Location = new System.Drawing.Point(225, 318), Size = new System.Drawing.Size(120, 20) };
            ComboOtherParams = new Torlafen.CommonComp.ComboRslotPoParamTypes();
            ComboOtherParams.Location = new System.Drawing.Point(4, 344);
            ComboOtherParams.Size = new System.Drawing.Size(341, 21);
            ComboStandFilter = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(4, 370), Size = new System.Drawing.Size(160, 21) };
            // Item order must match StandFilter values, since CheckData and SetContent cast the
            // indexes directly.
            ComboStandFilter.Items.AddRange(new object[] { "-", ">", "<" });
            ComboStandFilter.SelectedIndex = 0;
            NumFilterTime = new NumericUpDown { Maximum = 100000, Location = new System.Drawing.Point(170, 370), Size = new System.Drawing.Size(80, 20) };
            ComboAreaFilter = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(4, 396), Size = new System.Drawing.Size(160, 21) };
            // The same index-to-enum rule applies to AreasFilter.
            ComboAreaFilter.Items.AddRange(new object[] { "-", "+", "!" });
            ComboAreaFilter.SelectedIndex = 0;
            TBTextFilter = new DevComponents.DotNetBar.Controls.TextBoxX();
            TBTextFilter.Location = new System.Drawing.Point(4, 422);
            TBTextFilter.Size = new System.Drawing.Size(341, 20);
            TBTextFilter.TextChanged += delegate
            {
                // The filter is written straight into mReportParams, so it takes effect without a
                // new CheckData run.
                mReportParams.TextFilter = TBTextFilter.Text;
                if (OnFilterChanged != null)
                    OnFilterChanged(this, TBTextFilter.Text);
            };
            BackPanel.Controls.AddRange(new Control[] { ComboWorker, NumLen, CheckShowAreas, CheckShowAreasDesc,
                ComboOtherParams, ComboStandFilter, NumFilterTime, ComboAreaFilter, TBTextFilter });
        }
    }
}
