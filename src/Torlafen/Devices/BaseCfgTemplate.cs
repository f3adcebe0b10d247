/*
 * Loads and stores one device's sensor and parameter configuration for a measure object in SQL
 * Server. GetCfgDataFromDB folds the rows of a view, ordered by sensor, into sensors with
 * parameter lists. It then adds each sensor's XML settings and compound members, and commits one
 * transaction at the end. SaveCfgDataToDB inserts the device, then plain sensors with their active
 * parameters and event conditions, and only then compound sensors, whose members are looked up
 * among sensors already linked to the device. The private Create methods build reusable commands
 * that it fills per row. On SqlException both public methods log, show a message box and return
 * null or false.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Utils;
using Torlafen.DBTools;
using Torlafen.LangTools;
using FentaTo.Log;

#endregion

namespace Torlafen.Devices
{
	///<summary>
	/// Klasa do zapisu/odczytu konfiguracji urządzenia z bazy danych.
	///</summary>
	public class BaseCfgTemplate
	{
		#region Public methods

		/// <summary>
		/// Метод предназначен для получения настроек датчиков и параметров.
		/// Метод возвращает объект BaseDevices со списком датчиков и их параметров.
		/// </summary>
		/// <param name="idMO">ID объекта к которому привязаны датчики и параметры.</param>
	    public BaseDevices GetCfgDataFromDB(Int32 idMO)
		{
            // lastIdSensor starts at -1 before any sensor has been seen. Each row's idSensor is
            // compared with it to decide whether the row opens a new sensor or only adds a
            // parameter to the current one.
            var device = new BaseDevices();
			SqlInt32 lastIdSensor = -1;
			SqlStmt sql = null;
            // The sensor type cache is used only to mark compound sensors. If it is not a
            // SensorTypeCache, sensorCache is null and no sensor gets IsCompoundSensor set here,
            // so the member query further down runs for none of them.
            var sensorCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.SensorType) as SensorTypeCache;
			try
			{
				sql = new SqlStmt(AGS.SqlConn);
				sql.InitQuery();
				// Archived parameters are excluded. Ordering by idSensor keeps all rows of one
				// sensor adjacent, which the grouping loop relies on: rows with idSensor 5, 5, 7
				// become sensor 5 with two parameters and sensor 7 with one.
				sql.Append(" \r\nSELECT v.idDevice, v.globalTypeID, v.idParameter, v.idParamType,          \r\nv.ParamName, v.idJM, v.idSensor, v.idSensorType, v.SensorName, v.idParamSubtype, v.subtype \r\nFROM ViewMObjectDevices v  WHERE v.idMeasureObject = @idMO              \r\nand (v.ParIsArchived is null or v.ParIsArchived =0) order by idSensor     ");
				sql.AddParameter("@idMO", SqlDbType.Int, new SqlInt32(idMO));
				// Begins the transaction that also covers the later per-sensor queries; it is
				// committed only after all three reads succeed.
				sql.PrepareQueryAndBeginTransaction();
				sql.Execute();

				while (sql.Read())
				{
					// Device fields are copied while IdDevice is null or negative, so once a row
					// supplies a non-negative idDevice, later rows leave them alone.
					if (device.IdDevice.IsNull || device.IdDevice.Value < 0)
					{
						device.IdDevice = sql.GetSqlInt32(0);
						device.GlobalTypeID = sql.GetSqlInt32(1);
                        device.Subtype = sql.GetInt8(10);
					}

					// Comparing SqlInt32 values yields a SqlBoolean, which tests false when either
					// side is NULL. A row with a NULL idSensor therefore never joins the previous
					// sensor and starts a sensor of its own.
					if (lastIdSensor == sql.GetSqlInt32(6))
					{
						var parameter = new BaseParameter();
						parameter.IdParameter = sql.GetSqlInt32(2);
						parameter.IdParamType = sql.GetSqlInt32(3);
						parameter.ParamName = sql.GetString(4).Trim();
						parameter.IdJM = sql.GetSqlInt32(5);
						parameter.IdParamSubtype = sql.GetSqlInt32(9);

						// The parameter is appended only if the last sensor in the list has the
						// current row's idSensor; otherwise it is dropped.
						if(device.SensorsList.Count > 0)
						{
							var sensor = device.SensorsList[device.SensorsList.Count - 1];
							if (sensor.IdSensor.Value == sql.GetSqlInt32(6).Value)
							{
								sensor.ParamList.Add(parameter);
							}
						}
					}
					else
					{
						var sensor = new BaseSensor();
						sensor.IdSensor = sql.GetSqlInt32(6);
						sensor.IdSensorType = sql.GetSqlInt32(7);
						sensor.PlaceName = sql.GetString(8).Trim();
						// IsCompoundSensor comes from the cached sensor type and decides whether
						// the compound-member query below is run for this sensor.
						if(!sensor.IdSensorType.IsNull && sensorCache != null)
						{
							var sensorType = sensorCache.GetItem(sensor.IdSensorType.Value);
							sensor.IsCompoundSensor = sensorType.IsCompoundSensor;
						}
						var parameter = new BaseParameter();
						parameter.IdParameter = sql.GetSqlInt32(2);
						parameter.IdParamType = sql.GetSqlInt32(3);
						parameter.ParamName = sql.GetString(4).Trim();
						parameter.IdJM = sql.GetSqlInt32(5);
						parameter.IdParamSubtype = sql.GetSqlInt32(9);
						sensor.ParamList.Add(parameter);

						device.SensorsList.Add(sensor);
						// Remembering the id here sends the following rows of the same sensor to
						// the if branch, where they only add parameters.
						lastIdSensor = sql.GetSqlInt32(6);
					}
				}
				// The grouping reader must be closed before the same statement object is reused
				// for the per-sensor queries.
				sql.Close();

				// @idDev and @idSen are declared once before the loop and only given new values
				// for each sensor through SetValue.
				sql.AddParameter("@idDev", SqlDbType.Int);
				sql.AddParameter("@idSen", SqlDbType.Int);
				//Metoda odczytuje informacje potrzebne do zapisania w XML konfiguracji sensorów.
				foreach (BaseSensor sensor in device.SensorsList)
				{
					sql.InitQuery();
					sql.Append("SELECT sc.params, sc.calibration, sd.connInfo ");
					sql.Append("FROM SensorsConfig sc, SensorDeviceR sd ");
					sql.Append("WHERE sc.idSensor = sd.idSensor AND ");
					sql.Append("sc.idSensor = @idSen AND sd.idDevice = @idDev ");
					sql.PrepareQuery();
					sql.SetValue("@idDev", device.IdDevice);
					sql.SetValue("@idSen", sensor.IdSensor);
					sql.Execute();
					// Only the first matching row is used. A sensor with no SensorsConfig row
					// joined to this device keeps its Params, Calibration and ConnInfo unchanged.
					if (sql.Read())
					{
						sensor.Params = sql.GetString(0).Trim();
						sensor.Calibration = sql.GetString(1).Trim();
						sensor.ConnInfo = sql.GetString(2).Trim();
					}
					sql.Close();
				}

                foreach(var sensor in device.SensorsList)
                {
                    // Only sensors marked compound get their members loaded. Each member is a new
                    // BaseSensor carrying id, type and place name, with no parameters added.
                    if (!sensor.IsCompoundSensor) continue;

                    sql.InitQuery();
                    sql.Append("SELECT cs.idPrimarySensors, s.idSensorType, s.placeName FROM CompoundSensors cs, Sensors s  ");
                    sql.Append("where cs.idSensor = @idSen   AND s.idSensor = cs.idPrimarySensors ");
                    sql.PrepareQuery();
                    sql.SetValue("@idSen", sensor.IdSensor);
                    sql.Execute();

                    while (sql.Read())
                    {
                        var subSensor = new BaseSensor();
                        subSensor.IdSensor = sql.GetSqlInt32(0);
                        subSensor.IdSensorType = sql.GetSqlInt32(1);
                        subSensor.PlaceName = sql.GetString(2).Trim();
                        sensor.CompoundSensors.Add(subSensor);
                    }
                    sql.Close();
                }

				// Commits the transaction opened by PrepareQueryAndBeginTransaction; the
				// statements above only read.
				sql.Commit();
			}
			catch (SqlException E)
			{
				// Only SqlException is handled: it is logged, reported in a localized message box
				// and turned into a null result, so callers must check for null. Other exceptions
				// propagate after the finally block closes the statement.
				if (sql != null)
					sql.Close();
				Logs.Log(Logs.LogLevel.Error, E);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + E.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return null;
			}
			finally
			{
				// Runs on every exit, including the success path where the loops have already
				// closed their readers.
				if (sql != null)
				{
					sql.Close();
				}
			}
		    // Returns the populated device. With no matching rows it has an empty sensor list and
		    // its IdDevice as constructed.
		    return device;
		}

		/// <summary>
		/// Метод предназначен для сохранения информации о датчиках и параметрах в БД
		/// </summary>
		/// <param name="device">Объект класса BaseDevice содержит в себе коллекции датчиков и параметров которые будут сохранены в БД</param>
		/// <param name="moID">ID объекта к которому привязываем датчики и параметры.</param>
		public Boolean SaveCfgDataToDB(BaseDevices device, SqlInt32 moID)
		{
			SqlTransaction transaction = null;
			SqlConnection conn = null;
            Logs.Log(Logs.LogLevel.Debug, string.Format("Zapis do bazy konfiguracji czujników i parametrów dla urządzenia: :{0} dla pojazdu IdMO:{1}", device.SerialNR, moID));
			try
			{       //Getting connection
				// The shared AGS connection is used and handed back through AGS.SqlConnMgr.Unlock
				// in the finally block.
				conn = AGS.SqlConn;

				// Every command below is bound to this transaction, so the device, sensors,
				// parameters, event conditions and compound links are committed or rolled back
				// together.
				transaction = conn.BeginTransaction("AddVehicleAndDeviceFromSchema");

				//tworzymy zmienna komendy (sqlCommend)
				var cmdAddSensor = CreateCommandAddSensor(conn, transaction);
				var cmdAddParam = CreateCommandAddParam(conn, transaction);
				var cmdAddEvent = CreateCommandAddEvent(conn, transaction);
                var cmdReadCompoundSensors = CreateCommandReadCompoundSensors(conn, transaction);
                var cmdAddCompoundSensor = CreateCommandAddCompoundSensor(conn, transaction);

				//dodajemy urzadzenia

				var cmdAddDevice = conn.CreateCommand();
				cmdAddDevice.Transaction = transaction;
				cmdAddDevice.CommandType = CommandType.StoredProcedure;
				cmdAddDevice.CommandText = "addDevice";
				cmdAddDevice.Parameters.Add("@deviceId", SqlDbType.Int).Direction = ParameterDirection.Output;
				cmdAddDevice.Parameters.Add("@serialNR", SqlDbType.NChar).Value = device.SerialNR;
				cmdAddDevice.Parameters.Add("@idDevGlobalType", SqlDbType.Int).Value = device.GlobalTypeID;
				cmdAddDevice.Parameters.Add("@subtype", SqlDbType.TinyInt).Value = device.Subtype;
				cmdAddDevice.Parameters.Add("@archived", SqlDbType.TinyInt).Value = device.DevArchived;
                cmdAddDevice.Parameters.Add("@isActive", System.Data.SqlDbType.Bit).Value = device.ActivateDev;

				cmdAddDevice.ExecuteNonQuery();

				// addDevice returns the new device id in the @deviceId output parameter. It is
				// stored on the device because every sensor insert and member lookup below needs
				// it.
				device.IdDevice = new SqlInt32((Int32)cmdAddDevice.Parameters["@deviceId"].Value);
				//dodajemy sensory oraz parametry przypisane do sensora

				foreach (BaseSensor sensor in device.SensorsList)
				{
					// First pass: only non-compound sensors that have template parameters are
					// inserted. This lets compound sensors in the second pass find their members
					// by device, type and place name.
					if (sensor.TemplParamsCnt > 0 && !sensor.IsCompoundSensor)
					{

						cmdAddSensor.Parameters["@idDevice"].Value = device.IdDevice;
						cmdAddSensor.Parameters["@connInfo"].Value = sensor.ConnInfo;
						cmdAddSensor.Parameters["@typeGlobalID"].Value = sensor.TypeGlobalID;
						cmdAddSensor.Parameters["@placeName"].Value = sensor.PlaceName;
						cmdAddSensor.Parameters["@isActive"].Value = sensor.IsActive;
						// New sensors are inserted with archived set to 0.
						cmdAddSensor.Parameters["@archived"].Value = new SqlByte(0);
						cmdAddSensor.Parameters["@senParams"].Value = sensor.Params;
						cmdAddSensor.Parameters["@calibration"].Value = sensor.Calibration;

						cmdAddSensor.ExecuteNonQuery();

						// addSensor returns the new id through its @idSensor output parameter.
						// That id replaces any id the sensor carried and becomes the @idSensor of
						// its parameters.
						sensor.IdSensor = new SqlInt32((Int32)cmdAddSensor.Parameters["@idSensor"].Value);

						foreach (BaseParameter parameter in sensor.ParamList)
						{
							// Only parameters whose template row is active are stored; inactive
							// ones are skipped and keep their previous IdParameter.
							if (parameter.TemplRowActive)
							{
								cmdAddParam.Parameters["@idMeasureObject"].Value = moID;
								cmdAddParam.Parameters["@idParamType"].Value = parameter.IdParamType;
								cmdAddParam.Parameters["@name"].Value = parameter.ParamName;
								cmdAddParam.Parameters["@idJM"].Value = parameter.IdJM;
								cmdAddParam.Parameters["@idSensor"].Value = sensor.IdSensor;
								cmdAddParam.Parameters["@idParamSubtype"].Value = parameter.IdParamSubtype;

								cmdAddParam.ExecuteNonQuery();

								// addParameter delivers the new id as the procedure's return
								// value, read from the ReturnValue parameter.
								parameter.IdParameter = new SqlInt32((Int32)cmdAddParam.Parameters["@idParameter"].Value);
                                // Records the local creation time in the application configuration
                                // under a key built from the current database name and the
                                // parameter id, for example Param42 for id 42.
                                string json = String.Format("/Main/AddParamsTime/{0}/Param{1} ", AGS.CurrentDBName, parameter.IdParameter);     
                                AGS.Config.PutValue(json, DateTime.Now);

								// A CrossDetection parameter gets an event condition of Amount
								// with sign IsTrue and value 1, starting at the current UTC time.
								if (parameter.IdParamType.Value == (int)ParameterTypeID.CrossDetection)
								{
									cmdAddEvent.Parameters["@idParameter"].Value = parameter.IdParameter;
									cmdAddEvent.Parameters["@idAggregateValue"].Value = SystemAgregation.Amount;
									cmdAddEvent.Parameters["@idSign"].Value = (byte)BoolSign.IsTrue;
									cmdAddEvent.Parameters["@start"].Value = DateTime.Now.ToUniversalTime();
									cmdAddEvent.Parameters["@value"].Value = new SqlDecimal(1);
									cmdAddEvent.ExecuteNonQuery();

								}

								// A Position parameter gets an ExitAreas condition with sign
								// Changed and value 0, also starting at the current UTC time.
								if (parameter.IdParamType.Value == (int)ParameterTypeID.Position)
								{
									cmdAddEvent.Parameters["@idParameter"].Value = parameter.IdParameter;
									cmdAddEvent.Parameters["@idAggregateValue"].Value = SystemAgregation.ExitAreas;
									cmdAddEvent.Parameters["@idSign"].Value = (byte)BoolSign.Changed;
									cmdAddEvent.Parameters["@start"].Value = DateTime.Now.ToUniversalTime();
									cmdAddEvent.Parameters["@value"].Value = new SqlDecimal(0);
									cmdAddEvent.ExecuteNonQuery();

								}
							}

						}//koniec foreach parameter

					}//if


				}//koniec foreach sensor


                // Second pass for compound sensors. For each member being checked the flag is set
                // true, and it is cleared on the first failed check, which also ends the member
                // loop.
                bool isCompundSensor = false;
                foreach(var sensor in device.SensorsList)
                {
                    if (sensor.TemplParamsCnt > 0 && sensor.IsCompoundSensor)
                    {
                        // Collects the distinct sensor ids that the members resolve to on this
                        // device; these become the addCompoundSensor links.
                        List<SqlInt32> subSensors = new List<SqlInt32>();

                        foreach(var subSensor in sensor.CompoundSensors)
                        {
                            isCompundSensor = true;
                            cmdReadCompoundSensors.Parameters["@idDevice"].Value = device.IdDevice;
                            cmdReadCompoundSensors.Parameters["@idSensorType"].Value = subSensor.IdSensorType;
                            cmdReadCompoundSensors.Parameters["@placeName"].Value = subSensor.PlaceName.Trim();
                            Int32 foundSensors = 0;
                            // Matches a member by device, sensor type and trimmed place name among
                            // sensors linked to the device, including those inserted in the first
                            // pass within this transaction.
                            var dataReader = cmdReadCompoundSensors.ExecuteReader();
                            while (dataReader.Read())
                            {
                                foundSensors ++;
                                // A NULL id, or an id already taken by another member, fails the
                                // check; for example, two members that both resolve to sensor 12.
                                if (dataReader.IsDBNull(0))
                                {
                                    isCompundSensor = false;
                                    break;
                                }

                                var sensorId = new SqlInt32((Int32) dataReader[0]);

                                if (subSensors.Contains(sensorId))
                                {
                                    isCompundSensor = false;
                                    break;
                                }
                                subSensors.Add(sensorId);
                            }
                            // Exactly one match is required, and zero or several cancel the
                            // compound sensor. For example, members resolving to 12 and 15 give
                            // subSensors [12, 15], while a member matching two sensors gives
                            // foundSensors 2 and stops here.
                            if (foundSensors == 0 || foundSensors > 1)
                            {
                                isCompundSensor = false;
                                // The reader must be closed before other commands run on this
                                // connection, since a SqlConnection allows only one open data
                                // reader unless multiple active result sets are enabled.
                                dataReader.Close();
                                break;
                            }
                            dataReader.Close();
                            dataReader.Dispose();
                            // A failed member stops the checking of the rest, leaving
                            // isCompundSensor false so the sensor is not inserted.
                            if (!isCompundSensor) break;
                        }  // end of foreach cs

                        // The compound sensor is inserted with its active parameters like a plain
                        // sensor, but no event conditions are written for them.
                        if (isCompundSensor && sensor.TemplParamsCnt > 0)
                        {
                            cmdAddSensor.Parameters["@idDevice"].Value = device.IdDevice;
                            cmdAddSensor.Parameters["@connInfo"].Value = sensor.ConnInfo;
                            cmdAddSensor.Parameters["@typeGlobalID"].Value = sensor.TypeGlobalID;
                            cmdAddSensor.Parameters["@placeName"].Value = sensor.PlaceName;
                            cmdAddSensor.Parameters["@isActive"].Value = sensor.IsActive;
                            cmdAddSensor.Parameters["@archived"].Value = new SqlByte(0);
                            cmdAddSensor.Parameters["@senParams"].Value = sensor.Params;
                            cmdAddSensor.Parameters["@calibration"].Value = sensor.Calibration;

                            cmdAddSensor.ExecuteNonQuery();

                            sensor.IdSensor = new SqlInt32((Int32)cmdAddSensor.Parameters["@idSensor"].Value);

                            foreach (BaseParameter parameter in sensor.ParamList)
                            {
                                if (parameter.TemplRowActive)
                                {
                                    cmdAddParam.Parameters["@idMeasureObject"].Value = moID;
                                    cmdAddParam.Parameters["@idParamType"].Value = parameter.IdParamType;
                                    cmdAddParam.Parameters["@name"].Value = parameter.ParamName;
                                    cmdAddParam.Parameters["@idJM"].Value = parameter.IdJM;
                                    cmdAddParam.Parameters["@idSensor"].Value = sensor.IdSensor;
                                    cmdAddParam.Parameters["@idParamSubtype"].Value = parameter.IdParamSubtype;

                                    cmdAddParam.ExecuteNonQuery();

                                    parameter.IdParameter = new SqlInt32((Int32)cmdAddParam.Parameters["@idParameter"].Value);
                                    string json = String.Format("/Main/AddParamsTime/{0}/Param{1} ", AGS.CurrentDBName, parameter.IdParameter);
                                    AGS.Config.PutValue(json, DateTime.Now);

                                }
                            }

                            // Member links are written only when at least two distinct members
                            // were collected; a compound sensor with a single member is saved
                            // without any addCompoundSensor row.
                            if (subSensors.Count > 1)
                            {
                                foreach (SqlInt32 sensorId in subSensors)
                                {
                                    cmdAddCompoundSensor.Parameters["@idSensor"].Value = sensor.IdSensor;
                                    cmdAddCompoundSensor.Parameters["@idPrimarySensor"].Value = sensorId;
                                    cmdAddCompoundSensor.ExecuteNonQuery();
                                }
                            }

                        }  // end of if 
                    } // end of if
                } // end of foreach sensor

				// Commits everything from addDevice onward in one step.
				transaction.Commit();
			}
			catch (SqlException E)
			{
                // The error is logged and shown with the device serial number before rolling back.
                // A failed rollback is logged and shown too, and both paths return false.
                Logs.Log(Logs.LogLevel.Error, E);
                TorlafenMessageBox.Show(String.Format("Error dla urządzenia o nr seryjnym:{0}\n {1} {2}", device.SerialNR, LC.Localizer["Messages.DbSaveError"], E.Message), LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				try
				{
					if (transaction != null)
						transaction.Rollback();
				}
				catch (Exception ex)
				{
                    Logs.Log(Logs.LogLevel.Error, ex);
					TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				return false;
			}
			finally
			{
				// Runs on every exit, including exceptions other than SqlException, which are not
				// caught here and propagate to the caller.
				AGS.SqlConnMgr.Unlock(conn);
			}
	        return true;
			
		}

        /// <summary>
        /// Builds the addCompoundSensor call that links a compound sensor to one member sensor id;
        /// both values are set for each link.
        /// </summary>
        private  SqlCommand CreateCommandAddCompoundSensor(SqlConnection conn, SqlTransaction transaction)
        {
            var cmd = conn.CreateCommand();
            cmd.Transaction = transaction;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "addCompoundSensor";
            cmd.Parameters.Add("@idSensor", SqlDbType.Int);
            cmd.Parameters.Add("@idPrimarySensor", SqlDbType.Int);
            return cmd;
        }

        private  SqlCommand CreateCommandReadCompoundSensors(SqlConnection conn, SqlTransaction transaction)
        {
            var cmd = conn.CreateCommand();
            cmd.Transaction = transaction;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText =
                "SELECT s.idSensor FROM Sensors s, SensorDeviceR sdr WHERE s.idSensor = sdr.idSensor AND sdr.idDevice = @idDevice AND s.idSensorType = @idSensorType AND s.placeName = @placeName " ;
            cmd.Parameters.Add("@idDevice", SqlDbType.Int);
            cmd.Parameters.Add("@idSensorType", SqlDbType.Int);
            cmd.Parameters.Add("@placeName", SqlDbType.NChar, SqlStmt.LongNameLen);
            cmd.Prepare();
            return cmd;
        }

		private SqlCommand CreateCommandAddSensor(SqlConnection conn, SqlTransaction transaction)
		{
			var cmd = conn.CreateCommand();
			cmd.Transaction = transaction;
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "addSensor";
			cmd.Parameters.Add("@idSensor", SqlDbType.Int).Direction = ParameterDirection.Output;
			cmd.Parameters.Add("@idDevice", SqlDbType.Int);
			cmd.Parameters.Add("@connInfo", SqlDbType.Xml);
			cmd.Parameters.Add("@typeGlobalID", SqlDbType.Int);
			cmd.Parameters.Add("@placeName", SqlDbType.NChar);
			cmd.Parameters.Add("@isActive", SqlDbType.Bit);
			cmd.Parameters.Add("@archived", SqlDbType.TinyInt);
			cmd.Parameters.Add("@senParams", SqlDbType.Xml);
			cmd.Parameters.Add("@calibration", SqlDbType.Xml);
			return cmd;
		}

		private SqlCommand CreateCommandAddParam(SqlConnection conn, SqlTransaction transaction)
		{
			var cmd = conn.CreateCommand();
			cmd.Transaction = transaction;
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "addParameter";
			cmd.Parameters.Add("@idParameter", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
			cmd.Parameters.Add("@idMeasureObject", SqlDbType.Int);
			cmd.Parameters.Add("@idParamType", SqlDbType.Int);
			cmd.Parameters.Add("@name", SqlDbType.NChar);
			cmd.Parameters.Add("@idJM", SqlDbType.Int);
			cmd.Parameters.Add("@idSensor", SqlDbType.Int);
			cmd.Parameters.Add("@idParamSubtype", SqlDbType.Int);
			return cmd;
		}

		private SqlCommand CreateCommandAddEvent(SqlConnection conn, SqlTransaction transaction)
		{
			var cmd = conn.CreateCommand();
			cmd.Transaction = transaction;
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.CommandText = "addEventCondition";
			cmd.Parameters.Add("@idParameter", SqlDbType.Int);
			cmd.Parameters.Add("@idAggregateValue", SqlDbType.Int);
			cmd.Parameters.Add("@idSign", SqlDbType.TinyInt);
			cmd.Parameters.Add("@start", SqlDbType.DateTime);
			SqlParameter valueParameter = new SqlParameter("@value", SqlDbType.Decimal);
			valueParameter.Precision = 15;
			valueParameter.Scale = 3;
			cmd.Parameters.Add(valueParameter);
			return cmd;
		}

		/// <summary>
		/// Sets up a binary aggregation of type Amount with value true and registers it for the
		/// parameter's id through AddAggreg.
		/// </summary>
		private void AddAggregRoute(BaseParameter bp)
		{
			var aggregBin = new AggregationBinary();
			aggregBin.IdAggregateValue = (int)SystemAgregation.Amount;
			aggregBin.Value = true;
			aggregBin.AddAggreg(bp.IdParameter);
		}

		/// <summary>
		/// Sets up a position aggregation of type ExitAreas with sign Changed and IdArea 0,
		/// registered for the parameter's id through AddAggreg.
		/// </summary>
		private void AddAggregAreas(BaseParameter bp)
		{
			var aggregPos = new AggregationPosition();
			aggregPos.IdAggregateValue = (int)SystemAgregation.ExitAreas;
			aggregPos.IdSign = BoolSign.Changed;
			aggregPos.IdArea = 0;
			aggregPos.AddAggreg(bp.IdParameter);
		}


		#endregion
	}
}
