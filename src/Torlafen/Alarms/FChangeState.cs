/*
 * A dialog that records the start of a task's realization: the caller assigns ActTask and then
 * calls InitContent, which fills in today's date and any existing task info. On save, a date later
 * than today needs a Yes confirmation, then the task is switched to the started state with the
 * chosen date in UTC and the typed text. The dialog closes with OK only when that update reports
 * success; cancel closes it with Cancel.
 */
using System;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Alarms
{
    /// <summary>
    /// Osobne okienko na change state.
    /// </summary>
    public class FChangeState : Form, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Task being started; it is read in InitContent and on save, so it must be assigned
        /// through ActTask before either runs.
        /// </summary>
        private TaskEventObj mActTask;

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public FChangeState()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes the labels created there.
            Localize();
        }

        #region ILocalizable Members

        /// <summary>
        /// Localiz this form.
        /// </summary>
        public void Localize()
        {
            // Without a localizer the designer's placeholder texts stay visible.
            if (LC.Localizer == null) return;
            this.Text = LC.Localizer["AlarmMod.FChangeTaskStateTitle"];
            LabelStateDate.Text = LC.Localizer["AlarmMod.DateStartTask"];
            LabelInfo.Text = LC.Localizer["AlarmMod.LabInfo"];
        }
        #endregion ILocalizable Members

        #region IFormInitialize Members
        //--------------------------------------------------------------------
        /// <summary>
        /// Inicjalizuje zawartosc okna.
        /// </summary>
        /// <returns></returns>
        public bool InitContent()
        {
            // Each call resets the date to today, so a date picked earlier is not kept between
            // openings.
            DTInput.Value = DateTime.Now.Date;
            // An empty or null Info leaves the text box as it was rather than clearing it.
            if (!String.IsNullOrEmpty(mActTask.Info))
            {
                TBoxInfo.Text = mActTask.Info;
            }
            return true;
        }
        #endregion IFormInitialize Members


        /// <summary>
        /// Ustawia aktualny task.
        /// </summary>
        public TaskEventObj ActTask
		{
            set { mActTask = value; }
            get { return mActTask; }
        }

        #region eventy klawiszy
        /// <summary>
        /// Event klawisza zapisu zmiany stanu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnBtnSaveClick(object sender, EventArgs e)
		{
            // wyswietlaj komunikat wyjatkowo tylko dla daty startu (nie pogorszy to juz
            // znact¡co poczucia komfortu pracy uzytkownika) - 
            // sprobuj usunac gdy pojawi sie watpliowsci
            if (DTInput.Value.Date > DateTime.Today &&
                TorlafenMessageBox.Show(
                LC.Localizer["AlarmMod.TaskStartDateInFuture"],
                LC.Localizer["AlarmMod.FChangeTaskStateTitle"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) == System.Windows.Forms.DialogResult.No) return;
            
            // A failed save returns here without closing, so the user can correct the input or
            // cancel.
            BaseTaskEventEdit fsedit = new BaseTaskEventEdit();
            // The local midnight of the chosen day is converted to UTC, so in a UTC+2 zone it is
            // stored as 22:00 of the previous day.
            if (!fsedit.SetState(mActTask.IdTaskEvent, ETaskEventState.TaskEventRealizationStarted,
                DTInput.Value.Date.ToUniversalTime(), TBoxInfo.Text)) return;

			// The caller sees OK only after SetState succeeded.
			DialogResult = DialogResult.OK;
			Close();
		}

        /// <summary>
        /// Event klawisza pomocy. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnBtnHelpClick(object sender, EventArgs e)
		{
            // The help topic key is fixed; the dialog itself stays open.
            AGS.ShowHelp(this, "FStartTaskEvents");
		}

        /// <summary>
        /// Event klawisza rezygnacji.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void OnBtnCancelCLick(object sender, EventArgs e)
		{
			// Cancel leaves the task unchanged, since no state call is made on this path.
			DialogResult = DialogResult.Cancel;
			Close();
		}

        #endregion eventy klawiszy

        /// <summary>
        /// Releases the unmanaged resources used by the Form and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form is disposed whether or not managed resources are released.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.DTInput = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.TBoxInfo = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.LabelStateDate = new System.Windows.Forms.Label();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.LabelInfo = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.DTInput)).BeginInit();
            this.SuspendLayout();
            // 
            // DTInput
            // 
            this.DTInput.AllowEmptyState = false;
            this.DTInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DTInput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTInput.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DTInput.ButtonDropDown.Visible = true;
            this.DTInput.CustomFormat = "yyyy-MM-dd";
            this.DTInput.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.DTInput.Location = new System.Drawing.Point(146, 12);
            this.DTInput.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
            this.DTInput.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DTInput.MonthCalendar.BackgroundStyle.Class = "";
            this.DTInput.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTInput.MonthCalendar.ClearButtonVisible = true;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DTInput.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTInput.MonthCalendar.DisplayMonth = new DateTime(2011, 1, 1, 0, 0, 0, 0);
            this.DTInput.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DTInput.MonthCalendar.MarkedDates = new DateTime[0];
            this.DTInput.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
            this.DTInput.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.DTInput.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DTInput.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.DTInput.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DTInput.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTInput.MonthCalendar.TodayButtonVisible = true;
            this.DTInput.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
            this.DTInput.Name = "DTInput";
            this.DTInput.Size = new System.Drawing.Size(96, 20);
            this.DTInput.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DTInput.TabIndex = 22;
            // 
            // TBoxInfo
            // 
            this.TBoxInfo.AcceptsReturn = true;
            this.TBoxInfo.AcceptsTab = true;
            this.TBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxInfo.Border.Class = "TextBoxBorder";
            this.TBoxInfo.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TBoxInfo.Location = new System.Drawing.Point(12, 65);
            this.TBoxInfo.Multiline = true;
            this.TBoxInfo.Name = "TBoxInfo";
            this.TBoxInfo.Size = new System.Drawing.Size(447, 92);
            this.TBoxInfo.TabIndex = 23;
            // 
            // LabelStateDate
            // 
            this.LabelStateDate.Location = new System.Drawing.Point(12, 9);
            this.LabelStateDate.Name = "LabelStateDate";
            this.LabelStateDate.Size = new System.Drawing.Size(100, 23);
            this.LabelStateDate.TabIndex = 24;
            this.LabelStateDate.Text = "-Data";
            this.LabelStateDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 171);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(471, 48);
            this.saveCancelLogo1.TabIndex = 25;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnSaveClick);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnHelpClick);
            this.saveCancelLogo1.ClickCancel += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.OnBtnCancelCLick);
            // 
            // LabelInfo
            // 
            this.LabelInfo.Location = new System.Drawing.Point(12, 39);
            this.LabelInfo.Name = "LabelInfo";
            this.LabelInfo.Size = new System.Drawing.Size(113, 23);
            this.LabelInfo.TabIndex = 26;
            this.LabelInfo.Text = "Informacje dodatkowe";
            this.LabelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FChangeState
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(471, 219);
            this.Controls.Add(this.TBoxInfo);
            this.Controls.Add(this.LabelInfo);
            this.Controls.Add(this.saveCancelLogo1);
            this.Controls.Add(this.DTInput);
            this.Controls.Add(this.LabelStateDate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FChangeState";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FChangeState";
            ((System.ComponentModel.ISupportInitialize)(this.DTInput)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// DTInput does not allow an empty state, so its Value always holds a date when save reads
        /// it.
        /// </summary>
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DTInput;
        private DevComponents.DotNetBar.Controls.TextBoxX TBoxInfo;
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label LabelStateDate;
        private CommonComp.SaveCancelLogo saveCancelLogo1;
        private System.Windows.Forms.Label LabelInfo;
    }
}
