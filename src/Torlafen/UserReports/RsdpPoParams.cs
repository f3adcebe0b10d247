/*
 * Collects the parameters for the report: an aggregation value, a vehicle and the date range kept
 * by the base class. InitContent loads the unit tree, the default dates for "RSDP_PO" and the
 * user-defined aggregation list, then preselects an aggregation. Choosing a unit reloads the
 * vehicle list, and BFind switches between browsing by unit and a text search over the list.
 * Reading Parameters runs CheckData, which copies the control state into mReportParams and returns
 * null when a vehicle or aggregation is missing. Setting Parameters stores the object and restores
 * the aggregation, unit and vehicle through SetContent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FentaTo;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.Reports;
using Torlafen.LangTools;
using Torlafen.ResData.Properties;

namespace Torlafen.UserReports
    {
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Kontrolka umożliwiająca podawanie parametrów raportu otwartego 
    /// </summary>
    public partial class RsdpPoParams : ReportParams, ILocalizable, IFormInitialize
        {
        /// <summary>
        /// One parameter object is reused: CheckData overwrites its fields on every read of
        /// Parameters, and the setter replaces it outright.
        /// </summary>
        RsdpPoParamsObj mReportParams = new RsdpPoParamsObj();

        public RsdpPoParams()
            {
            InitializeComponent();
            // Runs after InitializeComponent because it overwrites texts that the designer code
            // has just set.
            Localize();
            }


        //...........................................................................
        private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
            {
            // Reads the unit id from the tree rather than from the event node; the designer
            // default is -1.
            int idu = CBTreeUnits.SelectedUnitId;
            FillLViewVehicle(idu);
            }

        //...........................................................................
        private void FillLViewVehicle(int unit)
            {
            ObjectList.RefreshList(unit, Torlafen.DataTypes.MOTypes.Undefined);
            }

        #region ILocalizable Members

        public void Localize()
            {
            // Without a localizer the designer texts stay as they are.
            if (LC.Localizer != null)
                {
                BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
                BevelAggregParam.Text = LC.Localizer["StdReports.RepBevelAgParam"];
                BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
                }
            }

        #endregion 


        public override bool InitContent()
            {
            CBTreeUnits.RefreshTree();
            SetDefaultDates("RSDP_PO");
            // The aggregation list is refreshed before SetAggreg so that the preselection can
            // match a loaded item.
            CBAggreg.RefreshUserDef();
            SetAggreg();

            BFind.Image = Resources.Zoom16;

            return true;
            }

        /// <summary>
        /// Jazda służbowa
        /// </summary>
        void SetAggreg()
            {
            // Selects the first user-defined aggregation value whose lowercased name contains the
            // fixed literal. If the cache is missing or nothing matches, the combo keeps its
            // current selection.
            var cache = AGS.CacheMgr.GetCache(CardFiles.AggregationValues) as AggregationValuesCache;
            if (cache == null)
                {
                return;
                }
            foreach (var item in cache.Items)
                {
                if (item.IsUserDefined && (!string.IsNullOrEmpty( item.Name)) && item.Name.ToLower().Contains("jazda służbowa"))
                    {
                    CBAggreg.SelectedID = item.Index;
                    return;
                    }
                }

            }


        /// <summary>
        /// Sprawdzanie danych formularza
        /// </summary>
        bool CheckData()
            {
            // Assigning null to Parameters leaves this field null, so it is recreated here before
            // being filled.
            if (mReportParams == null)
                mReportParams = new RsdpPoParamsObj();

            // These fields are written before validation, so a failed check still leaves the new
            // dates and vehicle in mReportParams.
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOID = ObjectList.SelectedVehicle;
            mReportParams.VehicleName = ObjectList.SelectedMOName;

            // The designer default of SelectedVehicle is -1, so an untouched list fails here with
            // a warning.
            if (mReportParams.MOID < 0)
                {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"],
                       MessageBoxButtons.OK, MessageBoxIconA.Warning); ;
                return false;
                }

            if (!(CBAggreg.SelectedID.HasValue))
                {
                TorlafenMessageBox.Show(LC.Localizer["UserReports.NotSelectedAgregPar"], LC.Localizer["Messages.Warning"],
                       MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
                }

            // The aggregation fields are written only after both checks pass.
            mReportParams.Aggreg = CBAggreg.SelectedID.Value;
            mReportParams.AggregName = CBAggreg.SelectedAggName;
            return true;
            }

        public override void SetContent(IReportParameters par)
            {
            if (par == null)
                return;

            // The base call runs before the early returns below, so it happens even when the cache
            // or the vehicle is missing.
            base.SetContent(par);


            var cache = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
            if (cache == null)
                {
                return;
                }

            // par must be an RsdpPoParamsObj; any other IReportParameters type throws
            // InvalidCastException.
            RsdpPoParamsObj daPar = (RsdpPoParamsObj)par;
            // The aggregation is restored before the vehicle lookup, so it is applied even when
            // the vehicle is not found.
            CBAggreg.SelectedID = daPar.Aggreg;
            var mo = cache.GetItem(daPar.MOID);
            if (mo == null)
                return;

            // The vehicle's owner unit is selected in the tree first, then the vehicle itself in
            // the list.
            CBTreeUnits.SelectedUnitId = mo.IdOwner;
            ObjectList.SelectedVehicle = daPar.MOID;
            }



        #region Properties

        /// <summary>
        /// Parametry raportu podawane przez użytkownika, strona wejsciowa
        /// </summary>     
        [Browsable(false)]
        public override IReportParameters Parameters
            {
            get
                {
                // At design time this returns null without calling CheckData, so no message boxes
                // appear.
                if (!DesignMode)
                    {
                    if (CheckData())
                        return mReportParams;
                    else
                        return null;
                    }
                else
                    return null;
                }
            set
                {
                // A null value casts to null, and SetContent then returns at once.
                mReportParams = (RsdpPoParamsObj)value;
                SetContent(value);
                }
            }

       
        #endregion

        #region Events
        private void BFind_Click(object sender, EventArgs e)
            {
            DevComponents.DotNetBar.ButtonX rb = sender as DevComponents.DotNetBar.ButtonX;
            if (rb == null)
                return;

            // Checked means search mode: the text box replaces the unit tree and the list is
            // reloaded with unit -1 for TBFind_TextChanged to filter.
            if (rb.Checked)
                {
                TBFind.Text = "";
                CBTreeUnits.Visible = false;
                TBFind.Visible = true;
                TBFind.Focus();
                FillLViewVehicle(-1);
                }
            else
                {
                CBTreeUnits.Focus();
                TBFind.Visible = false;
                CBTreeUnits.Visible = true;

                // Remembers the selected vehicle and moves the tree to its owner unit, then
                // reselects that vehicle after the list is refilled.
                int moId = -1;

                if (ObjectList.SelectedMOData != null)
                    {
                    moId = ObjectList.SelectedVehicle;
                    CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID;
                    }
                int idu = CBTreeUnits.SelectedUnitId;
                FillLViewVehicle(idu);

                if (moId > -1)
                    ObjectList.SelectedVehicle = moId;
                }
            }

        private void TBFind_TextChanged(object sender, EventArgs e)
            {
            // The filter text is lowercased before it is passed on.
            ObjectList.Filter(TBFind.Text.ToLower());
            }

        private void ObjectList_DoubleClick(object sender, EventArgs e)
            {
            // Only a positive vehicle id starts the report directly.
            if (ObjectList.SelectedVehicle > 0)
                {
                GenerateReport();
                }
            }

        #endregion

        
        }

    } // namespace Torlafen.UserReports
