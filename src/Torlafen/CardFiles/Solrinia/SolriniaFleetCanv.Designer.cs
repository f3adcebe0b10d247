namespace Torlafen.CardFiles.Solrinia
{
    partial class SolriniaFleetCanv
    {
        private System.ComponentModel.IContainer components = null;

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
            this.PanelVehicles = new System.Windows.Forms.Panel();
            this.GridVehicle = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.C_UniqName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_RegistrationNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Status = new System.Windows.Forms.DataGridViewImageColumn();
            this.CMStripVehicle = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.BtnReloadData = new System.Windows.Forms.ToolStripMenuItem();
            this.PanelVehiclesFilter = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.LCountDiscard = new System.Windows.Forms.Label();
            this.ImgDiscard = new System.Windows.Forms.PictureBox();
            this.ImgAccept = new System.Windows.Forms.PictureBox();
            this.LCountAccept = new System.Windows.Forms.Label();
            this.FindVeh = new Torlafen.CardFiles.Canvas.FindVehicle();
            this.LTitleVeh = new System.Windows.Forms.Label();
            this.Splitter = new DevComponents.DotNetBar.ExpandableSplitter();
            this.PanelTransFilter = new System.Windows.Forms.Panel();
            this.BU_Help = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LLoginState = new DevComponents.DotNetBar.LabelX();
            this.LinkLogin = new System.Windows.Forms.LinkLabel();
            this.LDateTo = new System.Windows.Forms.Label();
            this.LDateFrom = new System.Windows.Forms.Label();
            this.FindTrans = new Torlafen.CardFiles.Canvas.FindVehicle();
            this.LTitleTrans = new System.Windows.Forms.Label();
            this.DateTo = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.DateFrom = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.GridTrans = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.CMStripTrans = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.BtnXML = new System.Windows.Forms.ToolStripMenuItem();
            this.LDataNone = new System.Windows.Forms.Label();
            this.C_TransStatus = new System.Windows.Forms.DataGridViewImageColumn();
            this.C_CardNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_RegNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_StationID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_City = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_EAN = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_ProductName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Amount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_JM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Price = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Group = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_Category = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_MPK = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_DataCosts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_AdditionalCosts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_VAT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.C_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PanelVehicles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.GridVehicle)).BeginInit();
            this.CMStripVehicle.SuspendLayout();
            this.PanelVehiclesFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImgDiscard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgAccept)).BeginInit();
            this.PanelTransFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DateTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridTrans)).BeginInit();
            this.CMStripTrans.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelVehicles
            // 
            this.PanelVehicles.Controls.Add(this.GridVehicle);
            this.PanelVehicles.Controls.Add(this.PanelVehiclesFilter);
            this.PanelVehicles.Dock = System.Windows.Forms.DockStyle.Left;
            this.PanelVehicles.Location = new System.Drawing.Point(0, 0);
            this.PanelVehicles.Name = "PanelVehicles";
            this.PanelVehicles.Size = new System.Drawing.Size(320, 549);
            this.PanelVehicles.TabIndex = 5;
            // 
            // GridVehicle
            // 
            this.GridVehicle.AllowUserToAddRows = false;
            this.GridVehicle.AllowUserToDeleteRows = false;
            this.GridVehicle.AllowUserToOrderColumns = true;
            this.GridVehicle.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.GridVehicle.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.GridVehicle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GridVehicle.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.GridVehicle.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.Cyan;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridVehicle.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.GridVehicle.ColumnHeadersHeight = 40;
            this.GridVehicle.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.C_UniqName,
            this.C_RegistrationNr,
            this.C_Status});
            this.GridVehicle.ContextMenuStrip = this.CMStripVehicle;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridVehicle.DefaultCellStyle = dataGridViewCellStyle3;
            this.GridVehicle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridVehicle.EnableHeadersVisualStyles = false;
            this.GridVehicle.GridColor = System.Drawing.Color.DimGray;
            this.GridVehicle.Location = new System.Drawing.Point(0, 60);
            this.GridVehicle.MultiSelect = false;
            this.GridVehicle.Name = "GridVehicle";
            this.GridVehicle.ReadOnly = true;
            this.GridVehicle.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridVehicle.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.GridVehicle.RowHeadersVisible = false;
            this.GridVehicle.RowHeadersWidth = 50;
            this.GridVehicle.RowTemplate.Height = 25;
            this.GridVehicle.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridVehicle.Size = new System.Drawing.Size(320, 489);
            this.GridVehicle.TabIndex = 1;
            this.GridVehicle.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.GridVehicle_ColumnHeaderMouseClick);
            this.GridVehicle.SelectionChanged += new System.EventHandler(this.GridVehicle_SelectionChanged);
            // 
            // C_UniqName
            // 
            this.C_UniqName.HeaderText = "Pojazd";
            this.C_UniqName.Name = "C_UniqName";
            this.C_UniqName.ReadOnly = true;
            this.C_UniqName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.C_UniqName.Width = 140;
            // 
            // C_RegistrationNr
            // 
            this.C_RegistrationNr.HeaderText = "Nr. rejestracyjny";
            this.C_RegistrationNr.Name = "C_RegistrationNr";
            this.C_RegistrationNr.ReadOnly = true;
            this.C_RegistrationNr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.C_RegistrationNr.Width = 110;
            // 
            // C_Status
            // 
            this.C_Status.HeaderText = "Status";
            this.C_Status.Name = "C_Status";
            this.C_Status.ReadOnly = true;
            this.C_Status.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.C_Status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.C_Status.Width = 50;
            // 
            // CMStripVehicle
            // 
            this.CMStripVehicle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnReloadData});
            this.CMStripVehicle.Name = "contextMenuStrip1";
            this.CMStripVehicle.Size = new System.Drawing.Size(211, 26);
            // 
            // BtnReloadData
            // 
            this.BtnReloadData.Name = "BtnReloadData";
            this.BtnReloadData.Size = new System.Drawing.Size(210, 22);
            this.BtnReloadData.Text = "Przetwórz ponownie dane";
            this.BtnReloadData.Click += new System.EventHandler(this.BtnReloadData_Click);
            // 
            // PanelVehiclesFilter
            // 
            this.PanelVehiclesFilter.BackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.PanelVehiclesFilter.Controls.Add(this.panel2);
            this.PanelVehiclesFilter.Controls.Add(this.LCountDiscard);
            this.PanelVehiclesFilter.Controls.Add(this.ImgDiscard);
            this.PanelVehiclesFilter.Controls.Add(this.ImgAccept);
            this.PanelVehiclesFilter.Controls.Add(this.LCountAccept);
            this.PanelVehiclesFilter.Controls.Add(this.FindVeh);
            this.PanelVehiclesFilter.Controls.Add(this.LTitleVeh);
            this.PanelVehiclesFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelVehiclesFilter.Location = new System.Drawing.Point(0, 0);
            this.PanelVehiclesFilter.Name = "PanelVehiclesFilter";
            this.PanelVehiclesFilter.Size = new System.Drawing.Size(320, 60);
            this.PanelVehiclesFilter.TabIndex = 5;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 59);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(320, 1);
            this.panel2.TabIndex = 212;
            // 
            // LCountDiscard
            // 
            this.LCountDiscard.Location = new System.Drawing.Point(257, 37);
            this.LCountDiscard.Name = "LCountDiscard";
            this.LCountDiscard.Size = new System.Drawing.Size(31, 13);
            this.LCountDiscard.TabIndex = 209;
            this.LCountDiscard.Text = "0";
            this.LCountDiscard.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ImgDiscard
            // 
            this.ImgDiscard.Image = global::Torlafen.CardFiles.Properties.Resources.Delete16;
            this.ImgDiscard.InitialImage = null;
            this.ImgDiscard.Location = new System.Drawing.Point(263, 16);
            this.ImgDiscard.Name = "ImgDiscard";
            this.ImgDiscard.Size = new System.Drawing.Size(20, 16);
            this.ImgDiscard.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ImgDiscard.TabIndex = 208;
            this.ImgDiscard.TabStop = false;
            // 
            // ImgAccept
            // 
            this.ImgAccept.Image = global::Torlafen.CardFiles.Properties.Resources.Accept16;
            this.ImgAccept.InitialImage = null;
            this.ImgAccept.Location = new System.Drawing.Point(226, 16);
            this.ImgAccept.Name = "ImgAccept";
            this.ImgAccept.Size = new System.Drawing.Size(20, 16);
            this.ImgAccept.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ImgAccept.TabIndex = 207;
            this.ImgAccept.TabStop = false;
            // 
            // LCountAccept
            // 
            this.LCountAccept.Location = new System.Drawing.Point(220, 37);
            this.LCountAccept.Name = "LCountAccept";
            this.LCountAccept.Size = new System.Drawing.Size(31, 13);
            this.LCountAccept.TabIndex = 205;
            this.LCountAccept.Text = "0";
            this.LCountAccept.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FindVeh
            // 
            this.FindVeh.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.FindVeh.Background = System.Drawing.Color.FromArgb(250, 250, 250);
            this.FindVeh.IsClearVisible = true;
            this.FindVeh.Location = new System.Drawing.Point(5, 29);
            this.FindVeh.MaxLength = 30;
            this.FindVeh.Name = "FindVeh";
            this.FindVeh.Size = new System.Drawing.Size(197, 25);
            this.FindVeh.TabIndex = 204;
            this.FindVeh.WatermarkText = "szukaj...";
            this.FindVeh.OnFilterTextChange += new Torlafen.CardFiles.Canvas.FindVehicle.FilterTextChangeDelegate(this.FindVeh_OnFilterTextChange);
            // 
            // LTitleVeh
            // 
            this.LTitleVeh.AutoSize = true;
            this.LTitleVeh.Location = new System.Drawing.Point(3, 4);
            this.LTitleVeh.Name = "LTitleVeh";
            this.LTitleVeh.Size = new System.Drawing.Size(77, 13);
            this.LTitleVeh.TabIndex = 203;
            this.LTitleVeh.Text = "Lista pojazdów";
            // 
            // Splitter
            // 
            this.Splitter.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.Splitter.BackColor2 = System.Drawing.Color.FromArgb(101, 147, 207);
            this.Splitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.Splitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.Splitter.ExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.Splitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.Splitter.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.Splitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.Splitter.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.Splitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.Splitter.GripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.Splitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.Splitter.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            this.Splitter.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            this.Splitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.Splitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.Splitter.HotExpandFillColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.Splitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.Splitter.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.Splitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.Splitter.HotGripDarkColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.Splitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.Splitter.HotGripLightColor = System.Drawing.Color.FromArgb(227, 239, 255);
            this.Splitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.Splitter.Location = new System.Drawing.Point(320, 0);
            this.Splitter.Name = "Splitter";
            this.Splitter.Size = new System.Drawing.Size(4, 549);
            this.Splitter.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.Splitter.TabIndex = 6;
            this.Splitter.TabStop = false;
            // 
            // PanelTransFilter
            // 
            this.PanelTransFilter.BackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.PanelTransFilter.Controls.Add(this.BU_Help);
            this.PanelTransFilter.Controls.Add(this.panel1);
            this.PanelTransFilter.Controls.Add(this.LLoginState);
            this.PanelTransFilter.Controls.Add(this.LinkLogin);
            this.PanelTransFilter.Controls.Add(this.LDateTo);
            this.PanelTransFilter.Controls.Add(this.LDateFrom);
            this.PanelTransFilter.Controls.Add(this.FindTrans);
            this.PanelTransFilter.Controls.Add(this.LTitleTrans);
            this.PanelTransFilter.Controls.Add(this.DateTo);
            this.PanelTransFilter.Controls.Add(this.DateFrom);
            this.PanelTransFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelTransFilter.Location = new System.Drawing.Point(324, 0);
            this.PanelTransFilter.Name = "PanelTransFilter";
            this.PanelTransFilter.Size = new System.Drawing.Size(703, 60);
            this.PanelTransFilter.TabIndex = 7;
            // 
            // BU_Help
            // 
            this.BU_Help.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BU_Help.Location = new System.Drawing.Point(670, 5);
            this.BU_Help.Name = "BU_Help";
            this.BU_Help.Size = new System.Drawing.Size(29, 24);
            this.BU_Help.TabIndex = 212;
            this.BU_Help.UseVisualStyleBackColor = true;
            this.BU_Help.Click += new System.EventHandler(this.BU_Help_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(200, 200, 200);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 59);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(703, 1);
            this.panel1.TabIndex = 211;
            // 
            // LLoginState
            // 
            this.LLoginState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LLoginState.BackgroundStyle.Class = "";
            this.LLoginState.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LLoginState.Location = new System.Drawing.Point(508, 9);
            this.LLoginState.Name = "LLoginState";
            this.LLoginState.Size = new System.Drawing.Size(156, 23);
            this.LLoginState.TabIndex = 210;
            // 
            // LinkLogin
            // 
            this.LinkLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LinkLogin.AutoSize = true;
            this.LinkLogin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LinkLogin.LinkColor = System.Drawing.Color.FromArgb(100, 100, 100);
            this.LinkLogin.Location = new System.Drawing.Point(505, 37);
            this.LinkLogin.Name = "LinkLogin";
            this.LinkLogin.Size = new System.Drawing.Size(112, 13);
            this.LinkLogin.TabIndex = 209;
            this.LinkLogin.TabStop = true;
            this.LinkLogin.Text = "zmień dane logowania";
            this.LinkLogin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLogin_LinkClicked);
            // 
            // LDateTo
            // 
            this.LDateTo.AutoSize = true;
            this.LDateTo.Location = new System.Drawing.Point(224, 37);
            this.LDateTo.Name = "LDateTo";
            this.LDateTo.Size = new System.Drawing.Size(22, 13);
            this.LDateTo.TabIndex = 207;
            this.LDateTo.Text = "do:";
            // 
            // LDateFrom
            // 
            this.LDateFrom.AutoSize = true;
            this.LDateFrom.Location = new System.Drawing.Point(224, 11);
            this.LDateFrom.Name = "LDateFrom";
            this.LDateFrom.Size = new System.Drawing.Size(22, 13);
            this.LDateFrom.TabIndex = 206;
            this.LDateFrom.Text = "od:";
            // 
            // FindTrans
            // 
            this.FindTrans.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.FindTrans.Background = System.Drawing.Color.FromArgb(250, 250, 250);
            this.FindTrans.IsClearVisible = true;
            this.FindTrans.Location = new System.Drawing.Point(5, 29);
            this.FindTrans.MaxLength = 30;
            this.FindTrans.Name = "FindTrans";
            this.FindTrans.Size = new System.Drawing.Size(200, 25);
            this.FindTrans.TabIndex = 205;
            this.FindTrans.WatermarkText = "szukaj...";
            this.FindTrans.OnFilterTextChange += new Torlafen.CardFiles.Canvas.FindVehicle.FilterTextChangeDelegate(this.FindTrans_OnFilterTextChange);
            // 
            // LTitleTrans
            // 
            this.LTitleTrans.AutoSize = true;
            this.LTitleTrans.Location = new System.Drawing.Point(6, 4);
            this.LTitleTrans.Name = "LTitleTrans";
            this.LTitleTrans.Size = new System.Drawing.Size(77, 13);
            this.LTitleTrans.TabIndex = 202;
            this.LTitleTrans.Text = "Lista transakcji";
            // 
            // DateTo
            // 
            this.DateTo.AllowEmptyState = false;
            this.DateTo.BackgroundStyle.BorderBottomWidth = 2;
            this.DateTo.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.DateTo.BackgroundStyle.BorderLeftWidth = 2;
            this.DateTo.BackgroundStyle.BorderRightWidth = 2;
            this.DateTo.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DateTo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateTo.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DateTo.ButtonDropDown.Visible = true;
            this.DateTo.Format = DevComponents.Editors.eDateTimePickerFormat.Short;
            this.DateTo.Location = new System.Drawing.Point(257, 34);
            this.DateTo.LockUpdateChecked = false;
            this.DateTo.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.DateTo.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DateTo.MonthCalendar.BackgroundStyle.Class = "";
            this.DateTo.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateTo.MonthCalendar.ClearButtonVisible = true;
            this.DateTo.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DateTo.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DateTo.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DateTo.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DateTo.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DateTo.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DateTo.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DateTo.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateTo.MonthCalendar.DisplayMonth = new System.DateTime(2017, 7, 1, 0, 0, 0, 0);
            this.DateTo.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DateTo.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DateTo.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.DateTo.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DateTo.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DateTo.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DateTo.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DateTo.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateTo.MonthCalendar.TodayButtonVisible = true;
            this.DateTo.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DateTo.Name = "DateTo";
            this.DateTo.Size = new System.Drawing.Size(120, 20);
            this.DateTo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DateTo.TabIndex = 201;
            this.DateTo.Value = new System.DateTime(2017, 8, 31, 16, 56, 8, 408);
            this.DateTo.ValueChanged += new System.EventHandler(this.DateTo_ValueChanged);
            // 
            // DateFrom
            // 
            this.DateFrom.AllowEmptyState = false;
            this.DateFrom.BackgroundStyle.BorderBottomWidth = 2;
            this.DateFrom.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.DateFrom.BackgroundStyle.BorderLeftWidth = 2;
            this.DateFrom.BackgroundStyle.BorderRightWidth = 2;
            this.DateFrom.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DateFrom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateFrom.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DateFrom.ButtonDropDown.Visible = true;
            this.DateFrom.Format = DevComponents.Editors.eDateTimePickerFormat.Short;
            this.DateFrom.Location = new System.Drawing.Point(257, 8);
            this.DateFrom.LockUpdateChecked = false;
            this.DateFrom.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.DateFrom.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DateFrom.MonthCalendar.BackgroundStyle.Class = "";
            this.DateFrom.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateFrom.MonthCalendar.ClearButtonVisible = true;
            this.DateFrom.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DateFrom.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DateFrom.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DateFrom.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DateFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DateFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DateFrom.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DateFrom.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateFrom.MonthCalendar.DisplayMonth = new System.DateTime(2017, 7, 1, 0, 0, 0, 0);
            this.DateFrom.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DateFrom.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DateFrom.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.DateFrom.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DateFrom.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DateFrom.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DateFrom.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DateFrom.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateFrom.MonthCalendar.TodayButtonVisible = true;
            this.DateFrom.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DateFrom.Name = "DateFrom";
            this.DateFrom.Size = new System.Drawing.Size(120, 20);
            this.DateFrom.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DateFrom.TabIndex = 200;
            this.DateFrom.Value = new System.DateTime(2017, 8, 31, 16, 54, 51, 624);
            this.DateFrom.ValueChanged += new System.EventHandler(this.DateFrom_ValueChanged);
            // 
            // GridTrans
            // 
            this.GridTrans.AllowUserToAddRows = false;
            this.GridTrans.AllowUserToDeleteRows = false;
            this.GridTrans.AllowUserToOrderColumns = true;
            this.GridTrans.AllowUserToResizeRows = false;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.GridTrans.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
            this.GridTrans.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GridTrans.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.GridTrans.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.Cyan;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridTrans.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.GridTrans.ColumnHeadersHeight = 40;
            this.GridTrans.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.C_TransStatus,
            this.C_CardNumber,
            this.C_RegNumber,
            this.C_Date,
            this.C_StationID,
            this.C_City,
            this.C_EAN,
            this.C_ProductName,
            this.C_Amount,
            this.C_JM,
            this.C_Price,
            this.C_Value,
            this.C_Group,
            this.C_Category,
            this.C_MPK,
            this.C_DataCosts,
            this.C_AdditionalCosts,
            this.C_VAT,
            this.C_ID});
            this.GridTrans.ContextMenuStrip = this.CMStripTrans;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.GridTrans.DefaultCellStyle = dataGridViewCellStyle7;
            this.GridTrans.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridTrans.EnableHeadersVisualStyles = false;
            this.GridTrans.GridColor = System.Drawing.Color.DimGray;
            this.GridTrans.Location = new System.Drawing.Point(324, 60);
            this.GridTrans.MultiSelect = false;
            this.GridTrans.Name = "GridTrans";
            this.GridTrans.ReadOnly = true;
            this.GridTrans.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.GridTrans.RowHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.GridTrans.RowHeadersVisible = false;
            this.GridTrans.RowHeadersWidth = 50;
            this.GridTrans.RowTemplate.Height = 25;
            this.GridTrans.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.GridTrans.Size = new System.Drawing.Size(703, 433);
            this.GridTrans.TabIndex = 8;
            this.GridTrans.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.GridTrans_ColumnHeaderMouseClick);
            // 
            // CMStripTrans
            // 
            this.CMStripTrans.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtnXML});
            this.CMStripTrans.Name = "CMStripTrans";
            this.CMStripTrans.Size = new System.Drawing.Size(142, 26);
            // 
            // BtnXML
            // 
            this.BtnXML.Name = "BtnXML";
            this.BtnXML.Size = new System.Drawing.Size(141, 22);
            this.BtnXML.Text = "podgląd xml";
            this.BtnXML.Click += new System.EventHandler(this.BtnXML_Click);
            // 
            // LDataNone
            // 
            this.LDataNone.BackColor = System.Drawing.Color.FromArgb(243, 243, 243);
            this.LDataNone.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.LDataNone.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(238)));
            this.LDataNone.ForeColor = System.Drawing.Color.FromArgb(150, 150, 150);
            this.LDataNone.Location = new System.Drawing.Point(324, 493);
            this.LDataNone.Name = "LDataNone";
            this.LDataNone.Size = new System.Drawing.Size(703, 56);
            this.LDataNone.TabIndex = 46;
            this.LDataNone.Text = "Brak danych w wybranym okresie czasu";
            this.LDataNone.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.LDataNone.Visible = false;
            // 
            // C_TransStatus
            // 
            this.C_TransStatus.HeaderText = "Status";
            this.C_TransStatus.Name = "C_TransStatus";
            this.C_TransStatus.ReadOnly = true;
            this.C_TransStatus.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.C_TransStatus.Width = 50;
            // 
            // C_CardNumber
            // 
            this.C_CardNumber.HeaderText = "Numer karty";
            this.C_CardNumber.Name = "C_CardNumber";
            this.C_CardNumber.ReadOnly = true;
            // 
            // C_RegNumber
            // 
            this.C_RegNumber.HeaderText = "Numer rejestracyjny";
            this.C_RegNumber.Name = "C_RegNumber";
            this.C_RegNumber.ReadOnly = true;
            // 
            // C_Date
            // 
            this.C_Date.HeaderText = "Data transakcji";
            this.C_Date.Name = "C_Date";
            this.C_Date.ReadOnly = true;
            // 
            // C_StationID
            // 
            this.C_StationID.HeaderText = "ID stacji";
            this.C_StationID.Name = "C_StationID";
            this.C_StationID.ReadOnly = true;
            // 
            // C_City
            // 
            this.C_City.HeaderText = "Miejscowość";
            this.C_City.Name = "C_City";
            this.C_City.ReadOnly = true;
            // 
            // C_EAN
            // 
            this.C_EAN.HeaderText = "EAN";
            this.C_EAN.Name = "C_EAN";
            this.C_EAN.ReadOnly = true;
            // 
            // C_ProductName
            // 
            this.C_ProductName.HeaderText = "Nazwa produktu";
            this.C_ProductName.Name = "C_ProductName";
            this.C_ProductName.ReadOnly = true;
            // 
            // C_Amount
            // 
            this.C_Amount.HeaderText = "Pobrana ilość";
            this.C_Amount.Name = "C_Amount";
            this.C_Amount.ReadOnly = true;
            this.C_Amount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // C_JM
            // 
            this.C_JM.HeaderText = "Jednostka";
            this.C_JM.Name = "C_JM";
            this.C_JM.ReadOnly = true;
            this.C_JM.Visible = false;
            // 
            // C_Price
            // 
            this.C_Price.HeaderText = "Cena";
            this.C_Price.Name = "C_Price";
            this.C_Price.ReadOnly = true;
            // 
            // C_Value
            // 
            dataGridViewCellStyle9.Format = "N4";
            dataGridViewCellStyle9.NullValue = null;
            this.C_Value.DefaultCellStyle = dataGridViewCellStyle9;
            this.C_Value.HeaderText = "Wartość";
            this.C_Value.Name = "C_Value";
            this.C_Value.ReadOnly = true;
            // 
            // C_Group
            // 
            this.C_Group.HeaderText = "Grupa produktu";
            this.C_Group.Name = "C_Group";
            this.C_Group.ReadOnly = true;
            // 
            // C_Category
            // 
            this.C_Category.HeaderText = "Kategoria pojazdu";
            this.C_Category.Name = "C_Category";
            this.C_Category.ReadOnly = true;
            // 
            // C_MPK
            // 
            this.C_MPK.HeaderText = "MPK";
            this.C_MPK.Name = "C_MPK";
            this.C_MPK.ReadOnly = true;
            // 
            // C_DataCosts
            // 
            this.C_DataCosts.HeaderText = "Dane kosztowe";
            this.C_DataCosts.Name = "C_DataCosts";
            this.C_DataCosts.ReadOnly = true;
            // 
            // C_AdditionalCosts
            // 
            this.C_AdditionalCosts.HeaderText = "Dane dodatkowe";
            this.C_AdditionalCosts.Name = "C_AdditionalCosts";
            this.C_AdditionalCosts.ReadOnly = true;
            // 
            // C_VAT
            // 
            this.C_VAT.HeaderText = "VAT";
            this.C_VAT.Name = "C_VAT";
            this.C_VAT.ReadOnly = true;
            // 
            // C_ID
            // 
            this.C_ID.HeaderText = "ID";
            this.C_ID.Name = "C_ID";
            this.C_ID.ReadOnly = true;
            // 
            // SolriniaFleetCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GridTrans);
            this.Controls.Add(this.LDataNone);
            this.Controls.Add(this.PanelTransFilter);
            this.Controls.Add(this.Splitter);
            this.Controls.Add(this.PanelVehicles);
            this.DoubleBuffered = true;
            this.Name = "SolriniaFleetCanv";
            this.Size = new System.Drawing.Size(1027, 549);
            this.PanelVehicles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.GridVehicle)).EndInit();
            this.CMStripVehicle.ResumeLayout(false);
            this.PanelVehiclesFilter.ResumeLayout(false);
            this.PanelVehiclesFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImgDiscard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImgAccept)).EndInit();
            this.PanelTransFilter.ResumeLayout(false);
            this.PanelTransFilter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DateTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GridTrans)).EndInit();
            this.CMStripTrans.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel PanelVehicles;
        private DevComponents.DotNetBar.Controls.DataGridViewX GridVehicle;
        private System.Windows.Forms.Panel PanelVehiclesFilter;
        private DevComponents.DotNetBar.ExpandableSplitter Splitter;
        private System.Windows.Forms.Panel PanelTransFilter;
        private DevComponents.DotNetBar.Controls.DataGridViewX GridTrans;
        public DevComponents.Editors.DateTimeAdv.DateTimeInput DateFrom;
        private System.Windows.Forms.Label LTitleVeh;
        private System.Windows.Forms.Label LTitleTrans;
        public DevComponents.Editors.DateTimeAdv.DateTimeInput DateTo;
        private Torlafen.CardFiles.Canvas.FindVehicle FindVeh;
        private Torlafen.CardFiles.Canvas.FindVehicle FindTrans;
        private System.Windows.Forms.Label LDateTo;
        private System.Windows.Forms.Label LDateFrom;
        private System.Windows.Forms.PictureBox ImgAccept;
        private System.Windows.Forms.Label LCountAccept;
        private System.Windows.Forms.PictureBox ImgDiscard;
        private System.Windows.Forms.LinkLabel LinkLogin;
        private System.Windows.Forms.Label LCountDiscard;
        private DevComponents.DotNetBar.LabelX LLoginState;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_UniqName;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_RegistrationNr;
        private System.Windows.Forms.DataGridViewImageColumn C_Status;
        private System.Windows.Forms.ContextMenuStrip CMStripVehicle;
        private System.Windows.Forms.ToolStripMenuItem BtnReloadData;
        private System.Windows.Forms.ContextMenuStrip CMStripTrans;
        private System.Windows.Forms.ToolStripMenuItem BtnXML;
        private System.Windows.Forms.Label LDataNone;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button BU_Help;
        private System.Windows.Forms.DataGridViewImageColumn C_TransStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_CardNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_RegNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_Date;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_StationID;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_City;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_EAN;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_ProductName;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_Amount;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_JM;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_Price;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_Group;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_Category;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_MPK;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_DataCosts;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_AdditionalCosts;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_VAT;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_ID;
    }
}
