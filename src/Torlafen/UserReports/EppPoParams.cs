/*
 * Collects the EPP_PO parameters into one reused EppPoParamsObj, validating the vehicle and route
 * length, and shows stored parameters back in the controls. ReadOptions is the one place that
 * copies the description, length and check boxes into a parameter object; CheckData uses it on
 * mReportParams, while OnOptionChanged uses it on a new object so listeners get the new display
 * settings without the held parameters changing. The EPP validity dates are taken from the vehicle
 * cache each time the parameters are read.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Parameter panel of the EPP_PO VAT mileage record: period, one vehicle that has a record
    /// (EPP start date), the default route description, the shortest route shown and the display
    /// options. A changed display option is passed on at once through ConfigChanged.
    /// </summary>
    public class EppPoParams : OneVehicleParams
    {
        public class ConfigChangedEventArgs : EventArgs
        {
            public EppPoParamsObj Params { get; set; }
        }

        /// <summary>
        /// Raised with a full parameter object whenever one of the hooked display options is
        /// toggled.
        /// </summary>
        public event EventHandler<ConfigChangedEventArgs> ConfigChanged;

        private EppPoParamsObj mReportParams = new EppPoParamsObj();
        private TextBox TBDefaultDesc;
        private TextBox TBLen;
        private CheckBox CBShowDriverName;
        private CheckBox CBDriverNameFillEmpty;
        private CheckBox CBCounterStartRoute;
        private CheckBox CBCounterEndRoute;
        private CheckBox CBEmptyColSignature;
        private CheckBox CBStreetName;
        private CheckBox CBHideAddress;
        private CheckBox CBWeekClear;
        private CheckBox CBShowAreas;
        private CheckBox CBTaxpayerSign;

        public EppPoParams()
            : base("EPP_PO", false)
        {
            // Limits the vehicle list to vehicles that have a record.
            ObjectList.OnlyEPP = true;
            TBDefaultDesc = AddText("DefaultDescription", AGS.Config.GetValue("/Reports/EPP_PO/DefaultDesc", ""));
            // Starts at 0, which CheckData accepts as a valid length.
            TBLen = AddText("Len", "0");
            CBShowDriverName = AddOption("ShowDriverName", true);
            CBDriverNameFillEmpty = AddOption("DriverNameFillEmpty", false);
            CBCounterStartRoute = AddOption("ShowCounterStartRoute", true);
            CBCounterEndRoute = AddOption("ShowCounterEndRoute", true);
            CBEmptyColSignature = AddOption("EmptyColSignature", false);
            CBStreetName = AddOption("StreetName", false);
            // Only the hide-address option and the default description take their start value from
            // the configuration.
            CBHideAddress = AddOption("HideAddress", AGS.Config.GetValue("/Reports/HideAddress", false));
            CBWeekClear = AddOption("WeekClear", false);
            CBShowAreas = AddOption("ShowAreas", false);
            CBTaxpayerSign = AddOption("PutLogedUserNameToTaxpayerSign", false);
            // The taxpayer-sign box is not in this list, so toggling it raises no ConfigChanged;
            // its value is read only with the other parameters.
            foreach (CheckBox cb in new CheckBox[] { CBShowDriverName, CBDriverNameFillEmpty, CBCounterStartRoute, CBCounterEndRoute,
                CBEmptyColSignature, CBStreetName, CBHideAddress, CBWeekClear, CBShowAreas })
            {
                cb.CheckedChanged += OnOptionChanged;
            }
        }

        private void ReadOptions(EppPoParamsObj p)
        {
            p.DefaultDescription = TBDefaultDesc.Text.Trim();
            p.ShowDriverName = CBShowDriverName.Checked;
            p.DriverNameFillEmpty = CBDriverNameFillEmpty.Checked;
            p.ShowCounterStartRoute = CBCounterStartRoute.Checked;
            p.ShowCounterEndRoute = CBCounterEndRoute.Checked;
            p.EmptyColSignature = CBEmptyColSignature.Checked;
            p.StreetName = CBStreetName.Checked;
            p.HideAddress = CBHideAddress.Checked;
            p.WeekClear = CBWeekClear.Checked;
            p.ShowAreas = CBShowAreas.Checked;
            p.PutLogedUserNameToTaxpayerSign = CBTaxpayerSign.Checked;
            int len;
            // Unparsable text leaves p.Len as it was; CheckData rejects such text before it calls
            // this.
            if (Int32.TryParse(TBLen.Text.Trim(), out len))
                p.Len = len;
        }

        private void OnOptionChanged(object sender, EventArgs e)
        {
            if (ConfigChanged == null)
                return;
            // Options are written into this new object, not into mReportParams, so the parameters
            // held by the panel change only through CheckData or the setter.
            EppPoParamsObj p = new EppPoParamsObj(mReportParams);
            ReadOptions(p);
            ConfigChanged(this, new ConfigChangedEventArgs() { Params = p });
        }

        private bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new EppPoParamsObj();

            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOID = GetSelectedVehicle();
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            // A negative id means no vehicle is chosen; the period and vehicle fields are already
            // overwritten at this point.
            if (mReportParams.MOID < 0)
                return false;

            int len;
            // The length is validated here with a message, e.g. '12 km' fails while '12' passes,
            // so ReadOptions always finds a number.
            if (!Int32.TryParse(TBLen.Text.Trim(), out len))
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.LenFilterFail"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            ReadOptions(mReportParams);

            // The record's own validity comes from the vehicle's card.
            mReportParams.EppStart = null;
            mReportParams.EppStop = null;
            // Both dates are cleared first, so a vehicle missing from the cache, or a missing
            // cache, does not keep the dates of a vehicle chosen earlier.
            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;
            MeasureObjectObj mo = cache == null ? null : cache.GetItem(mReportParams.MOID);
            if (mo != null)
            {
                mReportParams.EppStart = mo.EppStart;
                mReportParams.EppStop = mo.EppStop;
            }
            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            base.SetContent(par);
            EppPoParamsObj p = par as EppPoParamsObj;
            if (p == null)
                return;
            // Each assignment that changes a hooked check box raises CheckedChanged, so showing
            // stored parameters can raise ConfigChanged several times.
            SetSelectedVehicle(p.MOID);
            TBDefaultDesc.Text = p.DefaultDescription;
            TBLen.Text = p.Len.ToString();
            CBShowDriverName.Checked = p.ShowDriverName;
            CBDriverNameFillEmpty.Checked = p.DriverNameFillEmpty;
            CBCounterStartRoute.Checked = p.ShowCounterStartRoute;
            CBCounterEndRoute.Checked = p.ShowCounterEndRoute;
            CBEmptyColSignature.Checked = p.EmptyColSignature;
            CBStreetName.Checked = p.StreetName;
            CBHideAddress.Checked = p.HideAddress;
            CBWeekClear.Checked = p.WeekClear;
            CBShowAreas.Checked = p.ShowAreas;
            CBTaxpayerSign.Checked = p.PutLogedUserNameToTaxpayerSign;
        }

        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                if (DesignMode)
                    return null;
                return CheckData() ? mReportParams : null;
            }
            set
            {
                // Stores the given object as the one CheckData refills; a parameter object of
                // another type throws InvalidCastException.
                mReportParams = (EppPoParamsObj)value;
                SetContent(value);
            }
        }
    }
}
