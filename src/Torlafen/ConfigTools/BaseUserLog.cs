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
  // журнала входа пользователей
  //-------------------------------------
  class BaseUserLog : System.IDisposable
  {
    System.Data.DataSet    mDataSet;
    System.Data.DataTable  mDataTable;
    /// <summary>
    /// These three fields keep their default values until the first successful ReadData. Later they
    /// are updated only when a read succeeds.
    /// </summary>
    DateTime               mStart;
    DateTime               mStop;
    int                    mIdWorker;

    //-------------------
    //  конструктор
    //-------------------
    public BaseUserLog()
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

    public DateTime Start
    {
      get
      {
        return mStart;
      }
    }

    public DateTime Stop
    {
      get
      {
        return mStop;
      }
    }

    public int IdWorker
    {
      get
      {
        return mIdWorker;
      }
    }

    public bool ReadData(System.DateTime start, System.DateTime stop, int idWorker)
    {
      DBTools.SqlStmt stmt = null;
      try
      {
        stmt = new SqlStmt(AGS.SqlConn);
        
        stmt.InitQuery();
        // -1 selects summary mode: one row per user, owner, worker name, owner name and appType
        // combination.
        if (idWorker == -1)
        {
          // LoginTime is the total of login-to-logout seconds within the group, and loginCnt is
          // the number of sessions. For example, sessions 09:00–10:00 and 13:00–13:30 give
          // LoginTime 5400, loginCnt 2, login 09:00 and logout 13:30.
          stmt.Append("   SELECT p.idUser, (RTRIM(p.lastName) +' '+ RTRIM(p.name)) as worker, MIN(ul.login) as login, MAX(ul.logout) as logout, ");
          stmt.Append("          SUM(DATEDIFF(second, ul.login, ul.logout)) AS LoginTime, COUNT(*) as loginCnt, w.idOwner, o.name AS ownerName, ");
          // This counts the user's distinct non-null bradezaVersion values with a login in the
          // interval, across all appTypes and including sessions without a logout. TopOneVersion
          // below picks one of these values; with no ORDER BY, which one is not fixed.
          stmt.Append("   \t   (select count(*) ");
          stmt.Append("          from ");
          stmt.Append("          ( ");
          stmt.Append("           SELECT ull.bradezaVersion from UserLog ull ");
          stmt.Append("           where ull.bradezaVersion is not null and ull.iduser = p.idUser ");
          stmt.Append("          and ull.login BETWEEN @start and @stop ");
          stmt.Append("           group by ull.bradeZaVersion ");
          stmt.Append("          ) src1) as DiffrentVersionsCount, ");
          stmt.Append("         (  SELECT top 1 ull.bradezaVersion from UserLog ull ");
          stmt.Append("            where ull.bradezaVersion is not null and ull.iduser = p.idUser ");
          stmt.Append("            and ull.login BETWEEN @start and @stop ");
          stmt.Append("            group by ull.bradeZaVersion ");
          stmt.Append("         ) as TopOneVersion, ");
          stmt.Append("     ul.appType ");
          stmt.Append("     ");
          stmt.Append("     FROM UserLog ul ");
          // The inner joins drop log rows whose user has no Persons or Workers row. The owner join
          // is outer, so ownerName may be NULL.
          stmt.Append("     JOIN Persons p ON (p.idUser = ul.idUser) ");
          stmt.Append("   JOIN Workers w ON (w.idUser = ul.idUser) ");
          stmt.Append("   LEFT OUTER JOIN  Owners o ON (o.idOwner = w.idOwner) ");
          stmt.Append("    WHERE ul.login BETWEEN @start and @stop ");
          // Summary mode counts only closed sessions. The detail query below has no such filter
          // and also returns sessions whose logout is NULL.
          stmt.Append("      AND logout IS NOT NULL ");
          stmt.Append("    GROUP BY p.idUser, w.idOwner, (RTRIM(p.lastName) +' '+ RTRIM(p.name)), o.name, ul.appType ");
          stmt.Append("    ORDER BY (RTRIM(p.lastName) +' '+ RTRIM(p.name)), p.idUser ");
        }
        else
        {
          stmt.Append("  SELECT (RTRIM(p.lastName) +' '+ RTRIM(p.name)) as worker, login, logout, w.idOwner, o.name AS ownerName, ul.bradeZaVersion, ul.appType ");
          stmt.Append("    FROM UserLog ul   ");
          stmt.Append("    JOIN Persons p ON (p.idUser = ul.idUser)   ");
          stmt.Append(" \tJOIN Workers w ON (w.idUser = ul.idUser) ");
          stmt.Append("    LEFT OUTER JOIN  Owners o ON (o.idOwner = w.idOwner) ");
          stmt.Append("   WHERE ul.login BETWEEN @start and @stop   ");
          // Detail mode returns every session of this one user in the interval, ordered by login
          // time.
          stmt.Append("     AND p.idUser = @idWorker   ");
          stmt.Append("   ORDER BY ul.login  ");
          stmt.AddParameter("@idWorker", SqlDbType.Int, idWorker);
        }        
        
        stmt.AddParameter("@start",    SqlDbType.DateTime, start);
        stmt.AddParameter("@stop",     SqlDbType.DateTime, stop);
        stmt.PrepareQuery();
        var reader = stmt.Execute(CommandBehavior.Default);
        // Reset drops both rows and columns. Without it, switching between the two modes would
        // merge two different column sets into one table.
        mDataTable.Reset();
        mDataTable.Load(reader);
        stmt.Close();
        
        // These values are stored only after the load succeeds, so the properties always describe
        // the rows now in the table.
        mStart = start;
        mStop  = stop;
        mIdWorker = idWorker;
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
