namespace Torlafen.Reports {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    using Torlafen.ResData;
    using Torlafen.CommonComp;
    using Torlafen.Kernel;

    using DevComponents.DotNetBar;

    using RepParamsDict = System.Collections.Generic.Dictionary<System.String, System.String>;

    public partial class FormAutoGenParams : System.Windows.Forms.Form {
        #region Fields
        private System.ComponentModel.IContainer components;
        private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
        private DevComponents.DotNetBar.Controls.DataGridViewX Grid;
        private DevComponents.DotNetBar.ButtonX BtnAddRecipient;
        private System.Windows.Forms.DataGridViewTextBoxColumn C_OrgUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DevComponents.DotNetBar.ButtonX BtnDelete;
        private DevComponents.DotNetBar.Controls.CheckBoxX RBDay;
        private DevComponents.DotNetBar.Controls.CheckBoxX RBWeek;
        private DevComponents.DotNetBar.Controls.CheckBoxX RBMonth;
        private DevComponents.DotNetBar.Controls.CheckBoxX CHBPdf;
        private DevComponents.DotNetBar.Controls.CheckBoxX CHBXls;
        private DevComponents.DotNetBar.LabelX LabelAnnexType;
        private System.Windows.Forms.GroupBox GrBoxDay;
        private DevComponents.DotNetBar.Controls.CheckBoxX RBHours;
        private DevComponents.DotNetBar.Controls.CheckBoxX RBAllDay;
        private System.Windows.Forms.GroupBox GrBoxWeek;
        private DevComponents.DotNetBar.Controls.CheckBoxX RBMondayFriday;
        private DevComponents.DotNetBar.Controls.CheckBoxX RBAllWeek;
        private DevComponents.DotNetBar.Controls.CheckBoxX RBWeekEnd;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.Editors.IntegerInput IntInputHourStop;
        private DevComponents.Editors.IntegerInput IntInputHourStart;
        private System.Windows.Forms.GroupBox GrBoxMonth;
        private DevComponents.DotNetBar.Controls.CheckBoxX RBMonthDay;
        private DevComponents.Editors.IntegerInput IntInputMonthDay;
        private DevComponents.DotNetBar.LabelX labelX2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel PanelAddRecipient;
        private Torlafen.Kernel.BevelLine bevelLine1;
        private Torlafen.Kernel.BevelLine bevelLine2;
        private System.Windows.Forms.Panel panel2;
        #endregion Fields

        #region Methods
        public FormAutoGenParams(string repParams, string repSymbol) {
            InitializeComponent();
            RBDay.Visible = true;
            RBWeek.Visible = true;
            RBMonth.Visible = true;
            mAutoRepParams.ReportParamsXml = repParams;
            mAutoRepParams.RepSymbol = repSymbol;
            BtnAddRecipient.Image = Torlafen.ResData.Properties.Resources.Add26;
            BtnDelete.Image = Torlafen.ResData.Properties.Resources.Delete16;
            FWorkFilter.NotCheckableCellTooltipText = "Aby zaznaczyć uzupełnij email";
        }
        #endregion Methods

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAutoGenParams));
            this.RBDay = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.RBWeek = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.RBMonth = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.CHBPdf = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.CHBXls = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.LabelAnnexType = new DevComponents.DotNetBar.LabelX();
            this.GrBoxDay = new System.Windows.Forms.GroupBox();
            this.IntInputHourStop = new DevComponents.Editors.IntegerInput();
            this.IntInputHourStart = new DevComponents.Editors.IntegerInput();
            this.RBHours = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.RBAllDay = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.GrBoxWeek = new System.Windows.Forms.GroupBox();
            this.RBMondayFriday = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.RBAllWeek = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.RBWeekEnd = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.GrBoxMonth = new System.Windows.Forms.GroupBox();
            this.RBMonthDay = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.IntInputMonthDay = new DevComponents.Editors.IntegerInput();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.panel1 = new System.Windows.Forms.Panel();
            this.PanelAddRecipient = new System.Windows.Forms.Panel();
            this.BtnDelete = new DevComponents.DotNetBar.ButtonX();
            this.Grid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.C_OrgUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BtnAddRecipient = new DevComponents.DotNetBar.ButtonX();
            this.bevelLine2 = new Torlafen.Kernel.BevelLine();
            this.bevelLine1 = new Torlafen.Kernel.BevelLine();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.GrBoxDay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IntInputHourStop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IntInputHourStart)).BeginInit();
            this.GrBoxWeek.SuspendLayout();
            this.GrBoxMonth.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IntInputMonthDay)).BeginInit();
            this.panel1.SuspendLayout();
            this.PanelAddRecipient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            // 
            // RBDay
            // 
            // 
            // 
            // 
            this.RBDay.BackgroundStyle.Class = "";
            this.RBDay.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RBDay.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.RBDay.Location = new System.Drawing.Point(12, 38);
            this.RBDay.Name = "RBDay";
            this.RBDay.Size = new System.Drawing.Size(100, 23);
            this.RBDay.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.RBDay.TabIndex = 1;
            this.RBDay.Text = "Dzienny";
            this.RBDay.TextColor = System.Drawing.Color.Black;
            this.RBDay.CheckedChanged += new System.EventHandler(this.ChBox_CheckedChanged);
            // 
            // RBWeek
            // 
            // 
            // 
            // 
            this.RBWeek.BackgroundStyle.Class = "";
            this.RBWeek.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RBWeek.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.RBWeek.Location = new System.Drawing.Point(12, 64);
            this.RBWeek.Name = "RBWeek";
            this.RBWeek.Size = new System.Drawing.Size(100, 23);
            this.RBWeek.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.RBWeek.TabIndex = 1;
            this.RBWeek.Text = "Tygodniowy";
            this.RBWeek.TextColor = System.Drawing.Color.Black;
            this.RBWeek.CheckedChanged += new System.EventHandler(this.ChBox_CheckedChanged);
            // 
            // RBMonth
            // 
            // 
            // 
            // 
            this.RBMonth.BackgroundStyle.Class = "";
            this.RBMonth.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RBMonth.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.RBMonth.Location = new System.Drawing.Point(12, 92);
            this.RBMonth.Name = "RBMonth";
            this.RBMonth.Size = new System.Drawing.Size(100, 23);
            this.RBMonth.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.RBMonth.TabIndex = 1;
            this.RBMonth.Text = "Miesięczny";
            this.RBMonth.TextColor = System.Drawing.Color.Black;
            this.RBMonth.CheckedChanged += new System.EventHandler(this.ChBox_CheckedChanged);
            // 
            // CHBPdf
            // 
            // 
            // 
            // 
            this.CHBPdf.BackgroundStyle.Class = "";
            this.CHBPdf.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CHBPdf.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.CHBPdf.Checked = true;
            this.CHBPdf.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CHBPdf.CheckValue = "Y";
            this.CHBPdf.Location = new System.Drawing.Point(3, 3);
            this.CHBPdf.Name = "CHBPdf";
            this.CHBPdf.Size = new System.Drawing.Size(46, 23);
            this.CHBPdf.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CHBPdf.TabIndex = 1;
            this.CHBPdf.Text = "PDF";
            this.CHBPdf.TextColor = System.Drawing.Color.Black;
            // 
            // CHBXls
            // 
            // 
            // 
            // 
            this.CHBXls.BackgroundStyle.Class = "";
            this.CHBXls.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.CHBXls.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.CHBXls.Location = new System.Drawing.Point(51, 3);
            this.CHBXls.Name = "CHBXls";
            this.CHBXls.Size = new System.Drawing.Size(46, 23);
            this.CHBXls.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CHBXls.TabIndex = 1;
            this.CHBXls.Text = "XLS";
            this.CHBXls.TextColor = System.Drawing.Color.Black;
            // 
            // LabelAnnexType
            // 
            // 
            // 
            // 
            this.LabelAnnexType.BackgroundStyle.Class = "";
            this.LabelAnnexType.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelAnnexType.ForeColor = System.Drawing.Color.Black;
            this.LabelAnnexType.Location = new System.Drawing.Point(12, 185);
            this.LabelAnnexType.Name = "LabelAnnexType";
            this.LabelAnnexType.Size = new System.Drawing.Size(75, 23);
            this.LabelAnnexType.TabIndex = 5;
            this.LabelAnnexType.Text = "Typ załacznika";
            // 
            // GrBoxDay
            // 
            this.GrBoxDay.Controls.Add(this.IntInputHourStop);
            this.GrBoxDay.Controls.Add(this.IntInputHourStart);
            this.GrBoxDay.Controls.Add(this.RBHours);
            this.GrBoxDay.Controls.Add(this.labelX1);
            this.GrBoxDay.Controls.Add(this.RBAllDay);
            this.GrBoxDay.Location = new System.Drawing.Point(123, 38);
            this.GrBoxDay.Name = "GrBoxDay";
            this.GrBoxDay.Size = new System.Drawing.Size(223, 74);
            this.GrBoxDay.TabIndex = 6;
            this.GrBoxDay.TabStop = false;
            this.GrBoxDay.Text = "Zakres raportu dziennego";
            this.GrBoxDay.Visible = false;
            // 
            // IntInputHourStop
            // 
            // 
            // 
            // 
            this.IntInputHourStop.BackgroundStyle.Class = "DateTimeInputBackground";
            this.IntInputHourStop.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.IntInputHourStop.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.IntInputHourStop.Location = new System.Drawing.Point(121, 43);
            this.IntInputHourStop.MaxValue = 24;
            this.IntInputHourStop.MinValue = 0;
            this.IntInputHourStop.Name = "IntInputHourStop";
            this.IntInputHourStop.Size = new System.Drawing.Size(21, 20);
            this.IntInputHourStop.TabIndex = 2;
            this.IntInputHourStop.Value = 16;
            // 
            // IntInputHourStart
            // 
            // 
            // 
            // 
            this.IntInputHourStart.BackgroundStyle.Class = "DateTimeInputBackground";
            this.IntInputHourStart.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.IntInputHourStart.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.IntInputHourStart.Location = new System.Drawing.Point(89, 43);
            this.IntInputHourStart.MaxValue = 23;
            this.IntInputHourStart.MinValue = 0;
            this.IntInputHourStart.Name = "IntInputHourStart";
            this.IntInputHourStart.Size = new System.Drawing.Size(21, 20);
            this.IntInputHourStart.TabIndex = 2;
            this.IntInputHourStart.Value = 8;
            // 
            // RBHours
            // 
            // 
            // 
            // 
            this.RBHours.BackgroundStyle.Class = "";
            this.RBHours.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RBHours.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.RBHours.Location = new System.Drawing.Point(28, 41);
            this.RBHours.Name = "RBHours";
            this.RBHours.Size = new System.Drawing.Size(60, 23);
            this.RBHours.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.RBHours.TabIndex = 1;
            this.RBHours.Text = "godziny";
            this.RBHours.TextColor = System.Drawing.Color.Black;
            // 
            // labelX1
            // 
            this.labelX1.AutoSize = true;
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.Class = "";
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Location = new System.Drawing.Point(113, 43);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(6, 15);
            this.labelX1.TabIndex = 5;
            this.labelX1.Text = "-";
            // 
            // RBAllDay
            // 
            // 
            // 
            // 
            this.RBAllDay.BackgroundStyle.Class = "";
            this.RBAllDay.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RBAllDay.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.RBAllDay.Checked = true;
            this.RBAllDay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RBAllDay.CheckValue = "Y";
            this.RBAllDay.Location = new System.Drawing.Point(28, 18);
            this.RBAllDay.Name = "RBAllDay";
            this.RBAllDay.Size = new System.Drawing.Size(100, 23);
            this.RBAllDay.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.RBAllDay.TabIndex = 1;
            this.RBAllDay.Text = "Cały dzień";
            this.RBAllDay.TextColor = System.Drawing.Color.Black;
            // 
            // GrBoxWeek
            // 
            this.GrBoxWeek.Controls.Add(this.RBMondayFriday);
            this.GrBoxWeek.Controls.Add(this.RBAllWeek);
            this.GrBoxWeek.Controls.Add(this.RBWeekEnd);
            this.GrBoxWeek.Location = new System.Drawing.Point(123, 38);
            this.GrBoxWeek.Name = "GrBoxWeek";
            this.GrBoxWeek.Size = new System.Drawing.Size(223, 91);
            this.GrBoxWeek.TabIndex = 6;
            this.GrBoxWeek.TabStop = false;
            this.GrBoxWeek.Text = "Zakres raportu tygodniowego";
            this.GrBoxWeek.Visible = false;
            // 
            // RBMondayFriday
            // 
            // 
            // 
            // 
            this.RBMondayFriday.BackgroundStyle.Class = "";
            this.RBMondayFriday.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RBMondayFriday.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.RBMondayFriday.Location = new System.Drawing.Point(28, 41);
            this.RBMondayFriday.Name = "RBMondayFriday";
            this.RBMondayFriday.Size = new System.Drawing.Size(100, 23);
            this.RBMondayFriday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.RBMondayFriday.TabIndex = 1;
            this.RBMondayFriday.Text = "od Pn do Pt";
            this.RBMondayFriday.TextColor = System.Drawing.Color.Black;
            // 
            // RBAllWeek
            // 
            // 
            // 
            // 
            this.RBAllWeek.BackgroundStyle.Class = "";
            this.RBAllWeek.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RBAllWeek.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.RBAllWeek.Checked = true;
            this.RBAllWeek.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RBAllWeek.CheckValue = "Y";
            this.RBAllWeek.Location = new System.Drawing.Point(28, 18);
            this.RBAllWeek.Name = "RBAllWeek";
            this.RBAllWeek.Size = new System.Drawing.Size(100, 23);
            this.RBAllWeek.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.RBAllWeek.TabIndex = 1;
            this.RBAllWeek.Text = "Cały tydzień";
            this.RBAllWeek.TextColor = System.Drawing.Color.Black;
            // 
            // RBWeekEnd
            // 
            // 
            // 
            // 
            this.RBWeekEnd.BackgroundStyle.Class = "";
            this.RBWeekEnd.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RBWeekEnd.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.RBWeekEnd.Location = new System.Drawing.Point(28, 64);
            this.RBWeekEnd.Name = "RBWeekEnd";
            this.RBWeekEnd.Size = new System.Drawing.Size(147, 23);
            this.RBWeekEnd.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.RBWeekEnd.TabIndex = 1;
            this.RBWeekEnd.Text = "Tylko weekend (So, N)";
            this.RBWeekEnd.TextColor = System.Drawing.Color.Black;
            // 
            // GrBoxMonth
            // 
            this.GrBoxMonth.Controls.Add(this.RBMonthDay);
            this.GrBoxMonth.Controls.Add(this.IntInputMonthDay);
            this.GrBoxMonth.Controls.Add(this.labelX2);
            this.GrBoxMonth.Location = new System.Drawing.Point(123, 38);
            this.GrBoxMonth.Name = "GrBoxMonth";
            this.GrBoxMonth.Size = new System.Drawing.Size(223, 49);
            this.GrBoxMonth.TabIndex = 6;
            this.GrBoxMonth.TabStop = false;
            this.GrBoxMonth.Text = "Zakres raportu miesięcznego";
            this.GrBoxMonth.Visible = false;
            // 
            // RBMonthDay
            // 
            this.RBMonthDay.AutoSize = true;
            // 
            // 
            // 
            this.RBMonthDay.BackgroundStyle.Class = "";
            this.RBMonthDay.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.RBMonthDay.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.RBMonthDay.Checked = true;
            this.RBMonthDay.CheckState = System.Windows.Forms.CheckState.Checked;
            this.RBMonthDay.CheckValue = "Y";
            this.RBMonthDay.Location = new System.Drawing.Point(28, 20);
            this.RBMonthDay.Name = "RBMonthDay";
            this.RBMonthDay.Size = new System.Drawing.Size(37, 15);
            this.RBMonthDay.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.RBMonthDay.TabIndex = 1;
            this.RBMonthDay.Text = "Od";
            this.RBMonthDay.TextColor = System.Drawing.Color.Black;
            // 
            // IntInputMonthDay
            // 
            // 
            // 
            // 
            this.IntInputMonthDay.BackgroundStyle.Class = "DateTimeInputBackground";
            this.IntInputMonthDay.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.IntInputMonthDay.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.IntInputMonthDay.Location = new System.Drawing.Point(69, 18);
            this.IntInputMonthDay.MaxValue = 30;
            this.IntInputMonthDay.MinValue = 1;
            this.IntInputMonthDay.Name = "IntInputMonthDay";
            this.IntInputMonthDay.Size = new System.Drawing.Size(21, 20);
            this.IntInputMonthDay.TabIndex = 2;
            this.IntInputMonthDay.Value = 1;
            // 
            // labelX2
            // 
            this.labelX2.AutoSize = true;
            // 
            // 
            // 
            this.labelX2.BackgroundStyle.Class = "";
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.ForeColor = System.Drawing.Color.Black;
            this.labelX2.Location = new System.Drawing.Point(95, 20);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(70, 15);
            this.labelX2.TabIndex = 5;
            this.labelX2.Text = "dnia miesiąca";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CHBPdf);
            this.panel1.Controls.Add(this.CHBXls);
            this.panel1.Location = new System.Drawing.Point(96, 181);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(126, 32);
            this.panel1.TabIndex = 7;
            // 
            // PanelAddRecipient
            // 
            this.PanelAddRecipient.BackColor = System.Drawing.Color.White;
            this.PanelAddRecipient.Controls.Add(this.BtnDelete);
            this.PanelAddRecipient.Controls.Add(this.Grid);
            this.PanelAddRecipient.Controls.Add(this.panel2);
            this.PanelAddRecipient.Controls.Add(this.BtnAddRecipient);
            this.PanelAddRecipient.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelAddRecipient.Location = new System.Drawing.Point(0, 219);
            this.PanelAddRecipient.Name = "PanelAddRecipient";
            this.PanelAddRecipient.Size = new System.Drawing.Size(356, 383);
            this.PanelAddRecipient.TabIndex = 8;
            // 
            // BtnDelete
            // 
            this.BtnDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnDelete.BackColor = System.Drawing.Color.Transparent;
            this.BtnDelete.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BtnDelete.FocusCuesEnabled = false;
            this.BtnDelete.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BtnDelete.ForeColor = System.Drawing.Color.Black;
            this.BtnDelete.Location = new System.Drawing.Point(264, 351);
            this.BtnDelete.Name = "BtnDelete";
            this.BtnDelete.Size = new System.Drawing.Size(80, 22);
            this.BtnDelete.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnDelete.TabIndex = 92;
            this.BtnDelete.Text = "Usuń";
            this.BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // Grid
            // 
            this.Grid.AllowUserToAddRows = false;
            this.Grid.AllowUserToDeleteRows = false;
            this.Grid.AllowUserToResizeColumns = false;
            this.Grid.AllowUserToResizeRows = false;
            this.Grid.BackgroundColor = System.Drawing.Color.White;
            this.Grid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Grid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(225, 225, 225);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.Grid.ColumnHeadersHeight = 40;
            this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.Grid.ColumnHeadersVisible = false;
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.C_OrgUnit});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(225, 225, 225);
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.Grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.Grid.Dock = System.Windows.Forms.DockStyle.Top;
            this.Grid.GridColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.Grid.HighlightSelectedColumnHeaders = false;
            this.Grid.Location = new System.Drawing.Point(0, 1);
            this.Grid.MultiSelect = false;
            this.Grid.Name = "Grid";
            this.Grid.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(225, 225, 225);
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.Grid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.Grid.RowHeadersVisible = false;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(225, 225, 225);
            this.Grid.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.Grid.RowTemplate.Height = 40;
            this.Grid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.Grid.ShowCellToolTips = false;
            this.Grid.ShowEditingIcon = false;
            this.Grid.ShowRowErrors = false;
            this.Grid.Size = new System.Drawing.Size(356, 330);
            this.Grid.TabIndex = 61;
            this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
            // 
            // C_OrgUnit
            // 
            this.C_OrgUnit.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.C_OrgUnit.HeaderText = "Jednostka";
            this.C_OrgUnit.Name = "C_OrgUnit";
            this.C_OrgUnit.ReadOnly = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Gainsboro;
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(356, 1);
            this.panel2.TabIndex = 1;
            // 
            // BtnAddRecipient
            // 
            this.BtnAddRecipient.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAddRecipient.AutoSize = true;
            this.BtnAddRecipient.BackColor = System.Drawing.Color.Transparent;
            this.BtnAddRecipient.ColorTable = DevComponents.DotNetBar.eButtonColor.Office2007WithBackground;
            this.BtnAddRecipient.FocusCuesEnabled = false;
            this.BtnAddRecipient.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BtnAddRecipient.ForeColor = System.Drawing.Color.Black;
            this.BtnAddRecipient.Location = new System.Drawing.Point(12, 351);
            this.BtnAddRecipient.Name = "BtnAddRecipient";
            this.BtnAddRecipient.Size = new System.Drawing.Size(128, 22);
            this.BtnAddRecipient.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.BtnAddRecipient.TabIndex = 60;
            this.BtnAddRecipient.Text = "Dodaj odbiorcę";
            this.BtnAddRecipient.Click += new System.EventHandler(this.BtnAddRecipient_Click);
            // 
            // bevelLine2
            // 
            this.bevelLine2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bevelLine2.Angle = 90;
            this.bevelLine2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine2.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine2.Location = new System.Drawing.Point(0, 151);
            this.bevelLine2.Name = "bevelLine2";
            this.bevelLine2.Size = new System.Drawing.Size(356, 23);
            this.bevelLine2.TabIndex = 3;
            this.bevelLine2.Text = "Odbiorcy raportu email";
            // 
            // bevelLine1
            // 
            this.bevelLine1.Angle = 90;
            this.bevelLine1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
            this.bevelLine1.Location = new System.Drawing.Point(0, 0);
            this.bevelLine1.Name = "bevelLine1";
            this.bevelLine1.Size = new System.Drawing.Size(356, 23);
            this.bevelLine1.TabIndex = 2;
            this.bevelLine1.Text = "Tryb wysyłania raportu email";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn1.HeaderText = "Jednostka";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 602);
            this.okCancelLogo1.LogoVisible = false;
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(356, 48);
            this.okCancelLogo1.TabIndex = 0;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // FormAutoGenParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(356, 650);
            this.Controls.Add(this.PanelAddRecipient);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.LabelAnnexType);
            this.Controls.Add(this.bevelLine2);
            this.Controls.Add(this.bevelLine1);
            this.Controls.Add(this.RBMonth);
            this.Controls.Add(this.RBWeek);
            this.Controls.Add(this.RBDay);
            this.Controls.Add(this.okCancelLogo1);
            this.Controls.Add(this.GrBoxMonth);
            this.Controls.Add(this.GrBoxDay);
            this.Controls.Add(this.GrBoxWeek);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAutoGenParams";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Automatyczne generowanie raportów na email";
            this.Load += new System.EventHandler(this.FormAutoGenParams_Load);
            this.GrBoxDay.ResumeLayout(false);
            this.GrBoxDay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IntInputHourStop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IntInputHourStart)).EndInit();
            this.GrBoxWeek.ResumeLayout(false);
            this.GrBoxMonth.ResumeLayout(false);
            this.GrBoxMonth.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.IntInputMonthDay)).EndInit();
            this.panel1.ResumeLayout(false);
            this.PanelAddRecipient.ResumeLayout(false);
            this.PanelAddRecipient.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Windows Form Designer generated code

    }
}
