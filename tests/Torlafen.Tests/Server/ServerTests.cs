using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;
using System.Threading;
using Torlafen.ASDatabaseMgr;
using Torlafen.ASDataArchiving;
using Torlafen.ASDevices;
using Torlafen.ASDiagnostic;
using Torlafen.CliSrvComm;
using Torlafen.DataTypes;
using Torlafen.SharedObj;
using Torlafen.SharedObj.G626;
using Torlafen.SrvTools;
using Torlafen.ASClientMsgProcessor;
using Torlafen.ASAlerts;
using Torlafen.Tests.ServerAgg;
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

        /// <summary>
        /// Two records of a G626 device (its speed, position, odometer and direction), through the
        /// modules the server's start starts: each is stored once, its values kept as the parameters'
        /// last values and handed to a client of the server's protocol that watches the values, the
        /// frames archived.
        /// </summary>
        [Fact]
        public void G626Records_AreStoredOnce_WithTheirLastValues_AndHandedToAClient()
        {
            const ulong serial = 626000201;
            string repo = Path.Combine(Path.GetTempPath(), "srvrepo-" + Guid.NewGuid().ToString("N"));
            int port = FreePort(), cliPort = FreePort();
            WriteConfig(repo, FreePort(), "<config id=\"18000\" value=\"" + port + "\" /><config id=\"7000\" value=\"" + cliPort + "\" />");
            int[] ids = G626Vehicle(serial, 0);
            DateTime t1 = RecTime(), t2 = t1.AddSeconds(30);
            List<ModuleBase> started = StartModules(typeof(DatabaseMgr), typeof(DataArchiving), typeof(DeviceG626), typeof(ClientMsgSrv));
            try
            {
                using (ServerClientsTests.PacketLink cli = new ServerClientsTests.PacketLink(cliPort))
                {
                    cli.KeyExchange();
                    ClientMsgSrv srv = started.OfType<ClientMsgSrv>().Single();
                    ServerClientsTests.AuthorizeBehindLicence(srv, 1, NetPacketMngrBase.Status.Authorized);
                    foreach (object c in (System.Collections.IList)typeof(ClientMsgSrv).GetField("mClients", Priv).GetValue(srv))
                        c.GetType().GetField("mBaseName", Priv).SetValue(c, SqlServerFixture.Database);
                    cli.Send(new EnableParamsViewPacket { Enable = true });
                    cli.Receive<EnableParamsViewReply>();

                    SendG626(port, serial, G626Record(t1, 54, false), G626Record(t2, 112.5, false));

                    // StoreSqlData hands every packet on with whether it stored it: the archive
                    // packet (INSERT_PARAMTABLE, not stored) and then the data packet, each with
                    // every value of the record.
                    List<MOParamsDataChangeMsgPacket> got = new List<MOParamsDataChangeMsgPacket>();
                    for (int i = 0; i < 4; i++)
                        got.Add(cli.Receive<MOParamsDataChangeMsgPacket>());
                    Assert.Equal(new[] { t1, t1, t2, t2 }, got.Select(g => g.Time).OrderBy(t => t));
                    Assert.All(got, g => Assert.Equal(5, g.MOParamData.Count));
                }
                Assert.Equal(new[] { 54.0, 112.5 }, Rows("select [value] from ValuesSpeed where idParameter = @p order by [time]", ids[1]).Select(Convert.ToDouble));
                Assert.Equal(new object[] { t2, 112.5f }, Rows("select [time], [value] from LValuesSpeed where idParameter = @p", ids[1]));
                Assert.Equal(new object[] { t2, 52.218123, 21.012345 }, Rows("select [time], latitude, longitude from LValuesLocation where idParameter = @p", ids[2]));
                Assert.Equal(new object[] { t2, 123.486f }, Rows("select [time], [value] from LValuesDistance where idParameter = @p", ids[3]));
                Assert.Equal(new object[] { t1, 90f, t2, 90f }, Rows("select [time], [value] from ValuesDirection where idParameter = @p order by [time]", ids[5]));
                Assert.Equal(new object[] { t2, 90f }, Rows("select [time], [value] from LValuesDirection where idParameter = @p", ids[5]));
                Assert.True(WaitFor(() => Directory.Exists(Path.Combine(repo, "G626", serial.ToString()))));
            }
            finally
            {
                Program.StopAll(started);
                try { Directory.Delete(repo, true); } catch (IOException) { }
            }
        }

        /// <summary>
        /// Many packets queued for one database at once: the 10 + 1 data threads store them all over
        /// the database's one connection, one packet at a time and in the order queued.
        /// </summary>
        [Fact]
        public void PacketsQueuedForOneDatabase_AreAllStoredInTheirOrder()
        {
            string repo = Path.Combine(Path.GetTempPath(), "srvrepo-" + Guid.NewGuid().ToString("N"));
            WriteConfig(repo, FreePort());
            int idParam = G626Vehicle(626000204, 0)[1];
            DateTime t = RecTime().AddSeconds(-200);
            List<ModuleBase> started = StartModules(typeof(DatabaseMgr));
            try
            {
                DatabaseMgr db = (DatabaseMgr)started[0];
                DBInfo info = ((Dictionary<int, DBInfo>)typeof(DatabaseMgr).GetField("DBInfoList", Priv).GetValue(db)).Values.Single();
                DeviceCfg dev = new DeviceCfg(DeviceType.G626, info, 0, 626000204);
                for (int i = 0; i < 60; i++)
                {
                    DBDataPacket dp = new DBDataPacket(dev, 0);
                    ParamDataPacket pdp = new ParamDataPacket(t.AddSeconds(i));
                    ParamData pd = ParamData.CreateParam(ParamTypes.SPEED, false, (double)i);
                    pd.IDinDB = idParam;
                    pdp.SDList.Add(pd);
                    dp.PDPList.Add(pdp);
                    db.AddDataToQueue(dp);
                }
                Assert.True(WaitFor(() => Rows("select count(*) from ValuesSpeed where idParameter = @p", idParam)[0].Equals(60)));
                Assert.Equal(Enumerable.Range(0, 60).Select(i => (double)i), Rows("select [value] from ValuesSpeed where idParameter = @p order by [time]", idParam).Select(Convert.ToDouble));
            }
            finally
            {
                Program.StopAll(started);
            }
        }

        /// <summary>
        /// A G626 record with the SOS input set after one without: the input is stored as a run of
        /// its binary parameter and opens the vehicle's binary alarm on it. The alarm type's id is a
        /// standard alarm's number (EnterArea), as an identity of AlarmTypes may be.
        /// </summary>
        [Fact]
        public void SosInputSetInARecord_IsStored_AndOpensItsAlarm()
        {
            const ulong serial = 626000202;
            string repo = Path.Combine(Path.GetTempPath(), "srvrepo-" + Guid.NewGuid().ToString("N"));
            int port = FreePort();
            WriteConfig(repo, FreePort(), "<config id=\"18000\" value=\"" + port + "\" /><config id=\"16006\" value=\"" + FreeUdpPort() + "\" />");
            int[] ids = G626Vehicle(serial, 0);
            int[] alarm = AlarmOf(ids[0], "SOS", (int)EStandardAlarms.EnterArea, (byte)ETypeGroup.Binary,
                "<Params><Param Key=\"id_parameter\" Value=\"" + ids[4] + "\" /><Param Key=\"alarm_value\" Value=\"true\" /><Param Key=\"grace_period\" Value=\"1\" /></Params>", false);
            DateTime t1 = RecTime(), t2 = t1.AddSeconds(30);
            List<ModuleBase> started = StartModules(typeof(DatabaseMgr), typeof(DeviceG626), typeof(AlertsMngr));
            try
            {
                SendG626(port, serial, G626Record(t1, 54, false), G626Record(t2, 54, true));

                Assert.True(WaitFor(() => Rows("select count(*) from Alarms where idAlarmDef = @p and StopTime is null", alarm[1])[0].Equals(1)));
                Assert.Equal(new object[] { t2 }, Rows("select StartTime from Alarms where idAlarmDef = @p", alarm[1]));
                Assert.Equal(new object[] { t1, t2, false, t2, t2, true },
                    Rows("select startTime, stopTime, [value] from ValuesBinary where idParameter = @p order by startTime", ids[4]));
                Assert.Equal(new object[] { t2, true }, Rows("select startTime, [value] from LValuesBinary where idParameter = @p", ids[4]));
            }
            finally
            {
                Program.StopAll(started);
                DeleteAlarm(alarm);
            }
        }

        /// <summary>
        /// A record over the vehicle's maximum speed (MOVehicles.maxSpeed) opens its HighSpeed alarm
        /// (standard type 55), mailed to the receiver through the SMTP stand-in.
        /// </summary>
        [Fact]
        public void RecordOverTheMaximumSpeed_OpensAHighSpeedAlarm_Mailed()
        {
            const ulong serial = 626000203;
            string repo = Path.Combine(Path.GetTempPath(), "srvrepo-" + Guid.NewGuid().ToString("N"));
            int port = FreePort();
            WriteConfig(repo, FreePort(), "<config id=\"18000\" value=\"" + port + "\" /><config id=\"16006\" value=\"" + FreeUdpPort() + "\" />"
                + "<config id=\"16000\" value=\"127.0.0.1\" /><config id=\"16003\" value=\"galtavan@alerts.example\" />");
            int[] ids = G626Vehicle(serial, 100);
            int[] alarm = AlarmOf(ids[0], "HighSpeed", (int)EStandardAlarms.HighSpeed, (byte)ETypeGroup.Standard, "<Params />", true);
            DateTime t1 = RecTime(), t2 = t1.AddSeconds(30);
            // AlertSender's SmtpClient takes the host only, so the SMTP stand-in listens on port 25.
            using (var smtp = new StandInProcess("Smtp", "--port 25 --dir \"" + Path.Combine(repo, "mail") + "\""))
            {
                List<ModuleBase> started = StartModules(typeof(DatabaseMgr), typeof(DeviceG626), typeof(AlertsMngr));
                try
                {
                    SendG626(port, serial, G626Record(t1, 54, false), G626Record(t2, 112.5, false));

                    Assert.True(WaitFor(() => Directory.Exists(Path.Combine(repo, "mail")) && Directory.GetFiles(Path.Combine(repo, "mail"), "*.eml").Length > 0));
                    string text = File.ReadAllText(Directory.GetFiles(Path.Combine(repo, "mail"), "*.eml").Single());
                    Assert.Contains("X-Envelope-To: speed@alerts.example", text);
                    int bodyAt = text.IndexOf("\r\n\r\n");
                    string body = Encoding.UTF8.GetString(Convert.FromBase64String(text.Substring(bodyAt).Replace("\r\n", "")));
                    Assert.Contains("Alarm: HighSpeed\r\nPojazd: G626-" + serial, body);
                    Assert.Contains("Prędkość pojazdu: 112.50 Limit: 100", body);
                    Assert.Equal(new object[] { t2, null }, Rows("select StartTime, StopTime from Alarms where idAlarmDef = @p", alarm[1]).Select(v => v is DBNull ? null : v));
                }
                finally
                {
                    Program.StopAll(started);
                    DeleteAlarm(alarm);
                    try { Directory.Delete(repo, true); } catch (IOException) { }
                }
            }
        }

        /// <summary>An Inventia datagram sent to the module's packet port is archived.</summary>
        [Fact]
        public void InventiaFrame_SentToItsUdpPort_IsArchived()
        {
            string repo = Path.Combine(Path.GetTempPath(), "srvrepo-" + Guid.NewGuid().ToString("N"));
            int packetPort = FreeUdpPort();
            WriteConfig(repo, FreePort(), "<config id=\"17000\" value=\"" + packetPort + "\" /><config id=\"17001\" value=\"" + FreeUdpPort() + "\" />");
            List<ModuleBase> started = StartModules(typeof(DatabaseMgr), typeof(DataArchiving), typeof(DeviceInventia));
            try
            {
                using (UdpClient dev = new UdpClient())
                {
                    byte[] frame = { 0x49, 0x4E, 0x56, 0x01, 0x02, 0x03 };
                    dev.Send(frame, frame.Length, "127.0.0.1", packetPort);
                }
                Assert.True(WaitFor(() => Directory.Exists(Path.Combine(repo, "Inventia"))
                    && Directory.GetFiles(Path.Combine(repo, "Inventia"), "*", SearchOption.AllDirectories).Length > 0));
            }
            finally
            {
                Program.StopAll(started);
                try { Directory.Delete(repo, true); } catch (IOException) { }
            }
        }

        /// <summary>
        /// A sensor's row read twice in one configuration load (the load's query gives a row for
        /// each part of a compound sensor) sets the sensor twice with the same XML, as
        /// DeviceCfg.SetSensorCCP does: it keeps its calibration and its parameters. A later load
        /// whose XML no longer names the negation reads the input as it is.
        /// </summary>
        [Fact]
        public void SensorSetTwiceWithTheSameXml_KeepsItsCalibrationAndParameters()
        {
            string calibration = "<calibrations><calibration paramType=\"" + ParamTypes.Temperature + "\" type=\"MultiplerOffset\">"
                + "<data><multipler value=\"0,5\" /><offset value=\"-40\" /></data></calibration></calibrations>";
            SteppSensorCfg temperature = new SteppSensorCfg(SensorTypes.ST_DEVICE_TEMPERATURE, 1);
            SteppSensorCfg input = new SteppSensorCfg(SensorTypes.ST_DEVICE_IN_TO, 2);
            for (int i = 0; i < 2; i++)
            {
                temperature.SetConectedParameterInfo(11, ParamTypes.Temperature);
                temperature.SetConnectionFromXML("<connInfo kind=\"internal\" devInIndex=\"0\" />");
                temperature.SetCalibrationFromXML(calibration);
                temperature.SetParamsFromXML("");
                input.SetConectedParameterInfo(12, ParamTypes.BINARY);
                input.SetConnectionFromXML("<connInfo kind=\"internal\" devInIndex=\"1\" />");
                input.SetCalibrationFromXML("");
                input.SetParamsFromXML("<params><param name=\"inNegation\" value=\"1\" /></params>");
            }
            Torlafen.SharedObj.Stepp.SteppRecord rec = new Torlafen.SharedObj.Stepp.SteppRecord();
            rec.Analogs = new uint[] { 512 };
            rec.Alarms = Torlafen.SharedObj.Stepp.SteppRecord.FlagType.In1;

            Assert.Equal(216.0, temperature.ProcessSensor(rec).GetValue());
            Assert.Equal(false, input.ProcessSensor(rec).GetValue());
            input.SetParamsFromXML("<params />");
            Assert.Equal(true, input.ProcessSensor(rec).GetValue());
        }

        /// <summary>
        /// A Teltonika input held 30 s after it drops, fed a batch the device buffered: the hold
        /// runs on the records' own times, so a drop a minute after the last true is read as false.
        /// </summary>
        [Fact]
        public void BufferedTeltonikaRecords_HoldTheInputByTheirOwnTimes()
        {
            TeltonikaSensorCfg input = new TeltonikaSensorCfg(SensorTypes.DI, 3);
            input.SetConectedParameterInfo(13, ParamTypes.BINARY);
            input.SetConnectionFromXML("<connInfo kind=\"internal\" devInIndex=\"1\" />");
            input.SetParamsFromXML("<params><param name=\"keepBinaryState\" value=\"30\" /></params>");
            DateTime t = DateTime.UtcNow.AddHours(-1);
            Func<int, bool, object> read = (s, on) =>
            {
                Torlafen.SharedObj.Teltonica.TelRecord r = new Torlafen.SharedObj.Teltonica.TelRecord { RTCDate = t.AddSeconds(s) };
                r.In[0] = on;
                return input.ProcessSensor(r).GetValue();
            };

            Assert.Equal(true, read(0, true));
            Assert.Equal(true, read(10, false));
            Assert.Equal(false, read(60, false));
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
        /// What DatabaseMgr.Start does after LoadKnownDevices, once the licence file has verified (no
        /// device list: every device allowed): the SQL connections, the last values, the reprocess
        /// thread, the 10 + 1 data threads, ModuleBase.Start.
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
                new object[] { db, t.GetField("MsgManager", Priv).GetValue(db), cdq }, null);
            t.GetField("ParRepThread", Priv).SetValue(db, prt);
            prt.GetType().GetMethod("Start").Invoke(prt, null);

            Type dtT = asm.GetType("Torlafen.ASDatabaseMgr.DataThread");
            System.Collections.IList dtl = (System.Collections.IList)t.GetField("DataThreadList", Priv).GetValue(db);
            for (int i = 0; i <= 10; i++)
            {
                object dt = Activator.CreateInstance(dtT, Priv | BindingFlags.Public, null, new object[] { db, i == 10 }, null);
                dtT.GetMethod("Start").Invoke(dt, null);
                dtl.Add(dt);
            }
            // base.Start(): ModuleBase's own Start, called past DatabaseMgr's override.
            DynamicMethod baseStart = new DynamicMethod("BaseStart", null, new[] { typeof(ModuleBase) }, typeof(ModuleBase));
            ILGenerator il = baseStart.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, typeof(ModuleBase).GetMethod("Start"));
            il.Emit(OpCodes.Ret);
            ((Action<ModuleBase>)baseStart.CreateDelegate(typeof(Action<ModuleBase>)))(db);
        }

        /// <summary>
        /// The modules of those types as the server's start makes them (Program.CreateModules), each
        /// registered and configured, then started in the start's order, DatabaseMgr behind its
        /// licence check. The started modules, for Program.StopAll.
        /// </summary>
        static List<ModuleBase> StartModules(params Type[] types)
        {
            MsgRouter router = new MsgRouter();
            List<ModuleBase> modules = Program.CreateModules(router, new LicenceMngr()).Where(m => types.Contains(m.GetType())).ToList();
            List<ModuleBase> started = new List<ModuleBase>();
            try
            {
                foreach (ModuleBase m in modules)
                {
                    router.Register(m);
                    m.Reconfigure();
                }
                foreach (ModuleBase m in modules)
                {
                    if (m is DatabaseMgr)
                        StartBehindLicence((DatabaseMgr)m);
                    else
                        m.Start();
                    started.Add(m);
                }
            }
            catch
            {
                Program.StopAll(started);
                throw;
            }
            return started;
        }

        /// <summary>
        /// A vehicle of the main unit with its maximum speed, and its G626 device as the Devices module
        /// configures it: a speed, GPS, odometer, SOS input (DI, device input 1) and direction sensor, each
        /// with its parameter of the vehicle. The ids: vehicle, then the speed, position, odometer, SOS,
        /// direction parameters.
        /// </summary>
        int[] G626Vehicle(ulong serial, short maxSpeed)
        {
            List<int> ids = new List<int>();
            using (SqlConnection c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                SqlCommand cmd = c.CreateCommand();
                cmd.CommandText = "insert into MeasureObjects (name, type, idOwner) values (@n, 1, 1); declare @mo int = SCOPE_IDENTITY(); "
                    + "insert into MOVehicles (idMeasureObject, maxSpeed) values (@mo, @max); "
                    + "insert into Device (serialNr, globalTypeId) values (@sn, @dt); select @mo";
                cmd.Parameters.AddWithValue("@n", "G626-" + serial);
                cmd.Parameters.AddWithValue("@max", maxSpeed);
                cmd.Parameters.AddWithValue("@sn", serial.ToString());
                cmd.Parameters.AddWithValue("@dt", (int)DeviceType.G626);
                ids.Add(Convert.ToInt32(cmd.ExecuteScalar()));
                foreach (object[] sensor in new[]
                {
                    new object[] { SensorTypes.Speed, ParamTypes.SPEED, "<c/>" },
                    new object[] { SensorTypes.GPS, ParamTypes.LOCATION, "<c/>" },
                    new object[] { SensorTypes.Odo, ParamTypes.DISTANCE, "<c/>" },
                    new object[] { SensorTypes.DI, ParamTypes.BINARY, "<connInfo kind=\"external\" devInIndex=\"1\" />" },
                    new object[] { SensorTypes.Direction, ParamTypes.DIRECTION, "<c/>" },
                })
                {
                    cmd = c.CreateCommand();
                    cmd.CommandText = "insert into SensorTypes (name, globalID) values (@name, @st); "
                        + "insert into Sensors (name, idSensorType) values (@name, SCOPE_IDENTITY()); "
                        + "declare @s int = SCOPE_IDENTITY(); "
                        + "insert into SensorDeviceR (idSensor, idDevice, connInfo) values (@s, (select idDevice from Device where serialNr = @sn), @ci); "
                        + "insert into SensorsConfig (idSensor) values (@s); "
                        + "insert into Parameters (name, idParamType, idMeasureObject, idSensor) values (@name, @pt, @mo, @s); "
                        + "select SCOPE_IDENTITY()";
                    cmd.Parameters.AddWithValue("@name", "G626 " + sensor[0]);
                    cmd.Parameters.AddWithValue("@st", (int)(SensorTypes)sensor[0]);
                    cmd.Parameters.AddWithValue("@sn", serial.ToString());
                    cmd.Parameters.AddWithValue("@ci", sensor[2]);
                    cmd.Parameters.AddWithValue("@pt", (int)(ParamTypes)sensor[1]);
                    cmd.Parameters.AddWithValue("@mo", ids[0]);
                    ids.Add(Convert.ToInt32(cmd.ExecuteScalar()));
                }
            }
            return ids.ToArray();
        }

        /// <summary>
        /// An alarm type (its id given for a standard type), a definition of it for the vehicle and a
        /// person it mails (speed@alerts.example) when mailed. The ids: type, definition, person.
        /// </summary>
        int[] AlarmOf(int vehicle, string name, int? idType, byte group, string pars, bool mailed)
        {
            using (SqlConnection c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                SqlCommand cmd = c.CreateCommand();
                cmd.CommandText = (idType.HasValue
                        ? "SET IDENTITY_INSERT AlarmTypes ON; insert into AlarmTypes (idAlarmType, name, typeGroup) values (@id, @name, @g); SET IDENTITY_INSERT AlarmTypes OFF; declare @t int = @id; "
                        : "insert into AlarmTypes (name, typeGroup) values (@name, @g); declare @t int = SCOPE_IDENTITY(); ")
                    + "insert into AlarmDefinitions (idAlarmType, params) values (@t, @pars); declare @d int = SCOPE_IDENTITY(); "
                    + "insert into RelAlarmDefinitions (idAlarmDef, idMeasureObject) values (@d, @mo); "
                    + "insert into Persons (name, lastName, email) values ('Speed', 'Receiver', 'speed@alerts.example'); declare @u int = SCOPE_IDENTITY(); "
                    + (mailed ? "insert into AlarmReceivers (idAlarmDef, idUser, msgType) values (@d, @u, 1); " : "")
                    + "select @t, @d, @u";
                cmd.Parameters.AddWithValue("@id", idType ?? 0);
                cmd.Parameters.AddWithValue("@name", name);
                cmd.Parameters.AddWithValue("@g", group);
                cmd.Parameters.AddWithValue("@pars", pars);
                cmd.Parameters.AddWithValue("@mo", vehicle);
                using (SqlDataReader r = cmd.ExecuteReader())
                {
                    r.Read();
                    return new[] { r.GetInt32(0), r.GetInt32(1), r.GetInt32(2) };
                }
            }
        }

        void DeleteAlarm(int[] alarm)
        {
            using (SqlConnection c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                SqlCommand cmd = new SqlCommand("delete from AlarmParameters where idAlarm in (select idAlarm from Alarms where idAlarmDef = @d); "
                    + "delete from AlarmLocation where idAlarm in (select idAlarm from Alarms where idAlarmDef = @d); delete from Alarms where idAlarmDef = @d; "
                    + "delete from AlarmReceivers where idAlarmDef = @d; delete from RelAlarmDefinitions where idAlarmDef = @d; "
                    + "delete from AlarmDefinitions where idAlarmDef = @d; delete from AlarmTypes where idAlarmType = @t; delete from Persons where idUser = @u", c);
                cmd.Parameters.AddWithValue("@t", alarm[0]);
                cmd.Parameters.AddWithValue("@d", alarm[1]);
                cmd.Parameters.AddWithValue("@u", alarm[2]);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The values of the rows the query reads for parameter @p, row by row.</summary>
        List<object> Rows(string sql, int p)
        {
            List<object> values = new List<object>();
            using (SqlConnection c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                SqlCommand cmd = new SqlCommand(sql, c);
                cmd.Parameters.AddWithValue("@p", p);
                using (SqlDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        for (int i = 0; i < r.FieldCount; i++)
                            values.Add(r.GetValue(i));
            }
            return values;
        }

        /// <summary>A time of the last minutes, to the second, as a G626 record carries it.</summary>
        static DateTime RecTime()
        {
            return new DateTime((DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond - 300) * TimeSpan.TicksPerSecond, DateTimeKind.Utc);
        }

        /// <summary>A G626 record (G626Frame's layout): position, speed, course, odometer 123486 m, flags (1 moving, 2 SOS).</summary>
        static byte[] G626Record(DateTime time, double speed, bool sos)
        {
            List<byte> b = new List<byte>();
            b.AddRange(BinFrame.BE((uint)(time - new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds, 4));
            b.AddRange(BinFrame.BE(unchecked((uint)52218123), 4));
            b.AddRange(BinFrame.BE(unchecked((uint)21012345), 4));
            b.AddRange(BinFrame.BE((uint)Math.Round(speed * 10), 2));
            b.AddRange(BinFrame.BE(90, 2));
            b.AddRange(BinFrame.BE(123486, 4));
            b.Add((byte)(sos ? 3 : 1));
            return BinFrame.Make(G626Frame.Marker, (byte)G626Frame.FrameType.Binary, b.ToArray());
        }

        /// <summary>A G626 device's login and its records, sent to the module's port in one write.</summary>
        static void SendG626(int port, ulong serial, params byte[][] records)
        {
            byte[] login = BinFrame.Make(G626Frame.Marker, (byte)G626Frame.FrameType.Login, BinFrame.BE((uint)(serial >> 32), 4).Concat(BinFrame.BE((uint)serial, 4)).ToArray());
            byte[] data = login.Concat(records.SelectMany(r => r)).ToArray();
            using (TcpClient dev = new TcpClient("127.0.0.1", port))
            {
                dev.GetStream().Write(data, 0, data.Length);
                // The device stays connected until the module has taken the records.
                Thread.Sleep(1000);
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

        static int FreeUdpPort()
        {
            using (UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)u.Client.LocalEndPoint).Port;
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
