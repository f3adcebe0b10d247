/*
 * Lets the user mark a single day or a range of days as an extra free day or work day for the item
 * passed to the constructor, which is either an organizational unit or an entry of the
 * MeasurObjectsCard type. The constructor keeps the item's id in one of two nullable ids and shows
 * its name. InitDay or InitContent then fills the day-type combo box and the two date pickers. On
 * save, CheckData builds a BaseMultiDefDaySave with one entry per date and learns whether some of
 * those days already exist. The handler then calls Save and posts a change message, or calls
 * ModOrSave, and closes with DialogResult.OK when the call returns a positive result.
 */
using System;
using FentaTo.Communication;
using Torlafen.DBTools;
using Shared.Communication3;
using System.Windows.Forms;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.LangTools;
using Torlafen.Log;
using Torlafen.Plugins;
using ModTypes = Torlafen.DataTypes.ModTypes;
using System.Data.SqlTypes;

namespace Torlafen.Organizer
{
    using CardFiles=Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// The constructor calls Localize but not InitContent, so the combo box stays empty until the
    /// caller runs InitContent or InitDay.
    /// </summary>
    public class FAddDay : Form, ILocalizable, IFormInitialize
    {
        /// <summary>
        /// Set only after a new-day save succeeds, to the owner id or SqlStmt.NullInt, and read
        /// through OrgUnit.
        /// </summary>
        private int mOrgUnit;
        public int OrgUnit { get { return mOrgUnit; } }

        /// <summary>
        /// The constructor sets at most one of these two ids, chosen by the card type of the
        /// selection. CheckData copies both into the save, so the id that was not set goes out as
        /// SqlInt32.Null.
        /// </summary>
        private SqlInt32 mIdMO = SqlInt32.Null;
        private SqlInt32 mIdOwner = SqlInt32.Null;
        
        /// <summary>
        /// Written by CheckData and read by the save handler to choose between Save and ModOrSave.
        /// </summary>
        private bool mModDay = false;        

        private System.ComponentModel.IContainer components = null;
        private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DTpDateFrom;
        private System.Windows.Forms.Label LabelDate;
        private System.Windows.Forms.Label LabelName;
        private System.Windows.Forms.TextBox TBoxName;
        private DevComponents.DotNetBar.Controls.ComboBoxEx CBDefDay;
        private System.Windows.Forms.Label LabelObject;
        private System.Windows.Forms.Label LabelDefDay;
        private DevComponents.Editors.DateTimeAdv.DateTimeInput DTpDateTo;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// If the cache for the selected type is missing, the constructor returns early. Both ids
        /// then stay null and the label keeps its designer text.
        /// </summary>
        public FAddDay(DCalItem sel)
        {
            InitializeComponent();
            Localize();

            if (sel.Type == CardFiles.OrgUnitCard)
            {
                OrgUnitCache orgunitcache = AGS.CacheMgr.GetCache(CardFiles.OrgUnitCard, CacheRefreshType.Refresh) as OrgUnitCache;
                if (orgunitcache == null)   
                    return;
                OrgUnitObj item = orgunitcache.TryGetItem(sel.Id);
                LabelObject.Text = string.Format("Jednostka: {0}",item.Name);
                mIdOwner = sel.Id;
            }
            if (sel.Type == CardFiles.MeasurObjectsCard)
            {
                MeasureObjectsCache mo = AGS.CacheMgr.GetCache(CardFiles.MeasurObjectsCard, CacheRefreshType.NoRefresh) as MeasureObjectsCache;
                if (mo == null)
                    return;
                MeasureObjectObj item = mo.TryGetItem(sel.Id);
                LabelObject.Text = string.Format("Pojazd: {0}", item.Name);
                mIdMO = sel.Id;
            }
        }
        
        public void InitDay(DayCalendarItem it)
        {
            CBDefDay.Items.Add(new DayType(false, LC.Localizer["Organizer.WDCFreeDay"]));
            CBDefDay.Items.Add(new DayType(true, LC.Localizer["Organizer.WDCWorkDay"]));

            // Index 1 means a work day only because the work-day item is added second. Keep the
            // order of the two Add calls.
            CBDefDay.SelectedIndex = (it.WorkDay) ? 1 : 0;

            DTpDateFrom.Value = it.Day;
            DTpDateTo.Value = it.Day;

            TBoxName.Text = it.Name;
        }

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                Text             = LC.Localizer["Organizer.FAddDayTitle"];
                LabelDate.Text   = LC.Localizer["Common.LabDate"];
                LabelName.Text   = LC.Localizer["Organizer.LabDayName"];
            }
        }

        /// <summary>
        /// Prepares a new entry: the free-day item at index 0 is selected, both pickers show the
        /// current date and time, and the method returns true.
        /// </summary>
        public bool InitContent()
        {
            CBDefDay.Items.Add(new DayType(false, LC.Localizer["Organizer.WDCFreeDay"]));
            CBDefDay.Items.Add(new DayType(true, LC.Localizer["Organizer.WDCWorkDay"]));
            CBDefDay.SelectedIndex = 0;

            // The time part kept here does not matter, because CheckData reads only .Date from
            // both pickers.
            DTpDateFrom.Value = DateTime.Now;
            DTpDateTo.Value = DateTime.Now;

            return true;
        }

        /// <summary>
        /// Combo box entry. ToString gives the text shown in the list.
        /// </summary>
        class DayType
        {
            public bool IsWorkDay;
            public string Name;
            public DayType(bool wd, string name)
            {
                IsWorkDay = wd;
                Name = name;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>
        /// Fills the save with every day from the start date to the end date, both included, and
        /// checks the name. Returns false if the day lookup fails or the name is empty.
        /// </summary>
        private bool CheckData(ref BaseMultiDefDaySave save)
        {
            save.IdOwner = mIdOwner;
            save.IdMeasurObject = mIdMO;

            DateTime d1 = DTpDateFrom.Value.Date;
            // rng cannot be negative while the ValueChanged handlers keep the start no later than
            // the end, and equal dates give rng.Days = 0 and one saved day.
            TimeSpan rng = DTpDateTo.Value.Date - d1;

            // The loop runs to rng.Days inclusive, so the end date is saved too. From the 3rd to
            // the 5th gives rng.Days = 2 and three days. Using .Date drops the time, so the hour
            // from DateTime.Now does not change the count.
            for (int i = 0; i <= rng.Days; i++)
            {
                DateTime d = d1.AddDays(i);
                // Every key is a distinct date, because i grows by one each pass, so Add never
                // meets a duplicate.
                save.Days.Add(d, SqlInt32.Null);
            }

            // Reset on every attempt so a value from an earlier failed save is not reused. A
            // result above zero means some of the days are already defined, and the save then goes
            // through ModOrSave.
            mModDay = false;
            int result = save.SetIdDayCalendar();
            if(result<0)
                return false;
            if (result > 0)
                mModDay = true;
            
            // The name is checked only after the lookup, so an empty name still leaves mModDay set
            // from this attempt. The next attempt resets it.
            if (TBoxName.Text.Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Organizer.NullDayName"],
                                    LC.Localizer["Messages.Warning"],
                                    MessageBoxButtons.OK,
                                    MessageBoxIconA.Warning);
                return false;
            }

            save.Name = TBoxName.Text;
            // The cast holds because only DayType entries are added to the combo box. SelectedItem
            // is not null here once an init method has set SelectedIndex.
            save.IsWorkDay = ((DayType)CBDefDay.SelectedItem).IsWorkDay;

            return true;
        }

        private void saveCancelLogo1_ClickSave(object sender, EventArgs e)
        {
            // A new save object is made on each click, so days added during an earlier attempt
            // that failed are not carried into this one.
            BaseMultiDefDaySave save = new BaseMultiDefDaySave();
      
            if (this.CheckData(ref save))
            {                
                // Only this path, where all days are new, posts the change message to other
                // clients.
                if (!mModDay)
                { 
                    // A result of zero or below leaves the dialog open and posts no message.
                    if (save.Save() > 0)
                    {
                        // A vehicle day has no owner, so SqlStmt.NullInt is sent instead.
                        mOrgUnit = (save.IdOwner.IsNull) ? SqlStmt.NullInt : save.IdOwner.Value;
                        //posyłanie komunikatu
                        AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(
                                                CardFiles.DayCalendarCard,
                                                ModTypes.ModAdd,
                                                mOrgUnit,
                                                AGS.ApplicationToken),
                                    typeof(MSG_CardFileMsgReply));

                        DialogResult = DialogResult.OK;
                        this.Close();
                    }            
                }
                else    
                {
                    if (save.ModOrSave() > 0)
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }                
                }   
            }
            
        }

        /// <summary>
        /// Opens help under the key "FAddDay" with this form as the owner.
        /// </summary>
        private void saveCancelLogo1_ClickHelp(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FAddDay");
        }

        /// <summary>
        /// These two handlers keep the start date no later than the end date. Setting the other
        /// picker raises its handler, but its check is then false, so the calls stop.
        /// </summary>
        private void DTpDateFrom_ValueChanged(object sender, EventArgs e)
        {
            if (DTpDateFrom.Value > DTpDateTo.Value)
            {
                DTpDateTo.Value = DTpDateFrom.Value;
            }
        }

        private void DTpDateTo_ValueChanged(object sender, EventArgs e)
        {
            if (DTpDateTo.Value < DTpDateFrom.Value)
            {
                DTpDateFrom.Value = DTpDateTo.Value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and wires both pickers' ValueChanged events and the button strip's
        /// ClickSave and ClickHelp events to the handlers above. Localize later replaces the title
        /// and the date and name labels, and the constructor may replace LabelObject. LabelDefDay
        /// keeps the text set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.DTpDateFrom = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.LabelDate = new System.Windows.Forms.Label();
            this.LabelName = new System.Windows.Forms.Label();
            this.TBoxName = new System.Windows.Forms.TextBox();
            this.CBDefDay = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.LabelObject = new System.Windows.Forms.Label();
            this.LabelDefDay = new System.Windows.Forms.Label();
            this.DTpDateTo = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.DTpDateFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DTpDateTo)).BeginInit();
            this.SuspendLayout();
            // 
            // DTpDateFrom
            // 
            this.DTpDateFrom.AllowEmptyState = false;
            this.DTpDateFrom.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DTpDateFrom.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTpDateFrom.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DTpDateFrom.ButtonDropDown.Visible = true;
            this.DTpDateFrom.Format = DevComponents.Editors.eDateTimePickerFormat.Short;
            this.DTpDateFrom.Location = new System.Drawing.Point(99, 36);
            this.DTpDateFrom.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.DTpDateFrom.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DTpDateFrom.MonthCalendar.BackgroundStyle.Class = "";
            this.DTpDateFrom.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTpDateFrom.MonthCalendar.ClearButtonVisible = true;
            this.DTpDateFrom.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DTpDateFrom.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DTpDateFrom.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DTpDateFrom.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DTpDateFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DTpDateFrom.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DTpDateFrom.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DTpDateFrom.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTpDateFrom.MonthCalendar.DisplayMonth = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            this.DTpDateFrom.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DTpDateFrom.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DTpDateFrom.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.DTpDateFrom.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DTpDateFrom.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DTpDateFrom.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DTpDateFrom.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DTpDateFrom.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTpDateFrom.MonthCalendar.TodayButtonVisible = true;
            this.DTpDateFrom.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DTpDateFrom.Name = "DTpDateFrom";
            this.DTpDateFrom.Size = new System.Drawing.Size(137, 20);
            this.DTpDateFrom.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DTpDateFrom.TabIndex = 24;
            this.DTpDateFrom.WatermarkEnabled = false;
            this.DTpDateFrom.ValueChanged += new System.EventHandler(this.DTpDateFrom_ValueChanged);
            // 
            // LabelDate
            // 
            this.LabelDate.Location = new System.Drawing.Point(9, 33);
            this.LabelDate.Name = "LabelDate";
            this.LabelDate.Size = new System.Drawing.Size(84, 23);
            this.LabelDate.TabIndex = 25;
            this.LabelDate.Text = "Data";
            this.LabelDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelName
            // 
            this.LabelName.Location = new System.Drawing.Point(9, 91);
            this.LabelName.Name = "LabelName";
            this.LabelName.Size = new System.Drawing.Size(84, 23);
            this.LabelName.TabIndex = 26;
            this.LabelName.Text = "Nazwa";
            this.LabelName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TBoxName
            // 
            this.TBoxName.Location = new System.Drawing.Point(99, 93);
            this.TBoxName.Name = "TBoxName";
            this.TBoxName.Size = new System.Drawing.Size(302, 20);
            this.TBoxName.TabIndex = 29;
            // 
            // CBDefDay
            // 
            this.CBDefDay.DisplayMember = "Text";
            this.CBDefDay.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBDefDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBDefDay.FormattingEnabled = true;
            this.CBDefDay.ItemHeight = 14;
            this.CBDefDay.Location = new System.Drawing.Point(99, 65);
            this.CBDefDay.Name = "CBDefDay";
            this.CBDefDay.Size = new System.Drawing.Size(303, 20);
            this.CBDefDay.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBDefDay.TabIndex = 30;
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 134);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(433, 48);
            this.saveCancelLogo1.TabIndex = 0;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickSave);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.saveCancelLogo1_ClickHelp);
            // 
            // LabelObject
            // 
            this.LabelObject.AutoSize = true;
            this.LabelObject.Location = new System.Drawing.Point(9, 9);
            this.LabelObject.Name = "LabelObject";
            this.LabelObject.Size = new System.Drawing.Size(39, 13);
            this.LabelObject.TabIndex = 25;
            this.LabelObject.Text = "Pojazd";
            this.LabelObject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelDefDay
            // 
            this.LabelDefDay.AutoSize = true;
            this.LabelDefDay.Location = new System.Drawing.Point(9, 67);
            this.LabelDefDay.Name = "LabelDefDay";
            this.LabelDefDay.Size = new System.Drawing.Size(40, 13);
            this.LabelDefDay.TabIndex = 31;
            this.LabelDefDay.Text = "Rodzaj";
            // 
            // DTpDateTo
            // 
            this.DTpDateTo.AllowEmptyState = false;
            this.DTpDateTo.BackgroundStyle.Class = "DateTimeInputBackground";
            this.DTpDateTo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTpDateTo.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
            this.DTpDateTo.ButtonDropDown.Visible = true;
            this.DTpDateTo.Format = DevComponents.Editors.eDateTimePickerFormat.Short;
            this.DTpDateTo.Location = new System.Drawing.Point(264, 36);
            this.DTpDateTo.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
            this.DTpDateTo.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.DTpDateTo.MonthCalendar.BackgroundStyle.Class = "";
            this.DTpDateTo.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTpDateTo.MonthCalendar.ClearButtonVisible = true;
            this.DTpDateTo.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.DTpDateTo.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
            this.DTpDateTo.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.DTpDateTo.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.DTpDateTo.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.DTpDateTo.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
            this.DTpDateTo.MonthCalendar.CommandsBackgroundStyle.Class = "";
            this.DTpDateTo.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTpDateTo.MonthCalendar.DisplayMonth = new System.DateTime(2010, 1, 1, 0, 0, 0, 0);
            this.DTpDateTo.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
            this.DTpDateTo.MonthCalendar.MarkedDates = new System.DateTime[0];
            this.DTpDateTo.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
            this.DTpDateTo.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.DTpDateTo.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
            this.DTpDateTo.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.DTpDateTo.MonthCalendar.NavigationBackgroundStyle.Class = "";
            this.DTpDateTo.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.DTpDateTo.MonthCalendar.TodayButtonVisible = true;
            this.DTpDateTo.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
            this.DTpDateTo.Name = "DTpDateTo";
            this.DTpDateTo.Size = new System.Drawing.Size(137, 20);
            this.DTpDateTo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.DTpDateTo.TabIndex = 32;
            this.DTpDateTo.WatermarkEnabled = false;
            this.DTpDateTo.ValueChanged += new System.EventHandler(this.DTpDateTo_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(245, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(10, 13);
            this.label1.TabIndex = 33;
            this.label1.Text = "-";
            // 
            // FAddDay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 182);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DTpDateTo);
            this.Controls.Add(this.LabelDefDay);
            this.Controls.Add(this.CBDefDay);
            this.Controls.Add(this.TBoxName);
            this.Controls.Add(this.LabelName);
            this.Controls.Add(this.DTpDateFrom);
            this.Controls.Add(this.LabelObject);
            this.Controls.Add(this.LabelDate);
            this.Controls.Add(this.saveCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FAddDay";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dodatkowy dzień wolny / roboczy";
            ((System.ComponentModel.ISupportInitialize)(this.DTpDateFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DTpDateTo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
    }
}
