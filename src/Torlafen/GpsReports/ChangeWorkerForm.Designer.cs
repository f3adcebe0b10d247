namespace Torlafen.GpsReports
{
	partial class ChangeWorkerForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.ChangeIdentifierTimeLabel = new System.Windows.Forms.Label();
			this.ChangeIdentifierDatePicker = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
			this.SelectWorkerPromptLabel = new System.Windows.Forms.Label();
			this.OKButton = new DevComponents.DotNetBar.ButtonX();
			this.CancelButtonX = new DevComponents.DotNetBar.ButtonX();
			this.bevelLine1 = new Torlafen.Kernel.BevelLine();
			this.WorkerListControl = new Torlafen.CommonComp.SearchListControl.SearchListControl();
			((System.ComponentModel.ISupportInitialize)(this.ChangeIdentifierDatePicker)).BeginInit();
			this.SuspendLayout();
			// 
			// ChangeIdentifierTimeLabel
			// 
			this.ChangeIdentifierTimeLabel.AutoSize = true;
			this.ChangeIdentifierTimeLabel.Location = new System.Drawing.Point(12, 9);
			this.ChangeIdentifierTimeLabel.Name = "ChangeIdentifierTimeLabel";
			this.ChangeIdentifierTimeLabel.Size = new System.Drawing.Size(133, 13);
			this.ChangeIdentifierTimeLabel.TabIndex = 0;
			this.ChangeIdentifierTimeLabel.Text = "ChangeIdentifierTimeLabel";
			// 
			// ChangeIdentifierDatePicker
			// 
			this.ChangeIdentifierDatePicker.AllowEmptyState = false;
			this.ChangeIdentifierDatePicker.BackgroundStyle.Class = "DateTimeInputBackground";
			this.ChangeIdentifierDatePicker.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ChangeIdentifierDatePicker.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
			this.ChangeIdentifierDatePicker.ButtonDropDown.Visible = true;
			this.ChangeIdentifierDatePicker.CustomFormat = "yyyy-MM-dd HH:mm";
			this.ChangeIdentifierDatePicker.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
			this.ChangeIdentifierDatePicker.Location = new System.Drawing.Point(15, 25);
			this.ChangeIdentifierDatePicker.LockUpdateChecked = false;
			this.ChangeIdentifierDatePicker.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
			this.ChangeIdentifierDatePicker.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
			this.ChangeIdentifierDatePicker.MonthCalendar.BackgroundStyle.Class = "";
			this.ChangeIdentifierDatePicker.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ChangeIdentifierDatePicker.MonthCalendar.ClearButtonVisible = true;
			this.ChangeIdentifierDatePicker.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
			this.ChangeIdentifierDatePicker.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
			this.ChangeIdentifierDatePicker.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.ChangeIdentifierDatePicker.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.ChangeIdentifierDatePicker.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.ChangeIdentifierDatePicker.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
			this.ChangeIdentifierDatePicker.MonthCalendar.CommandsBackgroundStyle.Class = "";
			this.ChangeIdentifierDatePicker.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ChangeIdentifierDatePicker.MonthCalendar.DisplayMonth = new System.DateTime(2014, 4, 1, 0, 0, 0, 0);
			this.ChangeIdentifierDatePicker.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
			this.ChangeIdentifierDatePicker.MonthCalendar.MarkedDates = new System.DateTime[0];
			this.ChangeIdentifierDatePicker.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
			this.ChangeIdentifierDatePicker.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.ChangeIdentifierDatePicker.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
			this.ChangeIdentifierDatePicker.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.ChangeIdentifierDatePicker.MonthCalendar.NavigationBackgroundStyle.Class = "";
			this.ChangeIdentifierDatePicker.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.ChangeIdentifierDatePicker.MonthCalendar.TodayButtonVisible = true;
			this.ChangeIdentifierDatePicker.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
			this.ChangeIdentifierDatePicker.Name = "ChangeIdentifierDatePicker";
			this.ChangeIdentifierDatePicker.Size = new System.Drawing.Size(161, 20);
			this.ChangeIdentifierDatePicker.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.ChangeIdentifierDatePicker.TabIndex = 3;
			this.ChangeIdentifierDatePicker.Value = new System.DateTime(2019, 10, 23, 14, 7, 44, 99);
			// 
			// SelectWorkerPromptLabel
			// 
			this.SelectWorkerPromptLabel.AutoSize = true;
			this.SelectWorkerPromptLabel.Location = new System.Drawing.Point(12, 71);
			this.SelectWorkerPromptLabel.Name = "SelectWorkerPromptLabel";
			this.SelectWorkerPromptLabel.Size = new System.Drawing.Size(131, 13);
			this.SelectWorkerPromptLabel.TabIndex = 4;
			this.SelectWorkerPromptLabel.Text = "SelectWorkerPromptLabel";
			// 
			// OKButton
			// 
			this.OKButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Location = new System.Drawing.Point(160, 433);
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = new System.Drawing.Size(75, 23);
			this.OKButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.OKButton.TabIndex = 11;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// CancelButtonX
			// 
			this.CancelButtonX.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.CancelButtonX.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.CancelButtonX.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.CancelButtonX.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelButtonX.Location = new System.Drawing.Point(241, 433);
			this.CancelButtonX.Name = "CancelButtonX";
			this.CancelButtonX.Size = new System.Drawing.Size(75, 23);
			this.CancelButtonX.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CancelButtonX.TabIndex = 12;
			this.CancelButtonX.Text = "Cancel";
			// 
			// bevelLine1
			// 
			this.bevelLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.bevelLine1.Angle = 90;
			this.bevelLine1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.bevelLine1.ForeColor = System.Drawing.Color.DarkBlue;
			this.bevelLine1.Location = new System.Drawing.Point(15, 406);
			this.bevelLine1.Name = "bevelLine1";
			this.bevelLine1.Size = new System.Drawing.Size(301, 23);
			this.bevelLine1.TabIndex = 13;
			// 
			// WorkerListControl
			// 
			this.WorkerListControl.Location = new System.Drawing.Point(12, 87);
			this.WorkerListControl.Name = "WorkerListControl";
			this.WorkerListControl.Size = new System.Drawing.Size(304, 313);
			this.WorkerListControl.TabIndex = 14;
			this.WorkerListControl.WatermarkSearchText = "Szukaj ...";
			// 
			// ChangeWorkerForm
			// 
			this.AcceptButton = this.OKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.CancelButtonX;
			this.ClientSize = new System.Drawing.Size(328, 468);
			this.Controls.Add(this.WorkerListControl);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.CancelButtonX);
			this.Controls.Add(this.bevelLine1);
			this.Controls.Add(this.SelectWorkerPromptLabel);
			this.Controls.Add(this.ChangeIdentifierDatePicker);
			this.Controls.Add(this.ChangeIdentifierTimeLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ChangeWorkerForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ChangeWorkerForm";
			this.Load += new System.EventHandler(this.ChangeWorkerForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.ChangeIdentifierDatePicker)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label ChangeIdentifierTimeLabel;
		internal DevComponents.Editors.DateTimeAdv.DateTimeInput ChangeIdentifierDatePicker;
		private System.Windows.Forms.Label SelectWorkerPromptLabel;
		private DevComponents.DotNetBar.ButtonX OKButton;
		private DevComponents.DotNetBar.ButtonX CancelButtonX;
		private Torlafen.Kernel.BevelLine bevelLine1;
		private Torlafen.CommonComp.SearchListControl.SearchListControl WorkerListControl;
	}
}
