/*
 * Models a terminal sensor and carries the database work for it. Static helpers read calibration
 * and change configuration, parameters, connection info and deletion through stored procedures.
 * Instance code loads linked parameters and answers IsTachograph from TypeGlobalID, ParamList and
 * a devInIndex parsed out of ConnInfo. Every write opens its own transaction through SqlStmt; on
 * SqlException it rolls back, logs, shows a localized message box and reports failure through its
 * return value. BaseSensorRead fills the fields from Sensors, SensorTypes and SensorsConfig.
 * BaseSensorSave sends them to addSensor and links any CompoundSensors to the new key in the same
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using FentaTo;
using System.Xml;
using System.Text.RegularExpressions;
using System.Xml.XPath;

namespace Torlafen.Devices
{
    /// <summary>
    /// Sensor (Odczyt terminala)
    /// </summary>
    public class BaseSensor
    {
        /// <summary>idSensor</summary>
        public SqlInt32 IdSensor;
        /// <summary>Nazwa sensora/wejścia cyfrowego</summary>
        public string PlaceName = "";
        /// <summary>idSensorType </summary>
        public SqlInt32 IdSensorType;
        /// <summary>Nazwa typu sensora</summary>
        public string TypeName;
        /// <summary>Czy sensor jest wykorzystywany i ma być wysyłany do serwera</summary>
        public SqlBoolean IsActive = true;
        /// <summary>Czy archiwizować</summary>
        public SqlByte Archived = 0;
        /// <summary>Parametry konfiguracji sensora w formacie XML</summary>
        public string Params = "";
        /// <summary>Parametry kalibracji sensora</summary>
        public string Calibration = "";
        /// <summary>Zdefiniowana jednostka miary</summary>
        public string Unit = "";
        /// <summary>Konfiguracja połączenia x sensorem (np. dla sensorów I2C)</summary>
        public string ConnInfo = "";
        /// <summary>Indeks sensora odczytywany od urządzenia (obsługa wielu wejść sensorowych)</summary>
        public int DevInIndex = -1;

		/// <summary>Negacja wejścia cyfrowego. Dla potrzeb aplikacji terminala.</summary>
		public int InNegation = -1;
		/// <summary>Negacja wyjścia cyfrowego. Dla potrzeb aplikacji terminala.</summary>
		public int OutNegation = -1;

        /// <summary>Globalny unikalny typ sensora</summary>
        public SqlInt32 TypeGlobalID;

        /// <summary>
        /// Captures the digits of a devInIndex attribute that follows the text connInfo on the same
        /// line, since . does not match a newline. For &lt;connInfo devInIndex="8"/&gt; group 1 is
        /// 8; the lazy digits still take the whole number because a closing quote must follow.
        /// Matching is case-sensitive.
        /// </summary>
        private static readonly string DevInIndexPattern = "connInfo.*devInIndex=\"(\\d+?)\"";
        /// <summary>
        /// Built on first use by GetDevInIndexFromConnInfoXML and then shared by all instances.
        /// </summary>
        private static Regex DevInIndexRegex = null;

        /// <summary>
        /// True only for SensorTing, DigItem and DigitalUnir. Every other type, including the
        /// compound ones, gives false.
        /// </summary>
        public static bool SensorIsBinary(SensorTypes type)
        {
            if (type == SensorTypes.SensorTing || type == SensorTypes.DigItem || type == SensorTypes.DigitalUnir)
                return true;
            else
                return false;
        }

        /// <summary>
        /// True only for the pair, triad and quad compound types.
        /// </summary>
        public static bool SensorIsCompound(SensorTypes type)
        {
            if (type == SensorTypes.Compound_SensorsPair ||
                type == SensorTypes.Compound_SensorsTriad || type == SensorTypes.Compound_SensorsQuad)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the calibration text of a sensor from SensorsConfig. It returns an empty string
        /// when there is no row or the column is null. It also returns an empty string on a
        /// SqlException, after logging it and showing a message box.
        /// </summary>
        public static string GetSensorCfg(int idSensor)
        {
            string result = "";
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.InitQuery();
                stmt.Append(@"select calibration FROM SensorsConfig ");
                stmt.Append(@"where idSensor = @idSensor ");
            
                // The parameter is declared without a value and filled by position after
                // preparation, so SetValue(0, ...) relies on it being the first and only
                // parameter.
                stmt.AddParameter("@idSensor", System.Data.SqlDbType.Int);
                stmt.PrepareQuery();
                stmt.SetValue(0, idSensor);

                stmt.Execute();
                if (stmt.Read() && !stmt.IsNull(0))
                {
                    result = stmt.GetString(0);
                }

                stmt.Close();
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return result;
            }
            finally
            {
                if (stmt != null) stmt.Close();
            }

            return result;
        }

        /// <summary>
        /// The static Mod methods and DelSensor share one pattern: a new transaction, one EXEC,
        /// then close and commit, returning true. On SqlException they roll back, log, show a
        /// message and return false. Only SqlException is caught, so any other exception reaches
        /// the caller.
        /// </summary>
        public static bool ModSensorsConfigCalib(SqlInt32 idSen, string calibTxt)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.BeginTransaction();
                stmt.Query = "Exec modSensorsConfigCalib @idSen, @calib ";
                stmt.AddParameter("@idSen ", SqlDbType.Int, idSen);
                // calibTxt must not be null, because its Length sizes the XML parameter.
                stmt.AddParameter("@calib ", SqlDbType.Xml, (calibTxt.Length + 1), calibTxt);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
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
                    TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }

                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;	// nie udało się zapisać sensora
            }

            return true;
        }

        public static bool ModSensorsParams(SqlInt32 idSen, string p)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.BeginTransaction();
                stmt.Query = "Exec modSensorsParams @idSen, @p ";
                stmt.AddParameter("@idSen ", SqlDbType.Int, idSen);
                stmt.AddParameter("@p ", SqlDbType.Xml, (p.Length + 1), p);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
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
                    TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }

                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;	// nie udało się zapisać
            }

            return true;
        }

        /// <summary>
        /// Sends p as the connection info for the given sensor and device pair to modSensorDeviceR.
        /// </summary>
        public static bool ModConnInfo(SqlInt32 idSen, SqlInt32 idDev, string p)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.BeginTransaction();
                stmt.Query = "Exec modSensorDeviceR @idSen, @idDev, @p ";
                stmt.AddParameter("@idSen ", SqlDbType.Int, idSen);
                stmt.AddParameter("@idDev ", SqlDbType.Int, idDev);
                stmt.AddParameter("@p ", SqlDbType.Xml, (p.Length + 1), p);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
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
                    TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }

                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;	// nie udało się zapisać
            }

            return true;
        }

        /// <summary>
        /// Unlike the other writers, a failed delete shows the Devices.NoDelSensor text without the
        /// server message, though the SqlException is still logged.
        /// </summary>
        public static bool DelSensor(SqlInt32 idSensor)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.BeginTransaction();
                stmt.Query = "Exec delSensor @idSen ";
                stmt.AddParameter("@idSen ", SqlDbType.Int, idSensor);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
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
                    TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }

                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Devices.NoDelSensor"],
                    LC.Localizer["Messages.OpError"], AGS.AppTitle, MessageBoxButtons.OK, MessageBoxIconA.Error, (int)MessageBoxDefaultButton.Button1);
                return false;	// nie udało się zapisać
            }

            return true;
        }

        /// <summary>
        /// Writes the name and Params of the given sensor, keyed by its IdSensor. Params must not
        /// be null because its length sizes the XML parameter.
        /// </summary>
        public static bool ModSensor(BaseSensor sensor)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.BeginTransaction();
                stmt.Query = "Exec modSensor @idSen, @senName, @p ";
                stmt.AddParameter("@idSen", SqlDbType.Int, sensor.IdSensor);
                stmt.AddParameter("@senName", SqlDbType.NChar, SqlStmt.LongNameLen, sensor.PlaceName);
                stmt.AddParameter("@p", SqlDbType.Xml, sensor.Params.Length + 1, sensor.Params);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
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
                    TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }

                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;	// nie udało się zapisać sensora
            }

            return true;
        }

        /// <summary>
        /// Appends one BaseParameter for each row of Parameters tied to IdSensor whose archived
        /// flag is null or 0, copying this sensor's id, type and PlaceName into each. The list is
        /// not cleared first, so a second call adds the same rows again. Any exception is logged
        /// without a message box and returns false, and rows added before it stay in the list.
        /// </summary>
        public bool LoadLinkedParameters()
        {
            SqlConnection db = null;
            try
            {
                db = AGS.SqlConn;
                SqlCommand cmd = db.CreateCommand();
                cmd.CommandText = @"SELECT [idParameter], [idParamType], RTRIM([name]), [idJM], [archived], [idParamSubtype]
           FROM Parameters
          WHERE [idSensor] = @idSensor 
            AND ([archived] IS NULL OR [archived] = 0)";
                // IdSensor is passed as a SqlInt32, so a null key is sent as a database NULL and
                // matches no row.
                cmd.Parameters.Add("@idSensor", SqlDbType.Int).Value = IdSensor;

                using (SqlDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        BaseParameter param = new BaseParameter
                        {
                            IdParameter = r.GetSqlInt32(0),
                            IdParamType = r.GetSqlInt32(1),
                            ParamName = r.GetString(2),
                            IdJM = r.GetSqlInt32(3),
                            Archived = r.GetSqlByte(4),
                            IdParamSubtype = r.GetSqlInt32(5),
                            IdSensor = this.IdSensor, 
                            IdSensorType = this.IdSensorType,
                            SensorName = this.PlaceName
                        };

                        ParamList.Add(param);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                return false;
            }
            finally
            {
                // The connection taken from AGS.SqlConn is given back through
                // AGS.SqlConnMgr.Unlock whether the read succeeds or throws.
                if (db != null) AGS.SqlConnMgr.Unlock(db);
            }
        }

        /// <summary>
        /// Sensors combined into this one. BaseSensorSave links each of them to the new sensor by
        /// its IdSensor, so they must already be stored.
        /// </summary>
        public System.Collections.Generic.List<BaseSensor> CompoundSensors = new System.Collections.Generic.List<BaseSensor>();
        public System.Collections.Generic.List<BaseParameter> ParamList = new System.Collections.Generic.List<BaseParameter>();

        public int ParamsCount;

        /// <summary>
        /// Counts the ParamList entries marked TemplRowActive. It reflects only what has already
        /// been loaded into the list.
        /// </summary>
        public int TemplParamsCnt
        {
			get { return this.ParamList.Where(p => p.TemplRowActive).Count<BaseParameter>(); }
        }

        /// <summary>
        /// True only when three conditions hold: TypeGlobalID is 23, at least one ParamList entry
        /// has TemplRowActive, and ConnInfo yields a devInIndex of 8. A null TypeGlobalID makes the
        /// int cast throw. A missing or unreadable index compares unequal to 8 and gives false.
        /// </summary>
        public bool IsTachograph
        {
            get
            {
                if ((int)TypeGlobalID == 23)
                {
                    if (ParamList.Where(p => p.TemplRowActive).Any<BaseParameter>())
                    {
                        return GetDevInIndexFromConnInfoXML() == 8;
                    }
                }

                return false;
            }
        }

		/// <summary>Wpis w bazie sensorów</summary>
		public int TlmStartPos = -1;
		/// <summary>Wpis w bazie sensorów</summary>
		public int TlmLength = -1;

        public bool IsCompoundSensor;

        public Kinds Kind = Kinds.Unknown;

        /// <summary>
        /// Returns the number in the devInIndex attribute of ConnInfo. It returns null when
        /// ConnInfo is empty, when the pattern does not match, or when the digits do not fit an
        /// int; for example, any eleven-digit value overflows and TryParse fails.
        /// </summary>
        private int? GetDevInIndexFromConnInfoXML()
        {
            if (string.IsNullOrEmpty(ConnInfo))
                return null;

            if (DevInIndexRegex == null)
                DevInIndexRegex = new Regex(DevInIndexPattern, RegexOptions.Compiled);

            int devInIndex = -1;
            Match m = DevInIndexRegex.Match(ConnInfo);
            if (!m.Success || m.Groups.Count < 2)
                return null;
            if (!int.TryParse(m.Groups[1].Value, out devInIndex))
                return null;

            return devInIndex;
        }
    }

    /// <summary>
    /// Sensor - odczyt z Dbase
    /// </summary>
    public class BaseSensorRead : BaseSensor
    {
        /// <summary>
        /// Loads one sensor from Sensors, with its type name, unit and global id from SensorTypes.
        /// Params and calibration come from SensorsConfig through the left join and are read with
        /// an empty-string default, so a missing config row leaves them empty. When no sensor
        /// matches, the fields keep their values and the method still returns true; false means a
        /// SqlException was caught.
        /// </summary>
        public bool Read(int idSensor)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.InitQuery();
                stmt.Append(@"select s.idSensor, s.idSensorType, s.placeName, s.isActive, ");
                stmt.Append(@"s.archived, sc.params, sc.calibration, st.name, st.unit, st.globalID ");
                stmt.Append(@"from Sensors s ");
                stmt.Append(@"JOIN  SensorTypes st ON s.idSensorType = st.idSensorType ");
                stmt.Append(@"LEFT JOIN SensorsConfig sc ON sc.idSensor = s.idSensor ");
                stmt.Append(@"where s.idSensor = @idSensor ");
                stmt.AddParameter("@idSensor", System.Data.SqlDbType.Int);
                // The transaction is opened here together with preparation and committed after the
                // read.
                stmt.PrepareQueryAndBeginTransaction();
                stmt.SetValue(0, idSensor);

                stmt.Execute();
                if (stmt.Read())
                {
                    IdSensor = stmt.GetSqlInt32(0);
                    IdSensorType = stmt.GetSqlInt32(1);
                    // placeName is written as NChar, so the trailing padding is trimmed away on
                    // read.
                    PlaceName = stmt.GetString(2).Trim();
                    IsActive = stmt.GetSqlBoolean(3);
                    Archived = stmt.GetSqlByte(4);
                    Params = stmt.GetXmlString(5, "");
                    Calibration = stmt.GetXmlString(6, "");
                    TypeName = stmt.GetString(7);
                    Unit = stmt.GetString(8);
                    TypeGlobalID = stmt.GetSqlInt32(9);
                }

                stmt.Close();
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
                    TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }

                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null) stmt.Close();
            }

            return true;
        }
    }

    /// <summary>
    /// Sensor - zapis do Dbase
    /// </summary>
    public class BaseSensorSave : BaseSensor
    {
        /// <summary>
        /// Inserts the sensor for device devID through addSensor, stores the output key in IdSensor
        /// and returns it. After a rolled-back SqlException it returns SqlStmt.NullInt instead.
        /// </summary>
        public int Save(int devID)
        {
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.BeginTransaction();
                stmt.Query = "EXEC addSensor @idDevice, @connInfo, @typeGlobalID, @placeName, @isActive, @archived, @senParams, @calibration, @idSensor OUTPUT";
                stmt.AddParameter("@idDevice", SqlDbType.Int, (SqlInt32)devID);
                // ConnInfo, Params and Calibration are sent with the fixed SqlStmt.XmlLen size
                // rather than their own lengths.
                stmt.AddParameter("@connInfo", SqlDbType.Xml, SqlStmt.XmlLen, ConnInfo);
                stmt.AddParameter("@typeGlobalID", SqlDbType.Int, TypeGlobalID);
                stmt.AddParameter("@placeName", SqlDbType.NChar, SqlStmt.LongNameLen, PlaceName);
                stmt.AddParameter("@isActive", SqlDbType.Bit, IsActive);
                stmt.AddParameter("@archived", SqlDbType.TinyInt, Archived);
                stmt.AddParameter("@senParams", SqlDbType.Xml, SqlStmt.XmlLen, Params);
                stmt.AddParameter("@calibration", SqlDbType.Xml, SqlStmt.XmlLen, Calibration);
                // This output parameter receives the new sensor key once the procedure has run.
                stmt.AddParameter("@idSensor", SqlDbType.Int, ParameterDirection.Output);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
                IdSensor = (SqlInt32)(int)stmt.GetValue("@idSensor");
                
                // Compound links are written on the same statement and transaction, so a failure
                // on any child also rolls back the sensor insert. The query is prepared once and
                // only @idPrimarySensor changes per child. For example, for children with keys 5
                // and 9, addCompoundSensor runs twice with the new IdSensor, first with 5, then
                // with 9.
                if(CompoundSensors.Count > 0)
                {
                    stmt.Query = @" EXEC addCompoundSensor @idSens, @idPrimarySensor ";
                    stmt.AddParameter("@idSens", SqlDbType.Int, IdSensor);
                    stmt.AddParameter("@idPrimarySensor", SqlDbType.Int);
                    stmt.PrepareQuery();
                    foreach(var child in CompoundSensors)
                    {
                        stmt.SetValue("@idPrimarySensor", child.IdSensor);
                        stmt.ExecuteNonQuery();
                    }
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
                    TorlafenMessageBox.Show(ex2.Message, LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return SqlStmt.NullInt;
                }

                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + ex.Message,
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return SqlStmt.NullInt;	// nie udało się zapisać sensora
            }

            return (int)IdSensor;
        }
    }
}
