/*
 * Keeps one AlertObj for each server database whose name matches a fixed pattern, and routes
 * queued alert messages to the object for that database. Callers add messages with AddDataToQueue
 * or call the notice and refresh methods directly, and all of these run under the base class
 * Locker. The loop handles one queued message per pass. Every few hundred passes it refreshes one
 * object and sends a time message to all of them. Objects are held in a list, walked round-robin
 * by index, and in a dictionary keyed by upper-case database name, and each add or removal updates
 * both.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Threads;
using System.Data.SqlClient;
using Torlafen.DataTypes;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
    class AlertBlock : ThreadBase
    {
        private ConnectionMngr mConnection;
        /// <summary>
        /// The order of this list sets the round-robin refresh order, and the dictionary below
        /// gives name lookup over the same objects.
        /// </summary>
        private List<AlertObj> mAlertObj = new List<AlertObj>();
        /// <summary>
        /// GetDBList clears and refills this buffer on every call instead of building a new list.
        /// </summary>
        private List<string> mDBList = new List<string>();
        private Dictionary<string, AlertObj> mAlertDict = new Dictionary<string, AlertObj>();
        private Queue<AlertMessage> mDataQueue = new Queue<AlertMessage>();
        /// <summary>
        /// Position of the next object to refresh. When it is 0, RefreshObjects first reloads the
        /// database list.
        /// </summary>
        private int mLastIndex = 0;
        private int mTickCount = 0;
        private AlertSender mSender = null;
        /// <summary>
        /// Running total of DefinitionCnt over every object added by GetNewObjects. It is used only
        /// for the load log message.
        /// </summary>
        private int mDefCnt = 0;
        public AlertBlock(string connStr)
        {
            SetLogingObject(Torlafen.SrvTools.LogBridge.GetLogObject());
            mConnection = new ConnectionMngr(connStr);
        }

        public override void Init()
        {
            RefreshObjects();
            // RefreshObjects has just run with index 0, which loaded the objects and refreshed the
            // first one, so the next round starts at the second object.
            mLastIndex = 1;

            LogMgr.Log(LogMgr.LogLevel.Information, "{0}: Start",this.ToString());
            base.Init();
        }

        public override void Dispose()
        {
            base.Dispose();

            if (mConnection != null)
            {
                mConnection.Dispose();
                mConnection = null;
            }

            LogMgr.Log(LogMgr.LogLevel.Information, "{0}: Stop", this.ToString());
        }

        public void AddDataToQueue(AlertMessage msg)
        {
            lock (Locker)
            {
                mDataQueue.Enqueue(msg);
            }
        }
                
        /// <summary>
        /// Takes at most one message per loop pass. ProcessMessage runs while Locker is held, so
        /// producers calling AddDataToQueue wait until it finishes.
        /// </summary>
        private void ProcessMessages()
        {
            AlertMessage msg = null;
            lock (Locker)
            {
                if (mDataQueue.Count == 0) return;
                msg = mDataQueue.Dequeue();
                ProcessMessage(msg);
            }
        }

        /// <summary>
        /// Messages for a database with no object are dropped. A false return from the object
        /// removes it from both collections.
        /// </summary>
        private void ProcessMessage(AlertMessage msg)
        {
            AlertObj obj = GetObject(msg.DBName);
            if (obj != null)
            {
                if (!obj.ProcessMessage(msg))
                {
                    mAlertObj.Remove(obj);
                    mAlertDict.Remove(msg.DBName.ToUpper());
                    // Remove object
                }
            }
        }
                
        /// <summary>
        /// GetObject upper-cases the name, so callers may pass any casing. Exceptions are logged
        /// and not passed to the caller.
        /// </summary>
        public void RefreshObject(string dbName)
        {
            AlertObj obj = null;
            lock (Locker)
            {
                try
                {
                    obj = GetObject(dbName);
                    if (obj != null)
                    {
                        obj.Refresh();
                    }
                }
                catch (Exception e)
                {
                    Log.Log(Torlafen.Log.LogLevel.Error, e);
                }
            }
        }

        public void AddNewNotice(NewNotice msg)
        {
            AlertObj obj = null;
            lock (Locker)
            {
                try
                {
                    obj = GetObject(msg.DBName);
                    if (obj != null)
                    {
                        obj.AddNotice(msg);
                    }
                }
                catch (Exception e)
                {
                    Log.Log(Torlafen.Log.LogLevel.Error, e);
                }
            }
        }

        public void DelNotice(string dbName, int idMo, int idNotifi)
        {
            AlertObj obj = null;
            lock (Locker)
            {
                try
                {
                    obj = GetObject(dbName);
                    if (obj != null)
                    {
                        obj.DelNotice(idMo, idNotifi);
                    }
                }
                catch (Exception e)
                {
                    Log.Log(Torlafen.Log.LogLevel.Error, e);
                }
            }
        }
        
        protected override void LoopOperations()
        {
            // The post-increment compares the old value, so the refresh starts on the 502nd call
            // after a reset. The counter goes 0 to 501, and the 502nd call sees 501 > 500.
            if (mTickCount++ > 500)
            {
                RefreshObjects();
                SendTimeMsg();
                mTickCount = 0;
            }

            ProcessMessages();
        }

        /// <summary>
        /// Refreshes one object per call and moves the index forward. When the index wraps to 0,
        /// the next call first picks up new databases and drops vanished ones, and then refreshes
        /// object 0.
        /// </summary>
        private void RefreshObjects()
        {
            int defCnt = 0;
            AlertObj obj;
            try
            {
                lock (Locker)
                {
                    if (mLastIndex == 0)
                    {
                        defCnt = mDefCnt;
                        GetNewObjects();
                        // The load count is logged only while the earlier total was still zero.
                        if (defCnt == 0)
                        {
                            Log.Log(Torlafen.Log.LogLevel.Information, "Alert module loded objects {0}", mDefCnt);
                        }
                    }
                    if (mAlertObj.Count > 0 && mLastIndex < mAlertObj.Count)
                    {
                        obj = mAlertObj[mLastIndex];
                        if (!obj.Refresh())
                        {
                            mAlertObj.Remove(obj);
                            // Steps back so that the increment below lands on the object that
                            // shifted into the removed slot. For example, removing index 2 of 4
                            // gives 1, and the increment gives 2 again, which is the former object
                            // 3.
                            mLastIndex--;
                            mAlertDict.Remove(obj.DBName);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // After clearing, the count is 0, so the check below resets the index to 0 and the
                // next call reloads every database.
                mAlertObj.Clear();
                mAlertDict.Clear();
                Log.Log(Torlafen.Log.LogLevel.Error, e);
            }

            mLastIndex++;
            // Example with 3 objects: the index goes 0, 1, 2, and then the increment to 3 wraps it
            // back to 0.
            if (mAlertObj.Count <= mLastIndex) mLastIndex = 0;
        }

        /// <summary>
        /// Only adds names not yet in the dictionary. An object whose first Refresh fails is not
        /// kept and is retried at the next reload.
        /// </summary>
        private void GetNewObjects()
        {
            List<string> lst = GetDBList();
            // On a failed query nothing is added and RemoveOld is skipped, so existing objects
            // stay.
            if (lst == null) return;
            foreach (string item in lst)
            {
                if (!mAlertDict.ContainsKey(item))
                {
                    AlertObj obj = new AlertObj(item, mConnection);
                    obj.Sender = mSender;
                    if (obj.Refresh())
                    {
                        mAlertObj.Add(obj);
                        mAlertDict.Add(item, obj);
                        int defCnt = obj.DefinitionCnt;
                        mDefCnt += defCnt;
                    }
                }
            }
            RemoveOld(lst);
        }

        /// <summary>
        /// Returns null when no connection is available or the query throws. GetConnection rethrows
        /// open errors, and the catch here handles them.
        /// </summary>
        private List<string> GetDBList()
        {
            SqlDataReader rdr = null;
            List<string> lst = mDBList;
            lst.Clear();
            try
            {
                SqlConnection conn = mConnection.GetConnection();
                if (conn == null) return null;

                SqlCommand cmd = conn.CreateCommand();
                cmd.CommandText = "use master; select name from sys.databases where name like 'Torlafen_%'";
                rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    string name = rdr.GetString(0);
                    // Upper-casing keeps these names matching the dictionary keys and the
                    // upper-cased lookups in GetObject and RemoveOld.
                    lst.Add(name.ToUpper());
                }
            }
            catch (Exception e)
            {
                LogMgr.Log(LogMgr.LogLevel.Error, e);
                lst = null;
            }
            finally
            {
                if (rdr != null) rdr.Close();
            }
            return lst;
        }

        /// <summary>
        /// Collects the stale objects first and removes them afterwards, because the dictionary
        /// cannot change while its keys are being enumerated.
        /// </summary>
        private void RemoveOld(List<string> lst)
        {
            List<AlertObj> lstRem = new List<AlertObj>();
            foreach (string dbName in mAlertDict.Keys)
            {
                if (!lst.Contains(dbName))
                {
                    AlertObj obj = mAlertDict[dbName];
                    lstRem.Add(obj);
                }
            }

            foreach (AlertObj item in lstRem)
            {
                mAlertObj.Remove(item);
                mAlertDict.Remove(item.DBName);
            }
        }

        private AlertObj GetObject(string dbName)
        {
            dbName = dbName.ToUpper();

            AlertObj obj;
            if (mAlertDict.TryGetValue(dbName, out obj)) return obj;
            return null;
        }
        
        /// <summary>
        /// The time message carries an empty database name and goes to every object. Return values
        /// are ignored here, so no object is removed.
        /// </summary>
        private void SendTimeMsg()
        {
            TimeMessage msg = new TimeMessage("");
            foreach (AlertObj item in mAlertObj)
            {
                item.ProcessMessage(msg);
            }
        }

        public AlertSender Sender
        {
            get { return mSender; }
            set { mSender = value; }
        }

    }
}
