/*
 * Collects the RCPP_PO parameters and hands them to the report. InitContent presets the dates and
 * fills the selector. Reading Parameters runs CheckData, which copies the date range and the
 * chosen vehicle into one held RcppPoParamsObj and returns it, or returns null when nothing is
 * selected. Assigning Parameters stores the object and pushes it back into the selector through
 * SetContent. SetContent finds the vehicle in the measure-objects cache so that its owning unit
 * can be selected first.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    /// <summary>
    /// Parameter panel of the RCPP_PO report: the period and one vehicle picked in the unit tree and
    /// vehicle list (double click generates).
    /// </summary>
    public class RcppPoParams : ReportParamsControl, ILocalizable, IFormInitialize
    {
        private System.ComponentModel.IContainer components;
        public MObjectSelector ObjectSelector;
        /// <summary>
        /// This single object is reused. Each read of Parameters overwrites its fields in place, so
        /// an object returned earlier changes along with later reads.
        /// </summary>
        RcppPoParamsObj mReportParams = new RcppPoParamsObj();

        public RcppPoParams()
        {
            InitializeComponent();
            Localize();
        }

        public void Localize()
        {
        }

        public override bool InitContent()
        {
            SetDefaultDates("RCPP_PO");
            ObjectSelector.InitContent();
            return true;
        }

        private void ObjectSelector_VehiclesListDoubleClick(object sender, EventArgs e)
        {
            // Only a positive id starts generation, and -1 is the no-selection value set in
            // InitializeComponent. An id of 0 passes CheckData but does not generate from here.
            if (ObjectSelector.SelectedVehicle > 0)
                GenerateReport();
        }

        /// <summary>Copies the period and vehicle into mReportParams; false with a warning when no vehicle is selected.</summary>
        private bool CheckData()
        {
            // The object is null after the setter received null, because the cast keeps null and
            // SetContent returns early. Recreating it here lets the getter still fill and return
            // an object.
            if (mReportParams == null)
                mReportParams = new RcppPoParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOID = ObjectSelector.SelectedVehicle;
            mReportParams.VehicleName = ObjectSelector.SelectedMOName;
            // The check runs after the copy, so on failure mReportParams already holds the
            // rejected selection even though the getter returns null.
            if (mReportParams.MOID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            base.SetContent(par);

            // A parameters object from another report makes this cast throw InvalidCastException.
            RcppPoParamsObj param = (RcppPoParamsObj)par;
            MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
            if (moCache == null)
                return;
            MeasureObjectObj mo = moCache.GetItem(param.MOID);
            if (mo == null)
                return;
            // The owning unit is set before the vehicle. If the cache or the vehicle is missing,
            // the method returns above and the selector keeps its previous selection.
            ObjectSelector.SelectedUnitId = mo.IdOwner;
            ObjectSelector.SelectedVehicle = param.MOID;
        }

        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // In the designer this yields null without reading the selector or showing the
                // warning.
                if (!DesignMode && CheckData())
                    return mReportParams;
                return null;
            }
            set
            {
                mReportParams = (RcppPoParamsObj)value;
                SetContent(value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ObjectSelector = new MObjectSelector();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            this.BackPanel.Controls.Add(this.ObjectSelector);
            this.ObjectSelector.BackColor = System.Drawing.Color.Transparent;
            this.ObjectSelector.Dock = DockStyle.Fill;
            this.ObjectSelector.Name = "ObjectSelector";
            this.ObjectSelector.SelectedUnitId = -1;
            this.ObjectSelector.SelectedVehicle = -1;
            this.ObjectSelector.TabIndex = 0;
            this.ObjectSelector.VehiclesListDoubleClick += new EventHandler(this.ObjectSelector_VehiclesListDoubleClick);
            this.ClientSize = new System.Drawing.Size(365, 562);
            this.Name = "RcppPoParams";
            this.Text = "RcppPoParams";
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
