using System.Windows.Forms;

using Torlafen.Kernel;

namespace Torlafen.Organizer
{
    public partial class FormShift
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(FormShift));
            panelEx1 = new DevComponents.DotNetBar.PanelEx();
            BrwsOldShifts = new ShiftList(components);
            bevelLine1 = new Torlafen.Kernel.BevelLine();
            flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            ShiftCanva1 = new ShiftCanv();
            ShiftCanva2 = new ShiftCanv();
            ShiftCanva3 = new ShiftCanv();
            ToolBar = new DevComponents.DotNetBar.Bar();
            BItemAdd = new DevComponents.DotNetBar.ButtonItem();
            BItemMod = new DevComponents.DotNetBar.ButtonItem();
            BItemDel = new DevComponents.DotNetBar.ButtonItem();
            BItemSearch = new DevComponents.DotNetBar.ButtonItem();
            BItemHelp = new DevComponents.DotNetBar.ButtonItem();
            controlContainerItem1 = new DevComponents.DotNetBar.ControlContainerItem();
            expandableSplitter1 = new DevComponents.DotNetBar.ExpandableSplitter();
            entityTreeView1 = new EntityTreeView(components);
            panelEx1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)BrwsOldShifts).BeginInit();
            flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ToolBar).BeginInit();
            SuspendLayout();
            // 
            // panelEx1
            // 
            panelEx1.AutoScroll = true;
            // 
            // 
            // 
            panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            panelEx1.Controls.Add(BrwsOldShifts);
            panelEx1.Controls.Add(bevelLine1);
            panelEx1.Controls.Add(flowLayoutPanel1);
            panelEx1.Dock = DockStyle.Fill;
            panelEx1.Location = new System.Drawing.Point(230, 25);
            panelEx1.Name = "panelEx1";
            panelEx1.Size = new System.Drawing.Size(594, 639);
            panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            panelEx1.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            panelEx1.Style.GradientAngle = 90;
            panelEx1.TabIndex = 2;
            // 
            // BrwsOldShifts
            // 
            BrwsOldShifts.AlternatingRowColor = System.Drawing.Color.FromArgb(192, 255, 255);
            BrwsOldShifts.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            BrwsOldShifts.FullRowSelect = true;
            BrwsOldShifts.GridLines = XPTable.Models.GridLines.Both;
            BrwsOldShifts.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            BrwsOldShifts.Location = new System.Drawing.Point(8, 418);
            BrwsOldShifts.Name = "BrwsOldShifts";
            BrwsOldShifts.NoItemsText = "";
            BrwsOldShifts.Size = new System.Drawing.Size(576, 209);
            BrwsOldShifts.TabIndex = 3;
            BrwsOldShifts.Text = "shiftList1";
            // 
            // bevelLine1
            // 
            bevelLine1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            bevelLine1.Angle = 90;
            bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
            bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
            bevelLine1.Location = new System.Drawing.Point(8, 397);
            bevelLine1.Name = "bevelLine1";
            bevelLine1.Size = new System.Drawing.Size(576, 22);
            bevelLine1.TabIndex = 2;
            bevelLine1.Text = "Historia zmian";
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.Controls.Add(ShiftCanva1);
            flowLayoutPanel1.Controls.Add(ShiftCanva2);
            flowLayoutPanel1.Controls.Add(ShiftCanva3);
            flowLayoutPanel1.Dock = DockStyle.Top;
            flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
            flowLayoutPanel1.Size = new System.Drawing.Size(594, 391);
            flowLayoutPanel1.TabIndex = 0;
            // 
            // ShiftCanva1
            // 
            ShiftCanva1.BorderStyle = BorderStyle.FixedSingle;
            ShiftCanva1.Location = new System.Drawing.Point(8, 8);
            ShiftCanva1.Name = "ShiftCanva1";
            ShiftCanva1.ShiftNo = 1;
            ShiftCanva1.Size = new System.Drawing.Size(484, 121);
            ShiftCanva1.TabIndex = 5;
            // 
            // ShiftCanva2
            // 
            ShiftCanva2.BorderStyle = BorderStyle.FixedSingle;
            ShiftCanva2.Location = new System.Drawing.Point(8, 135);
            ShiftCanva2.Name = "ShiftCanva2";
            ShiftCanva2.ShiftNo = 2;
            ShiftCanva2.Size = new System.Drawing.Size(484, 120);
            ShiftCanva2.TabIndex = 4;
            // 
            // ShiftCanva3
            // 
            ShiftCanva3.BorderStyle = BorderStyle.FixedSingle;
            ShiftCanva3.Location = new System.Drawing.Point(8, 261);
            ShiftCanva3.Name = "ShiftCanva3";
            ShiftCanva3.ShiftNo = 3;
            ShiftCanva3.Size = new System.Drawing.Size(484, 121);
            ShiftCanva3.TabIndex = 3;
            // 
            // ToolBar
            // 
            ToolBar.AccessibleDescription = "DotNetBar Bar (ToolBar)";
            ToolBar.AccessibleName = "DotNetBar Bar";
            ToolBar.AccessibleRole = AccessibleRole.ToolBar;
            ToolBar.Dock = DockStyle.Top;
            ToolBar.GrabHandleStyle = DevComponents.DotNetBar.eGrabHandleStyle.Caption;
            ToolBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] { BItemAdd, BItemMod, BItemDel, BItemSearch, BItemHelp });
            ToolBar.Location = new System.Drawing.Point(0, 0);
            ToolBar.Name = "ToolBar";
            ToolBar.RoundCorners = false;
            ToolBar.Size = new System.Drawing.Size(824, 25);
            ToolBar.Stretch = true;
            ToolBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            ToolBar.TabIndex = 109;
            ToolBar.TabStop = false;
            ToolBar.Text = "bar1";
            // 
            // BItemAdd
            // 
            BItemAdd.BeginGroup = true;
            BItemAdd.Image = ((System.Drawing.Image)(resources.GetObject("BItemAdd.Image")));
            BItemAdd.Name = "BItemAdd";
            BItemAdd.Text = "bItemAdd";
            BItemAdd.Click += new System.EventHandler(BItemAdd_Click);
            // 
            // BItemMod
            // 
            BItemMod.Enabled = false;
            BItemMod.Image = ((System.Drawing.Image)(resources.GetObject("BItemMod.Image")));
            BItemMod.Name = "BItemMod";
            BItemMod.Text = "buttonItem2";
            BItemMod.Click += new System.EventHandler(BItemMod_Click);
            // 
            // BItemDel
            // 
            BItemDel.Image = ((System.Drawing.Image)(resources.GetObject("BItemDel.Image")));
            BItemDel.Name = "BItemDel";
            BItemDel.Text = "buttonItem3";
            BItemDel.Click += new System.EventHandler(BItemDel_Click);
            // 
            // BItemSearch
            // 
            BItemSearch.BeginGroup = true;
            BItemSearch.Enabled = false;
            BItemSearch.Image = ((System.Drawing.Image)(resources.GetObject("BItemSearch.Image")));
            BItemSearch.Name = "BItemSearch";
            BItemSearch.Text = "buttonItem1";
            BItemSearch.Visible = false;
            BItemSearch.Click += new System.EventHandler(BItemSearch_Click);
            // 
            // BItemHelp
            // 
            BItemHelp.Image = ((System.Drawing.Image)(resources.GetObject("BItemHelp.Image")));
            BItemHelp.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            BItemHelp.Name = "BItemHelp";
            BItemHelp.Text = "buttonItem4";
            BItemHelp.Click += new System.EventHandler(BItemHelp_Click);
            // 
            // controlContainerItem1
            // 
            controlContainerItem1.AllowItemResize = false;
            controlContainerItem1.BeginGroup = true;
            controlContainerItem1.MenuVisibility = DevComponents.DotNetBar.eMenuVisibility.VisibleAlways;
            controlContainerItem1.Name = "controlContainerItem1";
            // 
            // expandableSplitter1
            // 
            expandableSplitter1.BackColor = System.Drawing.Color.FromArgb(240, 241, 242);
            expandableSplitter1.BackColor2 = System.Drawing.Color.FromArgb(111, 112, 116);
            expandableSplitter1.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            expandableSplitter1.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            expandableSplitter1.ExpandFillColor = System.Drawing.Color.FromArgb(111, 112, 116);
            expandableSplitter1.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            expandableSplitter1.ExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            expandableSplitter1.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            expandableSplitter1.GripDarkColor = System.Drawing.Color.FromArgb(0, 0, 0);
            expandableSplitter1.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            expandableSplitter1.GripLightColor = System.Drawing.Color.FromArgb(242, 242, 249);
            expandableSplitter1.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            expandableSplitter1.HotBackColor = System.Drawing.Color.FromArgb(252, 151, 61);
            expandableSplitter1.HotBackColor2 = System.Drawing.Color.FromArgb(255, 184, 94);
            expandableSplitter1.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            expandableSplitter1.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            expandableSplitter1.HotExpandFillColor = System.Drawing.Color.FromArgb(111, 112, 116);
            expandableSplitter1.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            expandableSplitter1.HotExpandLineColor = System.Drawing.Color.FromArgb(0, 0, 0);
            expandableSplitter1.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            expandableSplitter1.HotGripDarkColor = System.Drawing.Color.FromArgb(111, 112, 116);
            expandableSplitter1.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            expandableSplitter1.HotGripLightColor = System.Drawing.Color.FromArgb(242, 242, 249);
            expandableSplitter1.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            expandableSplitter1.Location = new System.Drawing.Point(230, 25);
            expandableSplitter1.Name = "expandableSplitter1";
            expandableSplitter1.Size = new System.Drawing.Size(5, 639);
            expandableSplitter1.Style = DevComponents.DotNetBar.eSplitterStyle.Mozilla;
            expandableSplitter1.TabIndex = 110;
            expandableSplitter1.TabStop = false;
            // 
            // entityTreeView1
            // 
            entityTreeView1.Dock = DockStyle.Left;
            entityTreeView1.FullRowSelect = true;
            entityTreeView1.HideSelection = false;
            entityTreeView1.Location = new System.Drawing.Point(0, 25);
            entityTreeView1.Name = "entityTreeView1";
            entityTreeView1.SelectedEntity = null;
            entityTreeView1.SelectedLongId = -1L;
            entityTreeView1.Size = new System.Drawing.Size(230, 639);
            entityTreeView1.TabIndex = 1;
            entityTreeView1.AfterSelect += new TreeViewEventHandler(entityTreeView1_AfterSelect);
            // 
            // FormShift
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            ClientSize = new System.Drawing.Size(824, 664);
            Controls.Add(expandableSplitter1);
            Controls.Add(panelEx1);
            Controls.Add(entityTreeView1);
            Controls.Add(ToolBar);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "FormShift";
            panelEx1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)BrwsOldShifts).EndInit();
            flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ToolBar).EndInit();
            ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code

        private EntityTreeView entityTreeView1;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private Torlafen.Kernel.BevelLine bevelLine1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private ShiftCanv ShiftCanva1;
        private ShiftCanv ShiftCanva2;
        private ShiftCanv ShiftCanva3;
        private DevComponents.DotNetBar.Bar ToolBar;
        private DevComponents.DotNetBar.ControlContainerItem controlContainerItem1;
        private DevComponents.DotNetBar.ButtonItem BItemAdd;
        private DevComponents.DotNetBar.ButtonItem BItemMod;
        private DevComponents.DotNetBar.ButtonItem BItemDel;
        private DevComponents.DotNetBar.ButtonItem BItemSearch;
        private DevComponents.DotNetBar.ButtonItem BItemHelp;
        private ShiftList BrwsOldShifts;
        private DevComponents.DotNetBar.ExpandableSplitter expandableSplitter1;
    }
    //end of class
}
