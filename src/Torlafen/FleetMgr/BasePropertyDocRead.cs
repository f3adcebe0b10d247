/*
 * Loads one property document row from FMPropertyDoc into the inherited fields of a
 * BasePropertyDoc. Read sets the id, runs a parameterized SELECT, and copies the fifteen columns
 * by position. On a SqlException it logs, shows a localized read error and returns false.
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
    	//****************************************************************
	// Read
	//****************************************************************	
	public class BasePropertyDocRead: BasePropertyDoc
	{
		public  bool Read(int idPropertyDoc)
		{
			IdPropertyDoc = idPropertyDoc; 
            SqlStmt sqlStmt = null;
			try
			{
				sqlStmt = new SqlStmt(AGS.SqlConn);
				sqlStmt.InitQuery();
				// RTRIM removes trailing spaces from the text columns before they reach the string
				// fields.
				sqlStmt.Append("SELECT dateCreate, docNr, RTRIM(docNrTxt), RTRIM(place), date, docType, idSupervisor, ");
                sqlStmt.Append("       idWorker, idMeasureObject, prevPropertyDoc, RTRIM(info), meter, dateModif, fuelLevel, ");
                sqlStmt.Append("       idMpk ");
                sqlStmt.Append("FROM FMPropertyDoc ");
				sqlStmt.Append("WHERE idPropertyDoc = @idPropertyDoc ");
                sqlStmt.AddParameter("@idPropertyDoc", SqlDbType.Int);
                sqlStmt.PrepareQuery();
                // Position 0 is the only parameter added above, @idPropertyDoc.
                sqlStmt.SetValue(0, idPropertyDoc);
				sqlStmt.Execute();
				// If no row matches, the fields keep their previous values and Read still returns
				// true, so true does not prove the document exists.
				if (sqlStmt.Read())
				{
                    // Getter indexes follow the SELECT column order; adding or reordering a column
                    // means shifting every index after it.
                    DateCreate = sqlStmt.GetSqlDateTime(0);
                    DocNr = sqlStmt.GetSqlInt32(1);
                    DocNrTxt = sqlStmt.GetSqlString(2);
                    Place = sqlStmt.GetSqlString(3);
                    Date = sqlStmt.GetSqlDateTime(4);
                    DocType = sqlStmt.GetSqlInt16(5);
                    IdSupervisor = sqlStmt.GetSqlInt32(6);
                    IdWorker = sqlStmt.GetSqlInt32(7);
                    IdMeasureObject = sqlStmt.GetSqlInt32(8);
                    PrevPropertyDoc = sqlStmt.GetSqlInt32(9);
                    Info = sqlStmt.GetSqlString(10);
                    Meter = sqlStmt.GetSqlSingle(11);
                    DateModif = sqlStmt.GetSqlDateTime(12);
                    FuelLevel = sqlStmt.GetSqlSingle(13);
                    IdMpk = sqlStmt.GetSqlInt32(14);
				}
				sqlStmt.Close();
			}
			catch(SqlException sqlException)
			{
				if (sqlStmt != null)
					sqlStmt.Close();
				Logs.Log(Logs.LogLevel.Error, sqlException);
                TorlafenMessageBox.Show (LC.Localizer["Messages.DbReadError"] + sqlException.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
            finally
            {
                if(sqlStmt!=null)
                    sqlStmt.Close();    
            }            
			return true;
		} 
	}
}
