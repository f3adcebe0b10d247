/*
 * Loads a single FMSyncCounter row by its key into the fields inherited from BaseSyncCounter. The
 * SELECT is built with Append. The key parameter is declared without a value and set by position
 * after PrepareQuery, and the row is then copied column by column. SQL errors are logged, shown to
 * the user and returned as false.
 */
using System.Windows.Forms;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;


using FentaTo.Log;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.FleetMgr
{
      public class BaseSyncCounterRead : BaseSyncCounter
      {
            //****************************************************************
            // Read
            //****************************************************************	
            public bool Read(int idSyncCounter)
            {
                  // The key is stored before the query, so it holds the requested id even when the
                  // read fails or finds no row.
                  IdSyncCounter = (SqlInt32)idSyncCounter;
                  SqlStmt sqlStmt = null;
                  try
                  {
                        sqlStmt = new SqlStmt(AGS.SqlConn);
                        sqlStmt.InitQuery();
                        sqlStmt.Append("SELECT readTime, idMeasureObject, counterF, writeTime, idUser, idSyncType, idCounterType ");
                        sqlStmt.Append("FROM FMSyncCounter ");
                        sqlStmt.Append("WHERE idSyncCounter = @idSyncCounter ");

                        sqlStmt.AddParameter("@idSyncCounter", SqlDbType.Int);

                        sqlStmt.PrepareQuery();
                        // The value is set by position 0, matching the only declared parameter.
                        sqlStmt.SetValue(0, idSyncCounter);
                        sqlStmt.Execute();
                        // When no row matches, the other fields keep whatever they held before and
                        // the method still returns true. A true result alone therefore does not
                        // prove that the row exists.
                        if (sqlStmt.Read())
                        {
                              // The column indexes follow the SELECT list, not the field order of
                              // BaseSyncCounter: readTime is 0 and idMeasureObject is 1, unlike
                              // GetList, where index 0 is the key.
                              ReadTime = sqlStmt.GetSqlDateTime(0);
                              IdMeasureObject = sqlStmt.GetSqlInt32(1);
                              Counter = sqlStmt.GetSqlDouble(2);
                              WriteTime = sqlStmt.GetSqlDateTime(3);
                              IdUser = sqlStmt.GetSqlInt32(4);
                              IdSyncType = sqlStmt.GetSqlInt32(5);
                              IdCounterType = sqlStmt.GetSqlInt32(6);
                        }
                        sqlStmt.Close();
                  }
                  catch (SqlException sqlException)
                  {
                        // finally closes the statement again after this.
                        if (sqlStmt != null)
                              sqlStmt.Close();
                        Logs.Log(Logs.LogLevel.Error, sqlException);
                        TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + sqlException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                        return false;
                  }
                  finally
                  {
                        if (sqlStmt != null)
                              sqlStmt.Close(); 
                  }
                  return true;
            }
      }
}
