/*
 * Holds, for one client database, an in-memory set of vehicles with their parameters, alert
 * definitions, recipients and running tasks. It turns incoming messages into alerts that are
 * written to the database and queued. Refresh reads the tables into a new dictionary and swaps it
 * in only when every query succeeded, reusing surviving vehicle and definition objects so their
 * running state carries over. Until a Refresh succeeds the set is empty and messages do nothing.
 * ProcessMessage routes each message to its vehicles, and HandleAlerts and SaveAlert store each
 * alert, remembering open ones in mOpenAlerts so their end updates the same row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Torlafen.DataTypes;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
	/// <summary>
	/// The alerts of one client database: its vehicles (MeasureObject) with their alert
	/// definitions, recipients and tasks, loaded by Refresh. ProcessMessage hands each message to
	/// the vehicles it concerns, writes the alerts they raise (Alarms, AlarmLocation,
	/// AlarmParameters) and queues them, the notices and the task reminders to the sender.
	/// </summary>
	class AlertObj
	{
		/// <summary>The module's message manager, set by AlertsMngr.Start before any object is made.</summary>
		public static IMsgManager MsgManager = null;

		private string mDBName;
		private ConnectionMngr mConnection;
		/// <summary>
		/// While no sender is set, alerts are still written to the database but nothing is queued.
		/// </summary>
		private AlertSender mSender = null;
		/// <summary>
		/// Keyed by idMeasureObject. In this class the dictionary is only ever replaced whole by
		/// Refresh.
		/// </summary>
		private Dictionary<int, MeasureObject> mObjects = new Dictionary<int, MeasureObject>();
		/// <summary>The Alarms row of each open alert, so its end updates the same row.</summary>
		private Dictionary<Alert, int> mOpenAlerts = new Dictionary<Alert, int>();
		/// <summary>
		/// Counts vehicle-definition pairs set up by the last load, not distinct definitions.
		/// </summary>
		private int mDefinitionCnt = 0;

		/// <summary>
		/// Touches no database; nothing is loaded until Refresh.
		/// </summary>
		public AlertObj(string dbName, ConnectionMngr conn)
		{
			mDBName = dbName;
			mConnection = conn;
		}

		#region loading
		/// <summary>
		/// Reloads the vehicles, their parameters, alert definitions with recipients and running
		/// tasks. Definitions kept from the last load keep their open alerts. False when the
		/// database cannot be read.
		/// </summary>
		public bool Refresh()
		{
			// Declared outside the try so the finally block can close a reader that was still open
			// when a query threw.
			SqlDataReader rdr = null;
			try
			{
				SqlConnection conn = mConnection.GetConnection();
				if (conn == null)
					return false;
				Use(conn);

				// Filled apart from mObjects, so vehicles not returned here drop out at the swap,
				// and a failure leaves the old set in use.
				Dictionary<int, MeasureObject> objects = new Dictionary<int, MeasureObject>();
				SqlCommand cmd = conn.CreateCommand();
				cmd.CommandText = "SELECT mo.idMeasureObject, RTRIM(mo.name), mo.idOwner, RTRIM(o.name), " +
					"v.maxSpeed, v.idleEngSpeed, v.combustion, v.fuelCalc " +
					"FROM MeasureObjects mo JOIN Owners o ON (o.idOwner = mo.idOwner) " +
					"LEFT JOIN MOVehicles v ON (v.idMeasureObject = mo.idMeasureObject) " +
					"WHERE mo.archived IS NULL OR mo.archived = 0";
				rdr = cmd.ExecuteReader();
				while (rdr.Read())
				{
					int id = rdr.GetInt32(0);
					MeasureObject mo;
					// A vehicle kept from the last load is reused so its definitions, tasks and
					// alert state stay with it; only the row fields below are overwritten.
					if (!mObjects.TryGetValue(id, out mo))
					{
						mo = new MeasureObject();
						mo.IdMO = id;
					}
					mo.Name = rdr.IsDBNull(1) ? "" : rdr.GetString(1);
					mo.IdOwner = rdr.GetInt32(2);
					mo.OwnerName = rdr.IsDBNull(3) ? "" : rdr.GetString(3);
					// The vehicle's limits the standard alarms compare with (AlertDefinition.RefreshData).
					mo.MaxSpeed = rdr.IsDBNull(4) ? (short)0 : Convert.ToInt16(rdr.GetValue(4));
					mo.IdleEngineSpeed = rdr.IsDBNull(5) ? 0 : Convert.ToInt32(rdr.GetValue(5));
					mo.ExcessLimit = rdr.IsDBNull(6) ? 0f : Convert.ToSingle(rdr.GetValue(6));
					mo.CalcType = rdr.IsDBNull(7) ? EFuelCalc.None : (EFuelCalc)Convert.ToInt32(rdr.GetValue(7));
					// Parameters are rebuilt from scratch by the next query.
					mo.Parameters.Clear();
					objects.Add(id, mo);
				}
				rdr.Close();

				cmd.CommandText = "SELECT idParameter, idMeasureObject, idParamType, RTRIM(name) FROM Parameters " +
					"WHERE Archived IS NULL OR Archived = 0";
				rdr = cmd.ExecuteReader();
				while (rdr.Read())
				{
					MeasureObject mo;
					// Parameters of vehicles not loaded above are skipped.
					if (!objects.TryGetValue(rdr.GetInt32(1), out mo))
						continue;
					Parameter p = new Parameter();
					p.IdParameter = rdr.GetInt32(0);
					p.ParamType = (ParamTypes)rdr.GetInt32(2);
					p.Name = rdr.IsDBNull(3) ? "" : rdr.GetString(3);
					mo.Parameters.Add(p);
				}
				rdr.Close();

				LoadDefinitions(cmd, objects);
				LoadTasks(cmd, objects);

				// Reached only after all four queries succeeded, so readers of mObjects see either
				// the old set or the complete new one.
				mObjects = objects;
				return true;
			}
			catch (Exception e)
			{
				LogMgr.Log(LogMgr.LogLevel.Error, e);
				return false;
			}
			finally
			{
				if (rdr != null && !rdr.IsClosed) rdr.Close();
			}
		}

		/// <summary>
		/// One row of the definition query. A definition with several RelAlarmDefinitions targets
		/// gives several rows.
		/// </summary>
		private class DefRow
		{
			public int IdAlarmDef;
			public int IdAlarmType;
			public string Params;
			public string Name;
			public ETypeGroup Group;
			public int? IdOwner;
			public int? IdMO;
		}

		/// <summary>
		/// One receiver row. Its Recipient object is built once and the same instance is added to
		/// every definition it matches.
		/// </summary>
		private class RecRow
		{
			public int IdAlarmDef;
			public int? IdOwner;
			public int? IdMO;
			public AlertRecipient Recipient;
		}

		/// <summary>
		/// A definition applies to a vehicle named in RelAlarmDefinitions, or to every vehicle of
		/// the owner named there (no vehicle), or to all (neither); its receivers narrow the same
		/// way.
		/// </summary>
		private void LoadDefinitions(SqlCommand cmd, Dictionary<int, MeasureObject> objects)
		{
			List<DefRow> defs = new List<DefRow>();
			cmd.CommandText = "SELECT ad.idAlarmDef, ad.idAlarmType, CAST(ad.params AS nvarchar(MAX)), RTRIM(at.name), at.typeGroup, " +
				"rel.idOwner, rel.idMeasureObject " +
				"FROM AlarmDefinitions ad JOIN AlarmTypes at ON (at.idAlarmType = ad.idAlarmType) " +
				"JOIN RelAlarmDefinitions rel ON (rel.idAlarmDef = ad.idAlarmDef) " +
				"WHERE ad.archived IS NULL OR ad.archived = 0";
			using (SqlDataReader rdr = cmd.ExecuteReader())
			{
				while (rdr.Read())
				{
					DefRow d = new DefRow();
					d.IdAlarmDef = rdr.GetInt32(0);
					d.IdAlarmType = rdr.GetInt32(1);
					d.Params = rdr.IsDBNull(2) ? null : rdr.GetString(2);
					d.Name = rdr.IsDBNull(3) ? "" : rdr.GetString(3);
					// The group is read before the type is cleared below, so CreateParams can
					// still pick the class for user types.
					d.Group = (ETypeGroup)Convert.ToInt32(rdr.GetValue(4));
					// AlertDefinition reads its type as an EStandardAlarms number; a user type's id (an
					// identity of AlarmTypes) may equal any of them, so it gets none (0) there.
					if (d.Group == ETypeGroup.ANALOG || d.Group == ETypeGroup.Binary || d.Group == ETypeGroup.COMPLEX)
						d.IdAlarmType = 0;
					d.IdOwner = rdr.IsDBNull(5) ? (int?)null : rdr.GetInt32(5);
					d.IdMO = rdr.IsDBNull(6) ? (int?)null : rdr.GetInt32(6);
					defs.Add(d);
				}
			}

			// All receivers are read at once and matched per vehicle below; a receiver without a
			// Persons row drops out through the inner join.
			List<RecRow> recs = new List<RecRow>();
			cmd.CommandText = "SELECT r.idAlarmDef, r.idOwner, r.idMeasureObject, r.msgType, RTRIM(p.email), RTRIM(p.cellPhone), r.idUser " +
				"FROM AlarmReceivers r JOIN Persons p ON (p.idUser = r.idUser)";
			using (SqlDataReader rdr = cmd.ExecuteReader())
			{
				while (rdr.Read())
				{
					RecRow r = new RecRow();
					r.IdAlarmDef = rdr.GetInt32(0);
					r.IdOwner = rdr.IsDBNull(1) ? (int?)null : rdr.GetInt32(1);
					r.IdMO = rdr.IsDBNull(2) ? (int?)null : rdr.GetInt32(2);
					r.Recipient = new AlertRecipient();
					r.Recipient.MsgType = (ERecipientMsgType)Convert.ToInt32(rdr.GetValue(3));
					r.Recipient.Email = rdr.IsDBNull(4) ? "" : rdr.GetString(4);
					r.Recipient.Phone = rdr.IsDBNull(5) ? "" : rdr.GetString(5);
					r.Recipient.IdUser = rdr.GetInt32(6);
					recs.Add(r);
				}
			}

			int cnt = 0;
			foreach (MeasureObject mo in objects.Values)
			{
				// Each definition reached below clears its Marker, with MarkAlerts before and
				// RemoveAlerts after bracketing the pass for this vehicle.
				mo.MarkAlerts();
				foreach (DefRow d in defs)
				{
					if (!Applies(d.IdOwner, d.IdMO, mo))
						continue;
					AlertDefinition ad = mo.GetAlertDefinition(d.IdAlarmDef);
					// A kept definition whose type changed is replaced, losing its state, while
					// one with the same id and type is reused. For example, definition 5 moving
					// from HighSpeed to TimeOutIdle gets a new AlertDefinition built on
					// TimeOutIdleParams.
					if (ad == null || ad.IdAlarmType != d.IdAlarmType)
					{
						if (ad != null)
							mo.AlertsDef.Remove(ad);
						AlertParams par = CreateParams(mo, d.IdAlarmType, d.Group);
						// An unhandled type is logged and skipped for this vehicle without being
						// counted. Any earlier definition with this id was already removed above.
						if (par == null)
						{
							LogMgr.Log(LogMgr.LogLevel.Warning, "AlertModule: {0} alarm type {1} is not handled", mDBName, d.IdAlarmType);
							continue;
						}
						ad = new AlertDefinition(mo, d.IdAlarmType, par);
						ad.IdAlarmDef = d.IdAlarmDef;
						// SetParams runs only for a newly made definition, so a reused one keeps
						// the parameters it was built with.
						if (!string.IsNullOrEmpty(d.Params))
							ad.SetParams(d.Params);
						mo.AlertsDef.Add(ad);
					}
					ad.Marker = false;
					ad.Name = d.Name;
					ad.IdGroup = d.Group;
					ad.RefreshData(mo);
					// Recipients are rebuilt on each load. A receiver row with IdMO 12 on a
					// definition for owner 7 is added only to vehicle 12, not to the owner's other
					// vehicles.
					ad.Recipients.Clear();
					foreach (RecRow r in recs)
					{
						if (r.IdAlarmDef == d.IdAlarmDef && Applies(r.IdOwner, r.IdMO, mo))
							ad.Recipients.Add(r.Recipient);
					}
					// A definition for an owner with three vehicles adds 3. A vehicle matched
					// through two rel rows adds 2, though the second pass only refreshes the same
					// object.
					cnt++;
				}
				mo.RemoveAlerts();
			}
			mDefinitionCnt = cnt;
		}

		/// <summary>
		/// The vehicle id decides alone when present, even if an owner is also given. With idOwner
		/// 7 and idMO 12, only vehicle 12 matches, whatever its owner.
		/// </summary>
		private static bool Applies(int? idOwner, int? idMO, MeasureObject mo)
		{
			if (idMO.HasValue)
				return idMO.Value == mo.IdMO;
			if (idOwner.HasValue)
				return idOwner.Value == mo.IdOwner;
			return true;
		}

		/// <summary>The condition class of an alarm type: by its group for user types, else by the standard type.</summary>
		private AlertParams CreateParams(MeasureObject mo, int idAlarmType, ETypeGroup group)
		{
			// User types reach here with idAlarmType 0, so their group alone picks the class.
			switch (group)
			{
				case ETypeGroup.ANALOG: return new AnalogAlarmParams();
				case ETypeGroup.Binary: return new BinaryAlarmParams();
				case ETypeGroup.COMPLEX: return new ComplexAlarmParams();
			}
			switch ((EStandardAlarms)idAlarmType)
			{
				case EStandardAlarms.HighSpeed: return new HighSpeedParams();
				case EStandardAlarms.TimeOutIdle: return new TimeOutIdleParams();
				// These classes take the vehicle's values at creation: ExcessLimit and CalcType
				// from the vehicle query, the Tasks the vehicle holds at that moment, and the
				// DISTANCE parameter id among the parameters just loaded.
				case EStandardAlarms.ExcessFuelConsuption: return new ExcessFuelParams(mo.ExcessLimit, mo.CalcType);
				case EStandardAlarms.Time: return new FromSheduleParams(mo.Tasks);
				case EStandardAlarms.FuelChange: return new FuelTheftParams();
				case EStandardAlarms.RouteEnd: return new LostPointParams();
				case EStandardAlarms.DistanceCounter: return new DistanceParams(0, mo.GetParameterId(ParamTypes.DISTANCE));
				case EStandardAlarms.WorkTimeCounter: return new WorkTimeParams(0);
				case EStandardAlarms.DevicesOff: return new OffDeviceParams();
				case EStandardAlarms.ACrash: return new CrashParams();
				case EStandardAlarms.LowBattery: return new LowBatteryParams();
				case EStandardAlarms.GPSSignalLost: return new GPSSignalLostParams();
				case EStandardAlarms.NO_WORKER_RFID: return new NoWorkerRFIDParams();
				case EStandardAlarms.AutoTowing: return new AutoTowingParams();
			}
			// Null makes LoadDefinitions log the type and skip it.
			return null;
		}

		/// <summary>The running tasks of the vehicles, with the person to remind.</summary>
		private void LoadTasks(SqlCommand cmd, Dictionary<int, MeasureObject> objects)
		{
			// Every known task is marked here. Rows found below clear the mark, and the sweep at
			// the end drops the rest, so finished or deleted tasks disappear.
			foreach (MeasureObject mo in objects.Values)
				foreach (Task t in mo.Tasks)
					t.Marker = true;
			cmd.CommandText = "SELECT te.idTaskEvent, te.idMeasureObject, te.idUser, te.expireTime, te.state, RTRIM(tt.name), tt.remindBefore, " +
				"RTRIM(p.email), RTRIM(p.cellPhone), RTRIM(p.name), RTRIM(p.lastName), te.idTaskType " +
				"FROM MObjectTaskEvents te JOIN TaskTypes tt ON (tt.idTaskType = te.idTaskType) " +
				"LEFT JOIN Persons p ON (p.idUser = te.idUser) WHERE te.state = @state";
			cmd.Parameters.Clear();
			// Only STARTED tasks are read, so a task that moved to another state is removed by the
			// sweep.
			cmd.Parameters.Add("@state", SqlDbType.TinyInt).Value = (byte)ETaskEventState.STARTED;
			using (SqlDataReader rdr = cmd.ExecuteReader())
			{
				while (rdr.Read())
				{
					MeasureObject mo;
					// Rows without a vehicle, or for a vehicle not loaded, are skipped.
					if (rdr.IsDBNull(1) || !objects.TryGetValue(rdr.GetInt32(1), out mo))
						continue;
					Task t = mo.GetTask(rdr.GetInt32(0));
					t.Marker = false;
					t.IdUser = rdr.IsDBNull(2) ? 0 : rdr.GetInt32(2);
					t.ExpireTime = rdr.GetDateTime(3);
					t.State = (ETaskEventState)Convert.ToInt32(rdr.GetValue(4));
					t.Name = rdr.IsDBNull(5) ? "" : rdr.GetString(5);
					// The reminder falls remindBefore seconds before expiry. Expiry 12:00 with
					// remindBefore 3600 gives 11:00, and a null remindBefore reminds at expiry
					// itself.
					t.RemindTime = rdr.IsDBNull(6) ? t.ExpireTime : t.ExpireTime.AddSeconds(-Convert.ToInt64(rdr.GetValue(6)));
					t.UserEmail = rdr.IsDBNull(7) ? null : rdr.GetString(7);
					t.UserPhone = rdr.IsDBNull(8) ? null : rdr.GetString(8);
					t.IdTaskType = rdr.GetInt32(11);
					// Trimming means a missing first or last name leaves no stray space, and a
					// task without a person gets an empty name.
					t.UserName = ((rdr.IsDBNull(9) ? "" : rdr.GetString(9)) + " " + (rdr.IsDBNull(10) ? "" : rdr.GetString(10))).Trim();
				}
			}
			// Leaves the command without @state.
			cmd.Parameters.Clear();
			foreach (MeasureObject mo in objects.Values)
				mo.Tasks.RemoveAll(t => t.Marker);
		}
		#endregion

		#region messages
		/// <summary>
		/// Gives the message to the vehicles it concerns. False when the database could not be
		/// written, so the block drops this object until its next scan finds the database again.
		/// </summary>
		public bool ProcessMessage(AlertMessage msg)
		{
			try
			{
				switch (msg.Type)
				{
					case AlertMessageTypes.MOParams:
						MeasureParamsMessage mpm = (MeasureParamsMessage)msg;
						foreach (MeasureObject mo in mObjects.Values)
						{
							// Only vehicles that own one of the message's parameters see it.
							if (!mo.HaveParameter(mpm.Values))
								continue;
							// The same message object goes to every vehicle, so Subtypes must be
							// overwritten with this vehicle's own right before its alert and
							// notification pass.
							mpm.Subtypes = mo.Subtypes;
							HandleAlerts(mo.CreateAlert(mpm));
							List<Notification> notices = mo.CreateNontification(mpm);
							if (notices != null && mSender != null)
								foreach (Notification n in notices)
									mSender.AddNoticeToQueue(n);
						}
						break;
					case AlertMessageTypes.FuelChange:
						ForObject(((FuelMessage)msg).Data.IdMO, msg);
						break;
					case AlertMessageTypes.RouteEnd:
						ForObject(((RouteEndMessage)msg).Data.IdMO, msg);
						break;
					case AlertMessageTypes.FuelUsage:
						ForObject(((FuelUsageMessage)msg).Data.IdMO, msg);
						break;
					case AlertMessageTypes.DistanceCounter:
						ForObject(((DistanceCounterMessage)msg).Data.IdMO, msg);
						break;
					case AlertMessageTypes.WorkTime:
						ForObject(((WorkTimeMessage)msg).Data.IdMO, msg);
						break;
					case AlertMessageTypes.OffDevices:
						// OffDeviceParams reads the first entry only, so each device goes alone.
						foreach (LastDevConnection ldc in ((OffDevicesMessage)msg).Data)
						{
							// Every vehicle with this device id gets its own one-entry copy, named
							// for this database.
							foreach (MeasureObject mo in mObjects.Values)
							{
								if (mo.IdDevice != ldc.IdDevice)
									continue;
								OffDevicesMessage one = new OffDevicesMessage(mDBName);
								one.Data = new List<LastDevConnection>();
								one.Data.Add(ldc);
								HandleAlerts(mo.CreateAlert(one));
							}
						}
						break;
					case AlertMessageTypes.Time:
						// Every vehicle gets the time message: first its alerts, then ClearTasks,
						// then CreateMessages, whose reminders are tagged with this database and
						// queued.
						foreach (MeasureObject mo in mObjects.Values)
						{
							HandleAlerts(mo.CreateAlert(msg));
							mo.ClearTasks();
							List<SheduleMessage> lst = mo.CreateMessages();
							if (lst != null && mSender != null)
								foreach (SheduleMessage sm in lst)
								{
									sm.DBName = mDBName;
									mSender.AddMessageToQueue(sm);
								}
						}
						break;
				}
				return true;
			}
			catch (SqlException e)
			{
				// Only a database error makes the block drop this object.
				LogMgr.Log(LogMgr.LogLevel.Error, e);
				return false;
			}
			catch (Exception e)
			{
				// Any other error is logged and the object stays active, but vehicles after the
				// failing one miss this message.
				LogMgr.Log(LogMgr.LogLevel.Error, e);
				return true;
			}
		}

		private void ForObject(int idMO, AlertMessage msg)
		{
			MeasureObject mo;
			// Messages for a vehicle not loaded are dropped.
			if (mObjects.TryGetValue(idMO, out mo))
				HandleAlerts(mo.CreateAlert(msg));
		}

		/// <summary>Writes each alert and queues it to the sender.</summary>
		private void HandleAlerts(List<Alert> alerts)
		{
			if (alerts == null)
				return;
			foreach (Alert a in alerts)
			{
				// Each alert is saved before it is queued. If SaveAlert throws, this alert and the
				// rest of the list are not queued, and the exception reaches ProcessMessage.
				a.DBName = mDBName;
				SaveAlert(a);
				if (mSender != null)
					mSender.AddAlertToQueue(a);
			}
		}

		/// <summary>
		/// A new alert gets its Alarms row (with the start position and the values that raised
		/// it); an ended one gets its stop time and position on the same row.
		/// </summary>
		private void SaveAlert(Alert a)
		{
			SqlConnection conn = mConnection.GetConnection();
			if (conn == null)
				throw new InvalidOperationException("AlertModule: no database connection");
			Use(conn);
			SqlCommand cmd = conn.CreateCommand();
			int idAlarm;
			if (a.State == AlertFlag.New)
			{
				cmd.CommandText = "INSERT INTO Alarms (idAlarmDef, idMeasureObject, StartTime, StopTime, DetectTime) " +
					"VALUES (@idAlarmDef, @idMO, @start, @stop, @detect); SELECT CAST(SCOPE_IDENTITY() AS INT)";
				cmd.Parameters.Add("@idAlarmDef", SqlDbType.Int).Value = a.IdAlarmDef;
				cmd.Parameters.Add("@idMO", SqlDbType.Int).Value = a.IdMeasureObject;
				cmd.Parameters.Add("@start", SqlDbType.DateTime).Value = a.Start;
				cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = a.Stop.HasValue ? (object)a.Stop.Value : DBNull.Value;
				// DetectTime is the server clock in UTC, not the alert's own start time.
				cmd.Parameters.Add("@detect", SqlDbType.DateTime).Value = DateTime.UtcNow;
				idAlarm = Convert.ToInt32(cmd.ExecuteScalar());

				// The command is reused, so its parameters are cleared before each new statement
				// to avoid duplicate names.
				cmd.Parameters.Clear();
				cmd.CommandText = "INSERT INTO AlarmLocation (idAlarm, latStart, lonStart) VALUES (@idAlarm, @lat, @lon)";
				cmd.Parameters.Add("@idAlarm", SqlDbType.Int).Value = idAlarm;
				cmd.Parameters.Add("@lat", SqlDbType.Float).Value = a.StartLocation != null ? (object)a.StartLocation.Latitude : DBNull.Value;
				cmd.Parameters.Add("@lon", SqlDbType.Float).Value = a.StartLocation != null ? (object)a.StartLocation.Longitude : DBNull.Value;
				cmd.ExecuteNonQuery();

				foreach (ParamState ps in a.Params)
				{
					cmd.Parameters.Clear();
					cmd.CommandText = "INSERT INTO AlarmParameters (idAlarm, idParameter, value, measTime) VALUES (@idAlarm, @idParameter, @value, @time)";
					cmd.Parameters.Add("@idAlarm", SqlDbType.Int).Value = idAlarm;
					cmd.Parameters.Add("@idParameter", SqlDbType.Int).Value = ps.IdParameter;
					cmd.Parameters.Add("@value", SqlDbType.Decimal).Value = ps.Value;
					cmd.Parameters.Add("@time", SqlDbType.DateTime).Value = ps.Time;
					cmd.ExecuteNonQuery();
				}
				// An alert that already has a stop time is complete at once and is not remembered.
				if (!a.Stop.HasValue)
					mOpenAlerts[a] = idAlarm;
			}
			else if (mOpenAlerts.TryGetValue(a, out idAlarm))
			{
				// Only alerts opened through this object are found, looked up by the Alert's own
				// equality; an end without an entry writes nothing.
				mOpenAlerts.Remove(a);
				cmd.CommandText = "UPDATE Alarms SET StopTime = @stop WHERE idAlarm = @idAlarm; " +
					"UPDATE AlarmLocation SET latStop = @lat, lonStop = @lon WHERE idAlarm = @idAlarm";
				cmd.Parameters.Add("@idAlarm", SqlDbType.Int).Value = idAlarm;
				// An ended alert without Stop sets StopTime to NULL.
				cmd.Parameters.Add("@stop", SqlDbType.DateTime).Value = a.Stop.HasValue ? (object)a.Stop.Value : DBNull.Value;
				cmd.Parameters.Add("@lat", SqlDbType.Float).Value = a.StopLocation != null ? (object)a.StopLocation.Latitude : DBNull.Value;
				cmd.Parameters.Add("@lon", SqlDbType.Float).Value = a.StopLocation != null ? (object)a.StopLocation.Longitude : DBNull.Value;
				cmd.ExecuteNonQuery();
			}
		}

		private void Use(SqlConnection conn)
		{
			// Switches only when the names differ ignoring case, so Fleet and FLEET need no
			// switch.
			if (!string.Equals(conn.Database, mDBName, StringComparison.OrdinalIgnoreCase))
				conn.ChangeDatabase(mDBName);
		}
		#endregion

		#region notices
		/// <summary>A notice set by a user on a vehicle, with its recipients (1: e-mail, 2: SMS).</summary>
		public void AddNotice(NewNotice msg)
		{
			MeasureObject mo;
			// A notice for a vehicle not loaded is ignored.
			if (!mObjects.TryGetValue(msg.IdMO, out mo))
				return;
			// The notice with this id gets its fields replaced and its recipient lists rebuilt.
			Notification n = mo.GetNotification(msg.IdNotificaton);
			n.DBName = mDBName;
			n.Vehicle = mo.Name;
			n.Type = msg.Type;
			n.CreateTime = msg.CreateTime;
			n.Params = msg.Params;
			n.MailRecipients.Clear();
			n.SMSRecipients.Clear();
			foreach (NoticeRecipient r in msg.Recipients)
			{
				// MsgType is tested bit by bit, so a recipient with both bits set goes on both
				// lists. A set bit with an empty address adds nothing.
				if ((r.MsgType & (byte)ERecipientMsgType.Email) != 0 && !string.IsNullOrEmpty(r.Mail))
					n.MailRecipients.Add(r.Mail);
				if ((r.MsgType & (byte)ERecipientMsgType.Phone) != 0 && !string.IsNullOrEmpty(r.CellPhone))
					n.SMSRecipients.Add(r.CellPhone);
			}
		}

		public void DelNotice(int idMo, int idNotifi)
		{
			MeasureObject mo;
			if (mObjects.TryGetValue(idMo, out mo))
				mo.DelNotice(idNotifi);
		}
		#endregion

		public string DBName
		{
			get { return mDBName; }
		}

		public int DefinitionCnt
		{
			get { return mDefinitionCnt; }
		}

		/// <summary>
		/// HandleAlerts and ProcessMessage read the sender on every message, so setting or clearing
		/// it takes effect for the next one.
		/// </summary>
		public AlertSender Sender
		{
			get { return mSender; }
			set { mSender = value; }
		}
	}
}
