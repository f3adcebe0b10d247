/*
 * Tests of the road-card module's cost dictionary, road cards, cost approvals and settings page,
 * and of the e-TOLL balance panel. All of them run against an in-process web API server serving
 * the JSON in Data. The constructor writes that data to a temporary file, starts the server on a
 * free loopback port, points the API configuration at it and signs in the data's user. Dispose
 * closes that session, stops the server and deletes the file. Forms come from the module's form
 * factory, and their background reads are awaited by pumping messages until the expected content
 * appears or 60 seconds pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BradeZaWebApi.Application.Shared.RoadCards;
using Torlafen.CardFiles;
using Torlafen.CardFiles.ETollBalance;
using Torlafen.CardFiles.RoadCards;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using WebApiLibrary.Authentication;
using WebApiLibrary.Common;
using WebApiLibrary.Config;
using Xunit;
using static Torlafen.Tests.Alarms.AlarmsUi;

namespace Torlafen.Tests.CardFiles
{
    /// <summary>
    /// The road-card module's costs dictionary (FormCostList, made by MInf.ModRoadCardInfo's
    /// FormFactory, with its FormCostEdit dialog), its road cards and approvals, and the e-TOLL
    /// balance panel, through the signed-in user's web API session against the stand-in on a free
    /// local port.
    /// </summary>
    [Collection("SqlServer")]
    public class RoadCardTests : IDisposable
    {
        /// <summary>
        /// One user with the road-card module and the cost-dictionary and auto-fill rights, two
        /// e-TOLL balances, one cost and two road cards in consecutive months. The two approval
        /// tasks both belong to the earlier card and differ in cost centre, all under the client
        /// FLEET.
        /// </summary>
        private const string Data = @"{ ""Users"": [ { ""Login"": ""dispatcher"", ""Password"": ""s3cret"", ""Db"": ""FLEET"",
            ""Clients"": [ ""FLEET"" ], ""Modules"": [ ""Desktop"", ""RoadCards"" ], ""UserRights"": [ ""AppUser"", ""RoadCards_EditCostsDictionary"", ""RoadCards_ConfigurationAutoFill"" ],
                ""Properties"": [ { ""Id"": 1, ""Name"": ""ETollEndpoint"", ""Type"": 1, ""ValueString"": ""http://127.0.0.1/"" } ] } ],
            ""ETollBalances"": { ""FLEET"": [ { ""IdETollBalance"": 7, ""Balance"": 250.5, ""BalanceDate"": ""2026-01-01T00:00:00Z"" },
                { ""IdETollBalance"": 8, ""Balance"": 12, ""BalanceDate"": ""2026-01-01T00:00:00Z"" } ] },
            ""Costs"": { ""FLEET"": [ { ""N"": ""MPK-100"", ""I"": ""2026-01-01T00:00:00Z"", ""S"": ""Magazyn"", ""F"": ""501"", ""C"": 3 } ] },
            ""RoadCards"": { ""FLEET"": [
                { ""Id"": 1, ""Number"": ""KD/1/03/2026"", ""DateFrom"": ""2026-03-01T00:00:00"", ""DateTo"": ""2026-03-31T00:00:00"", ""Status"": 2, ""Vehicle"": { ""Name"": ""Scania 1"", ""PlateNumber"": ""KR 1001"" } },
                { ""Id"": 2, ""Number"": ""KD/2/04/2026"", ""DateFrom"": ""2026-04-01T00:00:00"", ""DateTo"": ""2026-04-30T00:00:00"", ""Status"": 1, ""Vehicle"": { ""Name"": ""Scania 1"", ""PlateNumber"": ""KR 1001"" } } ] },
            ""ApprovalTasks"": { ""FLEET"": [
                { ""TaskId"": 11, ""CardNumber"": ""KD/1/03/2026"", ""CardDateFrom"": ""2026-03-01T00:00:00"", ""VehicleName"": ""Scania 1"", ""DriverFirstName"": ""Jan"", ""DriverLastName"": ""Nowak"", ""TaskCostCentreNumber"": ""MPK-100"" },
                { ""TaskId"": 12, ""CardNumber"": ""KD/1/03/2026"", ""CardDateFrom"": ""2026-03-01T00:00:00"", ""VehicleName"": ""Scania 1"", ""DriverFirstName"": ""Jan"", ""DriverLastName"": ""Nowak"", ""TaskCostCentreNumber"": ""MPK-200"" } ] } }";

        /// <summary>
        /// GetTempFileName creates the file on disk; the constructor overwrites it and Dispose
        /// deletes it.
        /// </summary>
        private readonly string DataFile = Path.GetTempFileName();
        private readonly WebApiServer.WebApiServer Server;

        public RoadCardTests(SqlServerFixture sql)
        {
            Torlafen.Kernel.AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
            File.WriteAllText(DataFile, Data);
            // Binding to port 0 lets the system choose a free port. The listener is stopped again
            // so the server can bind that port itself.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Server = new WebApiServer.WebApiServer(port, DataFile);
            Server.Start();
            var config = new Config();
            // The API client's only endpoint is the local server just started.
            config.ApiEndpointsList.Add(string.Format("http://127.0.0.1:{0}/", port));
            BradeZaConfig.Instance.Config = config;
            // Signs in the data file's user for database FLEET. All later API calls in these tests
            // run under this session.
            BradeZaAuthentication.Instance.AuthenticateUserByDatabaseName("127.0.0.1", "FLEET", "dispatcher", "s3cret", true, "Linux", "host", "TorlafenClient 1.0");
        }

        public void Dispose()
        {
            TorlafenMessageBox.NoShow = false;
            BradeZaApi.Instance.CloseUserSession();
            Server.Dispose();
            File.Delete(DataFile);
            Torlafen.Kernel.AGS.SqlConnMgr.CloseAll();
        }

        /// <summary>The costs the list shows once its background read has finished.</summary>
        static IList<CostDto> Shown(FormCostList list, int count)
        {
            DateTime until = DateTime.UtcNow.AddSeconds(60);
            IList<CostDto> content;
            while (((content = Field<IList<CostDto>>(list, "content")) == null || content.Count != count) && DateTime.UtcNow < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return content;
        }

        [Fact]
        public void CostsAreListedAndOneAddedInTheEditorWithANewNumberOnly()
        {
            bool isNew;
            FormInfo info = MInf.ModRoadCardInfo.Forms.Single(f => f.UniqName == "FormCostList");
            var list = (FormCostList)MInf.ModRoadCardInfo.FormFactory(info, out isNew);
            try
            {
                Assert.True(list.InitContent());
                // The single cost from the data file is listed once the background read finishes.
                CostDto stored = Assert.Single(Shown(list, 1));
                Assert.Equal("MPK-100", stored.Number);

                WhenShown<FormCostEdit>(e =>
                {
                    Field<TextBox>(e, "TBoxNumber").Text = "MPK-200";
                    Field<TextBox>(e, "TBoxDescription").Text = "Serwis";
                    e.GetType().GetMethod("BtnConfirm_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(e, new object[] { e, EventArgs.Empty });
                });
                // The add button opens the editor modally; the callback registered above fills it
                // in and confirms it.
                Click(list, "BtnAddCost_Click");
                IList<CostDto> costs = Shown(list, 2);
                // Sorted before comparing, because the list's order is not part of the check.
                Assert.Equal(new[] { "MPK-100", "MPK-200" }, costs.Select(c => c.Number).OrderBy(n => n).ToArray());

                // A number already in the dictionary is refused by the server and not listed twice.
                WhenShown<FormCostEdit>(e =>
                {
                    Field<TextBox>(e, "TBoxNumber").Text = "MPK-200";
                    e.GetType().GetMethod("BtnConfirm_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(e, new object[] { e, EventArgs.Empty });
                });
                Click(list, "BtnAddCost_Click");
                // Shown returns at once here, since the count is already 2, so this checks the
                // list straight after the refused add.
                Assert.Equal(2, Shown(list, 2).Count);
            }
            finally
            {
                // Unregisters the form from the module before it is disposed, even if the test
                // failed.
                MInf.ModRoadCardInfo.RemoveForm(info);
                list.Dispose();
            }
        }

        [Fact]
        public void TheCardsAndTasksOfTheChosenMonthAreListedAndATickedTaskApproved()
        {
            bool isNew;
            FormInfo cardsInfo = MInf.ModRoadCardInfo.Forms.Single(f => f.UniqName == "FormRoadCards");
            var cards = (FormRoadCards)MInf.ModRoadCardInfo.FormFactory(cardsInfo, out isNew);
            FormInfo tasksInfo = MInf.ModRoadCardInfo.Forms.Single(f => f.UniqName == "FormApprovalCosts");
            var tasks = (FormApprovalCosts)MInf.ModRoadCardInfo.FormFactory(tasksInfo, out isNew);
            try
            {
                // Choosing March reads the cycle's cards again.
                Assert.True(cards.InitContent());
                // Setting the picker's cycle triggers the read of that month's cards, so the list
                // is filled right after this line.
                Field<BillingCyclePicker>(cards, "CyclePicker").Cycle = new BillingCycleDto { Month = 3, Year = 2026 };
                ListViewItem card = Assert.Single(Field<ListView>(cards, "ListCards").Items.Cast<ListViewItem>());
                // The first five columns hold the number, vehicle name, plate, and the start and
                // end dates in year-month-day form.
                Assert.Equal(new[] { "KD/1/03/2026", "Scania 1", "KR 1001", "2026-03-01", "2026-03-31" },
                    card.SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(i => i.Text).ToArray());
                // The status value in the data maps to Released on the card's Tag.
                Assert.Equal(CardStatus.Released, ((RoadCardDto)card.Tag).Status);

                Assert.True(tasks.InitContent());
                Field<BillingCyclePicker>(tasks, "CyclePicker").Cycle = new BillingCycleDto { Month = 3, Year = 2026 };
                var rows = Field<ListView>(tasks, "ListTasks").Items.Cast<ListViewItem>().ToList();
                // Column 3 holds each task's cost centre, in the order the server returns them.
                Assert.Equal(new[] { "MPK-100", "MPK-200" }, rows.Select(r => r.SubItems[3].Text).ToArray());
                // The driver column joins first and last name with a space.
                Assert.Equal("Jan Nowak", rows[0].SubItems[2].Text);
                rows[1].Checked = true;
                // Approves only the ticked task. The approver's login goes into column 6, column 7
                // is filled, the tick is cleared, and the unticked task stays unapproved.
                Field<ToolStripButton>(tasks, "BItemApprove").PerformClick();
                Assert.Equal("dispatcher", rows[1].SubItems[6].Text);
                Assert.NotEqual("", rows[1].SubItems[7].Text);
                Assert.False(rows[1].Checked);
                Assert.Equal("", rows[0].SubItems[6].Text);

                // Read again, the approval is the server's.
                Assert.True(tasks.RefreshContent());
                rows = Field<ListView>(tasks, "ListTasks").Items.Cast<ListViewItem>().ToList();
                Assert.Equal(new[] { "", "dispatcher" }, rows.Select(r => r.SubItems[6].Text).ToArray());
            }
            finally
            {
                MInf.ModRoadCardInfo.RemoveForm(cardsInfo);
                MInf.ModRoadCardInfo.RemoveForm(tasksInfo);
                cards.Dispose();
                tasks.Dispose();
            }
        }

        [Fact]
        public void AMonthClickedAfterTheCycleWasSetKeepsTheCyclesYear()
        {
            bool isNew;
            FormInfo info = MInf.ModRoadCardInfo.Forms.Single(f => f.UniqName == "FormRoadCards");
            var cards = (FormRoadCards)MInf.ModRoadCardInfo.FormFactory(info, out isNew);
            try
            {
                Assert.True(cards.InitContent());
                var picker = Field<BillingCyclePicker>(cards, "CyclePicker");
                // A cycle in a year for which the data has no cards.
                picker.Cycle = new BillingCycleDto { Month = 3, Year = 2020 };
                // The user clicks April.
                var april = Field<TableLayoutPanel>(picker, "MonthTable").Controls.Cast<Control>()
                    .Single(b => (int)b.GetType().GetProperty("Month").GetValue(b) == 4);
                // Raises the button's protected OnClick, as a user's click would.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(april, new object[] { EventArgs.Empty });
                // Clicking a month changes only the month; the year stays the one set above, both
                // in the cycle and in the year label.
                Assert.Equal(new[] { 4, 2020 }, new[] { picker.Cycle.Month, picker.Cycle.Year });
                Assert.Equal("2020", Field<Label>(picker, "LabelYear").Text);
                // No card of April 2020: the April 2026 card is not listed.
                Assert.Empty(Field<ListView>(cards, "ListCards").Items);
            }
            finally
            {
                MInf.ModRoadCardInfo.RemoveForm(info);
                cards.Dispose();
            }
        }

        [Fact]
        public void TheETollPanelShowsACardForEachBalanceOfTheClient()
        {
            // As MainForm.LoadETollBalanceCardsList hosts it in its navigation panel.
            using (var host = new Form())
            {
                // The panel is hosted in a shown form so its controls have handles before
                // Initialize starts reading the balances.
                var panel = new ETollBalanceCardsList();
                host.Controls.Add(panel);
                panel.Dock = DockStyle.Fill;
                host.Show();
                panel.Initialize();
                var list = Field<FlowLayoutPanel>(panel, "flpETollBalanceCardsList");
                DateTime until = DateTime.UtcNow.AddSeconds(60);
                // Pumps messages until two balance cards are listed or 60 seconds pass.
                while (list.Controls.OfType<ETollBalanceCard>().Count() < 2 && DateTime.UtcNow < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                Assert.True(list.Visible);
                Assert.Equal(new[] { "7", "8" }, list.Controls.OfType<ETollBalanceCard>().Select(c => Field<Label>(c, "lblAccount").Text).ToArray());
                // A separator between the two cards only.
                Assert.Equal(3, list.Controls.Count);
                // Stops the refresh timer so no read runs after the host form is disposed.
                panel.EtollBalanceTimerActivate(false);
            }
        }

        [Fact]
        public void TheETollPanelShowsTheBalancesOfARefreshThatFollowsOneWithNone()
        {
            // The client's balances are read as none first, then as the two of the data file.
            var clients = (Newtonsoft.Json.Linq.JObject)Field<Newtonsoft.Json.Linq.JObject>(Server, "Data")["ETollBalances"];
            var balances = clients["FLEET"];
            clients["FLEET"] = new Newtonsoft.Json.Linq.JArray();
            using (var host = new Form())
            {
                var panel = new ETollBalanceCardsList();
                host.Controls.Add(panel);
                panel.Dock = DockStyle.Fill;
                host.Show();
                var list = Field<FlowLayoutPanel>(panel, "flpETollBalanceCardsList");
                // Pumps messages until the condition holds or 60 seconds pass, then returns the
                // condition's final value for the assertion.
                Func<Func<bool>, bool> until = done =>
                {
                    DateTime end = DateTime.UtcNow.AddSeconds(60);
                    while (!done() && DateTime.UtcNow < end)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    return done();
                };
                panel.Initialize();
                // With no balances, an information card is added to the panel itself and the list
                // of cards stays hidden.
                Assert.True(until(() => panel.Controls.OfType<ETollBalanceInformationStateCard>().Any()));
                Assert.False(list.Visible);

                // The navigation item selected again starts the next read at once.
                clients["FLEET"] = balances;
                // The balances are served again, and activating the timer starts a read at once
                // instead of waiting for the next tick.
                panel.EtollBalanceTimerActivate(true);
                Assert.True(until(() => list.Controls.OfType<ETollBalanceCard>().Count() == 2));
                Assert.True(list.Visible);
                // Once balances arrive, the information card is removed and the list is shown.
                Assert.Empty(panel.Controls.OfType<ETollBalanceInformationStateCard>());
                panel.EtollBalanceTimerActivate(false);
            }
        }

        [Fact]
        public void TheSettingsPageSavesTheAutoFillLimitsOnlyWithOneAboveZero()
        {
            // The settings page reads and writes the database under the current user, so one is
            // signed in for this test and cleared afterwards.
            AGS.Glob.User = new UserInfo(SqlServerFixture.Login, SqlServerFixture.Password);
            Assert.True(AGS.Glob.User.ReadUserData());
            try
            {
                // The module's page of the configuration window, made as a new client's (the module keeps it for the
                // process: other test classes' configuration windows read its settings row in their own databases).
                typeof(ModuleRoadCardInfo).GetField("mConfigCanvas", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(MInf.ModRoadCardInfo, null);
                var page = (RoadCardCfgCanv)Assert.Single(MInf.ModRoadCardInfo.ConfigCanvas);
                page.InitContent();
                Assert.True(page.Enabled);
                page.SetContent();
                // Auto-fill is enabled with all three limits at zero, which GetContent refuses to
                // save.
                Field<CheckBox>(page, "CheckBoxEnable").Checked = true;
                Field<NumericUpDown>(page, "NumMaxUnassignedKilometers").Value = 0;
                Field<NumericUpDown>(page, "NumMaxUnassignedMachineHours").Value = 0;
                Field<NumericUpDown>(page, "NumMaxUnassignedMinutes").Value = 0;
                Assert.False(page.GetContent());
                Field<NumericUpDown>(page, "NumMaxUnassignedKilometers").Value = 50;
                // A single limit above zero, 50 kilometres, is enough for the save to succeed.
                Assert.True(page.GetContent());

                // Read back as the page shows it the next time.
                using (var again = new RoadCardCfgCanv())
                {
                    again.InitContent();
                    again.SetContent();
                    Assert.True(Field<CheckBox>(again, "CheckBoxEnable").Checked);
                    Assert.Equal(50m, Field<NumericUpDown>(again, "NumMaxUnassignedKilometers").Value);
                }
            }
            finally
            {
                AGS.Glob.User = null;
            }
        }
    }
}
