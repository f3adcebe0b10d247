/*
 * Holds one device parameter as read from the database: ids, name, unit, sensor link, archive flag
 * and up to four aggregation objects, and derives display strings from those ids on demand. The
 * name properties resolve ids through the dictionary or caches from AGS.CacheMgr and keep the
 * result in private backing fields. The two aggregation properties take the first non-null
 * aggregation object in one fixed order. Each static method opens a SqlStmt on AGS.SqlConn, begins
 * a transaction, runs one stored procedure, then closes and commits. On SqlException it closes,
 * rolls back, logs, shows a localized message box and returns false.
 */
using System;
using System.Data.SqlTypes;
using System.Data;
using System.Windows.Forms;

using Torlafen.DBTools;
using Torlafen.DataTypes;
using FentaTo;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Devices
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    /// <summary>
    /// Базовый параметр
    /// </summary>
    public class BaseParameter
    {
        #region Поля

        /// <summary>
        /// Идентификатор параметра в базе данных
        /// </summary>
        public SqlInt32 IdParameter;

        /// <summary>
        /// Тип параметра
        /// Параметры-счетчики: счетчик, мгновенное
        /// Аналоговые параметры: 0-5В, 0-20мА, 4-20мА, число импульсов, время импульса
        /// Бинарные параметры: бинарный и бинарный переменный интервал
        /// </summary>
        public SqlInt32 IdParamType;

        /// <summary>
        /// Имя параметра
        /// </summary>
        public string ParamName;

        /// <summary>
        /// Единица измерения
        /// </summary>
        public SqlInt32 IdJM;

        /// <summary>
        /// Архив параметра (выбрано или нет)
        /// </summary>
        public SqlByte Archived;

        /// <summary>
        /// Ссылка на датчик в таблице Sensor
        /// </summary>
        public SqlInt32 IdSensor;

        /// <summary>
        /// Тип датчика при привязке его к параметру 
        /// IdSensorType заполняется только для подключенных датчиков
        /// </summary>
        public SqlInt32 IdSensorType;

        /// <summary>
        /// Имя датчика
        /// </summary>
        public string SensorName;     

        /// <summary>
        /// Агрегация бинарных параметров
        /// </summary>
        public AggregationBinary AggregBinary;

        /// <summary>
        /// Агрегация аналоговых параметров
        /// </summary>
        public AggregationAnalog AggregAnalog;

        /// <summary>
        /// Агрегация параметров положения
        /// </summary>
        public AggregationPosition AggregPosition;

        /// <summary>
        /// Агрегация параметров расхода топлива
        /// </summary>
        public AggregationFuel AggregFuel;

        /// <summary>
        /// Тип агрегации параметра
        /// </summary>
        public string AggName;

        /// <summary>
        /// Id условия события
        /// </summary>
        public SqlInt32 IdEventCondition;

        #endregion

        #region Свойства

        /// <summary>
        /// Backing field for ParamTypeName; null or empty means the lookup has not produced a name
        /// yet.
        /// </summary>
        private string mParamTypeName;
        /// <summary>
        /// Текущий строковый тип параметра
        /// </summary>
        public string ParamTypeName
        {
            get
            {
                // The lookup reads IdParamType.Value, and SqlInt32.Value throws
                // SqlNullValueException when the value is null, so IdParamType must be set before
                // this property is read.
                if (string.IsNullOrEmpty(mParamTypeName))
                {
                    string typeName;
                    // The cast succeeds for any integer, even one that is not a defined ParamTypes
                    // member; such a value simply has no dictionary entry and falls to the
                    // empty-string branch.
                    if (MOParamTypes.Dict.TryGetValue((ParamTypes)IdParamType.Value, out typeName))
                    {
                        mParamTypeName = typeName;
                        return mParamTypeName;
                    }
                    else
                    {
                        // Storing "" does not memoize the miss, because the check above treats an
                        // empty string as unresolved, so every later read repeats the dictionary
                        // lookup.
                        mParamTypeName = "";
                        return mParamTypeName;
                    }
                }
                return mParamTypeName;
            }
        }

        /// <summary>
        /// Stays null, not "", while IdParamSubtype is null or the cache has no item for it, so
        /// callers of ParamSubtypeName can receive null.
        /// </summary>
        private string mParamSubtypeName;
        /// <summary>
        /// Имя подтипа параметра
        /// </summary>
        public string ParamSubtypeName
        {
            get { 
                // The IsNull test comes before .Value, so a parameter without a subtype never
                // touches the cache and no exception is raised.
                if (string.IsNullOrEmpty(mParamSubtypeName) && !IdParamSubtype.IsNull)
                {
                    // TryGetItem gives null for an unknown id, which the next line checks; the
                    // name is stored only on a hit, so a miss is retried on the next read.
                    ParamSubtypeObj jm = (AGS.CacheMgr.GetCache(CardFiles.ParamSubtype, default(CacheRefreshType)) as ParamSubtypesCache).TryGetItem(IdParamSubtype.Value);
                    if (jm != null)
                    {
                        mParamSubtypeName = jm.Name;
                    }
                }
                return mParamSubtypeName;    
            }
        }

        /// <summary>
        /// Backing field for JMName; both null and "" trigger a cache lookup, and the setter lets a
        /// caller supply the name directly so that no lookup happens.
        /// </summary>
        private string mJMName;
        /// <summary>
        /// Имя единицы измерения для прикладного уровня
        /// </summary>
        public string JMName
        {
            get
            {
                if (mJMName == "" || mJMName == null)
                {
                    // A missing or wrongly typed units cache returns "" without writing the field,
                    // so the next read tries the cache again.
                    ParamUnitsCache cache = AGS.CacheMgr.GetCache(CardFiles.Units) as ParamUnitsCache;
                    if (cache == null)
                    {
                        return "";
                    }
                    else
                    {
                        // Any failure lands in the catch: a null IdJM (its .Value throws), a
                        // failing GetItem, or a null item. Each of these yields "", which the
                        // check above again treats as unresolved.
                        try
                        {
                            ParamUnitObj jm = cache.GetItem(IdJM.Value);
                            mJMName = jm.Name;
                            return mJMName;
                        }
                        catch (Exception)
                        {
                            mJMName = "";
                            return mJMName;
                        }
                    }
                }
                else
                    return mJMName;
            }
            set
            {
                mJMName = value;
            }
        }

        /// <summary>
        /// Cached separately from mJMName, so reading both JMName and JMSymbol performs two cache
        /// lookups on the same IdJM.
        /// </summary>
        private string mJMSymbol;
        /// <summary>
        /// Получить имя единицы измерения для библиотечного уровня
        /// </summary>
        public string JMSymbol
        {
            get
            {
                // Same resolution steps as JMName, but the Symbol of the unit object is taken
                // instead of its Name.
                if (mJMSymbol == "" || mJMSymbol == null)
                {
                    ParamUnitsCache cache = AGS.CacheMgr.GetCache(CardFiles.Units) as ParamUnitsCache;
                    if (cache == null)
                    {
                        return "";
                    }
                    else
                    {
                        try
                        {
                            ParamUnitObj jm = cache.GetItem(IdJM.Value);
                            mJMSymbol = jm.Symbol;
                            return mJMSymbol;
                        }
                        catch (Exception)
                        {
                            mJMSymbol = "";
                            return mJMSymbol;
                        }
                    }
                }
                else
                    return mJMSymbol;
            }
            set
            {
                mJMSymbol = value;
            }
        }

        /// <summary>
        /// Backing field for SensorTypeName; it can also be filled through the setter, which
        /// bypasses the sensor type cache.
        /// </summary>
        private string mSensorTypeName;
        /// <summary>
        /// Получить имя типа датчика для библиотечного/прикладного уровня
        /// </summary>
        public string SensorTypeName
        {
            get
            {
                if (mSensorTypeName == "" || mSensorTypeName == null)
                {
                    SensorTypeCache cache = AGS.CacheMgr.GetCache(CardFiles.SensType) as SensorTypeCache;
                    if (cache == null)
                    {
                        return "";
                    }
                    else
                    {
                        try
                        {
                            // When no sensor is connected, IdSensorType is null, so .Value throws
                            // and the catch turns this into "".
                            SensorTypeObj jm = cache.GetItem(IdSensorType.Value);
                            mSensorTypeName = jm.Name;
                            return mSensorTypeName;
                        }
                        catch (Exception)
                        {
                            mSensorTypeName = "";
                            return mSensorTypeName;
                        }
                    }
                }
                else
                    return mSensorTypeName;
            }
            set
            {
                mSensorTypeName = value;
            }
        }

        /// <summary>
        /// Получить имя Агрегации параметра
        /// </summary>
        public string AggregName
        {
            // The checks run in the order binary, analog, position, fuel, so if more than one
            // aggregation object is set, the earlier one's name wins. The result is null when none
            // is set.
            get
            {
                if(this.AggregBinary != null)
                    return this.AggregBinary.AggregateName;
                if(this.AggregAnalog != null)
                    return this.AggregAnalog.AggregateName;
                if(this.AggregPosition != null)
                    return this.AggregPosition.AggregateName;
                if(this.AggregFuel != null)
                    return this.AggregFuel.AggregateName;
                
                return null;
            }
        }

        /// <summary>
        /// Идентификатор агрегации для бинарных,аналоговых параметров и параметров положения
        /// </summary>
        public SqlInt32 IdAggreg
        {
            // Uses the same order as AggregName, so the id and the name always come from the same
            // object; fuel aggregation supplies IdFuelAgregation rather than IdAggregateValue.
            get
            {
                if (this.AggregBinary != null)
                    return this.AggregBinary.IdAggregateValue;
                if (this.AggregAnalog != null)
                    return this.AggregAnalog.IdAggregateValue;
                if (this.AggregPosition != null)
                    return this.AggregPosition.IdAggregateValue;
                if (this.AggregFuel != null)
                    return this.AggregFuel.IdFuelAgregation;

                // SqlInt32.Null rather than 0 marks the absence of any aggregation, so a database
                // write can pass it on as NULL.
                return SqlInt32.Null;
            }
        }
        #endregion

        /// <summary>
        /// Переопределенный метод ToString
        /// </summary>
        /// <returns>возвращает имя параметра</returns>
        public override string ToString()
        {
            // Returns ParamName as is, which is null until the field is assigned.
            return this.ParamName;
        }

        /// <summary>
        /// Метод для модификации связи параметра с датчиком в базе данных
        /// </summary>
        /// <param name="idSen">идентификатор датчика</param>
        /// <param name="idParam">идентификатор параметра</param>
        /// <returns></returns>
        public static bool ModSensorConnectParam(SqlInt32 idSen, SqlInt32 idParam)
        {
            // Starts as null so the catch block can tell whether the SqlStmt was created before
            // the exception.
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                // The connect call runs inside its own transaction, which Commit below ends; the
                // statement is closed before Commit, the same order the error path uses before
                // Rollback.
                stmt.BeginTransaction();
                stmt.Query = "Exec modParameterConnect @idSen, @idParam ";
                stmt.AddParameter("@idSen ", SqlDbType.Int, idSen);
                stmt.AddParameter("@idParam ", SqlDbType.Int, idParam);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
                stmt.Close();
                stmt.Commit();
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                if (stmt != null)
                    stmt.Close();
                // If Rollback itself throws, that second error is logged and shown and the method
                // returns false, and the original sqlEx is not logged.
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception ex)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                    TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                // Reached after a successful rollback; the user sees the localized save-error text
                // followed by the SQL Server message.
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sqlEx);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + sqlEx.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            // True only when execution and Commit both finished without a SqlException.
            return true;
        }

        /// <summary>
        /// Метод для модификации параметра в базе данных
        /// </summary>
        /// <param name="idParam">идентификатор параметра</param>
        /// <param name="idJM">идентификатор единицы измерения</param>
        /// <param name="paramName">имя параметра</param>
        /// <param name="idParamSubtype">идентификатор подтипа параметра</param>
        /// <returns></returns>
        public static bool ModParam(SqlInt32 idParam, SqlInt32 idJM, SqlInt32 idParamSubtype, string paramName)
        {
            // Same transaction and error handling as ModSensorConnectParam, but it calls the
            // procedure by name with CommandType.StoredProcedure rather than through an Exec text.
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.BeginTransaction();
                stmt.CommandType = CommandType.StoredProcedure;
                stmt.Query = "modParameter";
                stmt.AddParameter("@idPar", System.Data.SqlDbType.Int, idParam);
                stmt.AddParameter("@idJm", System.Data.SqlDbType.Int, idJM);
                // The name is sent as NChar with length SqlStmt.LongNameLen, so the parameter is
                // sized by that constant rather than by the string's own length.
                stmt.AddParameter("@parName", System.Data.SqlDbType.NChar, SqlStmt.LongNameLen, paramName);
                // A null idParamSubtype is passed on as SqlInt32.Null, so the procedure receives
                // NULL for a parameter without a subtype.
                stmt.AddParameter("@idParamSubtype", System.Data.SqlDbType.Int, idParamSubtype);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
                stmt.Close();
                stmt.Commit();
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                if (stmt != null)
                    stmt.Close();
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception ex)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                    TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sqlEx);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + sqlEx.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Метод для модификации признака архивации параметра
        /// </summary>
        /// <param name="idParam">идентификатор параметра</param>
        /// <param name="arch">признак архивации</param>
        /// <returns></returns>
        public static bool ModParamArch(SqlInt32 idParam, SqlByte arch)
        {
            // Writes only the archive flag; arch travels as TinyInt, matching the SqlByte type of
            // the Archived field.
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.BeginTransaction();
                stmt.Query = "Exec modParameterArch @idPar, @archiv ";
                stmt.AddParameter("@idPar ", System.Data.SqlDbType.Int, idParam);
                stmt.AddParameter("@archiv ", System.Data.SqlDbType.TinyInt, arch);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
                stmt.Close();
                stmt.Commit();
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                if (stmt != null)
                    stmt.Close();
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception ex)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                    TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sqlEx);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + sqlEx.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Метод для удаления параметра из базы данных
        /// </summary>
        /// <param name="idParam">идентификатор параметра</param>
        /// <returns></returns>
        public static bool DelParam(SqlInt32 idParam)
        {
            // Deletes by id using the same transaction pattern; when the id does not exist, the
            // result depends only on whether the procedure raises a SqlException.
            SqlStmt stmt = null;
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.BeginTransaction();
                stmt.Query = "Exec delParameter @idParam ";
                stmt.AddParameter("@idParam ", System.Data.SqlDbType.Int, idParam);
                stmt.PrepareQuery();
                stmt.ExecuteNonQuery();
                stmt.Close();
                stmt.Commit();
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                if (stmt != null)
                    stmt.Close();
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception ex)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                    TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sqlEx);
                // Unlike the other methods, a failed delete shows a fixed localized text with the
                // application title and leaves out the SQL Server message, which is only written
                // to the log.
                TorlafenMessageBox.Show(LC.Localizer["Devices.NoDelParameter"], LC.Localizer["Messages.OpError"], AGS.AppTitle, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error, 0);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Получить тип параметра
        /// </summary>
        /// <param name="type"></param>
        /// <returns>тип параметра</returns>
        public static ParamTypes GetType(string type)
        {
            // Looks up an enum value by name, ignoring case and surrounding spaces, by trying
            // every integer from 0 to 254 in turn; the first match is returned. Example: "  Name "
            // becomes "name", and the loop stops at the first k whose lower-cased enum text equals
            // "name".
            ParamTypes etype;
            // A null argument throws NullReferenceException here; ToLower uses the current
            // culture, as does the comparison text below.
            string type1 = type.ToLower().Trim();
            for (int k = 0; k < 255; k++)
            {
                etype = (ParamTypes)k;
                // For an integer with no enum member, ToString gives its digits, so an input such
                // as "7" returns (ParamTypes)7 even when 7 is not defined. Values of 255 and above
                // are never reached.
                if (etype.ToString().ToLower() == type1)
                {
                    return etype;
                }
            }
            // Any input that matches no text in the range ends here, so callers must test for
            // IllegalType rather than for an exception.
            return ParamTypes.IllegalType;
        }

        /// <summary>
        /// Id подтипа параметра
        /// </summary>
        public SqlInt32 IdParamSubtype = SqlInt32.Null;

        /// <summary>
        /// Starts as true, so each new parameter counts as selected until a caller clears the flag.
        /// </summary>
        public bool TemplRowActive = true;//Выбор параметра в таблице ТОЭ для установки его в дочернее ТОЭ
    }
}
