/*
 * Runs the alert module end to end against a SQL Server test database, and also drives a few of
 * its inner classes directly. The database tests seed owners, vehicles, parameters and alarm
 * definitions through parameterised inserts, write the XML settings file the module reads, then
 * build it through Program.CreateModules and call Reconfigure and Start in that order. They feed
 * readings in through ProcessMsg and then poll the Alarms table or the output directories until
 * the expected result shows up or a timeout runs out. Each finally block stops the module and
 * deletes the seeded rows, children before parents. The other tests reach AlertSender, AlertSMS,
 * ComplexAlarmParams and MeasureParamsMessage by reflection, so renaming their members breaks
 * these tests at run time, not at compile time.
 */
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
using Torlafen.ASAlerts;
using Torlafen.CliSrvComm;
using Torlafen.DataTypes;
using Torlafen.SrvTools;
using Torlafen.Tests.SqlServer;
using TorlafenServer;
using Xunit;

namespace Torlafen.Tests.ServerAgg
{
    /// <summary>
    /// The alert module (AlertsMngr, part 005) as the server's start makes it, against the SQL
    /// Server stand-in loaded with db/, mailing through the SMTP stand-in and sending SMS through
    /// the SMS gateway stand-in (stubs/Smtp, stubs/SmsGateway).
    /// </summary>
    [Collection("SqlServer")]
    public class AlertsTests
    {
        /// <summary>
        /// Gives the connection string and data source of the shared database. xUnit does not run
        /// tests in the same collection in parallel, so the single settings file that each test
        /// writes is not overwritten while another test is using it.
        /// </summary>
        readonly SqlServerFixture mSql;

        /// <summary>
        /// xUnit injects the collection's fixture here, and every test in the "SqlServer"
        /// collection gets that same instance.
        /// </summary>
        public AlertsTests(SqlServerFixture sql)
        {
            mSql = sql;
        }

        /// <summary>Over UDP, and over TCP (the 12-byte handshake, frames flagged by the high bit of byte 8).</summary>
        [Theory]
        [InlineData(Torlafen.SMS.CommType.UDP)]
        [InlineData(Torlafen.SMS.CommType.TCP)]
        public void AnalogAlarmMet_MailsAndTextsTheReceiver(Torlafen.SMS.CommType transport)
        {
            // A new directory for each run, so mail or SMS files left over from an earlier run can
            // never satisfy WaitForFile.
            string dir = Path.Combine(Path.GetTempPath(), "alerts-" + Guid.NewGuid().ToString("N"));
            // Declared outside the try so that finally can tell whether Seed ran. Null means there
            // are no rows to delete.
            List<int> rows = null;
            // AlertSender's SmtpClient takes the host only, so the SMTP stand-in listens on port 25.
            using (var smtp = new StandInProcess("Smtp", "--port 25 --dir \"" + Path.Combine(dir, "mail") + "\""))
            using (var gsm = new StandInProcess("SmsGateway", "--udp 0 --tcp 0 --dir \"" + Path.Combine(dir, "sms") + "\""))
            {
                // The gateway was asked for port 0 on both transports. Its Listening text is split
                // on spaces: field 1 is read for UDP and field 2 for TCP, so the module is pointed
                // at whichever port the chosen transport uses.
                int gsmPort = int.Parse(gsm.Listening.Split(' ')[transport == Torlafen.SMS.CommType.UDP ? 1 : 2]);
                // The last argument is a free local UDP port, which becomes the reply port in the
                // settings.
                WriteConfig(transport, gsmPort, FreeUdpPort());
                AlertsMngr am = null;
                try
                {
                    // Ids come back in this order: owner, vehicle, parameter, person, definition,
                    // alarm type. Index 2 is the temperature parameter that the definition
                    // watches.
                    rows = Seed();
                    int idParameter = rows[2];
                    // Single throws if CreateModules yields no AlertsMngr or more than one, so a
                    // change in how modules are built fails here first.
                    am = (AlertsMngr)Program.CreateModules(new MsgRouter(), new LicenceMngr()).Single(m => m is AlertsMngr);
                    // Reconfigure reads the settings file written above, and it has to run before
                    // Start so the module connects to this database and this gateway.
                    am.Reconfigure();
                    am.Start();

                    var values = new List<MOParamsDataChangeMsgPacket.ParamData>();
                    var pd = new MOParamsDataChangeMsgPacket.ParamData();
                    // 91.5 is above the max_value of 80 in the definition Seed writes, so this
                    // single reading puts the analog alarm in alarm.
                    pd.SetParam(idParameter, ParamTypes.TEMPERATURE, 91.5);
                    values.Add(pd);
                    // The database name tells the module which seeded database the values belong
                    // to.
                    am.ProcessMsg(Msg.ParamsChanged, SqlServerFixture.Database, values, DateTime.UtcNow);

                    // Waits up to about 30 seconds for the first .eml file, then throws
                    // TimeoutException.
                    string mail = WaitForFile(Path.Combine(dir, "mail"), "*.eml");
                    string text = File.ReadAllText(mail);
                    Assert.Contains("X-Envelope-To: driver@alerts.example", text);
                    // SmtpClient sends the Polish text as UTF-8 in base64.
                    int bodyAt = text.IndexOf("\r\n\r\n");
                    Assert.Contains("Content-Transfer-Encoding: base64", text.Substring(0, bodyAt));
                    string body = Encoding.UTF8.GetString(Convert.FromBase64String(text.Substring(bodyAt).Replace("\r\n", "")));
                    // The body must carry the alarm type name, the vehicle name and the owner name
                    // from Seed, on consecutive lines in that order.
                    Assert.Contains("Alarm: Overheat\r\nPojazd: AL-TRUCK-1\r\nJednostka: AL-OWNER", body);

                    string sms = File.ReadAllText(WaitForFile(Path.Combine(dir, "sms"), "sms.txt"));
                    // The SMS record is tab-separated. The trailing newline is trimmed so the last
                    // field ends cleanly, and field 0 is not checked.
                    string[] f = sms.TrimEnd('\n').Split('\t');
                    // The alert block keeps its databases by upper-cased name; that is the SMS client ID.
                    Assert.Equal(SqlServerFixture.Database.ToUpper(), f[1]);
                    // The person was stored with a country prefix and spaces in the number, so the
                    // test expects the SMS to go to the bare digits.
                    Assert.Equal("601234567", f[2]);
                    Assert.StartsWith("Overheat: AL-TRUCK-1", f[3]);

                    using (var conn = new SqlConnection(mSql.ConnectionString()))
                    {
                        conn.Open();
                        // StopTime IS NULL counts only alarms that are still open. Exactly one
                        // must exist, so a single over-limit reading must neither open two alarms
                        // nor close the one it opened.
                        var cmd = new SqlCommand("SELECT COUNT(*) FROM Alarms WHERE idAlarmDef = @d AND StopTime IS NULL", conn);
                        cmd.Parameters.AddWithValue("@d", rows[4]);
                        Assert.Equal(1, Convert.ToInt32(cmd.ExecuteScalar()));
                    }
                }
                finally
                {
                    // The module is stopped before the rows are deleted, so it is no longer
                    // working on them while they go.
                    if (am != null) am.Stop();
                    if (rows != null) Clean(rows);
                    // An IOException, for example from a file still held open, leaves the
                    // directory behind but does not change the test's outcome.
                    try { Directory.Delete(dir, true); } catch (IOException) { }
                }
            }
        }

        /// <summary>
        /// A work-time counter alarm from 0 every 600 engine minutes: readings under the first
        /// period raise nothing, the one past it raises the one alarm.
        /// </summary>
        [Fact]
        public void WorkTimeCounterFromZero_AlarmsOncePerPeriod()
        {
            // No parameter types are passed, so no parameters are seeded and the ids are owner,
            // vehicle, type, definition. The counter starts at 0 and repeats every 600 minutes.
            List<int> ids = SeedVehicleAlarm((int)EStandardAlarms.WorkTimeCounter, ETypeGroup.Standard, p =>
                "<Params><Param Key=\"desc\" Value=\"Przeglad\" /><Param Key=\"start_from\" Value=\"0\" /><Param Key=\"period\" Value=\"600\" /></Params>");
            AlertsMngr am = null;
            try
            {
                am = StartAlertsMngr();
                // Starting ten minutes back and rounding down to a whole second lets the start
                // time read back from the database compare equal to t, whatever sub-second
                // precision the column keeps.
                DateTime t = WholeSecond(DateTime.UtcNow.AddMinutes(-10));
                // 100 and 200 stay under the first period of 600. Only 700 passes it, so exactly
                // one alarm is expected, stamped with the third reading's time.
                foreach (double minutes in new double[] { 100, 200, 700 })
                {
                    // Each reading is one minute after the last, so the times strictly increase
                    // and the final t belongs to the 700 reading.
                    t = t.AddMinutes(1);
                    am.ProcessMsg(Msg.WorkTimeChange, new WorkTime { DBName = SqlServerFixture.Database, IdMO = ids[1], IdAgg = 2, Value = minutes, Time = t });
                }
                Assert.True(WaitForAlarmAt(ids[3], t));
                // The list must equal exactly one start at t: no alarm at the earlier readings,
                // and no second one.
                Assert.Equal(new List<DateTime> { t }, AlarmStarts(ids[3]));
            }
            finally
            {
                if (am != null) am.Stop();
                CleanVehicleAlarm(ids);
            }
        }

        /// <summary>A distance counter alarm whose settings name no period: reaching start_from raises it.</summary>
        [Fact]
        public void DistanceCounterWithoutPeriod_ReachingItsStart_RaisesTheAlarm()
        {
            // The single seeded parameter is of type DISTANCE. With start_from 15000 and no
            // period, only crossing 15000 matters.
            List<int> ids = SeedVehicleAlarm((int)EStandardAlarms.DistanceCounter, ETypeGroup.Standard, p =>
                "<Params><Param Key=\"desc\" Value=\"Wymiana oleju\" /><Param Key=\"start_from\" Value=\"15000\" /></Params>", ParamTypes.DISTANCE);
            AlertsMngr am = null;
            try
            {
                am = StartAlertsMngr();
                DateTime t = WholeSecond(DateTime.UtcNow.AddMinutes(-1));
                // 15200 is at or past 15000, so this one reading must raise the alarm at t.
                am.ProcessMsg(Msg.DistanceChange, new DistanceCounter { DBName = SqlServerFixture.Database, IdMO = ids[1], Value = 15200, Time = t });
                Assert.True(WaitForAlarmAt(ids[3], t));
            }
            finally
            {
                if (am != null) am.Stop();
                CleanVehicleAlarm(ids);
            }
        }

        /// <summary>
        /// A complex alarm of two parts (any temperature over 80, the pressure parameter over 8)
        /// rises in the first message that has both parts in alarm: not while the pressure is
        /// missing or normal, however many temperatures are over their limit.
        /// </summary>
        [Fact]
        public void ComplexAlarm_RisesOnlyWithEveryPartInAlarm()
        {
            // A null idType makes SeedVehicleAlarm create a new alarm type with an identity id.
            // Parameters are seeded as temperature, temperature, pressure, so p[2] is the pressure
            // parameter's id. The first item names no parameter (id 0) but a temperature type,
            // which covers both temperatures.
            List<int> ids = SeedVehicleAlarm(null, ETypeGroup.COMPLEX, p =>
                "<Params><Param Key=\"grace_period\" Value=\"1\" /><Param Key=\"alarm_items\" Value=\"\">"
                + "<Item type=\"Analog\" id_parameter=\"0\" id_param_type=\"" + (int)ParamTypes.TEMPERATURE + "\" control_value=\"Max\" max_value=\"80\" />"
                + "<Item type=\"Analog\" id_parameter=\"" + p[2] + "\" control_value=\"Max\" max_value=\"8\" /></Param></Params>",
                ParamTypes.TEMPERATURE, ParamTypes.TEMPERATURE, ParamTypes.PRESSURE);
            AlertsMngr am = null;
            try
            {
                am = StartAlertsMngr();
                DateTime t = WholeSecond(DateTime.UtcNow.AddMinutes(-10));
                // Both temperatures over 80: with no pressure, with a normal pressure, then with a high one.
                foreach (double? pressure in new double?[] { null, 5, 9 })
                {
                    t = t.AddMinutes(1);
                    var values = new List<MOParamsDataChangeMsgPacket.ParamData>();
                    for (int i = 0; i < 3; i++)
                    {
                        // Leaves the pressure value out of the message altogether, rather than
                        // sending it with no value.
                        if (i == 2 && pressure == null) continue;
                        var pd = new MOParamsDataChangeMsgPacket.ParamData();
                        // The parameter ids sit at ids[4], ids[5] and ids[6]. For i=0 the reading
                        // is 91.5 and for i=1 it is 92.5, both temperatures over 80. For i=2 the
                        // pressure value is sent.
                        pd.SetParam(ids[4 + i], i == 2 ? ParamTypes.PRESSURE : ParamTypes.TEMPERATURE, i == 2 ? pressure.Value : 91.5 + i);
                        values.Add(pd);
                    }
                    am.ProcessMsg(Msg.ParamsChanged, SqlServerFixture.Database, values, t);
                }
                // Here t is the third message's time, which is the only one with a pressure above
                // 8.
                Assert.True(WaitForAlarmAt(ids[3], t));
                // Exactly one start, at t: the first two messages, with their high temperatures,
                // must not have raised anything.
                Assert.Equal(new List<DateTime> { t }, AlarmStarts(ids[3]));
            }
            finally
            {
                if (am != null) am.Stop();
                CleanVehicleAlarm(ids);
            }
        }

        /// <summary>
        /// Frames from the gateway over TCP: one read holds a send confirmation, a whole incoming
        /// SMS (high bit of its byte 8 set) and the start of another, the next read the rest of
        /// it. Both incoming SMS are taken as such.
        /// </summary>
        [Fact]
        public void GatewayFramesOverTcp_AreEachReadAsTheirKind()
        {
            // AlertSender is not public, so the test looks it up by name in the module's assembly.
            Type senderType = typeof(AlertsMngr).Assembly.GetType("Torlafen.ASAlerts.AlertSender");
            object sender = Activator.CreateInstance(senderType, new MsgRouter());
            // The current tick count serves as a base for SMS ids that earlier runs are unlikely
            // to have used.
            long id = DateTime.UtcNow.Ticks;
            Func<long, byte[]> incoming = i =>
            {
                byte[] b = new Torlafen.SMS.SMSData("601234567", "TAK", "DB", i).GetMessageBuff();
                // Setting the high bit of byte 8 marks the frame as an incoming SMS rather than a
                // send confirmation.
                b[8] |= 0x80;
                return b;
            };
            // Built once, so both reads below carry halves of the very same frame.
            byte[] second = incoming(id + 2);
            // Copies the bytes to the end of the private buffer's filled part, moves the fill
            // count past them, then calls ParseData. If the buffer has no room, CopyTo throws.
            Action<byte[]> read = bytes =>
            {
                BindingFlags priv = BindingFlags.NonPublic | BindingFlags.Instance;
                FieldInfo count = senderType.GetField("mTcpBuffCount", priv);
                int n = (int)count.GetValue(sender);
                bytes.CopyTo((byte[])senderType.GetField("mTcpBuff", priv).GetValue(sender), n);
                count.SetValue(sender, n + bytes.Length);
                senderType.GetMethod("ParseData", priv).Invoke(sender, null);
            };

            // The first read holds the confirmation for id, the whole incoming frame for id+1, and
            // the first 10 bytes of the frame for id+2. Byte 8 of that partial frame is already
            // among them.
            read(new Torlafen.SMS.SMSData("", "", "DB", id).GetReply().Concat(incoming(id + 1)).Concat(second.Take(10)).ToArray());
            // The second read delivers the remaining bytes of the id+2 frame, which ParseData must
            // join with the 10 bytes held over.
            read(second.Skip(10).ToArray());

            var sms = ((System.Collections.IList)senderType.GetProperty("SMSList").GetValue(sender)).Cast<Torlafen.SMS.SMSData>();
            // Only the two incoming messages are listed, in the order they arrived. The
            // confirmation for id is not among them.
            Assert.Equal(new[] { id + 1, id + 2 }, sms.Select(m => m.ID));
            Assert.All(sms, m => Assert.Equal("TAK", m.Message));
        }

        /// <summary>
        /// A user's SMS to a landline is not sent, as the alert senders skip such numbers.
        /// </summary>
        [Fact]
        public void UserSmsToALandline_IsNotSent()
        {
            Type senderType = typeof(AlertsMngr).Assembly.GetType("Torlafen.ASAlerts.AlertSender");
            object sender = Activator.CreateInstance(senderType, new MsgRouter());
            // The true argument lets Activator use AlertSMS's non-public parameterless
            // constructor.
            Torlafen.SMS.SMSData sms = (Torlafen.SMS.SMSData)Activator.CreateInstance(typeof(AlertsMngr).Assembly.GetType("Torlafen.ASAlerts.AlertSMS"), true);
            sms.ClientID = "DB";
            sms.Message = "TAK";
            // A number in a landline format, which the test expects the sender to refuse.
            sms.Number = "22 123 45 67";

            // The call is expected to return without adding anything to SMSList.
            senderType.GetMethod("SendUserSMS").Invoke(sender, new object[] { sms });
            Assert.Empty((System.Collections.IList)senderType.GetProperty("SMSList").GetValue(sender));
        }

        /// <summary>
        /// A complex alarm whose alarm_items holds no part is not configured: a message of values
        /// does not raise it.
        /// </summary>
        [Fact]
        public void ComplexAlarmWithoutParts_IsNotRaised()
        {
            Type complex = typeof(AlertsMngr).Assembly.GetType("Torlafen.ASAlerts.ComplexAlarmParams");
            // Made through its non-public constructor, as the alert module would make it.
            object alarm = Activator.CreateInstance(complex, true);
            // alarm_items is empty, so the alarm has no parts to check.
            complex.GetMethod("SetParams").Invoke(alarm, new object[] { "<Params><Param Key=\"grace_period\" Value=\"1\" /><Param Key=\"alarm_items\" Value=\"\" /></Params>" });
            // A message of values for the test database that carries no values.
            object msg = Activator.CreateInstance(typeof(AlertsMngr).Assembly.GetType("Torlafen.ASAlerts.MeasureParamsMessage"), SqlServerFixture.Database);

            // Check must return false and leave AlertStart null: with no parts, nothing can count
            // as being in alarm.
            Assert.False((bool)complex.GetMethod("Check").Invoke(alarm, new[] { msg }));
            Assert.Null(complex.GetProperty("AlertStart").GetValue(alarm));
        }

        /// <summary>
        /// An owner, its vehicle with a temperature parameter, a person to tell by e-mail and SMS
        /// (msgType 3), an analog alarm type and a definition over 80 for that vehicle. Returns the
        /// ids: owner, vehicle, parameter, person, definition, alarm type.
        /// </summary>
        List<int> Seed()
        {
            using (var conn = new SqlConnection(mSql.ConnectionString()))
            {
                conn.Open();
                // Appending SCOPE_IDENTITY to the same command returns the identity created by
                // this insert, not one from a trigger or another session. Arguments bind to @p0,
                // @p1 and onward, by position.
                Func<string, object[], int> ins = (sql, args) =>
                {
                    var cmd = new SqlCommand(sql + "; SELECT CAST(SCOPE_IDENTITY() AS INT)", conn);
                    for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    return Convert.ToInt32(cmd.ExecuteScalar());
                };
                int owner = ins("INSERT INTO Owners (name) VALUES (@p0)", new object[] { "AL-OWNER" });
                // The vehicle belongs to the owner created just above, so the owner's name can
                // appear in the alert.
                int mo = ins("INSERT INTO MeasureObjects (name, type, idOwner) VALUES (@p0, 1, @p1)", new object[] { "AL-TRUCK-1", owner });
                int par = ins("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES (@p0, @p1, @p2)",
                    new object[] { "Engine temperature", (int)ParamTypes.TEMPERATURE, mo });
                int person = ins("INSERT INTO Persons (name, lastName, email, cellPhone) VALUES (@p0, @p1, @p2, @p3)",
                    new object[] { "Jan", "Driver", "driver@alerts.example", "+48 601 234 567" });
                // The ANALOG group makes the module read the definition's params as a single
                // analog limit.
                int type = ins("INSERT INTO AlarmTypes (name, typeGroup) VALUES (@p0, @p1)", new object[] { "Overheat", (byte)ETypeGroup.ANALOG });
                // The params point at the temperature parameter, set a maximum of 80, and set
                // grace_period to 1.
                int def = ins("INSERT INTO AlarmDefinitions (idAlarmType, params) VALUES (@p0, @p1)", new object[] { type,
                    "<Params><Param Key=\"id_parameter\" Value=\"" + par + "\" /><Param Key=\"max_value\" Value=\"80\" /><Param Key=\"grace_period\" Value=\"1\" /></Params>" });
                // The definition applies only to the vehicle it is linked to here.
                ins("INSERT INTO RelAlarmDefinitions (idAlarmDef, idMeasureObject) VALUES (@p0, @p1)", new object[] { def, mo });
                ins("INSERT INTO AlarmReceivers (idAlarmDef, idUser, msgType) VALUES (@p0, @p1, 3)", new object[] { def, person });
                // Clean and the test both rely on this order of ids.
                return new List<int> { owner, mo, par, person, def, type };
            }
        }

        void Clean(List<int> ids)
        {
            using (var conn = new SqlConnection(mSql.ConnectionString()))
            {
                conn.Open();
                // Deletes run children first: alarm parameters and locations, alarms, receivers,
                // links and the definition, then the type, person, parameter, vehicle and owner.
                // This way no row is removed while another row still refers to it.
                var cmd = new SqlCommand(
                    "DELETE FROM AlarmParameters WHERE idAlarm IN (SELECT idAlarm FROM Alarms WHERE idAlarmDef = @def); " +
                    "DELETE FROM AlarmLocation WHERE idAlarm IN (SELECT idAlarm FROM Alarms WHERE idAlarmDef = @def); " +
                    "DELETE FROM Alarms WHERE idAlarmDef = @def; DELETE FROM AlarmReceivers WHERE idAlarmDef = @def; " +
                    "DELETE FROM RelAlarmDefinitions WHERE idAlarmDef = @def; DELETE FROM AlarmDefinitions WHERE idAlarmDef = @def; " +
                    "DELETE FROM AlarmTypes WHERE idAlarmType = @type; DELETE FROM Persons WHERE idUser = @person; " +
                    "DELETE FROM Parameters WHERE idParameter = @par; DELETE FROM MeasureObjects WHERE idMeasureObject = @mo; " +
                    "DELETE FROM Owners WHERE idOwner = @owner", conn);
                // The parameters are read by position from the list Seed returns.
                cmd.Parameters.AddWithValue("@owner", ids[0]);
                cmd.Parameters.AddWithValue("@mo", ids[1]);
                cmd.Parameters.AddWithValue("@par", ids[2]);
                cmd.Parameters.AddWithValue("@person", ids[3]);
                cmd.Parameters.AddWithValue("@def", ids[4]);
                cmd.Parameters.AddWithValue("@type", ids[5]);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>The settings AlertsMngr reads: the SQL stand-in, SMTP on 127.0.0.1, the gateway.</summary>
        void WriteConfig(Torlafen.SMS.CommType transport, int gsmPort, int replyPort)
        {
            // The password is written base64-encoded, as the module expects to find it.
            string pass = Convert.ToBase64String(Encoding.ASCII.GetBytes(SqlServerFixture.Password));
            // Each setting is a config element with a numeric id. The database data source and
            // login come first, then the local addresses, the gateway port, the reply port and the
            // transport's numeric value.
            string xml = "<GaltavanColector>"
                + "<config id=\"4000\" value=\"" + mSql.DataSource + "\" />"
                + "<config id=\"4001\" value=\"" + SqlServerFixture.Login + "\" />"
                + "<config id=\"4002\" value=\"" + pass + "\" />"
                + "<config id=\"16000\" value=\"127.0.0.1\" />"
                + "<config id=\"16003\" value=\"galtavan@alerts.example\" />"
                + "<config id=\"16004\" value=\"127.0.0.1\" />"
                + "<config id=\"16005\" value=\"" + gsmPort + "\" />"
                + "<config id=\"16006\" value=\"" + replyPort + "\" />"
                + "<config id=\"16007\" value=\"" + (int)transport + "\" />"
                + "</GaltavanColector>";
            // Where ModuleBase.Reconfigure reads it: XmlDocument.Load takes its "\\" as a URI's "/".
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GaltavanColectorCfg.xml"), xml);
        }

        /// <summary>
        /// An owner and its vehicle with a parameter of each type given, an alarm type (its id given
        /// for a standard type) and a definition of it for the vehicle (its params made from the
        /// parameters' ids), told to no one. Returns the ids: owner, vehicle, type, definition, then
        /// the parameters'. Writes the alert module's settings.
        /// </summary>
        List<int> SeedVehicleAlarm(int? idType, ETypeGroup group, Func<List<int>, string> pars, params ParamTypes[] types)
        {
            // Both ports are free ones that nothing listens on. The definition seeded below is
            // sent to no one, so the module only needs to start.
            WriteConfig(Torlafen.SMS.CommType.UDP, FreeUdpPort(), FreeUdpPort());
            using (var conn = new SqlConnection(mSql.ConnectionString()))
            {
                conn.Open();
                Func<string, object[], int> ins = (sql, args) =>
                {
                    var cmd = new SqlCommand(sql + "; SELECT CAST(SCOPE_IDENTITY() AS INT)", conn);
                    for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
                    return Convert.ToInt32(cmd.ExecuteScalar());
                };
                int owner = ins("INSERT INTO Owners (name) VALUES (@p0)", new object[] { "AL-OWNER" });
                int mo = ins("INSERT INTO MeasureObjects (name, type, idOwner) VALUES (@p0, 1, @p1)", new object[] { "AL-TRUCK-2", owner });
                // One parameter for each type, in the order given, each named after its type.
                // Their ids come back in that same order.
                List<int> par = types.Select(pt => ins("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES (@p0, @p1, @p2)",
                    new object[] { pt.ToString(), (int)pt, mo })).ToList();
                int type;
                // Standard alarm types are recognised by a fixed id, so IDENTITY_INSERT is
                // switched on just long enough to insert that exact id, then switched off in the
                // same batch.
                if (idType.HasValue)
                {
                    var cmd = new SqlCommand("SET IDENTITY_INSERT AlarmTypes ON; INSERT INTO AlarmTypes (idAlarmType, name, typeGroup) VALUES (@id, @name, @g); SET IDENTITY_INSERT AlarmTypes OFF", conn);
                    cmd.Parameters.AddWithValue("@id", idType.Value);
                    cmd.Parameters.AddWithValue("@name", "Counter");
                    cmd.Parameters.AddWithValue("@g", (byte)group);
                    cmd.ExecuteNonQuery();
                    type = idType.Value;
                }
                else
                    type = ins("INSERT INTO AlarmTypes (name, typeGroup) VALUES (@p0, @p1)", new object[] { "Overheat under pressure", (byte)group });
                // pars receives the parameter ids, so the definition's XML can refer to the rows
                // just inserted.
                int def = ins("INSERT INTO AlarmDefinitions (idAlarmType, params) VALUES (@p0, @p1)", new object[] { type, pars(par) });
                ins("INSERT INTO RelAlarmDefinitions (idAlarmDef, idMeasureObject) VALUES (@p0, @p1)", new object[] { def, mo });
                // Example with three types: owner, vehicle, type, definition, then the three
                // parameter ids at indexes 4 to 6.
                return new List<int> { owner, mo, type, def }.Concat(par).ToList();
            }
        }

        void CleanVehicleAlarm(List<int> ids)
        {
            using (var conn = new SqlConnection(mSql.ConnectionString()))
            {
                conn.Open();
                // Parameters are deleted by vehicle, which covers however many SeedVehicleAlarm
                // made. There are no receivers or persons to remove.
                var cmd = new SqlCommand(
                    "DELETE FROM AlarmParameters WHERE idAlarm IN (SELECT idAlarm FROM Alarms WHERE idAlarmDef = @def); " +
                    "DELETE FROM AlarmLocation WHERE idAlarm IN (SELECT idAlarm FROM Alarms WHERE idAlarmDef = @def); " +
                    "DELETE FROM Alarms WHERE idAlarmDef = @def; DELETE FROM RelAlarmDefinitions WHERE idAlarmDef = @def; " +
                    "DELETE FROM AlarmDefinitions WHERE idAlarmDef = @def; DELETE FROM AlarmTypes WHERE idAlarmType = @type; " +
                    "DELETE FROM Parameters WHERE idMeasureObject = @mo; DELETE FROM MeasureObjects WHERE idMeasureObject = @mo; " +
                    "DELETE FROM Owners WHERE idOwner = @owner", conn);
                cmd.Parameters.AddWithValue("@owner", ids[0]);
                cmd.Parameters.AddWithValue("@mo", ids[1]);
                cmd.Parameters.AddWithValue("@type", ids[2]);
                cmd.Parameters.AddWithValue("@def", ids[3]);
                cmd.ExecuteNonQuery();
            }
        }

        static AlertsMngr StartAlertsMngr()
        {
            // Builds and starts the module the same way the first test does, reading the settings
            // file that SeedVehicleAlarm wrote.
            AlertsMngr am = (AlertsMngr)Program.CreateModules(new MsgRouter(), new LicenceMngr()).Single(m => m is AlertsMngr);
            am.Reconfigure();
            am.Start();
            return am;
        }

        /// <summary>The start times of the definition's alarms, in order.</summary>
        List<DateTime> AlarmStarts(int idAlarmDef)
        {
            var starts = new List<DateTime>();
            using (var conn = new SqlConnection(mSql.ConnectionString()))
            {
                conn.Open();
                // Sorted, so a caller can compare the whole list against an expected sequence.
                var cmd = new SqlCommand("SELECT StartTime FROM Alarms WHERE idAlarmDef = @d ORDER BY StartTime", conn);
                cmd.Parameters.AddWithValue("@d", idAlarmDef);
                using (SqlDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        starts.Add(r.GetDateTime(0));
            }
            return starts;
        }

        bool WaitForAlarmAt(int idAlarmDef, DateTime start)
        {
            // Polls 150 times, 100 ms apart (about 15 seconds), and needs an alarm whose start
            // equals the given time exactly, not merely one near it.
            for (int i = 0; i < 150; i++)
            {
                if (AlarmStarts(idAlarmDef).Contains(start)) return true;
                Thread.Sleep(100);
            }
            return false;
        }

        static DateTime WholeSecond(DateTime t)
        {
            // Integer division drops the ticks below one second and keeps the Kind. For example,
            // 12:00:05.734 becomes 12:00:05.000.
            return new DateTime(t.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, t.Kind);
        }

        static string WaitForFile(string dir, string pattern)
        {
            // Polls 300 times, 100 ms apart (about 30 seconds). The directory may not exist until
            // the first file is written, and of several matches the one first by name is returned.
            for (int i = 0; i < 300; i++)
            {
                if (Directory.Exists(dir))
                {
                    string f = Directory.GetFiles(dir, pattern).OrderBy(x => x).FirstOrDefault();
                    if (f != null) return f;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("Nothing in " + dir);
        }

        static int FreeUdpPort()
        {
            // Binding to port 0 makes the system pick a free port. The port number is read, and
            // the socket is released when it is disposed.
            using (var u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                return ((IPEndPoint)u.Client.LocalEndPoint).Port;
        }
    }
}
