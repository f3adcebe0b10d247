namespace Torlafen.Service
{
    partial class FGetFromFKB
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
            this.CBoxSensorType = new System.Windows.Forms.ComboBox();
            this.LabelCapacity = new System.Windows.Forms.Label();
            this.CHBoxCompound = new System.Windows.Forms.CheckBox();
            this.LabelSensorType = new System.Windows.Forms.Label();
            this.LabelDeviceType = new System.Windows.Forms.Label();
            this.LabelVehicleTypes = new System.Windows.Forms.Label();
            this.CLBoxVehicleTypes = new System.Windows.Forms.CheckedListBox();
            this.LabelModel = new System.Windows.Forms.Label();
            this.LabelTradeMark = new System.Windows.Forms.Label();
            this.CBoxModels = new System.Windows.Forms.ComboBox();
            this.CBoxTradeMark = new System.Windows.Forms.ComboBox();
            this.CBoxDeviceType = new System.Windows.Forms.ComboBox();
            this.CBoxCapacities = new System.Windows.Forms.ComboBox();
            this.LvParams = new System.Windows.Forms.ListView();
            this.ColClientID = new System.Windows.Forms.ColumnHeader();
            this.ColVehicle = new System.Windows.Forms.ColumnHeader();
            this.ColTradeMark = new System.Windows.Forms.ColumnHeader();
            this.ColModel = new System.Windows.Forms.ColumnHeader();
            this.ColProdYear = new System.Windows.Forms.ColumnHeader();
            this.ColDevType = new System.Windows.Forms.ColumnHeader();
            this.ColSensorType = new System.Windows.Forms.ColumnHeader();
            this.ColInterval = new System.Windows.Forms.ColumnHeader();
            this.ColCapacity = new System.Windows.Forms.ColumnHeader();
            this.ColCompound = new System.Windows.Forms.ColumnHeader();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.BtnSearch = new System.Windows.Forms.Button();
            this.TBoxComment = new System.Windows.Forms.TextBox();
            this.LabelMoveFilter = new System.Windows.Forms.Label();
            this.LabelWorkFilter = new System.Windows.Forms.Label();
            this.LabelVoltageFilter = new System.Windows.Forms.Label();
            this.LVoltageFilterValue = new System.Windows.Forms.Label();
            this.LWorkfilterValue = new System.Windows.Forms.Label();
            this.LMoveFilerValue = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // CBoxSensorType
            // 
            this.CBoxSensorType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxSensorType.FormattingEnabled = true;
            this.CBoxSensorType.Location = new System.Drawing.Point(341, 73);
            this.CBoxSensorType.Name = "CBoxSensorType";
            this.CBoxSensorType.Size = new System.Drawing.Size(121, 21);
            this.CBoxSensorType.TabIndex = 30;
            // 
            // LabelCapacity
            // 
            this.LabelCapacity.AutoSize = true;
            this.LabelCapacity.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(238)));
            this.LabelCapacity.Location = new System.Drawing.Point(343, 106);
            this.LabelCapacity.Name = "LabelCapacity";
            this.LabelCapacity.Size = new System.Drawing.Size(56, 13);
            this.LabelCapacity.TabIndex = 29;
            this.LabelCapacity.Text = "-Pojemość";
            // 
            // CHBoxCompound
            // 
            this.CHBoxCompound.AutoCheck = false;
            this.CHBoxCompound.AutoSize = true;
            this.CHBoxCompound.Location = new System.Drawing.Point(341, 165);
            this.CHBoxCompound.Name = "CHBoxCompound";
            this.CHBoxCompound.Size = new System.Drawing.Size(114, 17);
            this.CHBoxCompound.TabIndex = 28;
            this.CHBoxCompound.Text = "- Wielozbiornikowy";
            this.CHBoxCompound.UseVisualStyleBackColor = true;
            this.CHBoxCompound.Click += new System.EventHandler(this.OnCompoundClick);
            // 
            // LabelSensorType
            // 
            this.LabelSensorType.AutoSize = true;
            this.LabelSensorType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(238)));
            this.LabelSensorType.Location = new System.Drawing.Point(343, 57);
            this.LabelSensorType.Name = "LabelSensorType";
            this.LabelSensorType.Size = new System.Drawing.Size(70, 13);
            this.LabelSensorType.TabIndex = 27;
            this.LabelSensorType.Text = "-Typ czujnika";
            // 
            // LabelDeviceType
            // 
            this.LabelDeviceType.AutoSize = true;
            this.LabelDeviceType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
                ((byte)(238)));
            this.LabelDeviceType.Location = new System.Drawing.Point(343, 12);
            this.LabelDeviceType.Name = "LabelDeviceType";
            this.LabelDeviceType.Size = new System.Drawing.Size(82, 13);
            this.LabelDeviceType.TabIndex = 25;
            this.LabelDeviceType.Text = "-Typ urządzenia";
            // 
            // LabelVehicleTypes
            // 
            this.LabelVehicleTypes.AutoSize = true;
            this.LabelVehicleTypes.Location = new System.Drawing.Point(15, 57);
            this.LabelVehicleTypes.Name = "LabelVehicleTypes";
            this.LabelVehicleTypes.Size = new System.Drawing.Size(68, 13);
            this.LabelVehicleTypes.TabIndex = 24;
            this.LabelVehicleTypes.Text = "-Typ pojazdu";
            // 
            // CLBoxVehicleTypes
            // 
            this.CLBoxVehicleTypes.CheckOnClick = true;
            this.CLBoxVehicleTypes.FormattingEnabled = true;
            this.CLBoxVehicleTypes.Location = new System.Drawing.Point(15, 73);
            this.CLBoxVehicleTypes.MultiColumn = true;
            this.CLBoxVehicleTypes.Name = "CLBoxVehicleTypes";
            this.CLBoxVehicleTypes.Size = new System.Drawing.Size(306, 109);
            this.CLBoxVehicleTypes.TabIndex = 23;
            // 
            // LabelModel
            // 
            this.LabelModel.AutoSize = true;
            this.LabelModel.Location = new System.Drawing.Point(173, 12);
            this.LabelModel.Name = "LabelModel";
            this.LabelModel.Size = new System.Drawing.Size(39, 13);
            this.LabelModel.TabIndex = 22;
            this.LabelModel.Text = "-Model";
            // 
            // LabelTradeMark
            // 
            this.LabelTradeMark.AutoSize = true;
            this.LabelTradeMark.Location = new System.Drawing.Point(15, 12);
            this.LabelTradeMark.Name = "LabelTradeMark";
            this.LabelTradeMark.Size = new System.Drawing.Size(40, 13);
            this.LabelTradeMark.TabIndex = 21;
            this.LabelTradeMark.Text = "-Marka";
            // 
            // CBoxModels
            // 
            this.CBoxModels.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxModels.FormattingEnabled = true;
            this.CBoxModels.Location = new System.Drawing.Point(173, 28);
            this.CBoxModels.Name = "CBoxModels";
            this.CBoxModels.Size = new System.Drawing.Size(148, 21);
            this.CBoxModels.Sorted = true;
            this.CBoxModels.TabIndex = 20;
            // 
            // CBoxTradeMark
            // 
            this.CBoxTradeMark.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxTradeMark.FormattingEnabled = true;
            this.CBoxTradeMark.Location = new System.Drawing.Point(15, 28);
            this.CBoxTradeMark.Name = "CBoxTradeMark";
            this.CBoxTradeMark.Size = new System.Drawing.Size(152, 21);
            this.CBoxTradeMark.Sorted = true;
            this.CBoxTradeMark.TabIndex = 19;
            this.CBoxTradeMark.SelectedIndexChanged += new System.EventHandler(this.OnTradeMarkChange);
            // 
            // CBoxDeviceType
            // 
            this.CBoxDeviceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxDeviceType.FormattingEnabled = true;
            this.CBoxDeviceType.Location = new System.Drawing.Point(341, 28);
            this.CBoxDeviceType.Name = "CBoxDeviceType";
            this.CBoxDeviceType.Size = new System.Drawing.Size(121, 21);
            this.CBoxDeviceType.Sorted = true;
            this.CBoxDeviceType.TabIndex = 31;
            // 
            // CBoxCapacities
            // 
            this.CBoxCapacities.FormattingEnabled = true;
            this.CBoxCapacities.Location = new System.Drawing.Point(341, 122);
            this.CBoxCapacities.Name = "CBoxCapacities";
            this.CBoxCapacities.Size = new System.Drawing.Size(121, 21);
            this.CBoxCapacities.TabIndex = 32;
            // 
            // LvParams
            // 
            this.LvParams.Anchor =
                ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                    | System.Windows.Forms.AnchorStyles.Left)
                    | System.Windows.Forms.AnchorStyles.Right)));
            this.LvParams.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColClientID,
            this.ColVehicle,
            this.ColTradeMark,
            this.ColModel,
            this.ColProdYear,
            this.ColDevType,
            this.ColSensorType,
            this.ColInterval,
            this.ColCapacity,
            this.ColCompound});
            this.LvParams.FullRowSelect = true;
            this.LvParams.GridLines = true;
            this.LvParams.HideSelection = false;
            this.LvParams.Location = new System.Drawing.Point(15, 199);
            this.LvParams.MultiSelect = false;
            this.LvParams.Name = "LvParams";
            this.LvParams.Size = new System.Drawing.Size(747, 209);
            this.LvParams.TabIndex = 33;
            this.LvParams.UseCompatibleStateImageBehavior = false;
            this.LvParams.View = System.Windows.Forms.View.Details;
            this.LvParams.SelectedIndexChanged += new System.EventHandler(this.OnAggSelectionChanged);
            // 
            // ColClientID
            // 
            this.ColClientID.Text = "Klient";
            this.ColClientID.Width = 80;
            // 
            // ColVehicle
            // 
            this.ColVehicle.Text = "Pojazd";
            this.ColVehicle.Width = 120;
            // 
            // ColTradeMark
            // 
            this.ColTradeMark.Text = "Marka";
            this.ColTradeMark.Width = 80;
            // 
            // ColModel
            // 
            this.ColModel.Text = "Model";
            this.ColModel.Width = 80;
            // 
            // ColProdYear
            // 
            this.ColProdYear.Text = "Rok produkcji";
            this.ColProdYear.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColProdYear.Width = 55;
            // 
            // ColDevType
            // 
            this.ColDevType.Text = "Urządzenie";
            this.ColDevType.Width = 85;
            // 
            // ColSensorType
            // 
            this.ColSensorType.Text = "Czujnik";
            this.ColSensorType.Width = 55;
            // 
            // ColInterval
            // 
            this.ColInterval.Text = "Interwał";
            this.ColInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColInterval.Width = 55;
            // 
            // ColCapacity
            // 
            this.ColCapacity.Text = "Pojemność";
            this.ColCapacity.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ColCompound
            // 
            this.ColCompound.Text = "Wielozbiornikowy";
            this.ColCompound.Width = 50;
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 493);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(774, 48);
            this.saveCancelLogo1.TabIndex = 34;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnSaveClick);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnHelpClick);
            // 
            // BtnSearch
            // 
            this.BtnSearch.Location = new System.Drawing.Point(573, 87);
            this.BtnSearch.Name = "BtnSearch";
            this.BtnSearch.Size = new System.Drawing.Size(75, 23);
            this.BtnSearch.TabIndex = 35;
            this.BtnSearch.Text = "button1";
            this.BtnSearch.UseVisualStyleBackColor = true;
            this.BtnSearch.Click += new System.EventHandler(this.OnBtnSearchClick);
            // 
            // TBoxComment
            // 
            this.TBoxComment.Location = new System.Drawing.Point(15, 414);
            this.TBoxComment.Multiline = true;
            this.TBoxComment.Name = "TBoxComment";
            this.TBoxComment.Size = new System.Drawing.Size(440, 73);
            this.TBoxComment.TabIndex = 36;
            // 
            // LabelMoveFilter
            // 
            this.LabelMoveFilter.AutoSize = true;
            this.LabelMoveFilter.Location = new System.Drawing.Point(473, 417);
            this.LabelMoveFilter.Name = "LabelMoveFilter";
            this.LabelMoveFilter.Size = new System.Drawing.Size(59, 13);
            this.LabelMoveFilter.TabIndex = 37;
            this.LabelMoveFilter.Text = "-Filtr ruchu:";
            // 
            // LabelWorkFilter
            // 
            this.LabelWorkFilter.AutoSize = true;
            this.LabelWorkFilter.Location = new System.Drawing.Point(473, 446);
            this.LabelWorkFilter.Name = "LabelWorkFilter";
            this.LabelWorkFilter.Size = new System.Drawing.Size(58, 13);
            this.LabelWorkFilter.TabIndex = 38;
            this.LabelWorkFilter.Text = "-Filtr pracy:";
            // 
            // LabelVoltageFilter
            // 
            this.LabelVoltageFilter.AutoSize = true;
            this.LabelVoltageFilter.Location = new System.Drawing.Point(473, 474);
            this.LabelVoltageFilter.Name = "LabelVoltageFilter";
            this.LabelVoltageFilter.Size = new System.Drawing.Size(72, 13);
            this.LabelVoltageFilter.TabIndex = 39;
            this.LabelVoltageFilter.Text = "-Filtr zasilania:";
            // 
            // LVoltageFilterValue
            // 
            this.LVoltageFilterValue.AutoSize = true;
            this.LVoltageFilterValue.Location = new System.Drawing.Point(560, 474);
            this.LVoltageFilterValue.Name = "LVoltageFilterValue";
            this.LVoltageFilterValue.Size = new System.Drawing.Size(10, 13);
            this.LVoltageFilterValue.TabIndex = 40;
            this.LVoltageFilterValue.Text = "-";
            // 
            // LWorkfilterValue
            // 
            this.LWorkfilterValue.AutoSize = true;
            this.LWorkfilterValue.Location = new System.Drawing.Point(560, 446);
            this.LWorkfilterValue.Name = "LWorkfilterValue";
            this.LWorkfilterValue.Size = new System.Drawing.Size(10, 13);
            this.LWorkfilterValue.TabIndex = 41;
            this.LWorkfilterValue.Text = "-";
            // 
            // LMoveFilerValue
            // 
            this.LMoveFilerValue.AutoSize = true;
            this.LMoveFilerValue.Location = new System.Drawing.Point(560, 417);
            this.LMoveFilerValue.Name = "LMoveFilerValue";
            this.LMoveFilerValue.Size = new System.Drawing.Size(10, 13);
            this.LMoveFilerValue.TabIndex = 42;
            this.LMoveFilerValue.Text = "-";
            // 
            // FGetFromFKB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(774, 541);
            this.Controls.Add(this.LMoveFilerValue);
            this.Controls.Add(this.LWorkfilterValue);
            this.Controls.Add(this.LVoltageFilterValue);
            this.Controls.Add(this.LabelVoltageFilter);
            this.Controls.Add(this.LabelWorkFilter);
            this.Controls.Add(this.LabelMoveFilter);
            this.Controls.Add(this.TBoxComment);
            this.Controls.Add(this.BtnSearch);
            this.Controls.Add(this.saveCancelLogo1);
            this.Controls.Add(this.LvParams);
            this.Controls.Add(this.CBoxCapacities);
            this.Controls.Add(this.CBoxDeviceType);
            this.Controls.Add(this.CBoxSensorType);
            this.Controls.Add(this.LabelCapacity);
            this.Controls.Add(this.CHBoxCompound);
            this.Controls.Add(this.LabelSensorType);
            this.Controls.Add(this.LabelDeviceType);
            this.Controls.Add(this.LabelVehicleTypes);
            this.Controls.Add(this.CLBoxVehicleTypes);
            this.Controls.Add(this.LabelModel);
            this.Controls.Add(this.LabelTradeMark);
            this.Controls.Add(this.CBoxModels);
            this.Controls.Add(this.CBoxTradeMark);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FGetFromFKB";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FGetFromFKB";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox CBoxSensorType;
        private System.Windows.Forms.Label LabelCapacity;
        private System.Windows.Forms.CheckBox CHBoxCompound;
        private System.Windows.Forms.Label LabelSensorType;
        private System.Windows.Forms.Label LabelDeviceType;
        private System.Windows.Forms.Label LabelVehicleTypes;
        private System.Windows.Forms.CheckedListBox CLBoxVehicleTypes;
        private System.Windows.Forms.Label LabelModel;
        private System.Windows.Forms.Label LabelTradeMark;
        private System.Windows.Forms.ComboBox CBoxModels;
        private System.Windows.Forms.ComboBox CBoxTradeMark;
        private System.Windows.Forms.ComboBox CBoxDeviceType;
        private System.Windows.Forms.ComboBox CBoxCapacities;
        private System.Windows.Forms.ListView LvParams;
        private CommonComp.SaveCancelLogo saveCancelLogo1;
        private System.Windows.Forms.ColumnHeader ColClientID;
        private System.Windows.Forms.ColumnHeader ColVehicle;
        private System.Windows.Forms.ColumnHeader ColTradeMark;
        private System.Windows.Forms.ColumnHeader ColModel;
        private System.Windows.Forms.ColumnHeader ColDevType;
        private System.Windows.Forms.ColumnHeader ColSensorType;
        private System.Windows.Forms.ColumnHeader ColInterval;
        private System.Windows.Forms.ColumnHeader ColCapacity;
        private System.Windows.Forms.ColumnHeader ColCompound;
        private System.Windows.Forms.ColumnHeader ColProdYear;
        private System.Windows.Forms.Button BtnSearch;
        private System.Windows.Forms.TextBox TBoxComment;
        private System.Windows.Forms.Label LabelMoveFilter;
        private System.Windows.Forms.Label LabelWorkFilter;
        private System.Windows.Forms.Label LabelVoltageFilter;
        private System.Windows.Forms.Label LVoltageFilterValue;
        private System.Windows.Forms.Label LWorkfilterValue;
        private System.Windows.Forms.Label LMoveFilerValue;
    }
}
