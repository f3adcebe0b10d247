namespace Torlafen.CommonComp
{
	partial class TimeFilterCanv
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
			if (disposing)
			{
				if (components != null)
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
			this.RbByShifts = new System.Windows.Forms.RadioButton();
			this.RbByOwnSettings = new System.Windows.Forms.RadioButton();
			this.LTimeFrom = new System.Windows.Forms.Label();
			this.LTimeTo = new System.Windows.Forms.Label();
			this.DtFrom = new System.Windows.Forms.DateTimePicker();
			this.DtTo = new System.Windows.Forms.DateTimePicker();
			this.BtnMonday = new DevComponents.DotNetBar.ButtonX();
			this.BtnTuesday = new DevComponents.DotNetBar.ButtonX();
			this.BtnThursday = new DevComponents.DotNetBar.ButtonX();
			this.BtnWednesday = new DevComponents.DotNetBar.ButtonX();
			this.BtnSaturday = new DevComponents.DotNetBar.ButtonX();
			this.BtnFriday = new DevComponents.DotNetBar.ButtonX();
			this.BtnSunday = new DevComponents.DotNetBar.ButtonX();
			this.CBoxShifts = new Torlafen.CommonComp.ComboShifts();
			this.SuspendLayout();
			// 
			// RbByShifts
			// 
			this.RbByShifts.AutoSize = true;
			this.RbByShifts.Location = new System.Drawing.Point(1, 12);
			this.RbByShifts.Name = "RbByShifts";
			this.RbByShifts.Size = new System.Drawing.Size(124, 17);
			this.RbByShifts.TabIndex = 0;
			this.RbByShifts.TabStop = true;
			this.RbByShifts.Text = "Wg zmian roboczych";
			this.RbByShifts.UseVisualStyleBackColor = true;
			this.RbByShifts.CheckedChanged += new System.EventHandler(this.OnOptionChange);
			// 
			// RbByOwnSettings
			// 
			this.RbByOwnSettings.AutoSize = true;
			this.RbByOwnSettings.Location = new System.Drawing.Point(1, 61);
			this.RbByOwnSettings.Name = "RbByOwnSettings";
			this.RbByOwnSettings.Size = new System.Drawing.Size(136, 17);
			this.RbByOwnSettings.TabIndex = 2;
			this.RbByOwnSettings.TabStop = true;
			this.RbByOwnSettings.Text = "Wg własnych ustawień";
			this.RbByOwnSettings.UseVisualStyleBackColor = true;
			this.RbByOwnSettings.CheckedChanged += new System.EventHandler(this.OnOptionChange);
			// 
			// LTimeFrom
			// 
			this.LTimeFrom.Location = new System.Drawing.Point(17, 83);
			this.LTimeFrom.Name = "LTimeFrom";
			this.LTimeFrom.Size = new System.Drawing.Size(45, 23);
			this.LTimeFrom.TabIndex = 12;
			this.LTimeFrom.Text = "Od:";
			this.LTimeFrom.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LTimeTo
			// 
			this.LTimeTo.Location = new System.Drawing.Point(17, 108);
			this.LTimeTo.Name = "LTimeTo";
			this.LTimeTo.Size = new System.Drawing.Size(45, 23);
			this.LTimeTo.TabIndex = 13;
			this.LTimeTo.Text = "Do:";
			this.LTimeTo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// DtFrom
			// 
			this.DtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.DtFrom.Location = new System.Drawing.Point(66, 84);
			this.DtFrom.Name = "DtFrom";
			this.DtFrom.ShowUpDown = true;
			this.DtFrom.Size = new System.Drawing.Size(75, 20);
			this.DtFrom.TabIndex = 3;
			// 
			// DtTo
			// 
			this.DtTo.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.DtTo.Location = new System.Drawing.Point(66, 110);
			this.DtTo.Name = "DtTo";
			this.DtTo.ShowUpDown = true;
			this.DtTo.Size = new System.Drawing.Size(78, 20);
			this.DtTo.TabIndex = 4;
			// 
			// BtnMonday
			// 
			this.BtnMonday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnMonday.AutoCheckOnClick = true;
			this.BtnMonday.Checked = true;
			this.BtnMonday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.BtnMonday.Location = new System.Drawing.Point(1, 136);
			this.BtnMonday.Name = "BtnMonday";
			this.BtnMonday.Size = new System.Drawing.Size(27, 27);
			this.BtnMonday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnMonday.TabIndex = 5;
			this.BtnMonday.Text = "Pn";
			// 
			// BtnTuesday
			// 
			this.BtnTuesday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnTuesday.AutoCheckOnClick = true;
			this.BtnTuesday.Checked = true;
			this.BtnTuesday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.BtnTuesday.Location = new System.Drawing.Point(31, 136);
			this.BtnTuesday.Name = "BtnTuesday";
			this.BtnTuesday.Size = new System.Drawing.Size(27, 27);
			this.BtnTuesday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnTuesday.TabIndex = 6;
			this.BtnTuesday.Text = "Wt";
			// 
			// BtnThursday
			// 
			this.BtnThursday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnThursday.AutoCheckOnClick = true;
			this.BtnThursday.Checked = true;
			this.BtnThursday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.BtnThursday.Location = new System.Drawing.Point(91, 136);
			this.BtnThursday.Name = "BtnThursday";
			this.BtnThursday.Size = new System.Drawing.Size(27, 27);
			this.BtnThursday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnThursday.TabIndex = 8;
			this.BtnThursday.Text = "Cz";
			// 
			// BtnWednesday
			// 
			this.BtnWednesday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnWednesday.AutoCheckOnClick = true;
			this.BtnWednesday.Checked = true;
			this.BtnWednesday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.BtnWednesday.Location = new System.Drawing.Point(61, 136);
			this.BtnWednesday.Name = "BtnWednesday";
			this.BtnWednesday.Size = new System.Drawing.Size(27, 27);
			this.BtnWednesday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnWednesday.TabIndex = 7;
			this.BtnWednesday.Text = "Śr";
			// 
			// BtnSaturday
			// 
			this.BtnSaturday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnSaturday.AutoCheckOnClick = true;
			this.BtnSaturday.Checked = true;
			this.BtnSaturday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.BtnSaturday.Location = new System.Drawing.Point(151, 136);
			this.BtnSaturday.Name = "BtnSaturday";
			this.BtnSaturday.Size = new System.Drawing.Size(27, 27);
			this.BtnSaturday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnSaturday.TabIndex = 10;
			this.BtnSaturday.Text = "So";
			// 
			// BtnFriday
			// 
			this.BtnFriday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnFriday.AutoCheckOnClick = true;
			this.BtnFriday.Checked = true;
			this.BtnFriday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.BtnFriday.Location = new System.Drawing.Point(121, 136);
			this.BtnFriday.Name = "BtnFriday";
			this.BtnFriday.Size = new System.Drawing.Size(27, 27);
			this.BtnFriday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnFriday.TabIndex = 9;
			this.BtnFriday.Text = "Pt";
			// 
			// BtnSunday
			// 
			this.BtnSunday.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnSunday.AutoCheckOnClick = true;
			this.BtnSunday.Checked = true;
			this.BtnSunday.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
			this.BtnSunday.Location = new System.Drawing.Point(181, 136);
			this.BtnSunday.Name = "BtnSunday";
			this.BtnSunday.Size = new System.Drawing.Size(27, 27);
			this.BtnSunday.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.BtnSunday.TabIndex = 11;
			this.BtnSunday.Text = "Nd";
			// 
			// CBoxShifts
			// 
			this.CBoxShifts.DisplayMember = "Text";
			this.CBoxShifts.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.CBoxShifts.DropDownHeight = 150;
			this.CBoxShifts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CBoxShifts.FormattingEnabled = true;
			this.CBoxShifts.IntegralHeight = false;
			this.CBoxShifts.ItemHeight = 14;
			this.CBoxShifts.Location = new System.Drawing.Point(20, 35);
			this.CBoxShifts.MaxDropDownItems = 25;
			this.CBoxShifts.Name = "CBoxShifts";
			this.CBoxShifts.SelectedShift = null;
			this.CBoxShifts.Size = new System.Drawing.Size(188, 20);
			this.CBoxShifts.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBoxShifts.TabIndex = 1;
			this.CBoxShifts.SelectedIndexChanged += new System.EventHandler(this.CBoxShifts_SelectedIndexChanged);
			// 
			// TimeFilterCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.BtnSunday);
			this.Controls.Add(this.BtnSaturday);
			this.Controls.Add(this.BtnFriday);
			this.Controls.Add(this.BtnThursday);
			this.Controls.Add(this.BtnWednesday);
			this.Controls.Add(this.BtnTuesday);
			this.Controls.Add(this.BtnMonday);
			this.Controls.Add(this.DtTo);
			this.Controls.Add(this.DtFrom);
			this.Controls.Add(this.LTimeTo);
			this.Controls.Add(this.LTimeFrom);
			this.Controls.Add(this.CBoxShifts);
			this.Controls.Add(this.RbByOwnSettings);
			this.Controls.Add(this.RbByShifts);
			this.Name = "TimeFilterCanv";
			this.Size = new System.Drawing.Size(214, 174);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.RadioButton RbByShifts;
		private System.Windows.Forms.RadioButton RbByOwnSettings;
		private ComboShifts CBoxShifts;
		private System.Windows.Forms.Label LTimeFrom;
		private System.Windows.Forms.Label LTimeTo;
		private System.Windows.Forms.DateTimePicker DtFrom;
		private System.Windows.Forms.DateTimePicker DtTo;
		private DevComponents.DotNetBar.ButtonX BtnMonday;
		private DevComponents.DotNetBar.ButtonX BtnTuesday;
		private DevComponents.DotNetBar.ButtonX BtnThursday;
		private DevComponents.DotNetBar.ButtonX BtnWednesday;
		private DevComponents.DotNetBar.ButtonX BtnSaturday;
		private DevComponents.DotNetBar.ButtonX BtnFriday;
		private DevComponents.DotNetBar.ButtonX BtnSunday;
	}
}
