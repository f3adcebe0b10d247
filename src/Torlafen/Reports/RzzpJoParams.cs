/*
 * Collects the parameters for a per-organization-unit fuel report: a date range, the checked
 * organization units and one aggregation value. InitContent fills the unit tree and the
 * aggregation combo, places the cached aggregation item with ID 1 first and selects ID 1. Reading
 * Parameters validates the controls through CheckData and copies their values into the one
 * RzzpJoParamsObj held in mReportParams. It returns null when validation fails or in design mode.
 * Assigning Parameters replaces that object and pushes its units and aggregation back into the
 * controls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

using DevComponents.DotNetBar;

using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Reports
{
    public partial class RzzpJoParams : ReportParams, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Every successful read of Parameters fills and returns this same instance, so callers get
        /// a shared reference and not a snapshot.
        /// </summary>
        private RzzpJoParamsObj mReportParams = new RzzpJoParamsObj();

        public RzzpJoParams()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the localized captions replace the designer texts;
            // without a localizer the designer captions stay.
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                BevelOrgUnit.Text = LC.Localizer["StdReports.OrgUnits"];
                BevelAggregParam.Text = LC.Localizer["StdReports.RepBevelAgParam"];
            }
        }

        override public bool InitContent()
        {
            TreeUnits.Initialize(CommonComp.TreeControls.FilteredOrganizationUnitsTreeView.InitializeOption.CheckBoxesAutoCheckOn);

            SetDefaultDates("RZZP_JO");

            CBAggreg.RefreshUserDef();

            // Aggregation value 1 is looked up in the cache so it can be put at the top of the
            // combo. If the cache or the item is missing, nothing is inserted, and the selection
            // below relies on whatever RefreshUserDef loaded.
            AggregationValuesCache avCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.CARAGGREGVALS) as AggregationValuesCache;
            if (avCache != null)
            {
                AggregateValueObj avObj = avCache.TryGetItem(1);
                if (avObj != null)
                    CBAggreg.Items.Insert(0, avObj);
            }

            CBAggreg.SelectedID = 1;

            return true;
        }

        /// <summary>
        /// The aggregation is checked first. All fields are then copied into mReportParams before
        /// the unit check, so mReportParams holds the new values even when false is returned.
        /// </summary>
        private bool CheckData()
        {
            if (mReportParams == null)
            {
                mReportParams = new RzzpJoParamsObj();
            }

            if (!CBAggreg.SelectedID.HasValue)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedAgg"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.OrgUnits = TreeUnits.GetCheckedGroupsIDs().ToArray();
            mReportParams.AggValue = CBAggreg.SelectedID.Value;
            // The cast requires the selected combo item to be an AggregateValueObj; its Name later
            // titles the table header.
            mReportParams.AggName = ((AggregateValueObj)CBAggreg.SelectedItem).Name;

            if ((mReportParams.OrgUnits == null) || (mReportParams.OrgUnits.Length == 0))
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedUnit"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;

            base.SetContent(par);

            // Any other IReportParameters type makes this cast throw InvalidCastException; a null
            // argument has already returned early.
            RzzpJoParamsObj tmpPar = (RzzpJoParamsObj)par;

            TreeUnits.CheckGroups(tmpPar.OrgUnits);

            CBAggreg.SelectedID = tmpPar.AggValue;
        }

        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // In design mode no validation runs and no message box appears; null is returned.
                if (!DesignMode)
                {
                    if (CheckData())
                        return mReportParams;
                    else
                        return null;
                }
                return null;
            }
            set
            {
                // The value is stored before SetContent runs, so later reads of Parameters refill
                // this same object.
                mReportParams = (RzzpJoParamsObj)value;
                SetContent(value);
            }
        }
    }

    /// <summary>
    /// Defaults are local current time for both dates, no units, and AggValue 1, which matches the
    /// combo's default selection.
    /// </summary>
    public class RzzpJoParamsObj : IReportParameters
    {
        DateTime mDateStart;
        DateTime mDateStop;
        int[] mOrgUnits;
        int mAggValue;
        string mAggName;

        public RzzpJoParamsObj()
        {
            mDateStart = DateTime.Now;
            mDateStop = DateTime.Now;
            mOrgUnits = null;
            mAggValue = 1;
            mAggName = "";
        }

        /// <summary>
        /// Copies the OrgUnits array element by element so that later changes to the source array
        /// do not reach the copy. Both obj and obj.OrgUnits must be non-null, or this throws.
        /// </summary>
        public RzzpJoParamsObj(RzzpJoParamsObj obj)
        {
            mDateStart = obj.mDateStart;
            mDateStop = obj.mDateStop;
            mOrgUnits = new int[obj.mOrgUnits.Length];
            Array.Copy(obj.mOrgUnits, mOrgUnits, obj.mOrgUnits.Length);
            mAggValue = obj.mAggValue;
            mAggName = obj.mAggName;
        }

        public string Serialize()
        {
            return "";
        }

        public ReportMainParameter GetMainParameter()
        {
            return null;
        }

        public void Deserialize(string xml)
        {

        }

        public DateTime DateStart
        {
            get { return mDateStart; }
            set { mDateStart = value; }
        }
        public DateTime DateStop
        {
            get { return mDateStop; }
            set { mDateStop = value; }
        }
        public int[] OrgUnits
        {
            get { return mOrgUnits; }
            set { mOrgUnits = value; }
        }
        public int AggValue
        {
            get { return mAggValue; }
            set { mAggValue = value; }
        }
        public string AggName
        {
            get { return mAggName; }
            set { mAggName = value; }
        }
    }
}
