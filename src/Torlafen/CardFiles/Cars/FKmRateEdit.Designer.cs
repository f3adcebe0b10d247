namespace Torlafen.CardFiles.Cars
{
    partial class FKmRateEdit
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
            this.Tree = new DevComponents.AdvTree.AdvTree();
            this.colEmpty = new DevComponents.AdvTree.ColumnHeader();
            this.colCapacity = new DevComponents.AdvTree.ColumnHeader();
            this.colRate = new DevComponents.AdvTree.ColumnHeader();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.LabDate = new DevComponents.DotNetBar.LabelX();
            this.DTDate = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.BtnAdd = new DevComponents.DotNetBar.ButtonX();
            this.BtnDelet = new DevComponents.DotNetBar.ButtonX();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            ((System.ComponentModel.ISupportInitialize)(this.Tree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DTDate)).BeginInit();
            this.SuspendLayout();
            // 
            // Tree
            // 
            this.Tree.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            this.Tree.AllowDrop = true;
            this.Tree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Tree.BackColor = System.Drawing.SystemColors.Window;
            this.Tree.BackgroundStyle.Class = "TreeBorderKey";
            this.Tree.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.Tree.CausesValidation = false;
            this.Tree.CellEdit = true;
            this.Tree.Columns.Add(this.colEmpty);
            this.Tree.Columns.Add(this.colCapacity);
            this.Tree.Columns.Add(this.colRate);
            this.Tree.DragDropEnabled = false;
            this.Tree.DragDropNodeCopyEnabled = false;
            this.Tree.GridColumnLines = false;
            this.Tree.GridRowLines = true;
            this.Tree.LicenseKey = "F962CEC7-CD8F-4911-A9E9-CAB39962FC1F";
            this.Tree.Location = new System.Drawing.Point(0, 41);
            this.Tree.Name = "Tree";
            this.Tree.NodesConnector = this.nodeConnector1;
            this.Tree.NodeStyle = this.elementStyle1;
            this.Tree.PathSeparator = ";";
            this.Tree.SelectionFocusAware = false;
            this.Tree.Size = new System.Drawing.Size(445, 252);
            this.Tree.Styles.Add(this.elementStyle1);
            this.Tree.TabIndex = 1;
            this.Tree.Text = "advTree1";
            this.Tree.AfterNodeSelect += new DevComponents.AdvTree.AdvTreeNodeEventHandler(this.Tree_AfterNodeSelect);
            // 
            // colEmpty
            // 
            this.colEmpty.Editable = false;
            this.colEmpty.Name = "colEmpty";
            this.colEmpty.Width.Absolute = 150;
            this.colEmpty.Width.AutoSize = true;
            this.colEmpty.Width.AutoSizeMinHeader = true;
            // 
            // colCapacity
            // 
            this.colCapacity.Name = "colCapacity";
            this.colCapacity.Text = "Pojemność";
            this.colCapacity.Width.Absolute = 100;
            // 
            // colRate
            // 
            this.colRate.Name = "colRate";
            this.colRate.Text = "Cena";
            this.colRate.Width.Absolute = 125;
            this.colRate.Width.AutoSizeMinHeader = true;
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            this.elementStyle1.Class = "";
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // LabDate
            // 
            this.LabDate.BackgroundStyle.Class = "";
            this.LabDate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabDate.Location = new System.Drawing.Point(12, 12);
            this.LabDate.Name = "LabDate";
            this.LabDate.Size = new System.Drawing.Size(101, 23);
            this.LabDate.TabIndex = 3;
            this.LabDate.Text = "Obowiązuje od dnia";
            // 
            // DTDate
            // 
            this.DTDate.AllowEmptyState = false;
            this.DTDate.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DTDate.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTDate.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DTDate.ButtonDropDown.Visible = true;
            this.DTDate.Format = DevComponents.Editors.eDateTimePickerFormat.Short;
            this.DTDate.Location = new System.Drawing.Point(119, 12);
            this.DTDate.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.DTDate.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DTDate.MonthCalendar.BackgroundStyle.Class = "";
            this.DTDate.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTDate.MonthCalendar.ClearButtonVisible = true;
            this.DTDate.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DTDate.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DTDate.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DTDate.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DTDate.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DTDate.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DTDate.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DTDate.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTDate.MonthCalendar.DisplayMonth = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            this.DTDate.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DTDate.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DTDate.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.DTDate.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DTDate.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DTDate.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DTDate.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DTDate.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTDate.MonthCalendar.TodayButtonVisible = true;
            this.DTDate.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DTDate.Name = "DTDate";
            this.DTDate.Size = new System.Drawing.Size(137, 20);
            this.DTDate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DTDate.TabIndex = 25;
            this.DTDate.WatermarkEnabled = false;
            this.DTDate.ValueChanged += new System.EventHandler(this.DTDate_ValueChanged);
            // 
            // BtnAdd
            // 
            this.BtnAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnAdd.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnAdd.Location = new System.Drawing.Point(12, 307);
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Size = new System.Drawing.Size(75, 23);
            this.BtnAdd.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnAdd.TabIndex = 11;
            this.BtnAdd.Text = "Dodaj";
            this.BtnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // BtnDelet
            // 
            this.BtnDelet.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnDelet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnDelet.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnDelet.Location = new System.Drawing.Point(92, 307);
            this.BtnDelet.Name = "BtnDelet";
            this.BtnDelet.Size = new System.Drawing.Size(75, 23);
            this.BtnDelet.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnDelet.TabIndex = 10;
            this.BtnDelet.Text = "Usuń";
            this.BtnDelet.Click += new System.EventHandler(this.BtnDelet_Click);
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 341);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(445, 55);
            this.saveCancelLogo1.TabIndex = 26;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickSave);
            // 
            // FKmRateEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(445, 396);
            this.Controls.Add(this.saveCancelLogo1);
            this.Controls.Add(this.DTDate);
            this.Controls.Add(this.BtnAdd);
            this.Controls.Add(this.BtnDelet);
            this.Controls.Add(this.LabDate);
            this.Controls.Add(this.Tree);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FKmRateEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FKmRateEdit";
            ((System.ComponentModel.ISupportInitialize)(this.Tree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DTDate)).EndInit();
            this.ResumeLayout(false);
        }

        private DevComponents.AdvTree.AdvTree Tree;
        private DevComponents.AdvTree.ColumnHeader colCapacity;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.AdvTree.ColumnHeader colRate;
        private DevComponents.DotNetBar.LabelX LabDate;
        public DevComponents.Editors.DateTimeAdv.DateTimeInput DTDate;
        private DevComponents.DotNetBar.ButtonX BtnAdd;
        private DevComponents.DotNetBar.ButtonX BtnDelet;
        private DevComponents.AdvTree.ColumnHeader colEmpty;
        private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
    }
}
