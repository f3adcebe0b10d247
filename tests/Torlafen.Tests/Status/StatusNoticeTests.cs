/*
 * Drives the one-time notice window (FNotice) against a database and a loopback server that takes
 * the role of the application server, then checks what was saved and what was posted. NoticeServer
 * starts the server, connects a ClientConn2 to it, and puts that link in AGS.CliConn. The server
 * authorizes the client, records each MSG_NewNotice2Req it receives, and answers it. NoticeWorker
 * inserts a worker with contact data and reloads the caches so that the window can list that
 * worker. Each test builds a vehicle with a work condition, picks the worker, clicks Add, and
 * compares the recorded request with the rows in MObjectNotifications and NotificationRecipients.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FentaTo.Communication;
using Shared.Communication3;
using Torlafen.ClientConn;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.Status;
using Torlafen.Utils;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Status
{
    /// <summary>
    /// One-time notices (FNotice, opened from the status table's context menu): saved in the
    /// database and posted to the application server. The checkout's application server speaks an
    /// older protocol, so its end of the client link is a loopback FentaTo server of the client's
    /// protocol that authorizes the client and answers each notice.
    /// </summary>
    public partial class StatusTests
    {
        /// <summary>
        /// Written here, not the application server's stand-in (stubs/AppServer): the stand-in takes a
        /// notice for the server's notice processor and keeps nothing of it, while the test reads the
        /// notice the server receives.
        /// </summary>
        sealed class NoticeServer : IDisposable
        {
            /// <summary>
            /// The server and the client link are both built in the constructor and both stopped in
            /// Dispose.
            /// </summary>
            readonly SrvMgr mSrv;
            readonly ClientConn2 mConn;
            /// <summary>
            /// The server's message callback adds to this list while holding a lock on the list;
            /// the tests read it once the Add click has returned.
            /// </summary>
            public readonly List<MSG_NewNotice2Req> Received = new List<MSG_NewNotice2Req>();

            public NoticeServer()
            {
                MsgBase.Initialize(typeof(ClientConn2).Assembly);
                // Both ends use a loopback port that the shared helper finds free.
                int port = Torlafen.Tests.FentaToTests.CommunicationTests.FreePort();
                mSrv = new SrvMgr("StatusAppSrv", "127.0.0.1:" + port);
                mSrv.SetNewClientConnectedFN(cc =>
                {
                    // While there is no message yet (msg is null), the client stays in
                    // Initialization. Any message gets an Authorized reply and moves the client to
                    // Connected.
                    cc.SetExtendedAuthorizationFN((msg, client) =>
                    {
                        if (msg == null)
                            return CommClient.EState.Initialization;
                        client.AddToSendingQueue(new MSG_AuthorizationRep { S_Status = (int)AuthorizationStatus.Authorized });
                        return CommClient.EState.Connected;
                    });
                    // Messages that are not a new notice are dropped without a reply. A notice is
                    // recorded and answered with a success status.
                    cc.SetProcessMsgFN((msg, client) =>
                    {
                        var req = msg as MSG_NewNotice2Req;
                        if (req == null)
                            return;
                        lock (Received)
                            Received.Add(req);
                        client.AddToSendingQueue(new MSG_NewNoticeReply { S_Status = true });
                    });
                });
                mSrv.Start();
                mConn = new ClientConn2 { Host = "127.0.0.1", Port = port };
                mConn.Start();
                // Polls every 20 ms for at most 60 s; the assert then fails the test if the link
                // never connects.
                DateTime until = DateTime.UtcNow.AddSeconds(60);
                while (!mConn.IsConnected && DateTime.UtcNow < until)
                    Thread.Sleep(20);
                Assert.True(mConn.IsConnected);
                // The client code posts through AGS.CliConn, so pointing it here sends the
                // window's notices to this server.
                AGS.CliConn = mConn;
            }

            public void Dispose()
            {
                // The client is stopped before the server it is connected to.
                mConn.Stop();
                mSrv.Stop();
            }
        }

        /// <summary>A worker of unit 1 with a phone, an e-mail and a phone of the push service.</summary>
        int NoticeWorker()
        {
            // The person's new identity comes back as an INT and serves as the worker's id in the
            // combo box and in the recipient checks.
            int person = Scalar("INSERT INTO Persons (name, lastName, acronym, idCountry, email, cellPhone) VALUES ('Jan', 'Kowal', 'JK', 1, 'jan@firma.pl', '601 234 567'); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO WorkersNew (idUser, archived, idAppointment, idOwner) VALUES (" + person + ", 0, 1, 1); SELECT 1");
            Scalar("INSERT INTO PushNotificationCfg (idPerson, token, deviceType) VALUES (" + person + ", 'tok-1', 1); SELECT 1");
            // The workers' cache as the client loads it after login.
            AGS.CacheMgr = new SpecCacheMngr(AGS.CacheConn);
            // This runs after the three inserts, so the loaded workers' cache includes the new
            // person.
            AGS.CacheMgr.LoadCaches();
            return person;
        }

        [Fact]
        public void NoticeOfAVehicleStartIsSavedAndPostedBySmsEmailAndPush()
        {
            // ids[0] is the measure object the notice is for, and ids[1] is its parameter, which
            // the condition and the notice's parameters refer to.
            int[] ids = Vehicle("KR 4004", 0);
            // The vehicle's work condition (speed above 5), which a start notice watches.
            Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter, offFlag, idSign, start, value) VALUES (" + (int)SystemAgregation.AGGR_NONE + ", " + ids[1] + ", 0, " + (int)BoolSign.GT + ", DATEADD(day, -1, GETUTCDATE()), 5); SELECT 1");
            int person = NoticeWorker();
            using (var server = new NoticeServer())
            using (var notice = new FNotice())
            {
                notice.InitContent(ids[0], "KR 4004");
                notice.Show();
                var workers = Field<ComboBox>(notice, "CBWorkers");
                workers.SelectedItem = workers.Items.Cast<WorkerCacheObj>().Single(w => w.Index == person);
                // Picking a worker who has a phone and an e-mail ticks the SMS and e-mail boxes;
                // push has to be ticked by hand.
                Assert.True(Field<CheckBox>(notice, "ChBoxSendSMS").Checked);
                Assert.True(Field<CheckBox>(notice, "ChBoxSendEmail").Checked);
                Field<CheckBox>(notice, "ChBoxSendPUSH").Checked = true;

                Click(notice, "OnBtnAddClick");

                // Exactly one notice must have reached the server.
                var req = server.Received.Single();
                Assert.Equal(ids[0], req.S_MeasureObjectID);
                Assert.Equal(1, req.S_NotifiType);
                Assert.Contains("<IDParam>" + ids[1] + "</IDParam>", req.S_Params);
                Assert.Contains("<Sign>" + (int)BoolSign.GT + "</Sign>", req.S_Params);
                var r = req.S_Recipients.Single();
                Assert.Equal(2 | 1 | 8, r.S_MsgType);
                // The posted phone is the stored number with its spaces removed.
                Assert.Equal("601234567", r.S_CellPhone);
                Assert.Equal("jan@firma.pl", r.S_Mail);
                Assert.Equal(person, r.S_IDPerson);
                Assert.Equal("tok-1", r.S_PUSHTokens.Single().S_Token);
                // The id the server receives is the id of the row saved for the vehicle.
                Assert.Equal(req.S_NotificationID, Scalar("SELECT idNotification FROM MObjectNotifications WHERE idMeasureObject = " + ids[0]));
                Assert.Equal("601234567", Query("SELECT RTRIM(cellPhone) FROM NotificationRecipients WHERE idNotification = " + req.S_NotificationID));
                // The saved notice also appears as the only row in the window's own list.
                Assert.Single(Field<global::XPTable.Models.Table>(notice, "BrwsTable").TableModel.Rows);

                // A wrong e-mail address, or an area notice without an area: nothing is saved or posted.
                Field<TextBox>(notice, "TBoxEmail").Text = "jan@firma";
                // An e-mail address without a domain ending is rejected before anything is saved.
                Click(notice, "OnBtnAddClick");
                Field<TextBox>(notice, "TBoxEmail").Text = "jan@firma.pl";
                // After the address is put back, choosing an area notice with no area picked is
                // rejected as well.
                Field<RadioButton>(notice, "RBEnterArea").Checked = true;
                Click(notice, "OnBtnAddClick");
                // Both rejected clicks left the server's count and the table's count at one.
                Assert.Single(server.Received);
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM MObjectNotifications"));
            }
        }

        [Fact]
        public void NoticeToANumberTypedWithTheCountryPrefixIsSavedWithoutIt()
        {
            int[] ids = Vehicle("KR 4014", 0);
            Scalar("INSERT INTO EventConditions (idAggregateValue, idParameter, offFlag, idSign, start, value) VALUES (" + (int)SystemAgregation.AGGR_NONE + ", " + ids[1] + ", 0, " + (int)BoolSign.GT + ", DATEADD(day, -1, GETUTCDATE()), 5); SELECT 1");
            int person = NoticeWorker();
            using (var server = new NoticeServer())
            using (var notice = new FNotice())
            {
                notice.InitContent(ids[0], "KR 4014");
                notice.Show();
                var workers = Field<ComboBox>(notice, "CBWorkers");
                workers.SelectedItem = workers.Items.Cast<WorkerCacheObj>().Single(w => w.Index == person);
                // The number is typed with a plus-prefixed country code and spaces in place of the
                // worker's stored number.
                Field<TextBox>(notice, "TBoxNumber").Text = "+48 601 234 567";

                Click(notice, "OnBtnAddClick");

                // The prefix and the spaces are removed in the posted recipient and in the saved
                // row alike.
                Assert.Equal("601234567", server.Received.Single().S_Recipients.Single().S_CellPhone);
                Assert.Equal("601234567", Query("SELECT RTRIM(cellPhone) FROM NotificationRecipients"));
            }
        }
    }
}
