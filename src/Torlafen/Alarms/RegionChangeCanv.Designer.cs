namespace Torlafen.Alarms
{
    partial class RegionChangeCanv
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
            this.RBLeavingRegion = new System.Windows.Forms.RadioButton();
            this.RBEntryRegion = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.RBCity = new System.Windows.Forms.RadioButton();
            this.RBCommune = new System.Windows.Forms.RadioButton();
            this.RBDistrict = new System.Windows.Forms.RadioButton();
            this.RBCounty = new System.Windows.Forms.RadioButton();
            this.RBCountry = new System.Windows.Forms.RadioButton();
            this.LabelRegionName = new System.Windows.Forms.Label();
            this.TBoxRegionName = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // RBLeavingRegion
            // 
            this.RBLeavingRegion.AutoSize = true;
            this.RBLeavingRegion.Location = new System.Drawing.Point(171, 13);
            this.RBLeavingRegion.Name = "RBLeavingRegion";
            this.RBLeavingRegion.Size = new System.Drawing.Size(111, 17);
            this.RBLeavingRegion.TabIndex = 100;
            this.RBLeavingRegion.Text = "-Wyjazd z regionu";
            this.RBLeavingRegion.UseVisualStyleBackColor = true;
            this.RBLeavingRegion.Visible = true;
            this.RBLeavingRegion.CheckedChanged += new System.EventHandler(this.OnEntryLeavingChange);
            // 
            // RBEntryRegion
            // 
            this.RBEntryRegion.AutoSize = true;
            this.RBEntryRegion.Checked = true;
            this.RBEntryRegion.Location = new System.Drawing.Point(36, 13);
            this.RBEntryRegion.Name = "RBEntryRegion";
            this.RBEntryRegion.Size = new System.Drawing.Size(113, 17);
            this.RBEntryRegion.TabIndex = 101;
            this.RBEntryRegion.TabStop = true;
            this.RBEntryRegion.Text = "-Wjazd do regionu";
            this.RBEntryRegion.UseVisualStyleBackColor = true;
            this.RBEntryRegion.CheckedChanged += new System.EventHandler(this.OnEntryLeavingChange);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.RBCity);
            this.groupBox1.Controls.Add(this.RBCommune);
            this.groupBox1.Controls.Add(this.RBDistrict);
            this.groupBox1.Controls.Add(this.RBCounty);
            this.groupBox1.Controls.Add(this.RBCountry);
            this.groupBox1.Location = new System.Drawing.Point(36, 65);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(217, 120);
            this.groupBox1.TabIndex = 200;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Rodzaj regionu";
            // 
            // RBCity
            // 
            this.RBCity.AutoSize = true;
            this.RBCity.Checked = true;
            this.RBCity.Location = new System.Drawing.Point(17, 88);
            this.RBCity.Name = "RBCity";
            this.RBCity.Size = new System.Drawing.Size(89, 17);
            this.RBCity.TabIndex = 105;
            this.RBCity.TabStop = true;
            this.RBCity.Text = "-Miejscowość";
            this.RBCity.UseVisualStyleBackColor = true;
            this.RBCity.CheckedChanged += new System.EventHandler(this.OnRegionTypeChange);
            // 
            // RBCommune
            // 
            this.RBCommune.AutoSize = true;
            this.RBCommune.Location = new System.Drawing.Point(135, 88);
            this.RBCommune.Name = "RBCommune";
            this.RBCommune.Size = new System.Drawing.Size(58, 17);
            this.RBCommune.TabIndex = 201;
            this.RBCommune.Text = "-Gmina";
            this.RBCommune.UseVisualStyleBackColor = true;
            this.RBCommune.Visible = false;
            this.RBCommune.CheckedChanged += new System.EventHandler(this.OnRegionTypeChange);
            // 
            // RBDistrict
            // 
            this.RBDistrict.AutoSize = true;
            this.RBDistrict.Location = new System.Drawing.Point(17, 65);
            this.RBDistrict.Name = "RBDistrict";
            this.RBDistrict.Size = new System.Drawing.Size(60, 17);
            this.RBDistrict.TabIndex = 104;
            this.RBDistrict.Text = "-Powiat";
            this.RBDistrict.UseVisualStyleBackColor = true;
            this.RBDistrict.CheckedChanged += new System.EventHandler(this.OnRegionTypeChange);
            // 
            // RBCounty
            // 
            this.RBCounty.AutoSize = true;
            this.RBCounty.Location = new System.Drawing.Point(17, 42);
            this.RBCounty.Name = "RBCounty";
            this.RBCounty.Size = new System.Drawing.Size(95, 17);
            this.RBCounty.TabIndex = 103;
            this.RBCounty.Text = "-Województwo";
            this.RBCounty.UseVisualStyleBackColor = true;
            this.RBCounty.CheckedChanged += new System.EventHandler(this.OnRegionTypeChange);
            // 
            // RBCountry
            // 
            this.RBCountry.AutoSize = true;
            this.RBCountry.Location = new System.Drawing.Point(17, 19);
            this.RBCountry.Name = "RBCountry";
            this.RBCountry.Size = new System.Drawing.Size(46, 17);
            this.RBCountry.TabIndex = 102;
            this.RBCountry.Text = "-Kraj";
            this.RBCountry.UseVisualStyleBackColor = true;
            this.RBCountry.CheckedChanged += new System.EventHandler(this.OnRegionTypeChange);
            // 
            // LabelRegionName
            // 
            this.LabelRegionName.AutoSize = true;
            this.LabelRegionName.Location = new System.Drawing.Point(33, 196);
            this.LabelRegionName.Name = "LabelRegionName";
            this.LabelRegionName.Size = new System.Drawing.Size(81, 13);
            this.LabelRegionName.TabIndex = 202;
            this.LabelRegionName.Text = "-Nazwa regionu";
            // 
            // TBoxRegionName
            // 
            this.TBoxRegionName.Location = new System.Drawing.Point(36, 212);
            this.TBoxRegionName.Name = "TBoxRegionName";
            this.TBoxRegionName.Size = new System.Drawing.Size(217, 20);
            this.TBoxRegionName.TabIndex = 106;
            // 
            // RegionLeaveCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.RBEntryRegion);
            this.Controls.Add(this.RBLeavingRegion);
            this.Controls.Add(this.TBoxRegionName);
            this.Controls.Add(this.LabelRegionName);
            this.Controls.Add(this.groupBox1);
            this.Name = "RegionLeaveCanv";
            this.Size = new System.Drawing.Size(386, 220);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton RBLeavingRegion;
        private System.Windows.Forms.RadioButton RBEntryRegion;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label LabelRegionName;
        private System.Windows.Forms.TextBox TBoxRegionName;
        private System.Windows.Forms.RadioButton RBCity;
        private System.Windows.Forms.RadioButton RBCommune;
        private System.Windows.Forms.RadioButton RBDistrict;
        private System.Windows.Forms.RadioButton RBCounty;
        private System.Windows.Forms.RadioButton RBCountry;

    }
}
