/*
 * A dialog that creates or edits a vehicle reservation made of a start and stop time, a
 * description and a worker. One constructor takes only a time range and keeps no reservation
 * object. The other loads an existing BaseVehicleReservation and keeps it in mAppointment. OK runs
 * CheckData, which validates the inputs and writes them into mAppointment when one is held, and
 * only then closes with DialogResult.OK. Whether the worker can be changed through the combo or
 * the chooser button depends on BaseVehicleReservation.AccesToSelWorker.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.Plugins;
using Torlafen.CommonComp;
using static Torlafen.Kernel.AGS;


namespace Torlafen.CardFiles {
    public class FEditReservation : Torlafen.BaseForms.CFBaseForm , ILocalizable, IFormInitialize {
        /// <summary>
        /// Null in new-reservation mode; otherwise the object that CheckData writes the edited
        /// values into once validation passes.
        /// </summary>
        private BaseVehicleReservation mAppointment;
        private IContainer components;
        private OkCancelLogo okCancelLogo1;
        private Label LabelDesc;
        private TextBox TBoxDesc;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput StartInput;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput StopInput;
        private Label label1;
        private Label label2;
        private ComboWorkers ComboWorkers1;
        private Label label3;
        private Button ButtonWorkers;

        /// <summary>
        /// New-reservation constructor: either bound may be DateTime.MinValue to request the
        /// default time described below.
        /// </summary>
        public FEditReservation(DateTime start, DateTime stop) {
            InitializeComponent();
            ButtonWorkers.Image = Torlafen.ResData.Properties.Resources.Zoom16;
            ComboWorkers1.RefreshCombo(false, true);
            ComboWorkers1.SelectedID = Glob.User.IdUser;
            // When selection is not permitted, the combo is disabled and stays on the current user
            // set just above.
            if (!BaseVehicleReservation.AccesToSelWorker()) ComboWorkers1.Enabled = false;
            else  ComboWorkers1.Enabled = true;

            this.StartInput.Value = start;
            this.StopInput.Value = stop;
            this.TBoxDesc.Text = "";
            // t is computed once and only its date part is used. For example, opened at 22:30 on
            // 31 January, the defaults are 1 February 8:00 and 16:00.
            DateTime t = DateTime.Now.AddDays(1);
            // DateTime.MinValue means no time was supplied; each bound falls back to tomorrow,
            // 8:00 for start and 16:00 for stop.
            if (start == DateTime.MinValue)
                this.StartInput.Value = new DateTime (t.Year, t.Month, t.Day,8,0,0);
            if (stop== DateTime.MinValue)
                this.StopInput.Value = new DateTime    (t.Year, t.Month, t.Day,16,0,0);
            this.Localize();
            this.mAppointment = null;
        }

        public FEditReservation (BaseVehicleReservation app) {
            InitializeComponent();
            ButtonWorkers.Image = Torlafen.ResData.Properties.Resources.Zoom16;
            ComboWorkers1.RefreshCombo(false, true);
            // The current user is preselected first; the caller's worker then overrides it, and
            // the combo may be locked to it when worker selection is not permitted.
            ComboWorkers1.SelectedID = Glob.User.IdUser;
            // Loaded values are not checked here; an inverted range is only rejected when OK is
            // pressed.
            this.StartInput.Value = app.StartTime;
            this.StopInput.Value = app.EndTime;
            // Description is trimmed on load and save, so surrounding whitespace is never kept.
            this.TBoxDesc.Text = app.Description.Trim();
            ComboWorkers1.SelectedID = app.IdWorker;
            if (!BaseVehicleReservation.AccesToSelWorker()) ComboWorkers1.Enabled = false;
            else ComboWorkers1.Enabled = true;
            mAppointment = app;
            this.Localize();
        }


        #region IProperties
            /// <summary>
            /// Trimmed the same way as the empty-text check in CheckData, so a caller never
            /// receives only whitespace.
            /// </summary>
            public string Desc {get {return this.TBoxDesc.Text.Trim(); }}
            public DateTime Start { get { return this.StartInput.Value; } }
            public DateTime Stop { get { return this.StopInput.Value; } }
            /// <summary>
            /// The cast throws if no worker is selected, so read this only after the dialog
            /// returned OK.
            /// </summary>
            public int IdWorker { get { return (int)this.ComboWorkers1.SelectedID; } }
        #endregion;

        #region ILocalizable methods

        public void Localize() {
            TorlafenLocalizer t = LC.Localizer;
        }
        #endregion;
        #region IInitialize methods
        /// <summary>
        /// Always reports success; the form needs no extra loading beyond the constructors.
        /// </summary>
        public bool InitContent() {
            return true;
        }
        #endregion;

        /// <summary>
        /// Validation failure keeps DialogResult at None so the dialog stays open for correction.
        /// </summary>
        private void okCancelLogo1_ClickOk(object sender, EventArgs e) {
            if (CheckData()) {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else this.DialogResult = DialogResult.None;
        }

        /// <summary>
        /// The checks run in order: worker, then dates, then description. The first failure shows
        /// one warning and returns false before anything is written to mAppointment.
        /// </summary>
        private bool CheckData() {
            if (! this.ComboWorkers1.SelectedID.HasValue) {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.SelectWorker"],
                    LC.Localizer["Messages.Warning"],  MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // Equal start and stop is rejected too, so a reservation always spans a positive
            // interval.
            if (this.StartInput.Value >= this.StopInput.Value) {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.SelectDates"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            if (this.TBoxDesc.Text.Trim().Length == 0) {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.ReservTarget"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // With no existing reservation, nothing is written back; the caller reads Desc, Start,
            // Stop and IdWorker instead.
            if (this.mAppointment == null) return true;
            this.mAppointment.StartTime = this.StartInput.Value;
            this.mAppointment.EndTime = this.StopInput.Value;
            this.mAppointment.Description = this.TBoxDesc.Text.Trim();
            // Value is read without a HasValue test because the first check already returned false
            // when no worker was selected.
            this.mAppointment.IdWorker = this.ComboWorkers1.SelectedID.Value;
            // The tooltip is rebuilt only after start, end, description and worker are assigned,
            // so it reflects the edited values.
            this.mAppointment.Tooltip = this.mAppointment.GetToolTip();
        	// Subject comes from the worker name after IdWorker is set, so it follows the newly
        	// chosen employee.
        	this.mAppointment.Subject = mAppointment.WorkerName;
            return true;
        }

        /// <summary>
        /// The button itself is never disabled, so this guard is what blocks changing the worker
        /// when selection is not permitted.
        /// </summary>
        private void ButtonWorkers_Click(object sender, EventArgs e) {
            if (!BaseVehicleReservation.AccesToSelWorker()) return;
            FPersonChoice f = new FPersonChoice ();
            // The worker is changed only when the chooser returns OK; cancelling keeps the current
            // selection.
            if (f.ShowDialog() == DialogResult.OK)
                this.ComboWorkers1.SelectedID = f.SelWorker;
        }

        /// <summary>
        /// Releases the designer container's components before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the two date pickers use a custom format that shows the date plus hours
        /// and minutes, the weeks start on Monday, and the OK/Cancel bar is docked along the bottom
        /// edge.
        /// </summary>
        private void InitializeComponent() {
            this.okCancelLogo1 = new OkCancelLogo();
            this.LabelDesc = new Label();
            this.TBoxDesc = new TextBox();
            this.StartInput = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.StopInput = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.label1 = new Label();
            this.label2 = new Label();
            this.ComboWorkers1 = new ComboWorkers();
            this.label3 = new Label();
            this.ButtonWorkers = new Button();
            ((ISupportInitialize)(this.StartInput)).BeginInit();
            ((ISupportInitialize)(this.StopInput)).BeginInit();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = DockStyle.Bottom;
            this.okCancelLogo1.Location = new Point(0, 111);
            this.okCancelLogo1.LogoVisible = true;
            this.okCancelLogo1.MinimumSize = new Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new Size(374, 48);
            this.okCancelLogo1.TabIndex = 0;
            this.okCancelLogo1.ClickOk += new OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // LabelDesc
            // 
            this.LabelDesc.Location = new Point(7, 46);
            this.LabelDesc.Name = "LabelDesc";
            this.LabelDesc.Size = new Size(30, 13);
            this.LabelDesc.TabIndex = 11;
            this.LabelDesc.Text = "Cel";
            this.LabelDesc.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TBoxDesc
            // 
            this.TBoxDesc.Location = new Point(40, 42);
            this.TBoxDesc.Name = "TBoxDesc";
            this.TBoxDesc.Size = new Size(322, 20);
            this.TBoxDesc.TabIndex = 9;
            // 
            // StartInput
            // 
            this.StartInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.StartInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.StartInput.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.StartInput.ButtonDropDown.Visible = true;
            this.StartInput.CustomFormat = "yyyy-MM-dd 'godz.'HH:mm";
            this.StartInput.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.StartInput.Location = new Point(41, 12);
            this.StartInput.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
            this.StartInput.MonthCalendar.BackgroundStyle.BackColor = SystemColors.Window;
            this.StartInput.MonthCalendar.BackgroundStyle.Class = "";
            this.StartInput.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.StartInput.MonthCalendar.ClearButtonVisible = true;
            this.StartInput.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.StartInput.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.StartInput.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.StartInput.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.StartInput.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.StartInput.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.StartInput.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.StartInput.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.StartInput.MonthCalendar.DisplayMonth = new DateTime(2014, 4, 1, 0, 0, 0, 0);
            this.StartInput.MonthCalendar.FirstDayOfWeek = DayOfWeek.Monday;
            this.StartInput.MonthCalendar.MarkedDates = new DateTime[0];
            this.StartInput.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
            this.StartInput.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.StartInput.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.StartInput.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.StartInput.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.StartInput.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.StartInput.MonthCalendar.TodayButtonVisible = true;
            this.StartInput.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
            this.StartInput.Name = "StartInput";
            this.StartInput.Size = new Size(144, 20);
            this.StartInput.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.StartInput.TabIndex = 12;
            // 
            // StopInput
            // 
            this.StopInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.StopInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.StopInput.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.StopInput.ButtonDropDown.Visible = true;
            this.StopInput.CustomFormat = "yyyy-MM-dd 'godz.'HH:mm";
            this.StopInput.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.StopInput.Location = new Point(218, 12);
            this.StopInput.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
            this.StopInput.MonthCalendar.BackgroundStyle.BackColor = SystemColors.Window;
            this.StopInput.MonthCalendar.BackgroundStyle.Class = "";
            this.StopInput.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.StopInput.MonthCalendar.ClearButtonVisible = true;
            this.StopInput.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.StopInput.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.StopInput.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.StopInput.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.StopInput.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.StopInput.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.StopInput.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.StopInput.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.StopInput.MonthCalendar.DisplayMonth = new DateTime(2014, 4, 1, 0, 0, 0, 0);
            this.StopInput.MonthCalendar.FirstDayOfWeek = DayOfWeek.Monday;
            this.StopInput.MonthCalendar.MarkedDates = new DateTime[0];
            this.StopInput.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
            this.StopInput.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.StopInput.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.StopInput.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.StopInput.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.StopInput.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.StopInput.MonthCalendar.TodayButtonVisible = true;
            this.StopInput.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
            this.StopInput.Name = "StopInput";
            this.StopInput.Size = new Size(144, 20);
            this.StopInput.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.StopInput.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.Location = new Point(196, 16);
            this.label1.Name = "label1";
            this.label1.Size = new Size(21, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Do";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Location = new Point(4, 17);
            this.label2.Name = "label2";
            this.label2.Size = new Size(33, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = "Od";
            this.label2.TextAlign = ContentAlignment.MiddleRight;
            // 
            // ComboWorkers1
            // 
            this.ComboWorkers1.DisplayMember = "Text";
            this.ComboWorkers1.DrawMode = DrawMode.OwnerDrawFixed;
            this.ComboWorkers1.DropDownHeight = 150;
            this.ComboWorkers1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboWorkers1.FormattingEnabled = true;
            this.ComboWorkers1.IntegralHeight = false;
            this.ComboWorkers1.ItemHeight = 14;
            this.ComboWorkers1.Location = new Point(41, 71);
            this.ComboWorkers1.MaxDropDownItems = 25;
            this.ComboWorkers1.Name = "ComboWorkers1";
            this.ComboWorkers1.SelectedID = null;
            this.ComboWorkers1.Size = new Size(294, 20);
            this.ComboWorkers1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ComboWorkers1.TabIndex = 13;
            // 
            // label3
            // 
            this.label3.Location = new Point(7, 75);
            this.label3.Name = "label3";
            this.label3.Size = new Size(30, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Dla";
            this.label3.TextAlign = ContentAlignment.MiddleRight;
            // 
            // ButtonWorkers
            // 
            this.ButtonWorkers.Location = new Point(339, 69);
            this.ButtonWorkers.Name = "ButtonWorkers";
            this.ButtonWorkers.Size = new Size(24, 24);
            this.ButtonWorkers.TabIndex = 14;
            this.ButtonWorkers.Text = "";
            this.ButtonWorkers.UseVisualStyleBackColor = true;
            this.ButtonWorkers.Image = Torlafen.ResData.Properties.Resources.Zoom16;
            this.ButtonWorkers.Click += new EventHandler(this.ButtonWorkers_Click);
            // 
            // FEditReservation
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(374, 159);
            this.Controls.Add(this.ButtonWorkers);
            this.Controls.Add(this.ComboWorkers1);
            this.Controls.Add(this.StopInput);
            this.Controls.Add(this.StartInput);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.LabelDesc);
            this.Controls.Add(this.TBoxDesc);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditReservation";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Rezerwacja";
            ((ISupportInitialize)(this.StartInput)).EndInit();
            ((ISupportInitialize)(this.StopInput)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
