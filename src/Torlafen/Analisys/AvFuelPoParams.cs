/*
 * Collects the settings for the fuel report: a date range from the base form and one vehicle
 * chosen from a list. The vehicle list can be narrowed either by an organisational unit picked in
 * the unit tree or, when the search button is checked, by free text. The Parameters getter builds
 * and validates the result through CheckData, and its setter restores both the unit tree and the
 * list selection through SetContent. Double-clicking a vehicle starts the report at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using XPTable.Models;
using XPTable.Events;
using DevComponents.AdvTree;

using Torlafen.Kernel;
using FentaTo;
using Torlafen.Reports;
using Torlafen.DataTypes;
using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.ResData.Properties;
using System.Runtime.Remoting.Messaging;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.Analisys
{
    public partial class AvFuelPoParams : ReportParams, ILocalizable, IFormInitialize
    {
        private AreaTags mAreaTags;
        /// <summary>
        /// One parameter object is reused: CheckData overwrites its fields on every read of
        /// Parameters, and the Parameters setter replaces it.
        /// </summary>
        private AvFuelPoParamsObj mReportParams = new AvFuelPoParamsObj();

        public AvFuelPoParams()
        {
            InitializeComponent();
            Localize();
        }

        #region ILocalizable Members

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
                BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
            }
        }

        #endregion

        #region IFormInitialize Members

        public override bool InitContent()
        {
            CBTreeUnits.RefreshTree();
            // The report symbol selects which stored default dates apply; here the defaults are
            // one day covering full days.
            SetDefaultDates("AV_FUEL_PO", EReportDefDates.Day, EPeriods.FullDay);
            // Tagi grup i skupień do Reports
            mAreaTags = new AreaTags();

            BFind.Image = ResData.Properties.Resources.Zoom16;
            return true;
        }

        private void CBTreeUnits_SelectionChanged(object sender, AdvTreeNodeEventArgs e)
        {
            int ownerId = CBTreeUnits.SelectedUnitId;
            // The unit's id is passed as-is; search mode passes -1 instead of a unit id.
            FillLViewVehicle(ownerId);
        }

        private void FillLViewVehicle(int unit)
        {
           ObjectList.RefreshList(unit, 0);
        }

        /// <summary>
        /// The fields are written even when validation then fails. SelectedVehicle starts at -1, so
        /// a form with no vehicle picked shows the warning and yields no parameters.
        /// </summary>
        private bool CheckData()
        {
            // The Parameters setter can store null, so the object is recreated here before use.
            if(mReportParams == null)
            {
                mReportParams = new AvFuelPoParamsObj();
            }
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOID = ObjectList.SelectedVehicle;
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            if (mReportParams.MOID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Ustawia zawartość parmetrów podanym parametrem, przeładowany żeby ustawić ComboTree
        /// </summary>
        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            // When the cache or the vehicle is not found, the method returns after the base call,
            // leaving the unit tree and list as they were.
            base.SetContent(par);
            MeasureObjectsCache moCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasuredObjects) as MeasureObjectsCache;
            if (moCache == null)
            {
                return;
            }
            MeasureObjectObj moObj = moCache.GetItem(((AvFuelPoParamsObj)par).MOID);
            if(moObj == null)
            {
                return;
            }
            // The unit is set before the vehicle so that the vehicle is selected in the list shown
            // for its owner unit.
            CBTreeUnits.SelectedUnitId = moObj.IdOwner;
            ObjectList.SelectedVehicle = ((AvFuelPoParamsObj)par).MOID;
        }

        /// <summary>
        /// Zwraca zawartość parametrów jeśli jest poprawna
        /// </summary>
        [Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // The DesignMode check keeps the designer from running CheckData, which can show a
                // message box.
                if (!DesignMode && CheckData())
                        return mReportParams;
                return null;
            }
            set 
            {
                // Any other parameter type throws on this cast; null passes through and SetContent
                // ignores it.
                mReportParams = (AvFuelPoParamsObj)value;
                SetContent(value);
            }
        }

        #endregion

        private void ObjectList_DoubleClick(object sender, EventArgs e)
        {
            GenerateReport();
        }

        private void BFind_Click(object sender, EventArgs e)
        {
            ButtonX btn = sender as ButtonX;
            if (btn == null)
                return;

            // AutoCheckOnClick has already toggled the button, so Checked means search mode is now
            // on.
            if (btn.Checked)
            {
                TBFind.Text = "";
                CBTreeUnits.Visible = false;
                TBFind.Visible = true;
                TBFind.Focus();
                FillLViewVehicle(-1);
                return;
            }
            CBTreeUnits.Focus();
            TBFind.Visible = false;
            CBTreeUnits.Visible = true;
            int vehID = -1;
            // When leaving search mode, the chosen vehicle is kept: with vehicle 12 of unit 3
            // selected, the tree moves to unit 3, the list is refilled for unit 3, and vehicle 12
            // is selected again.
            if (ObjectList.SelectedMOData != null)
            {
                vehID = ObjectList.SelectedVehicle;
                CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
            }
            int idu = CBTreeUnits.SelectedUnitId;
            FillLViewVehicle(idu);
            if (vehID > -1)
            {
                ObjectList.SelectedVehicle = vehID;
            }
        }

        private void TBFind_TextChanged(object sender, EventArgs e)
        {
            // The search text is lower-cased before it is passed to the list filter.
            ObjectList.Filter(TBFind.Text.ToLower());
        }
    }
}
