namespace Torlafen.CardFiles
{
	partial class VehicleNameCanv
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ComboBoxUnit = new Torlafen.CommonComp.ComboTreeUnits(this.components);
			this.LabelUnit = new System.Windows.Forms.Label();
			this.TextBoxName = new System.Windows.Forms.TextBox();
			this.TextBoxNrEw = new System.Windows.Forms.TextBox();
			this.LabelUniqName = new System.Windows.Forms.Label();
			this.LabelNrEw = new System.Windows.Forms.Label();
			this.CheckCfgDev = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// ComboBoxUnit
			// 
			this.ComboBoxUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.ComboBoxUnit.BackColor = System.Drawing.SystemColors.Window;
			this.ComboBoxUnit.BackgroundStyle.Class = "TextBoxBorder";
			this.ComboBoxUnit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ComboBoxUnit.ButtonDropDown.Visible = true;
			this.ComboBoxUnit.ImageIndex = 0;
			this.ComboBoxUnit.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
			this.ComboBoxUnit.Location = new System.Drawing.Point(199, 90);
			this.ComboBoxUnit.Name = "ComboBoxUnit";
			this.ComboBoxUnit.SelectedUnit = null;
			this.ComboBoxUnit.SelectedUnitId = -1;
			this.ComboBoxUnit.Size = new System.Drawing.Size(335, 23);
			this.ComboBoxUnit.TabIndex = 2;
			this.ComboBoxUnit.ThemeAware = true;
			// 
			// LabelUnit
			// 
			this.LabelUnit.Location = new System.Drawing.Point(40, 88);
			this.LabelUnit.Name = "LabelUnit";
			this.LabelUnit.Size = new System.Drawing.Size(153, 23);
			this.LabelUnit.TabIndex = 6;
			this.LabelUnit.Text = "Jednostka organizacyjna";
			this.LabelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TextBoxName
			// 
			this.TextBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxName.Location = new System.Drawing.Point(199, 27);
			this.TextBoxName.MaxLength = 50;
			this.TextBoxName.Name = "TextBoxName";
			this.TextBoxName.Size = new System.Drawing.Size(335, 20);
			this.TextBoxName.TabIndex = 0;
			// 
			// TextBoxNrEw
			// 
			this.TextBoxNrEw.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxNrEw.Location = new System.Drawing.Point(199, 59);
			this.TextBoxNrEw.MaxLength = 30;
			this.TextBoxNrEw.Name = "TextBoxNrEw";
			this.TextBoxNrEw.Size = new System.Drawing.Size(335, 20);
			this.TextBoxNrEw.TabIndex = 1;
			// 
			// LabelUniqName
			// 
			this.LabelUniqName.Location = new System.Drawing.Point(40, 25);
			this.LabelUniqName.Name = "LabelUniqName";
			this.LabelUniqName.Size = new System.Drawing.Size(153, 23);
			this.LabelUniqName.TabIndex = 4;
			this.LabelUniqName.Text = "Unikalna nazwa";
			this.LabelUniqName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelNrEw
			// 
			this.LabelNrEw.Location = new System.Drawing.Point(40, 57);
			this.LabelNrEw.Name = "LabelNrEw";
			this.LabelNrEw.Size = new System.Drawing.Size(153, 23);
			this.LabelNrEw.TabIndex = 5;
			this.LabelNrEw.Text = "Numer ewidencyjny";
			this.LabelNrEw.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// CheckCfgDev
			// 
			this.CheckCfgDev.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.CheckCfgDev.Location = new System.Drawing.Point(62, 119);
			this.CheckCfgDev.Name = "CheckCfgDev";
			this.CheckCfgDev.Size = new System.Drawing.Size(151, 17);
			this.CheckCfgDev.TabIndex = 3;
			this.CheckCfgDev.Text = "---Konfiguracja urządzenia";
			this.CheckCfgDev.UseVisualStyleBackColor = true;
			this.CheckCfgDev.Visible = false;
			// 
			// VehicleNameCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.CheckCfgDev);
			this.Controls.Add(this.ComboBoxUnit);
			this.Controls.Add(this.LabelUnit);
			this.Controls.Add(this.TextBoxName);
			this.Controls.Add(this.TextBoxNrEw);
			this.Controls.Add(this.LabelUniqName);
			this.Controls.Add(this.LabelNrEw);
			this.Name = "VehicleNameCanv";
			this.Size = new System.Drawing.Size(617, 209);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label LabelUnit;
		private System.Windows.Forms.Label LabelUniqName;
		private System.Windows.Forms.Label LabelNrEw;
        private Torlafen.CommonComp.ComboTreeUnits ComboBoxUnit;
        public System.Windows.Forms.TextBox TextBoxName;
        public System.Windows.Forms.TextBox TextBoxNrEw;
        private System.Windows.Forms.CheckBox CheckCfgDev;
    }
}
