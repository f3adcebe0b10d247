/*
 * Lets a user edit one shift: a schedule task picked from a list filtered by the shift number, a
 * start time, a duration and a break value. The stop time is derived as start plus the duration's
 * time of day. Callers set ShiftNo, then call InitContent to load matching tasks from the schedule
 * task cache and set a default duration, then fill the fields with SetContent, SetDate or
 * SetStartDate. CheckData validates the inputs and writes them back into a Shift or BaseShiftData,
 * turning times into UTC and the break text into an integer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FentaTo;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DBTools;
using Torlafen.Plugins;
using Torlafen.DataTypes;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.Organizer
{
  public class EditShitfCanv : System.Windows.Forms.UserControl, ILocalizable, IFormInitialize
  {
    /// <summary>
    /// Starts as SqlStmt.NullInt and changes only through ShiftNo. InitContent compares it with
    /// each task's OrderNumber.
    /// </summary>
    private int           mShiftNo = SqlStmt.NullInt;

    public EditShitfCanv()
    {
      InitializeComponent();
      Localize();
      ClearContent();
    }

    #region Designer

    protected override void Dispose(bool disposing) {
      if (disposing && (this.components != null)) {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The stop picker is disabled here, and only start and duration get ValueChanged handlers, so
    /// stop is set by code and never typed by the user.
    /// </summary>
    private void InitializeComponent() {
      this.LabelStart              = new System.Windows.Forms.Label();
      this.LabelStop               = new System.Windows.Forms.Label();
      this.LabelName               = new System.Windows.Forms.Label();
      this.LabelBreaks             = new System.Windows.Forms.Label();
      this.DTPickerStart           = new System.Windows.Forms.DateTimePicker();
      this.DTPickerStop            = new System.Windows.Forms.DateTimePicker();
      this.LabelMin                = new System.Windows.Forms.Label();
      this.LabelShiftNo            = new DevComponents.DotNetBar.LabelX();
      this.CBoxName                = new DevComponents.DotNetBar.Controls.ComboBoxEx();
      this.TBoxBreaks              = new NumericTextBox();
      this.DTPickerDuration        = new System.Windows.Forms.DateTimePicker();
      this.LabelDuration           = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // LabelStart
      // 
      this.LabelStart.Location       = new System.Drawing.Point(9, 92);
      this.LabelStart.Name           = "LabelStart";
      this.LabelStart.Size           = new System.Drawing.Size(102, 23);
      this.LabelStart.TabIndex       = 0;
      this.LabelStart.Text           = "Początek";
      this.LabelStart.TextAlign      = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelStop
      // 
      this.LabelStop.Anchor          = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelStop.Location        = new System.Drawing.Point(229, 92);
      this.LabelStop.Name            = "LabelStop";
      this.LabelStop.Size            = new System.Drawing.Size(86, 23);
      this.LabelStop.TabIndex        = 1;
      this.LabelStop.Text            = "Koniec";
      this.LabelStop.TextAlign       = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // LabelName
      // 
      this.LabelName.Location        = new System.Drawing.Point(59, 3);
      this.LabelName.Name            = "LabelName";
      this.LabelName.Size            = new System.Drawing.Size(147, 23);
      this.LabelName.TabIndex        = 2;
      this.LabelName.Text            = "Nazwa zmiany";
      this.LabelName.TextAlign       = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LabelBreaks
      // 
      this.LabelBreaks.Anchor        = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelBreaks.Location      = new System.Drawing.Point(239, 56);
      this.LabelBreaks.Name          = "LabelBreaks";
      this.LabelBreaks.Size          = new System.Drawing.Size(76, 23);
      this.LabelBreaks.TabIndex      = 3;
      this.LabelBreaks.Text          = "Czas przerw";
      this.LabelBreaks.TextAlign     = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // DTPickerStart
      // 
      this.DTPickerStart.Format      = System.Windows.Forms.DateTimePickerFormat.Time;
      this.DTPickerStart.Location    = new System.Drawing.Point(117, 93);
      this.DTPickerStart.Name        = "DTPickerStart";
      this.DTPickerStart.ShowUpDown  = true;
      this.DTPickerStart.Size        = new System.Drawing.Size(89, 20);
      this.DTPickerStart.TabIndex    = 1;
      this.DTPickerStart.ValueChanged += new System.EventHandler(this.DTPickerStart_ValueChanged);
      // 
      // DTPickerStop
      // 
      this.DTPickerStop.Anchor       = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.DTPickerStop.Enabled      = false;
      this.DTPickerStop.Format       = System.Windows.Forms.DateTimePickerFormat.Time;
      this.DTPickerStop.Location     = new System.Drawing.Point(321, 93);
      this.DTPickerStop.Name         = "DTPickerStop";
      this.DTPickerStop.ShowUpDown   = true;
      this.DTPickerStop.Size         = new System.Drawing.Size(89, 20);
      this.DTPickerStop.TabIndex     = 2;
      // 
      // LabelMin
      // 
      this.LabelMin.Anchor           = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.LabelMin.Location         = new System.Drawing.Point(368, 56);
      this.LabelMin.Name             = "LabelMin";
      this.LabelMin.Size             = new System.Drawing.Size(42, 23);
      this.LabelMin.TabIndex         = 8;
      this.LabelMin.Text             = "min.";
      this.LabelMin.TextAlign        = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // LabelShiftNo
      // 
      this.LabelShiftNo.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelShiftNo.BackgroundStyle.BorderBottomWidth = 2;
      this.LabelShiftNo.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
      this.LabelShiftNo.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelShiftNo.BackgroundStyle.BorderLeftWidth = 2;
      this.LabelShiftNo.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelShiftNo.BackgroundStyle.BorderRightWidth = 2;
      this.LabelShiftNo.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
      this.LabelShiftNo.BackgroundStyle.BorderTopWidth = 2;
      this.LabelShiftNo.BackgroundStyle.Class = "";
      this.LabelShiftNo.BackgroundStyle.CornerDiameter = 4;
      this.LabelShiftNo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
      this.LabelShiftNo.Font         = new System.Drawing.Font("Microsoft Sans Serif", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.LabelShiftNo.Location     = new System.Drawing.Point(3, 3);
      this.LabelShiftNo.Name         = "LabelShiftNo";
      this.LabelShiftNo.Size         = new System.Drawing.Size(50, 50);
      this.LabelShiftNo.TabIndex     = 9;
      this.LabelShiftNo.Text         = "3";
      this.LabelShiftNo.TextAlignment= System.Drawing.StringAlignment.Center;
      // 
      // CBoxName
      // 
      this.CBoxName.Anchor           = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.CBoxName.DisplayMember    = "Text";
      this.CBoxName.DrawMode         = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.CBoxName.DropDownStyle    = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.CBoxName.FormattingEnabled= true;
      this.CBoxName.ItemHeight       = 14;
      this.CBoxName.Location         = new System.Drawing.Point(62, 22);
      this.CBoxName.Name             = "CBoxName";
      this.CBoxName.Size             = new System.Drawing.Size(348, 20);
      this.CBoxName.TabIndex         = 10;
      // 
      // TBoxBreaks
      // 
      this.TBoxBreaks.Anchor         = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.TBoxBreaks.Location       = new System.Drawing.Point(321, 58);
      this.TBoxBreaks.Name           = "TBoxBreaks";
      this.TBoxBreaks.Size           = new System.Drawing.Size(41, 20);
      this.TBoxBreaks.TabIndex       = 3;
      this.TBoxBreaks.Text           = "";
      // 
      // DTPickerDuration
      // 
      this.DTPickerDuration.Format     = System.Windows.Forms.DateTimePickerFormat.Time;
      this.DTPickerDuration.Location   = new System.Drawing.Point(117, 57);
      this.DTPickerDuration.Name       = "DTPickerDuration";
      this.DTPickerDuration.ShowUpDown = true;
      this.DTPickerDuration.Size       = new System.Drawing.Size(89, 20);
      this.DTPickerDuration.TabIndex   = 12;
      this.DTPickerDuration.ValueChanged += new System.EventHandler(this.DTPickerDuration_ValueChanged);
      // 
      // LabelDuration
      // 
      this.LabelDuration.Location      = new System.Drawing.Point(6, 56);
      this.LabelDuration.Name          = "LabelDuration";
      this.LabelDuration.Size          = new System.Drawing.Size(105, 23);
      this.LabelDuration.TabIndex      = 11;
      this.LabelDuration.Text          = "Czas trwania";
      this.LabelDuration.TextAlign     = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // EditShitfCanv
      // 
      this.AutoScaleDimensions         = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode               = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.DTPickerDuration);
      this.Controls.Add(this.LabelDuration);
      this.Controls.Add(this.CBoxName);
      this.Controls.Add(this.TBoxBreaks);
      this.Controls.Add(this.LabelShiftNo);
      this.Controls.Add(this.LabelMin);
      this.Controls.Add(this.DTPickerStop);
      this.Controls.Add(this.DTPickerStart);
      this.Controls.Add(this.LabelBreaks);
      this.Controls.Add(this.LabelName);
      this.Controls.Add(this.LabelStop);
      this.Controls.Add(this.LabelStart);
      this.Name                        = "EditShitfCanv";
      this.Size                        = new System.Drawing.Size(417, 126);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    private Label LabelStart;
    private Label LabelStop;
    private Label LabelName;
    private Label LabelBreaks;
    private DateTimePicker DTPickerStart;
    private DateTimePicker DTPickerStop;
    private Label LabelMin;
    private DevComponents.DotNetBar.LabelX LabelShiftNo;
    private System.ComponentModel.IContainer components;
    private NumericTextBox TBoxBreaks;
    private ComboBoxEx CBoxName;
    private DateTimePicker DTPickerDuration;
    private Label LabelDuration;

    #endregion

    #region ILocalizable Members

    public void Localize()
    {
      // Without a localizer, the designer's fixed label texts stay in place.
      if (LC.Localizer != null)
      {
        LabelName.Text     = LC.Localizer["Organizer.CanvShiftName"];
        LabelStart.Text    = LC.Localizer["Organizer.CanvShiftStart"];
        LabelStop.Text     = LC.Localizer["Organizer.CanvShiftEnd"];
        LabelBreaks.Text   = LC.Localizer["Organizer.CanvShiftBreaks"];
        LabelMin.Text      = LC.Localizer["Organizer.CanvShiftMin"];
        LabelDuration.Text = LC.Localizer["Organizer.CanvShiftDuration"];
      }
    }

    #endregion

    public int ShiftNo   
    {
      get { return mShiftNo; }
      // Assigning this updates the badge and repaints but does not refill CBoxName; InitContent
      // reads the value only when it runs.
      set { mShiftNo = value; LabelShiftNo.Text = mShiftNo.ToString(); Refresh(); }
    }

    public void SetContent(Shift shift)
    {
      foreach (ScheduleTaskObj item in CBoxName.Items) {
        // There is no break, so when several tasks match, the last one is selected. With no match,
        // the selection stays as it was.
        if (item.Index == shift.IdScheduleTask)
          CBoxName.SelectedItem = item;
      }
      DTPickerStop.Value  = shift.StopHour.ToLocalTime();
      DTPickerStart.Value = shift.StartHour.ToLocalTime();
      // Start is set before the duration, so its handler runs first. The duration assignment then
      // recomputes stop as start plus the stored span, replacing the stop value written two lines
      // above.
      DTPickerDuration.Value = new DateTime(2000, 1, 1, 0, 0, 0).Add(shift.StopHour - shift.StartHour);

      // This divides by 60, the inverse of CheckData, so a stored 90 shows as 1.5.
      TBoxBreaks.Text     = shift.Breaks == SqlStmt.NullInt ? "" : ((double)shift.Breaks / 60).ToString();
    }

    public void SetDate(DateTime start, DateTime stop)
    {
      DTPickerStart.Value = start.ToLocalTime();
      DTPickerStop.Value  = start.ToLocalTime();
      // Resetting the duration to midnight first makes the handler set stop equal to start. Adding
      // the span then moves stop forward.
      DTPickerDuration.Value = new DateTime(2000, 1, 1, 0, 0, 0);
      // Only the part of the span under one day counts. A 25-hour span lands on 01:00 of the next
      // day, and its TimeOfDay is 01:00.
      TimeSpan t = stop - start;
      DTPickerDuration.Value = DTPickerDuration.Value.Add(t);
    }

    public void SetStartDate(DateTime start)
    { 
      DTPickerStart.Value = start.ToLocalTime();
    }

    public void ClearContent()
    {
      CBoxName.SelectedIndex = -1;
      // Stop is set before start, so when start changes, its handler replaces stop with start plus
      // the current duration.
      DTPickerStop.Value  = DateTime.Now;
      DTPickerStart.Value = DateTime.Now;
      TBoxBreaks.Text     = "";
    }

    /// <summary>
    /// Fills shift from the controls and, on the first failed check, shows an error and returns
    /// false. Fields written before that check stay changed in shift.
    /// </summary>
    public bool CheckData(ref Shift shift)
    {
      if (CBoxName.SelectedItem != null) { 
        shift.Name          = ((ScheduleTaskObj)CBoxName.SelectedItem).Name;
        shift.OrderNumber   = ((ScheduleTaskObj)CBoxName.SelectedItem).OrderNumber;
        shift.IdScheduleTask= ((ScheduleTaskObj)CBoxName.SelectedItem).Index;
      } else {
        TorlafenMessageBox.Show(LC.Localizer["Organizer.NullShiftName"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }
      // The pickers hold local time and the shift stores UTC. SetContent converts back with
      // ToLocalTime.
      shift.StopHour    = DTPickerStop.Value.ToUniversalTime();
      shift.StartHour   = DTPickerStart.Value.ToUniversalTime();
      // Equal start and stop are rejected, so a zero-length shift never passes.
      if (shift.StartHour >= shift.StopHour) {
        TorlafenMessageBox.Show(LC.Localizer["Organizer.ErrStartStopShift"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }
      // An empty box stores SqlStmt.NullInt instead of zero.
      if (TBoxBreaks.Text.Length <= 0)
        shift.Breaks = SqlStmt.NullInt;
      else {
        // The text is multiplied by 60 and truncated, so 1.5 becomes 90 and 0.999 becomes 59.
        // Parsing follows the current culture's decimal separator.
        try { shift.Breaks = (int)(Convert.ToDouble(TBoxBreaks.Text) * 60); } 
        catch (Exception) {
          TorlafenMessageBox.Show(LC.Localizer["Organizer.ErrShiftBreaks"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
          return false;
        }
      }
      return true;

    }

    public bool CheckData(ref BaseShiftData baseShiftData)
    {
      // A fresh Shift takes the values, so baseShiftData is left untouched when validation fails.
      Shift shift = new Shift();
      if (CheckData(ref shift))
      {
        baseShiftData.StartHour     = shift.StartHour;
        baseShiftData.StopHour      = shift.StopHour;
        baseShiftData.OrderNumber   = shift.OrderNumber;
        baseShiftData.IdScheduleTask= shift.IdScheduleTask;
        baseShiftData.TaskName      = shift.Name;

        // When the break text is empty, BreakTime keeps its previous value.
        if (shift.Breaks != SqlStmt.NullInt)
          baseShiftData.BreakTime = shift.Breaks;
        return true;
      }
      else return false;
    }

    public bool InitContent()
    {
      // A missing cache returns false before the list, the selection and the default duration are
      // set.
      ScheduleTaskCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.ScheduleTask, CacheRefreshType.OnUse) as ScheduleTaskCache;
      if (cache != null)
      {
        foreach (ScheduleTaskObj item in cache.Items)
        {
          // Only tasks whose OrderNumber equals ShiftNo are listed, so ShiftNo must be set before
          // this runs.
          if (mShiftNo == item.OrderNumber)
            CBoxName.Items.Add(item);
        }
      }
      else return false;
      if (CBoxName.Items.Count > 0)
        CBoxName.SelectedIndex = 0;
      // Setting the default duration fires its handler, so stop becomes start plus 07:59:59.
      DTPickerDuration.Value = new DateTime(2000, 1, 1, 7, 59, 59);

      return true;
    }

    private void DTPickerStart_ValueChanged(object sender, EventArgs e)
    {
      // Stop is start plus the duration's time of day, so the duration picker's date part is
      // ignored. Start 22:00 with duration 08:00 gives stop 06:00 the next day.
      DTPickerStop.Value = DTPickerStart.Value.Add(DTPickerDuration.Value.TimeOfDay);
    }

    private void DTPickerDuration_ValueChanged(object sender, EventArgs e)
    {
      // Uses the same formula as the start handler, so changing either picker keeps stop in step.
      DTPickerStop.Value = DTPickerStart.Value.Add(DTPickerDuration.Value.TimeOfDay);
    }
  }
}
