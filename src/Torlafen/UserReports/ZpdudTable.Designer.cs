namespace Torlafen.UserReports
{
    partial class ZpdudTable
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private Torlafen.Reports.RepHeader ZpdudHeader;
        private System.Windows.Forms.ContextMenuStrip ContextMenu;
        private System.Windows.Forms.ToolStripMenuItem RouteEventsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem VehicleEventsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ColumnsMenuItem;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnOrgUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnVehiclePlateNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnVehicleMake;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnVehicleModel;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnVehicleProductionYear;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnVehicleType;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnVehicleSubtype;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAdditionalDeviceName;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnFuelType;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnFuelMeasurementType;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnInitialMileage;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnFinalMileage;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnDistanceTravelled;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTotalOperationTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnRouteTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnRouteTimePercentage;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnTotalFuelUsed;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnRouteFuelUsageNorm;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnNormalFuelUsedForRoutes;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnActualFuelUsedForRoutes;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAverageFuelUsedForRoutes;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAdditionalDeviceOperationTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAdditionalDeviceOperationTimePercentage;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAdditionalDeviceFuelUsageNorm;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnNormalFuelUsedByAdditionalDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnActualFuelUsedByAdditionalDevice;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnAverageFuelUsedByAdditionalDevice;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle33 = new System.Windows.Forms.DataGridViewCellStyle();
			this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
			this.ContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.RouteEventsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.VehicleEventsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ColumnsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ZpdudHeader = new Torlafen.Reports.RepHeader();
			this.columnOrgUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnVehiclePlateNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnVehicleMake = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnVehicleModel = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnVehicleProductionYear = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnVehicleType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnVehicleSubtype = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnAdditionalDeviceName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnFuelType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnFuelMeasurementType = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnInitialMileage = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnFinalMileage = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnDistanceTravelled = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnTotalOperationTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnRouteTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnRouteTimePercentage = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnTotalFuelUsed = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnRouteFuelUsageNorm = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnNormalFuelUsedForRoutes = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnActualFuelUsedForRoutes = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnAverageFuelUsedForRoutes = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnAdditionalDeviceOperationTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnAdditionalDeviceOperationTimePercentage = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnAdditionalDeviceFuelUsageNorm = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnNormalFuelUsedByAdditionalDevice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnActualFuelUsedByAdditionalDevice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.columnAverageFuelUsedByAdditionalDevice = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			this.ContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// Grid
			// 
			this.Grid.AllowUserToAddRows = false;
			this.Grid.AllowUserToDeleteRows = false;
			this.Grid.AllowUserToOrderColumns = true;
			this.Grid.AllowUserToResizeRows = false;
			this.Grid.BackgroundColor = System.Drawing.Color.White;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Green;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnOrgUnit,
            this.columnVehiclePlateNumber,
            this.columnVehicleMake,
            this.columnVehicleModel,
            this.columnVehicleProductionYear,
            this.columnVehicleType,
            this.columnVehicleSubtype,
            this.columnAdditionalDeviceName,
            this.columnFuelType,
            this.columnFuelMeasurementType,
            this.columnInitialMileage,
            this.columnFinalMileage,
            this.columnDistanceTravelled,
            this.columnTotalOperationTime,
            this.columnRouteTime,
            this.columnRouteTimePercentage,
            this.columnTotalFuelUsed,
            this.columnRouteFuelUsageNorm,
            this.columnNormalFuelUsedForRoutes,
            this.columnActualFuelUsedForRoutes,
            this.columnAverageFuelUsedForRoutes,
            this.columnAdditionalDeviceOperationTime,
            this.columnAdditionalDeviceOperationTimePercentage,
            this.columnAdditionalDeviceFuelUsageNorm,
            this.columnNormalFuelUsedByAdditionalDevice,
            this.columnActualFuelUsedByAdditionalDevice,
            this.columnAverageFuelUsedByAdditionalDevice});
			this.Grid.ContextMenuStrip = this.ContextMenu;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Green;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
			this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.Grid.GridColor = System.Drawing.Color.FromArgb(((int) (((byte) (208)))), ((int) (((byte) (215)))), ((int) (((byte) (229)))));
			this.Grid.HighlightSelectedColumnHeaders = false;
			this.Grid.Location = new System.Drawing.Point(0, 26);
			this.Grid.Name = "Grid";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
			dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Green;
			dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.Grid.RowHeadersVisible = false;
			dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Green;
			this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle4;
			this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.Grid.ShowEditingIcon = false;
			this.Grid.ShowRowErrors = false;
			this.Grid.Size = new System.Drawing.Size(792, 543);
			this.Grid.TabIndex = 1;
			// 
			// ContextMenu
			// 
			this.ContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RouteEventsMenuItem,
            this.VehicleEventsMenuItem,
            this.ColumnsMenuItem});
			this.ContextMenu.Name = "ContextMenu";
			this.ContextMenu.Size = new System.Drawing.Size(179, 70);
			// 
			// RouteEventsMenuItem
			// 
			this.RouteEventsMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
			this.RouteEventsMenuItem.Name = "RouteEventsMenuItem";
			this.RouteEventsMenuItem.Size = new System.Drawing.Size(178, 22);
			this.RouteEventsMenuItem.Text = "Zdarzenia z tras";
			// 
			// VehicleEventsMenuItem
			// 
			this.VehicleEventsMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte) (238)));
			this.VehicleEventsMenuItem.Name = "VehicleEventsMenuItem";
			this.VehicleEventsMenuItem.Size = new System.Drawing.Size(178, 22);
			this.VehicleEventsMenuItem.Text = "Zdarzenia dla pojazdu";
			// 
			// ColumnsMenuItem
			// 
			this.ColumnsMenuItem.Name = "ColumnsMenuItem";
			this.ColumnsMenuItem.Size = new System.Drawing.Size(178, 22);
			this.ColumnsMenuItem.Text = "Kolumny...";
			// 
			// ZpdudHeader
			// 
			this.ZpdudHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ZpdudHeader.BackColor = System.Drawing.Color.White;
			this.ZpdudHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.ZpdudHeader.Location = new System.Drawing.Point(0, 0);
			this.ZpdudHeader.MainDescName = "Name";
			this.ZpdudHeader.Name = "ZpdudHeader";
			this.ZpdudHeader.ReportTitle = null;
			this.ZpdudHeader.Size = new System.Drawing.Size(792, 26);
			this.ZpdudHeader.TabIndex = 2;
			// 
			// columnOrgUnit
			// 
			this.columnOrgUnit.DataPropertyName = "OrganisationalUnit";
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnOrgUnit.DefaultCellStyle = dataGridViewCellStyle5;
			this.columnOrgUnit.Frozen = true;
			this.columnOrgUnit.HeaderText = "Jednostka";
			this.columnOrgUnit.Name = "columnOrgUnit";
			// 
			// columnVehiclePlateNumber
			// 
			this.columnVehiclePlateNumber.DataPropertyName = "VehiclePlateNumber";
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnVehiclePlateNumber.DefaultCellStyle = dataGridViewCellStyle6;
			this.columnVehiclePlateNumber.Frozen = true;
			this.columnVehiclePlateNumber.HeaderText = "Numer rejestracyjny";
			this.columnVehiclePlateNumber.Name = "columnVehiclePlateNumber";
			// 
			// columnVehicleMake
			// 
			this.columnVehicleMake.DataPropertyName = "VehicleMake";
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnVehicleMake.DefaultCellStyle = dataGridViewCellStyle7;
			this.columnVehicleMake.Frozen = true;
			this.columnVehicleMake.HeaderText = "Marka";
			this.columnVehicleMake.Name = "columnVehicleMake";
			// 
			// columnVehicleModel
			// 
			this.columnVehicleModel.DataPropertyName = "VehicleModel";
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnVehicleModel.DefaultCellStyle = dataGridViewCellStyle8;
			this.columnVehicleModel.Frozen = true;
			this.columnVehicleModel.HeaderText = "Model";
			this.columnVehicleModel.Name = "columnVehicleModel";
			// 
			// columnVehicleProductionYear
			// 
			this.columnVehicleProductionYear.DataPropertyName = "VehicleProductionYear";
			dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnVehicleProductionYear.DefaultCellStyle = dataGridViewCellStyle9;
			this.columnVehicleProductionYear.HeaderText = "Rok produkcji";
			this.columnVehicleProductionYear.Name = "columnVehicleProductionYear";
			// 
			// columnVehicleType
			// 
			this.columnVehicleType.DataPropertyName = "VehicleType";
			dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnVehicleType.DefaultCellStyle = dataGridViewCellStyle10;
			this.columnVehicleType.HeaderText = "Typ pojazdu";
			this.columnVehicleType.Name = "columnVehicleType";
			// 
			// columnVehicleSubtype
			// 
			this.columnVehicleSubtype.DataPropertyName = "VehicleSubtype";
			dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnVehicleSubtype.DefaultCellStyle = dataGridViewCellStyle13;
			this.columnVehicleSubtype.HeaderText = "Podtyp pojazdu";
			this.columnVehicleSubtype.Name = "columnVehicleSubtype";
			// 
			// columnAdditionalDeviceName
			// 
			this.columnAdditionalDeviceName.DataPropertyName = "AdditionalDeviceName";
			dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnAdditionalDeviceName.DefaultCellStyle = dataGridViewCellStyle14;
			this.columnAdditionalDeviceName.HeaderText = "Urządzenie dodatkowe";
			this.columnAdditionalDeviceName.Name = "columnAdditionalDeviceName";
			// 
			// columnFuelType
			// 
			this.columnFuelType.DataPropertyName = "FuelType";
			dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnFuelType.DefaultCellStyle = dataGridViewCellStyle15;
			this.columnFuelType.HeaderText = "Rodzaj paliwa";
			this.columnFuelType.Name = "columnFuelType";
			// 
			// columnFuelMeasurementType
			// 
			this.columnFuelMeasurementType.DataPropertyName = "FuelMeasurementType";
			dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnFuelMeasurementType.DefaultCellStyle = dataGridViewCellStyle16;
			this.columnFuelMeasurementType.HeaderText = "Sposób pomiaru paliwa";
			this.columnFuelMeasurementType.Name = "columnFuelMeasurementType";
			// 
			// columnInitialMileage
			// 
			this.columnInitialMileage.DataPropertyName = "InitialMileage";
			dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle17.Format = "N1";
			dataGridViewCellStyle17.NullValue = null;
			this.columnInitialMileage.DefaultCellStyle = dataGridViewCellStyle17;
			this.columnInitialMileage.HeaderText = "Stan licznika początek";
			this.columnInitialMileage.Name = "columnInitialMileage";
			// 
			// columnFinalMileage
			// 
			this.columnFinalMileage.DataPropertyName = "FinalMileage";
			dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle18.Format = "N1";
			dataGridViewCellStyle18.NullValue = null;
			this.columnFinalMileage.DefaultCellStyle = dataGridViewCellStyle18;
			this.columnFinalMileage.HeaderText = "Stan licznika koniec";
			this.columnFinalMileage.Name = "columnFinalMileage";
			// 
			// columnDistanceTravelled
			// 
			this.columnDistanceTravelled.DataPropertyName = "DistanceTravelled";
			dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle19.Format = "N1";
			dataGridViewCellStyle19.NullValue = null;
			this.columnDistanceTravelled.DefaultCellStyle = dataGridViewCellStyle19;
			this.columnDistanceTravelled.HeaderText = "Przebieg [km]";
			this.columnDistanceTravelled.Name = "columnDistanceTravelled";
			// 
			// columnTotalOperationTime
			// 
			this.columnTotalOperationTime.DataPropertyName = "TotalOperationTimeString";
			dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnTotalOperationTime.DefaultCellStyle = dataGridViewCellStyle20;
			this.columnTotalOperationTime.HeaderText = "Czas pracy";
			this.columnTotalOperationTime.Name = "columnTotalOperationTime";
			// 
			// columnRouteTime
			// 
			this.columnRouteTime.DataPropertyName = "RouteTimeString";
			dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnRouteTime.DefaultCellStyle = dataGridViewCellStyle21;
			this.columnRouteTime.HeaderText = "Czas tras";
			this.columnRouteTime.Name = "columnRouteTime";
			// 
			// columnRouteTimePercentage
			// 
			this.columnRouteTimePercentage.DataPropertyName = "RouteTimePercentage";
			dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle22.Format = "P0";
			dataGridViewCellStyle22.NullValue = null;
			this.columnRouteTimePercentage.DefaultCellStyle = dataGridViewCellStyle22;
			this.columnRouteTimePercentage.HeaderText = "Czas tras [%]";
			this.columnRouteTimePercentage.Name = "columnRouteTimePercentage";
			// 
			// columnTotalFuelUsed
			// 
			this.columnTotalFuelUsed.DataPropertyName = "TotalFuelUsed";
			dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle23.Format = "N1";
			this.columnTotalFuelUsed.DefaultCellStyle = dataGridViewCellStyle23;
			this.columnTotalFuelUsed.HeaderText = "Zużyte paliwo łącznie [l]";
			this.columnTotalFuelUsed.Name = "columnTotalFuelUsed";
			// 
			// columnRouteFuelUsageNorm
			// 
			this.columnRouteFuelUsageNorm.DataPropertyName = "RouteFuelUsageNorm";
			dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle24.Format = "N1";
			dataGridViewCellStyle24.NullValue = null;
			this.columnRouteFuelUsageNorm.DefaultCellStyle = dataGridViewCellStyle24;
			this.columnRouteFuelUsageNorm.HeaderText = "Norma zużycia paliwa - trasy [l/100km]";
			this.columnRouteFuelUsageNorm.Name = "columnRouteFuelUsageNorm";
			// 
			// columnNormalFuelUsedForRoutes
			// 
			this.columnNormalFuelUsedForRoutes.DataPropertyName = "NormalFuelUsedForRoutes";
			dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle25.Format = "N1";
			this.columnNormalFuelUsedForRoutes.DefaultCellStyle = dataGridViewCellStyle25;
			this.columnNormalFuelUsedForRoutes.HeaderText = "Zużyte paliwo wg. normy trasy [l]";
			this.columnNormalFuelUsedForRoutes.Name = "columnNormalFuelUsedForRoutes";
			// 
			// columnActualFuelUsedForRoutes
			// 
			this.columnActualFuelUsedForRoutes.DataPropertyName = "ActualFuelUsedForRoutes";
			dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnActualFuelUsedForRoutes.DefaultCellStyle = dataGridViewCellStyle26;
			this.columnActualFuelUsedForRoutes.HeaderText = "Zużyte paliwo - trasy [l]";
			this.columnActualFuelUsedForRoutes.Name = "columnActualFuelUsedForRoutes";
			// 
			// columnAverageFuelUsedForRoutes
			// 
			this.columnAverageFuelUsedForRoutes.DataPropertyName = "AverageFuelUsedForRoutes";
			dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnAverageFuelUsedForRoutes.DefaultCellStyle = dataGridViewCellStyle27;
			this.columnAverageFuelUsedForRoutes.HeaderText = "Średnie zużycie paliwa - trasy [l/100km]";
			this.columnAverageFuelUsedForRoutes.Name = "columnAverageFuelUsedForRoutes";
			// 
			// columnAdditionalDeviceOperationTime
			// 
			this.columnAdditionalDeviceOperationTime.DataPropertyName = "AdditionalDeviceOperatingTimeString";
			dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnAdditionalDeviceOperationTime.DefaultCellStyle = dataGridViewCellStyle28;
			this.columnAdditionalDeviceOperationTime.HeaderText = "Czas pracy urządzenia dodatkowego";
			this.columnAdditionalDeviceOperationTime.Name = "columnAdditionalDeviceOperationTime";
			// 
			// columnAdditionalDeviceOperationTimePercentage
			// 
			this.columnAdditionalDeviceOperationTimePercentage.DataPropertyName = "AdditionalDeviceOperatingTimePercentage";
			dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle29.Format = "P0";
			this.columnAdditionalDeviceOperationTimePercentage.DefaultCellStyle = dataGridViewCellStyle29;
			this.columnAdditionalDeviceOperationTimePercentage.HeaderText = "Czas pracy urządzenia dodatkowego [%]";
			this.columnAdditionalDeviceOperationTimePercentage.Name = "columnAdditionalDeviceOperationTimePercentage";
			// 
			// columnAdditionalDeviceFuelUsageNorm
			// 
			this.columnAdditionalDeviceFuelUsageNorm.DataPropertyName = "AdditionalDeviceFuelUsageNorm";
			dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle30.Format = "N1";
			this.columnAdditionalDeviceFuelUsageNorm.DefaultCellStyle = dataGridViewCellStyle30;
			this.columnAdditionalDeviceFuelUsageNorm.HeaderText = "Norma zużycia paliwa - UD [l/h]";
			this.columnAdditionalDeviceFuelUsageNorm.Name = "columnAdditionalDeviceFuelUsageNorm";
			// 
			// columnNormalFuelUsedByAdditionalDevice
			// 
			this.columnNormalFuelUsedByAdditionalDevice.DataPropertyName = "NormalFuelUsedByAdditionalDevice";
			dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle31.Format = "N1";
			this.columnNormalFuelUsedByAdditionalDevice.DefaultCellStyle = dataGridViewCellStyle31;
			this.columnNormalFuelUsedByAdditionalDevice.HeaderText = "Zużyte paliwo wg. normy UD [l]";
			this.columnNormalFuelUsedByAdditionalDevice.Name = "columnNormalFuelUsedByAdditionalDevice";
			// 
			// columnActualFuelUsedByAdditionalDevice
			// 
			this.columnActualFuelUsedByAdditionalDevice.DataPropertyName = "ActualFuelUsedByAdditionalDevice";
			dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnActualFuelUsedByAdditionalDevice.DefaultCellStyle = dataGridViewCellStyle32;
			this.columnActualFuelUsedByAdditionalDevice.HeaderText = "Zużyte paliwo - UD [l]";
			this.columnActualFuelUsedByAdditionalDevice.Name = "columnActualFuelUsedByAdditionalDevice";
			// 
			// columnAverageFuelUsedByAdditionalDevice
			// 
			this.columnAverageFuelUsedByAdditionalDevice.DataPropertyName = "AverageFuelUsedByAdditionalDevice";
			dataGridViewCellStyle33.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.columnAverageFuelUsedByAdditionalDevice.DefaultCellStyle = dataGridViewCellStyle33;
			this.columnAverageFuelUsedByAdditionalDevice.HeaderText = "Średnie zużycie paliwa - UD [l/h]";
			this.columnAverageFuelUsedByAdditionalDevice.Name = "columnAverageFuelUsedByAdditionalDevice";
			// 
			// ZpdudTable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(792, 569);
			this.Controls.Add(this.Grid);
			this.Controls.Add(this.ZpdudHeader);
			this.Name = "ZpdudTable";
			this.Text = "ZpdudTable";
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			this.ContextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion
    }
}
