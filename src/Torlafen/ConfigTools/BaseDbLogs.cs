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
  // журнала изменений данных
  //-------------------------------------
  class BaseDbLogs : System.IDisposable
  {
    System.Data.DataSet    mDataSet;
    System.Data.DataTable  mDataTable;

    //-------------------
    //  конструктор
    //-------------------
    public BaseDbLogs()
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

    public bool ReadData(System.DateTime start, System.DateTime stop, 
                         System.Nullable<int> idCF, System.Nullable<int> idRec)
    {
      DBTools.SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        
        stmt.InitQuery();
        stmt.Append(" SELECT a.date, a.idTable, a.idRec, a.operation, a.currUser, b.idUser ");
        // Names are compared after RTRIM, so trailing spaces on either side don't prevent a match.
        // An entry whose currUser matches no user gets a NULL idUser. If two users share a trimmed
        // name, the entry appears once for each of them.
        stmt.Append("   FROM Logs a LEFT OUTER JOIN Users b ON RTRIM(a.currUser) = RTRIM(b.userName) ");
        stmt.Append("  WHERE a.date BETWEEN @start and @stop ");                                 
        // Each optional WHERE clause is paired with an AddParameter call below under the same
        // condition. The two checks must stay identical, or the query will reference an undeclared
        // parameter or carry an unused one.
        if (idCF.HasValue && (idCF.Value != 0))
          stmt.Append("   AND a.idTable = @idTable ");
        if (idRec.HasValue)
          stmt.Append(  "   AND a.idRec = @idRec ");
        stmt.Append( "  ORDER BY a.date");
        
        stmt.AddParameter("@start",  SqlDbType.DateTime, start);
        stmt.AddParameter("@stop",   SqlDbType.DateTime, stop);
        if (idCF.HasValue && (idCF.Value != 0))
          stmt.AddParameter("@idTable", SqlDbType.Int, idCF.Value);
        if (idRec.HasValue)
          stmt.AddParameter("@idRec", SqlDbType.Int, idRec.Value);

        stmt.PrepareQuery();
        // Rows are appended to the table's existing contents, because the table is not reset
        // before loading.
        mDataTable.Load(stmt.Execute(CommandBehavior.Default));
        stmt.Close();
      }
      catch (System.Data.SqlClient.SqlException ex)
      {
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
