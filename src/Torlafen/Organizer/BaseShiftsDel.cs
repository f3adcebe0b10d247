/*
 * Deletes a given set of shift rows and then calls openLastShifts for an entity, both in one
 * transaction on a single SqlStmt. Save takes the shifts from its data argument but the schedule
 * group from this object's GetScheduleGroup. The stop date it passes on is the first non-null
 * StartDate among those shifts. On any failure it logs the error, shows it to the user, attempts a
 * rollback and returns false.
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

  public class BaseShiftsDel : BaseShifts
  {
    /// <summary>
    /// Returns true only when every delete and the final procedure call succeed and the transaction
    /// commits.
    /// </summary>
    public bool Save(BaseShifts data, Entity actEntity)
    {
      SqlStmt stmt = null;
      int scheduleGroup = GetScheduleGroup();
      DateTime? tmpStopDate = null;

      // A schedule group equal to SqlStmt.NullInt ends the call with false before any database
      // work.
      if (scheduleGroup == SqlStmt.NullInt) return false;

      try
      {
        // The stop date is the StartDate of the first shift, in the order Shifts.Values yields
        // them, whose StartDate is not null; later shifts are not looked at.
        foreach (BaseShiftData actShift in data.Shifts.Values)
        {
          if (!actShift.StartDate.IsNull)
          {
            tmpStopDate = actShift.StartDate.Value;
            break;
          }
        }

        if (tmpStopDate == null)
        {
          // This is raised before the SqlStmt exists, so the general catch below only logs and
          // reports it while stmt is still null.
          throw new Exception("Incorect start date.");
        }

        stmt = new SqlStmt(AGS.SqlConn);
        stmt.BeginTransaction();
        stmt.Query = "EXEC delScheduleData @idSchedule ";
        stmt.AddParameter("@idSchedule", SqlDbType.Int);
        stmt.PrepareQuery();

        // One prepared statement is reused and only @idSchedule changes per shift. An empty Shifts
        // never reaches this loop, because the date check above throws first.
        foreach (BaseShiftData item in data.Shifts.Values)
        {
          stmt.SetValue("@idSchedule", item.IdSchedule);
          stmt.ExecuteNonQuery();
        }

        stmt.Reset();
        stmt.Query = "EXEC openLastShifts @idScheduleGroup, @idScheduleEntity, @entityType, @taskType, @stopDate ";
        stmt.AddParameter("@idScheduleGroup", SqlDbType.Int, (SqlInt32)scheduleGroup);
        stmt.AddParameter("@idScheduleEntity", SqlDbType.Int, (SqlInt32)actEntity.IdEntity);
        stmt.AddParameter("@entityType", SqlDbType.SmallInt, (SqlInt16)(short)actEntity.EntityType);
        stmt.AddParameter("@taskType", SqlDbType.SmallInt, (SqlInt16)(short)DataTypes.ScheduleTaskType.Shift);
        stmt.AddParameter("@stopDate", SqlDbType.DateTime, (DateTime)tmpStopDate);
        stmt.PrepareQuery();
        stmt.ExecuteNonQuery();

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
        // Unlike the SqlException branch, a failed rollback here is only logged and not shown.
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
