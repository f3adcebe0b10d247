/*
 * Provides the shared skeleton of a server module: two threads, a message queue and registries of
 * state and configuration values. Other code posts messages with ProcessMsg, and the message
 * thread drains the queue and hands each entry to DoNextMsg. Meanwhile the work thread runs
 * WorkLoop, and derived modules override both. State and Config objects add themselves to
 * StateList and ConfigList when built with the module as owner, and Reconfigure refreshes every
 * registered configuration value from an XML file under a lock that all modules share.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Torlafen.Log;
using System.Xml;
using Torlafen.Threads;
using DelegateLoopFunction = FentaTo.Threads.DelegateLoopFunction;

namespace Torlafen.SrvTools
{
    public abstract class ModuleBase
    {
        public abstract ModuleType GetModuleType();

        public static readonly UInt32 ServerVersion = 34209816;

        private readonly Queue<MsgBox> MsgQueue;
        private readonly ThreadBase MsgThread;
        private readonly ThreadBase WorkThread;


        private State<DateTime> StartTime;
        private State<DateTime> ReconfigurationTime;

        internal readonly Dictionary<UInt32, StateConfigBase> StateList = new Dictionary<uint, StateConfigBase>();
        internal readonly Dictionary<UInt32, StateConfigBase> ConfigList = new Dictionary<uint, StateConfigBase>();

        protected object LockerWork = new object();
        // достуи к статусу и очереди
        private object LockerMSG = new object();

        /// <summary>
        /// GetModuleType is called here, in the base constructor, before any derived constructor
        /// body runs, so an override must not depend on fields that a derived constructor sets.
        /// </summary>
        public ModuleBase()
        {
            MsgQueue = new Queue<MsgBox>();
            MsgThread = new ThreadBase();
            MsgThread.SetLogingObject(LogBridge.GetLogObject());
            MsgThread.AddLoopFunction(new DelegateLoopFunction(MsgLoop));
            MsgThread.Name = "MSG_" + GetModuleType().ToString();

            WorkThread = new ThreadBase();
            WorkThread.SetLogingObject(LogBridge.GetLogObject());
            WorkThread.AddLoopFunction(new DelegateLoopFunction(WorkLoop));
            WorkThread.Name = "WORK_" + GetModuleType().ToString();

            // Ids 1001 and 1002 are taken in StateList here, so a derived module that registers a
            // state with either id gets an exception from the dictionary's Add.
            StartTime = new State<DateTime>(1001, "Module start time", DateTime.MinValue, this);
            ReconfigurationTime = new State<DateTime>(1002, "Reconfiguration time", DateTime.MinValue, this);
        }

        public virtual void Dispose()
        {
            Stop();
        }

        public virtual void Start()
        {
            // Returns without doing anything unless the work thread reports Stoped; the message
            // thread's state is not checked.
            if (WorkThread.ThreadState != ThreadBase.LoopState.Stoped) return;

            WorkThread.Init();
            MsgThread.Init();

            StartTime.Value = DateTime.Now;
            LogMgr.Log(LogMgr.LogLevel.Information, "{0}: Started", GetModuleType().ToString());

        }

        public virtual void Stop()
        {
            MsgThread.Break();
            WorkThread.Break();
            LogMgr.Log(LogMgr.LogLevel.Information, "{0}: Stoped", GetModuleType().ToString());
        }

        public List<StateConfigBase> GetStateList()
        {
            // The hook runs first so derived modules can refresh their values before they are
            // read. The returned list is new, but its entries are the registered objects
            // themselves.
            RecalculateStates();
            List<StateConfigBase> ret = new List<StateConfigBase>();
            foreach (StateConfigBase scb in StateList.Values)
                ret.Add(scb);
            return ret;
        }

        public object GetStateValue(UInt32 id)
        {
            RecalculateStates();
            StateConfigBase ss;
            if (!StateList.TryGetValue(id, out ss)) return null;

            return ss.Value;
        }

        protected virtual void RecalculateStates()
        {

        }

        public List<StateConfigBase> GetConfigList()
        {
            List<StateConfigBase> ret = new List<StateConfigBase>();
            foreach (StateConfigBase scb in ConfigList.Values)
                ret.Add(scb);
            return ret;
        }


        public object GetConfigValue(UInt32 id)
        {
            StateConfigBase ss;
            if (!ConfigList.TryGetValue(id, out ss)) return null;

            return ss.Value;
        }
        

        public virtual void Reconfigure()
        {
            // LockerCfg is static, so only one module at a time, across all modules, reads the
            // file and updates its values.
            lock (LockerCfg)
            {
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, the loader fetches no external resources such as DTDs or
                // referenced entities.
                xmldoc.XmlResolver = null;
                xmldoc.Load(AppDomain.CurrentDomain.BaseDirectory + "\\GaltavanColectorCfg.xml");
                XmlNode nd = xmldoc;

                // Each entry searches the whole document for its own id, and plain StateConfigBase
                // entries ignore the call.
                foreach(StateConfigBase scb in ConfigList.Values)
                    scb.ParseValue( nd );
            }
            ReconfigurationTime.Value = DateTime.Now;
        }

		public static object LockerCfg = new object();
        
        public void ProcessMsg( Msg msg, params object[] paramList )
        {
            lock(LockerMSG)
            {
                MsgQueue.Enqueue(new MsgBox(msg, paramList));
            }
        }


        private void MsgLoop()
        {
            // Producers hold the lock only while enqueueing. Each message is handled outside the
            // lock, so ProcessMsg callers are not held up while DoNextMsg runs, and the short
            // sleep after the queue empties keeps the loop from spinning.
            while (MsgQueue.Count > 0)
            {
                MsgBox msgBox = null;

                lock (LockerMSG)
                {
                    msgBox = MsgQueue.Dequeue();
                }

                if (msgBox != null)
                {
                    DoNextMsg(msgBox);
                }

            }
            System.Threading.Thread.Sleep(5);
        }
        protected virtual void DoNextMsg(MsgBox msgBox)
        {
          
        }



        protected virtual void WorkLoop()
        {
            System.Threading.Thread.Sleep(5);
        }


        public int QueueSize { get { return MsgQueue.Count; } }


        protected class MsgBox
        {
            public Msg Msg;
            public object[] ParamList;

            public MsgBox(Msg msg, object[] paramList)
            {
                Msg = msg;
                ParamList = paramList;
            }
        }


    }
}
