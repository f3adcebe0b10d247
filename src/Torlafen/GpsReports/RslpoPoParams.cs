/*
 * Edits the parameters for a single-vehicle report: the user picks a vehicle from a unit tree or
 * by text search, and can add an optional stand-time filter and an area filter. InitContent
 * restores the last-used settings from AGS.Config. Reading Parameters runs CheckData, which
 * validates the controls, copies them into the shared mReportParams and writes the settings back
 * to AGS.Config. Assigning Parameters stores the object and pushes its values into the controls
 * through SetContent.
 */
using System;

using System.Windows.Forms;

using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Plugins;

namespace Torlafen.GpsReports
{
    public partial class RslpoPoParams : Torlafen.Reports.ReportParams, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// CheckData refills this object and Parameters returns it as it is, so a later CheckData
        /// overwrites fields of an object a caller already holds. The Parameters setter replaces
        /// it.
        /// </summary>
        RslpoPoParamsObj mReportParams = new RslpoPoParamsObj();

        public  RslpoPoParams()
        {
            InitializeComponent();
            // Runs after InitializeComponent because Localize writes to the controls created
            // there.
            Localize();  
        }
        
        
        private void CBTreeUnits_SelectionChanged(object sender, DevComponents.AdvTree.AdvTreeNodeEventArgs e)
        {
            // Selecting a unit reloads the vehicle list with that unit's vehicles.
            int unit = CBTreeUnits.SelectedUnitId;
            FillLViewVehicle(unit); 
        }
        
        //reaguje na dwuklika w ojectList'e 
        void OnObjectListDblClick(object sender, EventArgs e)
        {
            // With nothing selected, SelectedVehicle is -1 (the designer default), so a
            // double-click does nothing.
            if (ObjectList.SelectedVehicle > 0)
                GenerateReport();
        }

        #region Utility

        //rozwijanie/zwijanie panelu wyszukiwania
        private void BFind_Click(object sender, EventArgs e)
        {
            DevComponents.DotNetBar.ButtonX btn = sender as DevComponents.DotNetBar.ButtonX;
            if (btn == null)
                return; 
            // Checked means search mode and unchecked means unit-tree mode.
            if (btn.Checked)
            {
                TBFind.Text = "";
                CBTreeUnits.Visible = false;
                TBFind.Visible = true; 
                TBFind.Focus();
                // The list is loaded for unit -1 and then narrowed by TBFind_TextChanged as the
                // user types. The query is cleared first so no stale filter applies.
                FillLViewVehicle(-1); 
            }
            else
            {
                CBTreeUnits.Focus();
                TBFind.Visible = false;
                CBTreeUnits.Visible = true;
                
                // The selected vehicle is remembered, and the tree is moved to its owner unit so
                // that the reloaded list contains it.
                int oldMO = -1; 
                if (ObjectList.SelectedMOData!=null)
                {
                    oldMO = ObjectList.SelectedVehicle;
                    CBTreeUnits.SelectedUnitId = ObjectList.SelectedMOOwnerID; 
                }
                int unit = CBTreeUnits.SelectedUnitId;
                FillLViewVehicle(unit);

                // RefreshList replaces the items, so the remembered selection is restored
                // afterwards.
                if (oldMO>-1)
                    ObjectList.SelectedVehicle = oldMO; 
            }
        }

        //filtrowanie
        private void TBFind_TextChanged(object sender, EventArgs e)
        {
            // The query is lower-cased before it is passed to ObjectList.Filter.
            ObjectList.Filter(TBFind.Text.ToLower());
        }
        #endregion

        #region Controls event handling

        void OnFilterCheckChanged(object sender, EventArgs e)
        {
            RBStandGreatThan.Enabled = ChBoxFilterStand.Checked; 
            RBStandLessThan.Enabled = ChBoxFilterStand.Checked;
            
            TBoxGreatVal.Enabled = ChBoxFilterStand.Checked;
            // The less-than box also needs its radio button checked, while the greater-than box
            // follows the checkbox alone.
            TBoxLessVal.Enabled = (ChBoxFilterStand.Checked && RBStandLessThan.Checked);
        }

        /// <summary>
        /// Only RBStandLessThan is wired to this handler. The two radio buttons share a container,
        /// so switching either one changes RBStandLessThan.Checked and this handler still runs.
        /// </summary>
        void OnFilterStateChanged(object sender, EventArgs e)
        {
            TBoxLessVal.Enabled = (ChBoxFilterStand.Checked && RBStandLessThan.Checked);
            TBoxGreatVal.Enabled = (ChBoxFilterStand.Checked && RBStandGreatThan.Checked);
        }

        #endregion
        
        #region ILocalizable Members

        public void Localize()
        {
            // Without a localizer, the designer texts stay.
            if (LC.Localizer != null)
            {
                BevelLCar.Text = LC.Localizer["StdReports.RepBevelLCar"];
                RBStandGreatThan.Text = LC.Localizer["GpsReports.GreatThan"];
                RBStandLessThan.Text = LC.Localizer["GpsReports.LessThan"];
                ChBoxFilterStand.Text = LC.Localizer["GpsReports.StandFilter"];
                
                // Both unit labels use the same key.
                LStandFilterGreatMeasUnit.Text = LC.Localizer["GpsReports.StandFilterMeasUnit"];
                LStandFilterLessMeasUnit.Text = LC.Localizer["GpsReports.StandFilterMeasUnit"];
                
                BFind.Tooltip = LC.Localizer["StdReports.FindCarsSwitch"];
                BevelFilters.Text = LC.Localizer["GpsReports.RSLPOFilters"];                
            }
        }

        #endregion

        #region IReportParameters Members

        public override bool InitContent()
        {
            // The unit tree is refreshed before the saved selections are applied to the controls.
            CBTreeUnits.RefreshTree();

            SetDefaultDates("RSLPO_PO",
                EReportDefDates.StartYesterday_EndYesterday, Reports.EPeriods.Custom); 

            //wczytanie filtra stania
            ChBoxFilterStand.Checked = AGS.Config.GetValue(
                            "/Main/Reports/RSLPO_PO/Filter", false);
            
            // The defaults (great false, less true) match the designer, where the less-than radio
            // starts checked.
            RBStandGreatThan.Checked = AGS.Config.GetValue(
                            "/Main/Reports/RSLPO_PO/Great", false);

            RBStandLessThan.Checked = AGS.Config.GetValue(
                            "/Main/Reports/RSLPO_PO/Less", true);
            

            // Times are stored as text with a default of "30" and are parsed only in CheckData.
            TBoxGreatVal.Text = AGS.Config.GetValue(
                            "/Main/Reports/RSLPO_PO/GreatTime", "30"); 
            
            TBoxLessVal.Text = AGS.Config.GetValue(
                            "/Main/Reports/RSLPO_PO/LessTime", "30");


            //przycisk wyszukiwania
            BFind.Image = ResData.Properties.Resources.Zoom16; 

            //filtr obszarów
            CBoxAreaFilter.Items.Add(LC.Localizer["GpsReports.AllStands"]); 
            // The combo index is cast to RslpoPoParamsObj.AreasFilter in CheckData and SetContent,
            // so this item order must match that enum's values.
            CBoxAreaFilter.Items.Add(LC.Localizer["GpsReports.StandsInAreas"]);
            CBoxAreaFilter.Items.Add(LC.Localizer["GpsReports.StandsOutOfAreas"]); 

            CBoxAreaFilter.Enabled = AGS.Config.GetValue("/Reports/RSLOT_PO/ShowAreas", false);

            // A disabled combo is forced to index 0 here and in SetContent, which keeps the user
            // from choosing any other area option.
            if (CBoxAreaFilter.Enabled)
            {
                CBoxAreaFilter.SelectedIndex = AGS.Config.GetValue(
                    "/Main/Reports/RSLPO_PO/AreaFilter", 0);                
            }
            else
            {
                CBoxAreaFilter.SelectedIndex = 0;
            }
          
            return true; 
        }

       
        //pobiera zawarto od zewnatrz i aktualizuje kontrolki
        public override void SetContent(IReportParameters par)
        {
            // A null argument leaves every control unchanged.
            if (par == null)
                return;
            
            // Any other IReportParameters type makes this cast throw InvalidCastException.
            RslpoPoParamsObj newPar = (RslpoPoParamsObj)par;
            base.SetContent(par);

            MeasureObjectsCache MOCatche = AGS.CacheMgr.GetCache(
                DataTypes.CardFiles.MeasureObjects) as MeasureObjectsCache;

            // If the cache or the vehicle is missing, the method returns before the area and stand
            // filters are applied, so those controls keep their previous values.
            if (MOCatche == null)
                return; 
            
            MeasureObjectObj mo = MOCatche.GetItem(newPar.MOID); 
            if (mo == null)
                return; 

            //pojazd 
            CBTreeUnits.SelectedUnitId = mo.IdOwner;            
            // The unit is set before the vehicle, as in BFind_Click, so the vehicle is chosen from
            // its owner unit's list.
            ObjectList.SelectedVehicle = newPar.MOID;
            
            //filtr obszarów
            if (CBoxAreaFilter.Enabled)
            {
                CBoxAreaFilter.SelectedIndex = (int)newPar.AreaFilter;
            }
            else
            {
                CBoxAreaFilter.SelectedIndex = 0;
            }
            

            //filtr stania
            ChBoxFilterStand.Checked = (RslpoPoParamsObj.StandFilter.NoFiltering != newPar.Filter); 
            // For example, Filter = LessThanFilterTime with FilterTime 45 checks the checkbox and
            // the less-than radio and sets TBoxLessVal to "45", while TBoxGreatVal keeps its
            // previous text.
            RBStandGreatThan.Checked = (RslpoPoParamsObj.StandFilter.GreaterThanFilterTime == newPar.Filter);
            RBStandLessThan.Checked = (RslpoPoParamsObj.StandFilter.LessThanFilterTime == newPar.Filter);
            
            if (RBStandGreatThan.Checked)
                TBoxGreatVal.Text = newPar.FilterTime.ToString();

            if (RBStandLessThan.Checked)
                TBoxLessVal.Text = newPar.FilterTime.ToString(); 
        }

        //Ladowanie pojazdów
        void FillLViewVehicle(int unit)
        {
            ObjectList.RefreshList(unit, DataTypes.MOTypes.Vehicle);
        }

        //sprawdza wprowadzone dane
        bool CheckData()
        {
            // mReportParams is null only after the Parameters setter received null.
            if (mReportParams == null)
                mReportParams = new RslpoPoParamsObj(); 

            mReportParams.DateStart = DtRange.StartUTC; 
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.MOID = ObjectList.SelectedVehicle;
            mReportParams.VehicleName = ObjectList.SelectedMOName;
            
            // The filter starts as NoFiltering and changes only when the checkbox is checked.
            mReportParams.Filter = RslpoPoParamsObj.StandFilter.NoFiltering;
            mReportParams.AreaFilter = (RslpoPoParamsObj.AreasFilter)CBoxAreaFilter.SelectedIndex; 
            
            
            //filtr stania
            if (ChBoxFilterStand.Checked)
            {
                mReportParams.Filter = RBStandLessThan.Checked 
                    ? RslpoPoParamsObj.StandFilter.LessThanFilterTime
                    : RslpoPoParamsObj.StandFilter.GreaterThanFilterTime;
            }

            int filterMins = 0;
            if (mReportParams.Filter == RslpoPoParamsObj.StandFilter.LessThanFilterTime)
            {
                // The less-than time must be an integer of at least 1. For example, "0" or "abc"
                // is rejected with a warning.
                if (!int.TryParse(TBoxLessVal.Text, out filterMins) || filterMins < 1)
                {
                    TorlafenMessageBox.Show(LC.Localizer["GpsReports.StandFilterTimeErr"],
                        LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
            }

            if (mReportParams.Filter == RslpoPoParamsObj.StandFilter.GreaterThanFilterTime)
            {
                // The greater-than time only has to parse as an integer, so "0" or "-5" is
                // accepted.
                if (!int.TryParse(TBoxGreatVal.Text, out filterMins))
                {
                    TorlafenMessageBox.Show(LC.Localizer["GpsReports.StandFilterTimeErr"],
                        LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                    return false;
                }
            }

            // With NoFiltering, filterMins stays 0 and FilterTime is stored as 0.
            mReportParams.FilterTime = filterMins;
            
            // The vehicle is checked after the stand filter, so an invalid time is reported first.
            if (mReportParams.MOID < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false; 
            }

            //zapisanie filtró stania 
            AGS.Config.PutValue("/Main/Reports/RSLPO_PO/Filter", ChBoxFilterStand.Checked); 
            AGS.Config.PutValue("/Main/Reports/RSLPO_PO/Great", RBStandGreatThan.Checked);
            AGS.Config.PutValue("/Main/Reports/RSLPO_PO/Less",RBStandLessThan.Checked);
            
            AGS.Config.PutValue("/Main/Reports/RSLPO_PO/GreatTime", TBoxGreatVal.Text);
            AGS.Config.PutValue("/Main/Reports/RSLPO_PO/LessTime", TBoxLessVal.Text);
            AGS.Config.PutValue("/Main/Reports/RSLPO_PO/AreaFilter", CBoxAreaFilter.SelectedIndex); 
            return true; 
        }

        /// <summary>
        /// Browsable(false) hides the property from the designer's property grid.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // In design mode CheckData is skipped, so no message boxes appear and nothing is
                // written to AGS.Config.
                if (!DesignMode)
                {
                    if (CheckData())
                        return mReportParams;
                    // Null means the input was invalid, and CheckData has already shown the
                    // warning.
                    return null;
                }
                return null;
            }
            set
            {
                // The object is stored before SetContent fills the controls from it. A null value
                // is stored as null, and CheckData creates a new object later.
                mReportParams = (RslpoPoParamsObj)value;
                SetContent(value); 
               
            }
        }

        #endregion
    }
}
