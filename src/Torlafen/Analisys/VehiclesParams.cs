using System;
using System.Collections.Generic;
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
    /// Side panel of a report over a period and the checked vehicles (AV_FUEL, COST_ALL, RWF_PO):
    /// the period and the vehicle tree under its bevel line; a report adds its own controls and
    /// puts its choices into its parameters in SetChoices.
    /// </summary>
    public abstract class VehiclesParams<T> : ReportParams, ILocalizable, IFormInitialize
        where T : class, IReportParameters, new()
    {
        protected BevelLine BevelLUnit;
        protected FilteredVehiclesTreeView VehiclesTree;
        private T mReportParams = new T();
        private readonly string mSymbol;
        private readonly EReportDefDates mDefDates;
        private readonly EPeriods mPeriod;

        protected VehiclesParams(string symbol, EReportDefDates defDates = EReportDefDates.ActualMonth, EPeriods period = EPeriods.FullMonth)
        {
            mSymbol = symbol;
            mDefDates = defDates;
            mPeriod = period;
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
            SetDefaultDates(mSymbol, mDefDates, mPeriod);
            return true;
        }

        /// <summary>The vehicles the parameters hold.</summary>
        protected abstract List<int> GetMOList(T p);

        /// <summary>
        /// Puts the period, the checked vehicles and the report's own choices into p; false (after
        /// its warning) when the report's own choices are incomplete.
        /// </summary>
        protected abstract bool SetChoices(T p, DateTime start, DateTime stop, List<int> moList);

        /// <summary>
        /// Copies the controls into mReportParams; warns and returns false when the period ends
        /// before it starts or no vehicle is checked.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null) mReportParams = new T();
            if (DtRange.StopUTC < DtRange.StartUTC)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.InvalidRangeTime"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            List<int> moList = VehiclesTree.GetCheckedObjectsIDs().ToList();
            if (moList.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            return SetChoices(mReportParams, DtRange.StartUTC, DtRange.StopUTC, moList);
        }

        public override void SetContent(IReportParameters par)
        {
            T p = par as T;
            if (p == null)
                return;
            base.SetContent(par);
            if (GetMOList(p) != null)
                VehiclesTree.CheckObjects(GetMOList(p));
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
                mReportParams = value as T;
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
            this.Name = GetType().Name;
            this.Text = this.Name;
            this.BackPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
