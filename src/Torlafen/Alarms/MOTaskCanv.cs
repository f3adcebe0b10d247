/*
 * A user control for entering an alarm task: a task type from a list, a due day, optional notes
 * and a responsible worker, all copied into a BaseTaskEvent. The caller sets ActUnit and, to edit,
 * ActTask, then calls InitContent. InitContent fills the type list from the task-type cache and,
 * for an existing task, loads its values and locks the type. For a new task, picking a type
 * presets the due day. The worker button routes a dialog's choice through SetActUser, which
 * accepts only ids found in the workers cache. CheckData validates the entries and writes them
 * into the caller's object.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using DevComponents.Editors.DateTimeAdv;
using DevComponents.DotNetBar;

namespace Torlafen.Alarms
  {
  public class MOTaskCanv : UserControl, ILocalizable
    {
    /// <summary>
    /// Passed unchanged to the receiver dialog; nothing else in this control reads it.
    /// </summary>
    private int mActUnit = -1;
    /// <summary>
    /// Written by SetActUser, SetupContent or the ActWorker setter, and copied into IdUser by
    /// CheckData.
    /// </summary>
    private int mActWorker = -1;
    /// <summary>
    /// When set, the control edits this task: the type list is locked, type selection no longer
    /// presets the date, and CheckData also checks the due day against its StartTime.
    /// </summary>
    private TaskEventObj mActTask;
    /// <summary>
    /// Replaced only together with the worker in SetActUser, and saved as a byte by CheckData.
    /// </summary>
    private AlarmMsgType mMsgType = AlarmMsgType.Mail;

    private System.ComponentModel.IContainer components;
    private DevComponents.Editors.DateTimeAdv.DateTimeInput DTInputStop;
    private DevComponents.DotNetBar.Controls.TextBoxX TBoxInfo;
    private System.Windows.Forms.Label LabelStopTask;
    private DevComponents.DotNetBar.Controls.ComboBoxEx CBTasks;
    private DevComponents.DotNetBar.ButtonX BtnWorker;
    private DevComponents.DotNetBar.Controls.TextBoxX TBoxWorker;
    private System.Windows.Forms.Label LabelWorker;
    private System.Windows.Forms.Label LabelInfo;

    public MOTaskCanv()
      {
      // Localize must follow InitializeComponent, because it writes into the controls created
      // there.
      InitializeComponent();
      Localize();
      }

    public void Localize()
      {
      // Without a localizer the designer texts remain.
      if (LC.Localizer == null)
        return;
      Text = LC.Localizer["AlarmMod.FGetTaskTitle"];
      LabelInfo.Text = LC.Localizer["AlarmMod.LabInfo"];
      LabelWorker.Text = LC.Localizer["AlarmMod.LabelWorker"];
      LabelStopTask.Text = LC.Localizer["AlarmMod.LabStopTask"];
      BtnWorker.Text = LC.Localizer["AlarmMod.Change"];
      CBTasks.WatermarkText = LC.Localizer["AlarmMod.GetTaskType"];
      }

    /// <summary>
    /// Handles DTInputStop.LocalizeString and supplies texts only for the calendar's clear and
    /// today buttons. Other keys stay unhandled, so the library's own text is used.
    /// </summary>
    private void OnDTLocalizeString(object sender, LocalizeEventArgs e)
      {
      if (e.Key == LocalizationKeys.MonthCalendarClearButtonText)
        {
        e.LocalizedValue = LC.Localizer["AlarmMod.ClearButton"];
        e.Handled = true;
        return;
        }
      if (e.Key == LocalizationKeys.MonthCalendarTodayButtonText)
        {
        e.LocalizedValue = LC.Localizer["AlarmMod.TodayButton"];
        e.Handled = true;
        }
      }

    /// <summary>
    /// Always returns true.
    /// </summary>
    public bool InitContent()
      {
      // The list must be filled before SetupContent searches it for the task's type. ActTask has
      // to be set before this call.
      FillCBTasks();
      DTInputStop.Value = DateTime.Now;
      if (mActTask != null)
        SetupContent();
      return true;
      }

    /// <summary>
    /// The checks run in order and stop at the first failure with a message box. The save object is
    /// written only after all checks pass, so on false it is left untouched.
    /// </summary>
    public bool CheckData(BaseTaskEvent save)
      {
      if (CBTasks.SelectedItem == null)
        {
        TorlafenMessageBox.Show(LC.Localizer["AlarmMod.ErrNullTaskType"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
        }
      // Only the calendar day is compared, so a due date of today passes and only earlier days are
      // rejected.
      if (DTInputStop.Value.Date < DateTime.Now.Date)
        {
        TorlafenMessageBox.Show(LC.Localizer["AlarmMod.ErrTaskDates"],
                      LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
        }
      // StartTime keeps its time of day: a start at 09:00 on the 5th rejects a due day of the 5th,
      // because 00:00 on the 5th is earlier.
      if (mActTask != null && mActTask.StartTime != null)
        if (DTInputStop.Value.Date < mActTask.StartTime)
          {
          TorlafenMessageBox.Show(LC.Localizer["AlarmMod.ErrTaskDatesStart"],
                      LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
          return false;
          }
      // Ids of zero or less, including the initial -1, mean no worker has been chosen.
      if (mActWorker <= 0)
        {
        TorlafenMessageBox.Show(LC.Localizer["AlarmMod.NullWorker"],
                      LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
        }
      TaskTypeObj ttype;
      ttype = (TaskTypeObj)CBTasks.SelectedItem;
      save.IdTaskType = ttype.Index;
      save.IdUser = mActWorker;
      // Empty notes leave save.Info as it was.
      if (!string.IsNullOrEmpty(TBoxInfo.Text))
        save.Info = TBoxInfo.Text;
      save.Name = ttype.Name;
      save.RemindBefore = ttype.RemindBefore;
      // Start and stop times are cleared on every save, whatever the loaded task held.
      save.StartTime = null;
      save.StopTime = null;

      // Only the day is kept: local midnight is converted to UTC, so in a UTC+2 zone the 5th at
      // 00:00 is stored as 22:00 on the 4th.
      save.ExpireTime = (DTInputStop.Value.Date).ToUniversalTime();
      save.MsgType = (byte)mMsgType;
      return true;
      }

    private void CBTasks_SelectedIndexChanged(object sender, EventArgs e)
      {
      // This returns early when an existing task is loaded, so the selection made in SetupContent
      // does not overwrite its saved due date.
      if (mActTask != null || CBTasks.SelectedItem == null)
        return;
      TaskTypeObj ttype = (TaskTypeObj)CBTasks.SelectedItem;
      // RemindBefore counts seconds from today's midnight, so 86400 presets tomorrow. A value of
      // zero or less leaves the date as it was.
      if (ttype.RemindBefore > 0)
        DTInputStop.Value = DateTime.Now.Date.AddSeconds(ttype.RemindBefore);
      }

    private void BtnWorker_Click(object sender, EventArgs e)
      {
      // The using block disposes the dialog after its result has been read.
      using (FGetReceiver f = new FGetReceiver())
        {
        f.InitContent();
        f.MsgType = mMsgType;
        // The dialog starts from the current unit and message type. On OK its result passes
        // through SetActUser, which keeps the old worker when the id is unknown.
        f.SetContent(mActUnit, null);
        if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
          SetActUser(f.Result, f.MsgType);
        }
      }

    /// <summary>
    /// Called only from InitContent, and only when ActTask is set.
    /// </summary>
    private void SetupContent()
      {
      // The stored id is kept even if SetActUser finds no such worker, so CheckData still accepts
      // the loaded task.
      mActWorker = mActTask.IdUser;
      // If no item matches the stored type, nothing is selected, and the list is still disabled
      // below. CheckData then fails with the missing-type error.
      for (int i = 0; i < CBTasks.Items.Count; i++)
        if (((TaskTypeObj)CBTasks.Items[i]).Index == mActTask.IdTaskType)
          {
          CBTasks.SelectedIndex = i;
          break;
          }
      // The type of an existing task cannot be changed.
      CBTasks.Enabled = false;
      if (!string.IsNullOrEmpty(mActTask.Info))
        TBoxInfo.Text = mActTask.Info;
      DTInputStop.Value = mActTask.ExpireTime;
      SetActUser(mActWorker, mActTask.MsgType);
      }

    private void FillCBTasks()
      {
      // Clearing first keeps repeated InitContent calls from adding the types twice.
      CBTasks.Items.Clear();

      TaskTypeCache ttCache =
        Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.TaskTypes) as
        TaskTypeCache;
      // Without the cache the list stays empty, and CheckData then rejects the entry for lack of a
      // task type.
      if (ttCache == null)
        return;
      foreach (var taskType in ttCache.Items)
        CBTasks.Items.Add(taskType);
      CBTasks.WatermarkText = LC.Localizer["AlarmMod.GetTaskType"];
      }

    private void SetActUser(int idWorker, AlarmMsgType type)
      {
      WorkersCache wkCache = Kernel.AGS.CacheMgr.GetCache(DataTypes.CardFiles.Workers) as WorkersCache;
      if (wkCache == null)
        return;
      // An unknown id returns null here and ends the method without changing anything.
      WorkerCacheObj wkObj = wkCache.TryGetItem(idWorker);
      if (wkObj == null)
        return;
      // The worker and notification type change only when the id is found in the cache. Otherwise
      // the previous choice stays.
      mActWorker = idWorker;
      mMsgType = type;
      TBoxWorker.Text = wkObj.ToString();
      }

    /// <summary>
    /// Hidden from the designer's property grid, so the value is only set from code.
    /// </summary>
    [Browsable(false)]
    public int ActUnit
      {
      get { return mActUnit; }
      set { mActUnit = value; }
      }

    [Browsable(false)]
    public int ActWorker
      {
      get { return mActWorker; }
      set { mActWorker = value; }
      }
    [Browsable(false)]
    public TaskEventObj ActTask
      {
      get { return mActTask; }
      set { mActTask = value; }
      }

    protected override void Dispose(bool disposing)
      {
      // components holds the designer-created components that are not child controls.
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
      }

    /// <summary>
    /// Designer layout code. It also wires the calendar's LocalizeString and the list's
    /// SelectedIndexChanged handlers, and sets the default texts that Localize replaces.
    /// </summary>
    private void InitializeComponent()
      {
      this.DTInputStop = new DevComponents.Editors.DateTimeAdv.DateTimeInput();
      this.TBoxInfo = new DevComponents.DotNetBar.Controls.TextBoxX();
      this.LabelStopTask = new System.Windows.Forms.Label();
      this.CBTasks = new DevComponents.DotNetBar.Controls.ComboBoxEx();
      this.BtnWorker = new DevComponents.DotNetBar.ButtonX();
      this.TBoxWorker = new DevComponents.DotNetBar.Controls.TextBoxX();
      this.LabelWorker = new System.Windows.Forms.Label();
      this.LabelInfo = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.DTInputStop)).BeginInit();
      this.SuspendLayout();
      // 
      // DTInputStop
      // 
      this.DTInputStop.AllowEmptyState = false;
      this.DTInputStop.BackgroundStyle.Class = "DateTimeInputBackground";
      this.DTInputStop.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DTInputStop.ButtonDropDown.Shortcut = DevComponents.DotNetBar.eShortcut.AltDown;
      this.DTInputStop.ButtonDropDown.Visible = true;
      this.DTInputStop.CustomFormat = "yyyy-MM-dd";
      this.DTInputStop.Format = DevComponents.Editors.eDateTimePickerFormat.Custom;
      this.DTInputStop.Location = new System.Drawing.Point(162, 168);
      this.DTInputStop.MonthCalendar.AnnuallyMarkedDates = new System.DateTime[0];
      this.DTInputStop.MonthCalendar.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
      this.DTInputStop.MonthCalendar.BackgroundStyle.Class = "";
      this.DTInputStop.MonthCalendar.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DTInputStop.MonthCalendar.ClearButtonVisible = true;
      this.DTInputStop.MonthCalendar.CommandsBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
      this.DTInputStop.MonthCalendar.CommandsBackgroundStyle.BackColorGradientAngle = 90;
      this.DTInputStop.MonthCalendar.CommandsBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
      this.DTInputStop.MonthCalendar.CommandsBackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.DTInputStop.MonthCalendar.CommandsBackgroundStyle.BorderTopColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
      this.DTInputStop.MonthCalendar.CommandsBackgroundStyle.BorderTopWidth = 1;
      this.DTInputStop.MonthCalendar.CommandsBackgroundStyle.Class = "";
      this.DTInputStop.MonthCalendar.CommandsBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DTInputStop.MonthCalendar.DisplayMonth = new System.DateTime(2011, 1, 1, 0, 0, 0, 0);
      this.DTInputStop.MonthCalendar.FirstDayOfWeek = System.DayOfWeek.Monday;
      this.DTInputStop.MonthCalendar.MarkedDates = new System.DateTime[0];
      this.DTInputStop.MonthCalendar.MonthlyMarkedDates = new System.DateTime[0];
      this.DTInputStop.MonthCalendar.NavigationBackgroundStyle.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
      this.DTInputStop.MonthCalendar.NavigationBackgroundStyle.BackColorGradientAngle = 90;
      this.DTInputStop.MonthCalendar.NavigationBackgroundStyle.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
      this.DTInputStop.MonthCalendar.NavigationBackgroundStyle.Class = "";
      this.DTInputStop.MonthCalendar.NavigationBackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.DTInputStop.MonthCalendar.TodayButtonVisible = true;
      this.DTInputStop.MonthCalendar.WeeklyMarkedDays = new System.DayOfWeek[0];
      this.DTInputStop.Name = "DTInputStop";
      this.DTInputStop.Size = new System.Drawing.Size(96, 20);
      this.DTInputStop.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.DTInputStop.TabIndex = 19;
      this.DTInputStop.LocalizeString += new DevComponents.DotNetBar.DotNetBarManager.LocalizeStringEventHandler(this.OnDTLocalizeString);
      // 
      // TBoxInfo
      // 
      this.TBoxInfo.AcceptsReturn = true;
      this.TBoxInfo.AcceptsTab = true;
      this.TBoxInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.TBoxInfo.Border.Class = "TextBoxBorder";
      this.TBoxInfo.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.TBoxInfo.Location = new System.Drawing.Point(3, 55);
      this.TBoxInfo.Multiline = true;
      this.TBoxInfo.Name = "TBoxInfo";
      this.TBoxInfo.Size = new System.Drawing.Size(421, 97);
      this.TBoxInfo.TabIndex = 20;
      // 
      // LabelStopTask
      // 
      this.LabelStopTask.Location = new System.Drawing.Point(0, 165);
      this.LabelStopTask.Name = "LabelStopTask";
      this.LabelStopTask.Size = new System.Drawing.Size(100, 23);
      this.LabelStopTask.TabIndex = 21;
      this.LabelStopTask.Text = "Termin wykonania";
      this.LabelStopTask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // CBTasks
      // 
      this.CBTasks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.CBTasks.DisplayMember = "Text";
      this.CBTasks.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.CBTasks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.CBTasks.FormattingEnabled = true;
      this.CBTasks.ItemHeight = 17;
      this.CBTasks.Location = new System.Drawing.Point(3, 3);
      this.CBTasks.Name = "CBTasks";
      this.CBTasks.Size = new System.Drawing.Size(421, 23);
      this.CBTasks.TabIndex = 18;
      this.CBTasks.WatermarkBehavior = DevComponents.DotNetBar.eWatermarkBehavior.HideNonEmpty;
      this.CBTasks.WatermarkText = "Wybierz typ zadania";
      this.CBTasks.SelectedIndexChanged += new System.EventHandler(this.CBTasks_SelectedIndexChanged);
      // 
      // BtnWorker
      // 
      this.BtnWorker.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
      this.BtnWorker.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
      this.BtnWorker.Location = new System.Drawing.Point(350, 194);
      this.BtnWorker.Name = "BtnWorker";
      this.BtnWorker.Size = new System.Drawing.Size(73, 23);
      this.BtnWorker.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
      this.BtnWorker.TabIndex = 22;
      this.BtnWorker.Text = "Zmień";
      this.BtnWorker.Click += new System.EventHandler(this.BtnWorker_Click);
      // 
      // TBoxWorker
      // 
      this.TBoxWorker.Border.Class = "TextBoxBorder";
      this.TBoxWorker.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
      this.TBoxWorker.Location = new System.Drawing.Point(162, 197);
      this.TBoxWorker.Name = "TBoxWorker";
      this.TBoxWorker.ReadOnly = true;
      this.TBoxWorker.Size = new System.Drawing.Size(182, 20);
      this.TBoxWorker.TabIndex = 24;
      // 
      // LabelWorker
      // 
      this.LabelWorker.Location = new System.Drawing.Point(0, 194);
      this.LabelWorker.Name = "LabelWorker";
      this.LabelWorker.Size = new System.Drawing.Size(136, 23);
      this.LabelWorker.TabIndex = 23;
      this.LabelWorker.Text = "Pracownik odpowiedzialny";
      this.LabelWorker.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LabelInfo
      // 
      this.LabelInfo.Location = new System.Drawing.Point(3, 31);
      this.LabelInfo.Name = "LabelInfo";
      this.LabelInfo.Size = new System.Drawing.Size(113, 23);
      this.LabelInfo.TabIndex = 25;
      this.LabelInfo.Text = "Informacje dodatkowe";
      this.LabelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // MOTaskCanv
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.BtnWorker);
      this.Controls.Add(this.TBoxWorker);
      this.Controls.Add(this.LabelWorker);
      this.Controls.Add(this.DTInputStop);
      this.Controls.Add(this.TBoxInfo);
      this.Controls.Add(this.LabelStopTask);
      this.Controls.Add(this.CBTasks);
      this.Controls.Add(this.LabelInfo);
      this.Name = "MOTaskCanv";
      this.Size = new System.Drawing.Size(427, 229);
      ((System.ComponentModel.ISupportInitialize)(this.DTInputStop)).EndInit();
      this.ResumeLayout(false);
      }
    }
  }
