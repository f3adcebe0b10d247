/*
 * A read-only grid listing the schedule entries linked to one entity. Each constructor creates
 * fresh column and table models, then runs Localize and AddColumns. SetContent clears the rows,
 * queries schedule data joined to the entity relation and to the tasks table, and adds one row per
 * record. Columns are defined only when the localizer is available, and their order must match the
 * cell order SetContent builds.
 */
namespace Torlafen.Organizer
{
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Text;
  using System.Windows.Forms;

  using Torlafen.LangTools;
  using Torlafen.DataTypes;
  using Torlafen.Kernel;
  using Torlafen.DBTools;

  public class ShiftList : XPTable.Models.Table, ILocalizable {

    private System.ComponentModel.IContainer components;

    public ShiftList() {
      InitializeComponent();
      
      // AddColumns adds directly into ColumnModel.Columns, so both models are assigned before it
      // runs.
      this.ColumnModel = new XPTable.Models.ColumnModel();
      this.TableModel = new XPTable.Models.TableModel();
      
      Localize();
      AddColumns();
    }
    
    /// <summary>
    /// The designer constructor adds the control to the container so the control is disposed along
    /// with it.
    /// </summary>
    public ShiftList(IContainer container) {
      // for WinForms Designer support
      container.Add(this);
      InitializeComponent();
      
      this.ColumnModel = new XPTable.Models.ColumnModel();
      this.TableModel = new XPTable.Models.TableModel();
      
      Localize();
      AddColumns();
    }
    
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    //************************************************************************
    #region Initialize components
    private void InitializeComponent() {
      ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
      this.SuspendLayout();
      // 
      // ShiftList
      //       
      this.FullRowSelect = true;
      this.GridLines = XPTable.Models.GridLines.Both;
      this.NoItemsText = "";
      
      ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
      this.ResumeLayout(false);
    } //InitializeComponent
    #endregion

    /// <summary>
    /// Apart from the localizer null check, this does nothing, so a language change updates no
    /// headers.
    /// </summary>
    public void Localize() {
      if (LC.Localizer == null) {
        return;
      }
    } //Localize

    //************************************************************************
    #region Table state
    
    private void AddColumns() {
      // Without a localizer the table gets no columns at all, although SetContent still builds
      // eight cells per row.
      if (LC.Localizer == null) {
        return;
      }
      
      // Column order is name, number, start date, stop date, start hour, stop hour, breaks and
      // recurrence, which matches the cell order in SetContent.
      ColumnModel.Columns.Add(new XPTable.Models.TextColumn(LC.Localizer["Organizer.ColShiftName"], 100));
      ColumnModel.Columns.Add(new XPTable.Models.NumberColumn(LC.Localizer["Organizer.ColShiftNo"], 45));
      XPTable.Models.Column column = new XPTable.Models.UTCColumn(LC.Localizer["Organizer.ColShiftDtStart"], 80);
      column.Format = "yyyy-MM-dd";
      ColumnModel.Columns.Add(column);
      
      column = new XPTable.Models.UTCColumn(LC.Localizer["Organizer.ColShiftDtStop"], 80);
      column.Format = "yyyy-MM-dd";
      ColumnModel.Columns.Add(column);
      
      // The hour columns use the same UTC column type as the date columns and show only the time
      // of day.
      column = new XPTable.Models.UTCColumn(LC.Localizer["Organizer.ColShiftHStart"], 80);
      column.Format = "HH:mm:ss";
      ColumnModel.Columns.Add(column);
      
      column = new XPTable.Models.UTCColumn(LC.Localizer["Organizer.ColShiftHStop"], 80);
      column.Format = "HH:mm:ss";
      ColumnModel.Columns.Add(column);
      
      ColumnModel.Columns.Add(new XPTable.Models.TimeSpanColumn(LC.Localizer["Organizer.ColShiftBreaks"], 60));
      ColumnModel.Columns.Add(new XPTable.Models.TextColumn(LC.Localizer["Organizer.ColShiftRecur"], 110));
    } //AddColumns
#endregion

    //************************************************************************
    public void SetContent(int idEntity, EntityTypes entityType) {
      SqlStmt stmt = null;
      try {
        // BeginUpdate is paired with EndUpdate in the finally block, so redrawing resumes even if
        // the query fails.
        BeginUpdate();
        TableModel.Clear();
        
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.InitQuery();
        stmt.Append("SELECT a.idSchedule, a.idScheduleGroup, a.startHour, a.stopHour, a.breakTime, a.startDate, a.stopDate, ");
        stmt.Append("       a.recurrence, a.idScheduleTask, b.taskType, RTRIM(b.name), b.orderNumber ");
        stmt.Append("FROM ScheduleData a JOIN RelEntityScheduleData c ON a.idSchedule = c.idSchedule ");
        stmt.Append("LEFT JOIN ScheduleTasks b ON b.idScheduleTask = a.idScheduleTask ");
        // The enum is cast to short so that its numeric code, not its name, is written into the
        // query text.
        stmt.AppendFormat("WHERE c.idScheduleEntity = {0} AND c.entityType = {1} ", idEntity, (short)entityType);
        // Schedules without a stop date are left out of the list.
        stmt.Append("        AND a.stopDate IS NOT NULL ");
        
        stmt.PrepareQuery();
        stmt.Execute();
        
        while (stmt.Read()) {
          // recurrence
          string recurrence;
          // Recurrence code 2 maps to work days and 1 to all days; a NULL reads as -1, which falls
          // through to an empty string, as does any other code.
          switch(stmt.GetInt32(7, -1)) {
            case 2:
              recurrence = LC.Localizer["Organizer.RTWorkDays"];
              break;
            case 1:
              recurrence = LC.Localizer["Organizer.RTAllDays"];
              break;
            default:
              recurrence = "";
              break;
          }
          
          XPTable.Models.Row row = new XPTable.Models.Row();
          // GetString defaults to an empty string when the LEFT JOIN finds no task, and
          // orderNumber likewise defaults to 0.
          row.Cells.AddRange(new XPTable.Models.Cell[] {
                              new XPTable.Models.Cell(stmt.GetString(10, "")), // name
                              new XPTable.Models.Cell(stmt.GetInt32(11, 0)),  // orderNumber
                              new XPTable.Models.Cell(stmt.GetDateTime(5)),   // startDate
                              new XPTable.Models.Cell(stmt.GetDateTime(6)),   // stopDate
                              new XPTable.Models.Cell(stmt.GetDateTime(2)),   // startHour
                              new XPTable.Models.Cell(stmt.GetDateTime(3)),   // stopHour
                              new XPTable.Models.Cell(stmt.GetInt32(4, 0)),   // breakTime
                              new XPTable.Models.Cell(recurrence)             // recurrence
                               });
          
          // The Tag holds idSchedule, so a selected row can be mapped back to its record.
          row.Tag = stmt.GetInt32(0);   // Id
          row.Editable = false;
          
          TableModel.Rows.Add(row);
        }
        stmt.Close();
        
      } catch (System.Data.SqlClient.SqlException e) {
        // On an SQL error any rows already read stay in the table; the error is logged and shown,
        // and Close runs again in the finally block.
        if (stmt != null)
          stmt.Close();
        FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
        
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
      } finally {
        if (stmt != null)
          stmt.Close();
        
        this.EndUpdate();
      }
    } //SetContent

  } //ShiftList

} //Torlafen.Organizer
