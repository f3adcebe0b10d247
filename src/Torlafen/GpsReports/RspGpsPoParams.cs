/*
 * Parameter panel for a one-vehicle report. The user either picks a unit in CBTreeUnits, whose
 * selection refills ObjectList with that unit's vehicles, or switches BFind into search mode to
 * list every vehicle and filter it by typed text. InitContent loads the unit tree and the default
 * dates. SetContent and the Parameters setter restore a saved vehicle through SelectVehicle. The
 * Parameters getter copies the chosen range and vehicle into mReportParams through CheckData, and
 * a double-click on a vehicle builds the report directly.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.GpsReports
{
    /// <summary>
    /// Parameters of the RSPGPS_PO report: one vehicle, chosen from its unit's list or found by
    /// name, and the period (as RslpoPoParams without its stop filters).
    /// </summary>
    public class RspGpsPoParams : Torlafen.Reports.ReportParams, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Reused between reads of Parameters: the getter returns this same object, refilled on
        /// each read.
        /// </summary>
        RspGpsPoParamsObj mReportParams = new RspGpsPoParamsObj();

        private System.ComponentModel.IContainer components = null;
        protected Torlafen.CommonComp.MObjectList ObjectList;
        protected Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
        private Torlafen.Kernel.BevelLine BevelLCar;
        private DevComponents.DotNetBar.Controls.TextBoxX TBFind;
        protected DevComponents.DotNetBar.ButtonX BFind;
        /// <summary>
        /// Report symbol whose default dates InitContent looks up; the protected constructor
        /// replaces it.
        /// </summary>
        private readonly string mSymbol = "RSPGPS_PO";

        public RspGpsPoParams()
        {
            InitializeComponent();
            Localize();
        }

        /// <summary>The same vehicle choice for another report (RslotPoParams), its default dates by its symbol.</summary>
        protected RspGpsPoParams(string symbol) : this()
        {
            mSymbol = symbol;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            ObjectList.RefreshList(CBTreeUnits.SelectedUnitId, DataTypes.MOTypes.Vehicle);
        }

        void OnObjectListDblClick(object sender, EventArgs e)
        {
            // A double-click builds the report only when the selected id is above 0; otherwise it
            // does nothing.
            if (ObjectList.SelectedVehicle > 0)
                GenerateReport();
        }

        private void BFind_Click(object sender, EventArgs e)
        {
            // Search mode lists every vehicle and filters it by the typed text; leaving it goes
            // back to the selected vehicle's unit.
            if (BFind.Checked)
            {
                TBFind.Text = "";
                CBTreeUnits.Visible = false;
                TBFind.Visible = true;
                TBFind.Focus();
                ObjectList.RefreshList(-1, DataTypes.MOTypes.Vehicle);
            }
            else
            {
                TBFind.Visible = false;
                CBTreeUnits.Visible = true;
                // The current vehicle is remembered because RefreshList rebuilds the list. Its
                // owner unit is selected first, so the refreshed list holds that vehicle and it
                // can be selected again.
                int oldMO = -1;
                if (ObjectList.SelectedMOData != null)
                {
                    oldMO = ObjectList.SelectedVehicle;
                    CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
                }
                ObjectList.RefreshList(CBTreeUnits.SelectedUnitId, DataTypes.MOTypes.Vehicle);
                if (oldMO > -1)
                    ObjectList.SelectedVehicle = oldMO;
            }
        }

        private void TBFind_TextChanged(object sender, EventArgs e)
        {
            // The typed text is passed to the list filter lower-cased.
            ObjectList.Filter(TBFind.Text.ToLower());
        }

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
                BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
            }
        }

        public override bool InitContent()
        {
            CBTreeUnits.RefreshTree();
            // Default dates are looked up by mSymbol, with yesterday-to-yesterday and a custom
            // period passed as the fallback arguments.
            SetDefaultDates(mSymbol, EReportDefDates.StartYesterday_EndYesterday, Reports.EPeriods.Custom);
            BFind.Image = ResData.Properties.Resources.Zoom16;
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            // The base call restores the shared settings first. Only a RspGpsPoParamsObj also
            // restores the vehicle; other parameter types leave the current choice as it is.
            base.SetContent(par);
            RspGpsPoParamsObj newPar = par as RspGpsPoParamsObj;
            if (newPar != null)
                SelectVehicle(newPar.MOID);
        }

        /// <summary>Shows the vehicle's unit and selects the vehicle in its list.</summary>
        protected void SelectVehicle(int moid)
        {
            // A missing cache or an unknown id leaves both the unit and the vehicle choice
            // unchanged.
            MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
            if (moCache == null)
                return;
            MeasureObjectObj mo = moCache.GetItem(moid);
            if (mo == null)
                return;
            // Selecting the owner unit first keeps the chosen vehicle within the unit shown above
            // the list.
            CBTreeUnits.SelectedUnitId = mo.IdOwner;
            ObjectList.SelectedVehicle = moid;
        }

        bool CheckData()
        {
            // The Parameters setter leaves this null when given null, so it is recreated here.
            if (mReportParams == null)
                mReportParams = new RspGpsPoParamsObj();

            // DtRange supplies UTC times, so the stored period is in UTC.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOID = ObjectList.SelectedVehicle;
            mReportParams.VehicleName = ObjectList.SelectedMOName;

            // Any value below 0, such as the list default of -1, counts as no vehicle.
            if (mReportParams.MOID < 0)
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
                // Null is returned in the designer, or when no vehicle is chosen after CheckData
                // has warned the user, so the panel yields no parameters in either case.
                if (!DesignMode && CheckData())
                    return mReportParams;
                return null;
            }
            set
            {
                // Only a RspGpsPoParamsObj or null is accepted, and the cast throws for any other
                // type. The object is kept as given, not copied, and then shown in the controls.
                mReportParams = (RspGpsPoParamsObj)value;
                SetContent(value);
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ObjectList = new Torlafen.CommonComp.MObjectList();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.BevelLCar = new Torlafen.Kernel.BevelLine();
            this.TBFind = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.BFind = new DevComponents.DotNetBar.ButtonX();
            this.BackPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).BeginInit();
            this.SuspendLayout();
            this.BackPanel.Controls.Add(this.TBFind);
            this.BackPanel.Controls.Add(this.BFind);
            this.BackPanel.Controls.Add(this.ObjectList);
            this.BackPanel.Controls.Add(this.CBTreeUnits);
            this.BackPanel.Controls.Add(this.BevelLCar);
            this.BackPanel.Size = new System.Drawing.Size(348, 535);
            this.ObjectList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
                | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.ObjectList.Location = new System.Drawing.Point(3, 53);
            this.ObjectList.Name = "ObjectList";
            this.ObjectList.Size = new System.Drawing.Size(342, 470);
            this.ObjectList.DoubleClick += new System.EventHandler(this.OnObjectListDblClick);
            this.CBTreeUnits.Location = new System.Drawing.Point(32, 24);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.Size = new System.Drawing.Size(313, 23);
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.CBTreeUnits_SelectionChanged);
            this.BevelLCar.Location = new System.Drawing.Point(7, 1);
            this.BevelLCar.Name = "BevelLCar";
            this.BevelLCar.Size = new System.Drawing.Size(338, 18);
            this.BevelLCar.Text = "Pojazd";
            this.TBFind.Location = new System.Drawing.Point(31, 25);
            this.TBFind.Name = "TBFind";
            this.TBFind.Size = new System.Drawing.Size(313, 20);
            this.TBFind.Visible = false;
            this.TBFind.TextChanged += new System.EventHandler(this.TBFind_TextChanged);
            this.BFind.Location = new System.Drawing.Point(4, 24);
            this.BFind.Name = "BFind";
            this.BFind.Size = new System.Drawing.Size(22, 22);
            this.BFind.AutoCheckOnClick = true;
            this.BFind.Click += new System.EventHandler(this.BFind_Click);
            this.ClientSize = new System.Drawing.Size(348, 643);
            this.Name = "RspGpsPoParams";
            this.Text = "RspGpsPoParams";
            this.BackPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ObjectList)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
