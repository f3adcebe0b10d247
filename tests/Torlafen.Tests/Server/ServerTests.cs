using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Torlafen.ASDatabaseMgr;
using Torlafen.ASDataArchiving;
using Torlafen.ASDevices;
using Torlafen.ASDiagnostic;
using Torlafen.CliSrvComm;
using Torlafen.DataTypes;
using Torlafen.SrvTools;
using Torlafen.Tests.SqlServer;
using TorlafenServer;
using Xunit;

namespace Torlafen.Tests.Server
{
    /// <summary>
    /// The application server's modules as its start joins them (TorlafenServer.Program, MsgRouter),
    /// against the SQL Server stand-in. DatabaseMgr's licence check stays in force: the tests begin
    /// behind it.
    /// </summary>
    [Collection("SqlServer")]
    public class ServerTests
    {
        const BindingFlags Priv = BindingFlags.NonPublic | BindingFlags.Instance;
        readonly SqlServerFixture mSql;

        public ServerTests(SqlServerFixture sql)
        {
            mSql = sql;
        }

        [Fact]
        public void DatabaseMgrStart_StopsAtTheLicenceCheck()
        {
            List<ModuleBase> modules = Program.CreateModules(new MsgRouter(), new LicenceMngr());
            DatabaseMgr db = modules.OfType<DatabaseMgr>().Single();

            Exception ex = Assert.Throws<Exception>(() => db.Start());
            Assert.Equal("Load license failed.", ex.Message);
        }

        [Fact]
        public void GosafeFrame_OfAnUnknownSerial_IsRefused()
        {
            const ulong unknown = 7654321;
            string repo = Path.Combine(Path.GetTempPath(), "srvrepo-" + Guid.NewGuid().ToString("N"));
            int port = FreePort();
            WriteConfig(repo, port);

            MsgRouter router = new MsgRouter();
            List<ModuleBase> modules = Program.CreateModules(router, new LicenceMngr());
            DatabaseMgr db = modules.OfType<DatabaseMgr>().Single();
            DataArchiving arch = modules.OfType<DataArchiving>().Single();
            DeviceGosafe gosafe = modules.OfType<DeviceGosafe>().Single();
            List<ModuleBase> started = new List<ModuleBase>();
            try
            {
                foreach (ModuleBase m in new ModuleBase[] { db, arch, gosafe })
                {
                    router.Register(m);
                    m.Reconfigure();
                }
                StartBehindLicence(db);
                started.Add(db);
                arch.Start();
                started.Add(arch);
                gosafe.Start();
                started.Add(gosafe);

                using (TcpClient dev = new TcpClient("127.0.0.1", port))
                {
                    byte[] frame = Encoding.ASCII.GetBytes("*HQ," + unknown + ",V1,101530,A,5213.1234,N,02100.5678,E,10.00,90,131226,FFFFFBFF#");
                    dev.GetStream().Write(frame, 0, frame.Length);

                    // No configuration for the serial: the device is marked and its frames are
                    // neither stored nor archived.
                    Assert.True(WaitFor(() => ErrorOf(gosafe, unknown) == DevErrorCause.NoConfiguration));
                    Assert.False(Directory.Exists(Path.Combine(repo, "Gosafe", unknown.ToString())));
                }
            }
            finally
            {
                Program.StopAll(started);
                try { Directory.Delete(repo, true); } catch (IOException) { }
            }
        }

        [Fact]
        public void G626Record_OfAConfiguredDevice_IsStoredInSqlAndArchived()
        {
            string repo = Path.Combine(Path.GetTempPath(), "srvrepo-" + Guid.NewGuid().ToString("N"));
            int port = FreePort();
            WriteConfig(repo, FreePort(), "<config id=\"18000\" value=\"" + port + "\" />");
            int idParam;
            using (SqlConnection c = new SqlConnection(mSql.ConnectionString()))
            {
                // The device as the Devices module configures it: a speed sensor with its parameter.
                c.Open();
                SqlCommand cmd = c.CreateCommand();
                cmd.CommandText = "insert into SensorTypes (name, globalID) values ('G626 speed', @st); "
                    + "insert into Sensors (name, idSensorType) values ('speed', SCOPE_IDENTITY()); "
                    + "declare @s int = SCOPE_IDENTITY(); "
                    + "insert into Device (serialNr, globalTypeId) values (@sn, @dt); "
                    + "insert into SensorDeviceR (idSensor, idDevice, connInfo) values (@s, SCOPE_IDENTITY(), '<c/>'); "
                    + "insert into SensorsConfig (idSensor) values (@s); "
                    + "insert into Parameters (name, idParamType, idMeasureObject, idSensor) values ('speed', @pt, 1, @s); "
                    + "select SCOPE_IDENTITY()";
                cmd.Parameters.AddWithValue("@st", (int)SensorTypes.Speed);
                cmd.Parameters.AddWithValue("@sn", Messages.G626DeviceTests.Serial.ToString());
                cmd.Parameters.AddWithValue("@dt", (int)DeviceType.G626);
                cmd.Parameters.AddWithValue("@pt", (int)ParamTypes.Speed);
                idParam = Convert.ToInt32(cmd.ExecuteScalar());
            }

            MsgRouter router = new MsgRouter();
            List<ModuleBase> modules = Program.CreateModules(router, new LicenceMngr());
            DatabaseMgr db = modules.OfType<DatabaseMgr>().Single();
            DataArchiving arch = modules.OfType<DataArchiving>().Single();
            DeviceG626 g626 = modules.OfType<DeviceG626>().Single();
            List<ModuleBase> started = new List<ModuleBase>();
            try
            {
                foreach (ModuleBase m in new ModuleBase[] { db, arch, g626 })
                {
                    router.Register(m);
                    m.Reconfigure();
                }
                StartBehindLicence(db);
                started.Add(db);
                arch.Start();
                started.Add(arch);
                g626.Start();
                started.Add(g626);

                using (TcpClient dev = new TcpClient("127.0.0.1", port))
                {
                    byte[] data = Messages.G626DeviceTests.Login().Concat(Messages.G626DeviceTests.Record()).ToArray();
                    dev.GetStream().Write(data, 0, data.Length);

                    Func<object> stored = () =>
                    {
                        using (SqlConnection c = new SqlConnection(mSql.ConnectionString()))
                        {
                            c.Open();
                            SqlCommand cmd = new SqlCommand("select value from ValuesSpeed where idParameter = @p", c);
                            cmd.Parameters.AddWithValue("@p", idParam);
                            return cmd.ExecuteScalar();
                        }
                    };
                    Assert.True(WaitFor(() => stored() != null));
                    Assert.Equal(65.3, Convert.ToDouble(stored()), 3);
                    Assert.True(WaitFor(() => Directory.Exists(Path.Combine(repo, "G626", Messages.G626DeviceTests.Serial.ToString()))));
                }
            }
            finally
            {
                Program.StopAll(started);
                try { Directory.Delete(repo, true); } catch (IOException) { }
            }
        }

        [Fact]
        public void DiagnosticClient_GetsTheDeviceLists()
        {
            string repo = Path.Combine(Path.GetTempPath(), "srvrepo-" + Guid.NewGuid().ToString("N"));
            int port = FreePort(), diagPort = FreePort();
            WriteConfig(repo, port, "<config id=\"3000\" value=\"" + diagPort + "\" />");

            MsgRouter router = new MsgRouter();
            List<ModuleBase> modules = Program.CreateModules(router, new LicenceMngr());
            DatabaseMgr db = modules.OfType<DatabaseMgr>().Single();
            DeviceGosafe gosafe = modules.OfType<DeviceGosafe>().Single();
            DiagSrv diag = modules.OfType<DiagSrv>().Single();
            List<ModuleBase> started = new List<ModuleBase>();
            try
            {
                foreach (ModuleBase m in new ModuleBase[] { db, gosafe, diag })
                {
                    router.Register(m);
                    m.Reconfigure();
                }
                StartBehindLicence(db);
                started.Add(db);
                gosafe.Start();
                started.Add(gosafe);
                diag.Start();
                started.Add(diag);

                // A device connected to the Gosafe port that has not yet said who it is.
                using (TcpClient dev = new TcpClient("127.0.0.1", port))
                using (ServerClientsTests.PacketLink d = new ServerClientsTests.PacketLink(diagPort))
                {
                    object locker = typeof(ModuleBase).GetField("LockerWork", Priv).GetValue(gosafe);
                    System.Collections.IList unknown = (System.Collections.IList)typeof(TcpDevice).GetField("UnknownTcpDevInfoList", Priv).GetValue(gosafe);
                    Assert.True(WaitFor(() => { lock (locker) return unknown.Count == 1; }));

                    d.KeyExchange();
                    ServerClientsTests.AuthorizeBehindLicence(diag, 1, NetPacketMngrBase.Status.cWork);
                    d.Send(new DeviceInfoLstReq());
                    d.Receive<DeviceInfoLstRep>();

                    DeviceInfoLstPacket list = d.Receive<DeviceInfoLstPacket>();
                    int devPort = ((IPEndPoint)dev.Client.LocalEndPoint).Port;
                    Assert.Contains(list.DevList, i => i.RemotePort == devPort && i.DevType == DeviceType.Gosafe && i.SerialNumber == 0);
                }
            }
            finally
            {
                Program.StopAll(started);
                try { Directory.Delete(repo, true); } catch (IOException) { }
            }
        }

        /// <summary>
        /// What DatabaseMgr.Start does once the licence file has verified (no device list: every
        /// device allowed): the SQL connections, the last values, the reprocess and data threads,
        /// the module's loops.
        /// </summary>
        static void StartBehindLicence(DatabaseMgr db)
        {
            Type t = typeof(DatabaseMgr);
            Assembly asm = t.Assembly;
            t.GetField("mLastRefresh", Priv).SetValue(db, DateTime.Now);
            t.GetMethod("WaitForSqlConnections", Priv).Invoke(db, null);
            Assert.True((bool)t.GetMethod("GetLastValuesFromDB", Priv).Invoke(db, null));

            Func<string, object> cfg = name => ((StateConfigBase)db.GetConfigList().Single(s => s.Name == name)).Value;
            object cdq = Activator.CreateInstance(asm.GetType("Torlafen.ASDatabaseMgr.ConnDataQueue"), Priv | BindingFlags.Public, null,
                new object[] { cfg("SrvAddr"), cfg("ConnLogin"), cfg("ConnPass"), "master" }, null);
            object prt = Activator.CreateInstance(asm.GetType("Torlafen.ASDatabaseMgr.ParamReprocessThread"), Priv | BindingFlags.Public, null,
                new object[] { db, null, cdq }, null);
            t.GetField("ParRepThread", Priv).SetValue(db, prt);
            prt.GetType().GetMethod("Start").Invoke(prt, null);

            Type dtT = asm.GetType("Torlafen.ASDatabaseMgr.DataThread");
            System.Collections.IList dtl = (System.Collections.IList)t.GetField("DataThreadList", Priv).GetValue(db);
            foreach (bool mostLoaded in new[] { false, true })
            {
                object dt = Activator.CreateInstance(dtT, Priv | BindingFlags.Public, null, new object[] { db, mostLoaded }, null);
                dtT.GetMethod("Start").Invoke(dt, null);
                dtl.Add(dt);
            }
            // ModuleBase.Start: the work and message loops.
            foreach (string name in new[] { "WorkThread", "MsgThread" })
            {
                object th = typeof(ModuleBase).GetField(name, Priv).GetValue(db);
                th.GetType().GetMethod("Init", Type.EmptyTypes).Invoke(th, null);
            }
        }

        void WriteConfig(string repo, int port, string more = "")
        {
            string pass = Convert.ToBase64String(Encoding.ASCII.GetBytes(SqlServerFixture.Password));
            string xml = "<GaltavanColector>"
                + "<config id=\"4000\" value=\"" + mSql.DataSource + "\" />"
                + "<config id=\"4001\" value=\"" + SqlServerFixture.Login + "\" />"
                + "<config id=\"4002\" value=\"" + pass + "\" />"
                + "<config id=\"5000\" value=\"" + repo + "\" />"
                + "<config id=\"11000\" value=\"" + port + "\" />"
                + more
                + "</GaltavanColector>";
            // Where ModuleBase.Reconfigure reads it.
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GaltavanColectorCfg.xml"), xml);
        }

        static DevErrorCause? ErrorOf(DeviceGosafe dev, ulong serial)
        {
            // Read under the module's own lock (ModuleBase.LockerWork), as its work loop writes it.
            object locker = typeof(ModuleBase).GetField("LockerWork", Priv).GetValue(dev);
            lock (locker)
            {
                Dictionary<ulong, List<DevInfo>> d = (Dictionary<ulong, List<DevInfo>>)typeof(DeviceBase).GetField("DevInfoList", Priv).GetValue(dev);
                List<DevInfo> l;
                return d.TryGetValue(serial, out l) && l.Count > 0 ? l[0].LastErrorCause : (DevErrorCause?)null;
            }
        }

        static bool WaitFor(Func<bool> cond)
        {
            for (int i = 0; i < 150; i++)
            {
                if (cond()) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
