/*
 * Writes a new note for one fuel change row through the application's SQL connection and reports
 * success as a bool.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.UserReports
{
  /// <summary>
  /// The note of a fuel change (FuelChanges.description) that the TANK_GS fuel-note editor writes and
  /// the report reads back.
  /// </summary>
  public static class BaseFuelDesc
  {
    public static bool ModDescription(int idFuelChange, string desc)
    {
      // Declared outside try so catch and finally can reach it; finally hands the connection back
      // to the connection manager on every path.
      SqlConnection cnnt = null;
      try
      {
        cnnt = AGS.SqlConn;
        if (cnnt == null)
          return false;

        SqlCommand cmd = cnnt.CreateCommand();
        cmd.CommandText = "UPDATE FuelChanges SET description = @description WHERE idFuelChange = @idFuelChange";
        cmd.Parameters.Add("@idFuelChange", SqlDbType.Int).Value = idFuelChange;
        // A null note is stored as database NULL.
        cmd.Parameters.Add("@description", SqlDbType.NVarChar, 256).Value = (object)desc ?? DBNull.Value;

        // The affected row count is not checked, so an id that matches no row still returns true.
        cmd.ExecuteNonQuery();
        return true;
      }
      catch (SqlException ex)
      {
        if (cnnt != null)
          cnnt.Close();
        // SQL errors are logged, shown to the user and end in false; other exceptions are not
        // caught here.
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
