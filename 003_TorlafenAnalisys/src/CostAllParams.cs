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
    /// Side panel of COST_ALL: the period and the checked vehicles.
    /// </summary>
    public class CostAllParams : ReportParams, ILocalizable, IFormInitialize
    {
        private BevelLine BevelLUnit;
        private FilteredVehiclesTreeView VehiclesTree;
        private CostAllParamsObj mReportParams = new CostAllParamsObj();

        public CostAllParams()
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
            SetDefaultDates("COST_ALL", EReportDefDates.ActualMonth, EPeriods.FullMonth);
            return true;
        }

        /// <summary>
        /// Copies the controls into mReportParams; warns and returns false when the period ends
        /// before it starts or no vehicle is checked.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null) mReportParams = new CostAllParamsObj();
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            if (mReportParams.DateStop < mReportParams.DateStart)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.InvalidRangeTime"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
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
            CostAllParamsObj p = par as CostAllParamsObj;
            if (p == null)
                return;
            base.SetContent(par);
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
                mReportParams = value as CostAllParamsObj;
                SetContent(value);
            }
        }

        private void InitializeComponent()
        {
            this.BevelLUnit = new BevelLine();
            this.VehiclesTree = new FilteredVehiclesTreeView();
            this.BackPanel.SuspendLayout();
            this.SuspendLayout();
            this.BackPanel.Controls.Add(this.VehiclesTree);
            this.BackPanel.Controls.Add(this.BevelLUnit);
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
            this.Name = "CostAllParams";
            this.Text = "CostAllParams";
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
