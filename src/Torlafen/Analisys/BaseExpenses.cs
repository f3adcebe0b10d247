/*
 * Writes vehicle expense records to the database through stored procedures: it adds, deletes or
 * fully updates an expense together with its tag relation, or updates only its info text. The
 * three transactional methods open a SqlStmt on AGS.SqlConn, start a transaction, run one to three
 * procedure calls and commit. On SqlException they log the error, show a localized message box,
 * try a rollback and return false. Other exception types propagate after the finally block closes
 * the statement. The info-only update uses a plain SqlCommand on the shared connection without a
 * transaction and hands the connection back through AGS.SqlConnMgr.Unlock.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.Analisys
{
  public static class BaseExpenses
  {
    /// <summary>
    /// Inserts item and links it to at most one tag. On success the new id is written back into
    /// item.IdExpense and true is returned. On SqlException nothing is committed, the user is shown
    /// the error and false is returned.
    /// </summary>
    public static bool AddExpense(CostItem item)
    {
      SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.BeginTransaction();
        stmt.CommandType = CommandType.StoredProcedure;
        stmt.Query = "addFMVehicleExpenses";
        // Declared as the procedure's return value, not an input: after execution it carries the
        // id of the new expense row, which is read back below.
        stmt.AddParameter("@idExpense", SqlDbType.Int, ParameterDirection.ReturnValue);
        stmt.AddParameter("@idVehicle", SqlDbType.Int, item.IdVehicle);
        stmt.AddParameter("@idEType", SqlDbType.Int, item.IdEType);
        // The date is stored in UTC, so a local time of 14:00 at UTC+2 is saved as 12:00.
        stmt.AddParameter("@date", SqlDbType.DateTime, item.Date.ToUniversalTime());
        stmt.AddParameter("@value", SqlDbType.Real, item.Quantity);
        // Only expense type 1 sends a unit id; every other type sends SQL NULL for @idJM.
        if (item.IdEType == 1)
          stmt.AddParameter("@idJM", SqlDbType.Int, 4); // 4 l
        else
          stmt.AddParameter("@idJM", SqlDbType.Int, SqlInt32.Null);

        // A missing cost is sent as SQL NULL rather than zero, so an expense without a cost stays
        // distinct from one costing 0.
        if (item.Cost.HasValue)
          stmt.AddParameter("@cost", SqlDbType.Decimal, item.Cost.Value);
        else
          stmt.AddParameter("@cost", SqlDbType.Decimal, SqlDecimal.Null);

        // Type-specific extra parameters are stored as XML produced by CostItem.GetInfoXml.
        stmt.AddParameter("@info", SqlDbType.Xml, item.GetInfoXml());
        if (item.idWorker.HasValue)
          stmt.AddParameter("@idWorker", SqlDbType.Int, item.idWorker.Value);
        else
          stmt.AddParameter("@idWorker", SqlDbType.Int, SqlInt32.Null);
        stmt.PrepareQuery();

        int idExpense = stmt.ExecuteNonQuery();
        // The new id has to be read before the tag step, because the tag relation is inserted with
        // it.
        item.IdExpense = (int)stmt.GetValue("@idExpense");

        // A tag id of 0 or less means the expense is untagged, so no relation row is written.
        if (item.IdExpenseTag > 0)
        {
          //relacja z tagami
          stmt.ClearParams();
          stmt.CommandType = CommandType.StoredProcedure;
          stmt.Query = "addRelExpenseTags";
          stmt.AddParameter("@idExpense", SqlDbType.Int, item.IdExpense);
          stmt.AddParameter("@idExpenseTag", SqlDbType.Int, item.IdExpenseTag);
          stmt.PrepareQuery();
          stmt.ExecuteNonQuery();
        }

        stmt.Close();
        stmt.Commit();
        stmt = null;
        return true;
      }
      catch (SqlException ex)
      {
        if (stmt != null) stmt.Close();
        Logs.Log(Logs.LogLevel.Error, ex);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"],
            MessageBoxButtons.OK, MessageBoxIconA.Error);
        try
        {
          // If the rollback itself fails, that failure is logged and shown separately, and the
          // method still returns false.
          if (stmt != null) stmt.Rollback();
        }
        catch (Exception eRoll)
        {
          Logs.Log(Logs.LogLevel.Error, eRoll);
          TorlafenMessageBox.Show(eRoll.Message, LC.Localizer["Messages.SqlError"],
              MessageBoxButtons.OK, MessageBoxIconA.Error);
        }
        return false;
      }
      finally
      {
        if (stmt != null) stmt.Close();
      }
    }

    /// <summary>
    /// Deletes one expense and its tag relations in a single transaction, removing the relations
    /// first and then the expense row. Returns false on SqlException.
    /// </summary>
    public static bool DelExpens(int idExpens)
    {
      SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.BeginTransaction();
        stmt.CommandType = CommandType.StoredProcedure;
        stmt.Query = "delRelExpenseTags";
        stmt.AddParameter("@idExpense", SqlDbType.Int, idExpens);
        stmt.PrepareQuery();
        stmt.ExecuteNonQuery();
        // Parameters are not cleared before switching procedures, so the same @idExpense value is
        // passed to delFMVehicleExpenses.
        stmt.Query = "delFMVehicleExpenses";
        stmt.PrepareQuery();
        stmt.ExecuteNonQuery();

        stmt.Close();
        stmt.Commit();
        return true;
      }
      catch (SqlException ex)
      {
        if (stmt != null) stmt.Close();
        Logs.Log(Logs.LogLevel.Error, ex);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"],
            MessageBoxButtons.OK, MessageBoxIconA.Error);
        try
        {
          if (stmt != null) stmt.Rollback();
        }
        catch (Exception eRoll)
        {
          Logs.Log(Logs.LogLevel.Error, eRoll);
          TorlafenMessageBox.Show(eRoll.Message, LC.Localizer["Messages.SqlError"],
              MessageBoxButtons.OK, MessageBoxIconA.Error);
        }
        return false;
      }
      finally
      {
        if (stmt != null) stmt.Close();
      }
    }

    /// <summary>
    /// Overwrites every stored field of the expense identified by item.IdExpense, then replaces its
    /// tag relations. All existing relations are deleted and, if IdExpenseTag is positive, one new
    /// relation is added. An edited item with IdExpenseTag 0 therefore loses its tag.
    /// </summary>
    public static bool ModExpense(CostItem item)
    {
      SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        stmt.BeginTransaction();
        stmt.CommandType = CommandType.StoredProcedure;
        stmt.Query = "modFMVehicleExpenses";
        stmt.AddParameter("@idExpense", SqlDbType.Int, item.IdExpense);
        stmt.AddParameter("@idVehicle", SqlDbType.Int, item.IdVehicle);
        stmt.AddParameter("@idEType", SqlDbType.Int, item.IdEType);
        stmt.AddParameter("@date", SqlDbType.DateTime, item.Date.ToUniversalTime());
        stmt.AddParameter("@value", SqlDbType.Real, item.Quantity);
        if (item.IdEType == 1)
          stmt.AddParameter("@idJM", SqlDbType.Int, 4); // 4 l
        else
          stmt.AddParameter("@idJM", SqlDbType.Int, SqlInt32.Null);

        if (item.Cost.HasValue)
          stmt.AddParameter("@cost", SqlDbType.Decimal, item.Cost.Value);
        else
          stmt.AddParameter("@cost", SqlDbType.Decimal, SqlDecimal.Null);

        stmt.AddParameter("@info", SqlDbType.Xml, item.GetInfoXml());
        if (item.idWorker.HasValue)
          stmt.AddParameter("@idWorker", SqlDbType.Int, item.idWorker.Value);
        else
          stmt.AddParameter("@idWorker", SqlDbType.Int, SqlInt32.Null);
        stmt.PrepareQuery();

        int retVal = stmt.ExecuteNonQuery();

        //stare org z tagami
        stmt.ClearParams();
        stmt.Query = "delRelExpenseTags";
        stmt.AddParameter("@idExpense", SqlDbType.Int, item.IdExpense);
        stmt.PrepareQuery();
        retVal = stmt.ExecuteNonQuery();
        //tag
        if (item.IdExpenseTag > 0)
        {
          stmt.ClearParams();
          stmt.Query = "addRelExpenseTags";
          stmt.AddParameter("@idExpense", SqlDbType.Int, item.IdExpense);
          stmt.AddParameter("@idExpenseTag", SqlDbType.Int, item.IdExpenseTag);
          stmt.PrepareQuery();
          retVal = stmt.ExecuteNonQuery();
        }

        stmt.Close();
        stmt.Commit();
        return true;

      }
      catch (SqlException ex)
      {
        if (stmt != null) stmt.Close();
        Logs.Log(Logs.LogLevel.Error, ex);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"],
            MessageBoxButtons.OK, MessageBoxIconA.Error);
        try
        {
          if (stmt != null) stmt.Rollback();
        }
        catch (Exception eRoll)
        {
          Logs.Log(Logs.LogLevel.Error, eRoll);
          TorlafenMessageBox.Show(eRoll.Message, LC.Localizer["Messages.SqlError"],
              MessageBoxButtons.OK, MessageBoxIconA.Error);
        }
        return false;
      }
      finally
      {
        if (stmt != null) stmt.Close();
      }
    }


    /// <summary>
    /// Updates only the info text of one expense, passing desc as NVarChar, on the shared
    /// connection and outside any transaction. Returns false when no connection is available or a
    /// SqlException occurs. In every case the finally block passes the connection, possibly null,
    /// to SqlConnMgr.Unlock.
    /// </summary>
    public static bool ModExpense(int idExpense, string desc)
    {
      SqlConnection cnnt = null;
      try
      {
        cnnt = AGS.SqlConn;
        if (cnnt == null)
          return false;

        SqlCommand cmd = cnnt.CreateCommand();
        cmd.CommandType = CommandType.StoredProcedure;
        cmd.CommandText = "modFMVehicleExpensesInfo";
        cmd.Parameters.Add("@idExpense", SqlDbType.Int).Value = idExpense;
        cmd.Parameters.Add("@info", SqlDbType.NVarChar).Value = desc;

        cmd.ExecuteNonQuery();
        return true;

      }
      catch (SqlException ex)
      {
        if (cnnt != null) cnnt.Close();
        Logs.Log(Logs.LogLevel.Error, ex);
        TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message, LC.Localizer["Messages.SqlError"],
            MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }
      finally
      {
        AGS.SqlConnMgr.Unlock(cnnt);
      }
    }
  }
}
