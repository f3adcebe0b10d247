namespace Torlafen.RoutePlanning
{
    partial class FRoutePlanLayersPanel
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
            this.components = new System.ComponentModel.Container();
            this.LayersLV = new System.Windows.Forms.ListView();
            this.ColCheck = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ColColor = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ColHeaderLayerName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ColHeaderLayerDesc = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ContextPopMenuLayers = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CheckAllLayMI = new System.Windows.Forms.ToolStripMenuItem();
            this.UnCheckAllLayMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DelLayMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DelAllLayMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowLayerOnMapMI = new System.Windows.Forms.ToolStripMenuItem();
            this.OneColorMI = new System.Windows.Forms.ToolStripMenuItem();
            this.MultiColorMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ObjectsLV = new System.Windows.Forms.ListView();
            this.ColHeaderObjName = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ColHeaderObjDesc = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.ContextPopMenuObjects = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CheckAllObjMI = new System.Windows.Forms.ToolStripMenuItem();
            this.UnCheckAllObjMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DelObjMI = new System.Windows.Forms.ToolStripMenuItem();
            this.DelAllObjMI = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowObjectOnMapMI = new System.Windows.Forms.ToolStripMenuItem();
            this.BLObjects = new Torlafen.Kernel.BevelLine();
            this.BLShowFrames = new Torlafen.Kernel.BevelLine();
            this.BLLayers = new Torlafen.Kernel.BevelLine();
            this.panel1 = new System.Windows.Forms.Panel();
            this.RBNameDesc = new System.Windows.Forms.RadioButton();
            this.RBName = new System.Windows.Forms.RadioButton();
            this.RBNumber = new System.Windows.Forms.RadioButton();
            this.RBNone = new System.Windows.Forms.RadioButton();
            this.RBDetails = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BackPanel = new DevComponents.DotNetBar.PanelEx();
            this.ExpandableSplitter2 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.NrParkingChB = new System.Windows.Forms.CheckBox();
            this.ParkingChB = new System.Windows.Forms.CheckBox();
            this.ContextPopMenuLayers.SuspendLayout();
            this.ContextPopMenuObjects.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.BackPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // LayersLV
            // 
            this.LayersLV.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.LayersLV.BackColor = System.Drawing.Color.White;
            this.LayersLV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LayersLV.CheckBoxes = true;
            this.LayersLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColCheck,
            this.ColColor,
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
            this.LayersLV.Size = new System.Drawing.Size(330, 226);
            this.LayersLV.TabIndex = 25;
            this.LayersLV.UseCompatibleStateImageBehavior = false;
            this.LayersLV.View = System.Windows.Forms.View.Details;
            this.LayersLV.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.LayersLV_ItemChecked);
            this.LayersLV.SelectedIndexChanged += new System.EventHandler(this.LayersLV_SelectedIndexChanged);
            // 
            // ColCheck
            // 
            this.ColCheck.Text = "";
            this.ColCheck.Width = 22;
            // 
            // ColColor
            // 
            this.ColColor.Text = "";
            this.ColColor.Width = 18;
            // 
            // ColHeaderLayerName
            // 
            this.ColHeaderLayerName.Text = "Nazwa";
            this.ColHeaderLayerName.Width = 130;
            // 
            // ColHeaderLayerDesc
            // 
            this.ColHeaderLayerDesc.Text = "Opis";
            this.ColHeaderLayerDesc.Width = 135;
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
            this.MultiColorMI});
            this.ContextPopMenuLayers.Name = "ContextMenu";
            this.ContextPopMenuLayers.Size = new System.Drawing.Size(230, 158);
            // 
            // CheckAllLayMI
            // 
            this.CheckAllLayMI.Name = "CheckAllLayMI";
            this.CheckAllLayMI.Size = new System.Drawing.Size(229, 22);
            this.CheckAllLayMI.Text = "---Zaznacz wszystkie";
            this.CheckAllLayMI.Click += new System.EventHandler(this.CheckAllLayMI_Click);
            // 
            // UnCheckAllLayMI
            // 
            this.UnCheckAllLayMI.Name = "UnCheckAllLayMI";
            this.UnCheckAllLayMI.Size = new System.Drawing.Size(229, 22);
            this.UnCheckAllLayMI.Text = "---Odznacz wszystkie";
            this.UnCheckAllLayMI.Click += new System.EventHandler(this.UnCheckAllLayMI_Click);
            // 
            // DelLayMI
            // 
            this.DelLayMI.Name = "DelLayMI";
            this.DelLayMI.Size = new System.Drawing.Size(229, 22);
            this.DelLayMI.Text = "---Usuń";
            this.DelLayMI.Click += new System.EventHandler(this.DelLayMI_Click);
            // 
            // DelAllLayMI
            // 
            this.DelAllLayMI.Name = "DelAllLayMI";
            this.DelAllLayMI.Size = new System.Drawing.Size(229, 22);
            this.DelAllLayMI.Text = "---Usuń wszystkie";
            this.DelAllLayMI.Click += new System.EventHandler(this.DelAllLayMI_Click);
            // 
            // ShowLayerOnMapMI
            // 
            this.ShowLayerOnMapMI.Name = "ShowLayerOnMapMI";
            this.ShowLayerOnMapMI.Size = new System.Drawing.Size(229, 22);
            this.ShowLayerOnMapMI.Text = "---Pokaz na mapie";
            this.ShowLayerOnMapMI.Click += new System.EventHandler(this.ShowLayerOnMapMI_Click);
            // 
            // OneColorMI
            // 
            this.OneColorMI.Name = "OneColorMI";
            this.OneColorMI.Size = new System.Drawing.Size(229, 22);
            this.OneColorMI.Text = "---Wybierz kolor...";
            this.OneColorMI.Click += new System.EventHandler(this.OneColorMI_Click);
            // 
            // MultiColorMI
            // 
            this.MultiColorMI.Name = "MultiColorMI";
            this.MultiColorMI.Size = new System.Drawing.Size(229, 22);
            this.MultiColorMI.Text = "---Wiele kolorów dla warstwy";
            this.MultiColorMI.Visible = false;
            this.MultiColorMI.Click += new System.EventHandler(this.MultiColorMI_Click);
            // 
            // ObjectsLV
            // 
            this.ObjectsLV.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.ObjectsLV.BackColor = System.Drawing.Color.White;
            this.ObjectsLV.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ObjectsLV.CheckBoxes = true;
            this.ObjectsLV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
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
            this.ObjectsLV.Location = new System.Drawing.Point(0, 31);
            this.ObjectsLV.MultiSelect = false;
            this.ObjectsLV.Name = "ObjectsLV";
            this.ObjectsLV.ShowGroups = false;
            this.ObjectsLV.Size = new System.Drawing.Size(330, 137);
            this.ObjectsLV.TabIndex = 26;
            this.ObjectsLV.UseCompatibleStateImageBehavior = false;
            this.ObjectsLV.View = System.Windows.Forms.View.Details;
            this.ObjectsLV.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.ObjectsLV_ItemChecked);
            this.ObjectsLV.SelectedIndexChanged += new System.EventHandler(this.ObjectsLV_SelectedIndexChanged);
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
            this.ShowObjectOnMapMI});
            this.ContextPopMenuObjects.Name = "ContextMenu";
            this.ContextPopMenuObjects.Size = new System.Drawing.Size(187, 114);
            // 
            // CheckAllObjMI
            // 
            this.CheckAllObjMI.Name = "CheckAllObjMI";
            this.CheckAllObjMI.Size = new System.Drawing.Size(186, 22);
            this.CheckAllObjMI.Text = "---Zaznacz wszystkie";
            this.CheckAllObjMI.Click += new System.EventHandler(this.CheckAllObjMI_Click);
            // 
            // UnCheckAllObjMI
            // 
            this.UnCheckAllObjMI.Name = "UnCheckAllObjMI";
            this.UnCheckAllObjMI.Size = new System.Drawing.Size(186, 22);
            this.UnCheckAllObjMI.Text = "---Odznacz wszystkie";
            this.UnCheckAllObjMI.Click += new System.EventHandler(this.UnCheckAllObjMI_Click);
            // 
            // DelObjMI
            // 
            this.DelObjMI.Name = "DelObjMI";
            this.DelObjMI.Size = new System.Drawing.Size(186, 22);
            this.DelObjMI.Text = "---Usuń";
            this.DelObjMI.Click += new System.EventHandler(this.DelObjMI_Click);
            // 
            // DelAllObjMI
            // 
            this.DelAllObjMI.Name = "DelAllObjMI";
            this.DelAllObjMI.Size = new System.Drawing.Size(186, 22);
            this.DelAllObjMI.Text = "---Usuń wszystkie";
            this.DelAllObjMI.Click += new System.EventHandler(this.DelAllObjMI_Click);
            // 
            // ShowObjectOnMapMI
            // 
            this.ShowObjectOnMapMI.Name = "ShowObjectOnMapMI";
            this.ShowObjectOnMapMI.Size = new System.Drawing.Size(186, 22);
            this.ShowObjectOnMapMI.Text = "---Pokaż na mapie";
            this.ShowObjectOnMapMI.Click += new System.EventHandler(this.ShowObjectOnMapMI_Click);
            // 
            // BLObjects
            // 
            this.BLObjects.Angle = 90;
            this.BLObjects.BackColor = System.Drawing.Color.Transparent;
            this.BLObjects.Dock = System.Windows.Forms.DockStyle.Top;
            this.BLObjects.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLObjects.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLObjects.Location = new System.Drawing.Point(0, 10);
            this.BLObjects.Name = "BLObjects";
            this.BLObjects.Size = new System.Drawing.Size(330, 21);
            this.BLObjects.TabIndex = 49;
            this.BLObjects.Text = "---Obiekty";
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
            this.BLShowFrames.Size = new System.Drawing.Size(330, 18);
            this.BLShowFrames.TabIndex = 50;
            this.BLShowFrames.Text = "---Widoczność ramek";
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
            this.BLLayers.Size = new System.Drawing.Size(330, 18);
            this.BLLayers.TabIndex = 51;
            this.BLLayers.Text = "---Warstwy";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.NrParkingChB);
            this.panel1.Controls.Add(this.ParkingChB);
            this.panel1.Controls.Add(this.RBNameDesc);
            this.panel1.Controls.Add(this.RBName);
            this.panel1.Controls.Add(this.RBNumber);
            this.panel1.Controls.Add(this.RBNone);
            this.panel1.Controls.Add(this.RBDetails);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 18);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(330, 75);
            this.panel1.TabIndex = 52;
            // 
            // RBNameDesc
            // 
            this.RBNameDesc.Location = new System.Drawing.Point(128, 7);
            this.RBNameDesc.Name = "RBNameDesc";
            this.RBNameDesc.Size = new System.Drawing.Size(85, 15);
            this.RBNameDesc.TabIndex = 3;
            this.RBNameDesc.TabStop = true;
            this.RBNameDesc.Text = "Nazwa i opis";
            this.RBNameDesc.UseVisualStyleBackColor = true;
            this.RBNameDesc.CheckedChanged += new System.EventHandler(this.RadioBtnsChanged);
            // 
            // RBName
            // 
            this.RBName.Checked = true;
            this.RBName.Location = new System.Drawing.Point(25, 37);
            this.RBName.Name = "RBName";
            this.RBName.Size = new System.Drawing.Size(65, 15);
            this.RBName.TabIndex = 3;
            this.RBName.TabStop = true;
            this.RBName.Text = "Nazwa";
            this.RBName.UseVisualStyleBackColor = true;
            this.RBName.CheckedChanged += new System.EventHandler(this.RadioBtnsChanged);
            // 
            // RBNumber
            // 
            this.RBNumber.Location = new System.Drawing.Point(25, 22);
            this.RBNumber.Name = "RBNumber";
            this.RBNumber.Size = new System.Drawing.Size(68, 15);
            this.RBNumber.TabIndex = 3;
            this.RBNumber.Text = "Numer";
            this.RBNumber.UseVisualStyleBackColor = true;
            this.RBNumber.CheckedChanged += new System.EventHandler(this.RadioBtnsChanged);
            // 
            // RBNone
            // 
            this.RBNone.Location = new System.Drawing.Point(25, 7);
            this.RBNone.Name = "RBNone";
            this.RBNone.Size = new System.Drawing.Size(58, 15);
            this.RBNone.TabIndex = 3;
            this.RBNone.TabStop = true;
            this.RBNone.Text = "Brak";
            this.RBNone.UseVisualStyleBackColor = true;
            this.RBNone.CheckedChanged += new System.EventHandler(this.RadioBtnsChanged);
            // 
            // RBDetails
            // 
            this.RBDetails.Location = new System.Drawing.Point(128, 22);
            this.RBDetails.Name = "RBDetails";
            this.RBDetails.Size = new System.Drawing.Size(98, 18);
            this.RBDetails.TabIndex = 3;
            this.RBDetails.TabStop = true;
            this.RBDetails.Text = "Szczegóły";
            this.RBDetails.UseVisualStyleBackColor = true;
            this.RBDetails.CheckedChanged += new System.EventHandler(this.RadioBtnsChanged);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.LayersLV);
            this.panel2.Controls.Add(this.BLLayers);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 93);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(330, 244);
            this.panel2.TabIndex = 53;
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
            this.BackPanel.Size = new System.Drawing.Size(330, 505);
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
            this.ExpandableSplitter2.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.ExpandableSplitter2.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.ExpandableSplitter2.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.ExpandableSplitter2.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter2.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.ExpandableSplitter2.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.ExpandableSplitter2.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ExpandableSplitter2.Location = new System.Drawing.Point(0, 337);
            this.ExpandableSplitter2.Name = "ExpandableSplitter2";
            this.ExpandableSplitter2.Size = new System.Drawing.Size(330, 5);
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
            this.panel3.Location = new System.Drawing.Point(0, 337);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(330, 168);
            this.panel3.TabIndex = 53;
            // 
            // panel4
            // 
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(330, 10);
            this.panel4.TabIndex = 53;
            // 
            // NrParkingChB
            // 
            this.NrParkingChB.AutoSize = true;
            this.NrParkingChB.Location = new System.Drawing.Point(128, 55);
            this.NrParkingChB.Name = "NrParkingChB";
            this.NrParkingChB.Size = new System.Drawing.Size(122, 17);
            this.NrParkingChB.TabIndex = 5;
            this.NrParkingChB.Text = "Numeracja postojów";
            this.NrParkingChB.UseVisualStyleBackColor = true;
            this.NrParkingChB.CheckedChanged += new System.EventHandler(this.Parking_CheckedChanged);
            // 
            // ParkingChB
            // 
            this.ParkingChB.AutoSize = true;
            this.ParkingChB.Checked = true;
            this.ParkingChB.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ParkingChB.Location = new System.Drawing.Point(26, 55);
            this.ParkingChB.Name = "ParkingChB";
            this.ParkingChB.Size = new System.Drawing.Size(55, 17);
            this.ParkingChB.TabIndex = 4;
            this.ParkingChB.Text = "Postój";
            this.ParkingChB.UseVisualStyleBackColor = true;
            this.ParkingChB.CheckedChanged += new System.EventHandler(this.Parking_CheckedChanged);
            // 
            // FRoutePlanLayersPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(330, 505);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this.BackPanel);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)));
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "FRoutePlanLayersPanel";
            this.Text = "FRoutePlanLayersPanel";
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
        public DevComponents.DotNetBar.PanelEx BackPanel;
        private System.Windows.Forms.Panel panel3;
        private DevComponents.DotNetBar.ExpandableSplitter ExpandableSplitter2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ToolStripMenuItem OneColorMI;
        private System.Windows.Forms.ToolStripMenuItem MultiColorMI;
        private System.Windows.Forms.RadioButton RBNone;
        private System.Windows.Forms.RadioButton RBDetails;
        private System.Windows.Forms.RadioButton RBNameDesc;
        private System.Windows.Forms.RadioButton RBName;
        private System.Windows.Forms.RadioButton RBNumber;
        private System.Windows.Forms.ColumnHeader ColCheck;
        private System.Windows.Forms.ColumnHeader ColColor;
        private System.Windows.Forms.CheckBox NrParkingChB;
        private System.Windows.Forms.CheckBox ParkingChB;
    }
}
