namespace Torlafen.Analisys
{
	partial class ModExpenseForm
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
			this.TBCar = new System.Windows.Forms.TextBox();
			this.LabelExpenseDate = new System.Windows.Forms.Label();
			this.LabelExpenseType = new System.Windows.Forms.Label();
			this.LabelCar = new System.Windows.Forms.Label();
			this.LabelExpenseName = new System.Windows.Forms.Label();
			this.TimeBegin = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
			this.DateBegin = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
			this.BtnAppointments = new DevComponents.DotNetBar.ButtonX();
			this.buttonX3 = new DevComponents.DotNetBar.ButtonX();
			this.TBName = new System.Windows.Forms.TextBox();
			this.LabelCost = new System.Windows.Forms.Label();
			this.TBCost = new System.Windows.Forms.TextBox();
			this.LabelInvoiceNr = new System.Windows.Forms.Label();
			this.TBInvoiceNr = new System.Windows.Forms.TextBox();
			this.LabelInfo = new System.Windows.Forms.Label();
			this.TBInfo = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.LabelQuantity = new System.Windows.Forms.Label();
			this.TBIle = new System.Windows.Forms.TextBox();
			this.LabelMyKategory = new System.Windows.Forms.Label();
			this.ComboWorkers1 = new Torlafen.CommonComp.ComboWorkers();
			this.BLineMain = new Torlafen.Kernel.BevelLine();
			this.comboExpenseTypes1 = new Torlafen.CommonComp.ComboExpenseTypes();
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			this.ComboExpenseTags = new Torlafen.CommonComp.ComboExpenseTags();
			((System.ComponentModel.ISupportInitialize)(this.TimeBegin)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DateBegin)).BeginInit();
			this.SuspendLayout();
			// 
			// TBCar
			// 
			this.TBCar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TBCar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(249)))), ((int)(((byte)(255)))));
			this.TBCar.Location = new System.Drawing.Point(109, 38);
			this.TBCar.Name = "TBCar";
			this.TBCar.ReadOnly = true;
			this.TBCar.Size = new System.Drawing.Size(201, 20);
			this.TBCar.TabIndex = 188;
			this.TBCar.TabStop = false;
			// 
			// LabelExpenseDate
			// 
			this.LabelExpenseDate.Location = new System.Drawing.Point(14, 114);
			this.LabelExpenseDate.Name = "LabelExpenseDate";
			this.LabelExpenseDate.Size = new System.Drawing.Size(92, 23);
			this.LabelExpenseDate.TabIndex = 187;
			this.LabelExpenseDate.Text = "Data wydatku";
			this.LabelExpenseDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelExpenseType
			// 
			this.LabelExpenseType.Location = new System.Drawing.Point(14, 62);
			this.LabelExpenseType.Name = "LabelExpenseType";
			this.LabelExpenseType.Size = new System.Drawing.Size(92, 23);
			this.LabelExpenseType.TabIndex = 186;
			this.LabelExpenseType.Text = "Typ wydatku:";
			this.LabelExpenseType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelCar
			// 
			this.LabelCar.Location = new System.Drawing.Point(14, 36);
			this.LabelCar.Name = "LabelCar";
			this.LabelCar.Size = new System.Drawing.Size(92, 23);
			this.LabelCar.TabIndex = 184;
			this.LabelCar.Text = "Pojazd:";
			this.LabelCar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelExpenseName
			// 
			this.LabelExpenseName.Location = new System.Drawing.Point(14, 140);
			this.LabelExpenseName.Name = "LabelExpenseName";
			this.LabelExpenseName.Size = new System.Drawing.Size(92, 23);
			this.LabelExpenseName.TabIndex = 187;
			this.LabelExpenseName.Text = "Nazwa";
			this.LabelExpenseName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TimeBegin
			// 
			this.TimeBegin.AllowEmptyState = false;
			this.TimeBegin.BackgroundStyle.Class = "DateTimeInputBackground";
			this.TimeBegin.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TimeBegin.CustomFormat = "yyyy-MM-dd HH : mm";
			this.TimeBegin.Format = ((DevComponents.Editors.eDateTimePickerFormat)(4));
			this.TimeBegin.Location = new System.Drawing.Point(205, 116);
			this.TimeBegin.MaxDate = new System.DateTime(2100, 12, 31, 1, 0, 0, 1);
			this.TimeBegin.MinDate = new System.DateTime(2000, 1, 1, 1, 0, 0, 2);
			this.TimeBegin.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
			this.TimeBegin.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
			this.TimeBegin.MonthCalendar.BackgroundStyle.Class = "";
			this.TimeBegin.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TimeBegin.MonthCalendar.ClearButtonVisible = true;
			this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
			this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
			this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
			this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.Class = "";
			this.TimeBegin.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TimeBegin.MonthCalendar.DisplayMonth = new System.DateTime(2008, 10, 1, 0, 0, 0, 0);
			this.TimeBegin.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
			this.TimeBegin.MonthCalendar.MarkedDates = new System.DateTime[0];
			this.TimeBegin.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
			this.TimeBegin.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.TimeBegin.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
			this.TimeBegin.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.TimeBegin.MonthCalendar.NavigationBackgroundStyle.Class = "";
			this.TimeBegin.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TimeBegin.MonthCalendar.TodayButtonVisible = true;
			this.TimeBegin.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
			this.TimeBegin.Name = "TimeBegin";
			this.TimeBegin.ShowUpDown = true;
			this.TimeBegin.Size = new System.Drawing.Size(53, 20);
			this.TimeBegin.TabIndex = 192;
			this.TimeBegin.Value = new System.DateTime(2000, 1, 19, 12, 0, 0, 0);
			this.TimeBegin.ValueChanged += new System.EventHandler(this.TimeBegin_ValueChanged);
			// 
			// DateBegin
			// 
			this.DateBegin.AllowEmptyState = false;
			this.DateBegin.BackgroundStyle.Class = "DateTimeInputBackground";
			this.DateBegin.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DateBegin.ButtonDropDown.Visible = true;
			this.DateBegin.CustomFormat = "yyyy-MM-dd HH : mm";
			this.DateBegin.Location = new System.Drawing.Point(109, 116);
			this.DateBegin.MaxDate = new System.DateTime(2100, 12, 31, 1, 0, 0, 1);
			this.DateBegin.MinDate = new System.DateTime(2000, 1, 1, 1, 0, 0, 2);
			this.DateBegin.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
			this.DateBegin.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
			this.DateBegin.MonthCalendar.BackgroundStyle.Class = "";
			this.DateBegin.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DateBegin.MonthCalendar.ClearButtonVisible = true;
			this.DateBegin.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
			this.DateBegin.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
			this.DateBegin.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
			this.DateBegin.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.DateBegin.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
			this.DateBegin.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
			this.DateBegin.MonthCalendar.CommandsBackgroundStyle.Class = "";
			this.DateBegin.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DateBegin.MonthCalendar.DisplayMonth = new System.DateTime(2008, 10, 1, 0, 0, 0, 0);
			this.DateBegin.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
			this.DateBegin.MonthCalendar.MarkedDates = new System.DateTime[0];
			this.DateBegin.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
			this.DateBegin.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
			this.DateBegin.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
			this.DateBegin.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.DateBegin.MonthCalendar.NavigationBackgroundStyle.Class = "";
			this.DateBegin.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.DateBegin.MonthCalendar.TodayButtonVisible = true;
			this.DateBegin.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
			this.DateBegin.Name = "DateBegin";
			this.DateBegin.Size = new System.Drawing.Size(84, 20);
			this.DateBegin.TabIndex = 191;
			this.DateBegin.Value = new System.DateTime(2000, 1, 19, 21, 56, 0, 0);
			this.DateBegin.ValueChanged += new System.EventHandler(this.DateBegin_ValueChanged);
			// 
			// BtnAppointments
			// 
			this.BtnAppointments.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnAppointments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.BtnAppointments.ColorTable = ((DevComponents.DotNetBar.eButtonColor)(3));
			this.BtnAppointments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BtnAppointments.Location = new System.Drawing.Point(317, 38);
			this.BtnAppointments.Name = "BtnAppointments";
			this.BtnAppointments.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
			this.BtnAppointments.Size = new System.Drawing.Size(20, 20);
			this.BtnAppointments.TabIndex = 194;
			this.BtnAppointments.Text = "...";
			this.BtnAppointments.Click += new System.EventHandler(this.BtnAppointments_Click);
			// 
			// buttonX3
			// 
			this.buttonX3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.buttonX3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonX3.ColorTable = ((DevComponents.DotNetBar.eButtonColor)(3));
			this.buttonX3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.buttonX3.ForeColor = System.Drawing.Color.Red;
			this.buttonX3.Location = new System.Drawing.Point(343, 38);
			this.buttonX3.Name = "buttonX3";
			this.buttonX3.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
			this.buttonX3.Size = new System.Drawing.Size(20, 20);
			this.buttonX3.TabIndex = 194;
			this.buttonX3.Text = "X";
			this.buttonX3.Click += new System.EventHandler(this.buttonX3_Click);
			// 
			// TBName
			// 
			this.TBName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TBName.Location = new System.Drawing.Point(109, 142);
			this.TBName.Name = "TBName";
			this.TBName.Size = new System.Drawing.Size(201, 20);
			this.TBName.TabIndex = 195;
			// 
			// LabelCost
			// 
			this.LabelCost.Location = new System.Drawing.Point(14, 167);
			this.LabelCost.Name = "LabelCost";
			this.LabelCost.Size = new System.Drawing.Size(92, 23);
			this.LabelCost.TabIndex = 187;
			this.LabelCost.Text = "Kwota";
			this.LabelCost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBCost
			// 
			this.TBCost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TBCost.Location = new System.Drawing.Point(109, 169);
			this.TBCost.Name = "TBCost";
			this.TBCost.Size = new System.Drawing.Size(201, 20);
			this.TBCost.TabIndex = 195;
			// 
			// LabelInvoiceNr
			// 
			this.LabelInvoiceNr.Location = new System.Drawing.Point(14, 193);
			this.LabelInvoiceNr.Name = "LabelInvoiceNr";
			this.LabelInvoiceNr.Size = new System.Drawing.Size(92, 23);
			this.LabelInvoiceNr.TabIndex = 187;
			this.LabelInvoiceNr.Text = "Nr faktury";
			this.LabelInvoiceNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBInvoiceNr
			// 
			this.TBInvoiceNr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TBInvoiceNr.Location = new System.Drawing.Point(109, 195);
			this.TBInvoiceNr.Name = "TBInvoiceNr";
			this.TBInvoiceNr.Size = new System.Drawing.Size(201, 20);
			this.TBInvoiceNr.TabIndex = 195;
			// 
			// LabelInfo
			// 
			this.LabelInfo.Location = new System.Drawing.Point(14, 271);
			this.LabelInfo.Name = "LabelInfo";
			this.LabelInfo.Size = new System.Drawing.Size(92, 23);
			this.LabelInfo.TabIndex = 187;
			this.LabelInfo.Text = "Uwagi";
			this.LabelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBInfo
			// 
			this.TBInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TBInfo.Location = new System.Drawing.Point(109, 273);
			this.TBInfo.Multiline = true;
			this.TBInfo.Name = "TBInfo";
			this.TBInfo.Size = new System.Drawing.Size(201, 47);
			this.TBInfo.TabIndex = 195;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(68, 225);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(38, 13);
			this.label1.TabIndex = 198;
			this.label1.Text = "Osoba";
			// 
			// LabelQuantity
			// 
			this.LabelQuantity.Location = new System.Drawing.Point(14, 245);
			this.LabelQuantity.Name = "LabelQuantity";
			this.LabelQuantity.Size = new System.Drawing.Size(92, 23);
			this.LabelQuantity.TabIndex = 187;
			this.LabelQuantity.Text = "Ilość";
			this.LabelQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// TBIle
			// 
			this.TBIle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.TBIle.Location = new System.Drawing.Point(109, 247);
			this.TBIle.Name = "TBIle";
			this.TBIle.Size = new System.Drawing.Size(201, 20);
			this.TBIle.TabIndex = 195;
			// 
			// LabelMyKategory
			// 
			this.LabelMyKategory.Location = new System.Drawing.Point(12, 88);
			this.LabelMyKategory.Name = "LabelMyKategory";
			this.LabelMyKategory.Size = new System.Drawing.Size(94, 23);
			this.LabelMyKategory.TabIndex = 186;
			this.LabelMyKategory.Text = "Kategoria własna:";
			this.LabelMyKategory.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ComboWorkers1
			// 
			this.ComboWorkers1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.ComboWorkers1.DisplayMember = "Text";
			this.ComboWorkers1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.ComboWorkers1.DropDownHeight = 150;
			this.ComboWorkers1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboWorkers1.FormattingEnabled = true;
			this.ComboWorkers1.IntegralHeight = false;
			this.ComboWorkers1.ItemHeight = 14;
			this.ComboWorkers1.Location = new System.Drawing.Point(109, 221);
			this.ComboWorkers1.MaxDropDownItems = 25;
			this.ComboWorkers1.Name = "ComboWorkers1";
			this.ComboWorkers1.SelectedID = null;
			this.ComboWorkers1.Size = new System.Drawing.Size(201, 20);
			this.ComboWorkers1.Style = ((DevComponents.DotNetBar.eDotNetBarStyle)(7));
			this.ComboWorkers1.TabIndex = 199;
			// 
			// BLineMain
			// 
			this.BLineMain.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.BLineMain.Angle = 90;
			this.BLineMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.BLineMain.ForeColor = System.Drawing.Color.DarkBlue;
			this.BLineMain.Location = new System.Drawing.Point(5, 12);
			this.BLineMain.Name = "BLineMain";
			this.BLineMain.Size = new System.Drawing.Size(385, 18);
			this.BLineMain.TabIndex = 197;
			this.BLineMain.Text = "Dane podstawowe wydatku";
			// 
			// comboExpenseTypes1
			// 
			this.comboExpenseTypes1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboExpenseTypes1.DisplayMember = "Text";
			this.comboExpenseTypes1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboExpenseTypes1.DropDownHeight = 150;
			this.comboExpenseTypes1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboExpenseTypes1.FormattingEnabled = true;
			this.comboExpenseTypes1.IntegralHeight = false;
			this.comboExpenseTypes1.ItemHeight = 14;
			this.comboExpenseTypes1.Location = new System.Drawing.Point(109, 64);
			this.comboExpenseTypes1.MaxDropDownItems = 25;
			this.comboExpenseTypes1.Name = "comboExpenseTypes1";
			this.comboExpenseTypes1.SelectedType = null;
			this.comboExpenseTypes1.Size = new System.Drawing.Size(201, 20);
			this.comboExpenseTypes1.Style = ((DevComponents.DotNetBar.eDotNetBarStyle)(7));
			this.comboExpenseTypes1.TabIndex = 196;
			this.comboExpenseTypes1.SelectedIndexChanged += new System.EventHandler(this.comboExpenseTypes1_SelectedIndexChanged);
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 480);
			this.okCancelLogo1.LogoVisible = true;
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(395, 48);
			this.okCancelLogo1.TabIndex = 0;
			this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
			// 
			// ComboExpenseTags
			// 
			this.ComboExpenseTags.DisplayMember = "Text";
			this.ComboExpenseTags.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.ComboExpenseTags.DropDownHeight = 150;
			this.ComboExpenseTags.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboExpenseTags.FormattingEnabled = true;
			this.ComboExpenseTags.IntegralHeight = false;
			this.ComboExpenseTags.ItemHeight = 14;
			this.ComboExpenseTags.Location = new System.Drawing.Point(109, 90);
			this.ComboExpenseTags.MaxDropDownItems = 25;
			this.ComboExpenseTags.Name = "ComboExpenseTags";
			this.ComboExpenseTags.SelectedTag = null;
			this.ComboExpenseTags.Size = new System.Drawing.Size(201, 20);
			this.ComboExpenseTags.Style = ((DevComponents.DotNetBar.eDotNetBarStyle)(7));
			this.ComboExpenseTags.TabIndex = 200;
			// 
			// ModExpenseForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(395, 528);
			this.Controls.Add(this.ComboExpenseTags);
			this.Controls.Add(this.ComboWorkers1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.BLineMain);
			this.Controls.Add(this.comboExpenseTypes1);
			this.Controls.Add(this.TBInfo);
			this.Controls.Add(this.TBInvoiceNr);
			this.Controls.Add(this.TBIle);
			this.Controls.Add(this.TBCost);
			this.Controls.Add(this.TBName);
			this.Controls.Add(this.buttonX3);
			this.Controls.Add(this.BtnAppointments);
			this.Controls.Add(this.TimeBegin);
			this.Controls.Add(this.DateBegin);
			this.Controls.Add(this.LabelInfo);
			this.Controls.Add(this.LabelQuantity);
			this.Controls.Add(this.LabelInvoiceNr);
			this.Controls.Add(this.LabelCost);
			this.Controls.Add(this.TBCar);
			this.Controls.Add(this.LabelExpenseName);
			this.Controls.Add(this.LabelExpenseDate);
			this.Controls.Add(this.LabelMyKategory);
			this.Controls.Add(this.LabelExpenseType);
			this.Controls.Add(this.LabelCar);
			this.Controls.Add(this.okCancelLogo1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ModExpenseForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ModExpenseForm";
			this.Load += new System.EventHandler(this.ModExpenseForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.TimeBegin)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DateBegin)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
		private System.Windows.Forms.TextBox TBCar;
		private System.Windows.Forms.Label LabelExpenseDate;
		private System.Windows.Forms.Label LabelExpenseType;
		private System.Windows.Forms.Label LabelCar;
		private System.Windows.Forms.Label LabelExpenseName;
		private DevComponents.Editors.DateTimeAdv.DateTimeInput TimeBegin;
		private DevComponents.Editors.DateTimeAdv.DateTimeInput DateBegin;
		private DevComponents.DotNetBar.ButtonX BtnAppointments;
		private DevComponents.DotNetBar.ButtonX buttonX3;
		private System.Windows.Forms.TextBox TBName;
		private Torlafen.CommonComp.ComboExpenseTypes comboExpenseTypes1;
		private Torlafen.Kernel.BevelLine BLineMain;
		private System.Windows.Forms.Label LabelCost;
		private System.Windows.Forms.TextBox TBCost;
		private System.Windows.Forms.Label LabelInvoiceNr;
		private System.Windows.Forms.TextBox TBInvoiceNr;
		private System.Windows.Forms.Label LabelInfo;
		private System.Windows.Forms.TextBox TBInfo;
		private Torlafen.CommonComp.ComboWorkers ComboWorkers1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label LabelQuantity;
		private System.Windows.Forms.TextBox TBIle;
		private System.Windows.Forms.Label LabelMyKategory;
		private Torlafen.CommonComp.ComboExpenseTags ComboExpenseTags;
	}
}
