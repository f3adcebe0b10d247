namespace Torlafen.Analisys.AV_FUEL_PO
{
    partial class AddTankForm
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

        private void InitializeComponent()
        {
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.TBCar = new System.Windows.Forms.TextBox();
            this.LabelTankDate = new System.Windows.Forms.Label();
            this.LabelFueltype = new System.Windows.Forms.Label();
            this.LabelCar = new System.Windows.Forms.Label();
            this.LabelQuantity = new System.Windows.Forms.Label();
            this.LabelCost1l = new System.Windows.Forms.Label();
            this.LabelCost = new System.Windows.Forms.Label();
            this.LabelCounter = new System.Windows.Forms.Label();
            this.LabelTanker = new System.Windows.Forms.Label();
            this.LabelPlace = new System.Windows.Forms.Label();
            this.LabelDoc = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.CHBFullTank = new System.Windows.Forms.CheckBox();
            this.ComboBoxFuel = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.TimeBegin = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.DateBegin = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.MinInput = new DevComponents.Editors.DoubleInput();
            this.doubleInput1 = new DevComponents.Editors.DoubleInput();
            this.doubleInput2 = new DevComponents.Editors.DoubleInput();
            this.doubleInput3 = new DevComponents.Editors.DoubleInput();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.BtnAppointments = new DevComponents.DotNetBar.ButtonX();
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX2 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX3 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX4 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX5 = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.TimeBegin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateBegin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinInput)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleInput1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleInput2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleInput3)).BeginInit();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 279);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(387, 48);
            this.okCancelLogo1.TabIndex = 0;
            // 
            // TBCar
            // 
            this.TBCar.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.TBCar.Location = new System.Drawing.Point(111, 13);
            this.TBCar.Name = "TBCar";
            this.TBCar.ReadOnly = true;
            this.TBCar.Size = new System.Drawing.Size(170, 20);
            this.TBCar.TabIndex = 188;
            this.TBCar.TabStop = false;
            // 
            // LabelTankDate
            // 
            this.LabelTankDate.Location = new System.Drawing.Point(6, 56);
            this.LabelTankDate.Name = "LabelTankDate";
            this.LabelTankDate.Size = new System.Drawing.Size(92, 23);
            this.LabelTankDate.TabIndex = 187;
            this.LabelTankDate.Text = "Data tankowania";
            this.LabelTankDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelFueltype
            // 
            this.LabelFueltype.Location = new System.Drawing.Point(6, 33);
            this.LabelFueltype.Name = "LabelFueltype";
            this.LabelFueltype.Size = new System.Drawing.Size(92, 23);
            this.LabelFueltype.TabIndex = 186;
            this.LabelFueltype.Text = "Paliwo:";
            this.LabelFueltype.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelCar
            // 
            this.LabelCar.Location = new System.Drawing.Point(6, 10);
            this.LabelCar.Name = "LabelCar";
            this.LabelCar.Size = new System.Drawing.Size(92, 23);
            this.LabelCar.TabIndex = 184;
            this.LabelCar.Text = "Pojazd:";
            this.LabelCar.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelQuantity
            // 
            this.LabelQuantity.Location = new System.Drawing.Point(6, 79);
            this.LabelQuantity.Name = "LabelQuantity";
            this.LabelQuantity.Size = new System.Drawing.Size(92, 23);
            this.LabelQuantity.TabIndex = 187;
            this.LabelQuantity.Text = "Ilość paliwa";
            this.LabelQuantity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelCost1l
            // 
            this.LabelCost1l.Location = new System.Drawing.Point(6, 102);
            this.LabelCost1l.Name = "LabelCost1l";
            this.LabelCost1l.Size = new System.Drawing.Size(92, 23);
            this.LabelCost1l.TabIndex = 187;
            this.LabelCost1l.Text = "Cena za 1 litr";
            this.LabelCost1l.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelCost
            // 
            this.LabelCost.Location = new System.Drawing.Point(6, 148);
            this.LabelCost.Name = "LabelCost";
            this.LabelCost.Size = new System.Drawing.Size(92, 23);
            this.LabelCost.TabIndex = 187;
            this.LabelCost.Text = "Wartość";
            this.LabelCost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelCounter
            // 
            this.LabelCounter.Location = new System.Drawing.Point(6, 171);
            this.LabelCounter.Name = "LabelCounter";
            this.LabelCounter.Size = new System.Drawing.Size(92, 23);
            this.LabelCounter.TabIndex = 187;
            this.LabelCounter.Text = "Stan licznika";
            this.LabelCounter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelTanker
            // 
            this.LabelTanker.Location = new System.Drawing.Point(6, 194);
            this.LabelTanker.Name = "LabelTanker";
            this.LabelTanker.Size = new System.Drawing.Size(92, 23);
            this.LabelTanker.TabIndex = 187;
            this.LabelTanker.Text = "Osoba";
            this.LabelTanker.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelPlace
            // 
            this.LabelPlace.Location = new System.Drawing.Point(6, 217);
            this.LabelPlace.Name = "LabelPlace";
            this.LabelPlace.Size = new System.Drawing.Size(92, 23);
            this.LabelPlace.TabIndex = 187;
            this.LabelPlace.Text = "Dostawca paliw";
            this.LabelPlace.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelDoc
            // 
            this.LabelDoc.Location = new System.Drawing.Point(6, 240);
            this.LabelDoc.Name = "LabelDoc";
            this.LabelDoc.Size = new System.Drawing.Size(92, 23);
            this.LabelDoc.TabIndex = 187;
            this.LabelDoc.Text = "Dokument";
            this.LabelDoc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 125);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 23);
            this.label1.TabIndex = 187;
            this.label1.Text = "Wartość";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CHBFullTank
            // 
            this.CHBFullTank.AutoSize = true;
            this.CHBFullTank.Checked = true;
            this.CHBFullTank.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CHBFullTank.Location = new System.Drawing.Point(111, 152);
            this.CHBFullTank.Name = "CHBFullTank";
            this.CHBFullTank.Size = new System.Drawing.Size(131, 17);
            this.CHBFullTank.TabIndex = 189;
            this.CHBFullTank.Text = "Tankowanie do pełna";
            this.CHBFullTank.UseVisualStyleBackColor = true;
            // 
            // ComboBoxFuel
            // 
            this.ComboBoxFuel.DisplayMember = "Text";
            this.ComboBoxFuel.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboBoxFuel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxFuel.FormattingEnabled = true;
            this.ComboBoxFuel.ItemHeight = 14;
            this.ComboBoxFuel.Location = new System.Drawing.Point(111, 35);
            this.ComboBoxFuel.MaxDropDownItems = 12;
            this.ComboBoxFuel.Name = "ComboBoxFuel";
            this.ComboBoxFuel.Size = new System.Drawing.Size(139, 20);
            this.ComboBoxFuel.TabIndex = 190;
            // 
            // TimeBegin
            // 
            this.TimeBegin.AllowEmptyState = false;
            this.TimeBegin.BackgroundStyle.Class = "DateTimeInputBackground";
            this.TimeBegin.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TimeBegin.CustomFormat = "yyyy-MM-dd HH : mm";
            this.TimeBegin.Format = DevComponents.Editors.eDateTimePickerFormat.ShortTime;
            this.TimeBegin.Location = new System.Drawing.Point(197, 57);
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
            // 
            // DateBegin
            // 
            this.DateBegin.AllowEmptyState = false;
            this.DateBegin.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DateBegin.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DateBegin.ButtonDropDown.Visible = true;
            this.DateBegin.CustomFormat = "yyyy-MM-dd HH : mm";
            this.DateBegin.Location = new System.Drawing.Point(111, 57);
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
            // 
            // MinInput
            // 
            this.MinInput.AllowEmptyState = false;
            this.MinInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.MinInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.MinInput.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.MinInput.DisplayFormat = "N2";
            this.MinInput.Increment = 0.1D;
            this.MinInput.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Left;
            this.MinInput.Location = new System.Drawing.Point(111, 79);
            this.MinInput.MaxValue = 1000000000D;
            this.MinInput.MinValue = -1000000000D;
            this.MinInput.Name = "MinInput";
            this.MinInput.ShowUpDown = true;
            this.MinInput.Size = new System.Drawing.Size(139, 20);
            this.MinInput.TabIndex = 193;
            this.MinInput.Value = 1D;
            // 
            // doubleInput1
            // 
            this.doubleInput1.AllowEmptyState = false;
            this.doubleInput1.BackgroundStyle.Class = "DateTimeInputBackground";
            this.doubleInput1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.doubleInput1.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.doubleInput1.DisplayFormat = "N2";
            this.doubleInput1.Increment = 0.1D;
            this.doubleInput1.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Left;
            this.doubleInput1.Location = new System.Drawing.Point(111, 101);
            this.doubleInput1.MaxValue = 1000000000D;
            this.doubleInput1.MinValue = -1000000000D;
            this.doubleInput1.Name = "doubleInput1";
            this.doubleInput1.ShowUpDown = true;
            this.doubleInput1.Size = new System.Drawing.Size(139, 20);
            this.doubleInput1.TabIndex = 193;
            this.doubleInput1.Value = 1D;
            // 
            // doubleInput2
            // 
            this.doubleInput2.AllowEmptyState = false;
            this.doubleInput2.BackgroundStyle.Class = "DateTimeInputBackground";
            this.doubleInput2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.doubleInput2.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.doubleInput2.DisplayFormat = "N2";
            this.doubleInput2.Increment = 0.1D;
            this.doubleInput2.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Left;
            this.doubleInput2.Location = new System.Drawing.Point(111, 123);
            this.doubleInput2.MaxValue = 1000000000D;
            this.doubleInput2.MinValue = -1000000000D;
            this.doubleInput2.Name = "doubleInput2";
            this.doubleInput2.ShowUpDown = true;
            this.doubleInput2.Size = new System.Drawing.Size(139, 20);
            this.doubleInput2.TabIndex = 193;
            this.doubleInput2.Value = 1D;
            // 
            // doubleInput3
            // 
            this.doubleInput3.AllowEmptyState = false;
            this.doubleInput3.BackgroundStyle.Class = "DateTimeInputBackground";
            this.doubleInput3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.doubleInput3.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.doubleInput3.DisplayFormat = "N2";
            this.doubleInput3.Increment = 0.1D;
            this.doubleInput3.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Left;
            this.doubleInput3.Location = new System.Drawing.Point(111, 173);
            this.doubleInput3.MaxValue = 1000000000D;
            this.doubleInput3.MinValue = -1000000000D;
            this.doubleInput3.Name = "doubleInput3";
            this.doubleInput3.ShowUpDown = true;
            this.doubleInput3.Size = new System.Drawing.Size(139, 20);
            this.doubleInput3.TabIndex = 193;
            this.doubleInput3.Value = 1D;
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.textBox1.Location = new System.Drawing.Point(111, 196);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(170, 20);
            this.textBox1.TabIndex = 188;
            this.textBox1.TabStop = false;
            // 
            // textBox2
            // 
            this.textBox2.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.textBox2.Location = new System.Drawing.Point(111, 218);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(170, 20);
            this.textBox2.TabIndex = 188;
            this.textBox2.TabStop = false;
            // 
            // textBox3
            // 
            this.textBox3.BackColor = System.Drawing.Color.FromArgb(245, 249, 255);
            this.textBox3.Location = new System.Drawing.Point(111, 240);
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(170, 20);
            this.textBox3.TabIndex = 188;
            this.textBox3.TabStop = false;
            // 
            // BtnAppointments
            // 
            this.BtnAppointments.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnAppointments.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAppointments.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnAppointments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BtnAppointments.Location = new System.Drawing.Point(287, 13);
            this.BtnAppointments.Name = "BtnAppointments";
            this.BtnAppointments.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.BtnAppointments.Size = new System.Drawing.Size(20, 20);
            this.BtnAppointments.TabIndex = 194;
            this.BtnAppointments.Text = "...";
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonX1.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonX1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonX1.Location = new System.Drawing.Point(287, 196);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.buttonX1.Size = new System.Drawing.Size(20, 20);
            this.buttonX1.TabIndex = 194;
            this.buttonX1.Text = "...";
            // 
            // buttonX2
            // 
            this.buttonX2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonX2.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonX2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonX2.Location = new System.Drawing.Point(287, 218);
            this.buttonX2.Name = "buttonX2";
            this.buttonX2.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.buttonX2.Size = new System.Drawing.Size(20, 20);
            this.buttonX2.TabIndex = 194;
            this.buttonX2.Text = "...";
            // 
            // buttonX3
            // 
            this.buttonX3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonX3.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonX3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonX3.ForeColor = System.Drawing.Color.Red;
            this.buttonX3.Location = new System.Drawing.Point(313, 13);
            this.buttonX3.Name = "buttonX3";
            this.buttonX3.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.buttonX3.Size = new System.Drawing.Size(20, 20);
            this.buttonX3.TabIndex = 194;
            this.buttonX3.Text = "X";
            // 
            // buttonX4
            // 
            this.buttonX4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonX4.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonX4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonX4.ForeColor = System.Drawing.Color.Red;
            this.buttonX4.Location = new System.Drawing.Point(313, 196);
            this.buttonX4.Name = "buttonX4";
            this.buttonX4.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.buttonX4.Size = new System.Drawing.Size(20, 20);
            this.buttonX4.TabIndex = 194;
            this.buttonX4.Text = "X";
            // 
            // buttonX5
            // 
            this.buttonX5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonX5.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonX5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonX5.ForeColor = System.Drawing.Color.Red;
            this.buttonX5.Location = new System.Drawing.Point(313, 218);
            this.buttonX5.Name = "buttonX5";
            this.buttonX5.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor();
            this.buttonX5.Size = new System.Drawing.Size(20, 20);
            this.buttonX5.TabIndex = 194;
            this.buttonX5.Text = "X";
            // 
            // AddTankForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(387, 327);
            this.Controls.Add(this.buttonX2);
            this.Controls.Add(this.buttonX1);
            this.Controls.Add(this.buttonX5);
            this.Controls.Add(this.buttonX4);
            this.Controls.Add(this.buttonX3);
            this.Controls.Add(this.BtnAppointments);
            this.Controls.Add(this.doubleInput3);
            this.Controls.Add(this.doubleInput2);
            this.Controls.Add(this.doubleInput1);
            this.Controls.Add(this.MinInput);
            this.Controls.Add(this.TimeBegin);
            this.Controls.Add(this.DateBegin);
            this.Controls.Add(this.ComboBoxFuel);
            this.Controls.Add(this.CHBFullTank);
            this.Controls.Add(this.textBox3);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.TBCar);
            this.Controls.Add(this.LabelDoc);
            this.Controls.Add(this.LabelPlace);
            this.Controls.Add(this.LabelTanker);
            this.Controls.Add(this.LabelCounter);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.LabelCost);
            this.Controls.Add(this.LabelCost1l);
            this.Controls.Add(this.LabelQuantity);
            this.Controls.Add(this.LabelTankDate);
            this.Controls.Add(this.LabelFueltype);
            this.Controls.Add(this.LabelCar);
            this.Controls.Add(this.okCancelLogo1);
            this.Name = "AddTankForm";
            this.Text = "AddTankForm";
            this.Load += new System.EventHandler(this.AddTankForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TimeBegin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DateBegin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MinInput)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleInput1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleInput2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.doubleInput3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;
        private System.Windows.Forms.TextBox TBCar;
        private System.Windows.Forms.Label LabelTankDate;
        private System.Windows.Forms.Label LabelFueltype;
        private System.Windows.Forms.Label LabelCar;
        private System.Windows.Forms.Label LabelQuantity;
        private System.Windows.Forms.Label LabelCost1l;
        private System.Windows.Forms.Label LabelCost;
        private System.Windows.Forms.Label LabelCounter;
        private System.Windows.Forms.Label LabelTanker;
        private System.Windows.Forms.Label LabelPlace;
        private System.Windows.Forms.Label LabelDoc;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox CHBFullTank;
        public DevComponents.DotNetBar.Controls.ComboBoxEx ComboBoxFuel;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput TimeBegin;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DateBegin;
        private DevComponents.Editors.DoubleInput MinInput;
        private DevComponents.Editors.DoubleInput doubleInput1;
        private DevComponents.Editors.DoubleInput doubleInput2;
        private DevComponents.Editors.DoubleInput doubleInput3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;
        private DevComponents.DotNetBar.ButtonX BtnAppointments;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private DevComponents.DotNetBar.ButtonX buttonX4;
        private DevComponents.DotNetBar.ButtonX buttonX5;
    }
}
