/*
 * Shows report items in a read-only grid and opens related reports for the selected row. Each item
 * is expanded into one grid row per entry in its RoadCardDetails, and every such row carries the
 * item in its Tag. InitContent prepares the header and the context menu. SetContent then takes the
 * parameters and fills the grid from ReportData.MainList, so ReportData must be assigned before
 * SetContent runs. A menu click or a double-click reads the selected row's Tag and the stored
 * parameters through GetParameters, then asks the parent report form to open the chosen report.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.CommonComp;
using Torlafen.LangTools;


namespace Torlafen.Reports
{
  public partial class RmpkPoTable : ReportContent, ILocalizable, IFormInitialize
  {
    /// <summary>
    /// Set by SetContent (or the Params property); TimeSpanFormat and GetParameters read its
    /// fields, so it must be assigned before rows are filled or a related report is opened.
    /// </summary>
    RmpkPoParamsObj mParams;
    /// <summary>
    /// Only read by SetContent through MainList; assign it via ReportData before calling
    /// SetContent.
    /// </summary>
    RmpkPoDataSet mReportData;

    /// <summary>
    /// Keeps the header visible, unlike the constructor that takes a parent report.
    /// </summary>
    public RmpkPoTable()
    {
      InitializeComponent();
      base.Header = RmpkPoHead;
      Localize();
    }

    /// <summary>
    /// Used when embedded in a parent report: the header and its label name are hidden, and the
    /// content is registered as a table.
    /// </summary>
    public RmpkPoTable(FBaseDockReport parent) : base(parent, ContentType.Table)
    {
      InitializeComponent();
      base.Header = RmpkPoHead;
      RmpkPoHead.ShowLabelName(false);
      RmpkPoHead.HideHeader();
      Localize();
    }

    public RmpkPoDataSet ReportData
    {
      set { mReportData = value; }
      get { return mReportData; }
    }

    public RmpkPoParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }

    /// <summary>
    /// When no localizer exists, the Polish designer header texts stay as they are. Units are
    /// appended outside the localized text, so translations must not include them; the e-TOLL
    /// header is fixed text in every language.
    /// </summary>
    public override void Localize()
    {
      base.Localize();
      if (LC.Localizer != null)
      {
        ReportTitle = LC.Localizer["StdReports.RMPK_PO_Title"];

        ColBranch.HeaderText = LC.Localizer["RoutePlan.LabelDepartment"];
        ColUnit.HeaderText = LC.Localizer["StdReports.OrgUnitShort"];
        ColReg.HeaderText = LC.Localizer["CardFiles.LabelRegNr"];
        ColMark.HeaderText = LC.Localizer["CardFiles.CatModel"];
        ColModel.HeaderText = LC.Localizer["CardFiles.LabelModel"];
        ColProdYear.HeaderText = LC.Localizer["CardFiles.LabelProdYear"];
        ColVIN.HeaderText = LC.Localizer["CardFiles.LabelVin"];
        ColGroup.HeaderText = LC.Localizer["CardFiles.CarGroup"];
        ColType.HeaderText = LC.Localizer["CardFiles.CatVehicleType"];
        ColSubType.HeaderText = LC.Localizer["CardFiles.LabelVehicleSubType"];
        ColTypeSubType.HeaderText = LC.Localizer["CardFiles.VehicleSubtypeKind"];
        ColCarBody.HeaderText = LC.Localizer["CardFiles.VehicleBody"];
        ColDriveType.HeaderText = LC.Localizer["CardFiles.VehicleDriveType"];
        ColFuelType.HeaderText = LC.Localizer["CardFiles.FuelType"];
        ColEURO.HeaderText = LC.Localizer["CardFiles.BMnuEuroNorm"];
        ColEnginePower.HeaderText = LC.Localizer["CardFiles.EnginePower"] + " [kW]";
        ColEngineCapacity.HeaderText = LC.Localizer["CardFiles.LabelEngineCapacity"] + " [cm3]";
        ColDMC.HeaderText = LC.Localizer["CardFiles.DMC"] + " [kg]";
        ColCapacity.HeaderText = LC.Localizer["CardFiles.VehicleCapacity"] + " [kg]";
        ColSeatsNumber.HeaderText = LC.Localizer["CardFiles.NumberOfSeats"];
        ColSATNumber.HeaderText = LC.Localizer["CardFiles.SATNumber"];
        ColControlingNumber.HeaderText = LC.Localizer["CardFiles.ControllingNumber"];
        ColFKAccount.HeaderText = LC.Localizer["CardFiles.BMnuFKAccount"];
        ColFirstRegistryDate.HeaderText = LC.Localizer["CardFiles.FirstRegistryDate"];
        ColBuyDate.HeaderText = LC.Localizer["CardFiles.VehiclePurchaseDate"];
        ColDistanceMeasureType.HeaderText = LC.Localizer["CardFiles.DistanceSettlementMethod"];
        ColFuelMeasureType.HeaderText = LC.Localizer["CardFiles.FuelSettlementMethod"];
        ColFuelNormUsage.HeaderText = LC.Localizer["CardFiles.CombustionNorm"] + " [l]";
        ColVAT.HeaderText = LC.Localizer["CardFiles.VAT"];
        ColPersoanlUse.HeaderText = LC.Localizer["CardFiles.CompanyVehicleUsedPrivately"];
        ColPersonalCarriage.HeaderText = LC.Localizer["CardFiles.PrivateTransport"];
        ColKeyCar.HeaderText = LC.Localizer["CardFiles.KeyIgnition"];
        CollEToll.HeaderText = "e-TOLL";
        ColOwner.HeaderText = LC.Localizer["CardFiles.VehicleOwner"];
        ColEnvironmentalProtection.HeaderText = LC.Localizer["CardFiles.BMnuEnvironmentalProtection"];

        ColRoadCardType.HeaderText = LC.Localizer["StdReports.RmpkPoTable_RoadCardType"];
        ColPeriod.HeaderText = LC.Localizer["StdReports.RmpkPoTable_Period"];
        ColRoadCardNumber.HeaderText = LC.Localizer["StdReports.RmpkPoTable_RoadCardNumber"];
        ColRoadCardCostNumber.HeaderText = LC.Localizer["StdReports.RmpkPoTable_RoadCardCostNumber"];
        ColRoadCardCostType.HeaderText = LC.Localizer["StdReports.RmpkPoTable_RoadCardCostType"];
        ColMileage.HeaderText = LC.Localizer["StdReports.RmpkPoTable_Mileage"] + " [km]";
        ColRoadCardMHT.HeaderText = LC.Localizer["StdReports.RmpkPoTable_RoadCardMHT"] + " [h]";
        ColWorkTime.HeaderText = LC.Localizer["StdReports.RmpkPoTable_WorkTime"] + " [h]";
        ColDriveTime.HeaderText = LC.Localizer["StdReports.RmpkPoTable_DriveTime"] + " [h]";
        ColWorkTimeUD.HeaderText = LC.Localizer["StdReports.RmpkPoTable_WorkTimeUD"] + " [h]";
        ColRefuelAmount.HeaderText = LC.Localizer["StdReports.RmpkPoTable_RefuelAmount"] + " [l]";
        ColRefuelCost.HeaderText = LC.Localizer["StdReports.RmpkPoTable_RefuelCost"] + " [zł]";
        ColUsedFuel.HeaderText = LC.Localizer["StdReports.RmpkPoTable_UsedFuel"] + " [l]";
        ColDriverDetails.HeaderText = LC.Localizer["StdReports.RmpkPoTable_DriverDetails"];
      }
    }

    /// <summary>
    /// Order matters: the header is bound and cleared before the menu items are looked up, and the
    /// grid extension is initiated before the grid is handed to the base class as GridTable.
    /// </summary>
    public override bool InitContent()
    {
      Header = this.RmpkPoHead;
      ClearContent();
      SetContexMenuStripItems();
      
      Grid.InitiateExtension();
      this.GridTable = Grid;
      ReportTitle = LC.Localizer["StdReports.RMPK_PO_Title"];
      return true;
    }

    /// <summary>
    /// The symbols here must match the ones GetParameters tests; only the first item is shown bold
    /// as the default choice.
    /// </summary>
    private void SetContexMenuStripItems()
    {
      SetContextMenuStripItem(MIRep1, "RST_ZZ_PO", true);
      SetContextMenuStripItem(MIRep2, "RSCP_KPO", false);
      SetContextMenuStripItem(MIRep3, "RZZPD_PO", false);
      SetContextMenuStripItem(MIRep4, "RWF_PO", false);
    }

    /// <summary>
    /// If no form is registered under the symbol, the item keeps its designer text, gets no click
    /// handler and no Tag, so MenuItem_Click would never run for it.
    /// </summary>
    private void SetContextMenuStripItem(ToolStripItem item, string report, bool isDefault)
    {
      FormInfo formInfo = AGS.GetFormByName(report);
      if (formInfo == null)
        return;

      item.Text = formInfo.MenuItemName;
      item.Image = formInfo.Image;
      item.Tag = formInfo;
      item.Click += new EventHandler(MenuItem_Click);

      // The final Tag is an ExtraTag with no special parameters; MenuItem_Click casts Tag to
      // ExtraTag, so it must not be left as the bare FormInfo.
      ExtraTag tag = new ExtraTag(formInfo, null);
      item.Tag = tag;

      if (isDefault)
        item.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)238);
      else
        item.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)238);
    }

    public override void ClearContent()
    {
      RmpkPoHead.ClearContent();
    }

    /// <summary>
    /// Throws InvalidCastException for any parameter object that is not RmpkPoParamsObj. Only the
    /// header dates are shifted to local time; GetParameters passes the stored dates on unchanged.
    /// </summary>
    public override void SetContent(IReportParameters param)
    {
      mParams = (RmpkPoParamsObj)param;

      // zawartość nagłówka raportu
      RmpkPoHead.DateFrom = mParams.DateStart.ToLocalTime();
      RmpkPoHead.DateTo = mParams.DateStop.ToLocalTime();
      RmpkPoHead.MainName = "";

      ShowResult(mReportData.MainList, "");
    }

    /// <summary>
    /// Rows are cleared first, so each call replaces rather than appends; the selection mode ends
    /// as FullRowSelect, matching the designer setting.
    /// </summary>
    private void ShowResult(List<RmpkPoItemRow> list, string filter)
    {
      Grid.PerformLayout();
      Grid.Rows.Clear();
      foreach (RmpkPoItemRow item in list)
      {
        FillRow(item);
      }
      Grid.ResumeLayout();
      Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
      Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    }

    /// <summary>
    /// Adds one row per road card detail and no row at all for an item whose RoadCardDetails is
    /// empty. Cells are filled by position: 35 item cells (indices 0–34), then 14 road card cells
    /// (35–48), in exactly the column order of the designer's AddRange, so adding or moving a
    /// column needs the same change here.
    /// </summary>
    private void FillRow(RmpkPoItemRow item)
    {
      // One style object is shared by all rows of this item, with the grid's font family at 8.25
      // pt.
      var rowStyle = new DataGridViewCellStyle();
      float size = 8.25f;
      rowStyle.Font = new System.Drawing.Font(Grid.Font.FontFamily.Name, size);
      // Holds the previous detail's Number within this item only, so fuel values are printed once
      // per run of consecutive details with the same Number. Example: Numbers A, A, B give fuel
      // amount and cost on rows 1 and 3 and blanks on row 2; a later repeat of A after B prints
      // again.
      string tempNumber = "";

      foreach (RoadCardDetails roadCard in item.RoadCardDetails)
      {
        int rowId = Grid.Rows.Add();
        DataGridViewRow row = Grid.Rows[rowId];
        row.DefaultCellStyle = rowStyle;
        row.Height = 20;
        int i = 0;
        row.Cells[i++].Value = item.Branch;
        row.Cells[i++].Value = item.Unit;
        row.Cells[i++].Value = item.RegistrationNr;
        row.Cells[i++].Value = item.Mark;
        row.Cells[i++].Value = item.Model;
        row.Cells[i++].Value = IntFormat(item.ProdYear);
        row.Cells[i++].Value = item.VIN;
        row.Cells[i++].Value = item.VehicleGroup;
        row.Cells[i++].Value = item.VehicleType;
        row.Cells[i++].Value = item.VehicleSubType;
        row.Cells[i++].Value = item.VehicleSubSubType;
        row.Cells[i++].Value = item.CarBody;
        row.Cells[i++].Value = item.DriveType;
        row.Cells[i++].Value = item.FuelType;
        row.Cells[i++].Value = item.EuroNorm;
        row.Cells[i++].Value = IntFormat(item.EnginePower);
        row.Cells[i++].Value = IntFormat(item.EngineCapacity);
        row.Cells[i++].Value = IntFormat(item.DMC);
        row.Cells[i++].Value = IntFormat(item.Capacity);
        row.Cells[i++].Value = IntFormat(item.SeatsNumber);
        row.Cells[i++].Value = item.SATNumber;
        row.Cells[i++].Value = item.ControlingNumber;
        row.Cells[i++].Value = item.FKAccount;
        row.Cells[i++].Value = item.FirstRegistryDate.HasValue ? item.FirstRegistryDate.Value.ToShortDateString() : "";
        row.Cells[i++].Value = item.BuyDate.HasValue ? item.BuyDate.Value.ToShortDateString() : "";
        row.Cells[i++].Value = item.DistanceMeasureType;
        row.Cells[i++].Value = item.FuelMeasureType;
        row.Cells[i++].Value = DoubleFormat(item.FuelNormUsage);
        row.Cells[i++].Value = item.VatType;
        row.Cells[i++].Value = BoolFormat(item.PersonalUse);
        row.Cells[i++].Value = BoolFormat(item.PersonalTransport);
        row.Cells[i++].Value = BoolFormat(item.KeyIgnition);
        row.Cells[i++].Value = BoolFormat(item.EToll);
        row.Cells[i++].Value = item.Owner;
        row.Cells[i++].Value = item.EnvironmentalProtection;

        row.Cells[i++].Value = roadCard.RoadCardType;
        // Only the day of DateFrom is shown, followed by the day, month name and year of DateTo,
        // so days 3 and 9 give "03 - 09" plus DateTo's month and year; if either date is missing
        // the cell is blank.
        row.Cells[i++].Value = roadCard.DateFrom.HasValue && roadCard.DateTo.HasValue ? roadCard.DateFrom?.ToString("dd") + " - " + roadCard.DateTo?.ToString("dd MMM yyyy") : "";
        row.Cells[i++].Value = roadCard.Number;
        row.Cells[i++].Value = roadCard.CostCentreCode;
        row.Cells[i++].Value = roadCard.CostCentreType;
        row.Cells[i++].Value = DoubleFormat(roadCard.TotalDistancePerCostCentreCode);
        row.Cells[i++].Value = DoubleFormat(roadCard.TotalMTHPerCostCenteCode);
        row.Cells[i++].Value = TimeSpanFormat(roadCard.WorkTimePerCostCentreCode);
        row.Cells[i++].Value = TimeSpanFormat(roadCard.DriveTimePerCostCentreCode);
        row.Cells[i++].Value = TimeSpanFormat(roadCard.WorkTimeUDPerCostCentreCode);

        row.Cells[i++].Value = roadCard.Number != tempNumber ? DoubleFormat(roadCard.FuelAmount) : "";
        row.Cells[i++].Value = roadCard.Number != tempNumber ? DecimalFormat(roadCard.FuelCost) : "";

        tempNumber = roadCard.Number;

        // A value of zero or below, or no value at all, leaves the cell blank instead of showing
        // 0.00.
        row.Cells[i++].Value = roadCard.FuelUsed > 0 ? DoubleFormat(roadCard.FuelUsed) : "";
        // The last cell uses i without incrementing it; it is the 49th column.
        row.Cells[i].Value = roadCard.DriverPerCostCentreCode;
        // The whole item is stored, not the road card detail; GetParameters reads IdMeasureObject
        // from it, so every row of one item opens reports for the same object.
        Grid.Rows[rowId].Tag = item;
      }
    }

    private string IntFormat(int? value)
    {
      if (value == null)
        return "";
      else
        return value.ToString();
    }

    /// <summary>
    /// With WithDays the result is days:hours:minutes, otherwise whole total hours:minutes.
    /// Example: 1 day 2 h 5 min gives "1:02:05" or "26:05"; seconds are dropped in both forms.
    /// </summary>
    private string TimeSpanFormat(TimeSpan? value)
    {
      if (value == null)
        return "";

      string result;

      if (mParams.WithDays)
        result = string.Format("{0:0}:{1:00}:{2:00}", value?.Days, value?.Hours, value?.Minutes);
      else
        result = string.Format("{0:0}:{1:00}", Math.Floor(value.Value.TotalHours), value?.Minutes);

      return result;
    }

    /// <summary>
    /// Always two decimals, rounded, with the current culture's separator: 3.456 becomes "3.46" or
    /// "3,46".
    /// </summary>
    private string DoubleFormat(double? value)
    {
      if (value == null)
        return "";
      else
        return string.Format("{0:0.00}", value);
    }

    private string DecimalFormat(decimal? value)
    {
      if (value == null)
        return "";
      else
        return string.Format("{0:0.00}", value);
    }

    /// <summary>
    /// A missing value is shown the same way as false.
    /// </summary>
    private string BoolFormat(bool? value)
    {
      if (value == null)
        return "Nie";
      
      if ((bool)value)
        return "Tak";
      else
        return "Nie";
    }

    /// <summary>
    /// Clicking cycles the glyph None → Ascending → Descending → Ascending. All other columns are
    /// reset to None so only one glyph shows. The grid is then sorted with the comparer given the
    /// new direction and the clicked column index.
    /// </summary>
    private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      DataGridViewColumn column = Grid.Columns[e.ColumnIndex];
      switch (column.HeaderCell.SortGlyphDirection)
      {
        case SortOrder.None:
          column.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
          break;
        case SortOrder.Ascending:
          column.HeaderCell.SortGlyphDirection = SortOrder.Descending;
          break;
        case SortOrder.Descending:
          column.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
          break;
        default:
          column.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
          break;
      }

      foreach (DataGridViewColumn c in Grid.Columns)
      {
        if (!c.Name.Equals(column.Name))
          c.HeaderCell.SortGlyphDirection = SortOrder.None;
      }
      Grid.Sort(new GridComparer1<RmpkPoItemRow>(column.HeaderCell.SortGlyphDirection, e.ColumnIndex));
    }

    /// <summary>
    /// With no selected row the index stays -1, which makes GetParameters fall back to the base
    /// class. Parameters are built before the access check, and a null result stops silently
    /// without a message.
    /// </summary>
    private void MenuItem_Click(object sender, EventArgs e)
    {
      int index = -1;
      if (Grid.SelectedRows.Count > 0)
        index = Grid.SelectedRows[0].Index;

      ToolStripItem item = sender as ToolStripItem;
      if (item == null)
        return;

      if (item.Tag == null)
        return;

      ExtraTag tag = (ExtraTag)item.Tag;
      FormInfo formInfo = (FormInfo)tag.FormInfo;

      if (formInfo == null)
        return;

      object parameters = GetParameters(formInfo.UniqName, index, tag.SpecialParams);
      if (parameters == null)
        return;

      if (!AGS.Glob.User.HasAccessToForm(formInfo))
      {
        TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return;
      }

      // The open request goes through the parent report form, naming this plugin's form as the
      // source and the chosen form as the target.
      ParentReportForm.FormMessage(ParentReportForm, new FormMessageArgs(0,
        EFormMessageType.OPEN_FORM, ((IFormPlugin)ParentForm).Info.IdForm, formInfo.IdForm, parameters));
    }

    /// <summary>
    /// With no selected row, all four items are disabled so no report can be opened without a
    /// source row.
    /// </summary>
    private void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
    {
      if (Grid.SelectedRows.Count <= 0)
      {
        EnableContextMenuStripItems(false);
        return;
      }
      EnableContextMenuStripItems(true);
    }

    private void EnableContextMenuStripItems(bool enable)
    {
      MIRep1.Enabled = enable;
      MIRep2.Enabled = enable;
      MIRep3.Enabled = enable;
      MIRep4.Enabled = enable;
    }

    /// <summary>
    /// Always opens the second menu item's report for the selected row, whatever cell was
    /// double-clicked; if that item got no Tag, nothing happens.
    /// </summary>
    private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      MenuItem_Click(MIRep2, null);
    }

    /// <summary>
    /// The index must be a boxed int, or the cast throws. A row index other than -1 must refer to a
    /// row filled by FillRow, whose Tag holds the item. An unknown symbol returns null, which
    /// MenuItem_Click treats as "do nothing". Each branch copies this report's date range unchanged
    /// into the new parameter object.
    /// </summary>
    public object GetParameters(string symbol, object index, object special)
    {
      int rowIndex = (int)index;
      if (rowIndex == -1)
        return base.GetParameters(symbol, index);
      RmpkPoItemRow itemRow = Grid.Rows[rowIndex].Tag as RmpkPoItemRow;

      if (symbol == "RST_ZZ_PO")
      {
        RstZzPoParamsObj result = new RstZzPoParamsObj();
        result.MOID = itemRow.IdMeasureObject;
        result.DateStart = mParams.DateStart;
        result.DateStop = mParams.DateStop;
        // This report also receives every entry of the events cache, not a filtered subset.
        EventConditionsCache cacheEvents = AGS.CacheMgr.GetCache(DataTypes.CardFiles.Events) as EventConditionsCache;
        result.Events = cacheEvents.Items.ToList();
        return result;
      } 
      else if (symbol == "RSCP_KPO")
      {
        RscpKpoParamsObj result = new RscpKpoParamsObj();
        result.MOID = itemRow.IdMeasureObject;
        result.DateStart = mParams.DateStart;
        result.DateStop = mParams.DateStop;
        return result;
      }
      else if (symbol == "RZZPD_PO")
      {
        RzzpdPoParamsObj result = new RzzpdPoParamsObj();
        result.VehicleIds = new List<int> { itemRow.IdMeasureObject }.AsEnumerable();
        result.DateStart = mParams.DateStart;
        result.DateStop = mParams.DateStop;
        // The single selected vehicle id is passed together with AllCars set to true and an empty
        // tag list.
        result.AllCars = true;
        result.TagsList = new List<int>();
        return result;
      }
      else if (symbol == "RWF_PO")
      {
        RwfPoParamsObj result = new RwfPoParamsObj();
        result.MOList = new List<int> { itemRow.IdMeasureObject };
        result.DateStart = mParams.DateStart;
        result.DateStop = mParams.DateStop;
        return result;
      }

      return null;
    }
  }
}
