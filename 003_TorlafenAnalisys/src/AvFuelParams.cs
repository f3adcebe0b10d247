using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.CommonComp.TreeControls;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Side panel of AV_FUEL: the period, the checked vehicles and whether the average use is
    /// shown per 100 km or per working hour (kept in /Reports/AvFuel/Km).
    /// </summary>
    public class AvFuelParams : ReportParams, ILocalizable, IFormInitialize
    {
        private BevelLine BevelLUnit;
        private FilteredVehiclesTreeView VehiclesTree;
        private RadioButton RBKm;
        private RadioButton RBH;
        private AvFuelParamsObj mReportParams = new AvFuelParamsObj();

        public event KmHChangedDelegate OnKmHChanged;

        public AvFuelParams()
        {
            InitializeComponent();
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer != null)
                BevelLUnit.Text = LC.Localizer["StdReports.RepBevelVehicles"];
        }

        public override bool InitContent()
        {
            VehiclesTree.Initialize();
            if (AGS.Config.GetValue("/Reports/AvFuel/Km", true))
                RBKm.Checked = true;
            else
                RBH.Checked = true;
            SetDefaultDates("AV_FUEL", EReportDefDates.ActualMonth, EPeriods.FullMonth);
            return true;
        }

        /// <summary>
        /// Copies the controls into mReportParams; warns and returns false when the period ends
        /// before it starts or no vehicle is checked.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null) mReportParams = new AvFuelParamsObj();
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            if (mReportParams.DateStop < mReportParams.DateStart)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.InvalidRangeTime"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            mReportParams.RBKm = RBKm;
            mReportParams.MOList = VehiclesTree.GetCheckedObjectsIDs().ToList();
            if (mReportParams.MOList.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            AvFuelParamsObj p = par as AvFuelParamsObj;
            if (p == null)
                return;
            base.SetContent(par);
            if (p.MOList != null)
                VehiclesTree.CheckObjects(p.MOList);
        }

        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                if (!DesignMode && CheckData())
                    return mReportParams;
                return null;
            }
            set
            {
                mReportParams = value as AvFuelParamsObj;
                SetContent(value);
            }
        }

        private void RBKm_CheckedChanged(object sender, System.EventArgs e)
        {
            AGS.Config.PutValue("/Reports/AvFuel/Km", RBKm.Checked);
            if (OnKmHChanged != null)
                OnKmHChanged(this, RBKm.Checked);
        }

        private void InitializeComponent()
        {
            this.BevelLUnit = new BevelLine();
            this.VehiclesTree = new FilteredVehiclesTreeView();
            this.RBKm = new RadioButton();
            this.RBH = new RadioButton();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            this.BackPanel.Controls.Add(this.VehiclesTree);
            this.BackPanel.Controls.Add(this.BevelLUnit);
            this.BackPanel.Controls.Add(this.RBKm);
            this.BackPanel.Controls.Add(this.RBH);
            this.RBKm.Location = new Point(6, 425);
            this.RBKm.Name = "RBKm";
            this.RBKm.Size = new Size(130, 17);
            this.RBKm.Text = "km";
            this.RBKm.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.RBKm.CheckedChanged += new System.EventHandler(this.RBKm_CheckedChanged);
            this.RBH.Location = new Point(140, 425);
            this.RBH.Name = "RBH";
            this.RBH.Size = new Size(130, 17);
            this.RBH.Text = "h";
            this.RBH.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.BevelLUnit.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.BevelLUnit.Angle = 90;
            this.BevelLUnit.BackColor = Color.Transparent;
            this.BevelLUnit.ForeColor = Color.DarkBlue;
            this.BevelLUnit.Location = new Point(3, 0);
            this.BevelLUnit.Name = "BevelLUnit";
            this.BevelLUnit.Size = new Size(282, 18);
            this.VehiclesTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.VehiclesTree.Location = new Point(3, 21);
            this.VehiclesTree.Name = "VehiclesTree";
            this.VehiclesTree.Size = new Size(282, 400);
            this.Name = "AvFuelParams";
            this.Text = "AvFuelParams";
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
