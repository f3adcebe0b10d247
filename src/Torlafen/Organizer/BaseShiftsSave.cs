/*
 * Replaces all stored shift rows of one entity and schedule group with the rows now held in
 * Shifts, inside one transaction. Save first calls delAllScheduleData for the group, the entity
 * and the Shift task type. It then calls addScheduleData once per shift and writes each returned
 * id back onto that shift. The entity id and type come from this object's IdScheduleEntity and
 * EntityType, and the group from GetScheduleGroup. On failure it logs the error, shows it to the
 * user, attempts a rollback and returns false.
 */
namespace Torlafen.Organizer
{
  using Torlafen.DataTypes;
  using Torlafen.DBTools;
  using Torlafen.Kernel;
  using Torlafen.LangTools;
  using System;
  using System.Data;
  using System.Data.SqlClient;
  using System.Data.SqlTypes;
  using System.Windows.Forms;
  using FentaTo.Log;

  public class BaseShiftsSave : BaseShifts
  {
    /// <summary>
    ///   Метод для сохранения данных о графике сдвигов.
    /// </summary>
    /// <returns>Результат выполнения. True - успех. False - провал.</returns>
    public bool Save()
    {
      SqlStmt stmt = null;
      int scheduleGroup = GetScheduleGroup();

      // A group equal to SqlStmt.NullInt gives false before any statement is opened.
      if (scheduleGroup == SqlStmt.NullInt) return false;

      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.BeginTransaction();
        stmt.Query = "EXEC delAllScheduleData @idScheduleGroup, @idScheduleEntity, @entityType, @taskType ";
        stmt.AddParameter("@idScheduleGroup", SqlDbType.Int, (SqlInt32)scheduleGroup);
        stmt.AddParameter("@idScheduleEntity", SqlDbType.Int, IdScheduleEntity);
        stmt.AddParameter("@entityType", SqlDbType.SmallInt, EntityType);
        stmt.AddParameter("@taskType", SqlDbType.SmallInt, (SqlInt16)(short)DataTypes.ScheduleTaskType.Shift);
        stmt.PrepareQuery();
        stmt.ExecuteNonQuery();

        // The same SqlStmt is reused and the next query adds parameters with the same names again,
        // so Reset is called before that query is built.
        stmt.Reset();

        // Group, entity id and entity type are bound once here. The other inputs are set for each
        // shift in the loop, and @idSchedule is read back after each call.
        stmt.Query = "EXEC addScheduleData @idScheduleGroup, @startHour, @stopHour, @breakTime, @startDate, @stopDate, "
                   + "     @recurrence, @idScheduleTask, @idScheduleEntity, @entityType, @dayOfWeek, @idSchedule OUTPUT ";
        stmt.AddParameter("@idScheduleGroup", SqlDbType.Int, (SqlInt32)scheduleGroup);
        stmt.AddParameter("@startHour", SqlDbType.DateTime);
        stmt.AddParameter("@stopHour", SqlDbType.DateTime);
        stmt.AddParameter("@breakTime", SqlDbType.Int);
        stmt.AddParameter("@startDate", SqlDbType.DateTime);
        stmt.AddParameter("@stopDate", SqlDbType.DateTime);
        stmt.AddParameter("@recurrence", SqlDbType.Int);
        stmt.AddParameter("@idScheduleTask", SqlDbType.Int);
        stmt.AddParameter("@idScheduleEntity", SqlDbType.Int, IdScheduleEntity);
        stmt.AddParameter("@entityType", SqlDbType.SmallInt, EntityType);
        stmt.AddParameter("@dayOfWeek", SqlDbType.TinyInt);
        stmt.AddParameter("@idSchedule", SqlDbType.Int, ParameterDirection.Output);
        stmt.PrepareQuery();

        // With an empty Shifts the delete still runs, and the commit leaves the entity with no
        // shift rows.
        foreach (BaseShiftData actShift in Shifts.Values)
        {
          stmt.SetValue("@startHour", actShift.StartHour);
          stmt.SetValue("@stopHour", actShift.StopHour);
          stmt.SetValue("@breakTime", actShift.BreakTime);
          stmt.SetValue("@startDate", actShift.StartDate);
          stmt.SetValue("@stopDate", actShift.StopDate);
          stmt.SetValue("@recurrence", actShift.Recurrence);
          stmt.SetValue("@idScheduleTask", actShift.IdScheduleTask);
          stmt.SetValue("@dayOfWeek", actShift.DayOfWeek);

          stmt.ExecuteNonQuery();
          // The output value is unboxed as int; any other value makes the cast throw, and the
          // general catch handles it. Ids written to earlier shifts stay on them even if a later
          // failure rolls the transaction back.
          actShift.IdSchedule = (SqlInt32)(int)stmt.GetValue("@idSchedule");
        }

        stmt.Close();
        stmt.Commit();
      }
      catch (SqlException error)
      {
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.Error, error);

        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + error.Message,
                       LC.Localizer["Messages.SqlError"],
                       MessageBoxButtons.OK,
                       MessageBoxIconA.Error);

        try
        {
          if (stmt != null)
            stmt.Rollback();
        }
        catch (Exception eror)
        {
          Logs.Log(Logs.LogLevel.Error, eror);
          TorlafenMessageBox.Show(eror.Message,
                         LC.Localizer["Messages.SqlError"],
                         MessageBoxButtons.OK,
                         MessageBoxIconA.Error);
          return false;
        }

        return false;
      }
      catch (Exception error)
      {
        if (stmt != null)
        {
          stmt.Close();
          try
          {
            stmt.Rollback();
          }
          catch (Exception eror)
          {
            Logs.Log(Logs.LogLevel.Error, eror);
          }
        }

        Logs.Log(Logs.LogLevel.Error, error);

        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + error.Message,
                       LC.Localizer["Messages.SqlError"],
                       MessageBoxButtons.OK,
                       MessageBoxIconA.Error);
        return false;
      }

      return true;
    }
  }
}
