namespace Torlafen.Maps
{
  using System;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using WeifenLuo.WinFormsUI.Docking;
  using TorlafenMapCtrl = Torlafen.MapControl;
  using DevComponents.DotNetBar;
  using Torlafen.Kernel;


  partial class FormAreasMap
  {

    #region Windows Forms Designer generated code
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAreasMap));
            this.MapCtrl1 = new Torlafen.MapControl.MapCtrl();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.BtnEditArea2 = new System.Windows.Forms.Button();
            this.BtnEditArea1 = new System.Windows.Forms.Button();
            this.TBoxTags = new System.Windows.Forms.TextBox();
            this.TBoxType = new System.Windows.Forms.TextBox();
            this.LabelName = new System.Windows.Forms.Label();
            this.TBoxTolerance = new System.Windows.Forms.TextBox();
            this.BLineMain = new Torlafen.Kernel.BevelLine();
            this.TBoxDesc = new System.Windows.Forms.TextBox();
            this.TBoxName = new System.Windows.Forms.TextBox();
            this.BLineMap = new Torlafen.Kernel.BevelLine();
            this.BLineTags = new Torlafen.Kernel.BevelLine();
            this.LabelType = new System.Windows.Forms.Label();
            this.LabelTolerance = new System.Windows.Forms.Label();
            this.LabelDesc = new System.Windows.Forms.Label();
            this.ExpandableSplitter2 = new DevComponents.DotNetBar.ExpandableSplitter();
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();

            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.Raised;
            this.panelEx1.Style.BorderColor.Color = System.Drawing.Color.Gray;
            this.panelEx1.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.None;
            this.panelEx1.Style.BorderWidth = 3;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;

            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.Raised;
            this.panelEx2.Style.BorderColor.Color = System.Drawing.Color.Gray;
            this.panelEx2.Style.BorderSide = DevComponents.DotNetBar.eBorderSide.None;
            this.panelEx2.Style.BorderWidth = 3;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx2.Style.GradientAngle = 90;

            this.panelEx1.SuspendLayout();
            this.panelEx2.SuspendLayout();
            this.SuspendLayout();
            // 
            // MapCtrl1
            // 
            this.MapCtrl1.Cursor = System.Windows.Forms.Cursors.Default;
            this.MapCtrl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MapCtrl1.EditedArea = null;
            this.MapCtrl1.EditorObj = null;
            this.MapCtrl1.Location = new System.Drawing.Point(0, 0);
            this.MapCtrl1.MapZoomBkgColor = System.Drawing.Color.FromArgb(((System.Byte)(59)), ((System.Byte)(100)), ((System.Byte)(149)), ((System.Byte)(237)));
            this.MapCtrl1.Name = "MapCtrl1";
            this.MapCtrl1.Size = new System.Drawing.Size(564, 243);
            this.MapCtrl1.TabIndex = 4;
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.Controls.Add(this.BtnEditArea2);
            this.panelEx1.Controls.Add(this.BtnEditArea1);
            this.panelEx1.Controls.Add(this.TBoxTags);
            this.panelEx1.Controls.Add(this.TBoxType);
            this.panelEx1.Controls.Add(this.LabelName);
            this.panelEx1.Controls.Add(this.TBoxTolerance);
            this.panelEx1.Controls.Add(this.BLineMain);
            this.panelEx1.Controls.Add(this.TBoxDesc);
            this.panelEx1.Controls.Add(this.TBoxName);
            this.panelEx1.Controls.Add(this.BLineMap);
            this.panelEx1.Controls.Add(this.BLineTags);
            this.panelEx1.Controls.Add(this.LabelType);
            this.panelEx1.Controls.Add(this.LabelTolerance);
            this.panelEx1.Controls.Add(this.LabelDesc);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(564, 153);
            this.panelEx1.TabIndex = 198;
            this.panelEx1.Visible = false;
            // 
            // BtnEditArea2
            // 
            this.BtnEditArea2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnEditArea2.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this.BtnEditArea2.Enabled = false;
            this.BtnEditArea2.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditArea2.Image")));
            this.BtnEditArea2.Location = new System.Drawing.Point(528, 100);
            this.BtnEditArea2.Name = "BtnEditArea2";
            this.BtnEditArea2.Size = new System.Drawing.Size(26, 23);
            this.BtnEditArea2.TabIndex = 192;
            this.BtnEditArea2.Tag = "1";
            this.BtnEditArea2.UseVisualStyleBackColor = true;
            // 
            // BtnEditArea1
            // 
            this.BtnEditArea1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnEditArea1.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this.BtnEditArea1.Enabled = false;
            this.BtnEditArea1.Image = ((System.Drawing.Image)(resources.GetObject("BtnEditArea1.Image")));
            this.BtnEditArea1.Location = new System.Drawing.Point(528, 24);
            this.BtnEditArea1.Name = "BtnEditArea1";
            this.BtnEditArea1.Size = new System.Drawing.Size(26, 23);
            this.BtnEditArea1.TabIndex = 192;
            this.BtnEditArea1.Tag = "1";
            this.BtnEditArea1.UseVisualStyleBackColor = true;
            // 
            // TBoxTags
            // 
            this.TBoxTags.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TBoxTags.Anchor |= System.Windows.Forms.AnchorStyles.Left;
            this.TBoxTags.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this.TBoxTags.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(245)), ((System.Byte)(249)), ((System.Byte)(255)));
            this.TBoxTags.Location = new System.Drawing.Point(12, 101);
            this.TBoxTags.Multiline = true;
            this.TBoxTags.Name = "TBoxTags";
            this.TBoxTags.ReadOnly = true;
            this.TBoxTags.Size = new System.Drawing.Size(508, 47);
            this.TBoxTags.TabIndex = 187;
            this.TBoxTags.TabStop = false;
            // 
            // TBoxType
            // 
            this.TBoxType.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(245)), ((System.Byte)(249)), ((System.Byte)(255)));
            this.TBoxType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxType.Location = new System.Drawing.Point(63, 50);
            this.TBoxType.MaxLength = 50;
            this.TBoxType.Name = "TBoxType";
            this.TBoxType.ReadOnly = true;
            this.TBoxType.Size = new System.Drawing.Size(205, 20);
            this.TBoxType.TabIndex = 191;
            this.TBoxType.TabStop = false;
            // 
            // LabelName
            // 
            this.LabelName.Location = new System.Drawing.Point(3, 24);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(57, 23);
            this.LabelName.TabIndex = 156;
            this.LabelName.Text = "---Nazwa";
            this.LabelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxTolerance
            // 
            this.TBoxTolerance.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TBoxTolerance.Anchor |= System.Windows.Forms.AnchorStyles.Left;
            this.TBoxTolerance.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this.TBoxTolerance.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(245)), ((System.Byte)(249)), ((System.Byte)(255)));
            this.TBoxTolerance.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxTolerance.Location = new System.Drawing.Point(344, 50);
            this.TBoxTolerance.MaxLength = 50;
            this.TBoxTolerance.Name = "TBoxTolerance";
            this.TBoxTolerance.ReadOnly = true;
            this.TBoxTolerance.Size = new System.Drawing.Size(176, 20);
            this.TBoxTolerance.TabIndex = 190;
            this.TBoxTolerance.TabStop = false;
            // 
            // BLineMain
            // 
            this.BLineMain.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BLineMain.Anchor |= System.Windows.Forms.AnchorStyles.Left;
            this.BLineMain.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this.BLineMain.Angle = 90;
            this.BLineMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.BLineMain.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineMain.Location = new System.Drawing.Point(13, 3);
            this.BLineMain.Name = "BLineMain";
            this.BLineMain.Size = new System.Drawing.Size(540, 18);
            this.BLineMain.TabIndex = 148;
            this.BLineMain.Text = "---Dane obszaru";
            // 
            // TBoxDesc
            // 
            this.TBoxDesc.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TBoxDesc.Anchor |= System.Windows.Forms.AnchorStyles.Left;
            this.TBoxDesc.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this.TBoxDesc.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(245)), ((System.Byte)(249)), ((System.Byte)(255)));
            this.TBoxDesc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxDesc.Location = new System.Drawing.Point(344, 25);
            this.TBoxDesc.MaxLength = 50;
            this.TBoxDesc.Name = "TBoxDesc";
            this.TBoxDesc.ReadOnly = true;
            this.TBoxDesc.Size = new System.Drawing.Size(176, 20);
            this.TBoxDesc.TabIndex = 189;
            this.TBoxDesc.TabStop = false;
            // 
            // TBoxName
            // 
            this.TBoxName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(245)), ((System.Byte)(249)), ((System.Byte)(255)));
            this.TBoxName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TBoxName.Location = new System.Drawing.Point(63, 25);
            this.TBoxName.MaxLength = 50;
            this.TBoxName.Name = "TBoxName";
            this.TBoxName.ReadOnly = true;
            this.TBoxName.Size = new System.Drawing.Size(205, 20);
            this.TBoxName.TabIndex = 155;
            this.TBoxName.TabStop = false;
            // 
            // BLineMap
            // 
            this.BLineMap.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BLineMap.Anchor |= System.Windows.Forms.AnchorStyles.Left;
            this.BLineMap.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this.BLineMap.Angle = 90;
            this.BLineMap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.BLineMap.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineMap.Location = new System.Drawing.Point(12, 151);
            this.BLineMap.Name = "BLineMap";
            this.BLineMap.Size = new System.Drawing.Size(541, 18);
            this.BLineMap.TabIndex = 188;
            this.BLineMap.Text = "---Mapa";
            this.BLineMap.Visible = false;
            // 
            // BLineTags
            // 
            this.BLineTags.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BLineTags.Anchor |= System.Windows.Forms.AnchorStyles.Left;
            this.BLineTags.Anchor |= System.Windows.Forms.AnchorStyles.Right;
            this.BLineTags.Angle = 90;
            this.BLineTags.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.BLineTags.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineTags.Location = new System.Drawing.Point(12, 80);
            this.BLineTags.Name = "BLineTags";
            this.BLineTags.Size = new System.Drawing.Size(541, 18);
            this.BLineTags.TabIndex = 188;
            this.BLineTags.Text = "---Tagi obszaru";
            // 
            // LabelType
            // 
            this.LabelType.Location = new System.Drawing.Point(3, 48);
            this.LabelType.Name = "LabelType";
            this.LabelType.Size = new System.Drawing.Size(57, 23);
            this.LabelType.TabIndex = 181;
            this.LabelType.Text = "---Typ";
            this.LabelType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelTolerance
            // 
            this.LabelTolerance.Location = new System.Drawing.Point(271, 48);
            this.LabelTolerance.Name = "LabelTolerance";
            this.LabelTolerance.Size = new System.Drawing.Size(69, 21);
            this.LabelTolerance.TabIndex = 182;
            this.LabelTolerance.Text = "--Tolerancja";
            this.LabelTolerance.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelDesc
            // 
            this.LabelDesc.Location = new System.Drawing.Point(271, 24);
            this.LabelDesc.Name = "LabelDesc";
            this.LabelDesc.Size = new System.Drawing.Size(69, 21);
            this.LabelDesc.TabIndex = 185;
            this.LabelDesc.Text = "---Opis";
            this.LabelDesc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ExpandableSplitter2
            // 
            this.ExpandableSplitter2.BackColor2 = System.Drawing.Color.FromArgb(124, 124, 148);
            this.ExpandableSplitter2.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ExpandableSplitter2.Dock = System.Windows.Forms.DockStyle.Top;
            this.ExpandableSplitter2.ExpandFillColor = System.Drawing.Color.FromArgb(124, 124, 148);
            this.ExpandableSplitter2.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.ExpandLineColor = System.Drawing.SystemColors.ControlText;
            this.ExpandableSplitter2.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter2.GripDarkColor = System.Drawing.SystemColors.ControlText;
            this.ExpandableSplitter2.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter2.GripLightColor = System.Drawing.Color.FromArgb(243, 244, 250);
            this.ExpandableSplitter2.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ExpandableSplitter2.HotBackColor = System.Drawing.Color.FromArgb(254, 142, 75);
            this.ExpandableSplitter2.HotBackColor2 = System.Drawing.Color.FromArgb(255, 207, 139);
            this.ExpandableSplitter2.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.ExpandableSplitter2.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.ExpandableSplitter2.HotExpandFillColor = System.Drawing.Color.FromArgb(124, 124, 148);
            this.ExpandableSplitter2.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.HotExpandLineColor = System.Drawing.SystemColors.ControlText;
            this.ExpandableSplitter2.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandableSplitter2.HotGripDarkColor = System.Drawing.Color.FromArgb(124, 124, 148);
            this.ExpandableSplitter2.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandableSplitter2.HotGripLightColor = System.Drawing.Color.FromArgb(243, 244, 250);
            this.ExpandableSplitter2.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ExpandableSplitter2.Location = new System.Drawing.Point(0, 153);
            this.ExpandableSplitter2.Name = "ExpandableSplitter2";
            this.ExpandableSplitter2.Size = new System.Drawing.Size(564, 5);
            this.ExpandableSplitter2.TabIndex = 199;
            this.ExpandableSplitter2.TabStop = false;
            // 
            // panelEx2
            // 
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.Controls.Add(this.MapCtrl1);
            this.panelEx2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelEx2.Location = new System.Drawing.Point(0, 158);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(564, 243);
            this.panelEx2.TabIndex = 200;

            // 
            // FormAreasMap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(564, 401);
            this.Controls.Add(this.panelEx2);
            this.Controls.Add(this.ExpandableSplitter2);
            this.Controls.Add(this.panelEx1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
            this.Name = "FormAreasMap";
            this.Text = "FormAreasMap";
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.panelEx2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    #endregion

        public TorlafenMapCtrl.MapCtrl MapCtrl1;

        private PanelEx panelEx1;
        private System.Windows.Forms.Button BtnEditArea2;
        private System.Windows.Forms.Button BtnEditArea1;
        private System.Windows.Forms.TextBox TBoxTags;
        private System.Windows.Forms.TextBox TBoxType;
        private System.Windows.Forms.Label LabelName;
        private System.Windows.Forms.TextBox TBoxTolerance;
        private BevelLine BLineMain;
        private System.Windows.Forms.TextBox TBoxDesc;
        private System.Windows.Forms.TextBox TBoxName;
        private BevelLine BLineMap;
        private BevelLine BLineTags;
        private System.Windows.Forms.Label LabelType;
        private System.Windows.Forms.Label LabelTolerance;
        private System.Windows.Forms.Label LabelDesc;

        private ExpandableSplitter ExpandableSplitter2;
        private PanelEx panelEx2;
  }
}
