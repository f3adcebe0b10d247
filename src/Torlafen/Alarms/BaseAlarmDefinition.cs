/*
 * Loads, inserts, edits, archives and deletes alarm predefinitions through the SqlStmt wrapper on
 * AGS.SqlConn, with each class taking its fields from BaseAlarmDefinition. Reading runs three
 * queries in a fixed order. The first builds the Alarms list through AlarmFactory, and the
 * receiver and related-object queries then attach rows to entries already in that list by
 * IdAlarmDef, so the definitions must be read first. Saving a new or edited definition writes the
 * definition and then its related objects on one statement, with a single commit at the end. On a
 * SqlException the methods log, try to roll back and return null or false instead of rethrowing.
 */
namespace Torlafen.Alarms
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Data;
    using System.Data.SqlTypes;
    using System.Data.SqlClient;
    using Torlafen.DataTypes;
    using Torlafen.DBTools;
    using Torlafen.Kernel;
    using Log = FentaTo.Log;
    using LangTools = Torlafen.LangTools;

    /// <summary>
    /// Template for all alarm predefinition reads.
    /// </summary>
    public class BaseAlarmDefinitionRead : BaseAlarmDefinition
    {
        /// <summary>
        /// Reads data required for an Alarm object predefinition.
        /// </summary>
        public List<Alarms> ReadAlarms()
        {
            // queryStmt is declared outside the try so the catch and finally blocks can close and
            // roll it back. It is replaced for each of the three queries, so those blocks only
            // ever see the statement of the step that failed.
            SqlStmt queryStmt = null;
            int ID;
            Torlafen.DataTypes.ETypeGroup typeG;
            Alarms alarm = null;

            // The capacity of 10 is only a starting size; the list grows as definitions are read.
            List<Alarms> al = new List<Alarms>(10);
            try 
            {
                // STEP1: Read AlarmDefinitions
                queryStmt = new SqlStmt(AGS.SqlConn);
                queryStmt.InitQuery();
                // Column ordinals used below are 0 idAlarmDef, 1 idAlarmType, 2 params, 3 name, 4
                // symbol, 5 typeGroup and 6 archived, so reordering this select list changes what
                // every getter reads.
                queryStmt.Append("SELECT ad.idAlarmDef, ad.idAlarmType, ad.params, RTRIM(at.name), RTRIM(at.symbol), at.typeGroup, ad.archived ");
                queryStmt.Append("  FROM AlarmDefinitions ad ");
                queryStmt.Append("  JOIN AlarmTypes at ON (ad.idAlarmType = at.idAlarmType) ");
                queryStmt.PrepareQueryAndBeginTransaction();

                queryStmt.Execute();

                while (queryStmt.Read())
                {
                    // ID holds the alarm type id (column 1) here, not the definition id; the
                    // factory picks the alarm from the type id and type group.
                    ID = queryStmt.GetInt32(1);
                    typeG = (Torlafen.DataTypes.ETypeGroup)queryStmt.GetInt8(5);

                    // When the factory returns null the row is skipped, and later receiver and
                    // object rows for that definition find no match and are dropped as well.
                    alarm = AlarmFactory.CreateAlarm(ID, typeG);

                    if (alarm != null)
                    {
                        // A NULL archived column becomes 0.
                        alarm.Archived = queryStmt.IsNull(6) ? 0 : (Torlafen.DataTypes.EArchived)queryStmt.GetInt8(6);
                        alarm.IdAlarmDef = queryStmt.GetInt32(0);
                        alarm.Name = queryStmt.GetString(3);
                        alarm.Symbol = queryStmt.GetString(4);
                        // The params XML is parsed only when present; otherwise the alarm keeps
                        // whatever parameters the factory gave it.
                        if (!queryStmt.IsNull(2))
                        {
                            alarm.ParamsFromXml(queryStmt.GetString(2));
                        }
                        al.Add(alarm);
                    }
                }
                // The reader is closed before the commit, and each step commits its own
                // transaction before the next step opens another.
                queryStmt.Close();
                queryStmt.Commit();

                // Step2: Read Alarm Receivers
                alarm = null;
                queryStmt = new SqlStmt(AGS.SqlConn);
                queryStmt.InitQuery();
                queryStmt.Append("SELECT r.idAlarmDef, r.idReceiver, r.idUser, r.idOwner, r.idMeasureObject, r.msgType ");
                queryStmt.Append("  FROM AlarmReceivers r ");
                // Sorting by idAlarmDef groups the rows of one definition, so the cached alarm is
                // reused for consecutive rows. For example, rows for ids 5, 5 and 7 scan the list
                // once for 5, reuse that alarm, and scan again for 7.
                queryStmt.Append(" ORDER BY r.idAlarmDef ");
                queryStmt.PrepareQueryAndBeginTransaction();

                queryStmt.Execute();

                while (queryStmt.Read())
                {
                    ID = queryStmt.GetInt32(0);
                    // The linear search of al runs only when the id differs from the cached
                    // alarm's id.
                    if ((alarm == null) || (alarm.IdAlarmDef != ID))
                    {
                        alarm = null;
                        foreach (Alarms a in al)
                        {
                            if (a.IdAlarmDef == ID)
                            {
                                alarm = a;
                                break;
                            }
                        }
                    }
                    if (alarm != null)
                    {
                        AlarmReceiver alarmr = new AlarmReceiver();
                        alarmr.IdReceiver = queryStmt.GetInt32(1);
                        alarmr.IdUser = queryStmt.GetInt32(2);
                        // A NULL owner or measure object is read as -1, the same marker the save
                        // methods turn back into SQL NULL.
                        alarmr.IdOwner = queryStmt.GetInt32(3, -1);
                        alarmr.IdMeasureObject = queryStmt.GetInt32(4, -1);
                        alarmr.MsgType = (Torlafen.DataTypes.AlarmMsgType)queryStmt.GetInt8(5);

                        alarm.Receivers.Add(alarmr);

                    }
                }

                queryStmt.Close();
                queryStmt.Commit();

                // Step3: Read Alarm objects
                alarm = null;
                queryStmt = new SqlStmt(AGS.SqlConn);
                queryStmt.InitQuery();
                queryStmt.Append("SELECT rel.idAlarmDef, rel.idOwner, rel.idMeasureObject, rel.flag ");
                queryStmt.Append("  FROM RelAlarmDefinitions rel ");
                // This uses the same ordered grouping and cache as the receiver step, attaching
                // related objects instead of receivers.
                queryStmt.Append(" ORDER BY rel.idAlarmDef ");
                queryStmt.PrepareQueryAndBeginTransaction();

                queryStmt.Execute();

                while (queryStmt.Read())
                {
                    ID = queryStmt.GetInt32(0);
                    if ((alarm == null) || (alarm.IdAlarmDef != ID))
                    {
                        alarm = null;
                        foreach (Alarms a in al)
                        {
                            if (a.IdAlarmDef == ID)
                            {
                                alarm = a;
                                break;
                            }
                        }
                    }
                    if (alarm != null)
                    {
                        AlarmObject alarmo = new AlarmObject();
                        alarmo.IdOwner = queryStmt.GetInt32(1, -1);
                        alarmo.IdMeasureObject = queryStmt.GetInt32(2, -1);
                        // The flag column is stored as the object's relation to the alarm.
                        alarmo.Relation = (EAlarmRelation)queryStmt.GetInt8(3);

                        alarm.AlarmObjects.Add(alarmo);
                    }
                }

                queryStmt.Close();
                queryStmt.Commit();
            }
            catch (SqlException sqle)
            {
                // The statement is closed before the rollback. If the rollback also throws, only
                // that second error is logged and shown, and the original SqlException is not
                // logged.
                if (queryStmt != null)
                    queryStmt.Close();
                try
                {
                    if (queryStmt != null)
                        queryStmt.Rollback();
                }
                catch (System.Exception e)
                {
                    Log.Logs.Log(Log.Logs.LogLevel.FatalError, e);

                    TorlafenMessageBox.Show(e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                    // Callers get null on failure, which differs from the empty list returned when
                    // no definitions exist.
                    return null;
                }
    
                Log.Logs.Log(Log.Logs.LogLevel.FatalError, sqle);

                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + sqle.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                return null;
            }
            finally
            {
                // The finally block runs after the catch as well, so Close can be reached a second
                // time on the same statement.
                if (queryStmt != null)
                {
                    queryStmt.Close();
                }
            }

            return al;
        }
    }

    /// <summary>
    /// Base class to save a new alarm predefinition.
    /// </summary>
    public class BaseAlarmDefinitionSave : BaseAlarmDefinition
    {
        public BaseAlarmDefinitionSave()
        {
        }

        /// <summary>
        /// Inserts a new definition through a stored procedure, takes the generated id from its
        /// return value, then inserts one relation row per entry in AlarmObjects. It returns false
        /// after a SqlException.
        /// </summary>
        public bool Save()
        {
            SqlStmt qStmt = null;
            try
            {
                // This is the declared size of the XML parameter. A null or empty Params gives 1,
                // and a 250-character Params gives 250.
                int len = ((this.Params.IsNull) || (this.Params.Value.Length == 0)) ? 1 : this.Params.Value.Length;
                qStmt = new SqlStmt(AGS.SqlConn);
                qStmt.BeginTransaction();

                qStmt.CommandType = CommandType.StoredProcedure;
                qStmt.Query = "addAlarmDefinition";
                // @idAlarmDef is registered as the procedure's return value, and it is read back
                // into IdAlarmDef once the procedure has run.
                qStmt.AddParameter("@idAlarmDef", SqlDbType.Int, ParameterDirection.ReturnValue);
                qStmt.AddParameter("@idAlarmType", SqlDbType.Int, this.IdAlarmType);
                qStmt.AddParameter("@params", SqlDbType.Xml, len, this.Params);
                qStmt.PrepareQuery();
                qStmt.ExecuteNonQuery();
                this.IdAlarmDef = (int)qStmt.GetValue("@idAlarmDef");
                
                // and save now rel info
                qStmt.Reset();
                qStmt.CommandType = CommandType.StoredProcedure;
                qStmt.Query = "addRelAlarmDefinitions";
                qStmt.AddParameter("@idAlarmDef", SqlDbType.Int, this.IdAlarmDef);
                // These parameters are added without values. Positions 1 to 3 are set for each
                // object in the loop, while position 0 keeps the new definition id.
                qStmt.AddParameter("@idOwner", SqlDbType.Int);
                qStmt.AddParameter("@idMeasureObject", SqlDbType.Int);
                qStmt.AddParameter("@flag", SqlDbType.TinyInt);
                qStmt.PrepareQuery();

                foreach (AlarmObject ao in this.AlarmObjects)
                {
                    // An id of -1 (the read-side marker for NULL) is written as SQL NULL.
                    qStmt.SetValue(1, (ao.IdOwner != -1) ? (SqlInt32)ao.IdOwner : SqlInt32.Null);
                    qStmt.SetValue(2, (ao.IdMeasureObject != -1) ? (SqlInt32)ao.IdMeasureObject : SqlInt32.Null);
                    qStmt.SetValue(3, (byte)ao.Relation);
                    qStmt.ExecuteNonQuery();
                }

                qStmt.Commit();
            }
            catch (SqlException sqle)
            {
                if (qStmt != null)
                    qStmt.Close();

                Log.Logs.Log(Log.Logs.LogLevel.FatalError, sqle);

                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + sqle.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (qStmt != null)
                        qStmt.Rollback();
                }
                catch (System.Exception e)
                {
                    Log.Logs.Log(Log.Logs.LogLevel.FatalError, e);

                    TorlafenMessageBox.Show(e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                    return false;
                }

                return false;
            }

            return true;
        }
        
    }

    /// <summary>
    /// Base class to make a modification in an alarm definition.
    /// </summary>
    public class BaseAlarmDefinitionEdit : BaseAlarmDefinition
    {
        public BaseAlarmDefinitionEdit()
        {
        }

        /// <summary>
        /// Updates the definition's params, then replaces all its relation rows by deleting them
        /// and re-inserting one per entry in AlarmObjects, all before a single commit. An empty
        /// AlarmObjects leaves the definition with no relation rows.
        /// </summary>
        public bool Save(bool newVer)
        {
            SqlStmt qStmt = null;
            try
            {
                // The XML size is computed the same way as in the insert: 1 for null or empty
                // params, otherwise the params length.
                int len = ((this.Params.IsNull) || (this.Params.Value.Length == 0)) ? 1 : this.Params.Value.Length;
                qStmt = new SqlStmt(AGS.SqlConn);
                qStmt.BeginTransaction();

                qStmt.CommandType = CommandType.StoredProcedure;
                qStmt.Query = "modAlarmDefinition";
                qStmt.AddParameter("@idAlarmDef", SqlDbType.Int, this.IdAlarmDef);
                qStmt.AddParameter("@params", SqlDbType.Xml, len, this.Params);
                // Archived is sent as SQL NULL here; changing the archive state is done by
                // Save(byte).
                qStmt.AddParameter("@archived", SqlDbType.TinyInt, SqlByte.Null);
                qStmt.PrepareQuery();
                qStmt.ExecuteNonQuery();

                // and save now rel info
                qStmt.Reset();
                qStmt.CommandType = CommandType.StoredProcedure;
                // Deleting first makes the stored relations match AlarmObjects exactly, instead of
                // adding to what was already there.
                qStmt.Query = "delRelAlarmDefinitions";
                qStmt.AddParameter("@idAlarmDef", SqlDbType.Int, this.IdAlarmDef);
                qStmt.PrepareQuery();
                qStmt.ExecuteNonQuery();

                qStmt.Reset();
                qStmt.CommandType = CommandType.StoredProcedure;
                qStmt.Query = "addRelAlarmDefinitions";
                qStmt.AddParameter("@idAlarmDef", SqlDbType.Int, this.IdAlarmDef);
                // The per-object values are bound by position in the loop below, with -1 ids
                // written as SQL NULL.
                qStmt.AddParameter("@idOwner", SqlDbType.Int);
                qStmt.AddParameter("@idMeasureObject", SqlDbType.Int);
                qStmt.AddParameter("@flag", SqlDbType.TinyInt);
                qStmt.PrepareQuery();

                foreach (AlarmObject ao in this.AlarmObjects)
                {
                    qStmt.SetValue(1, (ao.IdOwner != -1) ? (SqlInt32)ao.IdOwner : SqlInt32.Null);
                    qStmt.SetValue(2, (ao.IdMeasureObject != -1) ? (SqlInt32)ao.IdMeasureObject : SqlInt32.Null);
                    qStmt.SetValue(3, (byte)ao.Relation);
                    qStmt.ExecuteNonQuery();
                }

                qStmt.Commit();
            }
            catch (SqlException sqle)
            {
                if (qStmt != null)
                    qStmt.Close();

                Log.Logs.Log(Log.Logs.LogLevel.FatalError, sqle);

                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + sqle.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (qStmt != null)
                        qStmt.Rollback();
                }
                catch (System.Exception e)
                {
                    Log.Logs.Log(Log.Logs.LogLevel.FatalError, e);

                    TorlafenMessageBox.Show(e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                    return false;
                }
    
                return false;
            }
            
            return true;

        }

        /// <summary>
        /// Sets the definition's archived state through a parameterized EXEC statement.
        /// </summary>
        public bool Save(byte newState)
        {
            SqlStmt qStmt = null;
            try
            {
                qStmt = new SqlStmt(AGS.SqlConn);

                qStmt.BeginTransaction();

                qStmt.Query = "EXEC setAlarmDefinition @idAlarmDef, @archived";
                qStmt.AddParameter("@idAlarmDef", SqlDbType.Int, this.IdAlarmDef);
                qStmt.AddParameter("@archived", SqlDbType.TinyInt, newState);

                qStmt.PrepareQuery();
                qStmt.ExecuteNonQuery();

                qStmt.Close();

                qStmt.Commit();

                // The in-memory Archived value changes only after the commit succeeds, so a failed
                // save leaves the object as it was.
                this.Archived = newState;
            }
            catch (SqlException sqle)
            {
                if (qStmt != null)
                    qStmt.Close();

                Log.Logs.Log(Log.Logs.LogLevel.FatalError, sqle);

                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbSaveError"] + sqle.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                try
                {
                    if (qStmt != null)
                        qStmt.Rollback();
                }
                catch (System.Exception e)
                {
                    Log.Logs.Log(Log.Logs.LogLevel.FatalError, e);

                    TorlafenMessageBox.Show(e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                    return false;
                }

                return false;
            }

            return true;

        }

    }

    public class BaseAlarmDefinitionDel : BaseAlarmDefinition
    {
        /// <summary>
        /// The id is the only state needed, because deletion goes through the procedure by id
        /// alone.
        /// </summary>
        public BaseAlarmDefinitionDel(int id)
        {
            this.IdAlarmDef = id;
        }

        /// <summary>
        /// Runs delAlarmDefinition in its own transaction and returns true after the commit.
        /// </summary>
        public bool Save()
        {
            SqlStmt qStmt = null;
            try 
            {
                qStmt = new SqlStmt(AGS.SqlConn);

                qStmt.BeginTransaction();

                qStmt.Query = "EXEC delAlarmDefinition @idAlarmDef";
                qStmt.AddParameter("@idAlarmDef", SqlDbType.Int, this.IdAlarmDef);

                qStmt.PrepareQuery();
                qStmt.ExecuteNonQuery();

                qStmt.Close();

                qStmt.Commit();
            }
            catch (SqlException sqle)
            {
                if (qStmt != null)
                    qStmt.Close();

                // Unlike the other methods, a SqlException here is only logged; a message box
                // appears only if the rollback also fails.
                Log.Logs.Log(Log.Logs.LogLevel.FatalError, sqle);

                try
                {
                    if (qStmt != null)
                        qStmt.Rollback();
                }
                catch (System.Exception e)
                {
                    Log.Logs.Log(Log.Logs.LogLevel.FatalError, e);

                    TorlafenMessageBox.Show(e.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                    return false;
                }

                return false;
            }

            return true;
        }

    }
}
