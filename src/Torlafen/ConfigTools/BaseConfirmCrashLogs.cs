/*
 * Loads crash-alarm confirmations whose start time falls in a given interval into a DataTable held
 * inside a private DataSet. Create the object, call ReadData, then read the rows through the
 * DataTable property, and call Dispose when finished. An SQL error is logged and shown to the
 * user, and ReadData returns false. Rows from an earlier call are not cleared before new rows are
 * loaded.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.Kernel;
using FentaTo;
using Guid = System.Guid;
using Logs=FentaTo.Log.Logs;


namespace Torlafen.ConfigTools
{
  //-------------------------------------
  // базовый класс для чтения
  // подтверждений аварий
  //-------------------------------------
  class BaseConfirmCrashLogs : System.IDisposable
  {
    /// <summary>
    /// Created in the constructor together with mDataTable, which is the set's only table.
    /// </summary>
    System.Data.DataSet    mDataSet;
    System.Data.DataTable  mDataTable;

    //-------------------
    //  конструктор
    //-------------------
    public BaseConfirmCrashLogs()
    {
      mDataSet      = new System.Data.DataSet();
      mDataTable    = new System.Data.DataTable();

      ((System.ComponentModel.ISupportInitialize)mDataTable).BeginInit();

      mDataTable.TableName = "mDataTable";

      mDataSet.Tables.AddRange(new System.Data.DataTable[] { mDataTable });

      ((System.ComponentModel.ISupportInitialize)mDataTable).EndInit();
    }

    //---------------------
    //  освобождение ресурсов
    //---------------------
    public void Dispose()
    {
      mDataTable.Dispose();
      mDataSet.Dispose();
    }


    //-------------------
    //  свойства
    //-------------------

    public System.Data.DataTable DataTable
    {
      get
      {
        return mDataTable;
      }
    }

    /// <summary>
    /// BETWEEN includes both ends of the interval. The left outer joins keep confirmations whose
    /// user or measure object has no matching row; userName or name is then NULL. Rows come back
    /// ordered by timeStart.
    /// </summary>
    public bool ReadData(System.DateTime start, System.DateTime stop)
    {
      DBTools.SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        
        stmt.InitQuery();
        stmt.Append(" SELECT cr.idMeasureObject, cr.idUser, cr.timeStart, cr.confirmTime, u.userName, mo.name ");
        stmt.Append(" FROM CrashAlarmConfirms cr ");
        stmt.Append(" Left outer join Users u on (cr.idUser = u.idUser) ");
        stmt.Append(" Left outer join MeasureObjects mo on (cr.idMeasureObject = mo.idMeasureObject) ");
        stmt.Append(" WHERE cr.timeStart BETWEEN @start and @stop ");
        stmt.Append("  ORDER BY cr.timeStart");
        
        stmt.AddParameter("@start",  SqlDbType.DateTime, start);
        stmt.AddParameter("@stop", SqlDbType.DateTime, stop);
        
        stmt.PrepareQuery();
        // Load does not clear the table first, so rows already in it from a previous call stay
        // next to the new ones.
        mDataTable.Load(stmt.Execute(CommandBehavior.Default));
        stmt.Close();
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        // Only SqlException is caught here. Any other exception propagates, and the finally block
        // still closes the statement.
        if (stmt != null)
          stmt.Close();
        Logs.Log(Logs.LogLevel.FatalError, ex);
        TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + ex.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        return false;
      }
      finally
      {
        if (stmt != null) stmt.Close();
      }

      return true;
    }
  }
}
