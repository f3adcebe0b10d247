/*
 * Drives the admin windows that show a device's archived frames by handing them server answers
 * directly, and checks the send-command dialog end to end against a loopback server. The
 * constructor swaps global state (configuration, localizer, message boxes, diagnostics
 * connection), and Dispose restores it. Archive and ITek build frame bytes, ServerSendsFrames
 * pushes them through the connection's private message handler, and Field reaches the windows'
 * private controls and view models by reflection. The last test runs a real DiagConn2 against
 * DiagServer and pumps the Windows Forms message loop so that a timer can operate the send dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FentaTo.Communication;
using Shared.Communication3;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Service;
using Torlafen.Service.Devices;
using Torlafen.Tests.FentaToTests;
using Torlafen.Tests.Kernel;
using Xunit;

namespace Torlafen.Tests.Service
{
    /// <summary>
    /// The admin's device windows fed with archived device frames as the server answers a frames
    /// request (MSG_DeviceFramesPacket through the diagnostics connection): the raw-data window
    /// (FRMDeviceData, ITekViewer) and the device frames window (FRMDeviceFrames and its view models);
    /// a command sent to a device (FRMSendData) to a loopback server of the client's protocol.
    /// </summary>
    public class DeviceFramesTests : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so this captures the
        /// configuration in place before the test replaces it; Dispose puts it back.
        /// </summary>
        readonly Configuration mConfig = AGS.Config;

        public DeviceFramesTests()
        {
            AGS.Config = new Configuration();
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
            // A fresh connection that is never started, which gives ServerSendsFrames an instance
            // to dispatch through.
            AGS.DiagConn = new DiagConn2();
        }

        public void Dispose()
        {
            AGS.DiagConn = null;
            AGS.Config = mConfig;
            TorlafenMessageBox.NoShow = false;
        }

        /// <summary>
        /// Written as the receive time of every archived entry; the time asserted in the raw-data
        /// window comes from the frame body instead, which is why it differs from this one by five
        /// seconds.
        /// </summary>
        static readonly DateTime Received = new DateTime(2027, 1, 1, 0, 0, 5, DateTimeKind.Utc);

        /// <summary>Frames in the archive form the server sends them in (FrameBase.ToStream).</summary>
        static byte[] Archive(ulong serial, params byte[][] frames)
        {
            // Each entry is the receive ticks (8 bytes), the serial (8 bytes), the frame length (4
            // bytes) and then the frame, little-endian as BinaryWriter writes them, so a 10-byte
            // frame takes 30 bytes. Entries follow each other with no count or separator.
            var ms = new MemoryStream();
            var bw = new BinaryWriter(ms);
            foreach (byte[] f in frames)
            {
                bw.Write(Received.Ticks);
                bw.Write(serial);
                bw.Write(f.Length);
                bw.Write(f);
            }
            return ms.ToArray();
        }

        /// <summary>An iTek frame: marker 'I', type, length, body, XOR.</summary>
        static byte[] ITek(byte type, params byte[] body)
        {
            // The two length bytes hold the whole frame length, header and checksum included, high
            // byte first: a 3-byte body gives length 8, so f[2] = 0 and f[3] = 8. The last byte is
            // the XOR of every byte before it.
            byte[] f = new byte[4 + body.Length + 1];
            f[0] = 0x49; f[1] = type; f[2] = (byte)(f.Length >> 8); f[3] = (byte)f.Length;
            Array.Copy(body, 0, f, 4, body.Length);
            byte x = 0;
            for (int i = 0; i < f.Length - 1; i++) x ^= f[i];
            f[f.Length - 1] = x;
            return f;
        }

        /// <summary>
        /// Body of the type 2 record frame shared by three tests; the values in its comments are
        /// the ones the windows are asserted to show.
        /// </summary>
        static readonly byte[] ITekRecord =
        {
            0x00, 0x00, 0x00, 0x07,                 // frame number 7
            0x32, 0xC9, 0xA9, 0x00,                 // 2027-01-01 00:00:00 UTC
            0x00, 0x03,                             // status flags
            0x03, 0x1D, 0x00, 0x8C,                 // 52.232332°
            0x01, 0x40, 0xB3, 0xC0,                 // 21.017536°
            0x00, 0x5A,                             // 90°
            0x02, 0x8F, 0x01, 0xF4,                 // max 65.5 km/h, 50.0 km/h
            0x00, 0x00, 0x30, 0x39,                 // 12345 m
            0x09, 0x14, 0x00, 0x6E,                 // 9 satellites, GSM 20, 110 m
            0x80, 0x01, 0x02,                       // inputs 0 and 15, output 1
            0x02, 0x00, 0xFF, 0xFF, 0x00, 0x00, 0x03, 0xE8, // analogs 512, unknown, 0, 1000
            0x00,                                   // RS
            0x01, 0x04, 0xD2, 0x04, 0xCE, 0x15, 0x00, // one probe: 1234, 1230, 21 °C, no move
            0x00, 0xF5, 0x00, 0x29, 0x23,           // 24.5 V, 4.1 V, CPU 35 °C
            0x01, 0, 0, 0, 0, 0, 0x1A, 0x2B, 0x3C,  // one RFID
            0x00, 0x00, 0x00, 0x11,                 // CAN 1 and 5
            0x00, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x4B,
            0x00,                                   // no Bluetooth ids
            0x01, 0x03, 0x03, 0x52,                 // tire 3: 850
        };

        static T Field<T>(object o, string name)
        {
            // Reads a private instance field by name. A wrong name makes GetField return null and
            // this call throw NullReferenceException, so a renamed field fails the test here.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>The server's answer to a frames request, as the diagnostics connection hands it on.</summary>
        static void ServerSendsFrames(MSG_DevDataFilter filter, byte[] data)
        {
            // ProcessMessage is private, so it is invoked by reflection on the global connection
            // as if the packet had arrived; the second argument is passed as null.
            var packet = new MSG_DeviceFramesPacket { S_Filter = filter, S_Data = data };
            typeof(DiagConn2).GetMethod("ProcessMessage", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(AGS.DiagConn, new object[] { packet, null });
        }

        [Fact]
        public void RawDataWindowShowsTheITekRecordTheServerSends()
        {
            using (var form = new FRMDeviceData { SerialNo = 4711, DevType = DeviceType.iTek })
            {
                Assert.True(form.InitContent());
                // The request as "Pobierz" sends it; the answer carries a copy of the filter.
                var sent = new MSG_DevDataFilter { DevType = DeviceType.iTek, FilterType = MSG_DevDataFilter.FilterBy.ByDate,
                    S_SerialNo = "4711", S_RangeFrom = new DateTime(2027, 1, 1), S_RangeTo = new DateTime(2027, 1, 1, 23, 59, 59) };
                // Setting mFilter and disabling BtnGetData puts the window in the state it has
                // after sending a request and before the answer comes.
                typeof(FRMDeviceData).GetField("mFilter", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, sent);
                Field<Button>(form, "BtnGetData").Enabled = false;
                // The answer is a separate object holding the same values, so the window cannot be
                // accepting it because it is the same instance as the request.
                var answer = new MSG_DevDataFilter { S_DevType = sent.S_DevType, S_FilterType = sent.S_FilterType,
                    S_SerialNo = "4711", S_RangeFrom = sent.S_RangeFrom, S_RangeTo = sent.S_RangeTo };

                ServerSendsFrames(answer, Archive(4711, ITek(2, ITekRecord)));

                var lv = Field<ListView>(form, "LvRecords");
                // Exactly one row for the one frame, with one cell for every column.
                ListViewItem row = Assert.Single(lv.Items.Cast<ListViewItem>());
                string[] cells = row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
                Assert.Equal(lv.Columns.Count, cells.Length);
                // Cell 0 is not checked; cells 1 and 2 hold the frame status and the type name.
                Assert.Equal(new[] { Torlafen.SharedObj.FrameStatus.Complete.ToString(), "Record" }, cells.Skip(1).Take(2));
                // The expected strings are built with the machine's culture and time zone, as the
                // window formats them, so the test holds under any locale.
                Assert.Equal(new DateTime(2027, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime().ToString(), cells[3]);
                Assert.Equal("3", cells[4]);
                Assert.Equal(52.232332.ToString("F6"), cells[5]);
                Assert.Equal(21.017536.ToString("F6"), cells[6]);
                Assert.Equal(new[] { "90", 65.5.ToString("F1"), 50.0.ToString("F1"), 12.345.ToString("F3"), "9", "20", 110.0.ToString("F1"), "1A2B3C" },
                    cells.Skip(7).Take(8));
                Assert.Equal("1000000000000001", cells[15]);
                Assert.Equal("01000000", cells[16]);
                // The unknown analog is shown as four spaces between the dashes, so the other
                // three values keep their positions.
                Assert.Equal("512-    -0-1000", cells[17]);
                Assert.Equal(new[] { "1234", "1230", 21.0.ToString("F1"), "00" }, cells.Skip(19).Take(4));
                Assert.Equal(string.Format("{0,4:F1}-{1,4:F1}", 24.5, 4.1), cells[23]);
                Assert.Equal("35", cells[24]);
                Assert.Equal("1", cells[25]);     // CAN1 - ignition
                Assert.Equal("75", cells[29]);    // CAN5 - fuel level
                Assert.Equal("", cells[26]);
                // The row keeps its frame: the tire-pressure menu takes the tire keys from it.
                Assert.Equal(new byte[] { 3 }, ((Torlafen.SharedObj.ITek.ITekFrame)row.Tag).Record.Tires.Keys);
            }
        }

        [Fact]
        public void RawDataWindowListsADamagedFrameUnreadAndIgnoresOtherRequests()
        {
            using (var form = new FRMDeviceData { SerialNo = 4712, DevType = DeviceType.iTek })
            {
                Assert.True(form.InitContent());
                var sent = new MSG_DevDataFilter { DevType = DeviceType.iTek, S_SerialNo = "4712" };
                typeof(FRMDeviceData).GetField("mFilter", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, sent);
                Field<Button>(form, "BtnGetData").Enabled = false;
                byte[] damaged = ITek(2, ITekRecord);
                // Flipping one bit of a body byte makes the XOR of the preceding bytes differ from
                // the last byte, so the frame fails its check.
                damaged[20] ^= 0x01;
                var lv = Field<ListView>(form, "LvRecords");

                // An answer to another device's request is not this window's.
                ServerSendsFrames(new MSG_DevDataFilter { DevType = DeviceType.iTek, S_SerialNo = "9999" }, Archive(9999, ITek(2, ITekRecord)));
                // Serial 9999 does not match the window's 4712, so nothing is listed.
                Assert.Empty(lv.Items);

                ServerSendsFrames(new MSG_DevDataFilter { DevType = DeviceType.iTek, S_SerialNo = "4712" }, Archive(4712, damaged));
                ListViewItem row = Assert.Single(lv.Items.Cast<ListViewItem>());
                // A frame that cannot be read gets just three cells, with status Undefined and
                // type NONE, instead of a full row.
                Assert.Equal(3, row.SubItems.Count);
                Assert.Equal(Torlafen.SharedObj.FrameStatus.Undefined.ToString(), row.SubItems[1].Text);
                Assert.Equal("NONE", row.SubItems[2].Text);
            }
        }

        [Fact]
        public void DeviceFramesWindowShowsTheITekDiagnosticValues()
        {
            var di = new MSG_DeviceInfo { S_SerialNumber = 4713, S_DBName = "Torlafen_Main" };
            di.DevType = DeviceType.iTek;
            // FormInfo entries belong to the whole module, so the finally block clears Params and
            // removes the form again before later tests use the entry.
            FormInfo info = MInf.AdminModInfo.Forms.Find(i => i.UniqName == "DeviceFrames");
            // What the device list's "view" sends (FormMessage), as the main form passes it on.
            info.Params = new FormMessageArgs(0, EFormMessageType.ModalWindow, info.IdForm, info.IdForm, di, true);
            bool isNew;
            // FormFactory builds the window from the entry and its Params; isNew is not used.
            var form = (FRMDeviceFrames)MInf.AdminModInfo.FormFactory(info, out isNew);
            try
            {
                Assert.True(form.InitContent());
                // A type 4 diagnostic frame, archived after the record frame so that the window
                // lists both.
                byte[] diag = ITek(4,
                    0x00, 0x00, 0x00, 0x08,             // frame number 8
                    0x32, 0xC9, 0xA9, 0x3C,             // 2027-01-01 00:01:00 UTC
                    0x01, 0x00, 0x02,                   // table 1, two entries
                    0x00, 0x01, 0x02, 0x2F, 0xA8,       // supply 12200 mV
                    0x00, 0x05, 0x04, 0x04, 0xD2, 0x15, 0x01); // probe 1234, 21 °C, moving
                ServerSendsFrames(new MSG_DevDataFilter { DevType = DeviceType.iTek, S_SerialNo = "4713" },
                    Archive(4713, ITek(2, ITekRecord), diag));

                var content = Field<FRMDeviceFramesContent>(form, "mContent");
                var frames = Field<List<FrameViewItem>>(content, "FilteredFrames");
                Assert.Equal(2, frames.Count);
                // The second listed item is the diagnostic frame, which is marked as coming from
                // the device.
                Assert.True(frames[1].FromDevice);
                // Parameters are keyed by packed integers and compared as strings; for example, 5
                // << 16 | 3 << 8 | 1 is 327680 + 768 + 1 = 328449.
                var values = frames[1].Parameters.ToDictionary(p => p.Key.Key, p => p.Value.Value);
                Assert.Equal("12200", values[1 << 16]);
                Assert.Equal("1234", values[5 << 16]);
                Assert.Equal("21", values[5 << 16 | 2 << 8]);
                Assert.Equal("1", values[5 << 16 | 3 << 8 | 1]);
            }
            finally
            {
                MInf.AdminModInfo.RemoveForm(info);
                form.Dispose();
                info.Params = null;
            }
        }

        /// <summary>
        /// A diagnostics server of the client's protocol on a free loopback port: it authorizes
        /// DiagConn2, answers the device list with one device and the view requests, and takes each
        /// command for a device, accepts it and reports it delivered. Written here, not the application
        /// server's stand-in (stubs/AppServer): the test reads the command the server receives, and the
        /// device's delivery report comes the moment the command arrives.
        /// </summary>
        sealed class DiagServer : IDisposable
        {
            readonly SrvMgr mSrv;
            public readonly DiagConn2 Conn;
            /// <summary>
            /// Filled on the server's thread and read by the test, so both sides lock on the list
            /// itself.
            /// </summary>
            public readonly List<Torlafen.CliSrvComm.SendDeviceDataRequest> Received = new List<Torlafen.CliSrvComm.SendDeviceDataRequest>();

            public DiagServer(MSG_DeviceInfo device)
            {
                MsgBase.Initialize(typeof(MSG_SendDeviceDataInfo).Assembly);
                int port = CommunicationTests.FreePort();
                mSrv = new SrvMgr("DiagAppSrv", "127.0.0.1:" + port);
                mSrv.SetNewClientConnectedFN(cc =>
                {
                    cc.SetExtendedAuthorizationFN((msg, client) =>
                    {
                        // With no message, the client stays in Initialization; any message is
                        // answered Authorized and the client moves to Connected.
                        if (msg == null)
                            return CommClient.EState.Initialization;
                        client.AddToSendingQueue(new MSG_AuthorizationRep { S_Status = (int)AuthorizationStatus.Authorized });
                        return CommClient.EState.Connected;
                    });
                    cc.SetProcessMsgFN((msg, client) =>
                    {
                        if (msg is MSG_DeviceInfoLstReq)
                        {
                            // The reply is queued first and the list packet after it, in the order
                            // the device list window receives them.
                            client.AddToSendingQueue(new MSG_DeviceInfoLstRep());
                            client.AddToSendingQueue(new MSG_DeviceInfoLstPacket { S_DevList = new MsgList<MSG_DeviceInfo> { device } });
                        }
                        else if (msg is MSG_EnableViewReq)
                            client.AddToSendingQueue(new MSG_EnableViewRep { S_Accepted = true });
                        // List and view requests also end here, because the cast gives null for
                        // them; only a send request goes further.
                        var req = msg as Torlafen.CliSrvComm.SendDeviceDataRequest;
                        if (req == null)
                            return;
                        lock (Received)
                            Received.Add(req);
                        client.AddToSendingQueue(new Torlafen.CliSrvComm.SendDeviceDataReply { S_Status = true });
                        // The acceptance and the delivery report are queued together at once, and
                        // the report echoes the request's device type, serial and data id.
                        client.AddToSendingQueue(new MSG_SendDeviceDataInfo { S_DevType = req.S_DevType, S_SerialNo = req.S_SerialNo, S_DataId = req.S_DataId, S_Sended = true });
                    });
                });
                mSrv.Start();
                Conn = new DiagConn2 { Host = "127.0.0.1", Port = port };
                Conn.Start();
                // Waits up to 60 seconds, polling every 20 ms, for the authorization exchange; a
                // connection that never comes up fails at the assertion.
                DateTime until = DateTime.UtcNow.AddSeconds(60);
                while (!Conn.IsConnected && DateTime.UtcNow < until)
                    Thread.Sleep(20);
                Assert.True(Conn.IsConnected);
            }

            public void Dispose()
            {
                // The client is stopped before the server.
                Conn.Stop();
                mSrv.Stop();
            }
        }

        [Fact]
        public void CommandChosenInTheDeviceListIsSentToTheServerAndReportedDelivered()
        {
            // Behind the client's start: a licence of one base and the diagnostics connection.
            AGS.LicenseKey = new Torlafen.Utils.LicenseKey();
            AGS.LicenseKey.InitDocument();
            AGS.LicenseKey.PutValue("/Data/BaseName", "Torlafen_Main");
            var device = new MSG_DeviceInfo { S_SerialNumber = 4714, S_DBName = "Torlafen_Main" };
            device.DevType = DeviceType.GT300;
            FormInfo info = MInf.AdminModInfo.Forms.Find(i => i.UniqName == "FormDevicesInfo");
            MInf.AdminModInfo.RemoveForm(info);
            FRMSendData dialog = null;
            string[] report = null;
            // A Windows Forms timer ticks through the UI thread's message loop, so it keeps firing
            // while the send dialog runs its own loop.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            // The server is disposed only after the finally block has cleared AGS.DiagConn and the
            // forms.
            using (var server = new DiagServer(device))
            {
                AGS.DiagConn = server.Conn;
                bool isNew;
                var form = (FrmDevicesInfo)MInf.AdminModInfo.FormFactory(info, out isNew);
                try
                {
                    Assert.True(form.InitContent());
                    var content = Field<FRMDevicesInfoContent>(form, "mContent");
                    // The list comes after the request's reply; the window's refresh timer shows it.
                    var table = Field<global::XPTable.Models.Table>(content, "DeviceTable");
                    // Application.DoEvents pumps messages so the window's refresh timer can run on
                    // this thread; after 60 seconds the loop gives up and the assertion reports
                    // it.
                    for (DateTime shown = DateTime.UtcNow.AddSeconds(60); table.TableModel.Rows.Count == 0 && DateTime.UtcNow < shown; Thread.Sleep(20))
                        Application.DoEvents();
                    Assert.Equal(1, table.TableModel.Rows.Count);
                    // Selects the single device row, as a user does before choosing the command.
                    table.TableModel.Selections.SelectCell(0, 0);

                    // The send window as the user works it: the first ready-made frame, "Wyślij",
                    // then closed once the delivery report has marked it.
                    DateTime until = DateTime.UtcNow.AddSeconds(120);
                    timer.Tick += (s, e) =>
                    {
                        // The first tick that finds the dialog open chooses the first frame and
                        // sends it; later ticks only watch the report list.
                        if (dialog == null)
                        {
                            dialog = Application.OpenForms.OfType<FRMSendData>().FirstOrDefault();
                            if (dialog == null)
                                return;
                            Field<ComboBox>(dialog, "CBoxFrames").SelectedIndex = 0;
                            Field<Button>(dialog, "BtnSend").PerformClick();
                        }
                        var items = Field<ListView>(dialog, "LVSendReport").Items;
                        // && binds tighter than ||: the timer stops when the single report row has
                        // left Sending, or after 120 seconds whatever its state.
                        if (items.Count == 1 && items[0].SubItems[2].Text != "Sending" || DateTime.UtcNow > until)
                        {
                            timer.Stop();
                            // The cells of all rows are flattened into one array before the dialog
                            // closes.
                            report = items.Cast<ListViewItem>().SelectMany(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text)).ToArray();
                            dialog.Close();
                        }
                    };
                    timer.Start();
                    // The assertions below rely on this call returning only after the timer has
                    // closed the dialog.
                    content.GetType().GetMethod("OnSendDataMenuClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(content, new object[] { null, EventArgs.Empty });

                    Torlafen.CliSrvComm.SendDeviceDataRequest sent;
                    lock (server.Received)
                        sent = Assert.Single(server.Received);
                    Assert.Equal((int)DeviceType.GT300, sent.S_DevType);
                    Assert.Equal(4714UL, sent.S_SerialNo);
                    string frame = System.Text.Encoding.ASCII.GetString(sent.S_DataBin);
                    // The frame carries the device serial; the six digits are not checked further.
                    Assert.Matches(@"^\*HQ,4714,R1,\d{6}#$", frame);
                    // Listed as sent, then marked by the server's report (SendState.OK, named as Sended).
                    Assert.Equal(new[] { frame, "Sended" }, report.Skip(1));
                }
                finally
                {
                    // Runs whether or not the assertions pass, so a failed test leaves no dialog,
                    // form entry or global connection behind.
                    timer.Dispose();
                    if (dialog != null)
                        dialog.Dispose();
                    MInf.AdminModInfo.RemoveForm(info);
                    form.Dispose();
                    AGS.DiagConn = null;
                    AGS.LicenseKey = null;
                }
            }
        }
    }
}
