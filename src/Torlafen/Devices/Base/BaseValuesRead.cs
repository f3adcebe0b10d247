/*
 * Reads the stored time series for one sensor and parameter type into FuelValuesLst. Read saves
 * the type and time range in the shared fields, then calls GetIdParameter to look up the parameter
 * and measure-object ids, and GetTable to map the type to a values table. It then selects the rows
 * between the two times in time order. Every path through Read ends in a bool: a SQL error is
 * logged, shown in a message box and returned as false.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.Devices.Base
{
	/// <summary>
	/// Holds the state that Read fills and that callers read afterwards. The same list is reused
	/// across calls.
	/// </summary>
	public class BaseValues
	{
		/// <summary>
		/// Set by GetIdParameter, and SqlInt32.Null when no Parameters row matched.
		/// </summary>
		public System.Data.SqlTypes.SqlInt32 IdParameter;
		public System.Data.SqlTypes.SqlInt32 IdMO;
		public ParamTypes ParamType;
		public System.DateTime DateStart;
		public System.DateTime DateStop;
		/// <summary>
		/// Each entry pairs a time stamp with the second column read as float. For GPS that column
		/// is speed, but it is still stored in LitreCapacity.
		/// </summary>
		public List<FuelMeasure> FuelValuesLst = new List<FuelMeasure>();
	}

	public class BaseValuesRead:BaseValues
	{
		/// <summary>
		/// The fields are overwritten before any check, so they reflect this call even when it
		/// returns false.
		/// </summary>
		public bool Read(System.Data.SqlTypes.SqlInt32 idSensor, ParamTypes paramType, System.DateTime dateStart, System.DateTime dateStop)
		{
			ParamType = paramType;
			DateStart = dateStart;
			DateStop = dateStop;

			// This sets IdParameter and IdMO. If no row matches, they are set to null.
			if (!GetIdParameter(idSensor, paramType))
				return false;

			SqlStmt sts = null;

			// Unsupported types give an empty name and return false before the list is cleared, so
			// earlier results stay in FuelValuesLst.
			string table = GetTable(ParamType);
			if(table.Length==0)
				return false;

			FuelValuesLst.Clear();

			try
			{
				sts = new SqlStmt(AGS.SqlConn);

				// GPS rows are keyed by measure object, not by parameter.
				if(ParamType == ParamTypes.GPS)
				{
					// The table name comes only from GetTable's fixed set. Both time bounds are
					// exclusive.
					sts.Query= string.Format(" SELECT time, speed FROM {0} WHERE idMeasureObject = @idMeasureObject AND time > @start AND time < @stop ORDER BY time;", table);
					sts.AddParameter("@idMeasureObject", SqlDbType.Int, IdMO);
				}
				else
				{
					sts.Query= string.Format(" SELECT time, value FROM {0} WHERE idParameter = @idParameter AND time > @start AND time < @stop ORDER BY time;", table);
					sts.AddParameter("@idParameter", SqlDbType.Int, IdParameter);
				}
				
				sts.AddParameter("@start", SqlDbType.DateTime, DateStart);
				sts.AddParameter("@stop", SqlDbType.DateTime, DateStop);
				sts.Execute();

				while(sts.Read())
				{
					var fuel = new FuelMeasure
					{
						Stamp = sts.GetSqlDateTime(0).Value,
						LitreCapacity = sts.GetFloat(1)
					};
					FuelValuesLst.Add(fuel);
				}
				// The finally block calls Close again, so Close runs on every path.
				sts.Close();
				sts.Commit();
			}
			catch(SqlException se)
			{
				if (sts != null)
					sts.Close();
				// If Rollback itself throws, its error is reported instead of the SQL exception,
				// and the method still returns false.
				try	{if (sts != null) sts.Rollback();}
				catch(System.Exception exr)
				{
					Logs.Log(Logs.LogLevel.Error, exr);
					TorlafenMessageBox.Show(exr.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}

				Logs.Log(Logs.LogLevel.Error, se);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + se.Message, LC.Localizer["Messages.SqlError"],  MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if(sts!=null)
					sts.Close();
			}

			return true;
		}

		/// <summary>
		/// Only the first matching row is used. A missing row still returns true with both ids
		/// Null, and only an SqlException returns false.
		/// </summary>
		private bool GetIdParameter(System.Data.SqlTypes.SqlInt32 idSensor, ParamTypes paramType)
		{
			SqlStmt sts = null;

			try
			{
				sts = new SqlStmt(AGS.SqlConn);

				sts.Query = " SELECT idParameter, idMeasureObject FROM Parameters WHERE idSensor = @idSensor AND idParamType = @idParamType;";

				sts.AddParameter("@idSensor", SqlDbType.Int, idSensor);
				// The enum's integer value is what the idParamType column is compared with.
				sts.AddParameter("@idParamType", SqlDbType.Int, (int)paramType);
				sts.Execute();

				if(sts.Read())
				{
					IdParameter = sts.GetSqlInt32(0);
					IdMO = sts.GetSqlInt32(1);
				}
				else
				{
					IdParameter = System.Data.SqlTypes.SqlInt32.Null;
					IdMO = System.Data.SqlTypes.SqlInt32.Null;
				}
				sts.Close();
			}
			catch(SqlException se)
			{
				if (sts != null)
					sts.Close();
				Logs.Log(Logs.LogLevel.Error, se);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + se.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if(sts!=null)
					sts.Close();
			}
			
			return true;
		}

		private string GetTable(ParamTypes type)
		{
			var table = "";
			// Analog and DigLevel share ValuesAnalog, and both fuel sensors share ValuesFuel.
			switch(type)
			{
				case ParamTypes.Analog:
				case ParamTypes.DigLevel:
					table="ValuesAnalog";
					break;
				case ParamTypes.PortPower:
					table="ValuesVoltage";
					break;
				case ParamTypes.Temperature:
					table="ValuesTemperature";
					break;
				case ParamTypes.Pressure:
					table="ValuesPressure";
					break;
				case ParamTypes.AlarmMove:
					table="ValuesMove";
					break;
				case ParamTypes.Rotation:
					table="ValuesRotation";
					break;
				case ParamTypes.ElectircCurrent:
					table="ValuesElectricCurrent";
					break;
				case ParamTypes.Humidity:
					table="ValuesHumidity";
					break;
				case ParamTypes.FuelSensor1:
				case ParamTypes.FuelSensor2:
					table="ValuesFuel";
					break;
				case ParamTypes.GPS:
					table="ValuesGPS";
					break;
				default:
					table="";
					break;
			}
			return table;
		}
	}

}
