/*
 * Works with two databases. One is a separate fuel knowledge base, reached through its own
 * connection mConn, which is built from the license key. The other is the main database, reached
 * through SqlStmt on AGS.SqlConn. LoadVehicleTypes and Search read from the knowledge base. Save
 * writes a record with its trade mark, model and vehicle type tags there inside one transaction.
 * The knowledge base methods open the connection through ConnectToKnowledgeBase and close it when
 * they finish, so each call connects again. GetDeviceInfo, UpdateTags and GetTagID use the main
 * database. SQL errors are logged, shown in a message box and reported through a null, false or -1
 * result.
 */
namespace Torlafen.Service
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Text;
    using System.Windows.Forms;

    using FentaTo;
    using Torlafen.Devices;
    using Torlafen.DataTypes; 
    using Torlafen.DBTools;
    using Torlafen.FuelAgregationDefs;
    using Torlafen.Kernel;
    using System.Collections.Generic;
    using Torlafen.LangTools;
    using Torlafen.Utils;
    using FentaTo.Log;

    internal partial class BaseFuelKnowledgeBase
    {
        /// <summary>
        /// Save returns false at once when this or Params is null.
        /// </summary>
        public BaseVehiclesRead MObject;
        public AggregationParams Params;
        public List<VehicleTypeObj> Types;
        public TradeMarkObj TradeMark;
        public VehicleModelObj Model;
        public int? ProdYear;
        public DeviceType DevType;
        public FuelSensorType SensorType;
        public string Comment;
        /// <summary>
        /// Compound flag of the sensor for this record.
        /// </summary>
        public bool Compound;
        /// <summary>
        /// When non-zero, Save deletes the existing VehicleTags rows for this id, and
        /// AddVehicleTypes uses it as idAlgParam for the new tags.
        /// </summary>
        public int IdAgg; 
        /// <summary>
        /// When true, Save calls SaveMOData before opening its transaction and stops if that
        /// returns false.
        /// </summary>
        public bool SaveChanges; 

        /// <summary>
        /// Knowledge base connection; ConnectToKnowledgeBase reuses it while it is open, and each
        /// public method closes it on exit.
        /// </summary>
        private SqlConnection mConn;
        /// <summary>
        /// Set by AddTradeMark and read by AddModel, so the mark must be resolved before the model;
        /// with a null TradeMark it keeps its earlier value.
        /// </summary>
        private int mKBTradeMarkId;
        /// <summary>
        /// Set by AddModel, either from an existing row or from addVehicleModel's return value.
        /// </summary>
        private int mKBModelId;

        /// <summary>
        /// Returns all vehicle types ordered by name, with Index holding idVehicleType. Returns
        /// null when the connection cannot be opened or the query fails.
        /// </summary>
        public List<VehicleTypeObj> LoadVehicleTypes()
        {
            SqlDataReader r = null;
            List<VehicleTypeObj> tags;
            VehicleTypeObj rec;

            if (ConnectToKnowledgeBase() == false)
                return null;

            tags = new List<VehicleTypeObj>();
            SqlCommand cmd = mConn.CreateCommand();
            cmd.CommandText = "SELECT idVehicleType, RTRIM(name) FROM VehicleTypes ORDER BY name ";
            try
            {
                r = cmd.ExecuteReader();
                while (r.Read())
                {
                    rec = new VehicleTypeObj();
                    rec.Index = r.GetInt32(0);
                    rec.Name = r.GetString(1);
                    tags.Add(rec);
                }
                r.Close(); r = null;
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // The connection is closed on every path: here, in finally, and again after the
                // block; closing an already closed SqlConnection has no effect.
                mConn.Close();
                return null;
            }
            finally
            {
                if (r != null)
                    r.Close();
                mConn.Close();
            }

            mConn.Close();

            return tags;

        }

        /// <summary>
        /// Builds one SELECT over AlgParams with optional AND clauses. All values except the
        /// vehicle type list are passed as parameters. Returns the rows ordered by client and
        /// vehicle name, or null on connect or query failure.
        /// </summary>
        public List<KBFuelParam> Search(SearchFilterParams filter)
        {
            SqlDataReader r = null;
            List<KBFuelParam> parameters;
            KBFuelParam param;

            if (ConnectToKnowledgeBase() == false)
                return null;
            
            parameters = new List<KBFuelParam>();
            SqlCommand cmd = mConn.CreateCommand();
            StringBuilder sql = new StringBuilder();

            sql.Append("SELECT RTRIM(ap.clientID), RTRIM(ap.vehicleName), RTRIM(tm.name), RTRIM(vm.name), ap.prodYear, ap.deviceType, ap.sensorType, ");
            sql.Append("       ap.interval, ap.capacity, ap.compound, ap.params, ap.description, ap.idMeasureObject ");
            sql.Append("  FROM AlgParams ap ");
            sql.Append("  LEFT OUTER JOIN TradeMark tm ON (tm.idMark = ap.idMark) ");
            sql.Append("  LEFT OUTER JOIN VehicleModels vm ON (vm.idModel = ap.idModel) ");
            // With no criterion set there is no WHERE at all, so every row is returned, including
            // those with a NULL saveTime.
            if (filter.FilterOn)
            {
                sql.Append(" WHERE ap.saveTime IS NOT NULL ");
                if (String.IsNullOrEmpty(filter.TradeMark) == false)
                {
                    sql.Append("   AND tm.name = @tmName ");
                    cmd.Parameters.Add("@tmName", SqlDbType.NChar).Value = filter.TradeMark;
                }
                if (String.IsNullOrEmpty(filter.Model) == false)
                {
                    sql.Append("   AND vm.name = @vmName ");
                    cmd.Parameters.Add("@vmName", SqlDbType.NChar).Value = filter.Model;
                }
                if (filter.Capacity != null)
                {
                    // A Max of Int32.MaxValue means no upper limit. For example, Min 100 with Max
                    // Int32.MaxValue gives capacity >= 100, while Min 100 with Max 200 gives
                    // 100..200 inclusive.
                    if (filter.Capacity.Max != Int32.MaxValue)
                    {
                        sql.Append("   AND ap.capacity >= @cMin AND ap.capacity <= @cMax ");
                        cmd.Parameters.Add("@cMin", SqlDbType.Int).Value = filter.Capacity.Min;
                        cmd.Parameters.Add("@cMax", SqlDbType.Int).Value = filter.Capacity.Max;
                    }
                    else
                    {
                        sql.Append("   AND ap.capacity >= @cMin ");
                        cmd.Parameters.Add("@cMin", SqlDbType.Int).Value = filter.Capacity.Min;
                    }
                }
                // UNKNOWN device type and All sensor types both mean "any" and add no condition.
                if (filter.DevType != DeviceType.UNKNOWN)
                {
                    sql.Append("   AND ap.deviceType = @devType ");
                    cmd.Parameters.Add("@devType", SqlDbType.Int).Value = (int)filter.DevType;
                }
                if (filter.SensorType != FuelSensorType.All)
                {
                    sql.Append("   AND ap.sensorType = @sensorType ");
                    cmd.Parameters.Add("@sensorType", SqlDbType.Int).Value = (int)filter.SensorType;
                }
                // A null Compound matches both compound and simple records.
                if (filter.Compound != null)
                {
                    sql.Append("   AND ap.compound = @compound ");
                    cmd.Parameters.Add("@compound", SqlDbType.Bit).Value = filter.Compound.Value;
                }
                // The type ids are joined into a comma list, e.g. [3, 7] becomes "3, 7" and IN (3,
                // 7). A record matches when it has a tag of any listed type.
                if (filter.Types != null && filter.Types.Count > 0)
                {
                    string types = "";
                    foreach(int type in filter.Types)
                    {
                        if (types == "")
                        {
                            types += type.ToString();
                        }
                        else
                        {
                            types += ", " + type.ToString();
                        }
                    }
                    sql.AppendFormat("   AND ap.idAlgParam IN (SELECT idAlgParam FROM VehicleTags WHERE idVehicleType IN ({0})) ", types);
                }
            }
            sql.Append(" ORDER BY ap.clientID, ap.vehicleName ");

            cmd.CommandText = sql.ToString();
            try
            {
                r = cmd.ExecuteReader();
                while (r.Read())
                {
                    param = new KBFuelParam();
                    param.ClientID = r.GetString(0);
                    param.VehicleName = r.GetString(1);
                    // Trade mark and model come from left joins, so missing ones are turned into
                    // empty strings.
                    if (r.IsDBNull(2) == false)
                        param.TradeMark = r.GetString(2);
                    else
                        param.TradeMark = "";
                    if (r.IsDBNull(3) == false)
                        param.Model = r.GetString(3);
                    else
                        param.Model = "";
                    // ProdYear and Description are left null when the column is NULL.
                    if (r.IsDBNull(4) == false)
                        param.ProdYear = r.GetInt32(4);
                    param.DevType = (DeviceType)r.GetInt32(5);
                    param.SensorType = (FuelSensorType)r.GetInt32(6);
                    param.Interval = r.GetInt32(7);
                    param.Capacity = r.GetInt32(8);
                    param.Compound = r.GetBoolean(9);
                    param.Params = r.GetString(10);
                    if (r.IsDBNull(11) == false)
                        param.Description = r.GetString(11);
                    param.MeasureObjID = r.GetInt32(12);
                    parameters.Add(param);
                }
                r.Close(); r = null;
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                // On failure the caller gets null rather than the rows read so far.
                parameters = null;
            }
            finally
            {
                if (r != null)
                    r.Close();
            }

            // Runs after both success and a handled SqlException, so the connection does not stay
            // open.
            mConn.Close();

            return parameters;
        }

        /// <summary>
        /// Writes the current record to the knowledge base and returns true on success. Only
        /// SqlException is caught. Any other exception still rolls the transaction back and closes
        /// the connection in finally, then reaches the caller.
        /// </summary>
        public bool Save()
        {
            SqlTransaction trans = null;
            bool ret = true;

            if (MObject == null || Params == null)
                return false;
                        
            if (ConnectToKnowledgeBase() == false)
                return false;

            // SaveMOData runs before the transaction begins, so a later rollback does not cover
            // what it did.
            if (SaveChanges && SaveMOData() == false)
                return false;

            try
            {
                // The order matters: old tags are removed, the trade mark is resolved before the
                // model because AddModel needs mKBTradeMarkId, then SaveParams runs, and the new
                // tags are added last.
                trans = mConn.BeginTransaction();
                if (IdAgg != 0)
                    DeleteVehicleTypes(trans);
                if (TradeMark != null)
                    AddTradeMark(trans);
                if (Model != null)
                    AddModel(trans);
                SaveParams(trans);
                if (Types != null && Types.Count > 0)
                    AddVehicleTypes(trans);

                // Clearing trans after Commit keeps finally from rolling back a committed
                // transaction.
                trans.Commit(); trans = null;
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                ret = false;
            }
            finally
            {
                // SqlTransaction.Connection is null once the transaction is no longer usable, so
                // rollback is tried only on a live, uncommitted transaction.
                if (trans != null && trans.Connection != null)
                    trans.Rollback();
                mConn.Close();
            }

            return ret;
        }

        /// <summary>
        /// Removes every tag row of the record IdAgg, so that AddVehicleTypes can write the current
        /// Types list in their place.
        /// </summary>
        private void DeleteVehicleTypes(SqlTransaction trans)
        {
            SqlCommand cmd = mConn.CreateCommand();
            cmd.Transaction = trans;
            cmd.CommandText = "DELETE FROM VehicleTags WHERE idAlgParam = " + IdAgg.ToString();
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Looks the trade mark up by name first and reuses its id. Only when no row exists does it
        /// create the mark with the addTradeMark procedure, reading the new id from the return
        /// value.
        /// </summary>
        private void AddTradeMark(SqlTransaction trans)
        {
            SqlCommand cmd = mConn.CreateCommand();
            
            cmd.Transaction = trans;
            cmd.CommandText = "SELECT idMark FROM TradeMark WHERE name = @name";
            cmd.Parameters.Add("@name", SqlDbType.NVarChar).Value = TradeMark.Name;
            object id = cmd.ExecuteScalar();
            // ExecuteScalar gives null when no row matches, and the int check also rejects DBNull.
            if (id != null && id is int)
            {
                mKBTradeMarkId = (int)id;
                return;
            }

            cmd = mConn.CreateCommand();
            cmd.Transaction = trans;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "addTradeMark";
            cmd.Parameters.Add("@idMark", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
            // The NChar parameter is sized to the name's length, so the name is passed without
            // padding.
            cmd.Parameters.Add("@name", SqlDbType.NChar, TradeMark.Name.Length).Value = TradeMark.Name;
            cmd.ExecuteNonQuery();
            mKBTradeMarkId = (int)cmd.Parameters[0].Value;
        }

        /// <summary>
        /// Same find-or-create as AddTradeMark, but the lookup and the insert are scoped to the
        /// mark in mKBTradeMarkId.
        /// </summary>
        private void AddModel(SqlTransaction trans)
        {
            SqlCommand cmd = mConn.CreateCommand();

            cmd.Transaction = trans;
            cmd.CommandText = "SELECT idModel FROM VehicleModels WHERE name = @name AND idMark = " + mKBTradeMarkId.ToString();
            cmd.Parameters.Add("@name", SqlDbType.NVarChar).Value = Model.Name;
            object id = cmd.ExecuteScalar();
            if (id != null && id is int)
            {
                mKBModelId = (int)id;
                return;
            }

            cmd = mConn.CreateCommand();
            cmd.Transaction = trans;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "addVehicleModel";
            cmd.Parameters.Add("@idModel", SqlDbType.Int).Direction = ParameterDirection.ReturnValue;
            cmd.Parameters.Add("@idMark", SqlDbType.Int).Value = mKBTradeMarkId;
            cmd.Parameters.Add("@name", SqlDbType.NChar, Model.Name.Length).Value = Model.Name;
            cmd.ExecuteNonQuery();
            mKBModelId = (int)cmd.Parameters[0].Value;
        }

        private void AddVehicleTypes(SqlTransaction trans)
        {
            SqlCommand cmd = mConn.CreateCommand();
            
            cmd.Transaction = trans;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "addVehicleTag";
            cmd.Parameters.Add("@idAlgParam", SqlDbType.Int).Value = IdAgg;
            cmd.Parameters.Add("@idVehicleType", SqlDbType.Int);
            foreach(VehicleTypeObj vType in Types)
            {
                cmd.Parameters[1].Value = vType.Index;
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads the device type, sensor type and compound flag for a parameter from the main
        /// database. When no row matches, the outputs stay 0, 0 and false and the method still
        /// returns true. False comes only from a SqlException.
        /// </summary>
        public bool GetDeviceInfo(int idParam, out DeviceType devType, out SensorTypes sensType, out bool compound)
        {
            SqlStmt stmt = null;

            sensType = 0;
            devType = 0;
            compound = false;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // TOP 1 picks a single row if the parameter's sensor is linked to several devices.
                stmt.Append("SELECT TOP 1 d.globalTypeID, st.globalID, st.isCompoundSensor ");
                stmt.Append("  FROM Parameters p ");
                stmt.Append("  JOIN SensorDeviceR sdr ON (sdr.idSensor = p.idSensor) ");
                stmt.Append("  JOIN Device d ON (d.idDevice = sdr.idDevice) ");
                stmt.Append("  JOIN Sensors s ON (s.idSensor = sdr.idSensor) ");
                stmt.Append("  JOIN SensorTypes st ON (st.idSensorType = s.idSensorType) ");
                stmt.Append(" WHERE p.idParameter = @idParam ");
                stmt.AddParameter("@idParam", SqlDbType.Int, idParam);
                stmt.PrepareQueryAndBeginTransaction();

                stmt.Execute();
                if (stmt.Read())
                {
                    devType = (DeviceType)stmt.GetInt32(0);
                    sensType = (SensorTypes)stmt.GetInt32(1);
                    compound = stmt.GetBoolean(2);
                }
                stmt.Close();
                // The read runs inside a transaction opened by PrepareQueryAndBeginTransaction,
                // which is committed after the reader is closed.
                stmt.Commit();
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }

            return true;
        }

        /// <summary>
        /// Merges the ids already in MObject.IdVehicleTypes with ids for the names in Types and
        /// returns the array. cnt holds how many leading entries are used. Example: cnt 2 in an
        /// array of length 4 with 3 new types gives length max(4, 2+3) = 5. Unused slots stay 0.
        /// </summary>
        private int[] UpdateTags(out int cnt)
        {
            int l;
            int[] tagID;
            List<string> tags;

            cnt = MObject.IdVehicleTypeCnt;
            // Without new types the object's own array is returned, not a copy, and cnt is
            // unchanged.
            if (Types == null || Types.Count == 0)
                return MObject.IdVehicleTypes;

            l = (MObject.IdVehicleTypes == null) ? 0 : MObject.IdVehicleTypes.Length;
            l = ((cnt + Types.Count) > l) ? (cnt + Types.Count) : l;
            tagID = new int[l];
            if (cnt > 0)
                MObject.IdVehicleTypes.CopyTo(tagID, 0);
            if (cnt > 0)
            {
                // Existing tag names seed the list so that types the object already has are
                // skipped.
                tags = new List<string>(MObject.VehicleTags);
            }
            else
            {
                tags = new List<string>();
            }
            foreach (VehicleTypeObj vType in Types)
            {
                AddTag(ref tagID, ref cnt, tags, vType.Name);
            }

            return tagID;
        }


        /// <summary>
        /// Adds one tag id at position cnt and increments cnt. A name already in tags is skipped,
        /// which also drops duplicates inside Types. A failed id lookup throws, after GetTagID has
        /// already shown its message.
        /// </summary>
        private void AddTag(ref int[] id, ref int cnt, List<string> tags, string name)
        {
            int tagID;

            if (tags.Contains(name))
                return;

            tagID = GetTagID(name);
            if (tagID <= 0)
                throw new Exception("DB operation fail.");

            tags.Add(name);
            id[cnt] = tagID;
            cnt += 1;
        }

        /// <summary>
        /// Returns the main database id of a vehicle type by name. When none exists it creates one
        /// through addVehicleType and returns the output id. Returns -1 after a SqlException.
        /// </summary>
        private int GetTagID(string name)
        {
            int id = 0;
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("SELECT idVehicleType ");
                stmt.Append("  FROM VehicleTypes ");
                stmt.Append(" WHERE name = @newName ");
                stmt.AddParameter("@newName", SqlDbType.NChar, SqlStmt.CommonNameLen, name);
                stmt.PrepareQuery();

                stmt.Execute();
                if (stmt.Read())
                    id = stmt.GetInt32(0);
                stmt.Close(); stmt = null;
                // An id of 0 means no row was found, which moves on to creating the type.
                if (id != 0)
                    return id;

                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.CommandType = CommandType.StoredProcedure;
                stmt.Append("addVehicleType");
                stmt.AddParameter("@name", SqlDbType.NChar, SqlStmt.CommonNameLen, name);
                stmt.AddParameter("@idVehicleType", SqlDbType.Int, ParameterDirection.Output);
                stmt.PrepareQuery();

                stmt.ExecuteNonQuery();
                id = (int)stmt.GetValue(1);
                stmt.Close(); stmt = null;

            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return -1;
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }

            return id;
        }

        /// <summary>
        /// Opens the knowledge base connection with the login and password from the license key. It
        /// refuses to connect when the login is empty or the licensed base name is not exactly
        /// "Torlafen_AllBases".
        /// </summary>
        private bool ConnectToKnowledgeBase()
        {
            // An open connection is reused as is; a closed or missing one is rebuilt from scratch.
            if (mConn != null && mConn.State == ConnectionState.Open)
                return true;

            try
            {
                string login = AGS.LicenseKey.Login;
                string dbName = AGS.LicenseKey.BaseName;

                if (login.Length == 0 || dbName != "Torlafen_AllBases")
                {
                    TorlafenMessageBox.Show(LC.Localizer["Service.LicenseFail"], LC.Localizer["Messages.SqlError"],
                        MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                SqlConnectionStringBuilder stringBuilder = new SqlConnectionStringBuilder();
                stringBuilder.DataSource = AGS.DatabaseServerAddress;
                stringBuilder.UserID = login;
                // The password is stored encrypted in the license key and decrypted only to build
                // the connection string.
                stringBuilder.Password = FentaTo.PsswdSupport.Decrypt(AGS.LicenseKey.Password);
                stringBuilder.InitialCatalog = "FuelKnowledgeBase";
                stringBuilder.IntegratedSecurity = false;
                stringBuilder.Encrypt = AGS.Config.Server.SqlConnectionEncrypt;
                // With TrustServerCertificate off, an encrypted connection accepts only a server
                // certificate that passes normal validation.
                stringBuilder.TrustServerCertificate = false;
                stringBuilder.WorkstationID = AGS.WorkstationID;
                mConn = new SqlConnection();
                mConn.ConnectionString = stringBuilder.ConnectionString;
                mConn.Open();
            }
            catch (Exception ex)
            {
                // Any exception is caught here, including a null login or base name in the license
                // key, and results in false.
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Pairs a sensor type with a display name; ToString returns the name.
    /// </summary>
    internal class SensorTypeInfo
    {
        public string Name;
        public FuelSensorType Type;

        public SensorTypeInfo(FuelSensorType type, string name)
        {
            Name = name;
            Type = type;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    internal class SearchFilterParams 
    {
        public string TradeMark;
        public string Model;
        public CapacityRange Capacity;
        public DeviceType DevType;
        public FuelSensorType SensorType;
        public bool? Compound;
        public List<int> Types;

        public SearchFilterParams()
        {
        }

        /// <summary>
        /// True when at least one criterion is set. It uses the same tests that Search uses to
        /// decide which AND clauses to add.
        /// </summary>
        public bool FilterOn
        {
            get
            {
                return (String.IsNullOrEmpty(TradeMark) == false || String.IsNullOrEmpty(Model) == false || Capacity != null ||
                    DevType != DeviceType.UNKNOWN || SensorType != FuelSensorType.All || Compound != null || 
                    (Types != null && Types.Count > 0));
            }
        }
    }

    /// <summary>
    /// One row returned by Search; TradeMark and Model are empty rather than null, while ProdYear
    /// and Description may be null.
    /// </summary>
    internal class KBFuelParam
    {
        public string ClientID;
        public string VehicleName;
        public int MeasureObjID;
        public string TradeMark;
        public string Model;
        public DeviceType DevType;
        public FuelSensorType SensorType;
        public bool Compound;
        public int Capacity;
        public int Interval;
        public int? ProdYear;
        public string Description;
        public string Params;

        public KBFuelParam()
        {
        }
    }
}
