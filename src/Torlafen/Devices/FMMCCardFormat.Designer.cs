using Torlafen.Devices.Properties;
namespace Torlafen.Devices
{
    partial class FMMCCardFormat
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMMCCardFormat));
            this.CBoxDrivers = new System.Windows.Forms.ComboBox();
            this.BtnRefresh = new System.Windows.Forms.Button();
            this.LabelDrivers = new System.Windows.Forms.Label();
            this.ChbSetTimeRTC = new System.Windows.Forms.CheckBox();
            this.DtRTCDate = new System.Windows.Forms.DateTimePicker();
            this.DtRTCTime = new System.Windows.Forms.DateTimePicker();
            this.LabelSerialNumber = new System.Windows.Forms.Label();
            this.BtnFormat = new System.Windows.Forms.Button();
            this.LabelMeasInterval = new System.Windows.Forms.Label();
            this.CBoxMeasInterval = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CBoxVehicles = new System.Windows.Forms.ComboBox();
            this.LabelSerialNumber2 = new System.Windows.Forms.Label();
            this.TBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.FormLogo = new Torlafen.CommonComp.SaveCancelLogo();
            this.PxImage = new System.Windows.Forms.PictureBox();            
            ((System.ComponentModel.ISupportInitialize)(this.PxImage)).BeginInit();
            this.SuspendLayout();
            // 
            // CBoxDrivers
            // 
            this.CBoxDrivers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxDrivers.FormattingEnabled = true;
            this.CBoxDrivers.Location = new System.Drawing.Point(138, 28);
            this.CBoxDrivers.Name = "CBoxDrivers";
            this.CBoxDrivers.Size = new System.Drawing.Size(215, 21);
            this.CBoxDrivers.TabIndex = 0;
            // 
            // BtnRefresh
            // 
            this.BtnRefresh.Location = new System.Drawing.Point(368, 27);
            this.BtnRefresh.Name = "BtnRefresh";
            this.BtnRefresh.Size = new System.Drawing.Size(75, 23);
            this.BtnRefresh.TabIndex = 1;
            this.BtnRefresh.Text = "Odśwież";
            this.BtnRefresh.UseVisualStyleBackColor = true;
            this.BtnRefresh.Click += new System.EventHandler(this.OnBtnRefreshClick);
            // 
            // LabelDrivers
            // 
            this.LabelDrivers.AutoSize = true;
            this.LabelDrivers.Location = new System.Drawing.Point(135, 12);
            this.LabelDrivers.Name = "LabelDrivers";
            this.LabelDrivers.Size = new System.Drawing.Size(40, 13);
            this.LabelDrivers.TabIndex = 12;
            this.LabelDrivers.Text = "Drivers";
            // 
            // ChbSetTimeRTC
            // 
            this.ChbSetTimeRTC.AutoSize = true;
            this.ChbSetTimeRTC.Location = new System.Drawing.Point(138, 222);
            this.ChbSetTimeRTC.Name = "ChbSetTimeRTC";
            this.ChbSetTimeRTC.Size = new System.Drawing.Size(65, 17);
            this.ChbSetTimeRTC.TabIndex = 5;
            this.ChbSetTimeRTC.Text = "SetTime";
            this.ChbSetTimeRTC.UseVisualStyleBackColor = true;
            this.ChbSetTimeRTC.CheckedChanged += new System.EventHandler(this.OnSetTimeCheckChange);
            // 
            // DtRTCDate
            // 
            this.DtRTCDate.Enabled = false;
            this.DtRTCDate.Location = new System.Drawing.Point(138, 245);
            this.DtRTCDate.Name = "DtRTCDate";
            this.DtRTCDate.Size = new System.Drawing.Size(202, 20);
            this.DtRTCDate.TabIndex = 6;
            // 
            // DtRTCTime
            // 
            this.DtRTCTime.Enabled = false;
            this.DtRTCTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.DtRTCTime.Location = new System.Drawing.Point(346, 245);
            this.DtRTCTime.Name = "DtRTCTime";
            this.DtRTCTime.ShowUpDown = true;
            this.DtRTCTime.Size = new System.Drawing.Size(97, 20);
            this.DtRTCTime.TabIndex = 7;
            // 
            // LabelSerialNumber
            // 
            this.LabelSerialNumber.AutoSize = true;
            this.LabelSerialNumber.Location = new System.Drawing.Point(135, 68);
            this.LabelSerialNumber.Name = "LabelSerialNumber";
            this.LabelSerialNumber.Size = new System.Drawing.Size(70, 13);
            this.LabelSerialNumber.TabIndex = 16;
            this.LabelSerialNumber.Text = "SerialNumber";
            // 
            // BtnFormat
            // 
            this.BtnFormat.Location = new System.Drawing.Point(368, 284);
            this.BtnFormat.Name = "BtnFormat";
            this.BtnFormat.Size = new System.Drawing.Size(75, 23);
            this.BtnFormat.TabIndex = 8;
            this.BtnFormat.Text = "Formatuj";
            this.BtnFormat.UseVisualStyleBackColor = true;
            this.BtnFormat.Click += new System.EventHandler(this.OnBtnFormatClick);
            // 
            // LabelMeasInterval
            // 
            this.LabelMeasInterval.AutoSize = true;
            this.LabelMeasInterval.Location = new System.Drawing.Point(135, 161);
            this.LabelMeasInterval.Name = "LabelMeasInterval";
            this.LabelMeasInterval.Size = new System.Drawing.Size(68, 13);
            this.LabelMeasInterval.TabIndex = 18;
            this.LabelMeasInterval.Text = "MeasInterval";
            // 
            // CBoxMeasInterval
            // 
            this.CBoxMeasInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxMeasInterval.FormattingEnabled = true;
            this.CBoxMeasInterval.Location = new System.Drawing.Point(138, 177);
            this.CBoxMeasInterval.Name = "CBoxMeasInterval";
            this.CBoxMeasInterval.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.CBoxMeasInterval.Size = new System.Drawing.Size(67, 21);
            this.CBoxMeasInterval.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(211, 180);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(18, 13);
            this.label1.TabIndex = 20;
            this.label1.Text = "[s]";
            // 
            // CBoxVehicles
            // 
            this.CBoxVehicles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxVehicles.FormattingEnabled = true;
            this.CBoxVehicles.Location = new System.Drawing.Point(138, 84);
            this.CBoxVehicles.Name = "CBoxVehicles";
            this.CBoxVehicles.Size = new System.Drawing.Size(305, 21);
            this.CBoxVehicles.TabIndex = 2;
            this.CBoxVehicles.SelectedIndexChanged += new System.EventHandler(this.OnVehicleSelChange);
            this.CBoxVehicles.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnBoxVehicleKeyDown);
            // 
            // LabelSerialNumber2
            // 
            this.LabelSerialNumber2.AutoSize = true;
            this.LabelSerialNumber2.Location = new System.Drawing.Point(135, 108);
            this.LabelSerialNumber2.Name = "LabelSerialNumber2";
            this.LabelSerialNumber2.Size = new System.Drawing.Size(76, 13);
            this.LabelSerialNumber2.TabIndex = 22;
            this.LabelSerialNumber2.Text = "SerialNumber2";
            // 
            // TBoxSerialNumber
            // 
            this.TBoxSerialNumber.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TBoxSerialNumber.Location = new System.Drawing.Point(138, 124);
            this.TBoxSerialNumber.MaxLength = 12;
            this.TBoxSerialNumber.Name = "TBoxSerialNumber";
            this.TBoxSerialNumber.Size = new System.Drawing.Size(119, 20);
            this.TBoxSerialNumber.TabIndex = 3;
            // 
            // FormLogo
            // 
            this.FormLogo.ButtonSaveEnabled = false;
            this.FormLogo.ButtonSaveVisible = false;
            this.FormLogo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.FormLogo.Location = new System.Drawing.Point(0, 330);
            this.FormLogo.MinimumSize = new System.Drawing.Size(0, 48);
            this.FormLogo.Name = "FormLogo";
            this.FormLogo.Size = new System.Drawing.Size(462, 48);
            this.FormLogo.TabIndex = 9;
            this.FormLogo.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.FormLogo_ClickHelp);
            this.FormLogo.ClickCancel += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnCancelClick);
            // 
            // PxImage
            // 
            this.PxImage.Image = global::Torlafen.Devices.Properties.Resources.SDCardFormat;
            this.PxImage.InitialImage = global::Torlafen.Devices.Properties.Resources.SDCardFormat;
            this.PxImage.Location = new System.Drawing.Point(12, 12);
            this.PxImage.Name = "PxImage";
            this.PxImage.Size = new System.Drawing.Size(100, 100);
            this.PxImage.TabIndex = 7;
            this.PxImage.TabStop = false;            
            // 
            // FMMCCardFormat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(462, 378);
            this.Controls.Add(this.TBoxSerialNumber);
            this.Controls.Add(this.LabelSerialNumber2);
            this.Controls.Add(this.CBoxVehicles);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.CBoxMeasInterval);
            this.Controls.Add(this.LabelMeasInterval);
            this.Controls.Add(this.BtnFormat);
            this.Controls.Add(this.LabelSerialNumber);
            this.Controls.Add(this.DtRTCTime);
            this.Controls.Add(this.DtRTCDate);
            this.Controls.Add(this.ChbSetTimeRTC);
            this.Controls.Add(this.LabelDrivers);
            this.Controls.Add(this.BtnRefresh);
            this.Controls.Add(this.CBoxDrivers);
            this.Controls.Add(this.FormLogo);
            this.Controls.Add(this.PxImage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FMMCCardFormat";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MMCCardFormat";            
            ((System.ComponentModel.ISupportInitialize)(this.PxImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.PictureBox PxImage;
        private Torlafen.CommonComp.SaveCancelLogo FormLogo;
        private System.Windows.Forms.ComboBox CBoxDrivers;
        private System.Windows.Forms.Button BtnRefresh;
        private System.Windows.Forms.Label LabelDrivers;
        private System.Windows.Forms.CheckBox ChbSetTimeRTC;
        private System.Windows.Forms.DateTimePicker DtRTCDate;
        private System.Windows.Forms.DateTimePicker DtRTCTime;
        private System.Windows.Forms.Label LabelSerialNumber;
        private System.Windows.Forms.Button BtnFormat;
        private System.Windows.Forms.Label LabelMeasInterval;
        private System.Windows.Forms.ComboBox CBoxMeasInterval;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CBoxVehicles;
        private System.Windows.Forms.Label LabelSerialNumber2;
        private System.Windows.Forms.TextBox TBoxSerialNumber;
    }
}
