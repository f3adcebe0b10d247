/*
 * Keeps each table's column layout (width, visibility and optional order) in memory and writes
 * changes back to the database on a background loop. Initialize loads every UserColumnSettings row
 * for the current user, plus rows with a null user, into mData. It then starts the loop. Until
 * Initialize succeeds, the getters return null and changes are ignored. ChangeColumnProperties
 * updates the cached setting at once and enqueues a snapshot. LoopOperations later dequeues the
 * snapshot and runs a stored procedure. Locker guards only the queue shared by callers and the
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using FentaTo.Threads;
using DataTypes = Torlafen.DataTypes;
using Torlafen.DBTools;
using System.Data.SqlTypes;

namespace Torlafen.Kernel
{
    /// <summary>
    /// Cached layout of one column. The defaults are overwritten both when a row is loaded and when
    /// a column is first changed.
    /// </summary>
    public class ColumnSetting
    {
        /// <summary>
        /// Null when no order is stored: a NULL colOrder column on load, or a change made through
        /// the four-argument overload.
        /// </summary>
        public int? ColOrder;
        public int Width = 50;
        public bool Visible = true;
    }

    public class TableColumnSettings : ThreadBase
    {
        /// <summary>
        /// Table id, then column id, mapped to the cached setting. The public getters hand out
        /// these same objects and dictionaries.
        /// </summary>
        private Dictionary<uint, Dictionary<int, ColumnSetting>> mData = new Dictionary<uint, Dictionary<int, ColumnSetting>>();
        /// <summary>
        /// Pending database writes, shared between SaveToBase and LoopOperations and touched only
        /// under Locker.
        /// </summary>
        private Queue<TableColSett> mQueue = new Queue<TableColSett>();
        /// <summary>
        /// Tables whose settings are saved with a null user id. Those rows are loaded for every
        /// user. The list holds at most the id of the "FCardCars" form, if that form exists.
        /// </summary>
        private List<uint> mCommonTables = new List<uint>();
        /// <summary>
        /// Set only after loading and Init succeed, and cleared by Dispose. Every public method
        /// checks it first.
        /// </summary>
        private bool mInitialized;

        public TableColumnSettings()
        {
        }

        /// <summary>
        /// Order matters: the shared-table list is filled before loading, and the loop is started
        /// only after the data is in mData. Returns false only when loading hits an SqlException.
        /// Other load exceptions are logged and still count as success.
        /// </summary>
        public bool Initialize()
        {
            var fi = AGS.GetFormByName("FCardCars");
            if (fi != null)
            {
                mCommonTables.Add(fi.IdForm);
            }

            if (!GetColumnSettings())
            {
                return false;
            }

            SetSleepTimeMS(50);
            Init();
            mInitialized = true;
            return true;
        }

        public override void Init()
        {
            base.Init();
        }

        public override void Dispose()
        {
            base.Dispose();
            mInitialized = false;
        }

        /// <summary>
        /// Handles at most one queued change per call. The lock covers only the dequeue, so the
        /// database write does not block callers who are enqueuing.
        /// </summary>
        protected override void LoopOperations()
        {
            TableColSett obj = null;

            lock (Locker)
            {
                if (mQueue.Count == 0) return;
                obj = mQueue.Dequeue();
            }

            if (obj != null)
            {
                SaveToBase(obj);
            }
        }

        /// <summary>
        /// Passes a null order, so any order cached for the column is cleared and a NULL order is
        /// saved.
        /// </summary>
        public void ChangeColumnProperties(uint tableId, int columnId, bool visible, int width)
        {
            ChangeColumnProperties(tableId, columnId, visible, width, null);
        }

        /// <summary>
        /// The exists flag picks the stored procedure. For example, the first change to table 7,
        /// column 3 creates both dictionary entries, so exists is false and addColumnSettings is
        /// queued. A later change to the same column finds both entries and queues
        /// modColumnSettings.
        /// </summary>
        public void ChangeColumnProperties(uint tableId, int columnId, bool visible, int width, int? colOrder)
        {
            if (!mInitialized)
                return;

            bool exists = true;

            Dictionary<int, ColumnSetting> cols;
            if (!mData.TryGetValue(tableId, out cols))
            {
                cols = new Dictionary<int, ColumnSetting>();
                mData.Add(tableId, cols);
                exists = false;
            }

            ColumnSetting cs;
            if (!cols.TryGetValue(columnId, out cs))
            {
                cs = new ColumnSetting();
                cols.Add(columnId, cs);
                exists = false;
            }

            cs.Width = width;
            cs.Visible = visible;
            cs.ColOrder = colOrder;

            SaveToBase(exists, tableId, columnId, visible, width, colOrder);
        }

        /// <summary>
        /// Returns the cached object itself. Editing its fields changes the cache but queues no
        /// database write.
        /// </summary>
        public ColumnSetting GetColumnSettings(uint tableId, int columnId)
        {
            if (!mInitialized)
                return null;

            Dictionary<int, ColumnSetting> cols;
            if (!mData.TryGetValue(tableId, out cols))
            {
                return null;
            }

            ColumnSetting cs;
            if (!cols.TryGetValue(columnId, out cs))
            {
                return null;
            }

            return cs;
        }

        /// <summary>
        /// Returns the live inner dictionary, or null when the table has no settings or the object
        /// is not initialized.
        /// </summary>
        public Dictionary<int, ColumnSetting> GetColumns(uint tableId)
        {
            if (!mInitialized)
                return null;

            Dictionary<int, ColumnSetting> cols;
            if (!mData.TryGetValue(tableId, out cols))
            {
                return null;
            }

            return cols;
        }

        /// <summary>
        /// Lista numerów kolumn, które muszą być ukryte
        /// </summary>
        /// <param name="tableId"></param>
        /// <returns></returns>
        public List<int> GetHiddenColumns(uint tableId)
        {
            if (!mInitialized)
                return null;

            Dictionary<int, ColumnSetting> cols;
            if (!mData.TryGetValue(tableId, out cols))
            {
                return null;
            }

            // Null means the table is unknown. An empty list means the table is known and all its
            // columns are visible.
            List<int> lst = new List<int>();
            foreach (int colId in cols.Keys)
            {
                if (!cols[colId].Visible)
                {
                    lst.Add(colId);
                }
            }

            return lst;
        }

        /// <summary>
        /// Copies the values into a new object, so later cache edits cannot alter a write that is
        /// already queued.
        /// </summary>
        private void SaveToBase(bool exists, uint tableId, int columnId, bool visible, int width, int? colOrder)
        {
            TableColSett obj = new TableColSett();
            obj.ColumnID = columnId;
            obj.Exists = exists;
            obj.TableID = tableId;
            obj.Visible = visible;
            obj.Width = width;
            obj.ColOrder = colOrder;

            lock (Locker)
            {
                mQueue.Enqueue(obj);
            }
        }

        /// <summary>
        /// Fills mData from one query. The table and column ordering keeps each table's rows
        /// together, so a new inner dictionary is started whenever the table id changes. A user row
        /// and a shared null-user row for the same column both match, and only the first one read
        /// is kept.
        /// </summary>
        private bool GetColumnSettings()
        {
            SqlStmt stmt = null;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);

                stmt.InitQuery();
                stmt.Append("SELECT idTable, idColumn, width, visible, colOrder FROM UserColumnSettings WHERE ");
                stmt.Append("idDbUser = @idDbUser OR idDbUser IS NULL ");
                stmt.Append("ORDER BY idTable, idColumn");
                stmt.AddParameter("@idDbUser", System.Data.SqlDbType.Int, AGS.Glob.User.IdDbUser);

                stmt.PrepareQuery();
                stmt.Execute();

                uint idTable = 0;
                Dictionary<int, ColumnSetting> cols = null;
                while (stmt.Read())
                {
                    // The table id is read as a 64-bit value, matching the BigInt @idTable
                    // parameter used when saving.
                    uint id = (uint) stmt.GetInt64(0);
                    if (id != idTable)
                    {
                        cols = new Dictionary<int, ColumnSetting>();
                        mData.Add(id, cols);
                        idTable = id;
                    }

                    int colId = stmt.GetInt32(1);
                    // Skips repeat rows for a column already read from this table.
                    if (!cols.ContainsKey(colId))
                    {
                        var cs = new ColumnSetting();
                        cols.Add(colId, cs);
                        cs.Width = stmt.GetInt32(2);
                        cs.Visible = stmt.GetBoolean(3);
                        if (!stmt.IsNull(4))
                        {
                            cs.ColOrder = stmt.GetInt32(4);
                        }
                    }
                }

                stmt.Close();
                // Clearing stmt stops the finally block from closing it a second time.
                stmt = null;
            }
            catch (SqlException ex)
            {
                if (stmt != null)
                    stmt.Close();
                stmt = null;
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                // Only database errors make the load report failure.
                return false;
            }
            catch (Exception ex)
            {
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
            finally
            {
                if (stmt != null)
                    stmt.Close();
            }

            return true;
        }

        /// <summary>
        /// Runs on the loop thread. The connection from AGS.SqlConn is passed to
        /// AGS.SqlConnMgr.Unlock in every case. On an SqlException the error is logged and the
        /// change is not re-queued, so the cache keeps the new value.
        /// </summary>
        private void SaveToBase(TableColSett obj)
        {
            SqlConnection conn = null;

            try
            {
                conn = AGS.SqlConn;
                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                if (obj.Exists)
                {
                    cmd.CommandText = "modColumnSettings";
                }
                else
                {
                    cmd.CommandText = "addColumnSettings";
                }

                SqlInt32 idDbUser = AGS.Glob.User.IdDbUser;
                // Settings of shared tables are stored with a NULL user, so every user loads them.
                if (mCommonTables.Contains(obj.TableID))
                {
                    idDbUser = SqlInt32.Null;
                }

                cmd.Parameters.Add("@idDbUser", System.Data.SqlDbType.Int).Value = idDbUser;
                cmd.Parameters.Add("@idTable", System.Data.SqlDbType.BigInt).Value = obj.TableID;
                cmd.Parameters.Add("@idColumn", System.Data.SqlDbType.Int).Value = obj.ColumnID;
                cmd.Parameters.Add("@width", System.Data.SqlDbType.Int).Value = obj.Width;
                cmd.Parameters.Add("@visible", System.Data.SqlDbType.Bit).Value = obj.Visible;
                // A missing order is sent as DBNull, which the load turns back into a null
                // ColOrder.
                cmd.Parameters.Add("@colOrder", System.Data.SqlDbType.Int).Value = (obj.ColOrder.HasValue ? (object)obj.ColOrder.Value : DBNull.Value);

                cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                if (conn != null) conn.Close();
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(conn);
            }
        }
    }

    /// <summary>
    /// Snapshot of one change waiting for LoopOperations. Exists chooses between modColumnSettings
    /// and addColumnSettings.
    /// </summary>
    class TableColSett
    {
        public bool Exists;
        public uint TableID;
        public int ColumnID;
        public bool Visible;
        public int Width;
        public int? ColOrder;
    }
}
