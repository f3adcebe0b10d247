/*
 * Builds a fuel report for measure objects that covers LPG and PB. LpgFleetTankItem holds one tank
 * entry, and LpgFlItemRow holds one table row, whose label depends on its RowType. AddOneToSum
 * folds rows into a summary row and recomputes averages from the running totals. Names come from
 * the measure-object cache, which is reloaded when it is empty or lacks the id. LpgFlForm is the
 * docked report window: each new report gets an LpgFlDataSet, becomes the active report and is
 * shown in an LpgFlTable tab, with LpgFlParams as the parameter panel.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using Torlafen.ResData.Properties;

using FentaTo;

using Torlafen.Plugins;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using FuelTypes = BradeZaWebApi.Application.Shared.Vehicles.FuelTypes;
using MeasureObject = Torlafen.Kernel.MeasureObjectObj;

namespace Torlafen.Reports {
  using CardFiles = Torlafen.DataTypes.CardFiles;
  class LpgFlItemRow : IComparable {
    public ERowType RowType = ERowType.Detail;
    public int IdMo;
    public int IdExpense;
    public DateTime TankTime;
    public double? BetwTanksLen;
    public double? TankLPGValue;
    public double? BetwAvgUsedLPG;
    public double? BetwUsedPBInectors;
    public double? BetwAvgUsedPBTanks;
    public double? TankPBValue;
    public double? AvgPB_LPG;
    public double? CostPB;
    public double? CostLPG;
    public double? Cost1km;
    public FuelTypes TankType;

    public string RowName {
      get {
        if (RowType == ERowType.Header) {
          return MoName;
        } else if (RowType == ERowType.EmptyRow) {
          return "";
        } else if (RowType == ERowType.Summary) {
          // Summary rows are always labelled with this fixed text.
          return "Razem";
        } else if (RowType == ERowType.GroupHeader) {
          return MoName;
        } else if (RowType == ERowType.GroupEmptyRow) {
          return "";
        } else if (RowType == ERowType.Detail) {
          // Detail rows show the tank time converted to local time: day-month, weekday name, then
          // the clock time after the literal word.
          return TankTime.ToLocalTime().ToString("dd-MM ddd  'godz.'HH:mm:ss");
        }
        return "";
      }
    }

    /// <summary>
    /// Rows order by measure-object name. The cast throws if obj is another type, and a null obj
    /// fails when its MoName is read.
    /// </summary>
    public int CompareTo(object obj) {
      LpgFlItemRow fli = (LpgFlItemRow)obj;
      return MoName.CompareTo(fli.MoName);
    }

    public string MoName {
      get {
        // The first lookup avoids a reload while the cache holds items. If the cast gives null,
        // the name is empty.
        MeasureObjectsCache mc = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects, CacheRefreshType.NoRefreshIfNotEmpty) as MeasureObjectsCache;
        if (mc == null) {
          return "";
        }
        // An empty cache forces a full reload before the lookup.
        if (mc.Items.Count == 0) {
          mc = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
        }

        MeasureObject mo = null;
        try {
          mo = mc.GetItem(IdMo);
        }
        catch (IndexOutOfRangeException) {
          mc = AGS.CacheMgr.GetCache(CardFiles.MeasureObjects) as MeasureObjectsCache;
          mo = mc.GetItem(IdMo);
        }
        // The name is trimmed, so padded names from the cache show without spaces.
        return String.Format("{0}", mo.Name.Trim());

      }
    }

    /// <summary>
    /// Every field is a value type or a nullable value, so the copy shares no state with the
    /// source.
    /// </summary>
    public LpgFlItemRow Copy() {
      LpgFlItemRow itemRow = new LpgFlItemRow();
      itemRow.IdMo = IdMo;
      itemRow.TankTime = TankTime;
      itemRow.BetwTanksLen = BetwTanksLen;
      itemRow.TankLPGValue = TankLPGValue;
      itemRow.BetwAvgUsedLPG = BetwAvgUsedLPG;
      itemRow.BetwUsedPBInectors = BetwUsedPBInectors;
      itemRow.BetwAvgUsedPBTanks = BetwAvgUsedPBTanks;
      itemRow.TankPBValue = TankPBValue;
      itemRow.AvgPB_LPG = AvgPB_LPG;
      itemRow.CostPB = CostPB;
      itemRow.CostLPG = CostLPG;
      itemRow.Cost1km = Cost1km;
      itemRow.IdExpense = IdExpense;
      itemRow.RowType = this.RowType;
      itemRow.TankType = this.TankType;
      return itemRow;
    }

    /// <summary>
    /// Adds one row into this accumulator, treating null as zero, so every summed field is non-null
    /// after the first call. The averages come from the totals, not from averaging the rows' own
    /// averages.
    /// </summary>
    public void AddOneToSum(LpgFlItemRow it) {


      // The summary takes the measure-object id of the last row added.
      IdMo = it.IdMo;

      double val1 = BetwTanksLen == null ? 0 : (double)BetwTanksLen;
      double val2 = it.BetwTanksLen == null ? 0 : (double)it.BetwTanksLen;
      BetwTanksLen = val1 + val2;

      val1 = TankLPGValue == null ? 0 : (double)TankLPGValue;
      val2 = it.TankLPGValue == null ? 0 : (double)it.TankLPGValue;
      TankLPGValue = val1 + val2;

      // Litres per 100 length units: 50 LPG over a summed length of 500 gives 50*100/500 = 10.
      // While the length is 0 the previous average is kept.
      if (TankLPGValue != null && BetwTanksLen != null && BetwTanksLen > 0) {
        BetwAvgUsedLPG = ((double)TankLPGValue * 100) / (double)BetwTanksLen;
      }

      val1 = BetwUsedPBInectors == null ? 0 : (double)BetwUsedPBInectors;
      val2 = it.BetwUsedPBInectors == null ? 0 : (double)it.BetwUsedPBInectors;
      BetwUsedPBInectors = val1 + val2;

      if (BetwUsedPBInectors != null && BetwTanksLen != null && BetwTanksLen > 0) {
        BetwAvgUsedPBTanks = ((double)BetwUsedPBInectors * 100) / (double)BetwTanksLen;
      }

      val1 = TankPBValue == null ? 0 : (double)TankPBValue;
      val2 = it.TankPBValue == null ? 0 : (double)it.TankPBValue;
      TankPBValue = val1 + val2;

      // The combined average adds LPG tanked to PB used by the injectors, so 50 + 10 over 500
      // gives 12.
      double d1 = TankLPGValue == null ? 0 : (double)TankLPGValue;
      double d2 = BetwUsedPBInectors == null ? 0 : (double)BetwUsedPBInectors;
      if (BetwTanksLen != null && BetwTanksLen > 0) {
        AvgPB_LPG = ((d1 + d2) * 100) / (double)BetwTanksLen;
      }

      val1 = CostPB == null ? 0 : (double)CostPB;
      val2 = it.CostPB == null ? 0 : (double)it.CostPB;
      CostPB = val1 + val2;

      val1 = CostLPG == null ? 0 : (double)CostLPG;
      val2 = it.CostLPG == null ? 0 : (double)it.CostLPG;
      CostLPG = val1 + val2;


      // Total cost per length unit: LPG 150 plus PB 50 over 500 gives 0.4.
      if (CostLPG != null && CostPB != null && BetwTanksLen != null &&
      BetwTanksLen != 0) {
        d1 = (double)CostLPG;
        d2 = (double)CostPB;
        Cost1km = (d1 + d2) / (double)BetwTanksLen;
      }
      // Marking the row as Summary makes RowName return the fixed total label.
      RowType = ERowType.Summary;
    }
  }

  /// <summary>
  /// One tank record for a measure object. Copy gives a field-for-field duplicate.
  /// </summary>
  class LpgFleetTankItem {

    public int IdExpense;
    public int IdMO;
    public DateTime TankTime;
    public double TankValue;
    public double TankCost;
    public FuelTypes TankType;
    public LpgFleetTankItem Copy() {
      LpgFleetTankItem fti = new LpgFleetTankItem();
      fti.IdExpense = IdExpense;
      fti.IdMO = IdMO;
      fti.TankTime = TankTime;
      fti.TankValue = TankValue;
      fti.TankCost = TankCost;
      fti.TankType = TankType;
      return fti;
    }

  }

  /// <summary>
  /// Docked report window. It keeps a list of reports and shows each in its own table tab inside
  /// DocPanel.
  /// </summary>
  public class LpgFlForm : FBaseDockReport, ILocalizable, IFormPlugin, IFormInitialize {



    /// <summary>
    /// The new report gets the next index and becomes active before its table is built. The
    /// parameter panel's dates and the status label are then keyed by the data set symbol.
    /// </summary>
    protected override void OnNewReport(object sender, EventArgs e) {
      ReportElements report = new ReportElements();
      report.DataSet = new LpgFlDataSet();
      report.DataSet.Caption = this.Symbol;
      report.DataSet.Symbol = this.Symbol;
      report.DataSet.Title = null;
      Reports.Add(report);
      report.Index = LastIndex;
      ActRepData = report;
      CreateNewDocument(report);

      this.ParamPanel.SetDefaultDates(report.DataSet.Symbol);
      this.ReportStatus.LabelCodeName.Text = report.DataSet.Symbol;

      base.OnNewReport(sender, e);
    }

    /// <summary>
    /// The parameters are read but not used. The header always gets an empty string and true.
    /// </summary>
    protected override RepViewHeader FillActiveRepHead(ReportElements repData) {
      IReportParameters pars = repData.DataSet.Parameters;
      return new RepViewHeader(repData, "", true);
    }

    /// <summary>
    /// The tab title joins the localized table caption and the report index, for example caption
    /// plus " 2" for the second report.
    /// </summary>
    protected override void CreateNewDocument(ReportElements rep) {
      LpgFlTable flt = new LpgFlTable(this);
      flt.Text = string.Format("{0} {1}", LC.Localizer["StdReports.TableTab"],
        rep.Index);
      flt.ReportData = (LpgFlDataSet)rep.DataSet;
      flt.InitContent();
      rep.TableView = flt;
      // Only the most recently created table is kept here.
      mLpgFlTable = flt;
      flt.Show(this.DocPanel);
    }


    LpgFlTable mLpgFlTable;
    private LpgFlParams mLpgFlParams;
    private System.ComponentModel.IContainer components;

    #region InitContent
    /// <summary>
    /// The parameter panel is created before base.InitContent runs, and a typed reference to it is
    /// kept.
    /// </summary>
    public override bool InitContent(){
      this.ParamPanel = new LpgFlParams();
      LpgFlParams tmp = this.ParamPanel as LpgFlParams;
      if (tmp != null) {
        mLpgFlParams = tmp;
      }
      return base.InitContent();
    }
    #endregion

    /// <summary>
    /// Handlers with empty bodies, so these events have no effect on this form.
    /// </summary>
    private void Par_OnShowHideColumnsBTChanged(bool calcBTCols) {
    }

    private void Params_OnUseShiftsChanged(object sender, bool useShifts) {
    }
    private void par_OnFilterChanged(object sender, string txt) {
    }

    public override void Localize() {
      base.Localize();
      // When no localizer is set, the title keeps the text the designer assigned.
      if (LC.Localizer != null) {
        this.Text = LC.Localizer["StdReports.Lpg_Fl_Title"];
      }
    }

    /// <summary>
    /// Static, so setting Info on any instance changes it for all LpgFlForm windows.
    /// </summary>
    private static FormInfo mFormInfo;

    public FormInfo Info {
      get {
        return LpgFlForm.mFormInfo;
      }
      set {
        LpgFlForm.mFormInfo = value;
      }
    }

    public Icon FormIcon {
      get { return Icon; }
    }

    public Dictionary<EFormImage, Image> FormImages {
      // No extra images are supplied.
      get { return null; }
    }

    /// <summary>
    /// Localize runs after InitializeComponent, so the localized title replaces the designer text.
    /// </summary>
    public LpgFlForm() : base("Lpg_Fl")
    {
      InitializeComponent();

      Localize();

      this.Icon = Resources.ReportFuel16_red1;

      // Selects which toolbar buttons this report shows.
      this.ButtonsMask =
                    EToolbarItems.BItemNew |
                    EToolbarItems.BItemTable |
                    EToolbarItems.BItemPreview |
                    EToolbarItems.BItemPrint |
                    EToolbarItems.BItemDoc |
                    EToolbarItems.BItemExcel |
                    EToolbarItems.BItemGenerate |
                    EToolbarItems.BItemCancel |
                    EToolbarItems.BItemHelp |
                    EToolbarItems.BItemPrintAll |
                    EToolbarItems.BItemExportAll |
                    EToolbarItems.BItemGenerateAll |
                    EToolbarItems.BItemMail |
                    EToolbarItems.BItemCsv |
                    EToolbarItems.BItmemXML1;
    }

    /// <summary>
    /// Only the designer container is disposed here; the rest is left to the base class.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>

    private void InitializeComponent() {
      ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
      this.SuspendLayout();
      // 
      // ReportStatus
      // 
      this.ReportStatus.Size = new System.Drawing.Size(776, 25);
      // 
      // ToolBar
      // 
      this.ToolBar.ColorScheme.BarBackground = System.Drawing.Color.White;
      this.ToolBar.ColorScheme.BarStripeColor = System.Drawing.Color.White;
      this.ToolBar.Size = new System.Drawing.Size(776, 36);
      // 
      // DocPanel
      // 
      this.DocPanel.Location = new System.Drawing.Point(0, 36);
      this.DocPanel.Size = new System.Drawing.Size(776, 491);
      // 
      // LpgFlForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(776, 552);
      this.Name = "LpgFlForm";
      this.Text = "LpgFlForm";
      ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion
  }
}
