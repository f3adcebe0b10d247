namespace Torlafen.Service
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using DevComponents.AdvTree;
    using DevComponents.DotNetBar;
    using DevComponents.DotNetBar.Controls;
    using DevComponents.Editors;
    using DevComponents.Schedule;
    using DevComponents.Tree;

    partial class EventAggregParams
	{
		#region Zmienne generowane przez kreator formularzy

		/// <summary>
		/// Wymagana zmienna projektanta. 
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		/// <summary>
		/// Wymagana metoda dla obsługi projektanta 
		/// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventAggregParams));
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.ToolBar = new DevComponents.DotNetBar.Bar();
            this.CBTreeUnits = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            this.BItemAddNew = new DevComponents.DotNetBar.ButtonItem();
            this.BItemAddCopy = new DevComponents.DotNetBar.ButtonItem();
            this.BItemEdit = new DevComponents.DotNetBar.ButtonItem();
            this.BItemRecalc = new DevComponents.DotNetBar.ButtonItem();
            this.BItemDel = new DevComponents.DotNetBar.ButtonItem();
            this.BItemHelp = new DevComponents.DotNetBar.ButtonItem();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.VehiclesList = new Torlafen.CommonComp.MObjectList();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TBoxFilter = new System.Windows.Forms.TextBox();
            this.LabelSearch = new System.Windows.Forms.Label();
            this.expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.TBoxEventThreshold = new System.Windows.Forms.TextBox();
            this.LabelEventThreshold = new System.Windows.Forms.Label();
            this.TBoxEventAggSign = new System.Windows.Forms.TextBox();
            this.LabelEventAggSign = new System.Windows.Forms.Label();
            this.BLineEventAggParams = new Torlafen.Kernel.BevelLine();
            this.BtnEditAggreg = new System.Windows.Forms.Button();
            this.TBoxAggregEnd = new System.Windows.Forms.TextBox();
            this.LabelAggregEnd = new System.Windows.Forms.Label();
            this.LabelEventThresholdUnit = new System.Windows.Forms.Label();
            this.ChBoxAggregActive = new System.Windows.Forms.CheckBox();
            this.CBoxAggregations = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.LabelAggregStart = new System.Windows.Forms.Label();
            this.CBoxAggregValue = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.LabelAggregValue = new System.Windows.Forms.Label();
            this.BtnEditParams = new System.Windows.Forms.Button();
            this.TBoxParameter = new System.Windows.Forms.TextBox();
            this.LabelParameter = new System.Windows.Forms.Label();
            this.BLineEventAggregation = new Torlafen.Kernel.BevelLine();
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).BeginInit();
            this.ToolBar.SuspendLayout();
            this.panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).BeginInit();
            this.panel1.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(180, 24);
            // 
            // ToolBar
            // 
            this.ToolBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.ToolBar.AntiAlias = true;
            this.ToolBar.Controls.Add(this.CBTreeUnits);
            this.ToolBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.controlContainerItem1,
            this.BItemAddNew,
            this.BItemAddCopy,
            this.BItemEdit,
            this.BItemRecalc,
            this.BItemDel,
            this.BItemHelp});
            this.ToolBar.Location = new System.Drawing.Point(0, 0);
            this.ToolBar.Name = "ToolBar";
            this.ToolBar.RoundCorners = false;
            this.ToolBar.Size = new System.Drawing.Size(925, 27);
            this.ToolBar.Stretch = true;
            this.ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ToolBar.TabIndex = 1;
            this.ToolBar.TabStop = false;
            this.ToolBar.Text = "bar1";
            // 
            // CBTreeUnits
            // 
            this.CBTreeUnits.BackColor = System.Drawing.SystemColors.Window;
            this.CBTreeUnits.BackgroundStyle.Class = "TextBoxBorder";
            this.CBTreeUnits.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CBTreeUnits.ButtonDropDown.Visible = true;
            this.CBTreeUnits.ImageIndex = 0;
            this.CBTreeUnits.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.CBTreeUnits.Location = new System.Drawing.Point(3, 2);
            this.CBTreeUnits.Name = "CBTreeUnits";
            this.CBTreeUnits.SelectedUnit = null;
            this.CBTreeUnits.SelectedUnitId = -1;
            this.CBTreeUnits.Size = new System.Drawing.Size(220, 22);
            this.CBTreeUnits.TabIndex = 10003;
            this.CBTreeUnits.WatermarkFont = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.CBTreeUnits.WatermarkText = " Jednostka organizacyjna";
            this.CBTreeUnits.SelectionChanged += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.OnOrgUnitChanged);
            // 
            // controlContainerItem1
            // 
            this.controlContainerItem1.AllowItemResize = false;
            this.controlContainerItem1.Control = this.CBTreeUnits;
            this.controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            this.controlContainerItem1.Name = "controlContainerItem1";
            // 
            // BItemAddNew
            // 
            this.BItemAddNew.BeginGroup = true;
            this.BItemAddNew.Image = global::Torlafen.Service.Properties.Resources.FStatus16;
            this.BItemAddNew.Name = "BItemAddNew";
            this.BItemAddNew.Click += new System.EventHandler(this.OnBtnAddNewClick);
            // 
            // BItemAddCopy
            // 
            this.BItemAddCopy.Image = global::Torlafen.Service.Properties.Resources.FStatus16;
            this.BItemAddCopy.Name = "BItemAddCopy";
            this.BItemAddCopy.Click += new System.EventHandler(this.OnBtnAddCopyClick);
            // 
            // BItemEdit
            // 
            this.BItemEdit.Image = global::Torlafen.Service.Properties.Resources.FStatus16;
            this.BItemEdit.Name = "BItemEdit";
            this.BItemEdit.Click += new System.EventHandler(this.OnBtnEditClick);
            // 
            // BItemRecalc
            // 
            this.BItemRecalc.Image = global::Torlafen.Service.Properties.Resources.FStatus16;
            this.BItemRecalc.Name = "BItemRecalc";
            this.BItemRecalc.Click += new System.EventHandler(this.OnBtnRecalcClick);
            // 
            // BItemDel
            // 
            this.BItemDel.Image = global::Torlafen.Service.Properties.Resources.FStatus16;
            this.BItemDel.Name = "BItemDel";
            this.BItemDel.Click += new System.EventHandler(this.OnBtnDelClick);
            // 
            // BItemHelp
            // 
            this.BItemHelp.Image = ((System.Drawing.Image)(resources.GetObject("BItemHelp.Image")));
            this.BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.BItemHelp.Name = "BItemHelp";
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx1.Controls.Add(this.VehiclesList);
            this.panelEx1.Controls.Add(this.panel1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelEx1.Location = new System.Drawing.Point(0, 27);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(229, 482);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 111;
            // 
            // VehiclesList
            // 
            this.VehiclesList.AlternatingRowColor = System.Drawing.Color.FromArgb(((int)(((byte)(225)))), ((int)(((byte)(238)))), ((int)(((byte)(255)))));
            this.VehiclesList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.VehiclesList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VehiclesList.EnableWordWrap = true;
            this.VehiclesList.FullRowSelect = true;
            this.VehiclesList.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.VehiclesList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.VehiclesList.Location = new System.Drawing.Point(0, 0);
            this.VehiclesList.Name = "VehiclesList";
            this.VehiclesList.SelectedVehicle = -1;
            this.VehiclesList.ShowArchived = false;
            this.VehiclesList.Size = new System.Drawing.Size(229, 454);
            this.VehiclesList.TabIndex = 6;
            this.VehiclesList.Text = "mObjectList1";
            this.VehiclesList.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.VehiclesList.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.VehiclesList.SelectionChanged += new XPTable.Events.SelectionEventHandler(this.OnVechicleChanged);
            this.VehiclesList.ShowCarerMO = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TBoxFilter);
            this.panel1.Controls.Add(this.LabelSearch);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 454);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(229, 28);
            this.panel1.TabIndex = 5;
            // 
            // TBoxFilter
            // 
            this.TBoxFilter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxFilter.BackColor = System.Drawing.SystemColors.Window;
            this.TBoxFilter.Location = new System.Drawing.Point(53, 4);
            this.TBoxFilter.Name = "TBoxFilter";
            this.TBoxFilter.Size = new System.Drawing.Size(175, 20);
            this.TBoxFilter.TabIndex = 1;
            this.TBoxFilter.TextChanged += new System.EventHandler(this.OnFilterTextChanged);
            // 
            // LabelSearch
            // 
            this.LabelSearch.AutoSize = true;
            this.LabelSearch.Location = new System.Drawing.Point(5, 7);
            this.LabelSearch.Name = "LabelSearch";
            this.LabelSearch.Size = new System.Drawing.Size(42, 13);
            this.LabelSearch.TabIndex = 0;
            this.LabelSearch.Text = "Szukaj:";
            // 
            // expandableSplitter1
            // 
            this.expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.expandableSplitter1.Location = new System.Drawing.Point(229, 27);
            this.expandableSplitter1.Name = "expandableSplitter1";
            this.expandableSplitter1.Size = new System.Drawing.Size(5, 482);
            this.expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.expandableSplitter1.TabIndex = 112;
            this.expandableSplitter1.TabStop = false;
            // 
            // panelEx2
            // 
            this.panelEx2.AutoScroll = true;
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.panelEx2.Controls.Add(this.TBoxEventThreshold);
            this.panelEx2.Controls.Add(this.LabelEventThreshold);
            this.panelEx2.Controls.Add(this.TBoxEventAggSign);
            this.panelEx2.Controls.Add(this.LabelEventAggSign);
            this.panelEx2.Controls.Add(this.BLineEventAggParams);
            this.panelEx2.Controls.Add(this.BtnEditAggreg);
            this.panelEx2.Controls.Add(this.TBoxAggregEnd);
            this.panelEx2.Controls.Add(this.LabelAggregEnd);
            this.panelEx2.Controls.Add(this.LabelEventThresholdUnit);
            this.panelEx2.Controls.Add(this.ChBoxAggregActive);
            this.panelEx2.Controls.Add(this.CBoxAggregations);
            this.panelEx2.Controls.Add(this.LabelAggregStart);
            this.panelEx2.Controls.Add(this.CBoxAggregValue);
            this.panelEx2.Controls.Add(this.LabelAggregValue);
            this.panelEx2.Controls.Add(this.BtnEditParams);
            this.panelEx2.Controls.Add(this.TBoxParameter);
            this.panelEx2.Controls.Add(this.LabelParameter);
            this.panelEx2.Controls.Add(this.BLineEventAggregation);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx2.Location = new System.Drawing.Point(234, 27);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(691, 482);
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx2.Style.GradientAngle = 90;
            this.panelEx2.TabIndex = 113;
            // 
            // TBoxEventThreshold
            // 
            this.TBoxEventThreshold.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxEventThreshold.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxEventThreshold.Location = new System.Drawing.Point(170, 202);
            this.TBoxEventThreshold.MaxLength = 50;
            this.TBoxEventThreshold.MinimumSize = new System.Drawing.Size(50, 4);
            this.TBoxEventThreshold.Name = "TBoxEventThreshold";
            this.TBoxEventThreshold.ReadOnly = true;
            this.TBoxEventThreshold.Size = new System.Drawing.Size(160, 20);
            this.TBoxEventThreshold.TabIndex = 247;
            this.TBoxEventThreshold.TabStop = false;
            // 
            // LabelEventThreshold
            // 
            this.LabelEventThreshold.Location = new System.Drawing.Point(29, 199);
            this.LabelEventThreshold.Name = "LabelEventThreshold";
            this.LabelEventThreshold.Size = new System.Drawing.Size(133, 23);
            this.LabelEventThreshold.TabIndex = 248;
            this.LabelEventThreshold.Text = "-Wartość progowa";
            this.LabelEventThreshold.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxEventAggSign
            // 
            this.TBoxEventAggSign.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxEventAggSign.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxEventAggSign.Location = new System.Drawing.Point(170, 174);
            this.TBoxEventAggSign.MaxLength = 50;
            this.TBoxEventAggSign.MinimumSize = new System.Drawing.Size(50, 4);
            this.TBoxEventAggSign.Name = "TBoxEventAggSign";
            this.TBoxEventAggSign.ReadOnly = true;
            this.TBoxEventAggSign.Size = new System.Drawing.Size(160, 20);
            this.TBoxEventAggSign.TabIndex = 244;
            this.TBoxEventAggSign.TabStop = false;
            // 
            // LabelEventAggSign
            // 
            this.LabelEventAggSign.Location = new System.Drawing.Point(29, 171);
            this.LabelEventAggSign.Name = "LabelEventAggSign";
            this.LabelEventAggSign.Size = new System.Drawing.Size(133, 23);
            this.LabelEventAggSign.TabIndex = 245;
            this.LabelEventAggSign.Text = "-Znak agregacji";
            this.LabelEventAggSign.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BLineEventAggParams
            // 
            this.BLineEventAggParams.Angle = 90;
            this.BLineEventAggParams.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineEventAggParams.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineEventAggParams.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineEventAggParams.Location = new System.Drawing.Point(6, 116);
            this.BLineEventAggParams.Name = "BLineEventAggParams";
            this.BLineEventAggParams.Size = new System.Drawing.Size(673, 18);
            this.BLineEventAggParams.TabIndex = 243;
            this.BLineEventAggParams.Text = "-Parametry";
            // 
            // BtnEditAggreg
            // 
            this.BtnEditAggreg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditAggreg.Location = new System.Drawing.Point(653, 30);
            this.BtnEditAggreg.Name = "BtnEditAggreg";
            this.BtnEditAggreg.Size = new System.Drawing.Size(26, 23);
            this.BtnEditAggreg.TabIndex = 242;
            this.BtnEditAggreg.Tag = "";
            this.BtnEditAggreg.UseVisualStyleBackColor = true;
            this.BtnEditAggreg.Click += new System.EventHandler(this.OnBtnEditSectionClick);
            // 
            // TBoxAggregEnd
            // 
            this.TBoxAggregEnd.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxAggregEnd.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxAggregEnd.Location = new System.Drawing.Point(466, 60);
            this.TBoxAggregEnd.MaxLength = 50;
            this.TBoxAggregEnd.MinimumSize = new System.Drawing.Size(50, 4);
            this.TBoxAggregEnd.Name = "TBoxAggregEnd";
            this.TBoxAggregEnd.ReadOnly = true;
            this.TBoxAggregEnd.Size = new System.Drawing.Size(142, 20);
            this.TBoxAggregEnd.TabIndex = 240;
            this.TBoxAggregEnd.TabStop = false;
            this.TBoxAggregEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelAggregEnd
            // 
            this.LabelAggregEnd.Location = new System.Drawing.Point(352, 58);
            this.LabelAggregEnd.Name = "LabelAggregEnd";
            this.LabelAggregEnd.Size = new System.Drawing.Size(108, 23);
            this.LabelAggregEnd.TabIndex = 241;
            this.LabelAggregEnd.Text = "-Koniec agregacji";
            this.LabelAggregEnd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelEventThresholdUnit
            // 
            this.LabelEventThresholdUnit.Location = new System.Drawing.Point(352, 199);
            this.LabelEventThresholdUnit.Name = "LabelEventThresholdUnit";
            this.LabelEventThresholdUnit.Size = new System.Drawing.Size(55, 23);
            this.LabelEventThresholdUnit.TabIndex = 170;
            this.LabelEventThresholdUnit.Text = "[l]";
            this.LabelEventThresholdUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ChBoxAggregActive
            // 
            this.ChBoxAggregActive.AutoSize = true;
            this.ChBoxAggregActive.Enabled = false;
            this.ChBoxAggregActive.Location = new System.Drawing.Point(170, 89);
            this.ChBoxAggregActive.Name = "ChBoxAggregActive";
            this.ChBoxAggregActive.Size = new System.Drawing.Size(120, 17);
            this.ChBoxAggregActive.TabIndex = 167;
            this.ChBoxAggregActive.Text = "-Agregacja aktywna";
            this.ChBoxAggregActive.UseVisualStyleBackColor = true;
            // 
            // CBoxAggregations
            // 
            this.CBoxAggregations.DisplayMember = "Text";
            this.CBoxAggregations.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxAggregations.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxAggregations.FormattingEnabled = true;
            this.CBoxAggregations.ItemHeight = 14;
            this.CBoxAggregations.Location = new System.Drawing.Point(170, 61);
            this.CBoxAggregations.Name = "CBoxAggregations";
            this.CBoxAggregations.Size = new System.Drawing.Size(160, 20);
            this.CBoxAggregations.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxAggregations.TabIndex = 166;
            this.CBoxAggregations.SelectedIndexChanged += new System.EventHandler(this.OnAggregationChanged);
            // 
            // LabelAggregStart
            // 
            this.LabelAggregStart.Location = new System.Drawing.Point(21, 58);
            this.LabelAggregStart.Name = "LabelAggregStart";
            this.LabelAggregStart.Size = new System.Drawing.Size(143, 23);
            this.LabelAggregStart.TabIndex = 165;
            this.LabelAggregStart.Text = "-Data agregacji";
            this.LabelAggregStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxAggregValue
            // 
            this.CBoxAggregValue.DisplayMember = "Text";
            this.CBoxAggregValue.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxAggregValue.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxAggregValue.FormattingEnabled = true;
            this.CBoxAggregValue.ItemHeight = 14;
            this.CBoxAggregValue.Location = new System.Drawing.Point(170, 35);
            this.CBoxAggregValue.Name = "CBoxAggregValue";
            this.CBoxAggregValue.Size = new System.Drawing.Size(160, 20);
            this.CBoxAggregValue.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxAggregValue.TabIndex = 163;
            this.CBoxAggregValue.SelectedIndexChanged += new System.EventHandler(this.OnAggregationValueChanged);
            // 
            // LabelAggregValue
            // 
            this.LabelAggregValue.Location = new System.Drawing.Point(21, 32);
            this.LabelAggregValue.Name = "LabelAggregValue";
            this.LabelAggregValue.Size = new System.Drawing.Size(143, 23);
            this.LabelAggregValue.TabIndex = 162;
            this.LabelAggregValue.Text = "-Wartość agregowana";
            this.LabelAggregValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BtnEditParams
            // 
            this.BtnEditParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEditParams.Location = new System.Drawing.Point(653, 146);
            this.BtnEditParams.Name = "BtnEditParams";
            this.BtnEditParams.Size = new System.Drawing.Size(26, 23);
            this.BtnEditParams.TabIndex = 155;
            this.BtnEditParams.Tag = "";
            this.BtnEditParams.UseVisualStyleBackColor = true;
            this.BtnEditParams.Click += new System.EventHandler(this.OnBtnEditSectionClick);
            // 
            // TBoxParameter
            // 
            this.TBoxParameter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
            this.TBoxParameter.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxParameter.Location = new System.Drawing.Point(170, 146);
            this.TBoxParameter.MaxLength = 50;
            this.TBoxParameter.MinimumSize = new System.Drawing.Size(50, 4);
            this.TBoxParameter.Name = "TBoxParameter";
            this.TBoxParameter.ReadOnly = true;
            this.TBoxParameter.Size = new System.Drawing.Size(160, 20);
            this.TBoxParameter.TabIndex = 156;
            this.TBoxParameter.TabStop = false;
            // 
            // LabelParameter
            // 
            this.LabelParameter.Location = new System.Drawing.Point(29, 143);
            this.LabelParameter.Name = "LabelParameter";
            this.LabelParameter.Size = new System.Drawing.Size(133, 23);
            this.LabelParameter.TabIndex = 157;
            this.LabelParameter.Text = "-Parametr monitorowany";
            this.LabelParameter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // BLineEventAggregation
            // 
            this.BLineEventAggregation.Angle = 90;
            this.BLineEventAggregation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineEventAggregation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineEventAggregation.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineEventAggregation.Location = new System.Drawing.Point(6, 6);
            this.BLineEventAggregation.Name = "BLineEventAggregation";
            this.BLineEventAggregation.Size = new System.Drawing.Size(673, 18);
            this.BLineEventAggregation.TabIndex = 148;
            this.BLineEventAggregation.Text = "-Agregacje zdarzeń";
            // 
            // EventAggregParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(925, 509);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.expandableSplitter1);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.ToolBar);
            this.Name = "EventAggregParams";
            this.Text = "EventAggregParams";
            ((System.ComponentModel.ISupportInitialize)(this.ToolBar)).EndInit();
            this.ToolBar.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.VehiclesList)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelEx2.ResumeLayout(false);
            this.panelEx2.PerformLayout();
            this.ResumeLayout(false);

        }

		#endregion

        protected DevComponents.DotNetBar.SuperTooltip Tooltips;
        private DevComponents.DotNetBar.Bar ToolBar;
        private Torlafen.CommonComp.ComboTreeUnits CBTreeUnits;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
        private DevComponents.DotNetBar.ButtonItem BItemAddNew;
        private DevComponents.DotNetBar.ButtonItem BItemAddCopy;
        private DevComponents.DotNetBar.ButtonItem BItemEdit;
        private DevComponents.DotNetBar.ButtonItem BItemRecalc;
        private DevComponents.DotNetBar.ButtonItem BItemDel;
        private DevComponents.DotNetBar.ButtonItem BItemHelp;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private Torlafen.CommonComp.MObjectList VehiclesList;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox TBoxFilter;
        private System.Windows.Forms.Label LabelSearch;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
        private DevComponents.DotNetBar.PanelEx panelEx2;
        private System.Windows.Forms.Button BtnEditAggreg;
        private System.Windows.Forms.TextBox TBoxAggregEnd;
        private System.Windows.Forms.Label LabelAggregEnd;
        private System.Windows.Forms.CheckBox ChBoxAggregActive;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxAggregations;
        private System.Windows.Forms.Label LabelAggregStart;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxAggregValue;
        private System.Windows.Forms.Label LabelAggregValue;
        private System.Windows.Forms.Button BtnEditParams;
        private System.Windows.Forms.TextBox TBoxParameter;
        private System.Windows.Forms.Label LabelParameter;
        private Torlafen.Kernel.BevelLine BLineEventAggregation;
        private Torlafen.Kernel.BevelLine BLineEventAggParams;
        private System.Windows.Forms.TextBox TBoxEventThreshold;
        private System.Windows.Forms.Label LabelEventThreshold;
        private System.Windows.Forms.TextBox TBoxEventAggSign;
        private System.Windows.Forms.Label LabelEventAggSign;
        private System.Windows.Forms.Label LabelEventThresholdUnit;
	}

}
