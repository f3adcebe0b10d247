/*
 * Parameter panel for the RZZP_PO report. InitContent fills the vehicle tree, the tag list and the
 * aggregation combo and sets default dates; SetContent restores a saved parameter object into the
 * controls. Each read of Parameters validates the controls and copies them into one shared
 * RzzpPoParamsObj, returning null on any failed check. Vehicle IDs are narrowed by the engine-type
 * radio buttons before they are stored, and choosing or leaving the electric option raises
 * EngineTypeChangedToElectric.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using DevComponents.DotNetBar;

namespace Torlafen.Reports
{
    public partial class RzzpPoParams : ReportParamsControl, ILocalizable
    {
        /// <summary>
        /// Shared by the Parameters getter, its setter and CheckData; after the setter runs, later
        /// reads write into the caller's object, and CheckData recreates it if the setter received
        /// null.
        /// </summary>
        private RzzpPoParamsObj mReportParams = new RzzpPoParamsObj();

        /// <summary>
        /// Raised with the electric radio's new Checked state, so listeners get true when it
        /// becomes selected and false when another option replaces it.
        /// </summary>
        public event Action<bool> EngineTypeChangedToElectric;

        public void Localize()
        {
            // Without a localizer, the designer texts and no tooltips remain.
            if (LC.Localizer != null)
            {
                Tooltips.SetSuperTooltip(RBSum, new SuperTooltipInfo(LC.Localizer["UserReports.RBSumTitle2"], "", LC.Localizer["StdReports.RBSumHint"], null, null, eTooltipColor.Lemon));
                Tooltips.SetSuperTooltip(RBInter, new SuperTooltipInfo(LC.Localizer["UserReports.RBInterTitle2"], "", LC.Localizer["StdReports.RBInterHint"], null, null, eTooltipColor.Lemon));

                BevelTags.Text = LC.Localizer["StdReports.RepBevelTags"];
                CheckAllTags.Text = LC.Localizer["StdReports.RepCheckAllTags"];
                BevelLUnit.Text = LC.Localizer["TorlafenClient.Cars"];
                RBSum.Text = LC.Localizer["StdReports.RBSum2"];
                RBInter.Text = LC.Localizer["StdReports.RBInter2"];
                BevelAggregParam.Text = LC.Localizer["StdReports.RepBevelAgParam"];
            }
        }

        public override bool InitContent()
        {
            MOTree.Initialize();
            TagListView.FillVehicleTags();
            base.SetDefaultDates("RZZP_PO");

            this.CheckAllTags.Checked = true;
            // unit aggregation list
            this.CBAggreg.RefreshUserDef();
            // The cast and the null-conditional call give null when the cache is not an
            // AggregationValuesCache or has no item 1; only a found item is put at the top of the
            // combo, before ID 1 is selected.
            AggregateValueObj item0 = (AGS.CacheMgr.GetCache(DataTypes.CardFiles.AggregateValues
                , FentaTo.CacheRefreshType.Unknown) as AggregationValuesCache)?.TryGetItem(1);
            if (item0 != null)
                this.CBAggreg.Items.Insert(0, item0);
            this.CBAggreg.SelectedID = 1;

            return true;
        }

        private bool CheckData()
        {
            if (mReportParams == null)
                mReportParams = new RzzpPoParamsObj();

            // Checks run in the order aggregation, vehicles, tags; the first failure shows a
            // warning and returns false, keeping whatever was already copied into mReportParams.
            if (!CBAggreg.SelectedID.HasValue)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedAgg"], LC.Localizer["Messages.Warning"],
                    System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            mReportParams.DateStart = DtRange.StartUTC;
            mReportParams.DateStop = DtRange.StopUTC;
            mReportParams.AggValue = CBAggreg.SelectedID.Value;
            mReportParams.AggName = ((AggregateValueObj)CBAggreg.SelectedItem).Name;

            // Only checked tree objects that pass the engine-type filter are kept; if none remain,
            // the vehicle warning is shown.
            List<int> idFiltered = FilterVehicles(MOTree.GetCheckedObjectsIDs().ToList());

            mReportParams.MoList = idFiltered;

            if (mReportParams.MoList.Count < 1)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedMO"], LC.Localizer["Messages.Warning"],
                    System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            mReportParams.Sum = RBSum.Checked;
            mReportParams.AllCars = CheckAllTags.Checked;
            mReportParams.TagsList = TagListView.CheckedItemsLst();
            mReportParams.TagsNames = TagListView.CheckedTags2();

            // Tags are required only when "all" is unchecked, so an empty tag list is accepted in
            // that case.
            if (!mReportParams.AllCars && mReportParams.TagsList.Count == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["StdReports.NotSelectedCarTag"], LC.Localizer["Messages.Warning"],
                    System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }

            mReportParams.TagsNames = TagListView.CheckedTags2();

            mReportParams.ReportType = GetReportType();

            return true;
        }

        public override void SetContent(IReportParameters par)
        {
            if (par == null)
                return;
            RzzpPoParamsObj rpa = (RzzpPoParamsObj)par;
            base.SetContent(par);
            // Dates are restored by the base call, then each control is set from the saved object;
            // both sum radios are set explicitly so neither keeps an earlier state.
            MOTree.CheckObjects(rpa.MoList);
            CheckAllTags.Checked = rpa.AllCars;
            RBSum.Checked = rpa.Sum;
            RBInter.Checked = !rpa.Sum;
            CBAggreg.SelectedID = rpa.AggValue;
            SetReportType(rpa.ReportType);
        }

        [System.ComponentModel.Browsable(false)]
        public override IReportParameters Parameters
        {
            get
            {
                // In the designer the getter skips validation, so no message boxes appear there.
                if (!DesignMode)
                    return (CheckData()) ? mReportParams : null;
                else
                    return null;
            }
            set
            {
                mReportParams = (RzzpPoParamsObj)value;
                SetContent(value);
            }
        }

        private void CheckAllTags_CheckedChanged(object sender, EventArgs e)
        {
            // With all vehicles chosen, the tag list and the sum/intersection choice have no
            // effect on validation, so they are disabled.
            if (CheckAllTags.Checked)
            {
                TagListView.Enabled = false;
                RBSum.Enabled = false;
                RBInter.Enabled = false;
            }
            else
            {
                TagListView.Enabled = true;
                RBSum.Enabled = true;
                RBInter.Enabled = true;
            }
        }

        private void RzzpPoParams_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Example: tree IDs [3, 5, 8] with the combustion option and non-electric vehicles whose
        /// IdMeasureObject is 3 and 8 give [3, 8]; input order is kept and unmatched IDs are
        /// dropped.
        /// </summary>
        private List<int> FilterVehicles(List<int> vehicleIds)
        {
            
            if (RButtonAllVehicles.Checked)
            {
                return vehicleIds;
            }
            
            List<Torlafen.Devices.BaseVehicleEx> allowedVehicles = RButtonCombustionVehicles.Checked 
                ? Torlafen.Devices.BaseVehicleEx.ReadList().Where(x=>!Torlafen.Devices.BaseVehicleEx.IsVehicleAnElectricOne(x)).ToList() 
                : Torlafen.Devices.BaseVehicleEx.ReadList().Where(x=>Torlafen.Devices.BaseVehicleEx.IsVehicleAnElectricOne(x)).ToList();

            if (allowedVehicles.Count == 0)
            {
                return new List<int>();
            }
            
            return vehicleIds.Where(x => allowedVehicles.Any(y => (y.IdMeasureObject == x).IsTrue)).ToList();

        }

        private void RButtonCheckedChanged(object sender, EventArgs e)
        {
            // Only the electric radio is wired to this handler, and other senders are ignored, so
            // the event fires once per change rather than once for each button in the group.
            if (!(sender is System.Windows.Forms.RadioButton senderRadio))
            {
                return;
            }

            if (senderRadio != RButtonElectricVehicles)
            {
                return;
            }
            
            EngineTypeChangedToElectric?.Invoke(RButtonElectricVehicles.Checked);
        }

        private RzzpPoParamsObj.ReportVehicleType GetReportType()
        {
            if (RButtonAllVehicles.Checked)
            {
                return RzzpPoParamsObj.ReportVehicleType.All;
            }

            // When neither All nor Combustion is checked, Electric is assumed.
            return RButtonCombustionVehicles.Checked
                ? RzzpPoParamsObj.ReportVehicleType.Combustion
                : RzzpPoParamsObj.ReportVehicleType.Electric;
        }

        private void SetReportType(RzzpPoParamsObj.ReportVehicleType reportType)
        {
            // Values outside the three listed cases leave the radio buttons unchanged.
            switch (reportType)
            {
                case RzzpPoParamsObj.ReportVehicleType.All:
                    RButtonAllVehicles.Checked = true;
                    break;
                case RzzpPoParamsObj.ReportVehicleType.Combustion:
                    RButtonCombustionVehicles.Checked = true;
                    break;
                case RzzpPoParamsObj.ReportVehicleType.Electric:
                    RButtonElectricVehicles.Checked = true;
                    break;
            }
        }
    }
}
