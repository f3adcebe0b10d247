namespace Torlafen.CardFiles
{
    partial class VehicleCfgTemplateCanv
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelTemplateFile = new System.Windows.Forms.Label();
            this.TextBoxDevSerial = new System.Windows.Forms.TextBox();
            this.LabelDevSerial = new System.Windows.Forms.Label();
            this.ColModel1 = new XPTable.Models.ColumnModel();
            this.ColCheckActive = new XPTable.Models.CheckBoxColumn();
            this.ColParam = new XPTable.Models.TextColumn();
            this.ColSensor = new XPTable.Models.TextColumn();
            this.TabModel1 = new XPTable.Models.TableModel();
            this.TabXP_act = new XPTable.Models.Table();
            this.LabelTemplateView = new System.Windows.Forms.Label();
            this.ComboTemplateList = new DevComponents.DotNetBar.Controls.ComboTree();
            this.ComboCol_Name = new DevComponents.AdvTree.ColumnHeader();
            this.ComboCol_DevType = new DevComponents.AdvTree.ColumnHeader();
            this.ComboCol_Version = new DevComponents.AdvTree.ColumnHeader();
            this.LabelOpenGate = new System.Windows.Forms.Label();
            this.CheckBoxRun = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.TabXP_act)).BeginInit();
            this.SuspendLayout();
            // 
            // LabelTemplateFile
            // 
            this.LabelTemplateFile.Location = new System.Drawing.Point(17, 31);
            this.LabelTemplateFile.Name = "LabelTemplateFile";
            this.LabelTemplateFile.Size = new System.Drawing.Size(153, 23);
            this.LabelTemplateFile.TabIndex = 18;
            this.LabelTemplateFile.Text = "---Plik szablonu";
            this.LabelTemplateFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxDevSerial
            // 
            this.TextBoxDevSerial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxDevSerial.Location = new System.Drawing.Point(172, 0);
            this.TextBoxDevSerial.Name = "TextBoxDevSerial";
            this.TextBoxDevSerial.Size = new System.Drawing.Size(425, 20);
            this.TextBoxDevSerial.TabIndex = 1;
            // 
            // LabelDevSerial
            // 
            this.LabelDevSerial.Location = new System.Drawing.Point(17, -1);
            this.LabelDevSerial.Name = "LabelDevSerial";
            this.LabelDevSerial.Size = new System.Drawing.Size(153, 23);
            this.LabelDevSerial.TabIndex = 17;
            this.LabelDevSerial.Text = "---Numer seryjny urządzenia";
            this.LabelDevSerial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LabelDevSerial.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LabelDevSerial_MouseClick);
            // 
            // ColModel1
            // 
            this.ColModel1.Columns.AddRange(new XPTable.Models.Column[] {
            this.ColCheckActive,
            this.ColParam,
            this.ColSensor});
            this.ColModel1.HeaderHeight = 22;
            // 
            // ColCheckActive
            // 
            this.ColCheckActive.Alignment = XPTable.Models.ColumnAlignment.Center;
            this.ColCheckActive.Width = 17;
            // 
            // ColParam
            // 
            this.ColParam.Editable = false;
            this.ColParam.Text = "---Parametr";
            this.ColParam.Width = 270;
            // 
            // ColSensor
            // 
            this.ColSensor.Editable = false;
            this.ColSensor.Text = "---Czujnik";
            this.ColSensor.Width = 270;
            // 
            // TabModel1
            // 
            this.TabModel1.RowHeight = 18;
            // 
            // TabXP_act
            // 
            this.TabXP_act.AlternatingRowColor = System.Drawing.Color.Empty;
            this.TabXP_act.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TabXP_act.ColumnModel = this.ColModel1;
            this.TabXP_act.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TabXP_act.FullRowSelect = true;
            this.TabXP_act.GridLines = XPTable.Models.GridLines.Both;
            this.TabXP_act.HeaderFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.TabXP_act.Location = new System.Drawing.Point(20, 103);
            this.TabXP_act.MinimumSize = new System.Drawing.Size(100, 100);
            this.TabXP_act.Name = "TabXP_act";
            this.TabXP_act.SelectionStyle = XPTable.Models.SelectionStyle.Grid;
            this.TabXP_act.Size = new System.Drawing.Size(577, 218);
            this.TabXP_act.TabIndex = 182;
            this.TabXP_act.TableModel = this.TabModel1;
            this.TabXP_act.Text = "table1";
            this.TabXP_act.CellCheckChanged += new XPTable.Events.CellCheckBoxEventHandler(this.TabXP_act_CellCheckChanged);
            // 
            // LabelTemplateView
            // 
            this.LabelTemplateView.Location = new System.Drawing.Point(17, 86);
            this.LabelTemplateView.Name = "LabelTemplateView";
            this.LabelTemplateView.Size = new System.Drawing.Size(153, 17);
            this.LabelTemplateView.TabIndex = 18;
            this.LabelTemplateView.Text = "---Podgląd szablonu";
            this.LabelTemplateView.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ComboTemplateList
            // 
            this.ComboTemplateList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboTemplateList.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.ComboTemplateList.BackgroundStyle.Class = "TextBoxBorder";
            this.ComboTemplateList.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ComboTemplateList.ButtonDropDown.Visible = true;
            this.ComboTemplateList.Columns.Add(this.ComboCol_Name);
            this.ComboTemplateList.Columns.Add(this.ComboCol_DevType);
            this.ComboTemplateList.Columns.Add(this.ComboCol_Version);
            this.ComboTemplateList.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
            this.ComboTemplateList.Location = new System.Drawing.Point(172, 31);
            this.ComboTemplateList.Name = "ComboTemplateList";
            this.ComboTemplateList.Size = new System.Drawing.Size(425, 23);
            this.ComboTemplateList.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ComboTemplateList.TabIndex = 183;
            this.ComboTemplateList.SelectedIndexChanged += new System.EventHandler(this.ComboTemplateList_SelectedIndexChanged);
            // 
            // ComboCol_Name
            // 
            this.ComboCol_Name.DoubleClickAutoSize = false;
            this.ComboCol_Name.Editable = false;
            this.ComboCol_Name.MinimumWidth = 10;
            this.ComboCol_Name.Name = "ComboCol_Name";
            this.ComboCol_Name.Text = "---Nazwa szablonu";
            this.ComboCol_Name.Width.Absolute = 10;
            this.ComboCol_Name.Width.AutoSize = true;
            // 
            // ComboCol_DevType
            // 
            this.ComboCol_DevType.DoubleClickAutoSize = false;
            this.ComboCol_DevType.Editable = false;
            this.ComboCol_DevType.MinimumWidth = 100;
            this.ComboCol_DevType.Name = "ComboCol_DevType";
            this.ComboCol_DevType.Text = "---Typ urządzenia";
            this.ComboCol_DevType.Width.Absolute = 100;
            // 
            // ComboCol_Version
            // 
            this.ComboCol_Version.DoubleClickAutoSize = false;
            this.ComboCol_Version.Editable = false;
            this.ComboCol_Version.MinimumWidth = 10;
            this.ComboCol_Version.Name = "ComboCol_Version";
            this.ComboCol_Version.Text = "---Wersja";
            this.ComboCol_Version.Width.Absolute = 20;
            // 
            // LabelOpenGate
            // 
            this.LabelOpenGate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LabelOpenGate.Location = new System.Drawing.Point(599, 3);
            this.LabelOpenGate.Name = "LabelOpenGate";
            this.LabelOpenGate.Size = new System.Drawing.Size(8, 16);
            this.LabelOpenGate.TabIndex = 184;
            this.LabelOpenGate.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LabelOpenGate_MouseDoubleClick);
            // 
            // CheckBoxRun
            // 
            this.CheckBoxRun.AutoSize = true;
            this.CheckBoxRun.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CheckBoxRun.Location = new System.Drawing.Point(51, 63);
            this.CheckBoxRun.Name = "CheckBoxRun";
            this.CheckBoxRun.Size = new System.Drawing.Size(135, 17);
            this.CheckBoxRun.TabIndex = 185;
            this.CheckBoxRun.Text = "Uruchom urządzenie(a)";
            this.CheckBoxRun.UseVisualStyleBackColor = true;
            // 
            // VehicleCfgTemplateCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CheckBoxRun);
            this.Controls.Add(this.LabelOpenGate);
            this.Controls.Add(this.ComboTemplateList);
            this.Controls.Add(this.TabXP_act);
            this.Controls.Add(this.LabelTemplateView);
            this.Controls.Add(this.LabelTemplateFile);
            this.Controls.Add(this.TextBoxDevSerial);
            this.Controls.Add(this.LabelDevSerial);
            this.Name = "VehicleCfgTemplateCanv";
            this.Size = new System.Drawing.Size(617, 324);
            ((System.ComponentModel.ISupportInitialize)(this.TabXP_act)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LabelTemplateFile;
        public System.Windows.Forms.TextBox TextBoxDevSerial;
        private System.Windows.Forms.Label LabelDevSerial;
        private XPTable.Models.ColumnModel ColModel1;
        public XPTable.Models.TableModel TabModel1;
        public XPTable.Models.TextColumn ColParam;
        public XPTable.Models.TextColumn ColSensor;
        public XPTable.Models.Table TabXP_act;
        public XPTable.Models.CheckBoxColumn ColCheckActive;
        private System.Windows.Forms.Label LabelTemplateView;
        public DevComponents.DotNetBar.Controls.ComboTree ComboTemplateList;
        public DevComponents.AdvTree.ColumnHeader ComboCol_Name;
        public DevComponents.AdvTree.ColumnHeader ComboCol_DevType;
        public DevComponents.AdvTree.ColumnHeader ComboCol_Version;
        private System.Windows.Forms.Label LabelOpenGate;
        private System.Windows.Forms.CheckBox CheckBoxRun;
    }
}
