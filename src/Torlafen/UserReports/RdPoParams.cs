/*
 * Collects the settings for a single-vehicle route report: a date range, one vehicle picked from a
 * list, and a minimum route length. InitContent loads the car cache, the unit tree, the default
 * dates and the saved length. Reading Parameters runs CheckData, which validates the form and
 * copies its values into one shared RdPoParamsObj. Assigning Parameters stores the object and puts
 * its values back into the controls through SetContent. BFind switches the list between filtering
 * by the unit picked in CBTreeUnits and filtering by typed text.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.Utils;
using Torlafen.DataTypes;
using System.Drawing;
using DevComponents.DotNetBar;

namespace Torlafen.UserReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public partial class RdPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// This one instance is reused on every read of Parameters, because CheckData overwrites
        /// its fields; the Parameters setter replaces it.
        /// </summary>
        private RdPoParamsObj mReportParams = new RdPoParamsObj();

        /// <summary>
        /// Localize must run after InitializeComponent because it writes text into controls created
        /// there.
        /// </summary>
        public RdPoParams() { InitializeComponent();  Localize(); }

        private void FillLViewVehicle(int unit)
        {
            // Called with -1 when search mode is turned on, and with the tree's selected unit id
            // otherwise.
            this.ObjectList.RefreshList(unit, MOTypes.None);
        }

        #region ILocalizable Members
        public void Localize()
        {
            // Without a localizer, the designer texts stay as they are.
            if (LC.Localizer != null)
            {
                this.BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
                this.BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
            }
        }
        #endregion

        #region IFormInitialize Members
        public override bool InitContent()
        {
            // The car cache is refreshed here because SetContent later looks up a vehicle's owner
            // unit in it.
            AGS.CacheMgr.RefreshCache(CardFiles.AkCarList);
            CBTreeUnits.RefreshTree();

            //Ustawienie domyślnej wartości zakresu czasu raportu
            SetDefaultDates("RD_PO", EReportDefDates.CurrentDay, EPeriods.PT_Null);

            // The saved minimum length is shown as text; 0 is passed to GetValue as the fallback.
            this.TBLen.Text = AGS.Config.GetValue("/Reports/RD_PO/RouteLen", 0).ToString();
            this.BFind.Image = Torlafen.ResData.Properties.Resources.Zoom16;

            return true;
        }
        
        #endregion

        #region IReportParameters Members

        private bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new RdPoParamsObj();
            
            // Only the date part of the range is kept. The start becomes local midnight and the
            // stop becomes 23:59:59 of its day (0 + 86399 s), and both are then converted to UTC.
            mReportParams.DateStart = DtRange.StartDateTime.Date.ToUniversalTime();
            mReportParams.DateStop = DtRange.StopDateTime.Date.AddSeconds(24 * 3600 - 1).ToUniversalTime();
            
            // zapamiętaj wybór MO
            mReportParams.MOID = this.ObjectList.SelectedVehicle;
            // The id and name are stored before validation, so a failed check still leaves them
            // updated in mReportParams.
            mReportParams.VehicleName = this.ObjectList.SelectedMOName;
            //sprawdź czy mobiekt jest zaznaczony
            if (mReportParams.MOID < 0)
            {
                // A negative id means no vehicle is selected; -1 is the list's initial value.
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            int len = 0;
            // The trimmed text must parse as an Int32, so "abc" or an empty box fails while "-5"
            // passes. The box holds at most 6 characters.
            if (!Int32.TryParse(this.TBLen.Text.Trim(), out len))
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.LenFilterFail"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // Len is assigned only after a successful parse, so a failed check keeps the previous
            // value.
            mReportParams.Len = len;

            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            // A null argument leaves every control unchanged.
            if (par == null)
                return;

            base.SetContent(par);
            var params1 = par as RdPoParamsObj;
            
            this.TBLen.Text = params1.Len.ToString();

            // If the cache or the vehicle is missing, only the length and the base settings are
            // applied.
            MeasureObjectsCache carList = AGS.CacheMgr.GetCache(CardFiles.AkCarList) as MeasureObjectsCache;
            if (carList == null)
                return;
            MeasureObjectObj car = carList.GetItem(((RdPoParamsObj)par).MOID);
            if (car == null)
                return;
            // The owner unit is selected before the vehicle.
            this.CBTreeUnits.SelectedUnitId = car.IdOwner;
            this.ObjectList.SelectedVehicle = ((RdPoParamsObj)par).MOID;
        }

        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // Reading this property validates the form and can show warning boxes; it returns
                // null when the check fails or in design mode.
                if (!DesignMode)
                    return CheckData() ? mReportParams : null;
                else
                    return null;
            }
            set
            {
                // Assigning null is allowed: SetContent then returns early, and the next CheckData
                // creates a new object. Any other type throws InvalidCastException.
                mReportParams = (RdPoParamsObj)value;
                SetContent(value);
            }
        }
        #endregion

        #region Przelaczniki

        void BFind_Click(object sender, EventArgs e)
        {
            ButtonX butX = sender as ButtonX;
            if (butX == null)
                return;

            // Checked means search mode, where the unit tree is hidden and the text box is shown.
            if (butX.Checked)
            {
                this.TBFind.Text = "";
                this.CBTreeUnits.Visible = false;
                this.TBFind.Visible = true;
                this.TBFind.Focus();
                FillLViewVehicle(-1);
            }
            else
            {
                this.CBTreeUnits.Focus();
                this.TBFind.Visible = false;
                this.CBTreeUnits.Visible = true;
                int vId = -1;
                // On leaving search mode, the selected vehicle's owner becomes the tree selection.
                // The list is then refilled for that unit and the vehicle is reselected, so the
                // choice survives the switch.
                if (this.ObjectList.SelectedMOData != null)
                {
                    vId = this.ObjectList.SelectedVehicle;
                    this.CBTreeUnits.SelectedUnitId = this.ObjectList.SelectedMOOwnerID;
                }
                int unit = this.CBTreeUnits.SelectedUnitId;
                FillLViewVehicle(unit);
                if (vId > -1)
                    this.ObjectList.SelectedVehicle = vId;
            }
        }

        void TBFind_TextChanged(object sender, EventArgs e)
        {
            // The search text is lowercased before it is passed to the list.
            this.ObjectList.Filter(this.TBFind.Text.ToLower());
        }

        void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            int unit = this.CBTreeUnits.SelectedUnitId;
            this.FillLViewVehicle(unit);
        }

        private void OnObjectListDblClick(object sender, EventArgs e)
        {
            // A double-click starts the report only for ids above 0.
            if (this.ObjectList.SelectedVehicle > 0)
                this.GenerateReport();
        }

        #endregion
    }

    /// <summary>
    /// The copy constructor copies all six fields; the default constructor leaves RapName null.
    /// </summary>
    public class RdPoParamsObj : IReportParameters
    {
        #region Constructor

        public RdPoParamsObj()
        {
            // Both dates are placeholders until CheckData sets the real range.
            this.mDateStart = DateTime.Now;
            this.mDateStop = DateTime.Now;
            this.mVehicleName = "";
            this.mMOID = -1;
            this.mLen = 0;
        }

        public RdPoParamsObj(RdPoParamsObj obj)
        {
            this.mDateStart = obj.mDateStart;
            this.mDateStop = obj.mDateStop;
            this.mRapName = obj.mRapName;
            this.mVehicleName = obj.mVehicleName;
            this.mMOID = obj.mMOID;
            this.mLen = obj.mLen;
        }

        #endregion Constructor

        #region IReportParameters Members

        private DateTime mDateStart;
        public DateTime DateStart { get { return mDateStart; } set { mDateStart = value; } }

        private DateTime mDateStop;
        public DateTime DateStop { get { return mDateStop; } set { mDateStop = value; } }

        private string mRapName;
        public string RapName { get { return mRapName; } set { mRapName = value; } }

        public string Serialize() { return ""; }
        public ReportMainParameter GetMainParameter() { return null; }
        public void Deserialize(string xml) { }
        #endregion

        #region Przechowywalnia dla RdPo
        private int mMOID;
        public int MOID { get { return mMOID; } set { mMOID = value; } }

        private string mVehicleName;
        public string VehicleName { get { return mVehicleName; } set { mVehicleName = value; } }

        private int mLen;
        public int Len { get { return mLen; } set { mLen = value; } }

        #endregion
    }
}
