/*
 * Reads and writes the event condition attached to a measurement parameter, in three variants:
 * AggregationBinary stores a true/false value, AggregationAnalog a number with a comparison sign,
 * and AggregationPosition an area id with a sign. Each class holds the condition in public fields.
 * Read fills those fields from the active EventConditions row. AddAggreg sends them to
 * addEventCondition for a parameter, and ModAggreg sends them to addNextEventCondition for an
 * existing condition. Every method opens its own SqlStmt on AGS.SqlConn inside a transaction; on a
 * SqlException it rolls back, logs, shows a message box and returns a failure value instead of
 * throwing.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using FentaTo.Log;


namespace Torlafen.Devices
{


	/// <summary>
	/// Condition whose value is a boolean; in the database it is stored as the decimal 1 or 0 and
	/// always compared with BoolSign.Equal.
	/// </summary>
	public class AggregationBinary
	{
		/// <summary>
		/// Id of the condition row loaded by Read; AddAggreg and ModAggreg read neither this field
		/// nor set it.
		/// </summary>
		public SqlInt32 IdEventCondition;
		/// <summary>
		/// Written as 1 or 0; Read restores it as true only when the stored value rounds to a
		/// positive integer.
		/// </summary>
		public bool Value;
		/// <summary>
		/// Id of the AggregationValues row the condition refers to; Read takes it from the joined
		/// row.
		/// </summary>
		public SqlInt32 IdAggregateValue;
		/// <summary>
		/// Name from AggregationValues, filled only by Read and never sent back to the database.
		/// </summary>
		public string AggregateName;

		/// <summary>
		/// Inserts a new condition for idParameter from the current fields, with the start time
		/// taken from AGS.Servers.Now converted to UTC. Returns idParameter on success and
		/// SqlStmt.NullInt after a SqlException; exceptions of other types are not caught and reach
		/// the caller.
		/// </summary>
		public int AddAggreg( SqlInt32 idParameter )
		{
			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt( AGS.SqlConn);
				sql.BeginTransaction();

				SqlDecimal condValue = new SqlDecimal( Value ? 1m : 0m );

				sql.Query = "EXEC addEventCondition @idParam, @idAggregateValue, @idSign, @start, @value " ;
				sql.AddParameter( "@idParam", SqlDbType.Int, idParameter );
				sql.AddParameter( "@idAggregateValue", SqlDbType.Int, IdAggregateValue );
				// This variant has no sign field, so the comparison is fixed to Equal.
				sql.AddParameter( "@idSign", SqlDbType.TinyInt, BoolSign.Equal );
				sql.AddParameter( "@start", SqlDbType.DateTime, AGS.Servers.Now.ToUniversalTime() );
				sql.AddParameter( "@value", SqlDbType.Decimal, 15, 3, condValue );
				sql.PrepareQuery();
				sql.ExecuteNonQuery();

				sql.Close();
				sql.Commit();
			}
			catch ( System.Data.SqlClient.SqlException e )
			{
				// Failure path: close, then roll back; if the rollback itself throws, that error
				// is the one logged and shown, and the original SqlException is not logged.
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

			return ( int ) idParameter;
		}

		/// <summary>
		/// Appends a condition after the existing idEventCondition through addNextEventCondition,
		/// using the same field values as AddAggreg. On success it returns the idEventCondition
		/// that was passed in, not an id produced by the procedure; after a SqlException it returns
		/// SqlStmt.NullInt.
		/// </summary>
		public int ModAggreg( SqlInt32 idEventCondition, SqlInt32 idParameter )
		{
			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt( AGS.SqlConn);
				sql.BeginTransaction();

				SqlDecimal condValue = new SqlDecimal( Value ? 1m : 0m );

				sql.Query = "EXEC addNextEventCondition @idEventCondition, @idParameter, @idAggregateValue, @idSign, @start, @value " ;
				sql.AddParameter( "@idEventCondition", SqlDbType.Int, idEventCondition );
				sql.AddParameter( "@idParameter", SqlDbType.Int, idParameter );
				sql.AddParameter( "@idAggregateValue", SqlDbType.Int, IdAggregateValue );
				sql.AddParameter( "@idSign", SqlDbType.TinyInt, BoolSign.Equal );
				sql.AddParameter( "@start", SqlDbType.DateTime, AGS.Servers.Now.ToUniversalTime() );
				sql.AddParameter( "@value", SqlDbType.Decimal, 15, 3, condValue );
				sql.PrepareQuery();
				sql.ExecuteNonQuery();

				sql.Close();
				sql.Commit();
			}
			catch ( System.Data.SqlClient.SqlException e )
			{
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

			return ( int ) idEventCondition;
		}

		/// <summary>
		/// Loads the active condition for idParam, meaning a row with a null stop, joined to its
		/// AggregationValues name; if several rows match, only the first one returned is used.
		/// Returns true when a row was read, and false when none matched or a SqlException
		/// occurred; in both false cases the fields keep their previous values.
		/// </summary>
		public bool Read( SqlInt32 idParam )
		{
			// Starts true and is set false only when no row matches; this is the value returned on
			// the non-error path.
			bool empty = true;
			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt( AGS.SqlConn );
				sql.InitQuery();
				sql.Append( "select ec.idEventCondition, ec.idSign, ec.value, ec.idAggregateValue, av.name " );
				sql.Append( "from EventConditions ec, AggregationValues av " );
				sql.Append( "where ec.idParameter = @idPar and ec.stop is null and av.idAggregateValue = ec.idAggregateValue " );
				sql.AddParameter( "@idPar", SqlDbType.Int, idParam );
				sql.PrepareQueryAndBeginTransaction();
				sql.Execute();

				if ( sql.Read() )
				{
					IdEventCondition = sql.GetSqlInt32( 0 );
					// The sign in column 1 is not read here. The stored decimal is rounded with
					// Math.Round's default to-even rule: 1.0 gives 1 and true, 0.4 gives 0 and
					// false, and 0.5 also rounds to 0 and gives false.
					int tmp = ( int ) Math.Round( sql.GetDouble( 2 ), 0 );
					Value = tmp > 0;

					IdAggregateValue = sql.GetSqlInt32( 3 );
					AggregateName = sql.GetString( 4 );
				}
				else
				{
					empty = false;
				}
				sql.Close();
				sql.Commit();
			}
			catch ( System.Data.SqlClient.SqlException e )
			{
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
					return false;
				}
				Logs.Log( Logs.LogLevel.Warning, e );
				TorlafenMessageBox.Show( LC.Localizer[ "Messages.DbReadError" ] + e.Message, LC.Localizer[ "Messages.SqlError" ], MessageBoxButtons.OK, MessageBoxIconA.Error );
				return false;
			}
			finally
			{
				// Runs on every path, including after the Close already done in the try or catch
				// block.
				if ( sql != null )
				{
					sql.Close();
				}
			}
			return empty;
		}
	}


	/// <summary>
	/// Condition on a numeric value compared with IdSign; the double is stored through a
	/// decimal(15,3) parameter.
	/// </summary>
	public class AggregationAnalog
	{
		public SqlInt32 IdEventCondition;
		/// <summary>
		/// Compared value; Read assigns the stored number as a double without rounding.
		/// </summary>
		public double Value;
		public SqlInt32 IdAggregateValue;
		/// <summary>
		/// Comparison sign, sent as a TinyInt and read back from column 1 as a byte cast to
		/// BoolSign.
		/// </summary>
		public BoolSign IdSign;
		public string AggregateName;

		/// <summary>
		/// Same flow as AggregationBinary.AddAggreg, but the sign comes from IdSign and the value
		/// is the numeric Value.
		/// </summary>
		public int AddAggreg( SqlInt32 idParameter )
		{
			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt( AGS.SqlConn);
				sql.BeginTransaction();

				// new decimal(double) throws OverflowException for NaN, infinities or values
				// outside the decimal range, and that exception is not caught by the SqlException
				// handler.
				decimal dec = new decimal( Value );
				SqlDecimal condValue = new SqlDecimal( dec );

				sql.Query = "EXEC addEventCondition @idParam, @idAggregateValue, @idSign, @start, @value " ;
				sql.AddParameter( "@idParam", SqlDbType.Int, idParameter );
				sql.AddParameter( "@idAggregateValue", SqlDbType.Int, IdAggregateValue );
				sql.AddParameter( "@idSign", SqlDbType.TinyInt, IdSign );
				sql.AddParameter( "@start", SqlDbType.DateTime, AGS.Servers.Now.ToUniversalTime() );
				sql.AddParameter( "@value", SqlDbType.Decimal, 15, 3, condValue );
				sql.PrepareQuery();
				sql.ExecuteNonQuery();

				sql.Close();
				sql.Commit();
			}
			catch ( System.Data.SqlClient.SqlException e )
			{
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

			return ( int ) idParameter;
		}

		/// <summary>
		/// Same as AggregationBinary.ModAggreg but with the analog sign and value; returns the
		/// passed idEventCondition, or SqlStmt.NullInt after a SqlException.
		/// </summary>
		public int ModAggreg( SqlInt32 idEventCondition, SqlInt32 idParameter )
		{
			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt( AGS.SqlConn);
				sql.BeginTransaction();

				decimal dec = new decimal( Value );
				SqlDecimal condValue = new SqlDecimal( dec );

				sql.Query = "EXEC addNextEventCondition @idEventCondition, @idParameter, @idAggregateValue, @idSign, @start, @value " ;
				sql.AddParameter( "@idEventCondition", SqlDbType.Int, idEventCondition );
				sql.AddParameter( "@idParameter", SqlDbType.Int, idParameter );
				sql.AddParameter( "@idAggregateValue", SqlDbType.Int, IdAggregateValue );
				sql.AddParameter( "@idSign", SqlDbType.TinyInt, IdSign );
				sql.AddParameter( "@start", SqlDbType.DateTime, AGS.Servers.Now.ToUniversalTime() );
				sql.AddParameter( "@value", SqlDbType.Decimal, 15, 3, condValue );
				sql.PrepareQuery();
				sql.ExecuteNonQuery();

				sql.Close();
				sql.Commit();
			}
			catch ( System.Data.SqlClient.SqlException e )
			{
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

			return ( int ) idEventCondition;
		}

		/// <summary>
		/// Same query and return value as AggregationBinary.Read, but it also loads the sign and
		/// keeps the value as an unrounded double.
		/// </summary>
		public bool Read( SqlInt32 idParam )
		{
			bool empty = true;
			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt( AGS.SqlConn );
				sql.InitQuery();
				sql.Append( "select ec.idEventCondition, ec.idSign, ec.value, ec.idAggregateValue, av.name " );
				sql.Append( "from EventConditions ec, AggregationValues av " );
				sql.Append( "where ec.idParameter = @idPar and ec.stop is null and av.idAggregateValue = ec.idAggregateValue " );
				sql.AddParameter( "@idPar", SqlDbType.Int, idParam );
				sql.PrepareQueryAndBeginTransaction();
				sql.Execute();

				if ( sql.Read() )
				{
					IdEventCondition = sql.GetSqlInt32( 0 );
					IdSign = ( BoolSign ) sql.GetInt8( 1 );
					Value = sql.GetDouble( 2 );
					IdAggregateValue = sql.GetSqlInt32( 3 );
					AggregateName = sql.GetString( 4 );
				}
				else
				{
					empty = false;
				}
				sql.Close();
				sql.Commit();
			}
			catch ( System.Data.SqlClient.SqlException e )
			{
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
					return false;
				}
				Logs.Log( Logs.LogLevel.Warning, e );
				TorlafenMessageBox.Show( LC.Localizer[ "Messages.DbReadError" ] + e.Message, LC.Localizer[ "Messages.SqlError" ], MessageBoxButtons.OK, MessageBoxIconA.Error );
				return false;
			}
			finally
			{
				if ( sql != null )
				{
					sql.Close();
				}
			}
			return empty;
		}
	}



/// <summary>
/// Condition whose value is an area id; the id is written as the decimal condition value and
/// compared with IdSign.
/// </summary>
public class AggregationPosition
	{
		public SqlInt32 IdEventCondition;
		public SqlInt32 IdAggregateValue;
		public BoolSign IdSign;
		/// <summary>
		/// Must not be SqlInt32.Null when saving: IdArea.Value then throws SqlNullValueException,
		/// which the SqlException handler does not catch, so it reaches the caller.
		/// </summary>
		public SqlInt32 IdArea;
		public string AggregateName;

		/// <summary>
		/// Same flow as the other AddAggreg methods, with IdArea as the stored value and IdSign as
		/// the sign; returns idParameter, or SqlStmt.NullInt after a SqlException.
		/// </summary>
		public int AddAggreg( SqlInt32 idParameter )
		{
			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt( AGS.SqlConn);
				sql.BeginTransaction();

				SqlDecimal condValue = new SqlDecimal( IdArea.Value );

				sql.Query = "EXEC addEventCondition @idParam, @idAggregateValue, @idSign, @start, @value " ;
				sql.AddParameter( "@idParam", SqlDbType.Int, idParameter );
				sql.AddParameter( "@idAggregateValue", SqlDbType.Int, IdAggregateValue );
				sql.AddParameter( "@idSign", SqlDbType.TinyInt, IdSign );
				sql.AddParameter( "@start", SqlDbType.DateTime, AGS.Servers.Now.ToUniversalTime() );
				sql.AddParameter( "@value", SqlDbType.Decimal, 15, 3, condValue );
				sql.PrepareQuery();
				sql.ExecuteNonQuery();

				sql.Close();
				sql.Commit();
			}
			catch ( System.Data.SqlClient.SqlException e )
			{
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

			return ( int ) idParameter;
		}

		/// <summary>
		/// Adds the next condition after idEventCondition with IdArea and IdSign; returns the
		/// passed idEventCondition, or SqlStmt.NullInt after a SqlException.
		/// </summary>
		public int ModAggreg( SqlInt32 idEventCondition, SqlInt32 idParameter )
		{
			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt( AGS.SqlConn);
				sql.BeginTransaction();

				SqlDecimal condValue = new SqlDecimal( IdArea.Value );

				sql.Query = "EXEC addNextEventCondition @idEventCondition, @idParameter, @idAggregateValue, @idSign, @start, @value " ;
				sql.AddParameter( "@idEventCondition", SqlDbType.Int, idEventCondition );
				sql.AddParameter( "@idParameter", SqlDbType.Int, idParameter );
				sql.AddParameter( "@idAggregateValue", SqlDbType.Int, IdAggregateValue );
				sql.AddParameter( "@idSign", SqlDbType.TinyInt, IdSign );
				sql.AddParameter( "@start", SqlDbType.DateTime, AGS.Servers.Now.ToUniversalTime() );
				sql.AddParameter( "@value", SqlDbType.Decimal, 15, 3, condValue );
				sql.PrepareQuery();
				sql.ExecuteNonQuery();

				sql.Close();
				sql.Commit();
			}
			catch ( System.Data.SqlClient.SqlException e )
			{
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

			return ( int ) idEventCondition;
		}

		/// <summary>
		/// Same query and return value as the other Read methods. The stored decimal comes back as
		/// a double and is rounded to the nearest integer to rebuild IdArea; for example, 12.0
		/// becomes 12.
		/// </summary>
		public bool Read( SqlInt32 idParam )
		{
			bool empty = true;
			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt( AGS.SqlConn );
				sql.InitQuery();
				sql.Append( "select ec.idEventCondition, ec.idSign, ec.value, ec.idAggregateValue, av.name " );
				sql.Append( "from EventConditions ec, AggregationValues av " );
				sql.Append( "where ec.idParameter = @idPar and ec.stop is null and av.idAggregateValue = ec.idAggregateValue " );
				sql.AddParameter( "@idPar", SqlDbType.Int, idParam );
				sql.PrepareQueryAndBeginTransaction();
				sql.Execute();

				if ( sql.Read() )
				{
					IdEventCondition = sql.GetSqlInt32(0);
					IdSign = ( BoolSign ) sql.GetInt8(1);
					IdArea = (SqlInt32) (int) System.Math.Round ( sql.GetDouble( 2 ), 0 );
					IdAggregateValue = sql.GetSqlInt32( 3 );
					AggregateName = sql.GetString( 4 );
				}
				else
				{
					empty = false;
				}
				sql.Close();
				sql.Commit();
			}
			catch ( System.Data.SqlClient.SqlException e )
			{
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
					return false;
				}
				Logs.Log( Logs.LogLevel.Warning, e );
				TorlafenMessageBox.Show( LC.Localizer[ "Messages.DbReadError" ] + e.Message, LC.Localizer[ "Messages.SqlError" ], MessageBoxButtons.OK, MessageBoxIconA.Error );
				return false;
			}
			finally
			{
				if ( sql != null )
				{
					sql.Close();
				}
			}
			return empty;
		}
	}

}
