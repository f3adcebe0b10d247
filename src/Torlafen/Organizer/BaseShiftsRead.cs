/*
 * Loads the current shift rows of one entity into Shifts and resolves a display name for that
 * entity. ReadShifts records the entity id and type on this object and reads the rows inside a
 * transaction, keying each by order number and day of week. It then calls GetEntityName, which
 * either maps a special entity to a localized label or looks the name up in the table for its
 * entity type. SQL errors are logged, shown to the user and reported as false or as an empty name.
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

  public class BaseShiftsRead : BaseShifts
  {
    /// <summary>
    /// Returns true when the query and commit succeed. Only SqlException is caught, so any other
    /// exception leaves the method after the finally block closes the statement.
    /// </summary>
    public bool ReadShifts(int idEntity, EntityTypes entityType)
    {
      SqlStmt stmt = null;

      // These are set before the query runs, so they hold the new entity even when reading fails.
      EntityType = (SqlInt16)(short)entityType;
      IdScheduleEntity = idEntity;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.InitQuery();
        stmt.Append("SELECT a.idSchedule, a.idScheduleGroup, a.startHour, a.stopHour, a.breakTime, a.startDate, a.stopDate, ");
        stmt.Append("       a.recurrence, a.idScheduleTask, b.taskType, RTRIM(b.name), b.orderNumber, a.dayOfWeek ");
        stmt.Append("FROM ScheduleData a ");
        stmt.Append("JOIN RelEntityScheduleData c ON c.idSchedule = a.idSchedule ");
        stmt.Append("JOIN ScheduleTasks b ON b.idScheduleTask = a.idScheduleTask ");
        // Only rows with no stop date, a day of week from 0 to 6 and the Shift task type are read.
        // The GetXxx indexes below rely on the column positions in this SELECT, from 0 for
        // idSchedule to 12 for dayOfWeek.
        stmt.AppendFormat("WHERE c.idScheduleEntity = {0} AND c.entityType = {1} AND b.taskType = {2}", idEntity, (short)entityType, (short)DataTypes.ScheduleTaskType.Shift);
        stmt.Append("        AND a.stopDate IS NULL AND a.dayOfWeek between 0 AND 6 ");
        stmt.PrepareQueryAndBeginTransaction();
        stmt.Execute();

        while (stmt.Read())
        {
          // This is overwritten on every row, so it ends with the last row's group; with no rows
          // it keeps its earlier value.
          IdScheduleGroup = stmt.GetSqlInt32(1);
          int key = stmt.GetInt32(11);
          int dayId = stmt.GetInt8(12);
          // Column 11 is orderNumber, so a row with orderNumber 3 and dayOfWeek 1 is stored under
          // ShiftKey(3, 1).
          ShiftKey actKey = new ShiftKey(key, dayId);

          // Rows are added to whatever Shifts already holds; nothing in this method empties it
          // first.
          Shifts.Add(actKey, new BaseShiftData());
          Shifts[actKey].IdSchedule = stmt.GetSqlInt32(0);
          Shifts[actKey].IdScheduleTask = stmt.GetSqlInt32(8);
          Shifts[actKey].OrderNumber = stmt.GetSqlInt32(11);
          Shifts[actKey].Recurrence = stmt.GetSqlInt32(7);
          Shifts[actKey].StartDate = stmt.GetSqlDateTime(5);
          Shifts[actKey].StopDate = stmt.GetSqlDateTime(6);
          Shifts[actKey].StartHour = stmt.GetSqlDateTime(2);
          Shifts[actKey].StopHour = stmt.GetSqlDateTime(3);
          Shifts[actKey].BreakTime = stmt.GetSqlInt32(4);
          Shifts[actKey].TaskName = stmt.GetSqlString(10);
          Shifts[actKey].TaskType = stmt.GetSqlInt16(9);
          Shifts[actKey].DayOfWeek = (SqlByte)stmt.GetInt8(12);
        }

        stmt.Close();
        stmt.Commit();

        // The name is fetched only after the commit, so a failed read leaves EntityName as it was.
        EntityName = GetEntityName(idEntity, entityType);
      }
      catch (SqlException error)
      {
        if (stmt != null)
          stmt.Close();

        Logs.Log(Logs.LogLevel.Error, error);

        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + error.Message,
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
      finally
      {
        if (stmt != null)
          stmt.Close();
      }

      return true;
    }

    /// <summary>
    ///   Метод для возврата строкового представления объекта.
    /// </summary>
    /// <param name="obj">Объект</param>
    /// <returns>Строка.</returns>
    public string ToString(INullable obj)
    {
      // Testing IsNull first turns a null value into an empty string instead of the text the
      // SqlTypes give for null.
      if (obj.IsNull)
        return "";
      else
        return obj.ToString();
    }

    /// <summary>
    /// Returns the localized label for a special entity without a query, or otherwise the first
    /// name found for an owner, measure object or worker. No matching row, or a SQL error, yields
    /// an empty string.
    /// </summary>
    public string GetEntityName(int idEntity, EntityTypes entityType)
    {
      string entityName = "";

      if (entityType == EntityTypes.SpecEntity)
      {
        switch ((SpecialEntities)idEntity)
        {
          case SpecialEntities.AllCompany:
            entityName = LC.Localizer["Organizer.AllCompany"];
            break;
          case SpecialEntities.AllMObjets:
            entityName = LC.Localizer["Organizer.AllMObjects"];
            break;
          case SpecialEntities.AllUnits:
            entityName = LC.Localizer["Organizer.AllUnits"];
            break;
          case SpecialEntities.AllWorkers:
            entityName = LC.Localizer["Organizer.AllWorkers"];
            break;
          default:
            entityName = "";
            break;
        }
        return entityName;
      }

      SqlStmt stmt = null;

      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.InitQuery();
        switch (entityType)
        {
          case EntityTypes.Owner:
            stmt.Append("SELECT RTRIM(name) FROM Owners ");
            stmt.AppendFormat("WHERE idOwner = {0} ", idEntity);
            break;
          case EntityTypes.MObject:
            stmt.Append("SELECT RTRIM(name) FROM MeasureObjects ");
            stmt.AppendFormat("WHERE idMeasureObject = {0} ", idEntity);
            break;
          case EntityTypes.Worker:
      	    // The name is built from lastName, a space, then name from Persons, reached through
      	    // Workers on idUser.
      	    stmt.Append("SELECT (RTRIM(c.lastName) + ' ' + RTRIM(c.name)) AS name ");
      	    stmt.Append("FROM Workers b JOIN Persons c ON c.idUser = b.idUser ");
      	    stmt.AppendFormat("WHERE b.idUser = {0} ", idEntity);
            break;
        }

        stmt.PrepareQueryAndBeginTransaction();
        stmt.Execute();

        if (stmt.Read())
          entityName = stmt.GetString(0);

        stmt.Close();
        stmt.Commit();
      }
      catch (SqlException error)
      {
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.Error, error);

        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + error.Message,
                       LC.Localizer["Messages.SqlError"],
                       MessageBoxButtons.OK,
                       MessageBoxIconA.Error);
        return "";
      }
      finally
      {
        if (stmt != null)
          stmt.Close();
      }

      return entityName;
    }
  }
}
