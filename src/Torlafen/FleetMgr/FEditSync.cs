/*
 * A dialog for one counter reading of a measure object, in two modes chosen by the constructor:
 * edit an existing BaseSyncCounter or build a new one for a measure object id. After setting the
 * mode, both constructors run Localize and then InitContent, which fill the title, labels, combo
 * and fields. On OK, CheckData validates the controls and copies their values into the same
 * counter object. The object is then saved with ModSyncCounter or AddSyncCounter, depending on the
 * mode.
 */
using System;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.FleetMgr
{
    /// <summary>
    /// Dialog that adds a new counter reading or edits an existing one; on OK it saves through
    /// BaseSyncCounter and closes with DialogResult.OK only when the save succeeds.
    /// </summary>
    public class FEditSync : Torlafen.BaseForms.CFBaseForm, ILocalizable, IFormInitialize
    {
        #region Internal vars
        /// <summary>
        /// The reading being shown; CheckData writes into it directly and the save methods are
        /// called on it.
        /// </summary>
        private BaseSyncCounter mBaseSyncCounter;
        /// <summary>
        /// True for editing an existing reading, false for adding a new one.
        /// </summary>
        private bool mEdit;
        #endregion

        #region Controls
        private System.ComponentModel.IContainer components;
        private OkCancelLogo okCancelLogo1;
        private Label LabelCounter;
        private TextBox TBoxCounter;
        private Label LabelReadDate;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput ReadDate;
        private ComboBox CBoxCounterType;
        private Label LabelCounterType;
        #endregion 

        #region Constructor
        public FEditSync(BaseSyncCounter s)
        {
            InitializeComponent();
            mBaseSyncCounter = s;
            // mEdit must be set before Localize and InitContent, since both choose title and field
            // values from it.
            mEdit = true;
            Localize();
            InitContent();
        }

        public FEditSync(int idMO)
        {
            InitializeComponent();
            
            mBaseSyncCounter = null;
            mEdit = false;
            mBaseSyncCounter = new BaseSyncCounter();
            // The new reading belongs to the measure object whose id was passed in; everything
            // else comes from the controls on OK.
            mBaseSyncCounter.IdMeasureObject = idMO;
            // New readings default to counter type 1, the first combo entry.
            mBaseSyncCounter.IdCounterType = 1;
            Localize();
            InitContent();
        }
        #endregion

        #region ILocalizable
        public void Localize()
        {
            // Without a localizer the designer's default texts stay on the title and labels.
            if (LC.Localizer != null)
            {
                if (mEdit)
                {
                    this.Text = LC.Localizer["FleetMgr.EditSyncCounter"];
                }
                else
                {
                    this.Text = LC.Localizer["FleetMgr.AddSyncCounter"];
                }
                LabelCounterType.Text = LC.Localizer["FleetMgr.CounterType"];
                LabelCounter.Text = LC.Localizer["FleetMgr.CounterState"];
                LabelReadDate.Text = LC.Localizer["FleetMgr.ReadDate"];

            }
        }
        #endregion

        #region IFormInitialize
        /// <summary>
        /// Items are added on every call, so it is meant to run once, from the constructor.
        /// </summary>
        public bool InitContent()
        {
            // Item order matters: the selected index is the counter type id minus one, so Km must
            // stay first and Mh second.
            CBoxCounterType.Items.Add(new CounterType(Torlafen.DataTypes.CounterTypes.Km, LC.Localizer["FleetMgr.CounterTypeKm"]));
            CBoxCounterType.Items.Add(new CounterType(Torlafen.DataTypes.CounterTypes.Mh, LC.Localizer["FleetMgr.CounterTypeMh"]));

            if (mEdit)
            {
                // Assumes IdCounterType and ReadTime have values; a null in either throws here.
                CBoxCounterType.SelectedIndex = mBaseSyncCounter.IdCounterType.Value - 1;
                // Written with the current culture, which matches the TryParse in CheckData, so an
                // unchanged value reads back the same.
                TBoxCounter.Text = mBaseSyncCounter.Counter.ToString();
                // ReadTime is kept in UTC and shown in local time; CheckData converts back.
                ReadDate.Value = mBaseSyncCounter.ReadTime.Value.ToLocalTime();
            }
            else
            {
                CBoxCounterType.SelectedIndex = 0;
                TBoxCounter.Text = "";
                // Default read time is 20 minutes before now with seconds dropped, for example
                // 14:37:52 becomes 14:17:00.
                DateTime now = DateTime.Now.AddMinutes(-20);
                ReadDate.Value = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
            }
            return true;
        }
        #endregion
 
        #region EventHandlers
        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            // CheckData writes straight into mBaseSyncCounter, so a failed save leaves the edited
            // values on the object.
            if (CheckData(ref mBaseSyncCounter))
            {
                bool updated;
                if (mEdit)
                {
                    updated = mBaseSyncCounter.ModSyncCounter();
                }
                else
                {
                    updated = mBaseSyncCounter.AddSyncCounter();
                }
                // On a failed save the dialog stays open so the user can retry or cancel.
                if (updated)
                {
                    // DialogResult is set before Close so the caller of ShowDialog sees OK; any
                    // other way of closing leaves the default result.
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }
        #endregion

        #region Internal
        /// <summary>
        /// Checks run in order and stop at the first failure. Fields are assigned as checks pass,
        /// so a rejected number still leaves the new user id, read time and sync type on the
        /// object.
        /// </summary>
        private bool CheckData(ref BaseSyncCounter dat)
        {
            if (CBoxCounterType.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullCounterType"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // An empty box is rejected here; text that is not a number is rejected after the parse
            // below, with the same message.
            if (TBoxCounter.Text.Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullCounter"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // A user id of -1 is stored as SQL NULL instead of -1.
            if (AGS.Glob.User.IdUser == -1)
                dat.IdUser = SqlInt32.Null;
            else
                dat.IdUser = AGS.Glob.User.IdUser;

            dat.ReadTime = ReadDate.Value.ToUniversalTime();
            // Readings entered here are always marked as manual.
            dat.IdSyncType = (int)Torlafen.DataTypes.SyncCounterTypes.scManual;
            double count;
            // Parsing follows the current culture, so the decimal separator depends on the
            // regional settings.
            if(Double.TryParse(TBoxCounter.Text, out count))
            {
                dat.Counter = count;
            }
            else
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullCounter"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            // The id comes from the selected item's Type rather than from the index, so it stays
            // right whatever the item order.
            dat.IdCounterType = (int)((CounterType)CBoxCounterType.SelectedItem).Type;
            return true;
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        ///Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases designer components only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires ClickOk to the save handler. The text box accepts at most
        /// nine characters. The date input cannot be left empty, keeps to fixed minimum and maximum
        /// dates, and shows seconds. The designer's initial date and label texts are replaced by
        /// InitContent and Localize.
        /// </summary>
        private void InitializeComponent()
        {
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.LabelCounter = new System.Windows.Forms.Label();
            this.TBoxCounter = new System.Windows.Forms.TextBox();
            this.LabelReadDate = new System.Windows.Forms.Label();
            this.ReadDate = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.CBoxCounterType = new System.Windows.Forms.ComboBox();
            this.LabelCounterType = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ReadDate)).BeginInit();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 137);
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(409, 48);
            this.okCancelLogo1.TabIndex = 0;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // LabelCounter
            // 
            this.LabelCounter.Location = new System.Drawing.Point(5, 60);
            this.LabelCounter.Name = "LabelCounter";
            this.LabelCounter.Size = new System.Drawing.Size(130, 13);
            this.LabelCounter.TabIndex = 8;
            this.LabelCounter.Text = "Stan licznika";
            this.LabelCounter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxCounter
            // 
            this.TBoxCounter.Location = new System.Drawing.Point(137, 56);
            this.TBoxCounter.MaxLength = 9;
            this.TBoxCounter.Name = "TBoxCounter";
            this.TBoxCounter.Size = new System.Drawing.Size(194, 20);
            this.TBoxCounter.TabIndex = 7;
            // 
            // LabelReadDate
            // 
            this.LabelReadDate.Location = new System.Drawing.Point(8, 87);
            this.LabelReadDate.Name = "LabelReadDate";
            this.LabelReadDate.Size = new System.Drawing.Size(127, 13);
            this.LabelReadDate.TabIndex = 8;
            this.LabelReadDate.Text = "Data odczytu";
            this.LabelReadDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ReadDate
            // 
            this.ReadDate.AllowEmptyState =
                false;
            this.ReadDate
                .BackgroundStyle.Class = "DateTimeInputBackground";
            this.ReadDate
                .BackgroundStyle.CornerType =
                DevComponents.DotNetBar.eCornerType.Square;
            this.ReadDate
                .ButtonDropDown.Visible = true;
            this.ReadDate.CustomFormat = "yyyy-MM-dd   HH:mm:ss";
            this.ReadDate.Format =
                DevComponents.Editors.eDateTimePickerFormat.Custom;
            this.ReadDate.Location = new System.Drawing.Point(137, 85);
            this.ReadDate
                .MaxDate = new System.DateTime(2100, 12, 31, 1, 0, 0, 1);
            this.ReadDate
                .MinDate = new System.DateTime(2000, 1, 1, 1, 0, 0, 2);
            this.ReadDate
                .MonthCalendar.AnnuallyMarkedDates
                = new System.DateTime[0];
            this.ReadDate
                .MonthCalendar.BackgroundStyle.BackColor =
                System.Drawing.SystemColors.Window;
            this.ReadDate
                .MonthCalendar.BackgroundStyle.Class = "";
            this.ReadDate
                .MonthCalendar.BackgroundStyle.CornerType =
                DevComponents.DotNetBar.eCornerType.Square;
            this.ReadDate
                .MonthCalendar.ClearButtonVisible = true;
            this.ReadDate
                .MonthCalendar
                .CommandsBackgroundStyle
                .BackColor2SchemePart =
                DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.ReadDate
                .MonthCalendar
                .CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.ReadDate
                .MonthCalendar
                .CommandsBackgroundStyle
                .BackColorSchemePart =
                DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ReadDate
                .MonthCalendar
                .CommandsBackgroundStyle
                .BorderTop =
                DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.ReadDate
                .MonthCalendar
                .CommandsBackgroundStyle
                .BorderTopColorSchemePart =
                DevComponents.DotNetBar.eColorSchemePart.ItemSeparator;
            this.ReadDate
                .MonthCalendar
                .CommandsBackgroundStyle.BorderTopWidth = 1;
            this.ReadDate
                .MonthCalendar.CommandsBackgroundStyle.Class
                = "";
            this.ReadDate
                .MonthCalendar
                .CommandsBackgroundStyle.CornerType =
                DevComponents.DotNetBar.eCornerType.Square;
            this.ReadDate
                .MonthCalendar.DisplayMonth =
                new System.DateTime(2008, 10, 1, 0, 0, 0, 0);
            this.ReadDate
                .MonthCalendar.FirstDayOfWeek =
                System.DayOfWeek.Monday;
            this.ReadDate.MonthCalendar.MarkedDates
                = new System.DateTime[0];
            this.ReadDate
                .MonthCalendar.MonthlyMarkedDates
                = new System.DateTime[0];
            this.ReadDate
                .MonthCalendar
                .NavigationBackgroundStyle
                .BackColor2SchemePart =
                DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.ReadDate
                .MonthCalendar
                .NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.ReadDate
                .MonthCalendar
                .NavigationBackgroundStyle
                .BackColorSchemePart =
                DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.ReadDate
                .MonthCalendar
                .NavigationBackgroundStyle.Class = "";
            this.ReadDate
                .MonthCalendar
                .NavigationBackgroundStyle.CornerType =
                DevComponents.DotNetBar.eCornerType.Square;
            this.ReadDate
                .MonthCalendar.TodayButtonVisible = true;
            this.ReadDate
                .MonthCalendar.WeeklyMarkedDays =
                new System.DayOfWeek[0];
            this.ReadDate.Name = "ReadDate";
            this.ReadDate.ShowUpDown = true;
            this.ReadDate.Size = new System.Drawing.Size(194, 20);
            this.ReadDate.TabIndex = 19;
            this.ReadDate.Value = new System.DateTime(2000, 1, 19, 21, 56, 0, 0);
            // 
            // CBoxCounterType
            // 
            this.CBoxCounterType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxCounterType.FormattingEnabled = true;
            this.CBoxCounterType.Location = new System.Drawing.Point(137, 25);
            this.CBoxCounterType.Name = "CBoxCounterType";
            this.CBoxCounterType.Size = new System.Drawing.Size(194, 21);
            this.CBoxCounterType.TabIndex = 20;
            // 
            // LabelCounterType
            // 
            this.LabelCounterType.Location = new System.Drawing.Point(5, 28);
            this.LabelCounterType.Name = "LabelCounterType";
            this.LabelCounterType.Size = new System.Drawing.Size(130, 13);
            this.LabelCounterType.TabIndex = 21;
            this.LabelCounterType.Text = "Rodzaj licznika";
            this.LabelCounterType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FEditSync
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(409, 185);
            this.Controls.Add(this.LabelCounterType);
            this.Controls.Add(this.CBoxCounterType);
            this.Controls.Add(this.ReadDate);
            this.Controls.Add(this.LabelReadDate);
            this.Controls.Add(this.LabelCounter);
            this.Controls.Add(this.TBoxCounter);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditSync";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FEditSync";
            ((System.ComponentModel.ISupportInitialize)(this.ReadDate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
