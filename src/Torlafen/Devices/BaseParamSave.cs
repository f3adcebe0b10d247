/*
 * Creates a measurement parameter and its optional conditions in one database transaction. Save
 * calls the addParameter stored procedure to get the new parameter id and records the creation
 * time in the XML configuration. It then inserts an event condition for each of AggregBinary,
 * AggregAnalog and AggregPosition that is set, and a fuel aggregation when AggregFuel is set. A
 * SqlException at any step rolls back the whole transaction, including the parameter insert.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Devices;
using Torlafen.LangTools;
using Torlafen.Utils;
using FentaTo.Log;


namespace Torlafen.Devices
{
	public class BaseParamSave : BaseParameter
	{
		/// <summary>
		/// moID is the measure object the parameter belongs to. Returns the new parameter id on
		/// success and SqlStmt.NullInt after a SqlException; other exceptions reach the caller.
		/// </summary>
		public int Save( int moID )
		{
			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt( AGS.SqlConn );
				sql.BeginTransaction();
				sql.CommandType = CommandType.StoredProcedure;
				sql.Query = "addParameter";
				// Declared as the procedure's return value; read back below, it is the id of the
				// inserted parameter, and every later statement uses it.
				sql.AddParameter( "@idParameter", SqlDbType.Int, ParameterDirection.ReturnValue );
				sql.AddParameter( "@idMeasureObject", SqlDbType.Int, ( SqlInt32 ) moID );
				sql.AddParameter( "@idParamType", SqlDbType.Int, IdParamType );
				sql.AddParameter( "@name", SqlDbType.NChar, SqlStmt.LongNameLen, ParamName );
				sql.AddParameter( "@idJM", SqlDbType.Int, IdJM );
				sql.AddParameter( "@idSensor", SqlDbType.Int, IdSensor );
				sql.AddParameter( "@idParamSubtype", SqlDbType.Int, IdParamSubtype );
				sql.PrepareQuery();
				sql.ExecuteNonQuery();
				IdParameter = ( SqlInt32 ) ( int ) sql.GetValue( "@IdParameter" );
				// Reset is called between the statements that share this SqlStmt and its
				// transaction. After it, the creation time is stored in AGS.Config under the
				// current database name and parameter id, using local DateTime.Now; that config
				// write is not part of the SQL transaction.
				sql.Reset();

				// Save parameter creation time.
				string path = string.Format( "/Main/AddParamsTime/{0}/Param{1} ", AGS.CurrentDBName, IdParameter );
				( ( XMLDocSupport ) AGS.Config ).PutValue( path, DateTime.Now );

				// Add condition binary.
				if ( AggregBinary != null )
				{
					// Same values as AggregationBinary.AddAggreg, 1 or 0 with sign Equal, but sent
					// inside this transaction instead of a separate one.
					SqlDecimal condValue = new SqlDecimal( AggregBinary.Value ? 1m : 0m );

					sql.Query = "EXEC addEventCondition @idParam, @idAggregateValue, @idSign, @start, @value " ;
					sql.AddParameter( "@idParam", SqlDbType.Int, IdParameter );
					sql.AddParameter( "@idAggregateValue", SqlDbType.Int, AggregBinary.IdAggregateValue );
					sql.AddParameter( "@idSign", SqlDbType.TinyInt, BoolSign.Equal );
					sql.AddParameter( "@start", SqlDbType.DateTime, AGS.Servers.Now.ToUniversalTime() );
					sql.AddParameter( "@value", SqlDbType.Decimal, 15, 3, condValue );
					sql.PrepareQuery();
					sql.ExecuteNonQuery();
					sql.Reset();
				}

				// Add condition analog.
				if ( AggregAnalog != null )
				{
					// The double goes straight into SqlDecimal here, whereas AggregationAnalog
					// converts it through decimal first.
					SqlDecimal condValue = new SqlDecimal( AggregAnalog.Value );

					sql.Query = "EXEC addEventCondition @idParam, @idAggregateValue, @idSign, @start, @value " ;
					sql.AddParameter( "@idParam", SqlDbType.Int, IdParameter );
					sql.AddParameter( "@idAggregateValue", SqlDbType.Int, AggregAnalog.IdAggregateValue );
					sql.AddParameter( "@idSign", SqlDbType.TinyInt, AggregAnalog.IdSign );
					sql.AddParameter( "@start", SqlDbType.DateTime, AGS.Servers.Now.ToUniversalTime() );
					sql.AddParameter( "@value", SqlDbType.Decimal, 15, 3, condValue );
					sql.PrepareQuery();
					sql.ExecuteNonQuery();
					sql.Reset();
				}

				// Add condition position.
				if ( AggregPosition != null )
				{
					// IdArea must not be Null; its Value property would throw
					// SqlNullValueException, which the SqlException handler does not catch.
					SqlDecimal condValue = new SqlDecimal( AggregPosition.IdArea.Value );

					sql.Query = "EXEC addEventCondition @idParam, @idAggregateValue, @idSign, @start, @value " ;
					sql.AddParameter( "@idParam", SqlDbType.Int, IdParameter );
					sql.AddParameter( "@idAggregateValue", SqlDbType.Int, AggregPosition.IdAggregateValue );
					sql.AddParameter( "@idSign", SqlDbType.TinyInt, AggregPosition.IdSign );
					sql.AddParameter( "@start", SqlDbType.DateTime, AGS.Servers.Now.ToUniversalTime() );
					sql.AddParameter( "@value", SqlDbType.Decimal, 15, 3, condValue );
					sql.PrepareQuery();
					sql.ExecuteNonQuery();
					sql.Reset();
				}

				// Add fuel aggregation.
				if ( AggregFuel != null )
				{
					// The fuel aggregation passes its settings as XML, sized to the string length,
					// with the aggregation type fixed to 1.
					sql.Query = "EXEC addFuelAgregation @idParam, @idAgregationType, @params, @start, @idAggregationValue " ;
					sql.AddParameter( "@idParam", SqlDbType.Int, IdParameter );
					sql.AddParameter( "@idAgregationType", SqlDbType.TinyInt, ( SqlByte ) ( byte ) 1 );
					sql.AddParameter( "@params", SqlDbType.Xml, AggregFuel.ParamsXml.Length, AggregFuel.ParamsXml );
					sql.AddParameter( "@start", SqlDbType.DateTime, AGS.Servers.Now.ToUniversalTime() );
					sql.AddParameter( "@idAggregationValue", SqlDbType.Int, AggregFuel.IdAggValue );
					sql.PrepareQuery();
					sql.ExecuteNonQuery();
					sql.Reset();
				}
				sql.Close();
				sql.Commit();
			}
			catch ( System.Data.SqlClient.SqlException e )
			{
				// On failure: close, roll back and return SqlStmt.NullInt; if the rollback throws,
				// its error replaces the original one in the log and the message box.
				if (sql != null)
					sql.Close();
				try
				{
					if (sql != null)
						sql.Rollback();
				}
				catch ( Exception re )
				{
					Logs.Log( Logs.LogLevel.Warning, re );
					TorlafenMessageBox.Show( re.Message, LC.Localizer[ "Messages.SqlError" ], MessageBoxButtons.OK, MessageBoxIconA.Error );
					return SqlStmt.NullInt;
				}
				Logs.Log( Logs.LogLevel.Warning, e );
				TorlafenMessageBox.Show( LC.Localizer[ "Messages.DbSaveError" ] + e.Message, LC.Localizer[ "Messages.SqlError" ], MessageBoxButtons.OK, MessageBoxIconA.Error );
				return SqlStmt.NullInt;
			}
			return ( int ) IdParameter;
		}
	}
}
