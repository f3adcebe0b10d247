namespace Torlafen.Maps
{
    partial class FormLayersPanel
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLayersPanel));
            this.NameChB = new System.Windows.Forms.CheckBox();
            this.FrameChB = new System.Windows.Forms.CheckBox();
            this.DescChB = new System.Windows.Forms.CheckBox();
            this.LayersLV = new System.Windows.Forms.ListView();
            this.ColHeaderLayerName = new System.Windows.Forms.ColumnHeader();
            this.ColHeaderLayerDesc = new System.Windows.Forms.ColumnHeader();
            this.ContextPopMenuLayers = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CheckAllLayMI = new System.Windows.Forms.ToolStripMenuItem();
            this.UnCheckAllLayMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DelLayMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DelAllLayMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowLayerOnMapMI = new System.Windows.Forms.ToolStripMenuItem();
            this.OneColorMI = new System.Windows.Forms.ToolStripMenuItem();
            this.MultiColorMI = new System.Windows.Forms.ToolStripMenuItem();
            this.AnimationMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ObjectsLV = new System.Windows.Forms.ListView();
            this.ColHeader1 = new System.Windows.Forms.ColumnHeader();
            this.ColHeaderColor = new System.Windows.Forms.ColumnHeader();
            this.ColHeaderObjName = new System.Windows.Forms.ColumnHeader();
            this.ColHeaderObjDesc = new System.Windows.Forms.ColumnHeader();
            this.ContextPopMenuObjects = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CheckAllObjMI = new System.Windows.Forms.ToolStripMenuItem();
            this.UnCheckAllObjMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DelObjMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DelAllObjMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowObjectOnMapMI = new System.Windows.Forms.ToolStripMenuItem();
            this.AnimMI = new System.Windows.Forms.ToolStripMenuItem();
            this.RouteBeginingMI = new System.Windows.Forms.ToolStripMenuItem();
            this.RouteEndMI = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ParkingChB = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BLLayers = new Torlafen.Kernel.BevelLine();
            this.BackPanel = new DevComponents.DotNetBar.PanelEx();
            this.ExpandableSplitter2 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.panel3 = new System.Windows.Forms.Panel();
            this.BLObjects = new Torlafen.Kernel.BevelLine();
            this.panel4 = new System.Windows.Forms.Panel();
            this.BLShowFrames = new Torlafen.Kernel.BevelLine();
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip();
            this.NrParkingChB = new System.Windows.Forms.CheckBox();
            this.ContextPopMenuLayers.SuspendLayout();
            this.ContextPopMenuObjects.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.BackPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // NameChB
            // 
            this.NameChB.AutoSize = true;
            this.NameChB.Checked = true;
            this.NameChB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.NameChB.Location = new System.Drawing.Point(123, 9);
            this.NameChB.Name = "NameChB";
            this.NameChB.Size = new System.Drawing.Size(104, 17);
            this.NameChB.TabIndex = 0;
            this.NameChB.Text = "Nazwy obiektów";
            this.NameChB.UseVisualStyleBackColor = true;
            this.NameChB.Visible = false;
            // 
            // FrameChB
            // 
            this.FrameChB.AutoSize = true;
            this.FrameChB.Checked = true;
            this.FrameChB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.FrameChB.Location = new System.Drawing.Point(12, 9);
            this.FrameChB.Name = "FrameChB";
            this.FrameChB.Size = new System.Drawing.Size(60, 17);
            this.FrameChB.TabIndex = 2;
            this.FrameChB.Text = "Ramka";
            this.FrameChB.UseVisualStyleBackColor = true;
            // 
            // DescChB
            // 
            this.DescChB.AutoSize = true;
            this.DescChB.Checked = true;
            this.DescChB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DescChB.Location = new System.Drawing.Point(108, 9);
            this.DescChB.Name = "DescChB";
            this.DescChB.Size = new System.Drawing.Size(93, 17);
            this.DescChB.TabIndex = 1;
            this.DescChB.Text = "Opis obiektów";
            this.DescChB.UseVisualStyleBackColor = true;
            // 
            // LayersLV
            // 
            this.LayersLV.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.LayersLV.BackColor = System.Drawing.Color.White;
            this.LayersLV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LayersLV.CheckBoxes = true;
            this.LayersLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColHeaderLayerName,
            this.ColHeaderLayerDesc});
            this.LayersLV.ContextMenuStrip = this.ContextPopMenuLayers;
            this.LayersLV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayersLV.ForeColor = System.Drawing.Color.Black;
            this.LayersLV.FullRowSelect = true;
            this.LayersLV.GridLines = true;
            this.LayersLV.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.LayersLV.HideSelection = false;
            this.LayersLV.LabelEdit = true;
            this.LayersLV.Location = new System.Drawing.Point(0, 18);
            this.LayersLV.MultiSelect = false;
            this.LayersLV.Name = "LayersLV";
            this.LayersLV.ShowGroups = false;
            this.LayersLV.Size = new System.Drawing.Size(322, 132);
            this.LayersLV.TabIndex = 25;
            this.LayersLV.UseCompatibleStateImageBehavior = false;
            this.LayersLV.View = System.Windows.Forms.View.Details;
            this.LayersLV.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.LayersLV_ItemChecked);
            this.LayersLV.SelectedIndexChanged += new System.EventHandler(this.LayersLV_SelectedIndexChanged);
            // 
            // ColHeaderLayerName
            // 
            this.ColHeaderLayerName.Text = "Nazwa";
            this.ColHeaderLayerName.Width = 116;
            // 
            // ColHeaderLayerDesc
            // 
            this.ColHeaderLayerDesc.Text = "Opis";
            this.ColHeaderLayerDesc.Width = 130;
            // 
            // ContextPopMenuLayers
            // 
            this.ContextPopMenuLayers.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CheckAllLayMI,
            this.UnCheckAllLayMI,
            this.DelLayMI,
            this.DelAllLayMI,
            this.ShowLayerOnMapMI,
            this.OneColorMI,
            this.MultiColorMI,
            this.AnimationMI});
            this.ContextPopMenuLayers.Name = "ContextMenu";
            this.ContextPopMenuLayers.Size = new System.Drawing.Size(230, 180);
            // 
            // CheckAllLayMI
            // 
            this.CheckAllLayMI.Image = ((System.Drawing.Image)(resources.GetObject("CheckAllLayMI.Image")));
            this.CheckAllLayMI.Name = "CheckAllLayMI";
            this.CheckAllLayMI.Size = new System.Drawing.Size(229, 22);
            this.CheckAllLayMI.Text = "---Zaznacz wszystkie";
            this.CheckAllLayMI.Click += new System.EventHandler(this.CheckAllLayMI_Click);
            // 
            // UnCheckAllLayMI
            // 
            this.UnCheckAllLayMI.Image = ((System.Drawing.Image)(resources.GetObject("UnCheckAllLayMI.Image")));
            this.UnCheckAllLayMI.Name = "UnCheckAllLayMI";
            this.UnCheckAllLayMI.Size = new System.Drawing.Size(229, 22);
            this.UnCheckAllLayMI.Text = "---Odznacz wszystkie";
            this.UnCheckAllLayMI.Click += new System.EventHandler(this.UnCheckAllLayMI_Click);
            // 
            // DelLayMI
            // 
            this.DelLayMI.Image = ((System.Drawing.Image)(resources.GetObject("DelLayMI.Image")));
            this.DelLayMI.Name = "DelLayMI";
            this.DelLayMI.Size = new System.Drawing.Size(229, 22);
            this.DelLayMI.Text = "---Usuń";
            this.DelLayMI.Click += new System.EventHandler(this.DelLayMI_Click);
            // 
            // DelAllLayMI
            // 
            this.DelAllLayMI.Image = ((System.Drawing.Image)(resources.GetObject("DelAllLayMI.Image")));
            this.DelAllLayMI.Name = "DelAllLayMI";
            this.DelAllLayMI.Size = new System.Drawing.Size(229, 22);
            this.DelAllLayMI.Text = "---Usuń wszystkie";
            this.DelAllLayMI.Click += new System.EventHandler(this.DelAllLayMI_Click);
            // 
            // ShowLayerOnMapMI
            // 
            this.ShowLayerOnMapMI.Image = ((System.Drawing.Image)(resources.GetObject("ShowLayerOnMapMI.Image")));
            this.ShowLayerOnMapMI.Name = "ShowLayerOnMapMI";
            this.ShowLayerOnMapMI.Size = new System.Drawing.Size(229, 22);
            this.ShowLayerOnMapMI.Text = "---Pokaz na mapie";
            this.ShowLayerOnMapMI.Click += new System.EventHandler(this.ShowLayerOnMapMI_Click);
            // 
            // OneColorMI
            // 
            this.OneColorMI.Image = ((System.Drawing.Image)(resources.GetObject("OneColorMI.Image")));
            this.OneColorMI.Name = "OneColorMI";
            this.OneColorMI.Size = new System.Drawing.Size(229, 22);
            this.OneColorMI.Text = "---Jeden kolor dla warstwy";
            this.OneColorMI.Click += new System.EventHandler(this.OneColorMI_Click);
            // 
            // MultiColorMI
            // 
            this.MultiColorMI.Image = ((System.Drawing.Image)(resources.GetObject("MultiColorMI.Image")));
            this.MultiColorMI.Name = "MultiColorMI";
            this.MultiColorMI.Size = new System.Drawing.Size(229, 22);
            this.MultiColorMI.Text = "---Wiele kolorów dla warstwy";
            this.MultiColorMI.Click += new System.EventHandler(this.MultiColorMI_Click);
            // 
            // AnimationMI
            // 
            this.AnimationMI.Image = ((System.Drawing.Image)(resources.GetObject("AnimationMI.Image")));
            this.AnimationMI.Name = "AnimationMI";
            this.AnimationMI.Size = new System.Drawing.Size(229, 22);
            this.AnimationMI.Text = "Animacja";
            this.AnimationMI.Click += new System.EventHandler(this.AnimationMI_Click);
            // 
            // ObjectsLV
            // 
            this.ObjectsLV.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.ObjectsLV.BackColor = System.Drawing.Color.White;
            this.ObjectsLV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ObjectsLV.CheckBoxes = true;
            this.ObjectsLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColHeader1,
            this.ColHeaderColor,
            this.ColHeaderObjName,
            this.ColHeaderObjDesc});
            this.ObjectsLV.ContextMenuStrip = this.ContextPopMenuObjects;
            this.ObjectsLV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ObjectsLV.ForeColor = System.Drawing.Color.Black;
            this.ObjectsLV.FullRowSelect = true;
            this.ObjectsLV.GridLines = true;
            this.ObjectsLV.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.ObjectsLV.HideSelection = false;
            this.ObjectsLV.LabelEdit = true;
            this.ObjectsLV.Location = new System.Drawing.Point(0, 36);
            this.ObjectsLV.MultiSelect = false;
            this.ObjectsLV.Name = "ObjectsLV";
            this.ObjectsLV.ShowGroups = false;
            this.ObjectsLV.Size = new System.Drawing.Size(322, 255);
            this.ObjectsLV.TabIndex = 26;
            this.ObjectsLV.UseCompatibleStateImageBehavior = false;
            this.ObjectsLV.View = System.Windows.Forms.View.Details;
            this.ObjectsLV.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.ObjectsLV_ItemChecked);
            this.ObjectsLV.SelectedIndexChanged += new System.EventHandler(this.ObjectsLV_SelectedIndexChanged);
            // 
            // ColHeader1
            // 
            this.ColHeader1.Text = "";
            this.ColHeader1.Width = 22;
            // 
            // ColHeaderColor
            // 
            this.ColHeaderColor.Text = "";
            this.ColHeaderColor.Width = 18;
            // 
            // ColHeaderObjName
            // 
            this.ColHeaderObjName.Text = "Nazwa";
            this.ColHeaderObjName.Width = 116;
            // 
            // ColHeaderObjDesc
            // 
            this.ColHeaderObjDesc.Text = "Opis";
            this.ColHeaderObjDesc.Width = 130;
            // 
            // ContextPopMenuObjects
            // 
            this.ContextPopMenuObjects.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CheckAllObjMI,
            this.UnCheckAllObjMI,
            this.DelObjMI,
            this.DelAllObjMI,
            this.ShowObjectOnMapMI,
            this.AnimMI,
            this.RouteBeginingMI,
            this.RouteEndMI});
            this.ContextPopMenuObjects.Name = "ContextMenu";
            this.ContextPopMenuObjects.Size = new System.Drawing.Size(187, 180);
            this.ContextPopMenuObjects.Opening += new System.ComponentModel.CancelEventHandler(this.ContextPopMenuObjects_Opening);
            // 
            // CheckAllObjMI
            // 
            this.CheckAllObjMI.Image = ((System.Drawing.Image)(resources.GetObject("CheckAllObjMI.Image")));
            this.CheckAllObjMI.Name = "CheckAllObjMI";
            this.CheckAllObjMI.Size = new System.Drawing.Size(186, 22);
            this.CheckAllObjMI.Text = "---Zaznacz wszystkie";
            this.CheckAllObjMI.Click += new System.EventHandler(this.CheckAllObjMI_Click);
            // 
            // UnCheckAllObjMI
            // 
            this.UnCheckAllObjMI.Image = ((System.Drawing.Image)(resources.GetObject("UnCheckAllObjMI.Image")));
            this.UnCheckAllObjMI.Name = "UnCheckAllObjMI";
            this.UnCheckAllObjMI.Size = new System.Drawing.Size(186, 22);
            this.UnCheckAllObjMI.Text = "---Odznacz wszystkie";
            this.UnCheckAllObjMI.Click += new System.EventHandler(this.UnCheckAllObjMI_Click);
            // 
            // DelObjMI
            // 
            this.DelObjMI.Image = ((System.Drawing.Image)(resources.GetObject("DelObjMI.Image")));
            this.DelObjMI.Name = "DelObjMI";
            this.DelObjMI.Size = new System.Drawing.Size(186, 22);
            this.DelObjMI.Text = "---Usuń";
            this.DelObjMI.Click += new System.EventHandler(this.DelObjMI_Click);
            // 
            // DelAllObjMI
            // 
            this.DelAllObjMI.Image = ((System.Drawing.Image)(resources.GetObject("DelAllObjMI.Image")));
            this.DelAllObjMI.Name = "DelAllObjMI";
            this.DelAllObjMI.Size = new System.Drawing.Size(186, 22);
            this.DelAllObjMI.Text = "---Usuń wszystkie";
            this.DelAllObjMI.Click += new System.EventHandler(this.DelAllObjMI_Click);
            // 
            // ShowObjectOnMapMI
            // 
            this.ShowObjectOnMapMI.Image = ((System.Drawing.Image)(resources.GetObject("ShowObjectOnMapMI.Image")));
            this.ShowObjectOnMapMI.Name = "ShowObjectOnMapMI";
            this.ShowObjectOnMapMI.Size = new System.Drawing.Size(186, 22);
            this.ShowObjectOnMapMI.Text = "---Pokaż na mapie";
            this.ShowObjectOnMapMI.Click += new System.EventHandler(this.ShowObjectOnMapMI_Click);
            // 
            // AnimMI
            // 
            this.AnimMI.Image = ((System.Drawing.Image)(resources.GetObject("AnimMI.Image")));
            this.AnimMI.Name = "AnimMI";
            this.AnimMI.Size = new System.Drawing.Size(186, 22);
            this.AnimMI.Text = "Animacja trasy";
            this.AnimMI.Click += new System.EventHandler(this.animacjaTrasyToolStripMenuItem_Click);
            // 
            // RouteBeginingMI
            // 
            this.RouteBeginingMI.Image = ((System.Drawing.Image)(resources.GetObject("RouteBeginingMI.Image")));
            this.RouteBeginingMI.Name = "RouteBeginingMI";
            this.RouteBeginingMI.Size = new System.Drawing.Size(186, 22);
            this.RouteBeginingMI.Text = "---Początek trasy";
            this.RouteBeginingMI.Click += new System.EventHandler(this.RouteBeginingMI_Click);
            // 
            // RouteEndMI
            // 
            this.RouteEndMI.Image = ((System.Drawing.Image)(resources.GetObject("RouteEndMI.Image")));
            this.RouteEndMI.Name = "RouteEndMI";
            this.RouteEndMI.Size = new System.Drawing.Size(186, 22);
            this.RouteEndMI.Text = "---Koniec trasy";
            this.RouteEndMI.Click += new System.EventHandler(this.RouteEndMI_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.NrParkingChB);
            this.panel1.Controls.Add(this.ParkingChB);
            this.panel1.Controls.Add(this.FrameChB);
            this.panel1.Controls.Add(this.DescChB);
            this.panel1.Controls.Add(this.NameChB);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(322, 46);
            this.panel1.TabIndex = 52;
            // 
            // ParkingChB
            // 
            this.ParkingChB.AutoSize = true;
            this.ParkingChB.Checked = true;
            this.ParkingChB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ParkingChB.Location = new System.Drawing.Point(12, 25);
            this.ParkingChB.Name = "ParkingChB";
            this.ParkingChB.Size = new System.Drawing.Size(55, 17);
            this.ParkingChB.TabIndex = 3;
            this.ParkingChB.Text = "Postój";
            this.ParkingChB.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.LayersLV);
            this.panel2.Controls.Add(this.BLLayers);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 64);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(322, 150);
            this.panel2.TabIndex = 53;
            // 
            // BLLayers
            // 
            this.BLLayers.Angle = 90;
            this.BLLayers.BackColor = System.Drawing.Color.Transparent;
            this.BLLayers.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLLayers.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLLayers.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLLayers.Location = new System.Drawing.Point(0, 0);
            this.BLLayers.Name = "BLLayers";
            this.BLLayers.Size = new System.Drawing.Size(322, 18);
            this.BLLayers.TabIndex = 51;
            this.BLLayers.Text = "---Warstwy";
            // 
            // BackPanel
            // 
            this.BackPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.BackPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BackPanel.Controls.Add(this.ExpandableSplitter2);
            this.BackPanel.Controls.Add(this.panel3);
            this.BackPanel.Controls.Add(this.panel2);
            this.BackPanel.Controls.Add(this.panel1);
            this.BackPanel.Controls.Add(this.BLShowFrames);
            this.BackPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BackPanel.Location = new System.Drawing.Point(0, 0);
            this.BackPanel.Name = "BackPanel";
            this.BackPanel.Size = new System.Drawing.Size(322, 505);
            this.BackPanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.BackPanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.BackPanel.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.BackPanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.BackPanel.Style.GradientAngle = 90;
            this.BackPanel.TabIndex = 54;
            // 
            // ExpandableSplitter2
            // 
            this.ExpandableSplitter2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.ExpandableSplitter2.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ExpandableSplitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.ExpandableSplitter2.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.ExpandableSplitter2.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ExpandableSplitter2.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter2.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ExpandableSplitter2.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter2.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.ExpandableSplitter2.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ExpandableSplitter2.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.ExpandableSplitter2.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.ExpandableSplitter2.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.ExpandableSplitter2.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemCheckedBackground;
            this.ExpandableSplitter2.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.ExpandableSplitter2.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ExpandableSplitter2.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter2.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.ExpandableSplitter2.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.ExpandableSplitter2.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ExpandableSplitter2.Location = new System.Drawing.Point(0, 214);
            this.ExpandableSplitter2.Name = "ExpandableSplitter2";
            this.ExpandableSplitter2.Size = new System.Drawing.Size(322, 5);
            this.ExpandableSplitter2.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.ExpandableSplitter2.TabIndex = 194;
            this.ExpandableSplitter2.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.ObjectsLV);
            this.panel3.Controls.Add(this.BLObjects);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 214);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(322, 291);
            this.panel3.TabIndex = 53;
            // 
            // BLObjects
            // 
            this.BLObjects.Angle = 90;
            this.BLObjects.BackColor = System.Drawing.Color.Transparent;
            this.BLObjects.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLObjects.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLObjects.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLObjects.Location = new System.Drawing.Point(0, 15);
            this.BLObjects.Name = "BLObjects";
            this.BLObjects.Size = new System.Drawing.Size(322, 21);
            this.BLObjects.TabIndex = 49;
            this.BLObjects.Text = "---Obiekty";
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(322, 15);
            this.panel4.TabIndex = 53;
            // 
            // BLShowFrames
            // 
            this.BLShowFrames.Angle = 90;
            this.BLShowFrames.BackColor = System.Drawing.Color.Transparent;
            this.BLShowFrames.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLShowFrames.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLShowFrames.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLShowFrames.Location = new System.Drawing.Point(0, 0);
            this.BLShowFrames.Name = "BLShowFrames";
            this.BLShowFrames.Size = new System.Drawing.Size(322, 18);
            this.BLShowFrames.TabIndex = 50;
            this.BLShowFrames.Text = "---Widoczność ramek";
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size(150, 20);
            this.Tooltips.ShowTooltipForFocusedControl = false;
            // 
            // NrParkingChB
            // 
            this.NrParkingChB.AutoSize = true;
            this.NrParkingChB.Location = new System.Drawing.Point(108, 25);
            this.NrParkingChB.Name = "NrParkingChB";
            this.NrParkingChB.Size = new System.Drawing.Size(122, 17);
            this.NrParkingChB.TabIndex = 3;
            this.NrParkingChB.Text = "Numeracja postojów";
            this.NrParkingChB.UseVisualStyleBackColor = true;
            // 
            // FormLayersPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(322, 505);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.BackPanel);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)));
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormLayersPanel";
            this.Text = "FormLayersPanel";
            this.ContextPopMenuLayers.ResumeLayout(false);
            this.ContextPopMenuObjects.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.BackPanel.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox NameChB;
        private System.Windows.Forms.CheckBox FrameChB;
        private System.Windows.Forms.CheckBox DescChB;
        private System.Windows.Forms.ListView LayersLV;
        private System.Windows.Forms.ColumnHeader ColHeaderLayerName;
        private System.Windows.Forms.ColumnHeader ColHeaderLayerDesc;
        private System.Windows.Forms.ListView ObjectsLV;
        private System.Windows.Forms.ColumnHeader ColHeaderObjName;
        private System.Windows.Forms.ColumnHeader ColHeaderObjDesc;
        protected System.Windows.Forms.ContextMenuStrip ContextPopMenuLayers;
        private System.Windows.Forms.ToolStripMenuItem CheckAllLayMI;
        private System.Windows.Forms.ToolStripMenuItem UnCheckAllLayMI;
        private System.Windows.Forms.ToolStripMenuItem DelLayMI;
        private System.Windows.Forms.ToolStripMenuItem DelAllLayMI;
        protected System.Windows.Forms.ContextMenuStrip ContextPopMenuObjects;
        private System.Windows.Forms.ToolStripMenuItem CheckAllObjMI;
        private System.Windows.Forms.ToolStripMenuItem UnCheckAllObjMI;
        private System.Windows.Forms.ToolStripMenuItem DelObjMI;
        private System.Windows.Forms.ToolStripMenuItem DelAllObjMI;
        private System.Windows.Forms.ToolStripMenuItem ShowLayerOnMapMI;
        private System.Windows.Forms.ToolStripMenuItem ShowObjectOnMapMI;
        private Torlafen.Kernel.BevelLine BLObjects;
        private Torlafen.Kernel.BevelLine BLShowFrames;
        private Torlafen.Kernel.BevelLine BLLayers;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private DevComponents.DotNetBar.ExpandableSplitter ExpandableSplitter2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ToolStripMenuItem OneColorMI;
        private System.Windows.Forms.ToolStripMenuItem MultiColorMI;
        private System.Windows.Forms.ColumnHeader ColHeaderColor;
        private System.Windows.Forms.ColumnHeader ColHeader1;
        private System.Windows.Forms.ToolStripMenuItem AnimMI;
        private System.Windows.Forms.ToolStripMenuItem AnimationMI;
        private System.Windows.Forms.CheckBox ParkingChB;
        private System.Windows.Forms.ToolStripMenuItem RouteBeginingMI;
        private System.Windows.Forms.ToolStripMenuItem RouteEndMI;
        private DevComponents.DotNetBar.SuperTooltip Tooltips;
        private DevComponents.DotNetBar.PanelEx BackPanel;
        private System.Windows.Forms.CheckBox NrParkingChB;
    }
}
