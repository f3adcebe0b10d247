namespace Torlafen.RoutePlanning
{
    partial class FDocDetails
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FDocDetails));
            this.panelEx6 = new DevComponents.DotNetBar.PanelEx();
            this.TBDestArea = new System.Windows.Forms.TextBox();
            this.TBSendDate = new System.Windows.Forms.TextBox();
            this.TBState = new System.Windows.Forms.TextBox();
            this.LabelDestArea = new System.Windows.Forms.Label();
            this.LabelSendDate = new System.Windows.Forms.Label();
            this.LabelState = new System.Windows.Forms.Label();
            this.TBNr = new System.Windows.Forms.TextBox();
            this.TBDestText = new System.Windows.Forms.TextBox();
            this.TBDoDate = new System.Windows.Forms.TextBox();
            this.LabelDestText = new System.Windows.Forms.Label();
            this.LabelNr = new System.Windows.Forms.Label();
            this.LabelDoDate = new System.Windows.Forms.Label();
            this.TBID = new System.Windows.Forms.TextBox();
            this.TBValue = new System.Windows.Forms.TextBox();
            this.LabelValue = new System.Windows.Forms.Label();
            this.LabelID = new System.Windows.Forms.Label();
            this.Button_OK = new DevComponents.DotNetBar.ButtonX();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.bevelLine2 = new Torlafen.Kernel.BevelLine();
            this.LVAreasC = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.logoTTsmall1 = new Torlafen.Kernel.LogoTTsmall();
            this.TBPostCodeC = new System.Windows.Forms.TextBox();
            this.TBWarningsC = new System.Windows.Forms.TextBox();
            this.TBPhoneC = new System.Windows.Forms.TextBox();
            this.LabelPostCodeC = new System.Windows.Forms.Label();
            this.LabelWarningsC = new System.Windows.Forms.Label();
            this.LabelPhoneC = new System.Windows.Forms.Label();
            this.TBName2C = new System.Windows.Forms.TextBox();
            this.TBFromToC = new System.Windows.Forms.TextBox();
            this.TBStreetC = new System.Windows.Forms.TextBox();
            this.TBCityC = new System.Windows.Forms.TextBox();
            this.LabelAreasC = new System.Windows.Forms.Label();
            this.LabelFromToC = new System.Windows.Forms.Label();
            this.LabelName2C = new System.Windows.Forms.Label();
            this.LabelStreetC = new System.Windows.Forms.Label();
            this.LabelCityC = new System.Windows.Forms.Label();
            this.TBIDC = new System.Windows.Forms.TextBox();
            this.TBName1C = new System.Windows.Forms.TextBox();
            this.LabelName1C = new System.Windows.Forms.Label();
            this.LabelIDC = new System.Windows.Forms.Label();
            this.BLineInfo2 = new Torlafen.Kernel.BevelLine();
            this.BLineInfo1 = new Torlafen.Kernel.BevelLine();
            this.panelEx6.SuspendLayout();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoTTsmall1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelEx6
            // 
            this.panelEx6.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx6.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx6.Controls.Add(this.TBDestArea);
            this.panelEx6.Controls.Add(this.TBSendDate);
            this.panelEx6.Controls.Add(this.TBState);
            this.panelEx6.Controls.Add(this.LabelDestArea);
            this.panelEx6.Controls.Add(this.LabelSendDate);
            this.panelEx6.Controls.Add(this.LabelState);
            this.panelEx6.Controls.Add(this.TBNr);
            this.panelEx6.Controls.Add(this.TBDestText);
            this.panelEx6.Controls.Add(this.TBDoDate);
            this.panelEx6.Controls.Add(this.LabelDestText);
            this.panelEx6.Controls.Add(this.LabelNr);
            this.panelEx6.Controls.Add(this.LabelDoDate);
            this.panelEx6.Controls.Add(this.TBID);
            this.panelEx6.Controls.Add(this.TBValue);
            this.panelEx6.Controls.Add(this.LabelValue);
            this.panelEx6.Controls.Add(this.LabelID);
            this.panelEx6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx6.Location = new System.Drawing.Point(0, 22);
            this.panelEx6.Name = "panelEx6";
            this.panelEx6.Size = new System.Drawing.Size(665, 146);
            this.panelEx6.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx6.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx6.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx6.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx6.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx6.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx6.Style.GradientAngle = 90;
            this.panelEx6.TabIndex = 160;
            // 
            // TBDestArea
            // 
            this.TBDestArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBDestArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBDestArea.Location = new System.Drawing.Point(113, 102);
            this.TBDestArea.Name = "TBDestArea";
            this.TBDestArea.ReadOnly = true;
            this.TBDestArea.Size = new System.Drawing.Size(512, 20);
            this.TBDestArea.TabIndex = 197;
            this.TBDestArea.TabStop = false;
            // 
            // TBSendDate
            // 
            this.TBSendDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBSendDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBSendDate.Location = new System.Drawing.Point(421, 56);
            this.TBSendDate.Name = "TBSendDate";
            this.TBSendDate.ReadOnly = true;
            this.TBSendDate.Size = new System.Drawing.Size(204, 20);
            this.TBSendDate.TabIndex = 197;
            this.TBSendDate.TabStop = false;
            this.TBSendDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TBState
            // 
            this.TBState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBState.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBState.Location = new System.Drawing.Point(421, 33);
            this.TBState.Name = "TBState";
            this.TBState.ReadOnly = true;
            this.TBState.Size = new System.Drawing.Size(204, 20);
            this.TBState.TabIndex = 197;
            this.TBState.TabStop = false;
            this.TBState.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelDestArea
            // 
            this.LabelDestArea.Location = new System.Drawing.Point(7, 102);
            this.LabelDestArea.Name = "LabelDestArea";
            this.LabelDestArea.Size = new System.Drawing.Size(100, 13);
            this.LabelDestArea.TabIndex = 198;
            this.LabelDestArea.Text = "Miejsce dostawy";
            this.LabelDestArea.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelSendDate
            // 
            this.LabelSendDate.Location = new System.Drawing.Point(305, 59);
            this.LabelSendDate.Name = "LabelSendDate";
            this.LabelSendDate.Size = new System.Drawing.Size(113, 13);
            this.LabelSendDate.TabIndex = 198;
            this.LabelSendDate.Text = "Data wysłania";
            this.LabelSendDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelState
            // 
            this.LabelState.Location = new System.Drawing.Point(305, 37);
            this.LabelState.Name = "LabelState";
            this.LabelState.Size = new System.Drawing.Size(113, 13);
            this.LabelState.TabIndex = 198;
            this.LabelState.Text = "Stan realizacji";
            this.LabelState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBNr
            // 
            this.TBNr.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBNr.Location = new System.Drawing.Point(113, 33);
            this.TBNr.Name = "TBNr";
            this.TBNr.ReadOnly = true;
            this.TBNr.Size = new System.Drawing.Size(181, 20);
            this.TBNr.TabIndex = 195;
            this.TBNr.TabStop = false;
            this.TBNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TBDestText
            // 
            this.TBDestText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBDestText.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBDestText.Location = new System.Drawing.Point(113, 79);
            this.TBDestText.Name = "TBDestText";
            this.TBDestText.ReadOnly = true;
            this.TBDestText.Size = new System.Drawing.Size(512, 20);
            this.TBDestText.TabIndex = 195;
            this.TBDestText.TabStop = false;
            // 
            // TBDoDate
            // 
            this.TBDoDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBDoDate.Location = new System.Drawing.Point(113, 56);
            this.TBDoDate.Name = "TBDoDate";
            this.TBDoDate.ReadOnly = true;
            this.TBDoDate.Size = new System.Drawing.Size(181, 20);
            this.TBDoDate.TabIndex = 195;
            this.TBDoDate.TabStop = false;
            this.TBDoDate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelDestText
            // 
            this.LabelDestText.Location = new System.Drawing.Point(7, 82);
            this.LabelDestText.Name = "LabelDestText";
            this.LabelDestText.Size = new System.Drawing.Size(100, 13);
            this.LabelDestText.TabIndex = 196;
            this.LabelDestText.Text = "Info";
            this.LabelDestText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelNr
            // 
            this.LabelNr.Location = new System.Drawing.Point(7, 37);
            this.LabelNr.Name = "LabelNr";
            this.LabelNr.Size = new System.Drawing.Size(100, 13);
            this.LabelNr.TabIndex = 196;
            this.LabelNr.Text = "Numer";
            this.LabelNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelDoDate
            // 
            this.LabelDoDate.Location = new System.Drawing.Point(7, 59);
            this.LabelDoDate.Name = "LabelDoDate";
            this.LabelDoDate.Size = new System.Drawing.Size(100, 13);
            this.LabelDoDate.TabIndex = 196;
            this.LabelDoDate.Text = "Data wystawienia";
            this.LabelDoDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBID
            // 
            this.TBID.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBID.Location = new System.Drawing.Point(113, 10);
            this.TBID.Name = "TBID";
            this.TBID.ReadOnly = true;
            this.TBID.Size = new System.Drawing.Size(181, 20);
            this.TBID.TabIndex = 194;
            this.TBID.TabStop = false;
            this.TBID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TBValue
            // 
            this.TBValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBValue.Location = new System.Drawing.Point(421, 10);
            this.TBValue.Name = "TBValue";
            this.TBValue.ReadOnly = true;
            this.TBValue.Size = new System.Drawing.Size(204, 20);
            this.TBValue.TabIndex = 191;
            this.TBValue.TabStop = false;
            this.TBValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelValue
            // 
            this.LabelValue.Location = new System.Drawing.Point(305, 13);
            this.LabelValue.Name = "LabelValue";
            this.LabelValue.Size = new System.Drawing.Size(113, 13);
            this.LabelValue.TabIndex = 193;
            this.LabelValue.Text = "Kwota";
            this.LabelValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelID
            // 
            this.LabelID.Location = new System.Drawing.Point(7, 13);
            this.LabelID.Name = "LabelID";
            this.LabelID.Size = new System.Drawing.Size(100, 13);
            this.LabelID.TabIndex = 192;
            this.LabelID.Text = "ID";
            this.LabelID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Button_OK
            // 
            this.Button_OK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.Button_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.Button_OK.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.Button_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Button_OK.Location = new System.Drawing.Point(582, 218);
            this.Button_OK.Name = "Button_OK";
            this.Button_OK.Size = new System.Drawing.Size(75, 23);
            this.Button_OK.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.Button_OK.TabIndex = 162;
            this.Button_OK.Text = "&OK";
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.bevelLine2);
            this.panelEx1.Controls.Add(this.LVAreasC);
            this.panelEx1.Controls.Add(this.logoTTsmall1);
            this.panelEx1.Controls.Add(this.Button_OK);
            this.panelEx1.Controls.Add(this.TBPostCodeC);
            this.panelEx1.Controls.Add(this.TBWarningsC);
            this.panelEx1.Controls.Add(this.TBPhoneC);
            this.panelEx1.Controls.Add(this.LabelPostCodeC);
            this.panelEx1.Controls.Add(this.LabelWarningsC);
            this.panelEx1.Controls.Add(this.LabelPhoneC);
            this.panelEx1.Controls.Add(this.TBName2C);
            this.panelEx1.Controls.Add(this.TBFromToC);
            this.panelEx1.Controls.Add(this.TBStreetC);
            this.panelEx1.Controls.Add(this.TBCityC);
            this.panelEx1.Controls.Add(this.LabelAreasC);
            this.panelEx1.Controls.Add(this.LabelFromToC);
            this.panelEx1.Controls.Add(this.LabelName2C);
            this.panelEx1.Controls.Add(this.LabelStreetC);
            this.panelEx1.Controls.Add(this.LabelCityC);
            this.panelEx1.Controls.Add(this.TBIDC);
            this.panelEx1.Controls.Add(this.TBName1C);
            this.panelEx1.Controls.Add(this.LabelName1C);
            this.panelEx1.Controls.Add(this.LabelIDC);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx1.Location = new System.Drawing.Point(0, 190);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(665, 255);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 165;
            // 
            // bevelLine2
            // 
            this.bevelLine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bevelLine2.Angle = 90;
            this.bevelLine2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine2.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine2.Location = new System.Drawing.Point(3, 201);
            this.bevelLine2.Name = "bevelLine2";
            this.bevelLine2.Size = new System.Drawing.Size(665, 13);
            this.bevelLine2.TabIndex = 165;
            // 
            // LVAreasC
            // 
            this.LVAreasC.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LVAreasC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.LVAreasC.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.LVAreasC.FullRowSelect = true;
            this.LVAreasC.GridLines = true;
            this.LVAreasC.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.LVAreasC.Location = new System.Drawing.Point(113, 126);
            this.LVAreasC.MultiSelect = false;
            this.LVAreasC.Name = "LVAreasC";
            this.LVAreasC.Size = new System.Drawing.Size(512, 69);
            this.LVAreasC.TabIndex = 212;
            this.LVAreasC.UseCompatibleStateImageBehavior = false;
            this.LVAreasC.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Width = 300;
            // 
            // columnHeader3
            // 
            this.columnHeader3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader3.Width = 53;
            // 
            // logoTTsmall1
            // 
            this.logoTTsmall1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.logoTTsmall1.Image = ((System.Drawing.Image)(resources.GetObject("logoTTsmall1.Image")));
            this.logoTTsmall1.Location = new System.Drawing.Point(10, 214);
            this.logoTTsmall1.Name = "logoTTsmall1";
            this.logoTTsmall1.Size = new System.Drawing.Size(117, 29);
            this.logoTTsmall1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.logoTTsmall1.TabIndex = 163;
            this.logoTTsmall1.TabStop = false;
            // 
            // TBPostCodeC
            // 
            this.TBPostCodeC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBPostCodeC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBPostCodeC.Location = new System.Drawing.Point(421, 57);
            this.TBPostCodeC.Name = "TBPostCodeC";
            this.TBPostCodeC.ReadOnly = true;
            this.TBPostCodeC.Size = new System.Drawing.Size(204, 20);
            this.TBPostCodeC.TabIndex = 208;
            this.TBPostCodeC.TabStop = false;
            // 
            // TBWarningsC
            // 
            this.TBWarningsC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBWarningsC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBWarningsC.Location = new System.Drawing.Point(421, 102);
            this.TBWarningsC.Name = "TBWarningsC";
            this.TBWarningsC.ReadOnly = true;
            this.TBWarningsC.Size = new System.Drawing.Size(204, 20);
            this.TBWarningsC.TabIndex = 207;
            this.TBWarningsC.TabStop = false;
            // 
            // TBPhoneC
            // 
            this.TBPhoneC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBPhoneC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBPhoneC.Location = new System.Drawing.Point(421, 79);
            this.TBPhoneC.Name = "TBPhoneC";
            this.TBPhoneC.ReadOnly = true;
            this.TBPhoneC.Size = new System.Drawing.Size(204, 20);
            this.TBPhoneC.TabIndex = 207;
            this.TBPhoneC.TabStop = false;
            // 
            // LabelPostCodeC
            // 
            this.LabelPostCodeC.Location = new System.Drawing.Point(305, 60);
            this.LabelPostCodeC.Name = "LabelPostCodeC";
            this.LabelPostCodeC.Size = new System.Drawing.Size(113, 13);
            this.LabelPostCodeC.TabIndex = 210;
            this.LabelPostCodeC.Text = "Kod pocztowy";
            this.LabelPostCodeC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelWarningsC
            // 
            this.LabelWarningsC.Location = new System.Drawing.Point(305, 106);
            this.LabelWarningsC.Name = "LabelWarningsC";
            this.LabelWarningsC.Size = new System.Drawing.Size(113, 13);
            this.LabelWarningsC.TabIndex = 209;
            this.LabelWarningsC.Text = "Uwagi";
            this.LabelWarningsC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelPhoneC
            // 
            this.LabelPhoneC.Location = new System.Drawing.Point(305, 83);
            this.LabelPhoneC.Name = "LabelPhoneC";
            this.LabelPhoneC.Size = new System.Drawing.Size(113, 13);
            this.LabelPhoneC.TabIndex = 209;
            this.LabelPhoneC.Text = "Telefon";
            this.LabelPhoneC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBName2C
            // 
            this.TBName2C.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBName2C.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBName2C.Location = new System.Drawing.Point(113, 34);
            this.TBName2C.Name = "TBName2C";
            this.TBName2C.ReadOnly = true;
            this.TBName2C.Size = new System.Drawing.Size(512, 20);
            this.TBName2C.TabIndex = 204;
            this.TBName2C.TabStop = false;
            // 
            // TBFromToC
            // 
            this.TBFromToC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBFromToC.Location = new System.Drawing.Point(113, 102);
            this.TBFromToC.Name = "TBFromToC";
            this.TBFromToC.ReadOnly = true;
            this.TBFromToC.Size = new System.Drawing.Size(181, 20);
            this.TBFromToC.TabIndex = 203;
            this.TBFromToC.TabStop = false;
            // 
            // TBStreetC
            // 
            this.TBStreetC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBStreetC.Location = new System.Drawing.Point(113, 79);
            this.TBStreetC.Name = "TBStreetC";
            this.TBStreetC.ReadOnly = true;
            this.TBStreetC.Size = new System.Drawing.Size(181, 20);
            this.TBStreetC.TabIndex = 203;
            this.TBStreetC.TabStop = false;
            // 
            // TBCityC
            // 
            this.TBCityC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBCityC.Location = new System.Drawing.Point(113, 57);
            this.TBCityC.Name = "TBCityC";
            this.TBCityC.ReadOnly = true;
            this.TBCityC.Size = new System.Drawing.Size(181, 20);
            this.TBCityC.TabIndex = 203;
            this.TBCityC.TabStop = false;
            // 
            // LabelAreasC
            // 
            this.LabelAreasC.Location = new System.Drawing.Point(7, 126);
            this.LabelAreasC.Name = "LabelAreasC";
            this.LabelAreasC.Size = new System.Drawing.Size(100, 13);
            this.LabelAreasC.TabIndex = 205;
            this.LabelAreasC.Text = "Obszary";
            this.LabelAreasC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelFromToC
            // 
            this.LabelFromToC.Location = new System.Drawing.Point(7, 106);
            this.LabelFromToC.Name = "LabelFromToC";
            this.LabelFromToC.Size = new System.Drawing.Size(100, 13);
            this.LabelFromToC.TabIndex = 205;
            this.LabelFromToC.Text = "Godz. otwarcia";
            this.LabelFromToC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelName2C
            // 
            this.LabelName2C.Location = new System.Drawing.Point(7, 38);
            this.LabelName2C.Name = "LabelName2C";
            this.LabelName2C.Size = new System.Drawing.Size(100, 13);
            this.LabelName2C.TabIndex = 206;
            this.LabelName2C.Text = "Nazwa dł.";
            this.LabelName2C.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelStreetC
            // 
            this.LabelStreetC.Location = new System.Drawing.Point(7, 83);
            this.LabelStreetC.Name = "LabelStreetC";
            this.LabelStreetC.Size = new System.Drawing.Size(100, 13);
            this.LabelStreetC.TabIndex = 205;
            this.LabelStreetC.Text = "Ulica";
            this.LabelStreetC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelCityC
            // 
            this.LabelCityC.Location = new System.Drawing.Point(7, 60);
            this.LabelCityC.Name = "LabelCityC";
            this.LabelCityC.Size = new System.Drawing.Size(100, 13);
            this.LabelCityC.TabIndex = 205;
            this.LabelCityC.Text = "Miasto";
            this.LabelCityC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBIDC
            // 
            this.TBIDC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBIDC.Location = new System.Drawing.Point(113, 11);
            this.TBIDC.Name = "TBIDC";
            this.TBIDC.ReadOnly = true;
            this.TBIDC.Size = new System.Drawing.Size(181, 20);
            this.TBIDC.TabIndex = 202;
            this.TBIDC.TabStop = false;
            this.TBIDC.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TBName1C
            // 
            this.TBName1C.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBName1C.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBName1C.Location = new System.Drawing.Point(421, 11);
            this.TBName1C.Name = "TBName1C";
            this.TBName1C.ReadOnly = true;
            this.TBName1C.Size = new System.Drawing.Size(204, 20);
            this.TBName1C.TabIndex = 199;
            this.TBName1C.TabStop = false;
            // 
            // LabelName1C
            // 
            this.LabelName1C.Location = new System.Drawing.Point(305, 14);
            this.LabelName1C.Name = "LabelName1C";
            this.LabelName1C.Size = new System.Drawing.Size(113, 13);
            this.LabelName1C.TabIndex = 201;
            this.LabelName1C.Text = "Nazwa kr.";
            this.LabelName1C.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelIDC
            // 
            this.LabelIDC.Location = new System.Drawing.Point(7, 14);
            this.LabelIDC.Name = "LabelIDC";
            this.LabelIDC.Size = new System.Drawing.Size(100, 13);
            this.LabelIDC.TabIndex = 200;
            this.LabelIDC.Text = "ID";
            this.LabelIDC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BLineInfo2
            // 
            this.BLineInfo2.Angle = 90;
            this.BLineInfo2.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLineInfo2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineInfo2.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineInfo2.Location = new System.Drawing.Point(0, 168);
            this.BLineInfo2.Name = "BLineInfo2";
            this.BLineInfo2.Size = new System.Drawing.Size(665, 22);
            this.BLineInfo2.TabIndex = 164;
            this.BLineInfo2.Text = "Kontrahent";
            // 
            // BLineInfo1
            // 
            this.BLineInfo1.Angle = 90;
            this.BLineInfo1.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLineInfo1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineInfo1.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineInfo1.Location = new System.Drawing.Point(0, 0);
            this.BLineInfo1.Name = "BLineInfo1";
            this.BLineInfo1.Size = new System.Drawing.Size(665, 22);
            this.BLineInfo1.TabIndex = 159;
            this.BLineInfo1.Text = "Dokument";
            // 
            // FDocDetails
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(665, 445);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.BLineInfo2);
            this.Controls.Add(this.panelEx6);
            this.Controls.Add(this.BLineInfo1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FDocDetails";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Szczegóły dokumentu i kontrahenta";
            this.panelEx6.ResumeLayout(false);
            this.panelEx6.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoTTsmall1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.PanelEx panelEx6;
        private System.Windows.Forms.TextBox TBSendDate;
        private System.Windows.Forms.TextBox TBState;
        private System.Windows.Forms.Label LabelSendDate;
        private System.Windows.Forms.Label LabelState;
        private System.Windows.Forms.TextBox TBNr;
        private System.Windows.Forms.TextBox TBDoDate;
        private System.Windows.Forms.Label LabelNr;
        private System.Windows.Forms.Label LabelDoDate;
        private System.Windows.Forms.TextBox TBID;
        private System.Windows.Forms.TextBox TBValue;
        private System.Windows.Forms.Label LabelValue;
        private System.Windows.Forms.Label LabelID;
        private Torlafen.Kernel.BevelLine BLineInfo1;
        private Torlafen.Kernel.LogoTTsmall logoTTsmall1;
        private DevComponents.DotNetBar.ButtonX Button_OK;
        private Torlafen.Kernel.BevelLine BLineInfo2;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private Torlafen.Kernel.BevelLine bevelLine2;
        private System.Windows.Forms.TextBox TBDestArea;
        private System.Windows.Forms.Label LabelDestArea;
        private System.Windows.Forms.TextBox TBDestText;
        private System.Windows.Forms.Label LabelDestText;
        private System.Windows.Forms.TextBox TBPostCodeC;
        private System.Windows.Forms.TextBox TBPhoneC;
        private System.Windows.Forms.Label LabelPostCodeC;
        private System.Windows.Forms.Label LabelPhoneC;
        private System.Windows.Forms.TextBox TBName2C;
        private System.Windows.Forms.TextBox TBCityC;
        private System.Windows.Forms.Label LabelName2C;
        private System.Windows.Forms.Label LabelCityC;
        private System.Windows.Forms.TextBox TBIDC;
        private System.Windows.Forms.TextBox TBName1C;
        private System.Windows.Forms.Label LabelName1C;
        private System.Windows.Forms.Label LabelIDC;
        private System.Windows.Forms.TextBox TBStreetC;
        private System.Windows.Forms.Label LabelStreetC;
        private System.Windows.Forms.TextBox TBWarningsC;
        private System.Windows.Forms.Label LabelWarningsC;
        private System.Windows.Forms.TextBox TBFromToC;
        private System.Windows.Forms.Label LabelFromToC;
        private System.Windows.Forms.ListView LVAreasC;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Label LabelAreasC;
    }
}
