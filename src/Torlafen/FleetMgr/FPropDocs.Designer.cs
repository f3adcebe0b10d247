namespace Torlafen.FleetMgr
{
    partial class FPropDocs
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
            this.LabelNrProtok = new System.Windows.Forms.Label();
            this.TBoxDocNrTxt = new System.Windows.Forms.TextBox();
            this.LabelDate = new System.Windows.Forms.Label();
            this.TPickerDate = new System.Windows.Forms.DateTimePicker();
            this.LabelPlace = new System.Windows.Forms.Label();
            this.TBoxPlace = new System.Windows.Forms.TextBox();
            this.TBoxSupervisor = new System.Windows.Forms.TextBox();
            this.LabelSupervisor = new System.Windows.Forms.Label();
            this.LabelWorker = new System.Windows.Forms.Label();
            this.CBWorkers = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.TBoxMeter = new System.Windows.Forms.TextBox();
            this.LabelMeter = new System.Windows.Forms.Label();
            this.LabelEquipment = new System.Windows.Forms.Label();
            this.LabelInfo = new System.Windows.Forms.Label();
            this.TBoxInfo = new System.Windows.Forms.TextBox();
            this.BtnPrint = new DevComponents.DotNetBar.ButtonX();
            this.LabelXDocType = new DevComponents.DotNetBar.LabelX();
            this.label1 = new System.Windows.Forms.Label();
            this.BtnAddDamage = new DevComponents.DotNetBar.ButtonX();
            this.BLineWorker = new Torlafen.Kernel.BevelLine();
            this.BLineVehicle = new Torlafen.Kernel.BevelLine();
            this.BLineHeader = new Torlafen.Kernel.BevelLine();
            this.BLineDocType = new Torlafen.Kernel.BevelLine();
            this.LabelFuelLevel = new System.Windows.Forms.Label();
            this.TBFuelLevel = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.ListVehEquip = new Torlafen.CommonComp.TagListView();
            this.LabelMeterWarning = new DevComponents.DotNetBar.LabelX();
            this.LabelFuelLevelWarning = new DevComponents.DotNetBar.LabelX();
            this.superTooltip1 = new DevComponents.DotNetBar.SuperTooltip();
            this.LabelMpk = new System.Windows.Forms.Label();
            this.CBoxMPK = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.DamagesPanel = new System.Windows.Forms.Panel();
            this.InformationPanel = new System.Windows.Forms.Panel();
            this.EquipmentPanel = new System.Windows.Forms.Panel();
            this.VehicleOtherDataPanel = new System.Windows.Forms.Panel();
            this.DamagesPanel.SuspendLayout();
            this.InformationPanel.SuspendLayout();
            this.EquipmentPanel.SuspendLayout();
            this.VehicleOtherDataPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelNrProtok
            // 
            this.LabelNrProtok.Location = new System.Drawing.Point(15, 89);
            this.LabelNrProtok.Name = "LabelNrProtok";
            this.LabelNrProtok.Size = new System.Drawing.Size(77, 17);
            this.LabelNrProtok.TabIndex = 153;
            this.LabelNrProtok.Text = "Nr protokołu";
            this.LabelNrProtok.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxDocNrTxt
            // 
            this.TBoxDocNrTxt.Location = new System.Drawing.Point(98, 86);
            this.TBoxDocNrTxt.Name = "TBoxDocNrTxt";
            this.TBoxDocNrTxt.Size = new System.Drawing.Size(197, 20);
            this.TBoxDocNrTxt.TabIndex = 154;
            this.TBoxDocNrTxt.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // LabelDate
            // 
            this.LabelDate.Location = new System.Drawing.Point(302, 89);
            this.LabelDate.Name = "LabelDate";
            this.LabelDate.Size = new System.Drawing.Size(99, 13);
            this.LabelDate.TabIndex = 155;
            this.LabelDate.Text = "Data przekazania";
            this.LabelDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TPickerDate
            // 
            this.TPickerDate.CustomFormat = "yyyy-MM-dd HH:mm";
            this.TPickerDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.TPickerDate.Location = new System.Drawing.Point(407, 86);
            this.TPickerDate.Name = "TPickerDate";
            this.TPickerDate.Size = new System.Drawing.Size(185, 20);
            this.TPickerDate.TabIndex = 156;
            this.TPickerDate.ValueChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // LabelPlace
            // 
            this.LabelPlace.Location = new System.Drawing.Point(12, 115);
            this.LabelPlace.Name = "LabelPlace";
            this.LabelPlace.Size = new System.Drawing.Size(80, 13);
            this.LabelPlace.TabIndex = 157;
            this.LabelPlace.Text = "Miejscowość";
            this.LabelPlace.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxPlace
            // 
            this.TBoxPlace.Location = new System.Drawing.Point(98, 112);
            this.TBoxPlace.Name = "TBoxPlace";
            this.TBoxPlace.Size = new System.Drawing.Size(197, 20);
            this.TBoxPlace.TabIndex = 158;
            this.TBoxPlace.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // TBoxSupervisor
            // 
            this.TBoxSupervisor.Location = new System.Drawing.Point(407, 112);
            this.TBoxSupervisor.Name = "TBoxSupervisor";
            this.TBoxSupervisor.ReadOnly = true;
            this.TBoxSupervisor.Size = new System.Drawing.Size(185, 20);
            this.TBoxSupervisor.TabIndex = 160;
            // 
            // LabelSupervisor
            // 
            this.LabelSupervisor.Location = new System.Drawing.Point(302, 115);
            this.LabelSupervisor.Name = "LabelSupervisor";
            this.LabelSupervisor.Size = new System.Drawing.Size(100, 13);
            this.LabelSupervisor.TabIndex = 159;
            this.LabelSupervisor.Text = "Nadzorujący mienie";
            this.LabelSupervisor.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelWorker
            // 
            this.LabelWorker.Location = new System.Drawing.Point(-8, 170);
            this.LabelWorker.Name = "LabelWorker";
            this.LabelWorker.Size = new System.Drawing.Size(100, 13);
            this.LabelWorker.TabIndex = 10007;
            this.LabelWorker.Text = "Pracownik";
            this.LabelWorker.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBWorkers
            // 
            this.CBWorkers.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.CBWorkers.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CBWorkers.DisplayMember = "Text";
            this.CBWorkers.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBWorkers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CBWorkers.FormattingEnabled = true;
            this.CBWorkers.ItemHeight = 17;
            this.CBWorkers.Location = new System.Drawing.Point(98, 165);
            this.CBWorkers.Name = "CBWorkers";
            this.CBWorkers.Size = new System.Drawing.Size(197, 23);
            this.CBWorkers.Sorted = true;
            this.CBWorkers.TabIndex = 10005;
            this.CBWorkers.SelectedIndexChanged += new System.EventHandler(this.CBWorkers_SelectedIndexChanged);
            // 
            // TBoxMeter
            // 
            this.TBoxMeter.Location = new System.Drawing.Point(98, 217);
            this.TBoxMeter.Name = "TBoxMeter";
            this.TBoxMeter.Size = new System.Drawing.Size(168, 20);
            this.TBoxMeter.TabIndex = 10010;
            this.TBoxMeter.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // LabelMeter
            // 
            this.LabelMeter.Location = new System.Drawing.Point(9, 220);
            this.LabelMeter.Name = "LabelMeter";
            this.LabelMeter.Size = new System.Drawing.Size(83, 13);
            this.LabelMeter.TabIndex = 10009;
            this.LabelMeter.Text = "Stan licznika";
            this.LabelMeter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelEquipment
            // 
            this.LabelEquipment.Location = new System.Drawing.Point(9, 6);
            this.LabelEquipment.Name = "LabelEquipment";
            this.LabelEquipment.Size = new System.Drawing.Size(157, 13);
            this.LabelEquipment.TabIndex = 10011;
            this.LabelEquipment.Text = "Wyposażenie dodatkowe";
            this.LabelEquipment.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelInfo
            // 
            this.LabelInfo.Location = new System.Drawing.Point(9, 6);
            this.LabelInfo.Name = "LabelInfo";
            this.LabelInfo.Size = new System.Drawing.Size(83, 13);
            this.LabelInfo.TabIndex = 10012;
            this.LabelInfo.Text = "Uwagi";
            this.LabelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TBoxInfo
            // 
            this.TBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxInfo.Location = new System.Drawing.Point(12, 24);
            this.TBoxInfo.Multiline = true;
            this.TBoxInfo.Name = "TBoxInfo";
            this.TBoxInfo.Size = new System.Drawing.Size(580, 77);
            this.TBoxInfo.TabIndex = 10013;
            this.TBoxInfo.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // BtnPrint
            // 
            this.BtnPrint.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnPrint.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnPrint.Location = new System.Drawing.Point(203, 576);
            this.BtnPrint.Name = "BtnPrint";
            this.BtnPrint.Size = new System.Drawing.Size(146, 23);
            this.BtnPrint.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.BtnPrint.TabIndex = 10016;
            this.BtnPrint.Text = "Drukuj";
            this.BtnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
            // 
            // LabelXDocType
            // 
            this.LabelXDocType.BackgroundStyle.Class = "";
            this.LabelXDocType.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelXDocType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelXDocType.Location = new System.Drawing.Point(12, 29);
            this.LabelXDocType.Name = "LabelXDocType";
            this.LabelXDocType.Size = new System.Drawing.Size(580, 21);
            this.LabelXDocType.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.LabelXDocType.TabIndex = 10017;
            this.LabelXDocType.Text = "labelX1";
            this.LabelXDocType.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(272, 220);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 10018;
            this.label1.Text = "(km)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtnAddDamage
            // 
            this.BtnAddDamage.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAddDamage.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.BtnAddDamage.Location = new System.Drawing.Point(12, 8);
            this.BtnAddDamage.Name = "BtnAddDamage";
            this.BtnAddDamage.Size = new System.Drawing.Size(115, 23);
            this.BtnAddDamage.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.BtnAddDamage.TabIndex = 10019;
            this.BtnAddDamage.Text = "Dodaj uszkodzenia";
            this.BtnAddDamage.Click += new System.EventHandler(this.BtnAddDamage_Click);
            // 
            // BLineWorker
            // 
            this.BLineWorker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineWorker.Angle = 90;
            this.BLineWorker.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineWorker.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineWorker.Location = new System.Drawing.Point(12, 138);
            this.BLineWorker.Name = "BLineWorker";
            this.BLineWorker.Size = new System.Drawing.Size(580, 18);
            this.BLineWorker.TabIndex = 10008;
            this.BLineWorker.Text = "Dane pracownika";
            // 
            // BLineVehicle
            // 
            this.BLineVehicle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineVehicle.Angle = 90;
            this.BLineVehicle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineVehicle.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineVehicle.Location = new System.Drawing.Point(12, 194);
            this.BLineVehicle.Name = "BLineVehicle";
            this.BLineVehicle.Size = new System.Drawing.Size(580, 18);
            this.BLineVehicle.TabIndex = 150;
            this.BLineVehicle.Text = "Dane pojazdu";
            // 
            // BLineHeader
            // 
            this.BLineHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineHeader.Angle = 90;
            this.BLineHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineHeader.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineHeader.Location = new System.Drawing.Point(12, 62);
            this.BLineHeader.Name = "BLineHeader";
            this.BLineHeader.Size = new System.Drawing.Size(580, 18);
            this.BLineHeader.TabIndex = 149;
            this.BLineHeader.Text = "Nagłówek dokumentu";
            // 
            // BLineDocType
            // 
            this.BLineDocType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BLineDocType.Angle = 90;
            this.BLineDocType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineDocType.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineDocType.Location = new System.Drawing.Point(12, 4);
            this.BLineDocType.Name = "BLineDocType";
            this.BLineDocType.Size = new System.Drawing.Size(580, 18);
            this.BLineDocType.TabIndex = 148;
            this.BLineDocType.Text = "Typ dokumentu";
            // 
            // LabelFuelLevel
            // 
            this.LabelFuelLevel.Location = new System.Drawing.Point(318, 220);
            this.LabelFuelLevel.Name = "LabelFuelLevel";
            this.LabelFuelLevel.Size = new System.Drawing.Size(83, 13);
            this.LabelFuelLevel.TabIndex = 10009;
            this.LabelFuelLevel.Text = "Poziom paliwa";
            this.LabelFuelLevel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBFuelLevel
            // 
            this.TBFuelLevel.Location = new System.Drawing.Point(407, 217);
            this.TBFuelLevel.Name = "TBFuelLevel";
            this.TBFuelLevel.Size = new System.Drawing.Size(155, 20);
            this.TBFuelLevel.TabIndex = 10010;
            this.TBFuelLevel.TextChanged += new System.EventHandler(this.OnTextChanged);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(564, 220);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 10018;
            this.label3.Text = "(litry)";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 564);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(604, 48);
            this.saveCancelLogo1.TabIndex = 1;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickSave);
            this.saveCancelLogo1.ClickCancel += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickCancel);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickHelp);
            // 
            // ListVehEquip
            // 
            this.ListVehEquip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ListVehEquip.Location = new System.Drawing.Point(12, 23);
            this.ListVehEquip.Name = "ListVehEquip";
            this.ListVehEquip.Size = new System.Drawing.Size(580, 108);
            this.ListVehEquip.TabIndex = 10015;
            this.ListVehEquip.TopLabelVisible = false;
            this.ListVehEquip.ItemChecked += new Torlafen.CommonComp.TagListView.ItemCheckedHandler(this.ListVehEquip_ItemChecked);
            // 
            // LabelMeterWarning
            // 
            this.LabelMeterWarning.AutoSize = true;
            this.LabelMeterWarning.BackgroundStyle.Class = "";
            this.LabelMeterWarning.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelMeterWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelMeterWarning.ForeColor = System.Drawing.Color.Red;
            this.LabelMeterWarning.Location = new System.Drawing.Point(92, 218);
            this.LabelMeterWarning.Name = "LabelMeterWarning";
            this.LabelMeterWarning.Size = new System.Drawing.Size(6, 17);
            this.LabelMeterWarning.TabIndex = 10020;
            this.LabelMeterWarning.Text = "!";
            // 
            // LabelFuelLevelWarning
            // 
            this.LabelFuelLevelWarning.AutoSize = true;
            this.LabelFuelLevelWarning.BackgroundStyle.Class = "";
            this.LabelFuelLevelWarning.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LabelFuelLevelWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelFuelLevelWarning.ForeColor = System.Drawing.Color.Red;
            this.LabelFuelLevelWarning.Location = new System.Drawing.Point(400, 218);
            this.LabelFuelLevelWarning.Name = "LabelFuelLevelWarning";
            this.LabelFuelLevelWarning.Size = new System.Drawing.Size(6, 17);
            this.LabelFuelLevelWarning.TabIndex = 10020;
            this.LabelFuelLevelWarning.Text = "!";
            // 
            // superTooltip1
            // 
            this.superTooltip1.HoverDelayMultiplier = 1;
            this.superTooltip1.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            // 
            // LabelMpk
            // 
            this.LabelMpk.Location = new System.Drawing.Point(15, 10);
            this.LabelMpk.Name = "LabelMpk";
            this.LabelMpk.Size = new System.Drawing.Size(80, 13);
            this.LabelMpk.TabIndex = 10021;
            this.LabelMpk.Text = "MPK";
            this.LabelMpk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CBoxMPK
            // 
            this.CBoxMPK.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.CBoxMPK.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CBoxMPK.DisplayMember = "Text";
            this.CBoxMPK.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxMPK.DropDownWidth = 288;
            this.CBoxMPK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.CBoxMPK.FormattingEnabled = true;
            this.CBoxMPK.ItemHeight = 17;
            this.CBoxMPK.Location = new System.Drawing.Point(98, 6);
            this.CBoxMPK.Name = "CBoxMPK";
            this.CBoxMPK.Size = new System.Drawing.Size(197, 23);
            this.CBoxMPK.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.CBoxMPK.TabIndex = 10022;
            // 
            // DamagesPanel
            // 
            this.DamagesPanel.Controls.Add(this.BtnAddDamage);
            this.DamagesPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.DamagesPanel.Location = new System.Drawing.Point(0, 521);
            this.DamagesPanel.Name = "DamagesPanel";
            this.DamagesPanel.Size = new System.Drawing.Size(604, 43);
            this.DamagesPanel.TabIndex = 10023;
            // 
            // InformationPanel
            // 
            this.InformationPanel.Controls.Add(this.LabelInfo);
            this.InformationPanel.Controls.Add(this.TBoxInfo);
            this.InformationPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.InformationPanel.Location = new System.Drawing.Point(0, 413);
            this.InformationPanel.Name = "InformationPanel";
            this.InformationPanel.Size = new System.Drawing.Size(604, 108);
            this.InformationPanel.TabIndex = 10024;
            // 
            // EquipmentPanel
            // 
            this.EquipmentPanel.Controls.Add(this.LabelEquipment);
            this.EquipmentPanel.Controls.Add(this.ListVehEquip);
            this.EquipmentPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.EquipmentPanel.Location = new System.Drawing.Point(0, 278);
            this.EquipmentPanel.Name = "EquipmentPanel";
            this.EquipmentPanel.Size = new System.Drawing.Size(604, 135);
            this.EquipmentPanel.TabIndex = 10025;
            // 
            // VehicleOtherDataPanel
            // 
            this.VehicleOtherDataPanel.Controls.Add(this.LabelMpk);
            this.VehicleOtherDataPanel.Controls.Add(this.CBoxMPK);
            this.VehicleOtherDataPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.VehicleOtherDataPanel.Location = new System.Drawing.Point(0, 246);
            this.VehicleOtherDataPanel.Name = "VehicleOtherDataPanel";
            this.VehicleOtherDataPanel.Size = new System.Drawing.Size(604, 32);
            this.VehicleOtherDataPanel.TabIndex = 10026;
            // 
            // FPropDocs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(604, 612);
            this.Controls.Add(this.VehicleOtherDataPanel);
            this.Controls.Add(this.EquipmentPanel);
            this.Controls.Add(this.InformationPanel);
            this.Controls.Add(this.DamagesPanel);
            this.Controls.Add(this.LabelMeterWarning);
            this.Controls.Add(this.LabelFuelLevelWarning);
            this.Controls.Add(this.BtnPrint);
            this.Controls.Add(this.saveCancelLogo1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LabelXDocType);
            this.Controls.Add(this.TBFuelLevel);
            this.Controls.Add(this.LabelFuelLevel);
            this.Controls.Add(this.TBoxMeter);
            this.Controls.Add(this.LabelMeter);
            this.Controls.Add(this.BLineWorker);
            this.Controls.Add(this.LabelWorker);
            this.Controls.Add(this.CBWorkers);
            this.Controls.Add(this.TBoxSupervisor);
            this.Controls.Add(this.LabelSupervisor);
            this.Controls.Add(this.TBoxPlace);
            this.Controls.Add(this.LabelPlace);
            this.Controls.Add(this.TPickerDate);
            this.Controls.Add(this.LabelDate);
            this.Controls.Add(this.TBoxDocNrTxt);
            this.Controls.Add(this.LabelNrProtok);
            this.Controls.Add(this.BLineVehicle);
            this.Controls.Add(this.BLineHeader);
            this.Controls.Add(this.BLineDocType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FPropDocs";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FPropDocs";
            this.DamagesPanel.ResumeLayout(false);
            this.InformationPanel.ResumeLayout(false);
            this.InformationPanel.PerformLayout();
            this.EquipmentPanel.ResumeLayout(false);
            this.VehicleOtherDataPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel VehicleOtherDataPanel;
        private System.Windows.Forms.Panel EquipmentPanel;
        private System.Windows.Forms.Panel InformationPanel;
        private System.Windows.Forms.Panel DamagesPanel;
        private CommonComp.SaveCancelLogo saveCancelLogo1;
        private Kernel.BevelLine BLineDocType;
        private Kernel.BevelLine BLineHeader;
        private Kernel.BevelLine BLineVehicle;
        private System.Windows.Forms.Label LabelNrProtok;
        private System.Windows.Forms.TextBox TBoxDocNrTxt;
        private System.Windows.Forms.Label LabelDate;
        private System.Windows.Forms.DateTimePicker TPickerDate;
        private System.Windows.Forms.Label LabelPlace;
        private System.Windows.Forms.TextBox TBoxPlace;
        private System.Windows.Forms.TextBox TBoxSupervisor;
        private System.Windows.Forms.Label LabelSupervisor;
        private System.Windows.Forms.Label LabelWorker;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBWorkers;
        private Kernel.BevelLine BLineWorker;
        private System.Windows.Forms.TextBox TBoxMeter;
        private System.Windows.Forms.Label LabelMeter;
        private System.Windows.Forms.Label LabelEquipment;
        private System.Windows.Forms.Label LabelInfo;
        private System.Windows.Forms.TextBox TBoxInfo;
        private CommonComp.TagListView ListVehEquip;
        private DevComponents.DotNetBar.ButtonX BtnPrint;
        private DevComponents.DotNetBar.LabelX LabelXDocType;
        private System.Windows.Forms.Label label1;
        private DevComponents.DotNetBar.ButtonX BtnAddDamage;
        private System.Windows.Forms.Label LabelFuelLevel;
        private System.Windows.Forms.TextBox TBFuelLevel;
        private System.Windows.Forms.Label label3;
        private DevComponents.DotNetBar.LabelX LabelMeterWarning;
        private DevComponents.DotNetBar.LabelX LabelFuelLevelWarning;
        private DevComponents.DotNetBar.SuperTooltip superTooltip1;
        private System.Windows.Forms.Label LabelMpk;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBoxMPK;
    }
}
