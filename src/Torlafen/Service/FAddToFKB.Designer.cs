namespace Torlafen.Service
{
    partial class FAddToFKB
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary>
        /// Disposes resources used by the form.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.CBoxTradeMark = new System.Windows.Forms.ComboBox();
            this.CBoxModels = new System.Windows.Forms.ComboBox();
            this.TBoxMOName = new System.Windows.Forms.TextBox();
            this.TBoxDesc = new System.Windows.Forms.TextBox();
            this.LabelMOName = new System.Windows.Forms.Label();
            this.LabelTradeMark = new System.Windows.Forms.Label();
            this.LabelModel = new System.Windows.Forms.Label();
            this.CLBoxVehicleTypes = new System.Windows.Forms.CheckedListBox();
            this.LabelVehicleTypes = new System.Windows.Forms.Label();
            this.LabelDeviceType = new System.Windows.Forms.Label();
            this.LabelInterval = new System.Windows.Forms.Label();
            this.LabelSensorType = new System.Windows.Forms.Label();
            this.CHBoxCompound = new System.Windows.Forms.CheckBox();
            this.LabelCapacity = new System.Windows.Forms.Label();
            this.CBoxSensorType = new System.Windows.Forms.ComboBox();
            this.LabelComment = new System.Windows.Forms.Label();
            this.LValueDevType = new System.Windows.Forms.Label();
            this.LValueInterval = new System.Windows.Forms.Label();
            this.LValueCapacity = new System.Windows.Forms.Label();
            this.LabelProdYear = new System.Windows.Forms.Label();
            this.TBoxProdYear = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 422);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(423, 48);
            this.saveCancelLogo1.TabIndex = 2;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnSaveClick);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnHelpClick);
            // 
            // CBoxTradeMark
            // 
            this.CBoxTradeMark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxTradeMark.FormattingEnabled = true;
            this.CBoxTradeMark.Location = new System.Drawing.Point(12, 69);
            this.CBoxTradeMark.Name = "CBoxTradeMark";
            this.CBoxTradeMark.Size = new System.Drawing.Size(152, 21);
            this.CBoxTradeMark.Sorted = true;
            this.CBoxTradeMark.TabIndex = 3;
            this.CBoxTradeMark.SelectedIndexChanged += new System.EventHandler(this.OnTradeMarkChange);
            // 
            // CBoxModels
            // 
            this.CBoxModels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxModels.FormattingEnabled = true;
            this.CBoxModels.Location = new System.Drawing.Point(170, 69);
            this.CBoxModels.Name = "CBoxModels";
            this.CBoxModels.Size = new System.Drawing.Size(148, 21);
            this.CBoxModels.Sorted = true;
            this.CBoxModels.TabIndex = 4;
            // 
            // TBoxMOName
            // 
            this.TBoxMOName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxMOName.Location = new System.Drawing.Point(12, 23);
            this.TBoxMOName.Name = "TBoxMOName";
            this.TBoxMOName.Size = new System.Drawing.Size(399, 20);
            this.TBoxMOName.TabIndex = 5;
            // 
            // TBoxDesc
            // 
            this.TBoxDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxDesc.Location = new System.Drawing.Point(12, 337);
            this.TBoxDesc.Multiline = true;
            this.TBoxDesc.Name = "TBoxDesc";
            this.TBoxDesc.Size = new System.Drawing.Size(399, 79);
            this.TBoxDesc.TabIndex = 6;
            // 
            // LabelMOName
            // 
            this.LabelMOName.AutoSize = true;
            this.LabelMOName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelMOName.Location = new System.Drawing.Point(12, 7);
            this.LabelMOName.Name = "LabelMOName";
            this.LabelMOName.Size = new System.Drawing.Size(49, 13);
            this.LabelMOName.TabIndex = 7;
            this.LabelMOName.Text = "-Nazwa";
            // 
            // LabelTradeMark
            // 
            this.LabelTradeMark.AutoSize = true;
            this.LabelTradeMark.Location = new System.Drawing.Point(12, 53);
            this.LabelTradeMark.Name = "LabelTradeMark";
            this.LabelTradeMark.Size = new System.Drawing.Size(40, 13);
            this.LabelTradeMark.TabIndex = 8;
            this.LabelTradeMark.Text = "-Marka";
            // 
            // LabelModel
            // 
            this.LabelModel.AutoSize = true;
            this.LabelModel.Location = new System.Drawing.Point(170, 53);
            this.LabelModel.Name = "LabelModel";
            this.LabelModel.Size = new System.Drawing.Size(39, 13);
            this.LabelModel.TabIndex = 9;
            this.LabelModel.Text = "-Model";
            // 
            // CLBoxVehicleTypes
            // 
            this.CLBoxVehicleTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CLBoxVehicleTypes.CheckOnClick = true;
            this.CLBoxVehicleTypes.FormattingEnabled = true;
            this.CLBoxVehicleTypes.Location = new System.Drawing.Point(12, 112);
            this.CLBoxVehicleTypes.MultiColumn = true;
            this.CLBoxVehicleTypes.Name = "CLBoxVehicleTypes";
            this.CLBoxVehicleTypes.Size = new System.Drawing.Size(399, 109);
            this.CLBoxVehicleTypes.TabIndex = 11;
            // 
            // LabelVehicleTypes
            // 
            this.LabelVehicleTypes.AutoSize = true;
            this.LabelVehicleTypes.Location = new System.Drawing.Point(12, 96);
            this.LabelVehicleTypes.Name = "LabelVehicleTypes";
            this.LabelVehicleTypes.Size = new System.Drawing.Size(68, 13);
            this.LabelVehicleTypes.TabIndex = 12;
            this.LabelVehicleTypes.Text = "-Typ pojazdu";
            // 
            // LabelDeviceType
            // 
            this.LabelDeviceType.AutoSize = true;
            this.LabelDeviceType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelDeviceType.Location = new System.Drawing.Point(12, 235);
            this.LabelDeviceType.Name = "LabelDeviceType";
            this.LabelDeviceType.Size = new System.Drawing.Size(97, 13);
            this.LabelDeviceType.TabIndex = 13;
            this.LabelDeviceType.Text = "-Typ urządzenia";
            // 
            // LabelInterval
            // 
            this.LabelInterval.AutoSize = true;
            this.LabelInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelInterval.Location = new System.Drawing.Point(250, 235);
            this.LabelInterval.Name = "LabelInterval";
            this.LabelInterval.Size = new System.Drawing.Size(58, 13);
            this.LabelInterval.TabIndex = 14;
            this.LabelInterval.Text = "-Interwał";
            // 
            // LabelSensorType
            // 
            this.LabelSensorType.AutoSize = true;
            this.LabelSensorType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelSensorType.Location = new System.Drawing.Point(12, 260);
            this.LabelSensorType.Name = "LabelSensorType";
            this.LabelSensorType.Size = new System.Drawing.Size(83, 13);
            this.LabelSensorType.TabIndex = 15;
            this.LabelSensorType.Text = "-Typ czujnika";
            // 
            // CHBoxCompound
            // 
            this.CHBoxCompound.AutoSize = true;
            this.CHBoxCompound.Location = new System.Drawing.Point(114, 288);
            this.CHBoxCompound.Name = "CHBoxCompound";
            this.CHBoxCompound.Size = new System.Drawing.Size(114, 17);
            this.CHBoxCompound.TabIndex = 16;
            this.CHBoxCompound.Text = "- Wielozbiornikowy";
            this.CHBoxCompound.UseVisualStyleBackColor = true;
            // 
            // LabelCapacity
            // 
            this.LabelCapacity.AutoSize = true;
            this.LabelCapacity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.LabelCapacity.Location = new System.Drawing.Point(250, 260);
            this.LabelCapacity.Name = "LabelCapacity";
            this.LabelCapacity.Size = new System.Drawing.Size(65, 13);
            this.LabelCapacity.TabIndex = 17;
            this.LabelCapacity.Text = "-Pojemość";
            // 
            // CBoxSensorType
            // 
            this.CBoxSensorType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxSensorType.FormattingEnabled = true;
            this.CBoxSensorType.Location = new System.Drawing.Point(114, 257);
            this.CBoxSensorType.Name = "CBoxSensorType";
            this.CBoxSensorType.Size = new System.Drawing.Size(121, 21);
            this.CBoxSensorType.Sorted = true;
            this.CBoxSensorType.TabIndex = 18;
            // 
            // LabelComment
            // 
            this.LabelComment.AutoSize = true;
            this.LabelComment.Location = new System.Drawing.Point(12, 321);
            this.LabelComment.Name = "LabelComment";
            this.LabelComment.Size = new System.Drawing.Size(60, 13);
            this.LabelComment.TabIndex = 19;
            this.LabelComment.Text = "-Komentarz";
            // 
            // LValueDevType
            // 
            this.LValueDevType.AutoSize = true;
            this.LValueDevType.Location = new System.Drawing.Point(111, 235);
            this.LValueDevType.Name = "LValueDevType";
            this.LValueDevType.Size = new System.Drawing.Size(10, 13);
            this.LValueDevType.TabIndex = 20;
            this.LValueDevType.Text = "-";
            // 
            // LValueInterval
            // 
            this.LValueInterval.AutoSize = true;
            this.LValueInterval.Location = new System.Drawing.Point(370, 235);
            this.LValueInterval.Name = "LValueInterval";
            this.LValueInterval.Size = new System.Drawing.Size(13, 13);
            this.LValueInterval.TabIndex = 21;
            this.LValueInterval.Text = "0";
            // 
            // LValueCapacity
            // 
            this.LValueCapacity.AutoSize = true;
            this.LValueCapacity.Location = new System.Drawing.Point(370, 260);
            this.LValueCapacity.Name = "LValueCapacity";
            this.LValueCapacity.Size = new System.Drawing.Size(13, 13);
            this.LValueCapacity.TabIndex = 22;
            this.LValueCapacity.Text = "0";
            // 
            // LabelProdYear
            // 
            this.LabelProdYear.AutoSize = true;
            this.LabelProdYear.Location = new System.Drawing.Point(321, 53);
            this.LabelProdYear.Name = "LabelProdYear";
            this.LabelProdYear.Size = new System.Drawing.Size(54, 13);
            this.LabelProdYear.TabIndex = 23;
            this.LabelProdYear.Text = "-Rok prod";
            // 
            // TBoxProdYear
            // 
            this.TBoxProdYear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxProdYear.Location = new System.Drawing.Point(324, 70);
            this.TBoxProdYear.Name = "TBoxProdYear";
            this.TBoxProdYear.Size = new System.Drawing.Size(87, 20);
            this.TBoxProdYear.TabIndex = 24;
            // 
            // FAddToFKB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(423, 470);
            this.Controls.Add(this.TBoxProdYear);
            this.Controls.Add(this.LabelProdYear);
            this.Controls.Add(this.LValueCapacity);
            this.Controls.Add(this.LValueInterval);
            this.Controls.Add(this.LValueDevType);
            this.Controls.Add(this.LabelComment);
            this.Controls.Add(this.CBoxSensorType);
            this.Controls.Add(this.LabelCapacity);
            this.Controls.Add(this.CHBoxCompound);
            this.Controls.Add(this.LabelSensorType);
            this.Controls.Add(this.LabelInterval);
            this.Controls.Add(this.LabelDeviceType);
            this.Controls.Add(this.LabelVehicleTypes);
            this.Controls.Add(this.CLBoxVehicleTypes);
            this.Controls.Add(this.LabelModel);
            this.Controls.Add(this.LabelTradeMark);
            this.Controls.Add(this.LabelMOName);
            this.Controls.Add(this.TBoxDesc);
            this.Controls.Add(this.TBoxMOName);
            this.Controls.Add(this.CBoxModels);
            this.Controls.Add(this.CBoxTradeMark);
            this.Controls.Add(this.saveCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FAddToFKB";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FAddToFKB";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
        private System.Windows.Forms.ComboBox CBoxTradeMark;
        private System.Windows.Forms.ComboBox CBoxModels;
        private System.Windows.Forms.TextBox TBoxMOName;
        private System.Windows.Forms.TextBox TBoxDesc;
        private System.Windows.Forms.Label LabelMOName;
        private System.Windows.Forms.Label LabelTradeMark;
        private System.Windows.Forms.Label LabelModel;
        private System.Windows.Forms.CheckedListBox CLBoxVehicleTypes;
        private System.Windows.Forms.Label LabelVehicleTypes;
        private System.Windows.Forms.Label LabelDeviceType;
        private System.Windows.Forms.Label LabelInterval;
        private System.Windows.Forms.Label LabelSensorType;
        private System.Windows.Forms.CheckBox CHBoxCompound;
        private System.Windows.Forms.Label LabelCapacity;
        private System.Windows.Forms.ComboBox CBoxSensorType;
        private System.Windows.Forms.Label LabelComment;
        private System.Windows.Forms.Label LValueDevType;
        private System.Windows.Forms.Label LValueInterval;
        private System.Windows.Forms.Label LValueCapacity;
        private System.Windows.Forms.Label LabelProdYear;
        private System.Windows.Forms.TextBox TBoxProdYear;
    }
}
