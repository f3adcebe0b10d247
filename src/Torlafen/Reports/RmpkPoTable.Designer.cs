namespace Torlafen.Reports
{
  partial class RmpkPoTable
  {
    /// <summary> 
    /// Wymagana zmienna projektanta.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Wyczyść wszystkie używane zasoby.
    /// </summary>
    /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Kod generowany przez Projektanta składników

    /// <summary> 
    /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
    /// jej zawartości w edytorze kodu.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
      this.RmpkPoHead = new Torlafen.Reports.RepHeader();
      this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
      this.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.MIRep1 = new System.Windows.Forms.ToolStripMenuItem();
      this.MIRep2 = new System.Windows.Forms.ToolStripMenuItem();
      this.MIRep3 = new System.Windows.Forms.ToolStripMenuItem();
      this.MIRep4 = new System.Windows.Forms.ToolStripMenuItem();
      this.ColBranch = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColReg = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColMark = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColModel = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColProdYear = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColVIN = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColGroup = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColSubType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColTypeSubType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColCarBody = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColDriveType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColFuelType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColEURO = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColEnginePower = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColEngineCapacity = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColDMC = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColCapacity = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColSeatsNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColSATNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColControlingNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColFKAccount = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColFirstRegistryDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColBuyDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColDistanceMeasureType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColFuelMeasureType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColFuelNormUsage = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColVAT = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColPersoanlUse = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColPersonalCarriage = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColKeyCar = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.CollEToll = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColOwner = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColEnvironmentalProtection = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColRoadCardType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColPeriod = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColRoadCardNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColRoadCardCostNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColRoadCardCostType = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColMileage = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColRoadCardMHT = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColWorkTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColDriveTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColWorkTimeUD = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColRefuelAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColRefuelCost = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColUsedFuel = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ColDriverDetails = new System.Windows.Forms.DataGridViewTextBoxColumn();
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
      this.ContextMenuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // RmpkPoHead
      // 
      this.RmpkPoHead.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.RmpkPoHead.BackColor = System.Drawing.Color.White;
      this.RmpkPoHead.Dock = System.Windows.Forms.DockStyle.Top;
      this.RmpkPoHead.Location = new System.Drawing.Point(0, 0);
      this.RmpkPoHead.MainDescName = "Jednostka";
      this.RmpkPoHead.Margin = new System.Windows.Forms.Padding(5);
      this.RmpkPoHead.Name = "RmpkPoHead";
      this.RmpkPoHead.ReportTitle = null;
      this.RmpkPoHead.Size = new System.Drawing.Size(1176, 26);
      this.RmpkPoHead.TabIndex = 6;
      // 
      // Grid
      // 
      this.Grid.AllowUserToAddRows = false;
      this.Grid.AllowUserToDeleteRows = false;
      this.Grid.AllowUserToResizeRows = false;
      this.Grid.BackgroundColor = System.Drawing.Color.White;
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Green;
      dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
      dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
      this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColBranch,
            this.ColUnit,
            this.ColReg,
            this.ColMark,
            this.ColModel,
            this.ColProdYear,
            this.ColVIN,
            this.ColGroup,
            this.ColType,
            this.ColSubType,
            this.ColTypeSubType,
            this.ColCarBody,
            this.ColDriveType,
            this.ColFuelType,
            this.ColEURO,
            this.ColEnginePower,
            this.ColEngineCapacity,
            this.ColDMC,
            this.ColCapacity,
            this.ColSeatsNumber,
            this.ColSATNumber,
            this.ColControlingNumber,
            this.ColFKAccount,
            this.ColFirstRegistryDate,
            this.ColBuyDate,
            this.ColDistanceMeasureType,
            this.ColFuelMeasureType,
            this.ColFuelNormUsage,
            this.ColVAT,
            this.ColPersoanlUse,
            this.ColPersonalCarriage,
            this.ColKeyCar,
            this.CollEToll,
            this.ColOwner,
            this.ColEnvironmentalProtection,
            this.ColRoadCardType,
            this.ColPeriod,
            this.ColRoadCardNumber,
            this.ColRoadCardCostNumber,
            this.ColRoadCardCostType,
            this.ColMileage,
            this.ColRoadCardMHT,
            this.ColWorkTime,
            this.ColDriveTime,
            this.ColWorkTimeUD,
            this.ColRefuelAmount,
            this.ColRefuelCost,
            this.ColUsedFuel,
            this.ColDriverDetails});
      this.Grid.ContextMenuStrip = this.ContextMenuStrip;
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Green;
      dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
      dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
      this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
      this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Grid.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
      this.Grid.HighlightSelectedColumnHeaders = false;
      this.Grid.Location = new System.Drawing.Point(0, 26);
      this.Grid.Margin = new System.Windows.Forms.Padding(4);
      this.Grid.MultiSelect = false;
      this.Grid.Name = "Grid";
      dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
      dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
      dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Green;
      dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
      dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
      this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
      this.Grid.RowHeadersVisible = false;
      dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Green;
      this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle4;
      this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.Grid.ShowCellToolTips = false;
      this.Grid.ShowEditingIcon = false;
      this.Grid.ShowRowErrors = false;
      this.Grid.Size = new System.Drawing.Size(1176, 510);
      this.Grid.TabIndex = 7;
      this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
      this.Grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.Grid_ColumnHeaderMouseClick);
      // 
      // ContextMenuStrip
      // 
      this.ContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MIRep1,
            this.MIRep2,
            this.MIRep3,
            this.MIRep4});
      this.ContextMenuStrip.Name = "ContextMenuStrip";
      this.ContextMenuStrip.Size = new System.Drawing.Size(119, 92);
      this.ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuStrip_Opening);
      // 
      // MIRep1
      // 
      this.MIRep1.Name = "MIRep1";
      this.MIRep1.Size = new System.Drawing.Size(118, 22);
      this.MIRep1.Text = "Report1";
      // 
      // MIRep2
      // 
      this.MIRep2.Name = "MIRep2";
      this.MIRep2.Size = new System.Drawing.Size(118, 22);
      this.MIRep2.Text = "Report2";
      // 
      // MIRep3
      // 
      this.MIRep3.Name = "MIRep3";
      this.MIRep3.Size = new System.Drawing.Size(118, 22);
      this.MIRep3.Text = "Report 3";
      // 
      // MIRep4
      // 
      this.MIRep4.Name = "MIRep4";
      this.MIRep4.Size = new System.Drawing.Size(118, 22);
      this.MIRep4.Text = "Report 4";
      // 
      // ColBranch
      // 
      this.ColBranch.Frozen = true;
      this.ColBranch.HeaderText = "Oddział";
      this.ColBranch.Name = "ColBranch";
      this.ColBranch.ReadOnly = true;
      this.ColBranch.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColUnit
      // 
      this.ColUnit.Frozen = true;
      this.ColUnit.HeaderText = "Jednostka";
      this.ColUnit.Name = "ColUnit";
      this.ColUnit.ReadOnly = true;
      this.ColUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColReg
      // 
      dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
      this.ColReg.DefaultCellStyle = dataGridViewCellStyle5;
      this.ColReg.Frozen = true;
      this.ColReg.HeaderText = "Numer rejestracyjny";
      this.ColReg.Name = "ColReg";
      this.ColReg.ReadOnly = true;
      this.ColReg.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.ColReg.Width = 120;
      // 
      // ColMark
      // 
      this.ColMark.Frozen = true;
      this.ColMark.HeaderText = "Marka";
      this.ColMark.Name = "ColMark";
      this.ColMark.ReadOnly = true;
      this.ColMark.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColModel
      // 
      this.ColModel.Frozen = true;
      this.ColModel.HeaderText = "Model";
      this.ColModel.Name = "ColModel";
      this.ColModel.ReadOnly = true;
      this.ColModel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColProdYear
      // 
      this.ColProdYear.HeaderText = "Rok produkcji";
      this.ColProdYear.Name = "ColProdYear";
      this.ColProdYear.ReadOnly = true;
      this.ColProdYear.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColVIN
      // 
      this.ColVIN.HeaderText = "VIN";
      this.ColVIN.Name = "ColVIN";
      this.ColVIN.ReadOnly = true;
      this.ColVIN.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColGroup
      // 
      this.ColGroup.HeaderText = "Grupa pojazdu";
      this.ColGroup.Name = "ColGroup";
      this.ColGroup.ReadOnly = true;
      this.ColGroup.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColType
      // 
      this.ColType.HeaderText = "Typ pojazdu";
      this.ColType.Name = "ColType";
      this.ColType.ReadOnly = true;
      this.ColType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColSubType
      // 
      this.ColSubType.HeaderText = "Podtyp pojazdu";
      this.ColSubType.Name = "ColSubType";
      this.ColSubType.ReadOnly = true;
      this.ColSubType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColTypeSubType
      // 
      this.ColTypeSubType.HeaderText = "Rodzaj podtypu";
      this.ColTypeSubType.Name = "ColTypeSubType";
      this.ColTypeSubType.ReadOnly = true;
      // 
      // ColCarBody
      // 
      this.ColCarBody.HeaderText = "Rodzaj nadwozia";
      this.ColCarBody.Name = "ColCarBody";
      this.ColCarBody.ReadOnly = true;
      // 
      // ColDriveType
      // 
      this.ColDriveType.HeaderText = "Rodzaj napędu";
      this.ColDriveType.Name = "ColDriveType";
      this.ColDriveType.ReadOnly = true;
      // 
      // ColFuelType
      // 
      this.ColFuelType.HeaderText = "Rodzaj paliwa";
      this.ColFuelType.Name = "ColFuelType";
      this.ColFuelType.ReadOnly = true;
      this.ColFuelType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColEURO
      // 
      this.ColEURO.HeaderText = "Norma EURO";
      this.ColEURO.Name = "ColEURO";
      this.ColEURO.ReadOnly = true;
      this.ColEURO.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColEnginePower
      // 
      dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColEnginePower.DefaultCellStyle = dataGridViewCellStyle6;
      this.ColEnginePower.ReadOnly = true;
      this.ColEnginePower.HeaderText = "Moc silnika";
      this.ColEnginePower.Name = "ColEnginePower";
      // 
      // ColEngineCapacity
      // 
      dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColEngineCapacity.DefaultCellStyle = dataGridViewCellStyle7;
      this.ColEngineCapacity.ReadOnly = true;
      this.ColEngineCapacity.HeaderText = "Pojemność silnika";
      this.ColEngineCapacity.Name = "ColEngineCapacity";
      // 
      // ColDMC
      // 
      dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColDMC.DefaultCellStyle = dataGridViewCellStyle8;
      this.ColDMC.HeaderText = "Dopuszczalna masa całkowita [kg]";
      this.ColDMC.Name = "ColDMC";
      this.ColDMC.ReadOnly = true;
      this.ColDMC.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColCapacity
      // 
      dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColCapacity.DefaultCellStyle = dataGridViewCellStyle9;
      this.ColCapacity.ReadOnly = true;
      this.ColCapacity.HeaderText = "Ładowność pojazdu";
      this.ColCapacity.Name = "ColCapacity";
      // 
      // ColSeatsNumber
      // 
      dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColSeatsNumber.DefaultCellStyle = dataGridViewCellStyle10;
      this.ColSeatsNumber.ReadOnly = true;
      this.ColSeatsNumber.HeaderText = "Ilość miejsc";
      this.ColSeatsNumber.Name = "ColSeatsNumber";
      // 
      // ColSATNumber
      // 
      this.ColSATNumber.HeaderText = "Numer SAT";
      this.ColSATNumber.Name = "ColSATNumber";
      this.ColSATNumber.ReadOnly = true;
      // 
      // ColControlingNumber
      // 
      this.ColControlingNumber.HeaderText = "Numer kontrolingowy";
      this.ColControlingNumber.Name = "ColControlingNumber";
      this.ColControlingNumber.ReadOnly = true;
      // 
      // ColFKAccount
      // 
      this.ColFKAccount.HeaderText = "Konto FK";
      this.ColFKAccount.Name = "ColFKAccount";
      this.ColFKAccount.ReadOnly = true;
      this.ColFKAccount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColFirstRegistryDate
      // 
      this.ColFirstRegistryDate.HeaderText = "Data pierwszej rejestracji";
      this.ColFirstRegistryDate.Name = "ColFirstRegistryDate";
      this.ColFirstRegistryDate.ReadOnly = true;
      this.ColFirstRegistryDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColBuyDate
      // 
      this.ColBuyDate.HeaderText = "Data zakupu pojazdu";
      this.ColBuyDate.Name = "ColBuyDate";
      this.ColBuyDate.ReadOnly = true;
      // 
      // ColDistanceMeasureType
      // 
      this.ColDistanceMeasureType.HeaderText = "Sposób rozliczania dystansu";
      this.ColDistanceMeasureType.Name = "ColDistanceMeasureType";
      this.ColDistanceMeasureType.ReadOnly = true;
      // 
      // ColFuelMeasureType
      // 
      this.ColFuelMeasureType.HeaderText = "Sposób rozliczania paliwa";
      this.ColFuelMeasureType.Name = "ColFuelMeasureType";
      this.ColFuelMeasureType.ReadOnly = true;
      // 
      // ColFuelNormUsage
      // 
      dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColFuelNormUsage.DefaultCellStyle = dataGridViewCellStyle11;
      this.ColFuelNormUsage.HeaderText = "Norma spalania";
      this.ColFuelNormUsage.Name = "ColFuelNormUsage";
      this.ColFuelNormUsage.ReadOnly = true;
      // 
      // ColVAT
      // 
      this.ColVAT.HeaderText = "Rodzaj podatku VAT";
      this.ColVAT.Name = "ColVAT";
      this.ColVAT.ReadOnly = true;
      this.ColVAT.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColPersoanlUse
      // 
      this.ColPersoanlUse.HeaderText = "Pojazd służbowy na użytek prywatny";
      this.ColPersoanlUse.Name = "ColPersoanlUse";
      this.ColPersoanlUse.ReadOnly = true;
      // 
      // ColPersonalCarriage
      // 
      this.ColPersonalCarriage.HeaderText = "Przewóz prywatny";
      this.ColPersonalCarriage.Name = "ColPersonalCarriage";
      this.ColPersonalCarriage.ReadOnly = true;
      // 
      // ColKeyCar
      // 
      this.ColKeyCar.HeaderText = "Pojazd kluczykowy";
      this.ColKeyCar.Name = "ColKeyCar";
      this.ColKeyCar.ReadOnly = true;
      // 
      // CollEToll
      // 
      this.CollEToll.HeaderText = "e-TOLL";
      this.CollEToll.Name = "CollEToll";
      this.CollEToll.ReadOnly = true;
      // 
      // ColOwner
      // 
      this.ColOwner.HeaderText = "Właściciel";
      this.ColOwner.Name = "ColOwner";
      this.ColOwner.ReadOnly = true;
      // 
      // ColEnvironmentalProtection
      // 
      this.ColEnvironmentalProtection.HeaderText = "Ochrona środowiska";
      this.ColEnvironmentalProtection.Name = "ColEnvironmentalProtection";
      this.ColEnvironmentalProtection.ReadOnly = true;
      this.ColEnvironmentalProtection.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // ColRoadCardType
      // 
      this.ColRoadCardType.HeaderText = "Rodzaj karty drogowej";
      this.ColRoadCardType.Name = "ColRoadCardType";
      this.ColRoadCardType.ReadOnly = true;
      // 
      // ColPeriod
      // 
      this.ColPeriod.HeaderText = "Okres";
      this.ColPeriod.Name = "ColPeriod";
      this.ColPeriod.ReadOnly = true;
      // 
      // ColRoadCardNumber
      // 
      this.ColRoadCardNumber.HeaderText = "Numer karty drogowej";
      this.ColRoadCardNumber.Name = "ColRoadCardNumber";
      this.ColRoadCardNumber.ReadOnly = true;
      // 
      // ColRoadCardCostNumber
      // 
      this.ColRoadCardCostNumber.HeaderText = "Numer kosztu";
      this.ColRoadCardCostNumber.Name = "ColRoadCardCostNumber";
      this.ColRoadCardCostNumber.ReadOnly = true;
      // 
      // ColRoadCardCostType
      // 
      this.ColRoadCardCostType.HeaderText = "Rodzaj kosztu";
      this.ColRoadCardCostType.Name = "ColRoadCardCostType";
      this.ColRoadCardCostType.ReadOnly = true;
      // 
      // ColMileage
      // 
      dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColMileage.DefaultCellStyle = dataGridViewCellStyle12;
      this.ColMileage.ReadOnly = true;
      this.ColMileage.HeaderText = "Przebieg";
      this.ColMileage.Name = "ColMileage";
      // 
      // ColRoadCardMHT
      // 
      dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColRoadCardMHT.DefaultCellStyle = dataGridViewCellStyle13;
      this.ColRoadCardMHT.ReadOnly = true;
      this.ColRoadCardMHT.HeaderText = "Liczba MHT";
      this.ColRoadCardMHT.Name = "ColRoadCardMHT";
      // 
      // ColWorkTime
      // 
      dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColWorkTime.DefaultCellStyle = dataGridViewCellStyle14;
      this.ColWorkTime.ReadOnly = true;
      this.ColWorkTime.HeaderText = "Czas pracy";
      this.ColWorkTime.Name = "ColWorkTime";
      // 
      // ColDriveTime
      // 
      this.ColDriveTime.HeaderText = "Jazda";
      this.ColDriveTime.Name = "ColDriveTime";
      this.ColDriveTime.ReadOnly = true;
      // 
      // ColWorkTimeUD
      // 
      this.ColWorkTimeUD.HeaderText = "Czas pracy U.D.";
      this.ColWorkTimeUD.Name = "ColWorkTimeUD";
      this.ColWorkTimeUD.ReadOnly = true;
      // 
      // ColRefuelAmount
      // 
      dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColRefuelAmount.DefaultCellStyle = dataGridViewCellStyle15;
      this.ColRefuelAmount.ReadOnly = true;
      this.ColRefuelAmount.HeaderText = "Ilość zatankowanego paliwa";
      this.ColRefuelAmount.Name = "ColRefuelAmount";
      // 
      // ColRefuelCost
      // 
      dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColRefuelCost.DefaultCellStyle = dataGridViewCellStyle16;
      this.ColRefuelCost.ReadOnly = true;
      this.ColRefuelCost.HeaderText = "Koszt netto zatankowanego paliwa ";
      this.ColRefuelCost.Name = "ColRefuelCost";
      // 
      // ColUsedFuel
      // 
      dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
      this.ColUsedFuel.DefaultCellStyle = dataGridViewCellStyle17;
      this.ColUsedFuel.ReadOnly = true;
      this.ColUsedFuel.HeaderText = "Ilość zużytego paliwa";
      this.ColUsedFuel.Name = "ColUsedFuel";
      // 
      // ColDriverDetails
      // 
      this.ColDriverDetails.HeaderText = "Kierowca";
      this.ColDriverDetails.Name = "ColDriverDetails";
      this.ColDriverDetails.ReadOnly = true;
      // 
      // RmpkPoTable
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1176, 536);
      this.Controls.Add(this.Grid);
      this.Controls.Add(this.RmpkPoHead);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "RmpkPoTable";
      ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
      this.ContextMenuStrip.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private RepHeader RmpkPoHead;
    private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
    private System.Windows.Forms.ContextMenuStrip ContextMenuStrip;
    private System.Windows.Forms.ToolStripMenuItem MIRep1;
    private System.Windows.Forms.ToolStripMenuItem MIRep2;
    private System.Windows.Forms.ToolStripMenuItem MIRep3;
    private System.Windows.Forms.ToolStripMenuItem MIRep4;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColBranch;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColUnit;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColReg;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColMark;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColModel;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColProdYear;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColVIN;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColGroup;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColType;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColSubType;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColTypeSubType;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColCarBody;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColDriveType;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelType;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColEURO;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColEnginePower;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColEngineCapacity;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColDMC;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColCapacity;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColSeatsNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColSATNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColControlingNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColFKAccount;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColFirstRegistryDate;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColBuyDate;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColDistanceMeasureType;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelMeasureType;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColFuelNormUsage;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColVAT;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColPersoanlUse;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColPersonalCarriage;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColKeyCar;
    private System.Windows.Forms.DataGridViewTextBoxColumn CollEToll;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColOwner;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColEnvironmentalProtection;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColRoadCardType;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColPeriod;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColRoadCardNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColRoadCardCostNumber;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColRoadCardCostType;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColMileage;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColRoadCardMHT;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColWorkTime;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColDriveTime;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColWorkTimeUD;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColRefuelAmount;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColRefuelCost;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColUsedFuel;
    private System.Windows.Forms.DataGridViewTextBoxColumn ColDriverDetails;
  }
}
