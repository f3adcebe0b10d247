using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using FentaTo.Communication;
using Torlafen.Log;
using Torlafen.SrvTools;

namespace TorlafenServer
{
    /// <summary>
    /// The application server's start: creates the modules, registers them with the message
    /// router, reconfigures them from GaltavanColectorCfg.xml (beside the program), starts them
    /// (DatabaseMgr first: the devices ask it for their configuration) and stops them in reverse.
    /// Modules are looked up by name in Torlafen.dll, so one that is not in the build is named and
    /// left out.
    /// </summary>
    public static class Program
    {
        /// <summary>The modules in start order.</summary>
        public static readonly string[] ModuleNames =
        {
            "Torlafen.ASDatabaseMgr.DatabaseMgr",
            "Torlafen.ASDataArchiving.DataArchiving",
            "Torlafen.ASDevices.DeviceGosafe",
            "Torlafen.ASDevices.DeviceGosafeTK",
            "Torlafen.ASDevices.DeviceGosafePersonal",
            "Torlafen.ASDevices.DeviceG626",
            "Torlafen.ASDevices.DeviceEOnline",
            "Torlafen.ASDevices.DeviceEOffline",
            "Torlafen.ASDevices.DeviceStepp",
            "Torlafen.ASDevices.DeviceSatDog",
            "Torlafen.ASDevices.DeviceVT3xx",
            "Torlafen.ASDevices.DeviceInventia",
            "Torlafen.ASDevices.DeviceRPK",
            "Torlafen.ASAgregation.Agregation",
            "Torlafen.ASAlerts.AlertsMngr",
            "Torlafen.ASClientMsgProcessor.ClientMsgSrv",
            "Torlafen.ASDiagnostic.DiagSrv",
            "Torlafen.ASMMCCollector.MMCSrv",
        };

        public static int Main(string[] args)
        {
            LogMgr.SetDirectory(AppDomain.CurrentDomain.BaseDirectory + "\\Log");
            // The packets of the client, diagnostic and MMC channels are read by their class id.
            MsgBase.Initialize(typeof(ModuleBase).Assembly);
            MsgRouter router = new MsgRouter();
            LogMgr.SetMsgMgr(router);

            List<ModuleBase> modules = CreateModules(router, new LicenceMngr());
            foreach (ModuleBase m in modules)
            {
                router.Register(m);
                m.Reconfigure();
            }

            List<ModuleBase> started = new List<ModuleBase>();
            try
            {
                foreach (ModuleBase m in modules)
                {
                    m.Start();
                    started.Add(m);
                }
            }
            catch (Exception ex)
            {
                Report("Start failed: " + ex.Message);
                LogMgr.Log(LogMgr.LogLevel.FatalError, ex);
                StopAll(started);
                return 1;
            }

            Report("Server started; Ctrl+C stops it.");
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            StopAll(started);
            return 0;
        }

        /// <summary>
        /// Creates each module in ModuleNames that the build holds, giving its constructor what it
        /// takes (the router, the licence manager, DatabaseMgr as IDBDevConfig/IDBData, the log).
        /// </summary>
        public static List<ModuleBase> CreateModules(IMsgManager router, ILicenceMngr licence)
        {
            Assembly torlafen = typeof(ModuleBase).Assembly;
            List<ModuleBase> modules = new List<ModuleBase>();
            object db = null;
            foreach (string name in ModuleNames)
            {
                Type t = torlafen.GetType(name);
                if (t == null)
                {
                    Report("Not in the build: " + name);
                    continue;
                }
                ConstructorInfo ci = t.GetConstructors()[0];
                List<object> ps = new List<object>();
                foreach (ParameterInfo pi in ci.GetParameters())
                {
                    if (pi.ParameterType == typeof(IMsgManager)) ps.Add(router);
                    else if (pi.ParameterType == typeof(ILicenceMngr)) ps.Add(licence);
                    else if (pi.ParameterType == typeof(ILogBase)) ps.Add(LogBridge.GetLogObject());
                    else ps.Add(db);
                }
                if (db == null && Array.Exists(ci.GetParameters(), p => p.ParameterType == typeof(IDBData)))
                {
                    Report("No database manager for: " + name);
                    continue;
                }
                ModuleBase m = (ModuleBase)ci.Invoke(ps.ToArray());
                if (m is IDBData)
                    db = m;
                modules.Add(m);
            }
            return modules;
        }

        public static void StopAll(List<ModuleBase> started)
        {
            for (int i = started.Count - 1; i >= 0; i--)
            {
                try
                {
                    started[i].Stop();
                }
                catch (Exception ex)
                {
                    LogMgr.Log(LogMgr.LogLevel.Error, ex);
                }
            }
        }

        private static void Report(string text)
        {
            Console.WriteLine(text);
            LogMgr.Log(LogMgr.LogLevel.Information, text);
        }
    }
}
