/*
 * Shows the fuel aggregation settings of one vehicle and lets the user add, copy, edit,
 * recalculate, delete, send and fetch them. Selecting a unit in the tree fills the vehicle list.
 * Selecting a vehicle calls SetContent, which loads a BaseFuelParamsReader into mActData and fills
 * the fuel parameter combo. Selecting a parameter fills the aggregation combo, and selecting an
 * aggregation fills the read-only fields from its configuration. mActData is shared by the filter
 * lookups and the dialogs, so a vehicle must be loaded before they run. Aggregation changes are
 * posted to other stations, and RefreshContent reloads the view when another station changes the
 * aggregation being shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.AdvTree;
using DevComponents.Editors;
using DevComponents.DotNetBar.Controls;
using Torlafen.Kernel;
using Torlafen.CommonComp;
using Torlafen.Plugins;
using Torlafen.DataTypes;
using Torlafen.BaseForms;
using Torlafen.LangTools;
using FentaTo;
using ModTypes = Torlafen.DataTypes.ModTypes;
using Torlafen.Service.Properties;
using Torlafen.FuelAgregationDefs;
using Shared;
using Shared.Communication3;
using System.Data.SqlTypes;
using FentaTo.Communication;



namespace Torlafen.Service
{
  using CardFiles = Torlafen.DataTypes.CardFiles;
  public partial class FuelAggregParams : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
  {
    /// <summary>
    /// Static, so every instance of the form shares one FormInfo; the Info property reads and
    /// writes it.
    /// </summary>
    private static FormInfo mFormInfo;
    /// <summary>
    /// Set only by SetGrants and false until then, so editing stays off until rights are granted;
    /// EnableCtrls ANDs it into every enable decision.
    /// </summary>
    bool mAccessGranted = false;
    /// <summary>
    /// Replaced on each SetContent call, even when the read fails; the filter lookups, FindParam
    /// calls and every dialog take their vehicle data from here.
    /// </summary>
    BaseFuelParamsReader mActData = null;

    // plugin
    public FormInfo Info
    {
      get { return mFormInfo; }
      set { mFormInfo = value; }
    }

    /// <summary>
    /// Returns the window icon, which InitContent sets from the resources.
    /// </summary>
    public Icon FormIcon
    {
      get { return this.Icon; }
    }

    /// <summary>
    /// No extra images are provided for the plugin host.
    /// </summary>
    public Dictionary<EFormImage, Image> FormImages
    {
      get { return null; }
    }

    /// <summary>
    /// No state object is reported to the host.
    /// </summary>
    public override ContentNotifyArgs ActState
    {
      get { return null; }
    }

    /// <summary>
    /// Order matters: the designer controls must exist before ChangeColors and Localize overwrite
    /// their colours, images and texts, and EnableCtrls(false) starts with every action disabled.
    /// </summary>
    public FuelAggregParams()
    {
      InitializeComponent();
      ChangeColors();
      Localize();
      EnableCtrls(false);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Does nothing when no localizer is set, leaving the designer texts in place; otherwise it
    /// sets the section titles, labels and unit labels, and registers tooltips for the toolbar
    /// items and section buttons.
    /// </summary>
    public void Localize()
    {
      if (LC.Localizer != null)
      {
        Text = LC.Localizer["Service.FuelAggregParamsTitle"];

        LabelSearch.Text = LC.Localizer["Common.Search_"];

        // agregacja
        BLineFuelAggregation.Text = LC.Localizer["Service.CWTileFuelAggreg"];
        LabelFuelParameter.Text = LC.Localizer["Service.LabelFuelParameter"];
        LabelAggregStart.Text = LC.Localizer["Service.LabelAggregStart"];
        LabelAggregEnd.Text = LC.Localizer["Service.LabelAggregEnd"];
        ChBoxAggregActive.Text = LC.Localizer["Service.LabelAggregActive"];

        // pojazd
        BLineVechicle.Text = LC.Localizer["Service.CWTileVechicle"];
        LabelCapacity.Text = LC.Localizer["Service.LabelCapacity"];
        LabelMeasInterval.Text = LC.Localizer["Service.LabelMeasInterval"];
        LabelIntervalUnit.Text = LC.Localizer["Service.LabelIntervalUnit"];
        LabelCapacityUnit.Text = LC.Localizer["Service.LabelFuelUnit"];

        // parametry podstawowe
        BLineMainParams.Text = LC.Localizer["Service.CWTileMainParams"];
        ChBoxAuto.Text = LC.Localizer["Service.LabelAutoParams"];
        LabelChangeThreshold.Text = LC.Localizer["Service.LabelChangeThreshold"];
        // Unit labels share keys: capacity and threshold use the fuel unit, and every ratio field
        // uses the percent unit, because OnAggregationChanged displays those ratios multiplied by
        // 100.
        LabelThresholdUnit.Text = LC.Localizer["Service.LabelFuelUnit"];
        LabelChangePoints.Text = LC.Localizer["Service.LabelChangePoints"];
        LabelLevelSize.Text = LC.Localizer["Service.LabelLevelSize"];
        LabelLevelAccuracy.Text = LC.Localizer["Service.LabelLevelAccuracy"];
        LabelMinChangeSpeed.Text = LC.Localizer["Service.LabelMinChangeSpeed"];
        LabelMinChangeSpeedUnit.Text = LC.Localizer["Service.LabelChangeSpeedUnit"];
        LabelMaxChangeSpeed.Text = LC.Localizer["Service.LabelMaxChangeSpeed"];
        LabelMaxChangeSpeedUnit.Text = LC.Localizer["Service.LabelChangeSpeedUnit"];
        LabelAvgPerSeconds.Text = LC.Localizer["Service.LabelAvgPerSeconds"];
        LabelAvgPerUnit.Text = LC.Localizer["Service.LabelIntervalUnit"];
        ChBoxAvgPeripheral.Text = LC.Localizer["Service.LabelAvgPeripheral"];
        LabelCavityMinSpeed.Text = LC.Localizer["Service.LabelCavityMinSpeed"];
        LabelCavityMinSpeedUnit.Text = LC.Localizer["Service.LabelChangeSpeedUnit"];
        ChBoxAvgData.Text = LC.Localizer["Service.LabelAvgData"];
        LabelAvgDataPoints.Text = LC.Localizer["Service.LabelAvgDataPoints"];
        
        // filtry
        BLineFilters.Text = LC.Localizer["Service.CWTileFilters"];
        LabelMoveFilter.Text = LC.Localizer["Service.LabelMoveFilter"];
        LabelVoltageFilter.Text = LC.Localizer["Service.LabelVoltageFilter"];
        LabelVoltageFilterUnit.Text = LC.Localizer["Service.LabelVoltageUnit"];
        LabelWorkFilter.Text = LC.Localizer["Service.LabelWorkFilter"];
        LabelWorkTime.Text = LC.Localizer["Service.LabelWorkTime"];
        LabelWorkTimeUnit.Text = LC.Localizer["Service.LabelPercentUnit"];

        // parametry zaawansowane
        BLineAdvancedParams.Text = LC.Localizer["Service.CWTileAdvancedParams"];
        LabelBorderRange.Text = LC.Localizer["Service.LabelBorderRange"];
        LabelBorderRangeUnit.Text = LC.Localizer["Service.LabelPercentUnit"];
        LabelBreakCount.Text = LC.Localizer["Service.LabelBreakCount"];
        LabelCommonValue.Text = LC.Localizer["Service.LabelCommonValue"];
        LabelCommonValueUnit.Text = LC.Localizer["Service.LabelPercentUnit"];

        // ocena zmiany
        BLineGradeParams.Text = LC.Localizer["Service.CWTileGradeParams"];
        LabelAcceptLinesRate.Text = LC.Localizer["Service.LabelAcceptLinesRate"];
        LabelAcceptLinesRateUnit.Text = LC.Localizer["Service.LabelPercentUnit"];
        LabelMaxValueError.Text = LC.Localizer["Service.LabelMaxValueError"];
        LabelMaxValueErrorUnit.Text = LC.Localizer["Service.LabelPercentUnit"];
        LabelSpeedDisturbed.Text = LC.Localizer["Service.LabelSpeedDisturbed"];
        LabelSpeedDisturbedUnit.Text = LC.Localizer["Service.LabelPercentUnit"];
        LabelTimeAccuracy.Text = LC.Localizer["Service.LabelTimeAccuracy"];
        LabelTimeAccuracyUnit.Text = LC.Localizer["Service.LabelPercentUnit"];
        LabelValueError.Text = LC.Localizer["Service.LabelValueError"];
        LabelValueErrorUnit.Text = LC.Localizer["Service.LabelPercentUnit"];
        LabelValueErrorALR.Text = LC.Localizer["Service.LabelValueErrorALR"];
        LabelValueErrorALRUnit.Text = LC.Localizer["Service.LabelPercentUnit"];
        LabelGradeMatrix.Text = LC.Localizer["Service.LabelGradeMatrix"];
        LabelMovePriority.Text = LC.Localizer["Service.LabelMovePriority"];
        LabelAggForAgg.Text = LC.Localizer["Devices.LabelAggForAgg"];

        //hint-y
        AddHint(BItemAddNew, LC.Localizer["CardFiles.AddTitle"], "", LC.Localizer["Service.FuelBtnAddHint"]);
        AddHint(BItemAddCopy, LC.Localizer["CardFiles.AddTitle"], "", LC.Localizer["Service.FuelBtnAddCopyHint"]);
        AddHint(BItemEdit, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["Service.FuelBtnEditHint"]);
        AddHint(BItemRecalc, LC.Localizer["Service.RecalcTitleHint"], "", LC.Localizer["Service.FuelRecalcHint"]);
        AddHint(BItemDel, LC.Localizer["CardFiles.DelTitle"], "", LC.Localizer["Service.FuelBtnDelHint"]);
        AddHint(BItemSendParams, LC.Localizer["Service.SendParams"], "", LC.Localizer["Service.FuelBtnSendParamsHint"]);
        AddHint(BItemGetParams, LC.Localizer["Service.GetParams"], "", LC.Localizer["Service.FuelBtnGetParamsHint"]);
        AddHint(BItemHelp, LC.Localizer["CardFiles.HelpTitle"], "", LC.Localizer["CardFiles.HelpHint"]);

        AddHint(CBTreeUnits, LC.Localizer["CardFiles.TreeUnitsTitle"], "", LC.Localizer["CardFiles.TreeUnitsHint"]);
        AddHint(TBoxFilter, LC.Localizer["CardFiles.FilterTitle"], "", LC.Localizer["CardFiles.TBoxFilterHint"]);

        AddHint(BtnEditAggreg, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["Service.BtnEditAggregHint"]);
        AddHint(BtnEditVechicle, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["Service.BtnEditVechicleHint"]);
        AddHint(BtnEditMainParams, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["Service.BtnEditMainParamsHint"]);
        AddHint(BtnEditFilters, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["Service.BtnEditFiltersHint"]);
        AddHint(BtnEditAdvParams, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["Service.BtnEditAdvParamsHint"]);
        AddHint(BtnEditGradeParams, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["Service.BtnEditGradeParamsHint"]);
        AddHint(BtnEditGradeSummary, LC.Localizer["CardFiles.ModTitle"], "", LC.Localizer["Service.BtnEditGradeSummaryHint"]);
      }
    }

    /// <summary>
    /// pierwsza aktywizacja
    /// </summary>
    public bool InitContent()
    {
      // Runs on first activation; the icon set here is the one FormIcon returns.
      Icon = Resources.FuelCardFile;

      // tagi przycisków do edycji poszczegolnych fragmentów
      BtnEditAggreg.Tag = FEditFuel.EPageEditFuel.TabOptions;
      BtnEditVechicle.Tag = FEditFuel.EPageEditFuel.TabVehicle;
      BtnEditMainParams.Tag = FEditFuel.EPageEditFuel.TabMain;
      BtnEditFilters.Tag = FEditFuel.EPageEditFuel.TabFilters;
      BtnEditAdvParams.Tag = FEditFuel.EPageEditFuel.TabAdvanced;
      BtnEditGradeParams.Tag = FEditFuel.EPageEditFuel.TabGrade;
      BtnEditGradeSummary.Tag = FEditFuel.EPageEditFuel.TabSummary;

      // The vehicle list depends on the selected unit, so the tree is refreshed before
      // FillLViewVehicle reads it.
      CBTreeUnits.RefreshTree();
      FillLViewVehicle();

      EnableCtrls(false);

      // Always reports success.
      return true;
    }

    /// <summary>
    /// Controls are enabled only when the caller asks for it, rights are granted, the selected unit
    /// is not archived and the selected vehicle is not 0. With enabled true, rights granted and an
    /// archived unit, the result is false. A null unit counts as not archived.
    /// </summary>
    private void EnableCtrls(bool enabled)
    {
      // sprawdzenie czy obsługa archiwum
      OrgUnitObj unit = CBTreeUnits.SelectedUnit;
      bool isArchive = (unit != null) ? unit.IsArchived : false;
      enabled = enabled && mAccessGranted && !isArchive;

      enabled = enabled && VehiclesList.SelectedVehicle != 0;

      CBoxFuelParameters.Enabled = enabled;
      CBoxAggregations.Enabled = enabled;

      // The toolbar and section buttons follow the same combined flag, narrowed further by the
      // current selections.
      EnableButtons(enabled);
    }

    /// <summary>
    /// Three levels. A selected fuel parameter enables AddNew and GetParams. A selected aggregation
    /// enables copy, edit, delete, send and all section edit buttons. Recalculation also requires
    /// the aggregation to be on.
    /// </summary>
    private void EnableButtons(bool enabled)
    {
      bool notNoName = enabled && CBoxFuelParameters.SelectedItem != null;
      BItemAddNew.Enabled = notNoName;

      bool isAggSelected = enabled && CBoxAggregations.SelectedItem != null;
      bool isAggOn = isAggSelected;
      // The cast runs whenever an item is selected, but isAggOn can only become true when
      // isAggSelected already is. For example, enabled true with an aggregation whose Off is true
      // gives isAggSelected true and isAggOn false.
      if (CBoxAggregations.SelectedItem != null)
      {
        AggregationParams actualAgg = (AggregationParams)CBoxAggregations.SelectedItem;
        isAggOn = isAggSelected && !actualAgg.Off.Value;
      }

      BItemAddCopy.Enabled = isAggSelected;
      BItemEdit.Enabled = isAggSelected;
      BItemDel.Enabled = isAggSelected;
      BItemGetParams.Enabled = notNoName;
      BItemSendParams.Enabled = isAggSelected;

      // tylko aktywne agregacje mogą być przeliczane
      BItemRecalc.Enabled = isAggOn;

      BtnEditAggreg.Enabled = isAggSelected;
      BtnEditVechicle.Enabled = isAggSelected;
      BtnEditMainParams.Enabled = isAggSelected;
      BtnEditFilters.Enabled = isAggSelected;
      BtnEditAdvParams.Enabled = isAggSelected;
      BtnEditGradeParams.Enabled = isAggSelected;
      BtnEditGradeSummary.Enabled = isAggSelected;
    }

    /// <summary>
    /// Replaces the designer's colours with the application's constants and the designer's
    /// placeholder images with the real toolbar and button icons.
    /// </summary>
    private void ChangeColors()
    {
      TBoxFilter.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      VehiclesList.BackColor = Torlafen.Kernel.AGS.Const.ListBgColor;

      // tablice danych
      TBoxAggregEnd.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;

      TBoxCapacity.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxMeasInterval.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;

      TBoxChangePoints.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxChangeThreshold.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxLevelAccuracy.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxLevelSize.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxMaxChangeSpeed.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxMinChangeSpeed.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor; ;
      TBoxAvgPerSeconds.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxCavityMinSpeed.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxAvgDataPoints.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;

      TBoxMoveFilter.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxVoltageFilter.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxWorkFilter.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxWorkTime.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;

      TBoxMoveFilterValue.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxVoltageFilterValue.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxWorkFilterValue.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;

      TBoxCommonValue.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxBreakCount.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxBorderRange.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;

      TBoxAcceptLinesRate.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxGradeMatrix.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxMaxValueError.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxValueError.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxValueErrorALR.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxTimeAccuracy.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxSpeedDisturbed.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxGradeMatrix.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;
      TBoxMovePriority.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;

      TBoxAggValue.BackColor = Torlafen.Kernel.AGS.Const.TextBoxBgColor;

      // ikony

      BItemAddNew.Image = Torlafen.ResData.Properties.Resources.Add16;
      BItemAddCopy.Image = Torlafen.Service.Properties.Resources.AddByCopy16;
      BItemEdit.Image = Torlafen.ResData.Properties.Resources.Edit16;
      BItemRecalc.Image = Torlafen.Service.Properties.Resources.Recalculate16;
      BItemDel.Image = Torlafen.ResData.Properties.Resources.Delete16;
      BItemGetParams.Image = Torlafen.ResData.Properties.Resources.CarTake16;
      BItemSendParams.Image = Torlafen.ResData.Properties.Resources.CarReturn16;
      BItemHelp.Image = Torlafen.ResData.Properties.Resources.Info16;

      BtnEditAggreg.Image = Torlafen.ResData.Properties.Resources.Edit16;
      BtnEditVechicle.Image = Torlafen.ResData.Properties.Resources.Edit16;
      BtnEditMainParams.Image = Torlafen.ResData.Properties.Resources.Edit16;
      BtnEditFilters.Image = Torlafen.ResData.Properties.Resources.Edit16;
      BtnEditAdvParams.Image = Torlafen.ResData.Properties.Resources.Edit16;
      BtnEditGradeParams.Image = Torlafen.ResData.Properties.Resources.Edit16;
      BtnEditGradeSummary.Image = Torlafen.ResData.Properties.Resources.Edit16;
    }
    
    /// <summary>
    /// Visit, no, read and history access deny editing; any other level grants it. Only the flag is
    /// stored, so the change shows at the next EnableCtrls call. Always returns true.
    /// </summary>
    public override bool SetGrants(EUserRightLevel level)
    {
      switch (level)
      {
        case EUserRightLevel.visitAccess:
        case EUserRightLevel.noAccess:
        case EUserRightLevel.readAccess:
        case EUserRightLevel.historyAccess:
          {
            mAccessGranted = false;
            break;
          }
        default: mAccessGranted = true;
          break;
      }
      return true;
    }

    #region obsługa zdarzeń paska
    // pomoc
    private void LogoButtons_ClickHelp(object sender, EventArgs e)
    {
      // Opens the help topic keyed by this form's name.
      AGS.ShowHelp(this, "FuelAggregParams");
    }

    #endregion

    #region obsługa zdarzeń kontrolek roboczych

    #region lewa strona
    /// <summary>
    /// A new unit means a new vehicle list, so both combos are emptied (all = true) and the
    /// controls are disabled until a vehicle is picked.
    /// </summary>
    private void OnOrgUnitChanged(object sender, AdvTreeNodeEventArgs e)
    {
      FillLViewVehicle();
      ClearContent(true);
      EnableCtrls(false);
    }

    private void OnFilterTextChanged(object sender, EventArgs e)
    {
      // The filter text is lowercased before it is passed on; the visible row count then becomes
      // ObjectCount and is reported to listeners as a count change.
      VehiclesList.Filter(TBoxFilter.Text.ToLower());
      ObjectCount = VehiclesList.RowCount;
      if (ContentNotify != null)
      {
        ContentNotify(this, new ContentNotifyArgs(ActIndex,
                                                  EContentNotifyType.countChanged,
                                                  ObjectCount));
      }
    }

    /// <summary>
    /// Clears the aggregation part but keeps the parameter combo items; SetContent then replaces
    /// those items. When the selection becomes empty, SetContent is skipped and the controls stay
    /// disabled.
    /// </summary>
    private void OnVechicleChanged(object sender, XPTable.Events.SelectionEventArgs e)
    {
      ClearContent(false);
      EnableCtrls(false);
      if (e.NewSelectedIndicies.Length != 0)
      {
        SetContent(VehiclesList.SelectedVehicle);
      }
    }

    #endregion
    #region prawa strona

    /// <summary>
    /// The aggregation combo is rebuilt from the chosen parameter's Aggregations list, so that list
    /// and the combo hold the same objects, and later edits to them show in both.
    /// </summary>
    private void OnParamsChanged(object sender, EventArgs e)
    {
      ClearContent(false);

      if (CBoxFuelParameters.SelectedItem == null)
      {
        // With no parameter selected, only the buttons are turned off; the combos keep their
        // enabled state.
        EnableButtons(false);
        return;
      }

      FuelParams actualparam = (FuelParams)CBoxFuelParameters.SelectedItem;
      foreach (AggregationParams agg in actualparam.Aggregations)
      {
        CBoxAggregations.Items.Add(agg);
      }

      if (CBoxAggregations.Items.Count > 0)
      {
        // Setting the index raises SelectedIndexChanged, which runs OnAggregationChanged and fills
        // the fields for the first aggregation.
        CBoxAggregations.SelectedIndex = 0;
      }

      // Still subject to rights, archive state and vehicle selection inside EnableCtrls.
      EnableCtrls(true);
    }

    /// <summary>
    /// Also called directly with null arguments from EditFuelParams, to redraw an aggregation that
    /// was edited in place.
    /// </summary>
    private void OnAggregationChanged(object sender, EventArgs e)
    {
      // Clearing first means any field whose source is missing, such as a filter with id 0, shows
      // blank instead of the previous aggregation's value.
      ClearAggregation();

      if (CBoxAggregations.SelectedItem == null)
      {
        EnableButtons(false);
        return;
      }

      AggregationParams actaAgg = (AggregationParams)CBoxAggregations.SelectedItem;

      // informacje o agregacji
      if (actaAgg.StopTime.HasValue)
      {
        // The stop time is shown in local time; an aggregation without a stop time shows a dash.
        TBoxAggregEnd.Text = actaAgg.StopTime.Value.ToLocalTime().ToString();
      }
      else
      {
        TBoxAggregEnd.Text = "-";
      }

      #region wartość zbiorcza

      // The name is shown only when the cache exists, the aggregation has a value id and the cache
      // finds that id. Otherwise the field stays empty, either set here or left from
      // ClearAggregation.
      AggregationValuesCache valCache = AGS.CacheMgr.GetCache(CardFiles.crdAggregationValues) as AggregationValuesCache;

      if (valCache != null)
      {
        if (!actaAgg.IdAggValue.IsNull)
        {
          AggregateValueObj aggValObj = valCache.TryGetItem(actaAgg.IdAggValue.Value);
          if(aggValObj != null)
            TBoxAggValue.Text = aggValObj.Name;
        }
        else
          TBoxAggValue.Text = "";
      }
      else
      {
        TBoxAggValue.Text = "";
      }

      #endregion

      // The checkbox shows active, the inverse of Off.
      ChBoxAggregActive.Checked = !actaAgg.Off.Value;

      FuelAlgXMLConfig cfg = actaAgg.Configuration;

      // parametry głowne
      MainParams mainParams = cfg.MainParameters;

      // Numbers are shown with ToString, so they follow the current culture's formatting.
      TBoxMeasInterval.Text = mainParams.MeasureInterval.ToString();
      TBoxCapacity.Text = mainParams.Capacity.ToString();

      ChBoxAuto.Checked = mainParams.AutoParams;
      TBoxChangeThreshold.Text = mainParams.ChangeThreshold.ToString();
      TBoxChangePoints.Text = mainParams.ChangePoints.ToString();
      TBoxLevelSize.Text = mainParams.LevelSize.ToString();
      TBoxLevelAccuracy.Text = mainParams.LevelAccuracy.ToString();
      TBoxMinChangeSpeed.Text = mainParams.MinChangeSpeed.ToString();
      TBoxMaxChangeSpeed.Text = mainParams.MaxChangeSpeed.ToString();

      ChBoxAvgPeripheral.Checked = mainParams.AvgPeripheral;
      TBoxAvgPerSeconds.Text = mainParams.AvgPerSeconds.ToString();
      TBoxCavityMinSpeed.Text = mainParams.CavityMinSpeed.ToString();

      TBoxAvgDataPoints.Text = mainParams.AvgDataPoints.ToString();
      ChBoxAvgData.Checked = mainParams.AveragingData;
      // filtry

      PowerFilter powerFilter = mainParams.PowerFilter;

      // A filter id of 0 means no filter, and its fields stay blank. A non-zero id is resolved
      // through mActData; if that finds no parameter, the fields also stay blank.
      if (powerFilter.VoltageId != 0)
      {
        MOParameter par = mActData.GetParameter(powerFilter.VoltageId);

        if (par != null)
        {
          TBoxVoltageFilter.Text = par.Name;
          TBoxVoltageFilterValue.Text = powerFilter.VoltageLevel.ToString();
        }
      }

      MoveFilter moveFilter = mainParams.MoveFilter;

      if (moveFilter.MoveParamId != 0)
      {
        MOParameter par = mActData.GetParameter(moveFilter.MoveParamId);

        if (par != null)
        {
          TBoxMoveFilter.Text = par.Name;
          // A binary parameter has no threshold value, so its value box is left empty.
          if (!par.IsBinary)
          {
            TBoxMoveFilterValue.Text = moveFilter.MoveValue.ToString();
          }

          // The parameter's unit is shown in brackets: a unit text of V gives "[V]".
          if (!par.JM.IsNull)
          {
            LabelMoveFilterUnit.Text = string.Format("[{0}]", par.JM);
          }
          else
          {
            LabelWorkFilterUnit.Text = "";
          }
        }
      }

      WorkFilter workFilter = mainParams.WorkFilter;

      if (workFilter.WorkParamId != 0)
      {
        MOParameter par = mActData.GetParameter(workFilter.WorkParamId);

        if (par != null)
        {
          TBoxWorkFilter.Text = par.Name;
          if (!par.IsBinary)
          {
            TBoxWorkFilterValue.Text = workFilter.WorkValue.ToString();
          }

          // WorkTime is kept as a fraction and shown as a percentage: 0.25 becomes 25.
          TBoxWorkTime.Text = (workFilter.WorkTime * 100.0f).ToString();

          if (!par.JM.IsNull)
          {
            LabelWorkFilterUnit.Text = string.Format("[{0}]", par.JM);
          }
          else
          {
            LabelWorkFilterUnit.Text = "";
          }
        }
      }

      // paramatery zaawansowane
      AdvancedParams parAdv = cfg.AdvancedParameters;

      // The advanced and grade ratios are stored as fractions and shown as percentages to match
      // the [%] labels: a BorderTestRange of 0.05 shows as 5.
      TBoxBorderRange.Text = (parAdv.BorderTestRange * 100.0f).ToString();
      TBoxBreakCount.Text = parAdv.BreakCount.ToString();
      TBoxCommonValue.Text = (parAdv.CommonValue * 100.0f).ToString();

      // oceny zmiany paliwa
      GradeParams parGrade = cfg.GreadeParameters;

      TBoxAcceptLinesRate.Text = (parGrade.AcceptLinesRate * 100.0f).ToString();
      TBoxSpeedDisturbed.Text = (parGrade.SpeedDisturbed * 100.0f).ToString();
      TBoxTimeAccuracy.Text = (parGrade.TimeAccuracy * 100.0f).ToString();
      TBoxValueError.Text = (parGrade.ValueError * 100.0f).ToString();
      TBoxMaxValueError.Text = (parGrade.MaxValueError * 100.0f).ToString();
      TBoxValueErrorALR.Text = (parGrade.ValueErrorALR * 100.0f).ToString();

      GradeSummaryParams gradeSumm = cfg.GradeSummary;

      // A matrix type not listed here leaves the box empty, as cleared at the start.
      switch (gradeSumm.Type)
      {
        case MatrixType.mttUserDefined:
          TBoxGradeMatrix.Text = LC.Localizer["Devices.MatrixTypeUserDefined"];
          break;
        case MatrixType.mttSymetric:
          TBoxGradeMatrix.Text = LC.Localizer["Devices.MatrixTypeSymetric"];
          break;
        case MatrixType.mttSymetricPrecise:
          TBoxGradeMatrix.Text = LC.Localizer["Devices.MatrixTypeSymetricPrecise"];
          break;
        case MatrixType.mttMoveDiscardPrior:
          TBoxGradeMatrix.Text = LC.Localizer["Devices.MatrixTypeMoveDiscardPrior"];
          break;
        case MatrixType.mttMoveDiscardPriorPrecise:
          TBoxGradeMatrix.Text = LC.Localizer["Devices.MatrixTypeMoveDiscardPriorPrec"];
          break;
      }

      // A move priority not listed here leaves the box empty.
      switch (gradeSumm.MovePriority)
      {
        case MovePriorityType.mptNoMovePriority:
          TBoxMovePriority.Text = LC.Localizer["Devices.MovePriorityTypeNoMovePriority"];
          break;
        case MovePriorityType.mptMoveEquality:
          TBoxMovePriority.Text = LC.Localizer["Devices.MovePriorityTypeEuqality"];
          break;
        case MovePriorityType.mptMovePriority:
          TBoxMovePriority.Text = LC.Localizer["Devices.MovePriorityTypeMovePriority"];
          break;
      }

      // Re-evaluates the buttons now that an aggregation is selected.
      EnableCtrls(true);
    }

    #region przyciski prawa strona
    // dodawanie nowej agregacji
    private void OnBtnAddNewClick(object sender, EventArgs e)
    {
      // The wizard needs a parameter to attach the new aggregation to, so without one nothing
      // happens.
      if (CBoxFuelParameters.SelectedItem == null)
      {
        return;
      }

      FuelParams par = (FuelParams)CBoxFuelParameters.SelectedItem;

      FWizFuel wiz = new FWizFuel();
      wiz.VehicleData = mActData;
      wiz.FuelParameters = par;
      wiz.InitContent();

      // On OK the new aggregation is added to both the parameter's list and the combo. Selecting
      // it then runs OnAggregationChanged to display it.
      if (wiz.ShowDialog() == DialogResult.OK)
      {
        par.Aggregations.Add(wiz.NewAggregation);
        int aggIndex = CBoxAggregations.Items.Add(wiz.NewAggregation);
        CBoxAggregations.SelectedIndex = aggIndex;
      }
    }

    // dodaj kopię
    private void OnBtnAddCopyClick(object sender, EventArgs e)
    {
      // Like adding, but the wizard also receives the selected aggregation as its template.
      if (CBoxAggregations.SelectedItem == null || CBoxFuelParameters.SelectedItem == null)
      {
        return;
      }

      FuelParams par = (FuelParams)CBoxFuelParameters.SelectedItem;
      AggregationParams agg = (AggregationParams)CBoxAggregations.SelectedItem;

      FWizFuel wiz = new FWizFuel();
      wiz.VehicleData = mActData;
      wiz.FuelParameters = par;
      wiz.CurrentAggregation = agg;
      wiz.InitContent();

      if (wiz.ShowDialog() == DialogResult.OK)
      {
        par.Aggregations.Add(wiz.NewAggregation);
        int aggIndex = CBoxAggregations.Items.Add(wiz.NewAggregation);
        CBoxAggregations.SelectedIndex = aggIndex;

        // When the wizard continues the current aggregation, the old one is closed in memory at
        // the new one's start time, so the two periods meet with no gap. The selection has already
        // moved to the new aggregation.
        if (wiz.ContinueCurrent)
        {
          agg.StopTime = wiz.NewAggregation.StartTime.Value;
        }
      }
    }

    // edytuj
    private void OnBtnEditClick(object sender, EventArgs e)
    {
      if (CBoxAggregations.SelectedItem == null || CBoxFuelParameters.SelectedItem == null)
      {
        return;
      }

      FuelParams par = (FuelParams)CBoxFuelParameters.SelectedItem;
      AggregationParams agg = (AggregationParams)CBoxAggregations.SelectedItem;

      // Opens the edit form on the options page; the section buttons open other pages through the
      // same EditFuelParams.
      EditFuelParams(par, agg, FEditFuel.EPageEditFuel.TabOptions);
    }

    // przelicz wsteczne
    private void OnBtnRecalcClick(object sender, EventArgs e)
    {
      if (CBoxAggregations.SelectedItem == null)
      {
        return;
      }

      AggregationParams agg = (AggregationParams)CBoxAggregations.SelectedItem;

      // The recalculation form gets the aggregation's id, its start, and its stop time, which may
      // be null for an open aggregation; the dialog result is not used.
      FRecalcFuel frm = new FRecalcFuel()
      {
        IdAggregation = agg.IdFuelAggregation.Value,
        StartTime = agg.StartTime.Value,
        StopTime = agg.StopTime
      };

      frm.InitContent();
      frm.ShowDialog();
    }

    private void OnBtnDelClick(object sender, EventArgs e)
    {
      if (CBoxAggregations.SelectedItem == null)
      {
        return;
      }

      AggregationParams agg = (AggregationParams)CBoxAggregations.SelectedItem;

      // Nothing is removed unless the user answers Yes.
      if (TorlafenMessageBox.Show(LC.Localizer["Service.MsgDelFuelAggregQuery"],
                           LC.Localizer["Service.MsgTitleFuelAggregation"],
                           MessageBoxButtons.YesNo,
                           MessageBoxIconA.Question) != DialogResult.Yes)
      {
        return;
      }

      // zdjeliminowanie z bazy agregacji wraz z powiaązanymi z nią danymi
      if (BaseFuelAggData.RemoveAggregation(agg.IdFuelAggregation.Value))
      {
        // info dla innych stacji
        AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.crdFuelAggregations,
                                                      ModTypes.modDelete,
                                                      agg.IdFuelAggregation.Value,
                                                      AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));

        CBoxAggregations.Items.Remove(agg);

        // After removal the first remaining aggregation is selected, which redraws the fields;
        // with none left, the fields are blanked by hand because no selection change will do it.
        if (CBoxAggregations.Items.Count > 0)
        {
          CBoxAggregations.SelectedIndex = 0;
        }
        else
        {
          ClearAggregation();
        }
      }
    }

    /// <summary>
    /// Every section edit button shares this handler; the page to open comes from the Tag set in
    /// InitContent.
    /// </summary>
    private void OnBtnEditSectionClick(object sender, EventArgs e)
    {
      if (CBoxAggregations.SelectedItem == null || CBoxFuelParameters.SelectedItem == null)
      {
        return;
      }

      FuelParams par = (FuelParams)CBoxFuelParameters.SelectedItem;
      AggregationParams agg = (AggregationParams)CBoxAggregations.SelectedItem;

      Button btn = sender as Button;

      EditFuelParams(par, agg, (FEditFuel.EPageEditFuel)btn.Tag);

    }

    // wysyłanie parametrów
    private void OnBtnSendParamsClick(object sender, EventArgs e)
    {
      if (CBoxAggregations.SelectedItem == null || CBoxFuelParameters.SelectedItem == null)
      {
        return;
      }

      FuelParams par = (FuelParams)CBoxFuelParameters.SelectedItem;
      AggregationParams agg = (AggregationParams)CBoxAggregations.SelectedItem;

      FAddToFKB frm = new FAddToFKB();

      // If the send form cannot initialise with this aggregation, parameter and vehicle data, no
      // dialog is shown.
      if (!frm.InitContent(agg, par, mActData))
      {
        return;
      }

      frm.ShowDialog(this);
    }

    // pobieranie paremetrów konfiguracyjnych
    private void OnBtnGetParamsClick(object sender, EventArgs e)
    {
      // Fetched parameters need a fuel parameter to attach to; when an aggregation already exists,
      // the user is warned first because the fetched settings will update it.
      if (CBoxFuelParameters.SelectedItem == null)
      {
        return;
      }

      if (CBoxAggregations.SelectedItem != null)
      {
        if (TorlafenMessageBox.Show(LC.Localizer["Service.MsgAggregParamsExistsQuery"],
                                LC.Localizer["Service.MsgTitleFuelAggregation"],
                                MessageBoxButtons.YesNo,
                                MessageBoxIconA.Warning) != DialogResult.Yes)
        {
          return;
        }
      }

      FuelParams par = (FuelParams)CBoxFuelParameters.SelectedItem;

      FGetFromFKB frm = new FGetFromFKB();

      if (!frm.InitContent(par, mActData))
      {
        return;
      }

      if (frm.ShowDialog(this) == DialogResult.OK)
      {
        if (CBoxAggregations.SelectedItem != null)
        {
          AggregationParams agg = (AggregationParams)CBoxAggregations.SelectedItem;

          // GetAggregation shows a preview and returns null on cancel, in which case nothing is
          // saved.
          AggregationParams newAggParams = GetAggregation(agg,
                                                          par.IdFuelParameter.Value,
                                                          frm.SelectedParam.Params);

          if (newAggParams == null)
          {
            return;
          }

          // Updates the selected aggregation in place under its own id. The measure object id
          // comes from the entry chosen in the fetch dialog.
          BaseFuelParamsWriter writer = new BaseFuelParamsWriter()
          {
            IdMeasureObject = (SqlInt32)frm.SelectedParam.MeasureObjID,
            IdFuelParameter = par.IdFuelParameter,
            IdCurrentAggregation = agg.IdFuelAggregation,
            ChangeType = AggChangeType.Update,
            Aggregation = newAggParams
          };

          if (!writer.Save())
          {
            return;
          }

          // After a successful update the whole vehicle is reloaded, so the combos show the saved
          // state; the selection goes back to the first parameter and its first aggregation.
          SetContent(mActData.IdMeasureObject.Value);
        }
        else
        {
          AggregationParams newAggParams = GetAggregation(null,
                                                          par.IdFuelParameter.Value,
                                                          frm.SelectedParam.Params);

          if (newAggParams == null)
          {
            return;
          }

          // With no aggregation selected, the fetched settings are saved as a new aggregation,
          // with 0 as the current aggregation id.
          BaseFuelParamsWriter writer = new BaseFuelParamsWriter()
          {
            IdMeasureObject = (SqlInt32)frm.SelectedParam.MeasureObjID,
            IdFuelParameter = par.IdFuelParameter,
            IdCurrentAggregation = new SqlInt32(0),
            ChangeType = AggChangeType.AddNew,
            Aggregation = newAggParams
          };

          if (!writer.Save())
          {
            return;
          }

          // The id posted to other stations is read from writer.Aggregation after Save; the object
          // is then added to the parameter's list and the combo and selected.
          AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.crdFuelAggregations,
                                                        ModTypes.modAdd,
                                                        writer.Aggregation.IdFuelAggregation.Value,
                                                        AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));

          par.Aggregations.Add(writer.Aggregation);

          int aggIndex = CBoxAggregations.Items.Add(writer.Aggregation);

          CBoxAggregations.SelectedIndex = aggIndex;
        }
      }
    }

    /// <summary>
    /// Builds an aggregation from fetched settings text. A new one gets id 0, is on, starts now in
    /// UTC and has no stop time. An existing one keeps its id, times, Off flag, capacity and
    /// measure interval, overriding those values from the text. Filter parameter ids are then
    /// remapped to this vehicle's parameters, and the result is shown in a preview-only edit form;
    /// the edited aggregation is returned on OK, otherwise null.
    /// </summary>
    private AggregationParams GetAggregation(AggregationParams agg, int idParam, string parXml)
    {
      AggregationParams newAggParams = new AggregationParams();

      newAggParams.Params = parXml;
      newAggParams.IdFuelParameter = idParam;

      if (agg == null)
      {
        newAggParams.IdFuelAggregation = 0;
        newAggParams.Off = false;
        newAggParams.StartTime = DateTime.UtcNow;
        newAggParams.StopTime = null;
      }
      else
      {
        newAggParams.IdFuelAggregation = agg.IdFuelAggregation;
        newAggParams.StartTime = agg.StartTime;
        newAggParams.StopTime = agg.StopTime;
        newAggParams.Off = agg.Off;
        newAggParams.Configuration.MainParameters.Capacity = agg.Configuration.MainParameters.Capacity;
        newAggParams.Configuration.MainParameters.MeasureInterval = agg.Configuration.MainParameters.MeasureInterval;
      }

      // parametry dopsowane do innego sprzętu
      MainParams mainParams = newAggParams.Configuration.MainParameters;

      // Only filters with a positive id are remapped; 0 stays 0, meaning no filter.
      if (mainParams.WorkFilter != null && mainParams.WorkFilter.WorkParamId > 0)
      {
        mainParams.WorkFilter.WorkParamId = FindParam(mainParams.WorkFilter.ParamType,
                                                      mainParams.WorkFilter.WorkBinary,
                                                      mActData.MOParameters);
      }

      if (mainParams.PowerFilter.VoltageId > 0)
      {
        // The voltage filter is matched by the voltage parameter type and a non-binary flag, since
        // the filter carries no type of its own here.
        mainParams.PowerFilter.VoltageId = FindParam(ParamTypes.prmVoltage, false, mActData.MOParameters);
      }

      if (mainParams.MoveFilter.MoveParamId > 0)
      {
        mainParams.MoveFilter.MoveParamId = FindParam(mainParams.MoveFilter.ParamType,
                                                      mainParams.MoveFilter.MoveBinary,
                                                      mActData.MOParameters);
      }

      FEditFuel frm = new FEditFuel();
      frm.PreviewOnly = true;
      frm.CurrentAggregation = newAggParams;
      frm.FuelParameters = (FuelParams)CBoxFuelParameters.SelectedItem;
      frm.VehicleData = mActData;

      // The preview form returns its own NewAggregation, so the caller saves that object rather
      // than newAggParams.
      frm.InitContent();
      if (frm.ShowDialog(this) == DialogResult.OK)
      {
        return frm.NewAggregation;
      }

      return null;
    }

    /// <summary>
    /// Returns the id of the only parameter that matches both type and binary flag, and 0 when
    /// there is no match or more than one. With two matching voltage parameters, the second one
    /// finds paramID already set and the method returns 0, which OnAggregationChanged then shows as
    /// no filter.
    /// </summary>
    private int FindParam(ParamTypes type, bool binary, List<MOParameter> parameters)
    {
      int paramID = 0;

      foreach (MOParameter par in parameters)
      {
        if (par.IdParamType == type && par.IsBinary == binary)
        {
          if (paramID != 0)
          {
            return 0;
          }
          paramID = par.IdParameter.Value;
        }
      }

      return paramID;
    }

    /// <summary>
    /// Opens the edit form on the given page. On OK, a continued aggregation is added as a new
    /// entry and the old one is closed at the new start time. Otherwise the same object was edited
    /// in place, so OnAggregationChanged is called directly, because the selected index does not
    /// change and SelectedIndexChanged would not fire.
    /// </summary>
    private void EditFuelParams(FuelParams par, AggregationParams agg, FEditFuel.EPageEditFuel page)
    {
      FEditFuel frm = new FEditFuel();
      frm.VehicleData = mActData;
      frm.FuelParameters = par;
      frm.CurrentAggregation = agg;
      frm.InitContent();

      frm.SetActivePage(page);

      if (frm.ShowDialog() == DialogResult.OK)
      {
        if (frm.ContinueCurrent)
        {
          par.Aggregations.Add(frm.NewAggregation);
          int aggIndex = CBoxAggregations.Items.Add(frm.NewAggregation);
          agg.StopTime = frm.NewAggregation.StartTime.Value;
          CBoxAggregations.SelectedIndex = aggIndex;
        }
        else
        {
          OnAggregationChanged(null, null);
        }
      }
    }

    /// <summary>
    /// Asks for confirmation, then runs a full recalculation of the aggregation in the database
    /// from the given time.
    /// </summary>
    private void DBRecalc(int idAgg, DateTime recalcFrom)
    {
      if (TorlafenMessageBox.Show(LC.Localizer["Service.MsgAggregationFullRecalc"],
                              LC.Localizer["Service.MsgTitleFuelAggregation"],
                              MessageBoxButtons.YesNo,
                              MessageBoxIconA.Question) == DialogResult.Yes)
      {
        BaseFuelAggData.Recalculate(idAgg, recalcFrom);
      }
    }

    /// <summary>
    /// Asks for confirmation, then asks the server to recalculate the fuel aggregation for the
    /// current database and user from the given time, and shows an error message if the server call
    /// returns false.
    /// </summary>
    private void ServerRecalc(int idAgg, DateTime recalcFrom)
    {
      if (TorlafenMessageBox.Show(LC.Localizer["Service.MsgAggregationFullRecalc"],
                              LC.Localizer["Service.MsgTitleFuelAggregation"],
                              MessageBoxButtons.YesNo,
                              MessageBoxIconA.Question) == DialogResult.Yes)
      {
        if (!AGS.DiagConn.RecalculateAggreg(AGS.CurrentDBName,
                                            idAgg,
                                            AggregationModules.Fuel,
                                            recalcFrom,
                                            AGS.Glob.User.IdDbUser))
        {
          TorlafenMessageBox.Show(LC.Localizer["Service.MsgAggregationRecalcFail"],
                              LC.Localizer["Service.MsgTitleFuelAggregation"],
                              MessageBoxButtons.OK,
                              MessageBoxIconA.Error);
        }
      }
    }

    #endregion
    #endregion

    /// <summary>
    /// Tells listeners to wait, then reads the vehicle. On success the parameter combo is refilled
    /// and its first item selected, which runs OnParamsChanged and then OnAggregationChanged, and
    /// listeners return to normal mode. On failure everything is cleared and listeners are told
    /// there is no data.
    /// </summary>
    private void SetContent(int id)
    {
      if (ContentNotify != null)
      {
        ContentNotify(this, new ContentNotifyArgs(ActIndex,
                                                  EContentNotifyType.Wait));
      }

      // Called before the combos are filled, so the buttons usually come out disabled here; the
      // selection handlers above enable them again.
      EnableCtrls(true);

      mActData = new BaseFuelParamsReader();

      if (mActData.Read(id))
      {
        CBoxFuelParameters.Items.Clear();

        foreach (FuelParams par in mActData.FuelParameters)
        {
          CBoxFuelParameters.Items.Add(par);
        }

        if (CBoxFuelParameters.Items.Count > 0)
        {
          CBoxFuelParameters.SelectedIndex = 0;
        }

        if (ContentNotify != null)
        {
          ContentNotify(this, new ContentNotifyArgs(ActIndex,
                                                    EContentNotifyType.NormalMode));
        }
      }
      else
      {
        ClearContent(true);

        if (ContentNotify != null)
        {
          ContentNotify(this, new ContentNotifyArgs(ActIndex,
                                                    EContentNotifyType.NoData));
        }
      }
    }

    /// <summary>
    /// With all set, the parameter combo is emptied too; the aggregation combo and the fields are
    /// always cleared.
    /// </summary>
    private void ClearContent(bool all)
    {
      if (all)
      {
        CBoxFuelParameters.Items.Clear();
      }

      CBoxAggregations.Items.Clear();
      ClearAggregation();
    }

    /// <summary>
    /// Blanks every value field and checkbox. The move and work unit labels are blanked as well,
    /// because they come from the chosen parameter; the voltage unit label is fixed and is not
    /// touched.
    /// </summary>
    private void ClearAggregation()
    {
      TBoxAggregEnd.Text = "";
      TBoxCapacity.Text = "";
      TBoxMeasInterval.Text = "";
      TBoxChangeThreshold.Text = "";
      TBoxChangePoints.Text = "";
      TBoxLevelSize.Text = "";
      TBoxLevelAccuracy.Text = "";
      TBoxMinChangeSpeed.Text = "";
      TBoxMaxChangeSpeed.Text = "";
      TBoxAvgPerSeconds.Text = "";
      TBoxCavityMinSpeed.Text = "";
      TBoxMoveFilter.Text = "";
      TBoxMoveFilterValue.Text = "";
      TBoxVoltageFilter.Text = "";
      TBoxVoltageFilterValue.Text = "";
      LabelMoveFilterUnit.Text = "";
      LabelWorkFilterUnit.Text = "";
      TBoxWorkFilter.Text = "";
      TBoxWorkFilterValue.Text = "";
      TBoxWorkTime.Text = "";
      TBoxBorderRange.Text = "";
      TBoxBreakCount.Text = "";
      TBoxCommonValue.Text = "";
      TBoxAcceptLinesRate.Text = "";
      TBoxSpeedDisturbed.Text = "";
      TBoxTimeAccuracy.Text = "";
      TBoxValueError.Text = "";
      TBoxMaxValueError.Text = "";
      TBoxValueErrorALR.Text = "";
      TBoxGradeMatrix.Text = "";
      TBoxMovePriority.Text = "";
      TBoxAvgDataPoints.Text = "";

      TBoxAggValue.Text = "";

      ChBoxAggregActive.Checked = false;
      ChBoxAuto.Checked = false;
      ChBoxAvgPeripheral.Checked = false;
      ChBoxAvgData.Checked = false;
    }

    /// <summary>
    /// With no unit selected the list is emptied; otherwise it lists the unit's objects of the
    /// vehicle type, passing the main-power parameter type.
    /// </summary>
    private void FillLViewVehicle()
    {
      OrgUnitObj actUnit = CBTreeUnits.SelectedUnit;

      if (actUnit == null)
      {
        VehiclesList.ClearList();
        return;
      }

      VehiclesList.RefreshList(actUnit.Index,
                               MOTypes.moVehicle,
                               ParamTypes.prmMainPower);
    }
    #endregion

    /// <summary>
    /// The base handler runs first. contentChanged and newContent need nothing further here; other
    /// reasons react to the card file named in the arguments.
    /// </summary>
    public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
    {
      base.RefreshContent(reason, param);

      switch (reason)
      {
        case ERefreshReason.contentChanged:
          {
            break;
          }
        case ERefreshReason.newContent:
          {
            break;
          }
        default:
          {
            // Changes to working periods or fuel parameters rebuild the unit tree, keeping the
            // selected unit when there is one.
            if (param.CardFile == CardFiles.crdWorkingPeriods ||
                param.CardFile == CardFiles.crdFuelParams)
            {
              OrgUnitObj actUnit1 = CBTreeUnits.SelectedUnit;
              if (actUnit1 != null)
              {
                CBTreeUnits.RefreshTree(actUnit1.Index);
              }
              else
              {
                CBTreeUnits.RefreshTree();
              }
            }
            // info od innych stacji o zmianie
            else if (param.CardFile == CardFiles.crdFuelAggregations)
            {
              // Messages with this application's token come from this station's own posts, which
              // have already updated the view, so they are skipped.
              if (param.Token == AGS.ApplicationToken)
              {
                return;
              }

              if (CBoxAggregations.SelectedItem == null)
              {
                return;
              }
              AggregationParams agg = (AggregationParams)CBoxAggregations.SelectedItem;

              // Only a change to the aggregation now shown triggers a reload; the reload resets
              // the selection to the first parameter and aggregation.
              if (param.Index == agg.IdFuelAggregation)
              {
                SetContent(mActData.IdMeasureObject.Value);
              }
            }
            break;
          }
      }
    }
  }
}
