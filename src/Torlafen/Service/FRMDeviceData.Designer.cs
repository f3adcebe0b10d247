namespace Torlafen.Service
{
    partial class FRMDeviceData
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
            this.ButNextEq = new DevComponents.DotNetBar.ButtonX();
            this.ButPrevEq = new DevComponents.DotNetBar.ButtonX();
            this.ButNext = new DevComponents.DotNetBar.ButtonX();
            this.ButPrev = new DevComponents.DotNetBar.ButtonX();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.LType = new System.Windows.Forms.Label();
            this.LSerialNumber = new System.Windows.Forms.Label();
            this.BtnGetData = new System.Windows.Forms.Button();
            this.LvRecords = new System.Windows.Forms.ListView();
            this.CMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuConti = new System.Windows.Forms.ToolStripMenuItem();
            this.HeaderStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.BtnSave = new System.Windows.Forms.Button();
            this.TimeOutTimer = new System.Windows.Forms.Timer(this.components);
            this.DtRange = new Torlafen.CommonComp.DateTimeVControl();
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.SaveDataDlg = new System.Windows.Forms.SaveFileDialog();
            this.BtnSaveTxt = new System.Windows.Forms.Button();
            this.SaveFileDialogTxt = new System.Windows.Forms.SaveFileDialog();
            this.CMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButNextEq
            // 
            this.ButNextEq.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButNextEq.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButNextEq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ButNextEq.Location = new System.Drawing.Point(483, 25);
            this.ButNextEq.Name = "ButNextEq";
            this.ButNextEq.Size = new System.Drawing.Size(22, 20);
            this.ButNextEq.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ButNextEq.TabIndex = 59;
            this.ButNextEq.Text = ">|";
            this.ButNextEq.Click += new System.EventHandler(this.OnBtnNextEqClick);
            // 
            // ButPrevEq
            // 
            this.ButPrevEq.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButPrevEq.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButPrevEq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ButPrevEq.Location = new System.Drawing.Point(218, 25);
            this.ButPrevEq.Name = "ButPrevEq";
            this.ButPrevEq.Size = new System.Drawing.Size(22, 20);
            this.ButPrevEq.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ButPrevEq.TabIndex = 58;
            this.ButPrevEq.Text = "|<";
            this.ButPrevEq.Click += new System.EventHandler(this.OnBtnPrevEqClick);
            // 
            // ButNext
            // 
            this.ButNext.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButNext.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ButNext.Location = new System.Drawing.Point(460, 25);
            this.ButNext.Name = "ButNext";
            this.ButNext.Size = new System.Drawing.Size(22, 20);
            this.ButNext.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ButNext.TabIndex = 57;
            this.ButNext.Text = ">>";
            this.ButNext.Click += new System.EventHandler(this.OnBtnNextClick);
            // 
            // ButPrev
            // 
            this.ButPrev.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButPrev.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButPrev.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.ButPrev.Location = new System.Drawing.Point(241, 25);
            this.ButPrev.Name = "ButPrev";
            this.ButPrev.Size = new System.Drawing.Size(22, 20);
            this.ButPrev.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ButPrev.TabIndex = 56;
            this.ButPrev.Text = "<<";
            this.ButPrev.Click += new System.EventHandler(this.OnBtnPrevClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(28, 13);
            this.label1.TabIndex = 60;
            this.label1.Text = "Typ:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 61;
            this.label2.Text = "Numer:";
            // 
            // LType
            // 
            this.LType.AutoSize = true;
            this.LType.Location = new System.Drawing.Point(66, 16);
            this.LType.Name = "LType";
            this.LType.Size = new System.Drawing.Size(10, 13);
            this.LType.TabIndex = 62;
            this.LType.Text = "-";
            // 
            // LSerialNumber
            // 
            this.LSerialNumber.AutoSize = true;
            this.LSerialNumber.Location = new System.Drawing.Point(66, 44);
            this.LSerialNumber.Name = "LSerialNumber";
            this.LSerialNumber.Size = new System.Drawing.Size(10, 13);
            this.LSerialNumber.TabIndex = 63;
            this.LSerialNumber.Text = "-";
            // 
            // BtnGetData
            // 
            this.BtnGetData.Location = new System.Drawing.Point(534, 24);
            this.BtnGetData.Name = "BtnGetData";
            this.BtnGetData.Size = new System.Drawing.Size(190, 23);
            this.BtnGetData.TabIndex = 64;
            this.BtnGetData.Text = "Pobierz";
            this.BtnGetData.UseVisualStyleBackColor = true;
            this.BtnGetData.Click += new System.EventHandler(this.OnBtnGetDataClick);
            // 
            // LvRecords
            // 
            this.LvRecords.AllowColumnReorder = true;
            this.LvRecords.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LvRecords.ContextMenuStrip = this.CMenuStrip;
            this.LvRecords.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LvRecords.FullRowSelect = true;
            this.LvRecords.GridLines = true;
            this.LvRecords.HideSelection = false;
            this.LvRecords.Location = new System.Drawing.Point(12, 72);
            this.LvRecords.MultiSelect = false;
            this.LvRecords.Name = "LvRecords";
            this.LvRecords.Size = new System.Drawing.Size(812, 292);
            this.LvRecords.TabIndex = 65;
            this.LvRecords.UseCompatibleStateImageBehavior = false;
            this.LvRecords.View = System.Windows.Forms.View.Details;
            this.LvRecords.ItemActivate += new System.EventHandler(this.OnItemActivate);
            this.LvRecords.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LvRecords_MouseDown);
            // 
            // CMenuStrip
            // 
            this.CMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuConti});
            this.CMenuStrip.Name = "CMenuStrip";
            this.CMenuStrip.Size = new System.Drawing.Size(157, 26);
            this.CMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.CMenuStrip_Opening);
            // 
            // toolStripMenuConti
            // 
            this.toolStripMenuConti.Name = "toolStripMenuConti";
            this.toolStripMenuConti.Size = new System.Drawing.Size(156, 22);
            this.toolStripMenuConti.Text = "Conti Preassure";
            this.toolStripMenuConti.Click += new System.EventHandler(this.toolStripMenuConti_Click);
            // 
            // HeaderStrip
            // 
            this.HeaderStrip.Name = "CMenuStrip";
            this.HeaderStrip.Size = new System.Drawing.Size(61, 4);
            this.HeaderStrip.Closing += new System.Windows.Forms.ToolStripDropDownClosingEventHandler(this.CMenuStrip_Closing);
            // 
            // BtnSave
            // 
            this.BtnSave.Enabled = false;
            this.BtnSave.Location = new System.Drawing.Point(749, 15);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(75, 23);
            this.BtnSave.TabIndex = 66;
            this.BtnSave.Text = "Zapisz bin";
            this.BtnSave.UseVisualStyleBackColor = true;
            this.BtnSave.Click += new System.EventHandler(this.OnBtnSaveClick);
            // 
            // TimeOutTimer
            // 
            this.TimeOutTimer.Enabled = true;
            this.TimeOutTimer.Interval = 1000;
            this.TimeOutTimer.Tick += new System.EventHandler(this.OnTimerTick);
            // 
            // DtRange
            // 
            this.DtRange.BackColor = System.Drawing.Color.Transparent;
            this.DtRange.Location = new System.Drawing.Point(269, 12);
            this.DtRange.MinimumSize = new System.Drawing.Size(185, 47);
            this.DtRange.Name = "DtRange";
            this.DtRange.ShowOnlyOneDay = false;
            this.DtRange.ShowTime = true;
            this.DtRange.Size = new System.Drawing.Size(185, 47);
            this.DtRange.StartDateTime = new System.DateTime(2012, 6, 18, 0, 0, 0, 0);
            this.DtRange.StartUTC = new System.DateTime(2012, 6, 17, 22, 0, 0, 0);
            this.DtRange.StopDateTime = new System.DateTime(2012, 6, 25, 0, 0, 0, 0);
            this.DtRange.StopUTC = new System.DateTime(2012, 6, 24, 22, 0, 0, 0);
            this.DtRange.TabIndex = 2;
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 376);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(836, 48);
            this.okCancelLogo1.TabIndex = 1;
            this.okCancelLogo1.ClickCancel += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnCancelClick);
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OnOKClick);
            // 
            // SaveDataDlg
            // 
            this.SaveDataDlg.DefaultExt = "*.dat";
            this.SaveDataDlg.Filter = "Pliki danych (*.dat)|*.dat";
            // 
            // BtnSaveTxt
            // 
            this.BtnSaveTxt.Enabled = false;
            this.BtnSaveTxt.Location = new System.Drawing.Point(749, 40);
            this.BtnSaveTxt.Name = "BtnSaveTxt";
            this.BtnSaveTxt.Size = new System.Drawing.Size(75, 23);
            this.BtnSaveTxt.TabIndex = 67;
            this.BtnSaveTxt.Text = "Zapisz txt";
            this.BtnSaveTxt.UseVisualStyleBackColor = true;
            this.BtnSaveTxt.Click += new System.EventHandler(this.BtnSaveTxt_Click);
            // 
            // SaveFileDialogTxt
            // 
            this.SaveFileDialogTxt.DefaultExt = "*.dat";
            this.SaveFileDialogTxt.Filter = "Plik tekstowy (*.csv)|*.csv";
            // 
            // FRMDeviceData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(836, 424);
            this.Controls.Add(this.BtnSaveTxt);
            this.Controls.Add(this.BtnSave);
            this.Controls.Add(this.LvRecords);
            this.Controls.Add(this.BtnGetData);
            this.Controls.Add(this.LSerialNumber);
            this.Controls.Add(this.LType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ButNextEq);
            this.Controls.Add(this.ButPrevEq);
            this.Controls.Add(this.ButNext);
            this.Controls.Add(this.ButPrev);
            this.Controls.Add(this.DtRange);
            this.Controls.Add(this.okCancelLogo1);
            this.Name = "FRMDeviceData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FRMDeviceData";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.CMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
        private Torlafen.CommonComp.DateTimeVControl DtRange;
        private DevComponents.DotNetBar.ButtonX ButNextEq;
        private DevComponents.DotNetBar.ButtonX ButPrevEq;
        private DevComponents.DotNetBar.ButtonX ButNext;
        private DevComponents.DotNetBar.ButtonX ButPrev;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label LType;
        private System.Windows.Forms.Label LSerialNumber;
        private System.Windows.Forms.Button BtnGetData;
        private System.Windows.Forms.ListView LvRecords;
        private System.Windows.Forms.Button BtnSave;
        private System.Windows.Forms.Timer TimeOutTimer;
        private System.Windows.Forms.SaveFileDialog SaveDataDlg;
        private System.Windows.Forms.ContextMenuStrip HeaderStrip;
        private System.Windows.Forms.ContextMenuStrip CMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuConti;
        private System.Windows.Forms.Button BtnSaveTxt;
        private System.Windows.Forms.SaveFileDialog SaveFileDialogTxt;
    }
}
