/*
 * Shows one row per item of the report data's MainList in a read-only 37-column grid below a
 * RepHeader. SetContent stores the parameters and copies their start and stop dates, converted to
 * local time, into the header. It then calls ShowResult, which derives the report-day count from
 * those header dates, clears the grid and fills one row per item through FillRow. ReportData must
 * be assigned before SetContent runs, because SetContent reads its MainList directly. Localize
 * overwrites the designer's header texts when a localizer exists, and clicking a column header
 * sorts the rows through a GridComparer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.CommonComp;

namespace Torlafen.Reports
{
  public class RwfPoTable : ReportContent, LangTools.ILocalizable, Torlafen.Plugins.IFormInitialize
  {
    /// <summary>
    /// Set only by SetContent, which casts the incoming parameters to this type.
    /// </summary>
    RwfPoParamsObj mParams;
    /// <summary>
    /// Assigned from outside through ReportData; SetContent fails if it is still null.
    /// </summary>
    RwfPoDataSet mReportData;
    
    public RwfPoParamsObj Params
    {
      get { return mParams; }
      set { mParams = value; }
    }

    public RwfPoDataSet ReportData
    {
      get { return mReportData; }
      set { mReportData = value; }
    }

    /// <summary>
    /// Calendar days covered by the header's date range, counting both end days; it is 0 when
    /// either date is missing or the range is reversed.
    /// </summary>
    int ReportDaysCount;

    #region Windows Form Designer generated code	

    /// <summary>
    /// Keeps the header visible, unlike the constructor that takes a parent.
    /// </summary>
    public RwfPoTable()
    {
      //This call is required by the Windows Form Designer.
      InitializeComponent();

      Header = RwfPoHead;

      Localize();
    }

    public RwfPoTable(FBaseDockReport parent) : base(parent, ContentType.Table)
    {
      InitializeComponent();
      Header = RwfPoHead;
      // Hides the header's label name and the header itself, so only the grid shows for a report
      // with a parent.
      RwfPoHead.ShowLabelName(false);
      RwfPoHead.HideHeader();
      Localize();
    }

    private System.ComponentModel.IContainer components = null;
    private RepHeader RwfPoHead;
    private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
    private DataGridViewTextBoxColumn ColBranch;
    private DataGridViewTextBoxColumn ColUnit;
    private DataGridViewTextBoxColumn ColReg;
    private DataGridViewTextBoxColumn ColMark;
    private DataGridViewTextBoxColumn ColModel;
    private DataGridViewTextBoxColumn ColProdYear;
    private DataGridViewTextBoxColumn ColVIN;
    private DataGridViewTextBoxColumn ColDMC;
    private DataGridViewTextBoxColumn ColGroup;
    private DataGridViewTextBoxColumn ColType;
    private DataGridViewTextBoxColumn ColSubType;
    private DataGridViewTextBoxColumn ColFKAccount;
    private DataGridViewTextBoxColumn ColControlingNumber;
    private DataGridViewTextBoxColumn ColVAT;
    private DataGridViewTextBoxColumn ColFirstRegistryDate;
    private DataGridViewTextBoxColumn ColEURO;
    private DataGridViewTextBoxColumn ColEnvironmentalProtection;
    private DataGridViewTextBoxColumn ColFuelType;
    private DataGridViewTextBoxColumn ColFuelCapacity;
    private DataGridViewTextBoxColumn ColFuel;
    private DataGridViewTextBoxColumn ColFuelCosts;
    private DataGridViewTextBoxColumn ColOdometerStart;
    private DataGridViewTextBoxColumn ColOdometerStop;
    private DataGridViewTextBoxColumn ColDistance;
    private DataGridViewTextBoxColumn ColFuelUsageAvg100Km;
    private DataGridViewTextBoxColumn ColFuelUsage;
    private DataGridViewTextBoxColumn ColFuelNormUsage;
    private DataGridViewTextBoxColumn ColWorkingTime;
    private DataGridViewTextBoxColumn ColRoutesTime;
    private DataGridViewTextBoxColumn ColReportTime;
    private DataGridViewTextBoxColumn ColWorkingDaysTime;
    private DataGridViewTextBoxColumn ColCarUserTime;
    private DataGridViewTextBoxColumn ColCarUserRealTime;
    private DataGridViewTextBoxColumn ColDailyUsage;
    private DataGridViewTextBoxColumn ColWorkingHoursUsage;
    private DataGridViewTextBoxColumn ColAddDevWorkingHoursTime;
    private DataGridViewTextBoxColumn ColAddDevUsage;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
      this.RwfPoHead = new RepHeader();
      this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
      this.ColBranch = new DataGridViewTextBoxColumn();
      this.ColUnit = new DataGridViewTextBoxColumn();
      this.ColReg = new DataGridViewTextBoxColumn();
      this.ColMark = new DataGridViewTextBoxColumn();
      this.ColModel = new DataGridViewTextBoxColumn();
      this.ColProdYear = new DataGridViewTextBoxColumn();
      this.ColVIN = new DataGridViewTextBoxColumn();
      this.ColDMC = new DataGridViewTextBoxColumn();
      this.ColGroup = new DataGridViewTextBoxColumn();
      this.ColType = new DataGridViewTextBoxColumn();
      this.ColSubType = new DataGridViewTextBoxColumn();
      this.ColFKAccount = new DataGridViewTextBoxColumn();
      this.ColControlingNumber = new DataGridViewTextBoxColumn();
      this.ColVAT = new DataGridViewTextBoxColumn();
      this.ColFirstRegistryDate = new DataGridViewTextBoxColumn();
      this.ColEURO = new DataGridViewTextBoxColumn();
      this.ColEnvironmentalProtection = new DataGridViewTextBoxColumn();
      this.ColFuelType = new DataGridViewTextBoxColumn();
      this.ColFuelCapacity = new DataGridViewTextBoxColumn();
      this.ColFuel = new DataGridViewTextBoxColumn();
      this.ColFuelCosts = new DataGridViewTextBoxColumn();
      this.ColOdometerStart = new DataGridViewTextBoxColumn();
      this.ColOdometerStop = new DataGridViewTextBoxColumn();
      this.ColDistance = new DataGridViewTextBoxColumn();
      this.ColFuelUsageAvg100Km = new DataGridViewTextBoxColumn();
      this.ColFuelUsage = new DataGridViewTextBoxColumn();
      this.ColFuelNormUsage = new DataGridViewTextBoxColumn();
      this.ColWorkingTime = new DataGridViewTextBoxColumn();
      this.ColRoutesTime = new DataGridViewTextBoxColumn();
      this.ColReportTime = new DataGridViewTextBoxColumn();
      this.ColWorkingDaysTime = new DataGridViewTextBoxColumn();
      this.ColCarUserTime = new DataGridViewTextBoxColumn();
      this.ColCarUserRealTime = new DataGridViewTextBoxColumn();
      this.ColDailyUsage = new DataGridViewTextBoxColumn();
      this.ColWorkingHoursUsage = new DataGridViewTextBoxColumn();
      this.ColAddDevWorkingHoursTime = new DataGridViewTextBoxColumn();
      this.ColAddDevUsage = new DataGridViewTextBoxColumn();
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
      this.SuspendLayout();
      // 
      // RwfPoHead
      // 
      this.RwfPoHead.AutoSizeMode = AutoSizeMode.GrowAndShrink;
      this.RwfPoHead.BackColor = Color.White;
      this.RwfPoHead.Dock = DockStyle.Top;
      this.RwfPoHead.Location = new Point(0, 0);
      this.RwfPoHead.MainDescName = "Jednostka";
      this.RwfPoHead.Margin = new Padding(5);
      this.RwfPoHead.Name = "RwfPoHead";
      this.RwfPoHead.ReportTitle = null;
      this.RwfPoHead.Size = new Size(1176, 26);
      this.RwfPoHead.TabIndex = 6;
      // 
      // Grid
      // 
      this.Grid.AllowUserToAddRows = false;
      this.Grid.AllowUserToDeleteRows = false;
      this.Grid.AllowUserToResizeRows = false;
      this.Grid.BackgroundColor = Color.White;
      dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = SystemColors.Control;
      dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = Color.Green;
      dataGridViewCellStyle1.SelectionForeColor = Color.Black;
      dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
      this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.Grid.Columns.AddRange(new DataGridViewColumn[] {
            this.ColBranch,
            this.ColUnit,
            this.ColReg,
            this.ColMark,
            this.ColModel,
            this.ColProdYear,
            this.ColVIN,
            this.ColDMC,
            this.ColGroup,
            this.ColType,
            this.ColSubType,
            this.ColFKAccount,
            this.ColControlingNumber,
            this.ColVAT,
            this.ColFirstRegistryDate,
            this.ColEURO,
            this.ColEnvironmentalProtection,
            this.ColFuelType,
            this.ColFuelCapacity,
            this.ColFuel,
            this.ColFuelCosts,
            this.ColOdometerStart,
            this.ColOdometerStop,
            this.ColDistance,
            this.ColFuelUsageAvg100Km,
            this.ColFuelUsage,
            this.ColFuelNormUsage,
            this.ColWorkingTime,
            this.ColRoutesTime,
            this.ColReportTime,
            this.ColWorkingDaysTime,
            this.ColCarUserTime,
            this.ColCarUserRealTime,
            this.ColDailyUsage,
            this.ColWorkingHoursUsage,
            this.ColAddDevWorkingHoursTime,
            this.ColAddDevUsage});
      dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = SystemColors.Window;
      dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = Color.Green;
      dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
      dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
      this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
      this.Grid.Dock = DockStyle.Fill;
      this.Grid.GridColor = Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
      this.Grid.HighlightSelectedColumnHeaders = false;
      this.Grid.Location = new Point(0, 26);
      this.Grid.Margin = new Padding(4);
      this.Grid.MultiSelect = false;
      this.Grid.Name = "Grid";
      dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = SystemColors.Control;
      dataGridViewCellStyle3.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle3.SelectionBackColor = Color.Green;
      dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
      this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
      this.Grid.RowHeadersVisible = false;
      dataGridViewCellStyle4.SelectionBackColor = Color.Green;
      this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle4;
      this.Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      this.Grid.ShowCellToolTips = false;
      this.Grid.ShowEditingIcon = false;
      this.Grid.ShowRowErrors = false;
      this.Grid.Size = new Size(1176, 510);
      this.Grid.TabIndex = 7;
      this.Grid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
      // 
      // ColBranch
      // 
      this.ColBranch.Frozen = true;
      this.ColBranch.HeaderText = "Oddział";
      this.ColBranch.Name = "ColBranch";
      this.ColBranch.ReadOnly = true;
      this.ColBranch.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColUnit
      // 
      this.ColUnit.Frozen = true;
      this.ColUnit.HeaderText = "Jednostka";
      this.ColUnit.Name = "ColUnit";
      this.ColUnit.ReadOnly = true;
      this.ColUnit.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColReg
      // 
      dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
      this.ColReg.DefaultCellStyle = dataGridViewCellStyle5;
      this.ColReg.Frozen = true;
      this.ColReg.HeaderText = "Numer rejestracyjny";
      this.ColReg.Name = "ColReg";
      this.ColReg.ReadOnly = true;
      this.ColReg.SortMode = DataGridViewColumnSortMode.Programmatic;
      this.ColReg.Width = 120;
      // 
      // ColMark
      // 
      this.ColMark.Frozen = true;
      this.ColMark.HeaderText = "Marka";
      this.ColMark.Name = "ColMark";
      this.ColMark.ReadOnly = true;
      this.ColMark.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColModel
      // 
      this.ColModel.Frozen = true;
      this.ColModel.HeaderText = "Model";
      this.ColModel.Name = "ColModel";
      this.ColModel.ReadOnly = true;
      this.ColModel.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColProdYear
      // 
      this.ColProdYear.HeaderText = "Rok produkcji";
      this.ColProdYear.Name = "ColProdYear";
      this.ColProdYear.ReadOnly = true;
      this.ColProdYear.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColVIN
      // 
      this.ColVIN.HeaderText = "VIN";
      this.ColVIN.Name = "ColVIN";
      this.ColVIN.ReadOnly = true;
      this.ColVIN.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColDMC
      // 
      this.ColDMC.HeaderText = "Dopuszczalna masa całkowita [kg]";
      this.ColDMC.Name = "ColDMC";
      this.ColDMC.ReadOnly = true;
      this.ColDMC.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColGroup
      // 
      this.ColGroup.HeaderText = "Grupa pojazdu";
      this.ColGroup.Name = "ColGroup";
      this.ColGroup.ReadOnly = true;
      this.ColGroup.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColType
      // 
      this.ColType.HeaderText = "Typ pojazdu";
      this.ColType.Name = "ColType";
      this.ColType.ReadOnly = true;
      this.ColType.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColSubType
      // 
      this.ColSubType.HeaderText = "Podtyp pojazdu";
      this.ColSubType.Name = "ColSubType";
      this.ColSubType.ReadOnly = true;
      this.ColSubType.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColFKAccount
      // 
      this.ColFKAccount.HeaderText = "Konto FK";
      this.ColFKAccount.Name = "ColFKAccount";
      this.ColFKAccount.ReadOnly = true;
      this.ColFKAccount.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColControlingNumber
      // 
      this.ColControlingNumber.HeaderText = "Zlecenie kontrolingowe";
      this.ColControlingNumber.Name = "ColControlingNumber";
      this.ColControlingNumber.ReadOnly = true;
      this.ColControlingNumber.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColVAT
      // 
      this.ColVAT.HeaderText = "Podatek VAT";
      this.ColVAT.Name = "ColVAT";
      this.ColVAT.ReadOnly = true;
      this.ColVAT.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColFirstRegistryDate
      // 
      this.ColFirstRegistryDate.HeaderText = "Data pierwszej rejestracji";
      this.ColFirstRegistryDate.Name = "ColFirstRegistryDate";
      this.ColFirstRegistryDate.ReadOnly = true;
      this.ColFirstRegistryDate.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColEURO
      // 
      this.ColEURO.HeaderText = "Norma EURO";
      this.ColEURO.Name = "ColEURO";
      this.ColEURO.ReadOnly = true;
      this.ColEURO.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColEnvironmentalProtection
      // 
      this.ColEnvironmentalProtection.HeaderText = "Ochrona środowiska";
      this.ColEnvironmentalProtection.Name = "ColEnvironmentalProtection";
      this.ColEnvironmentalProtection.ReadOnly = true;
      this.ColEnvironmentalProtection.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColFuelType
      // 
      this.ColFuelType.HeaderText = "Rodzaj paliwa";
      this.ColFuelType.Name = "ColFuelType";
      this.ColFuelType.ReadOnly = true;
      this.ColFuelType.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColFuelCapacity
      // 
      this.ColFuelCapacity.HeaderText = "Pojemność zbiornika paliwa [l]";
      this.ColFuelCapacity.Name = "ColFuelCapacity";
      this.ColFuelCapacity.ReadOnly = true;
      this.ColFuelCapacity.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColFuel
      // 
      this.ColFuel.HeaderText = "Ilość zakupionego paliwa [l]";
      this.ColFuel.Name = "ColFuel";
      this.ColFuel.ReadOnly = true;
      this.ColFuel.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColFuelCosts
      // 
      this.ColFuelCosts.HeaderText = "Koszt zakupionego paliwa netto [zł netto]";
      this.ColFuelCosts.Name = "ColFuelCosts";
      this.ColFuelCosts.ReadOnly = true;
      this.ColFuelCosts.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColOdometerStart
      // 
      this.ColOdometerStart.HeaderText = "Stan licznika początek [km]";
      this.ColOdometerStart.Name = "ColOdometerStart";
      this.ColOdometerStart.ReadOnly = true;
      this.ColOdometerStart.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColOdometerStop
      // 
      this.ColOdometerStop.HeaderText = "Stan licznika koniec [km]";
      this.ColOdometerStop.Name = "ColOdometerStop";
      this.ColOdometerStop.ReadOnly = true;
      this.ColOdometerStop.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColDistance
      // 
      this.ColDistance.HeaderText = "Przebieg [km]";
      this.ColDistance.Name = "ColDistance";
      this.ColDistance.ReadOnly = true;
      this.ColDistance.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColFuelUsageAvg100Km
      // 
      this.ColFuelUsageAvg100Km.HeaderText = "Średnie zużycie paliwa [l/100km]";
      this.ColFuelUsageAvg100Km.Name = "ColFuelUsageAvg100Km";
      this.ColFuelUsageAvg100Km.ReadOnly = true;
      this.ColFuelUsageAvg100Km.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColFuelUsage
      // 
      this.ColFuelUsage.HeaderText = "Rzeczywiste zużycie paliwa [l]";
      this.ColFuelUsage.Name = "ColFuelUsage";
      this.ColFuelUsage.ReadOnly = true;
      this.ColFuelUsage.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColFuelNormUsage
      // 
      this.ColFuelNormUsage.HeaderText = "Zużycie paliwa wg. normy [l]";
      this.ColFuelNormUsage.Name = "ColFuelNormUsage";
      this.ColFuelNormUsage.ReadOnly = true;
      this.ColFuelNormUsage.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColWorkingTime
      // 
      this.ColWorkingTime.HeaderText = "Czas pracy łącznie (start - stop) [h]";
      this.ColWorkingTime.Name = "ColWorkingTime";
      this.ColWorkingTime.ReadOnly = true;
      this.ColWorkingTime.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColRoutesTime
      // 
      this.ColRoutesTime.HeaderText = "Czas tras (zapłon = 1) [h]";
      this.ColRoutesTime.Name = "ColRoutesTime";
      this.ColRoutesTime.ReadOnly = true;
      this.ColRoutesTime.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColReportTime
      // 
      this.ColReportTime.HeaderText = "Ilość dni raportu";
      this.ColReportTime.Name = "ColReportTime";
      this.ColReportTime.ReadOnly = true;
      this.ColReportTime.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColWorkingDaysTime
      // 
      this.ColWorkingDaysTime.HeaderText = "Ilość dni roboczych raportu";
      this.ColWorkingDaysTime.Name = "ColWorkingDaysTime";
      this.ColWorkingDaysTime.ReadOnly = true;
      this.ColWorkingDaysTime.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColCarUserTime
      // 
      this.ColCarUserTime.HeaderText = "Ilość dni wykorzystania pojazdu";
      this.ColCarUserTime.Name = "ColCarUserTime";
      this.ColCarUserTime.ReadOnly = true;
      this.ColCarUserTime.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColCarUserRealTime
      // 
      this.ColCarUserRealTime.HeaderText = "Ilość dni faktycznego wykorzystania pojazdu";
      this.ColCarUserRealTime.Name = "ColCarUserRealTime";
      this.ColCarUserRealTime.ReadOnly = true;
      this.ColCarUserRealTime.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColDailyUsage
      // 
      this.ColDailyUsage.HeaderText = "Wykorzystanie pojazdu [%]";
      this.ColDailyUsage.Name = "ColDailyUsage";
      this.ColDailyUsage.ReadOnly = true;
      this.ColDailyUsage.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColWorkingHoursUsage
      // 
      this.ColWorkingHoursUsage.HeaderText = "Wykorzystanie do godzin pracy [%]";
      this.ColWorkingHoursUsage.Name = "ColWorkingHoursUsage";
      this.ColWorkingHoursUsage.ReadOnly = true;
      this.ColWorkingHoursUsage.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColAddDevWorkingHoursTime
      // 
      this.ColAddDevWorkingHoursTime.HeaderText = "Czas pracy urządzenia dodatkowego [h]";
      this.ColAddDevWorkingHoursTime.Name = "ColAddDevWorkingHoursTime";
      this.ColAddDevWorkingHoursTime.ReadOnly = true;
      this.ColAddDevWorkingHoursTime.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // ColAddDevUsage
      // 
      this.ColAddDevUsage.HeaderText = "Wykorzystanie urządzenia dodatkowego [%]";
      this.ColAddDevUsage.Name = "ColAddDevUsage";
      this.ColAddDevUsage.ReadOnly = true;
      this.ColAddDevUsage.SortMode = DataGridViewColumnSortMode.Programmatic;
      // 
      // RwfPoTable
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(1176, 536);
      this.Controls.Add(this.Grid);
      this.Controls.Add(this.RwfPoHead);
      this.Font = new Font("Microsoft Sans Serif", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
      this.Name = "RwfPoTable";
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion

    public override void Localize()
    {
      base.Localize();
      // With no localizer, the Polish header texts set in InitializeComponent stay in place.
      if (LangTools.LC.Localizer != null)
      {
        ReportTitle = LangTools.LC.Localizer["StdReports.Rwf_PO_Title"];
        ColBranch.HeaderText = LangTools.LC.Localizer["RoutePlan.LabelDepartment"];
        ColUnit.HeaderText = LangTools.LC.Localizer["StdReports.OrgUnitShort"];
        ColReg.HeaderText = LangTools.LC.Localizer["CardFiles.LabelRegNr"];
        ColMark.HeaderText = LangTools.LC.Localizer["CardFiles.CatModel"];
        ColModel.HeaderText = LangTools.LC.Localizer["CardFiles.LabelModel"];
        ColProdYear.HeaderText = LangTools.LC.Localizer["CardFiles.LabelProdYear"];
        ColVIN.HeaderText = LangTools.LC.Localizer["CardFiles.LabelVin"];
        // Units are appended after the localized text and are not translated.
        ColDMC.HeaderText = LangTools.LC.Localizer["CardFiles.DMC"] + " [kg]";
        ColGroup.HeaderText = LangTools.LC.Localizer["CardFiles.CarGroup"];
        ColType.HeaderText = LangTools.LC.Localizer["CardFiles.CatVehicleType"];
        ColSubType.HeaderText = LangTools.LC.Localizer["CardFiles.LabelVehicleSubType"];
        ColFKAccount.HeaderText = LangTools.LC.Localizer["CardFiles.BMnuFKAccount"];
        ColControlingNumber.HeaderText = LangTools.LC.Localizer["CardFiles.ControllingNumber"];
        ColVAT.HeaderText = LangTools.LC.Localizer["CardFiles.VAT"];
        ColFirstRegistryDate.HeaderText = LangTools.LC.Localizer["CardFiles.FirstRegistryDate"];
        ColEURO.HeaderText = LangTools.LC.Localizer["CardFiles.BMnuEuroNorm"];
        ColEnvironmentalProtection.HeaderText = LangTools.LC.Localizer["CardFiles.BMnuEnvironmentalProtection"];
        ColFuelType.HeaderText = LangTools.LC.Localizer["CardFiles.LabelFuel"];
        ColFuelCapacity.HeaderText = LangTools.LC.Localizer["CardFiles.FuelCapacity"] + " [l]";
        ColFuel.HeaderText = LangTools.LC.Localizer["CardFiles.FuelAmount"] + " [l]";
        ColFuelCosts.HeaderText = LangTools.LC.Localizer["CardFiles.FuelCosts"] + " [zł netto]";
        ColOdometerStart.HeaderText = LangTools.LC.Localizer["CardFiles.OdometerStart"] + " [km]";
        ColOdometerStop.HeaderText = LangTools.LC.Localizer["CardFiles.OdometerStop"]  + " [km]";
        ColDistance.HeaderText = LangTools.LC.Localizer["RoutePlan.Distance"] + " [km]";
        ColFuelUsageAvg100Km.HeaderText = LangTools.LC.Localizer["StdReports.ColAvgFUsePerKm"];
        ColFuelUsage.HeaderText = LangTools.LC.Localizer["CardFiles.RealFuelUsage"] + " [l]";
        ColFuelNormUsage.HeaderText = LangTools.LC.Localizer["CardFiles.FuelNormUsage"] + " [l]";
        ColWorkingTime.HeaderText = LangTools.LC.Localizer["CardFiles.WorkingTime"] + " [h]";
        // Builds the route-time header from two keys, with the ignition term lowercased inside the
        // parentheses, followed by " = 1) [h]".
        ColRoutesTime.HeaderText = LangTools.LC.Localizer["StdReports.ColRouteTime"] + " (" + LangTools.LC.Localizer["Devices.PtIgnition"].ToLower() + " = 1) [h]";
        ColReportTime.HeaderText = LangTools.LC.Localizer["CardFiles.ReportTime"];
        ColWorkingDaysTime.HeaderText = LangTools.LC.Localizer["CardFiles.WorkingDaysTime"];
        ColCarUserTime.HeaderText = LangTools.LC.Localizer["CardFiles.CarUserTime"];
        ColCarUserRealTime.HeaderText = LangTools.LC.Localizer["CardFiles.CarUserRealTime"];
        ColDailyUsage.HeaderText = LangTools.LC.Localizer["CardFiles.DailyUsage"] + " [%]";
        ColWorkingHoursUsage.HeaderText = LangTools.LC.Localizer["CardFiles.WorkingHoursUsage"] + " [%]";
        ColAddDevWorkingHoursTime.HeaderText = LangTools.LC.Localizer["CardFiles.AddDevWorkingHoursTime"] + " [h]";
        ColAddDevUsage.HeaderText = LangTools.LC.Localizer["CardFiles.AddDevUsage"] + " [%]";
      }
    }

    /// <summary>
    /// Points Header at RwfPoHead and GridTable at Grid before the report title is set; always
    /// returns true.
    /// </summary>
    public override bool InitContent()
    {
      this.Header = RwfPoHead;
      ClearContent();
      Grid.InitiateExtension();
      GridTable = Grid;
      ReportTitle = LangTools.LC.Localizer["StdReports.Rwf_PO_Title"];
      return true;
    }

    public override void ClearContent()
    {
      RwfPoHead.ClearContent();
    }

    // ustawia zawartość raportu zgodnie z podanymi parametrami
    public override void SetContent(IReportParameters param)
    {
      // Throws InvalidCastException if the caller passes any other IReportParameters type.
      mParams = (RwfPoParamsObj)param;

      // The day count in GetReportDaysCount reads these header values, so it works on the
      // local-time dates.
      RwfPoHead.DateFrom = mParams.DateStart.ToLocalTime();
      RwfPoHead.DateTo = mParams.DateStop.ToLocalTime();
      RwfPoHead.MainName = "";

      // ShowResult does not use the filter argument, so every item of MainList is shown.
      ShowResult(mReportData.MainList, "");
    }

    // wyświetla wyniki w tabeli
    private void ShowResult(List<RwfPoItemRow> list, string filter)
    {
      // Must run before any row is filled, because FillRow writes ReportDaysCount into each row.
      GetReportDaysCount();

      Grid.PerformLayout();
      // Removes rows from an earlier call so a repeated SetContent does not add rows twice.
      Grid.Rows.Clear();

      foreach (RwfPoItemRow item in list)
      {
        FillRow(item);
      }
      Grid.ResumeLayout(); 

      // remove selection
      Grid.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
      // FullRowSelect matches the mode set in InitializeComponent.
      Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect; 
    }

    // wypełnia pojedynczy wiersz tabeli
    void FillRow(RwfPoItemRow item)
    {
      // Rows.Add returns the index of the new empty row, which all the cell writes below use.
      int row_idx = Grid.Rows.Add();
      DataGridViewRow wiersz = Grid.Rows[row_idx];

      // Each row gets its own style with an 8.25 pt font in the grid's font family and a fixed
      // height of 20.
      DataGridViewCellStyle style = new DataGridViewCellStyle();
      float fontSize = 8.25f;
      style.Font = new Font(Grid.Font.FontFamily.Name, fontSize);
      wiersz.DefaultCellStyle = style;
      wiersz.Height = 20;

      // Cell indexes follow the order of the Columns.AddRange call in InitializeComponent; a
      // column that is moved there must also be moved here.
      Grid.Rows[row_idx].Cells[0].Value = item.Branch;
      Grid.Rows[row_idx].Cells[1].Value = item.Unit;
      Grid.Rows[row_idx].Cells[2].Value = item.RegistrationNr;
      Grid.Rows[row_idx].Cells[3].Value = item.Mark;
      Grid.Rows[row_idx].Cells[4].Value = item.Model;
      Grid.Rows[row_idx].Cells[5].Value = item.ProdYear;
      Grid.Rows[row_idx].Cells[6].Value = item.VIN;
      Grid.Rows[row_idx].Cells[7].Value = item.DMC;
      Grid.Rows[row_idx].Cells[8].Value = item.VehicleGroup;
      Grid.Rows[row_idx].Cells[9].Value = item.VehicleType;
      Grid.Rows[row_idx].Cells[10].Value = item.VehicleSubType;
      Grid.Rows[row_idx].Cells[11].Value = item.FKAccount;
      Grid.Rows[row_idx].Cells[12].Value = item.ControlingNumber;
      Grid.Rows[row_idx].Cells[13].Value = item.VATType;
      // A null date leaves the cell empty; otherwise it is shown as a short date in the current
      // culture.
      Grid.Rows[row_idx].Cells[14].Value = item.FirstRegistryDate == null ? null : item.FirstRegistryDate.Value.ToShortDateString();
      Grid.Rows[row_idx].Cells[15].Value = item.EuroNorm;
      Grid.Rows[row_idx].Cells[16].Value = item.EnvironmentalProtection;
      Grid.Rows[row_idx].Cells[17].Value = item.FuelType;
      Grid.Rows[row_idx].Cells[18].Value = item.FuelCapacity;
      // DoubleFormat rounds to one decimal, so 12.34 becomes "12.3", and a null value leaves the
      // cell empty.
      Grid.Rows[row_idx].Cells[19].Value = DoubleFormat(item.Fuel);
      // Uses two decimals, unlike the other amounts, so 1234.5 becomes "1234.50".
      Grid.Rows[row_idx].Cells[20].Value = item.FuelCosts == null ? null : item.FuelCosts.Value.ToString("F2");
      Grid.Rows[row_idx].Cells[21].Value = DoubleFormat(item.OdometerStart);
      Grid.Rows[row_idx].Cells[22].Value = DoubleFormat(item.OdometerStop);
      Grid.Rows[row_idx].Cells[23].Value = DoubleFormat(item.Distance);
      Grid.Rows[row_idx].Cells[24].Value = DoubleFormat(item.FuelUsageAvg100Km);
      Grid.Rows[row_idx].Cells[25].Value= DoubleFormat(item.FuelUsage);
      Grid.Rows[row_idx].Cells[26].Value= DoubleFormat(item.FuelNormUsage);
      Grid.Rows[row_idx].Cells[27].Value = DateUtilities.TimeToStr(item.WorkingTime);
      Grid.Rows[row_idx].Cells[28].Value = item.RoutesTime == null ? null : DateUtilities.TimeToStr((TimeSpan)item.RoutesTime);
      // The same count goes into every row, since it depends only on the header dates.
      Grid.Rows[row_idx].Cells[29].Value = ReportDaysCount;
      Grid.Rows[row_idx].Cells[30].Value = item.WorkingDaysCount;
      Grid.Rows[row_idx].Cells[31].Value = item.VehicleUsedDaysCount;
      Grid.Rows[row_idx].Cells[32].Value = item.VehicleRealUsedDaysCount;
      // One decimal plus a percent sign, so 87.26 becomes "87.3 %"; a null value leaves the cell
      // empty.
      Grid.Rows[row_idx].Cells[33].Value = item.DailyUsage == null ? null : string.Format("{0:0.0}", (double)item.DailyUsage.Value) + " %";
      Grid.Rows[row_idx].Cells[34].Value = item.WorkingHoursUsage == null ? null : string.Format("{0:0.0}", (double)item.WorkingHoursUsage.Value) + " %";
      Grid.Rows[row_idx].Cells[35].Value = item.AddDevWorkingHoursTime == null ? null : DateUtilities.TimeToStr((TimeSpan)item.AddDevWorkingHoursTime);
      Grid.Rows[row_idx].Cells[36].Value = item.AddDevUsage == null ? null : string.Format("{0:0.0}", (double)item.AddDevUsage.Value) + " %";
      
      // Keeps the source item with its row.
      Grid.Rows[row_idx].Tag = item;
    }

    void GetReportDaysCount()
    {
      // Reset first so a missing or reversed range leaves 0 rather than the previous report's
      // count.
      ReportDaysCount = 0;

      // Only the date parts count: a start late on one day and a stop early two days later give 2
      // + 1 = 3 days, and equal dates give 1.
      if (RwfPoHead.DateFrom != null &&
        RwfPoHead.DateTo != null)
        if (RwfPoHead.DateTo >= RwfPoHead.DateFrom)
          ReportDaysCount = (int)((RwfPoHead.DateTo.Value.Date - RwfPoHead.DateFrom.Value.Date).TotalDays + 1);        
    }

    /// <summary>
    /// Returns null for a missing value so the cell stays empty instead of showing 0.
    /// </summary>
    string DoubleFormat(double? value)
    {
      if (value == null)
        return null;
      else
        return string.Format("{0:0.0}", (double)value.Value);
    }

    /// <summary>
    /// Each click toggles the clicked column between ascending and descending; a column with no
    /// glyph starts with ascending.
    /// </summary>
    void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
      DataGridViewColumn col = Grid.Columns[e.ColumnIndex];
      SortOrder order = col.HeaderCell.SortGlyphDirection;
      switch (order)
      {
        case SortOrder.None: col.HeaderCell.SortGlyphDirection = SortOrder.Ascending; break;
        case SortOrder.Ascending: col.HeaderCell.SortGlyphDirection = SortOrder.Descending; break;
        case SortOrder.Descending: col.HeaderCell.SortGlyphDirection = SortOrder.Ascending; break;
        default: col.HeaderCell.SortGlyphDirection = SortOrder.Ascending; break;
      }

      // Clears the glyph on every other column, so only the sorted column shows a direction.
      foreach (DataGridViewColumn column in Grid.Columns)
      {
        if (!column.Name.Equals(col.Name))
          column.HeaderCell.SortGlyphDirection = SortOrder.None;
      }

      // The comparer gets the new direction and the column index; columns use Programmatic sort
      // mode, so rows are sorted only by this call.
      Grid.Sort(new GridComparer<RwfPoItemRow>(col.HeaderCell.SortGlyphDirection, e.ColumnIndex));
    }
  }
}
