/*
 * Holds a device and its sensors in fields shared by BaseDevicesRead, which loads them, and
 * BaseDevicesSave, which inserts them. BaseDevices also has static operations on a stored device,
 * and each of them runs one stored procedure in its own transaction through Exec. All database
 * work goes through SqlStmt on AGS.SqlConn. An SqlException is logged, shown in a message box and
 * turned into false, or SqlStmt.NullInt from Save. Any other exception reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using Torlafen.CommonComp;

namespace Torlafen.Devices
{
    /// <summary>
    /// Device (terminal) record with its sensors, shared by the read and save classes, and the
    /// operations on one stored device (Device table).
    /// </summary>
    public class BaseDevices
    {
        /// <summary>
        /// Stays Null until Read finds the row or Save inserts it; a failed Save sets it back to
        /// Null.
        /// </summary>
        public SqlInt32 IdDevice = SqlInt32.Null;
        public string SerialNR = "";
        /// <summary>
        /// A default SqlInt32 is Null, so an unset type is passed to addDevice as NULL.
        /// </summary>
        public SqlInt32 GlobalTypeID;
        public SqlByte Subtype = 0;
        /// <summary>
        /// Read maps a NULL archived column to 0.
        /// </summary>
        public SqlByte DevArchived = 0;
        /// <summary>
        /// State given to a new device (a device is added stopped).
        /// </summary>
        public SqlBoolean ActivateDev = false;
        /// <summary>
        /// Only Read sets it; Save passes ActivateDev instead.
        /// </summary>
        public SqlBoolean IsActive = false;
        public string Phone = "";
        /// <summary>
        /// Saved together with Phone by modDevice.
        /// </summary>
        public SqlBoolean IsActivePhone = false;
        /// <summary>
        /// Read fills it with the non-archived sensors. Save inserts each one and writes the new id
        /// back into that sensor.
        /// </summary>
        public List<BaseSensor> SensorsList = new List<BaseSensor>();
        /// <summary>
        /// Device parameters XML of a configuration template (XmlCfgTemplate).
        /// </summary>
        public string DevParams = "";

        /// <summary>
        /// Name of input index of a device; an index below 0 (no input) gives "-".
        /// </summary>
        public static string GetDevInName(DeviceType type, int index)
        {
            return GetDevInName(type, false, index, SensorTypes.Unknown, Kinds.Unknown);
        }

        public static string GetDevInName(DeviceType type, bool isBinary, int index)
        {
            return GetDevInName(type, isBinary, index, SensorTypes.Unknown, Kinds.Unknown);
        }

        /// <summary>
        /// Only index affects the result; type, isBinary, senType and kind are not used. For
        /// example, 3 gives "3" and -1 gives "-".
        /// </summary>
        public static string GetDevInName(DeviceType type, bool isBinary, int index, SensorTypes senType, Kinds kind)
        {
            if (index < 0)
                return "-";
            return index.ToString();
        }

        /// <summary>
        /// Tool tip of an input: the device type and the input name.
        /// </summary>
        public static string GetToolTip(DeviceType type, bool isBinary, int index)
        {
            return GetToolTip(type, isBinary, index, SensorTypes.Unknown, Kinds.Unknown);
        }

        public static string GetToolTip(DeviceType type, bool isBinary, int index, SensorTypes senType, Kinds kind)
        {
            // For example, input 2 gives "<type name>: 2", and input -1 gives "<type name>: -".
            return string.Format("{0}: {1}", DevTypes.GetTypeName(type, 0), GetDevInName(type, isBinary, index, senType, kind));
        }

        /// <summary>
        /// True when memory-card data of the device is registered for processing (MMCProcessInfo).
        /// </summary>
        public static bool DevToMMCProcessInfo(int idDevice)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT COUNT(*) FROM MMCProcessInfo WHERE idDevice = @idDev ");
                stmt.AddParameter("@idDev", SqlDbType.Int, (SqlInt32)idDevice);
                stmt.PrepareQuery();
                // Convert.ToInt32 turns the scalar object into an int; any count above 0 gives
                // true.
                return Convert.ToInt32(stmt.ExecuteScalar()) > 0;
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                // Runs on every path, including after the return inside try.
                if (stmt != null) stmt.Close();
            }
        }

        /// <summary>
        /// Deletes a device that has no sensors.
        /// </summary>
        public static bool DelDevice(int idDevice)
        {
            // The parameter array holds name, type and value triples, in the layout Exec expects.
            return Exec("Exec delDevice @idDev ", LC.Localizer["Messages.DbSaveError"],
                new object[] { "@idDev", SqlDbType.Int, (SqlInt32)idDevice });
        }

        /// <summary>
        /// Deletes a device together with its sensors and their links.
        /// </summary>
        public static bool DelDeviceExtra(int idDevice)
        {
            return Exec("Exec delDeviceExtra @idDev ", LC.Localizer["Messages.DbSaveError"],
                new object[] { "@idDev", SqlDbType.Int, (SqlInt32)idDevice });
        }

        /// <summary>
        /// Starts (true) or stops (false) a device.
        /// </summary>
        public static bool ChDevState(int idDevice, SqlBoolean state)
        {
            return Exec("Exec modDeviceState @idDev, @isActive ", LC.Localizer["Messages.DbSaveError"],
                new object[] { "@idDev", SqlDbType.Int, (SqlInt32)idDevice, "@isActive", SqlDbType.Bit, state });
        }

        /// <summary>
        /// Saves the SMS reset state and the phone number of a device.
        /// </summary>
        public static bool ModDevice(SqlInt32 idDevice, SqlBoolean isActivePhone, string phone)
        {
            // A null phone is sent as an empty string. It is wrapped as SqlString so Exec gives
            // the parameter a size.
            return Exec("Exec modDevice @idDev, @isActivePhone, @phone ", LC.Localizer["Messages.DbSaveError"],
                new object[] { "@idDev", SqlDbType.Int, idDevice, "@isActivePhone", SqlDbType.Bit, isActivePhone,
                    "@phone", SqlDbType.NVarChar, (SqlString)(phone ?? "") });
        }

        /// <summary>
        /// Moves the sensors of the old device to the new one (device exchange); the old device is archived.
        /// </summary>
        public static bool SwitchDev(int idOld, int idNew)
        {
            return Exec("Exec switchDevice @idOld, @idNew ", LC.Localizer["Messages.DbSaveError"],
                new object[] { "@idOld", SqlDbType.Int, (SqlInt32)idOld, "@idNew", SqlDbType.Int, (SqlInt32)idNew });
        }

        /// <summary>
        /// Runs one statement in a transaction; prm holds name, type, value triples.
        /// </summary>
        private static bool Exec(string query, string errText, object[] prm)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.BeginTransaction();
                stmt.Query = query;
                // The loop steps by 3, so prm must hold whole name, type and value triples; any
                // other length throws IndexOutOfRangeException.
                for (int i = 0; i < prm.Length; i += 3)
                {
                    // A prepared statement needs the size of a text parameter.
                    if (prm[i + 2] is SqlString)
                        stmt.AddParameter((string)prm[i], (SqlDbType)prm[i + 1], SqlStmt.CommonNameLen, prm[i + 2]);
                    else
                        stmt.AddParameter((string)prm[i], (SqlDbType)prm[i + 1], prm[i + 2]);
                }
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
                // The statement is closed before the commit, and the error path below also closes
                // it before the rollback.
                stmt.Close();
                stmt.Commit();
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                // A failed rollback is only logged, so the original SQL error is still logged and
                // shown.
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception ex2)
                {
                    Logs.Log(Logs.LogLevel.Error, ex2);
                }
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(errText + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            // Reached only when no SqlException was thrown.
            return true;
        }
    }

    /// <summary>
    /// Device - odczyt z Dbase
    /// </summary>
    public class BaseDevicesRead : BaseDevices
    {
        /// <summary>
        /// Loads the device and its non-archived sensors. Returns false after an SQL error.
        /// </summary>
        public bool Read(int idDevice)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT d.idDevice, RTRIM(d.serialNR), d.globalTypeID, d.subtype, d.archived, d.isActive, ");
                stmt.Append("       RTRIM(d.phone), d.isActivePhone ");
                stmt.Append("  FROM Device d WHERE d.idDevice = @idDev ");
                stmt.AddParameter("@idDev", SqlDbType.Int);
                // The read also runs inside a transaction, which is committed on both the no-row
                // path and the full-read path.
                stmt.PrepareQueryAndBeginTransaction();
                // Sets the @idDev parameter, which was added without a value.
                stmt.SetValue(0, idDevice);
                stmt.Execute();
                // A missing device returns false with no message, and the fields keep their
                // earlier values.
                if (!stmt.Read())
                {
                    stmt.Close();
                    stmt.Commit();
                    return false;
                }
                IdDevice = stmt.GetSqlInt32(0);
                SerialNR = stmt.GetString(1, "");
                GlobalTypeID = stmt.GetSqlInt32(2);
                // NULL subtype, archived, isActive and isActivePhone columns become 0 or false.
                Subtype = stmt.IsNull(3) ? (SqlByte)0 : stmt.GetSqlByte(3);
                DevArchived = stmt.IsNull(4) ? (SqlByte)0 : stmt.GetSqlByte(4);
                IsActive = stmt.IsNull(5) ? SqlBoolean.False : stmt.GetSqlBoolean(5);
                Phone = stmt.GetString(6, "");
                IsActivePhone = stmt.IsNull(7) ? SqlBoolean.False : stmt.GetSqlBoolean(7);
                stmt.Close();

                // The sensor query runs on the same statement and transaction. It adds no
                // parameter, so SetValue(0) below sets the @idDev added for the first query.
                stmt.InitQuery();
                stmt.Append("SELECT s.idSensor, s.idSensorType, RTRIM(s.placeName), s.isActive, s.archived, ");
                stmt.Append("       sc.params, sc.calibration, RTRIM(st.name), st.unit, st.globalID, sdr.connInfo ");
                stmt.Append("  FROM SensorDeviceR sdr ");
                stmt.Append("  JOIN Sensors s ON s.idSensor = sdr.idSensor ");
                stmt.Append("  JOIN SensorTypes st ON st.idSensorType = s.idSensorType ");
                // The LEFT JOIN keeps sensors that have no SensorsConfig row; their params and
                // calibration columns come back NULL.
                stmt.Append("  LEFT JOIN SensorsConfig sc ON sc.idSensor = s.idSensor ");
                // An archived value of NULL counts as not archived, the same as 0.
                stmt.Append(" WHERE sdr.idDevice = @idDev AND (s.archived IS NULL OR s.archived = 0) ");
                // Sorting by id keeps SensorsList in a fixed order from one read to the next.
                stmt.Append(" ORDER BY s.idSensor ");
                stmt.PrepareQuery();
                stmt.SetValue(0, idDevice);
                stmt.Execute();
                // Cleared so that reading again replaces the sensors instead of adding duplicates.
                SensorsList.Clear();
                while (stmt.Read())
                {
                    BaseSensor sensor = new BaseSensor();
                    sensor.IdSensor = stmt.GetSqlInt32(0);
                    sensor.IdSensorType = stmt.GetSqlInt32(1);
                    sensor.PlaceName = stmt.GetString(2, "");
                    // Unlike the device's own flags, a sensor's isActive is read without a NULL
                    // check.
                    sensor.IsActive = stmt.GetSqlBoolean(3);
                    sensor.Archived = stmt.IsNull(4) ? (SqlByte)0 : stmt.GetSqlByte(4);
                    sensor.Params = stmt.GetXmlString(5, "");
                    sensor.Calibration = stmt.GetXmlString(6, "");
                    sensor.TypeName = stmt.GetString(7, "");
                    sensor.Unit = stmt.GetString(8, "");
                    sensor.TypeGlobalID = stmt.GetSqlInt32(9);
                    sensor.ConnInfo = stmt.GetXmlString(10, "");
                    // The kind and input the list and the menu read come from the connection info.
                    XmlConnInfo connInfo = new XmlConnInfo(sensor.ConnInfo);
                    sensor.Kind = connInfo.GetKind();
                    sensor.DevInIndex = connInfo.GetDevInIndex();
                    sensor.TlmStartPos = connInfo.TlmStartPos();
                    sensor.TlmLength = connInfo.TlmLength();
                    SensorsList.Add(sensor);
                }
                stmt.Close();
                stmt.Commit();
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception ex2)
                {
                    Logs.Log(Logs.LogLevel.Error, ex2);
                }
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                // Runs after every return and catch, so the statement is closed on every path.
                if (stmt != null) stmt.Close();
            }
            return true;
        }
    }

    /// <summary>
    /// Device - zapis do Dbase
    /// </summary>
    public class BaseDevicesSave : BaseDevices
    {
        /// <summary>
        /// Inserts the device (addDevice, which refuses a serial number already stored), its
        /// phone settings and its sensors in one transaction. Returns the new id or SqlStmt.NullInt.
        /// </summary>
        public int Save()
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                // The device, its phone and all its sensors are inserted in one transaction; an
                // error at any step rolls back every insert.
                stmt.BeginTransaction();
                stmt.Query = "EXEC addDevice @deviceId OUTPUT, @serialNR, @idDevGlobalType, @subtype, @archived, @isActive";
                stmt.AddParameter("@deviceId", SqlDbType.Int, ParameterDirection.Output);
                // NChar pads the serial number to a fixed length; Read's RTRIM removes that
                // padding again.
                stmt.AddParameter("@serialNR", SqlDbType.NChar, SqlStmt.CommonNameLen, SerialNR);
                stmt.AddParameter("@idDevGlobalType", SqlDbType.Int, GlobalTypeID);
                stmt.AddParameter("@subtype", SqlDbType.TinyInt, Subtype);
                stmt.AddParameter("@archived", SqlDbType.TinyInt, DevArchived);
                // A new device takes ActivateDev as its state, not IsActive.
                stmt.AddParameter("@isActive", SqlDbType.Bit, ActivateDev);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
                // The output value comes back as an object, so it is unboxed to int before it
                // becomes SqlInt32.
                IdDevice = (SqlInt32)(int)stmt.GetValue("@deviceId");

                // The parameters are cleared before each statement so the previous statement's
                // names and values are not sent again.
                stmt.ClearParams();
                stmt.Query = "Exec modDevice @idDev, @isActivePhone, @phone ";
                stmt.AddParameter("@idDev", SqlDbType.Int, IdDevice);
                stmt.AddParameter("@isActivePhone", SqlDbType.Bit, IsActivePhone);
                stmt.AddParameter("@phone", SqlDbType.NVarChar, SqlStmt.CommonNameLen, (SqlString)(Phone ?? ""));
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();

                foreach (BaseSensor sensor in SensorsList)
                {
                    stmt.ClearParams();
                    stmt.Query = "EXEC addSensor @idDevice, @connInfo, @typeGlobalID, @placeName, @isActive, @archived, @senParams, @calibration, @idSensor OUTPUT";
                    stmt.AddParameter("@idDevice", SqlDbType.Int, IdDevice);
                    // Each sensor is linked to the device id returned above, so this loop must run
                    // after addDevice.
                    stmt.AddParameter("@connInfo", SqlDbType.Xml, SqlStmt.XmlLen, sensor.ConnInfo);
                    stmt.AddParameter("@typeGlobalID", SqlDbType.Int, sensor.TypeGlobalID);
                    // Padded like the serial number; Read trims it with RTRIM.
                    stmt.AddParameter("@placeName", SqlDbType.NChar, SqlStmt.LongNameLen, sensor.PlaceName);
                    stmt.AddParameter("@isActive", SqlDbType.Bit, sensor.IsActive);
                    stmt.AddParameter("@archived", SqlDbType.TinyInt, sensor.Archived);
                    stmt.AddParameter("@senParams", SqlDbType.Xml, SqlStmt.XmlLen, sensor.Params);
                    stmt.AddParameter("@calibration", SqlDbType.Xml, SqlStmt.XmlLen, sensor.Calibration);
                    stmt.AddParameter("@idSensor", SqlDbType.Int, ParameterDirection.Output);
                    stmt.PrepareQuery();
                    stmt.ExecuteNonQuery();
                    // The new sensor id is written back into the object in SensorsList.
                    sensor.IdSensor = (SqlInt32)(int)stmt.GetValue("@idSensor");
                }
                stmt.Close();
                stmt.Commit();
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception ex2)
                {
                    Logs.Log(Logs.LogLevel.Error, ex2);
                }
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // Set to Null so that neither the field nor the return value looks like a saved
                // device.
                IdDevice = SqlInt32.Null;
                return SqlStmt.NullInt;
            }
            // Reached only after addDevice has set IdDevice, so Value does not throw.
            return IdDevice.Value;
        }
    }
}
