/*
 * Shows tachograph figures for one selected vehicle in a dockable window with one tab per card
 * slot, each tab holding a header control above a grid of drive, rest and work rows. The
 * constructor builds each grid's rows once and stores each data row's position in its
 * TachoDetailsRow; after that only cell text, tab captions and text colour change. A one-second
 * timer calls RefreshData, which reads the vehicle's TachoData from SGP.StatusEngine.MOList under
 * StatusWorker.StatusLocker and passes both slots to the TachoSlotUI objects when the record time
 * changes. FillControls then writes those objects into the headers, tab captions and rows.
 * SelectedIndex is set from outside, and RecTime with LastSelectedIndex decide whether a tick
 * rewrites, blanks or leaves the display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Rendering;
using Torlafen.Plugins;

namespace Torlafen.Status
{
  /// <summary>
  /// Implements IFormInitialize through InitContent and LangTools.ILocalizable through Localize.
  /// </summary>
  public class StatusTacho : WeifenLuo.WinFormsUI.Docking.DockContent, IFormInitialize, LangTools.ILocalizable
  {
    private DataGridViewImageColumn ColIcon;
    private DataGridViewTextBoxColumn ColDesc;
    private DataGridViewTextBoxColumn ColActual;
    private DataGridViewTextBoxColumn ColRemained;
    private DataGridViewX GridSlot1;
    private DataGridViewX GridSlot2;
    private DataGridViewImageColumn dataGridViewImageColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private System.Windows.Forms.Timer RefreshTimer;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Panel panel4;
    private System.Windows.Forms.Panel panel5;
    private SuperTabControl SuperTabControl1;
    private SuperTabControlPanel superTabControlPanel1;
    private SuperTabControlPanel superTabControlPanel2;
    private SuperTabItem TabItemSlot1;
    private SuperTabItem TabItemSlot2;
    private IContainer components;
    private TachoSlotHeader tachoSlotHeader1;
    private TachoSlotHeader tachoSlotHeader2;
    /// <summary>
    /// Key into SGP.StatusEngine.MOList for the vehicle to show. Only RefreshData reads it, so a
    /// change made by a caller appears on the next timer tick rather than at once.
    /// </summary>
    public int SelectedIndex = -1;
    /// <summary>
    /// Starts equal to SelectedIndex, so the first tick without a selection does not clear the rows
    /// again.
    /// </summary>
    private int LastSelectedIndex = -1;
    private string CarName = "";
    /// <summary>
    /// Record time of the data last shown. Resetting it to MinValue lets the next record with any
    /// other time be taken.
    /// </summary>
    DateTime RecTime = DateTime.MinValue;
    /// <summary>
    /// Heading icons for FillTableSlot: tacho1 marks the drive block, tacho3 the rest block and
    /// tacho2 the work block.
    /// </summary>
    private Bitmap Tacho1bmp = ResData.Properties.Resources.tacho1;
    private Bitmap Tacho2bmp = ResData.Properties.Resources.tacho2;
    private Bitmap Tacho3bmp = ResData.Properties.Resources.tacho3;
    /// <summary>
    /// Background of the heading rows and of every second data row, which gives the alternating
    /// stripes.
    /// </summary>
    private Color ColorGrey = Color.FromArgb(230, 230, 230);
    /// <summary>
    /// RowIndex is set through these objects in FillTableSlot and read back through them in
    /// RefreshRow and EmptyRow, so the same two instances serve layout and refresh.
    /// </summary>
    private TachoSlotUI Slot1 = new TachoSlotUI();
    private TachoSlotUI Slot2 = new TachoSlotUI();
    /// <summary>
    /// FontBold is used for block headings; FontNormal is used for data rows and spacer rows.
    /// </summary>
    private System.Drawing.Font FontBold = new System.Drawing.Font("Arial", 7.75F, System.Drawing.FontStyle.Bold);
    private System.Drawing.Font FontNormal = new System.Drawing.Font("Arial", 7.75F, System.Drawing.FontStyle.Regular);

    public StatusTacho()
    {
      // Must come first, because every later call uses the grids, headers and tab items created
      // there.
      InitializeComponent();
      Localize();
      SetImages();
      // FillTableSlot gives each TachoDetailsRow its RowIndex, so it must run before ClearContent
      // or any refresh that looks up rows by that index.
      FillTableSlot(Slot1, GridSlot1);
      FillTableSlot(Slot2, GridSlot2);
      ClearContent();
    }

    /// <summary>
    /// components owns RefreshTimer, since the timer is created with this.components as its
    /// container.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Only the window caption is localized here. Grid heading texts are read from the localizer in
    /// FillTableSlot, which runs once from the constructor.
    /// </summary>
    public void Localize()
    {
      if (LangTools.LC.Localizer != null)
      {
        this.Text = LangTools.LC.Localizer["StatusMod.StatusTacho"];
      }
    }

    /// <summary>
    /// This always returns true, and the timer starts only when the window is flagged visible.
    /// </summary>
    public virtual bool InitContent()
    {
      if (AGS.TachoStatusIsVisible) //zeby ostrzeżenia dla niewidzialnie oknie nie sa pokazywane
        RefreshTimer.Start();
      return true;
    }    
    
    /// <summary>
    /// Writes the cleaned slot values into the rows, whereas EmptyContent blanks the actual and
    /// remaining cells.
    /// </summary>
    private void ClearContent()
    {
      tachoSlotHeader1.CleanHeader();
      tachoSlotHeader2.CleanHeader();
      TabItemSlot1.Text = "Slot 1";
      TabItemSlot2.Text = "Slot 2";
      Slot1.CleanActualData();
      Slot2.CleanActualData();
      RefreshTableData(Slot1, GridSlot1);
      RefreshTableData(Slot2, GridSlot2);
    }

    /// <summary>
    /// Used when a vehicle is selected but has no tachograph data, or when the selection changed
    /// and no new record was taken. The slots are cleaned, but the cells are blanked rather than
    /// filled from them.
    /// </summary>
    private void EmptyContent()
    {
      tachoSlotHeader1.CleanHeader();
      tachoSlotHeader2.CleanHeader();
      TabItemSlot1.Text = "Slot 1";
      TabItemSlot2.Text = "Slot 2";
      Slot1.CleanActualData();
      Slot2.CleanActualData();
      EmptyTableData(Slot1, GridSlot1);
      EmptyTableData(Slot2, GridSlot2);
    }

    private void SetImages()
    {
      this.Icon = ResData.Properties.Resources.tacho4;
    }

    /// <summary>
    /// A SelectedIndex of zero or below means no vehicle is selected. Rows are rewritten only when
    /// the selection changes or the record time differs from RecTime.
    /// </summary>
    public void RefreshData()
    {
      // Example: the selection goes from 5 to 7 and vehicle 7 has a record with a new time. The
      // slots are set and dataOK is true. The selection-change block then resets RecTime to
      // MinValue, and FillControls draws. On the next tick RecTime differs again, so the same
      // record is written once more.
      if (SelectedIndex > 0)
      {
        bool dataOK = false;
        // MOList and the vehicle's TachoData are read only while StatusWorker.StatusLocker is
        // held. The controls are filled after the lock is released.
        lock (StatusWorker.StatusLocker)
        {
          MOInfo mo;
          // A vehicle missing from MOList leaves dataOK false. The rows are then blanked only if
          // the selection just changed; otherwise they keep what they show.
          if (!SGP.StatusEngine.MOList.TryGetValue(SelectedIndex, out mo))
            mo = null;
          if (mo != null)
          {
            if (mo.TachoData != null)
            {
              CarName = mo.Name;
              // Equal record times mean nothing new arrived, so the slots and rows are left
              // untouched.
              if (RecTime != mo.TachoData.RecTime)
              {
                Slot1.SetActualData(mo.TachoData.Slot1);
                Slot2.SetActualData(mo.TachoData.Slot2);
                RecTime = mo.TachoData.RecTime;
                dataOK = true;
              }
            }
            else
            {
              // LastSelectedIndex is updated here as well, because the early return skips the
              // selection-change check below.
              RecTime = DateTime.MinValue;
              LastSelectedIndex = SelectedIndex;
              EmptyContent();
              return;
            }
          }
        }
        // This runs after the record-time comparison. If a newly selected vehicle has the same
        // record time as the previous one, this tick blanks the rows, and with RecTime reset the
        // next tick fills them.
        if (SelectedIndex != LastSelectedIndex)
        {
          RecTime = DateTime.MinValue;
          LastSelectedIndex = SelectedIndex;
          if (!dataOK)
          {
            EmptyContent();
            return;
          }
        }
        // Reaching here with dataOK false means the selection is unchanged and either no new
        // record arrived or the vehicle is missing from MOList, so nothing on screen is touched.
        if (dataOK)
        {
          FillControls();
        }
      }
      else
      {
        // The rows are cleared once, on the change to no selection, not on every tick.
        if (SelectedIndex != LastSelectedIndex)
        {
          LastSelectedIndex = SelectedIndex;
          ClearContent();
        }
      }
    }

    /// <summary>
    /// A Windows Forms timer ticks on the UI thread every 1000 ms, so RefreshData can update
    /// controls directly.
    /// </summary>
    private void RefreshTimer_Tick(object sender, EventArgs e)
    {
      RefreshData();
    }

    private void FillControls()
    {
      // Falls back to the fixed slot name when DriverTab is null or empty.
      TabItemSlot1.Text = String.IsNullOrEmpty(Slot1.DriverTab) ? "Slot 1" : Slot1.DriverTab;
      tachoSlotHeader1.SetHeader(Slot1);
      TabItemSlot2.Text = String.IsNullOrEmpty(Slot2.DriverTab) ? "Slot 2" : Slot2.DriverTab;
      tachoSlotHeader2.SetHeader(Slot2);

      RefreshTableData(Slot1, GridSlot1);
      RefreshTableData(Slot2, GridSlot2);
    }

    /// <summary>
    /// Updates the 15 data rows of one grid in place: 5 drive, 6 rest and 4 work. Heading and
    /// spacer rows have no TachoDetailsRow and keep their text.
    /// </summary>
    private void RefreshTableData(TachoSlotUI slot, DataGridViewX grid)
    {
      RefreshRow(grid, slot.ActualDrive_4_5h);
      RefreshRow(grid, slot.ActualDrive_DayMax9h);
      RefreshRow(grid, slot.ActualDrive_DayMax10h);
      RefreshRow(grid, slot.ActualDrive_DaysOver9h);
      RefreshRow(grid, slot.ActualDrive_2Weeks);

      RefreshRow(grid, slot.Rest_45min);
      RefreshRow(grid, slot.Rest_9hToday);
      RefreshRow(grid, slot.Rest_11hToday);
      RefreshRow(grid, slot.Rest_Week);
      RefreshRow(grid, slot.Rest_PrevWeek);
      RefreshRow(grid, slot.Rest_2Weeks);

      RefreshRow(grid, slot.Work_6h);
      RefreshRow(grid, slot.Work_13h);
      RefreshRow(grid, slot.Work_15h);
      RefreshRow(grid, slot.Work_Week);
    }

    /// <summary>
    /// Blanks the actual and remaining cells of the same 15 rows that RefreshTableData writes. The
    /// row names in cell 1 stay.
    /// </summary>
    private void EmptyTableData(TachoSlotUI slot, DataGridViewX grid)
    {
      EmptyRow(grid, slot.ActualDrive_4_5h);
      EmptyRow(grid, slot.ActualDrive_DayMax9h);
      EmptyRow(grid, slot.ActualDrive_DayMax10h);
      EmptyRow(grid, slot.ActualDrive_DaysOver9h);
      EmptyRow(grid, slot.ActualDrive_2Weeks);

      EmptyRow(grid, slot.Rest_45min);
      EmptyRow(grid, slot.Rest_9hToday);
      EmptyRow(grid, slot.Rest_11hToday);
      EmptyRow(grid, slot.Rest_Week);
      EmptyRow(grid, slot.Rest_PrevWeek);
      EmptyRow(grid, slot.Rest_2Weeks);

      EmptyRow(grid, slot.Work_6h);
      EmptyRow(grid, slot.Work_13h);
      EmptyRow(grid, slot.Work_15h);
      EmptyRow(grid, slot.Work_Week);
    }

    /// <summary>
    /// Cell 0 holds the icon. Cells 1 to 3 are description, actual and remaining, following the
    /// column order set in InitializeComponent.
    /// </summary>
    private void EmptyRow(DataGridViewX grid, TachoDetailsRow data)
    {
      DataGridViewRow row = grid.Rows[data.RowIndex];
      row.Cells[2].Value = "";
      row.Cells[3].Value = "";
      // The style is copied so the font and background set by FillDataRow stay, and only the text
      // colour changes.
      DataGridViewCellStyle newCellStyle = new DataGridViewCellStyle(row.DefaultCellStyle);
      newCellStyle.ForeColor = Color.Black;
      row.DefaultCellStyle = newCellStyle;
    }

    /// <summary>
    /// Uses the same red rule as FillDataRow, so a refreshed row is coloured as a freshly built one
    /// would be.
    /// </summary>
    private void RefreshRow(DataGridViewX grid, TachoDetailsRow data)
    {
      DataGridViewRow row = grid.Rows[data.RowIndex];
      row.Cells[2].Value = data.ActualStr;
      // Without ShowRemaining the remaining cell keeps whatever it held before.
      if (data.ShowRemaining)
        row.Cells[3].Value = data.RemainingStr;
      DataGridViewCellStyle newCellStyle = new DataGridViewCellStyle(row.DefaultCellStyle);
      // The row turns red only when warnings are enabled for it and the remaining time is
      // negative. A remaining time of zero stays black.
      if (data.ShowWarnings && data.Remaining < 0)
        newCellStyle.ForeColor = Color.Red;
      else
        newCellStyle.ForeColor = Color.Black;
      row.DefaultCellStyle = newCellStyle;
    }


    /// <summary>
    /// Builds three blocks (drive, rest, work). Each block is a bold grey heading row followed by
    /// data rows alternating white and grey, with an empty row between blocks. Row 0 is the drive
    /// heading, so the first data row gets RowIndex 1.
    /// </summary>
    private void FillTableSlot(TachoSlotUI slot, DataGridViewX grid)
    {
      grid.PerformLayout();
      // Clearing first lets a second call rebuild the grid and reassign RowIndex. The resulting
      // layout has 20 rows: drive heading at 0, drive rows 1 to 5, spacer 6, rest heading 7, rest
      // rows 8 to 13, spacer 14, work heading 15 and work rows 16 to 19.
      grid.Rows.Clear();
      FillHeadRow(grid, Tacho1bmp, LangTools.LC.Localizer["Tacho.DriveCol"], LangTools.LC.Localizer["Tacho.ActualCol"], LangTools.LC.Localizer["Tacho.ToEndCol"], "", ColorGrey, FontBold);
      FillDataRow(grid, slot.ActualDrive_4_5h, Color.White, FontNormal);
      FillDataRow(grid, slot.ActualDrive_DayMax9h, ColorGrey, FontNormal);
      FillDataRow(grid, slot.ActualDrive_DayMax10h, Color.White, FontNormal);
      FillDataRow(grid, slot.ActualDrive_DaysOver9h, ColorGrey, FontNormal);
      FillDataRow(grid, slot.ActualDrive_2Weeks, Color.White, FontNormal);    
      // Spacer rows reuse FillHeadRow with a null image and empty texts, so they are white and 20
      // pixels high.
      FillHeadRow(grid, null, "", "", "", "", Color.White, FontNormal);    
      FillHeadRow(grid, Tacho3bmp, LangTools.LC.Localizer["Tacho.RestCol"], LangTools.LC.Localizer["Tacho.ActualCol"], LangTools.LC.Localizer["Tacho.ToEndCol"], "", ColorGrey, FontBold);
      FillDataRow(grid, slot.Rest_45min, Color.White, FontNormal);
      FillDataRow(grid, slot.Rest_9hToday, ColorGrey, FontNormal);
      FillDataRow(grid, slot.Rest_11hToday, Color.White, FontNormal);
      FillDataRow(grid, slot.Rest_Week, ColorGrey, FontNormal);
      FillDataRow(grid, slot.Rest_PrevWeek, Color.White, FontNormal);
      FillDataRow(grid, slot.Rest_2Weeks, ColorGrey, FontNormal);    
      FillHeadRow(grid, null, "", "", "", "", Color.White, FontNormal);    
      FillHeadRow(grid, Tacho2bmp, LangTools.LC.Localizer["Tacho.WorkCol"], LangTools.LC.Localizer["Tacho.ActualCol"], LangTools.LC.Localizer["Tacho.ToEndCol"], "", ColorGrey, FontBold);
      FillDataRow(grid, slot.Work_6h, Color.White, FontNormal);
      FillDataRow(grid, slot.Work_13h, ColorGrey, FontNormal);
      FillDataRow(grid, slot.Work_15h, Color.White, FontNormal);
      FillDataRow(grid, slot.Work_Week, ColorGrey, FontNormal);
      grid.ResumeLayout();
    }

    /// <summary>
    /// Data rows are 18 pixels high, against 20 for headings. The icon cell is never set here.
    /// </summary>
    private void FillDataRow(DataGridViewX grid, TachoDetailsRow data, Color rowColor, System.Drawing.Font font)
    {
      // RowIndex records where this row landed so that RefreshRow and EmptyRow can find it later.
      int i = data.RowIndex = grid.Rows.Add();
      DataGridViewRow row = grid.Rows[i];
      DataGridViewCellStyle newCellStyle = new DataGridViewCellStyle();
      newCellStyle.Font = font;
      newCellStyle.BackColor = rowColor;
      row.Height = 18;
      if (data.ShowWarnings && data.Remaining < 0)
        newCellStyle.ForeColor = Color.Red;
      else
        newCellStyle.ForeColor = Color.Black;
      row.DefaultCellStyle = newCellStyle;
      grid.Rows[i].Cells[1].Value = data.Name;
      grid.Rows[i].Cells[1].ToolTipText = data.Description;
      grid.Rows[i].Cells[2].Value = data.ActualStr;
      grid.Rows[i].Cells[2].ToolTipText = data.Description;
      // Without ShowRemaining, both the remaining cell and its tooltip are left unset.
      if (data.ShowRemaining)
      {
        grid.Rows[i].Cells[3].Value = data.RemainingStr;
        grid.Rows[i].Cells[3].ToolTipText = data.Description;
      }
      grid.Rows[i].Selected = false;
    }

    /// <summary>
    /// Heading rows get no TachoDetailsRow, so no later refresh or blanking reaches them. The
    /// tooltip is applied only to cell 2, and remainded fills cell 3.
    /// </summary>
    private void FillHeadRow(DataGridViewX grid, Image bmp, string name, string actual, string remainded, string tooltip, Color rowColor, System.Drawing.Font font)
    {
      int i = grid.Rows.Add();
      DataGridViewRow row = grid.Rows[i];
      DataGridViewCellStyle newCellStyle = new DataGridViewCellStyle();
      newCellStyle.Font = font;
      newCellStyle.BackColor = rowColor;
      newCellStyle.ForeColor = Color.Black;
      row.DefaultCellStyle = newCellStyle;
      row.Height = 20;
      grid.Rows[i].Cells[0].Value = bmp;
      grid.Rows[i].Cells[1].Value = name;
      grid.Rows[i].Cells[2].Value = actual;
      grid.Rows[i].Cells[2].ToolTipText = tooltip;
      grid.Rows[i].Cells[3].Value = remainded;
      grid.Rows[i].Selected = false;
    }

    private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
    {
      
    }

    /// <summary>
    /// Builds two matching tabs. Each tab has a 150-pixel header panel docked at the top and a
    /// read-only grid below it with hidden column and row headers. The grid's four columns are 25,
    /// 160, 70 and 70 pixels wide, in the icon, description, actual and remaining order that the
    /// row methods index by. The timer interval is set to 1000 ms, but the timer is not started
    /// here; InitContent starts it.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      SuperTabColorTable superTabColorTable1 = new SuperTabColorTable();
      SuperTabLinearGradientColorTable superTabLinearGradientColorTable1 = new SuperTabLinearGradientColorTable();
      DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
      SuperTabItemColorTable superTabItemColorTable1 = new SuperTabItemColorTable();
      SuperTabColorStates superTabColorStates1 = new SuperTabColorStates();
      SuperTabItemStateColorTable superTabItemStateColorTable1 = new SuperTabItemStateColorTable();
      SuperTabLinearGradientColorTable superTabLinearGradientColorTable2 = new SuperTabLinearGradientColorTable();
      SuperTabItemStateColorTable superTabItemStateColorTable2 = new SuperTabItemStateColorTable();
      SuperTabLinearGradientColorTable superTabLinearGradientColorTable3 = new SuperTabLinearGradientColorTable();
      DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
      DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
      SuperTabItemColorTable superTabItemColorTable2 = new SuperTabItemColorTable();
      SuperTabColorStates superTabColorStates2 = new SuperTabColorStates();
      SuperTabItemStateColorTable superTabItemStateColorTable3 = new SuperTabItemStateColorTable();
      SuperTabLinearGradientColorTable superTabLinearGradientColorTable4 = new SuperTabLinearGradientColorTable();
      SuperTabItemStateColorTable superTabItemStateColorTable4 = new SuperTabItemStateColorTable();
      SuperTabLinearGradientColorTable superTabLinearGradientColorTable5 = new SuperTabLinearGradientColorTable();
      this.RefreshTimer = new System.Windows.Forms.Timer(this.components);
      this.panel1 = new System.Windows.Forms.Panel();
      this.SuperTabControl1 = new SuperTabControl();
      this.superTabControlPanel1 = new SuperTabControlPanel();
      this.GridSlot1 = new DataGridViewX();
      this.ColIcon = new DataGridViewImageColumn();
      this.ColDesc = new DataGridViewTextBoxColumn();
      this.ColActual = new DataGridViewTextBoxColumn();
      this.ColRemained = new DataGridViewTextBoxColumn();
      this.panel3 = new System.Windows.Forms.Panel();
      this.tachoSlotHeader1 = new TachoSlotHeader();
      this.TabItemSlot1 = new SuperTabItem();
      this.superTabControlPanel2 = new SuperTabControlPanel();
      this.panel5 = new System.Windows.Forms.Panel();
      this.GridSlot2 = new DataGridViewX();
      this.dataGridViewImageColumn1 = new DataGridViewImageColumn();
      this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
      this.panel4 = new System.Windows.Forms.Panel();
      this.tachoSlotHeader2 = new TachoSlotHeader();
      this.TabItemSlot2 = new SuperTabItem();
      this.panel2 = new System.Windows.Forms.Panel();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.SuperTabControl1)).BeginInit();
      this.SuperTabControl1.SuspendLayout();
      this.superTabControlPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.GridSlot1)).BeginInit();
      this.panel3.SuspendLayout();
      this.superTabControlPanel2.SuspendLayout();
      this.panel5.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.GridSlot2)).BeginInit();
      this.panel4.SuspendLayout();
      this.SuspendLayout();
      // 
      // RefreshTimer
      // 
      this.RefreshTimer.Interval = 1000;
      this.RefreshTimer.Tick += new System.EventHandler(this.RefreshTimer_Tick);
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.SuperTabControl1);
      this.panel1.Controls.Add(this.panel2);
      this.panel1.Dock = DockStyle.Fill;
      this.panel1.Location = new Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(441, 659);
      this.panel1.TabIndex = 0;
      // 
      // SuperTabControl1
      // 
      this.SuperTabControl1.ControlBox.CloseBox.Name = "";
      this.SuperTabControl1.ControlBox.MenuBox.Name = "";
      this.SuperTabControl1.ControlBox.Name = "";
      this.SuperTabControl1.ControlBox.SubItems.AddRange(new BaseItem[] {
            this.SuperTabControl1.ControlBox.MenuBox,
            this.SuperTabControl1.ControlBox.CloseBox});
      this.SuperTabControl1.Controls.Add(this.superTabControlPanel1);
      this.SuperTabControl1.Controls.Add(this.superTabControlPanel2);
      this.SuperTabControl1.Dock = DockStyle.Fill;
      this.SuperTabControl1.Location = new Point(0, 12);
      this.SuperTabControl1.Name = "SuperTabControl1";
      this.SuperTabControl1.ReorderTabsEnabled = true;
      this.SuperTabControl1.SelectedTabFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.SuperTabControl1.SelectedTabIndex = 0;
      this.SuperTabControl1.Size = new Size(441, 647);
      this.SuperTabControl1.TabFont = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.SuperTabControl1.TabIndex = 2;
      this.SuperTabControl1.Tabs.AddRange(new BaseItem[] {
            this.TabItemSlot1,
            this.TabItemSlot2});
      superTabLinearGradientColorTable1.Colors = new Color[] {
            Color.Empty};
      superTabColorTable1.Background = superTabLinearGradientColorTable1;
      this.SuperTabControl1.TabStripColor = superTabColorTable1;
      this.SuperTabControl1.TabStyle = eSuperTabStyle.OneNote2007;
      this.SuperTabControl1.TabVerticalSpacing = 6;
      this.SuperTabControl1.Text = "superTabControl1";
      // 
      // superTabControlPanel1
      // 
      this.superTabControlPanel1.Controls.Add(this.GridSlot1);
      this.superTabControlPanel1.Controls.Add(this.panel3);
      this.superTabControlPanel1.Dock = DockStyle.Fill;
      this.superTabControlPanel1.Location = new Point(0, 32);
      this.superTabControlPanel1.Name = "superTabControlPanel1";
      this.superTabControlPanel1.Size = new Size(441, 615);
      this.superTabControlPanel1.TabIndex = 0;
      this.superTabControlPanel1.TabItem = this.TabItemSlot1;
      // 
      // GridSlot1
      // 
      this.GridSlot1.AllowUserToAddRows = false;
      this.GridSlot1.AllowUserToDeleteRows = false;
      this.GridSlot1.AllowUserToResizeRows = false;
      dataGridViewCellStyle1.BackColor = Color.White;
      this.GridSlot1.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      this.GridSlot1.BackgroundColor = Color.White;
      this.GridSlot1.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.GridSlot1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
      dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = Color.Cyan;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle2.ForeColor = Color.Black;
      dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
      this.GridSlot1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
      this.GridSlot1.ColumnHeadersHeight = 30;
      this.GridSlot1.ColumnHeadersVisible = false;
      this.GridSlot1.Columns.AddRange(new DataGridViewColumn[] {
            this.ColIcon,
            this.ColDesc,
            this.ColActual,
            this.ColRemained});
      dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle3.BackColor = Color.White;
      dataGridViewCellStyle3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle3.SelectionForeColor = SystemColors.ControlText;
      dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
      this.GridSlot1.DefaultCellStyle = dataGridViewCellStyle3;
      this.GridSlot1.Dock = DockStyle.Fill;
      this.GridSlot1.EnableHeadersVisualStyles = false;
      this.GridSlot1.GridColor = Color.Gainsboro;
      this.GridSlot1.Location = new Point(0, 150);
      this.GridSlot1.MultiSelect = false;
      this.GridSlot1.Name = "GridSlot1";
      this.GridSlot1.ReadOnly = true;
      this.GridSlot1.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
      dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle4.BackColor = SystemColors.Control;
      dataGridViewCellStyle4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
      this.GridSlot1.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
      this.GridSlot1.RowHeadersVisible = false;
      this.GridSlot1.RowHeadersWidth = 50;
      dataGridViewCellStyle5.BackColor = Color.Transparent;
      dataGridViewCellStyle5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.GridSlot1.RowsDefaultCellStyle = dataGridViewCellStyle5;
      this.GridSlot1.RowTemplate.DefaultCellStyle.BackColor = SystemColors.Control;
      this.GridSlot1.RowTemplate.Height = 25;
      this.GridSlot1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      this.GridSlot1.Size = new Size(441, 465);
      this.GridSlot1.TabIndex = 3;
      this.GridSlot1.CellPainting += new DataGridViewCellPaintingEventHandler(this.Grid_CellPainting);
      // 
      // ColIcon
      // 
      dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle6.NullValue = null;
      dataGridViewCellStyle6.Padding = new System.Windows.Forms.Padding(1);
      this.ColIcon.DefaultCellStyle = dataGridViewCellStyle6;
      this.ColIcon.HeaderText = "-";
      this.ColIcon.Name = "ColIcon";
      this.ColIcon.ReadOnly = true;
      this.ColIcon.Width = 25;
      // 
      // ColDesc
      // 
      this.ColDesc.HeaderText = "Opis";
      this.ColDesc.Name = "ColDesc";
      this.ColDesc.ReadOnly = true;
      this.ColDesc.Width = 160;
      // 
      // ColActual
      // 
      dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleRight;
      this.ColActual.DefaultCellStyle = dataGridViewCellStyle7;
      this.ColActual.HeaderText = "Aktualnie";
      this.ColActual.Name = "ColActual";
      this.ColActual.ReadOnly = true;
      this.ColActual.Width = 70;
      // 
      // ColRemained
      // 
      dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleRight;
      this.ColRemained.DefaultCellStyle = dataGridViewCellStyle8;
      this.ColRemained.HeaderText = "Zostało";
      this.ColRemained.Name = "ColRemained";
      this.ColRemained.ReadOnly = true;
      this.ColRemained.Width = 70;
      // 
      // panel3
      // 
      this.panel3.BackColor = Color.White;
      this.panel3.Controls.Add(this.tachoSlotHeader1);
      this.panel3.Dock = DockStyle.Top;
      this.panel3.Location = new Point(0, 0);
      this.panel3.Name = "panel3";
      this.panel3.Size = new Size(441, 150);
      this.panel3.TabIndex = 4;
      // 
      // tachoSlotHeader1
      // 
      this.tachoSlotHeader1.Dock = DockStyle.Fill;
      this.tachoSlotHeader1.Location = new Point(0, 0);
      this.tachoSlotHeader1.Name = "tachoSlotHeader1";
      this.tachoSlotHeader1.Size = new Size(441, 150);
      this.tachoSlotHeader1.TabIndex = 0;
      // 
      // TabItemSlot1
      // 
      this.TabItemSlot1.AttachedControl = this.superTabControlPanel1;
      this.TabItemSlot1.GlobalItem = false;
      this.TabItemSlot1.Name = "TabItemSlot1";
      superTabLinearGradientColorTable2.Colors = new Color[] {
            Color.FromArgb(224, 224, 224)};
      superTabItemStateColorTable1.Background = superTabLinearGradientColorTable2;
      superTabItemStateColorTable1.Text = Color.Gray;
      superTabColorStates1.Normal = superTabItemStateColorTable1;
      superTabLinearGradientColorTable3.Colors = new Color[] {
            Color.White};
      superTabItemStateColorTable2.Background = superTabLinearGradientColorTable3;
      superTabItemStateColorTable2.Text = Color.Black;
      superTabColorStates1.Selected = superTabItemStateColorTable2;
      superTabItemColorTable1.Default = superTabColorStates1;
      this.TabItemSlot1.TabColor = superTabItemColorTable1;
      this.TabItemSlot1.Text = "Slot 1";
      // 
      // superTabControlPanel2
      // 
      this.superTabControlPanel2.Controls.Add(this.panel5);
      this.superTabControlPanel2.Controls.Add(this.panel4);
      this.superTabControlPanel2.Dock = DockStyle.Fill;
      this.superTabControlPanel2.Location = new Point(0, 32);
      this.superTabControlPanel2.Name = "superTabControlPanel2";
      this.superTabControlPanel2.Size = new Size(441, 615);
      this.superTabControlPanel2.TabIndex = 0;
      this.superTabControlPanel2.TabItem = this.TabItemSlot2;
      // 
      // panel5
      // 
      this.panel5.BackColor = Color.White;
      this.panel5.Controls.Add(this.GridSlot2);
      this.panel5.Dock = DockStyle.Fill;
      this.panel5.Location = new Point(0, 150);
      this.panel5.Name = "panel5";
      this.panel5.Size = new Size(441, 465);
      this.panel5.TabIndex = 6;
      // 
      // GridSlot2
      // 
      this.GridSlot2.AllowUserToAddRows = false;
      this.GridSlot2.AllowUserToDeleteRows = false;
      this.GridSlot2.AllowUserToResizeRows = false;
      dataGridViewCellStyle9.BackColor = Color.White;
      this.GridSlot2.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle9;
      this.GridSlot2.BackgroundColor = Color.White;
      this.GridSlot2.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.GridSlot2.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
      dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle10.BackColor = Color.Cyan;
      dataGridViewCellStyle10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle10.ForeColor = Color.Black;
      dataGridViewCellStyle10.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle10.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle10.WrapMode = DataGridViewTriState.True;
      this.GridSlot2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle10;
      this.GridSlot2.ColumnHeadersHeight = 30;
      this.GridSlot2.ColumnHeadersVisible = false;
      this.GridSlot2.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewImageColumn1,
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
      dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle11.BackColor = Color.White;
      dataGridViewCellStyle11.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle11.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle11.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle11.SelectionForeColor = SystemColors.ControlText;
      dataGridViewCellStyle11.WrapMode = DataGridViewTriState.False;
      this.GridSlot2.DefaultCellStyle = dataGridViewCellStyle11;
      this.GridSlot2.Dock = DockStyle.Fill;
      this.GridSlot2.EnableHeadersVisualStyles = false;
      this.GridSlot2.GridColor = Color.Gainsboro;
      this.GridSlot2.Location = new Point(0, 0);
      this.GridSlot2.MultiSelect = false;
      this.GridSlot2.Name = "GridSlot2";
      this.GridSlot2.ReadOnly = true;
      this.GridSlot2.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
      dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle12.BackColor = SystemColors.Control;
      dataGridViewCellStyle12.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      dataGridViewCellStyle12.ForeColor = SystemColors.WindowText;
      dataGridViewCellStyle12.SelectionBackColor = SystemColors.Highlight;
      dataGridViewCellStyle12.SelectionForeColor = SystemColors.HighlightText;
      dataGridViewCellStyle12.WrapMode = DataGridViewTriState.True;
      this.GridSlot2.RowHeadersDefaultCellStyle = dataGridViewCellStyle12;
      this.GridSlot2.RowHeadersVisible = false;
      this.GridSlot2.RowHeadersWidth = 50;
      dataGridViewCellStyle13.BackColor = Color.Transparent;
      dataGridViewCellStyle13.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.GridSlot2.RowsDefaultCellStyle = dataGridViewCellStyle13;
      this.GridSlot2.RowTemplate.DefaultCellStyle.BackColor = SystemColors.Control;
      this.GridSlot2.RowTemplate.Height = 25;
      this.GridSlot2.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      this.GridSlot2.Size = new Size(441, 465);
      this.GridSlot2.TabIndex = 4;
      // 
      // dataGridViewImageColumn1
      // 
      dataGridViewCellStyle14.Alignment = DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle14.NullValue = null;
      this.dataGridViewImageColumn1.DefaultCellStyle = dataGridViewCellStyle14;
      this.dataGridViewImageColumn1.HeaderText = "-";
      this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
      this.dataGridViewImageColumn1.ReadOnly = true;
      this.dataGridViewImageColumn1.Width = 25;
      // 
      // dataGridViewTextBoxColumn1
      // 
      this.dataGridViewTextBoxColumn1.HeaderText = "Opis";
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      this.dataGridViewTextBoxColumn1.ReadOnly = true;
      this.dataGridViewTextBoxColumn1.Width = 160;
      // 
      // dataGridViewTextBoxColumn2
      // 
      dataGridViewCellStyle15.Alignment = DataGridViewContentAlignment.MiddleRight;
      this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle15;
      this.dataGridViewTextBoxColumn2.HeaderText = "Aktualnie";
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      this.dataGridViewTextBoxColumn2.ReadOnly = true;
      this.dataGridViewTextBoxColumn2.Width = 70;
      // 
      // dataGridViewTextBoxColumn3
      // 
      dataGridViewCellStyle16.Alignment = DataGridViewContentAlignment.MiddleRight;
      this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle16;
      this.dataGridViewTextBoxColumn3.HeaderText = "Zostało";
      this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
      this.dataGridViewTextBoxColumn3.ReadOnly = true;
      this.dataGridViewTextBoxColumn3.Width = 70;
      // 
      // panel4
      // 
      this.panel4.BackColor = Color.White;
      this.panel4.Controls.Add(this.tachoSlotHeader2);
      this.panel4.Dock = DockStyle.Top;
      this.panel4.Location = new Point(0, 0);
      this.panel4.Name = "panel4";
      this.panel4.Size = new Size(441, 150);
      this.panel4.TabIndex = 5;
      // 
      // tachoSlotHeader2
      // 
      this.tachoSlotHeader2.Dock = DockStyle.Fill;
      this.tachoSlotHeader2.Location = new Point(0, 0);
      this.tachoSlotHeader2.Name = "tachoSlotHeader2";
      this.tachoSlotHeader2.Size = new Size(441, 150);
      this.tachoSlotHeader2.TabIndex = 0;
      // 
      // TabItemSlot2
      // 
      this.TabItemSlot2.AttachedControl = this.superTabControlPanel2;
      this.TabItemSlot2.GlobalItem = false;
      this.TabItemSlot2.Name = "TabItemSlot2";
      superTabLinearGradientColorTable4.Colors = new Color[] {
            Color.FromArgb(224, 224, 224)};
      superTabItemStateColorTable3.Background = superTabLinearGradientColorTable4;
      superTabItemStateColorTable3.Text = Color.Gray;
      superTabColorStates2.Normal = superTabItemStateColorTable3;
      superTabLinearGradientColorTable5.Colors = new Color[] {
            Color.White};
      superTabItemStateColorTable4.Background = superTabLinearGradientColorTable5;
      superTabItemStateColorTable4.Text = Color.Black;
      superTabColorStates2.Selected = superTabItemStateColorTable4;
      superTabItemColorTable2.Default = superTabColorStates2;
      this.TabItemSlot2.TabColor = superTabItemColorTable2;
      this.TabItemSlot2.Text = "Slot 2";
      // 
      // panel2
      // 
      this.panel2.BackColor = Color.White;
      this.panel2.Dock = DockStyle.Top;
      this.panel2.Location = new Point(0, 0);
      this.panel2.Name = "panel2";
      this.panel2.Size = new Size(441, 12);
      this.panel2.TabIndex = 1;
      // 
      // StatusTacho
      // 
      this.AutoHidePortion = 270D;
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
      this.BackColor = Color.WhiteSmoke;
      this.ClientSize = new Size(441, 659);
      this.CloseButton = false;
      this.CloseButtonVisible = false;
      this.Controls.Add(this.panel1);
      this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom));
      this.DoubleBuffered = true;
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.Name = "StatusTacho";
      this.ShowInTaskbar = false;
      this.Text = "Tachograf";
      this.TransparencyKey = Color.Transparent;
      this.panel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.SuperTabControl1)).EndInit();
      this.SuperTabControl1.ResumeLayout(false);
      this.superTabControlPanel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.GridSlot1)).EndInit();
      this.panel3.ResumeLayout(false);
      this.superTabControlPanel2.ResumeLayout(false);
      this.panel5.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.GridSlot2)).EndInit();
      this.panel4.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
