using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using FentaTo.Communication;
using Shared.Communication3;
using Torlafen.ClientConn;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapInterface;
using Torlafen.Plugins;
using Torlafen.Status;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Torlafen.Utils;
using Xunit;

namespace Torlafen.Tests.Status
{
    /// <summary>
    /// The live status table (StatusContent) and the status groups (FormGroups, FormAddObj).
    /// </summary>
    public partial class StatusTests
    {
        /// <summary>
        /// Stands for FormStatusTab as the table's parent (opened in the main window's dock panel),
        /// the table docked in its own dock panel as FormStatusTab docks it. FormStatusTab itself does not open under Mono here: its
        /// ObjectParams panel is resized by Mono's font autoscale before its columns exist, and the
        /// XPTable stand-in's Columns[i] throws where XPTable gives null (ObjectParams.RecalcColumnSize
        /// checks for null).
        /// </summary>
        class TabHost : Torlafen.BaseForms.CFBaseForm, IFormPlugin
        {
            public readonly WeifenLuo.WinFormsUI.Docking.DockPanel DockArea = new WeifenLuo.WinFormsUI.Docking.DockPanel { Dock = DockStyle.Fill, DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow };
            public TabHost() { Size = new System.Drawing.Size(900, 600); Controls.Add(DockArea); }
            public FormInfo Info { get; set; } = new FormInfo(6000, 6001, "FormStatusTab", EFormType.MDIChild, EGrantObjType.Form, "", "", "", EDialogType.Regular, null);
            public System.Drawing.Icon FormIcon { get { return null; } }
            public Dictionary<EFormImage, System.Drawing.Image> FormImages { get { return null; } }
        }

        /// <summary>
        /// The status table (StatusContent) in FormStatusTab's place, the active document of a main
        /// window's dock panel, showing the vehicle; act reads a cell of its row after the table's refresh.
        /// </summary>
        void WithTable(int mo, Action<Func<StatusTableColumnIndices, string>> act)
        {
            // The table shows the vehicles ticked for it in StatusOwners (the "rest" group is shown on
            // every window by default).
            Call(typeof(SGP), null, "CheckMO", mo, true, EStatusForms.TableStatus);
            // What the program holds after the licence check: the key document StatusContent reads
            // for a column default, here without bases or modules (it is not signed and passes no check).
            AGS.LicenseKey = new LicenseKey();
            AGS.LicenseKey.InitDocument();
            AGS.LicenseKey.PutValue("/Data/Modules", "");
            // The reports list and the user's column settings, as MainForm loads them after login.
            if (AGS.Reports == null)
                AGS.Reports = new ReportsConfig();
            AGS.TableColSettings = new TableColumnSettings();
            AGS.TableColSettings.Initialize();

            // The main window's dock panel, where the client opens its windows: the table refreshes
            // only while its window is the active document there.
            var main = new Form { Size = new System.Drawing.Size(1000, 700) };
            var mainDock = new WeifenLuo.WinFormsUI.Docking.DockPanel { Dock = DockStyle.Fill };
            main.Controls.Add(mainDock);
            main.Show();
            var tab = new TabHost();
            try
            {
                var content = new StatusContent(tab);
                Assert.True(content.InitContent());
                tab.Show(mainDock);
                content.Show(tab.DockArea);
                Assert.True(tab.IsActive);
                var rows = Field<global::XPTable.Models.Table>(content, "BrwsTable").TableModel.Rows;
                act(column =>
                {
                    Click(content, "RefreshTimer_Tick");
                    var row = rows.Cast<global::XPTable.Models.Row>().FirstOrDefault(r => r.Tag is MOInfo && ((MOInfo)r.Tag).ID == mo);
                    return row == null ? null : row.Cells[(int)column].Text;
                });
            }
            finally
            {
                tab.Close();
                tab.Dispose();
                main.Dispose();
            }
        }

        [Fact]
        public void StatusTableShowsVehiclesWithTheirLastValuesAndFollowsParameterMessages()
        {
            int[] ids = Vehicle("KR 1001", 55);
            StartEngine(ids[0]);
            WithTable(ids[0], cell =>
            {
                WaitFor(() => cell(StatusTableColumnIndices.Speed) == "55.0");

                // A parameter message from the application server updates the row.
                var pack = new MSG_MOParamsDataChangeMsgPacket();
                pack.S_Time = DateTime.UtcNow;
                pack.S_MOParamData = new MsgList<MSG_ParamData> { new MSG_ParamData { S_ParamID = ids[1], S_DParam1 = 77 } };
                Call(typeof(ClientConn2), AGS.CliConn, "ProcessMessage", pack, null);
                StatusContent.WindowNeedRefresh = true;
                WaitFor(() => cell(StatusTableColumnIndices.Speed) == "77.0");
            });
        }

        [Fact]
        public void APositionPushedThroughTheApplicationServerShowsInTheTableAtItsNewCoordinates()
        {
            int[] ids = Vehicle("KR 1002", 30);
            int loc = Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('gps', " + (int)ParamTypes.Location + ", " + ids[0] + "); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO LValuesLocation (idParameter, [time], latitude, longitude) VALUES (" + loc + ", GETUTCDATE(), 50.0617, 19.9373); SELECT 1");
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.Parameters);
            const string Format = "{X}3{o} {k} - {x}3{o} {K}";
            using (var app = new AppServerFixture())
            {
                // The client's link at the application server, behind its licence check.
                app.AuthorizeBehindLicence();
                AGS.CliConn = app.Connect();
                try
                {
                    StartEngine(ids[0]);
                    WithTable(ids[0], cell =>
                    {
                        WaitFor(() => cell(StatusTableColumnIndices.Position).Contains(new PositionPoint { Latitude = 50.0617, Longitude = 19.9373 }.ToString(Format)));
                        // The device's new position, as the server hands a location on: both coordinates.
                        app.Server.PushToClients(new MSG_MOParamsDataChangeMsgPacket { S_Time = DateTime.UtcNow,
                            S_MOParamData = new MsgList<MSG_ParamData> { new MSG_ParamData { S_ParamID = loc, S_DParam1 = 52.2297, S_DParam2 = 21.0122 } } });
                        string at = new PositionPoint { Latitude = 52.2297, Longitude = 21.0122 }.ToString(Format);
                        WaitFor(() => (StatusContent.WindowNeedRefresh = true) && cell(StatusTableColumnIndices.Position).Contains(at));
                    });
                }
                finally
                {
                    AGS.CliConn.Stop();
                }
            }
        }

        [Fact]
        public void StatusGroupsAreAddedRenamedFilledAndDeleted()
        {
            int[] ids = Vehicle("KR 2002", 0);
            StartEngine(ids[0]);
            using (var groups = new FormGroups())
            {
                groups.InitContent();
                Field<DevComponents.DotNetBar.Controls.TextBoxX>(groups, "TBoxName").Text = "Serwis";
                Click(groups, "BtnAddGroup_Click");
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM MOGroups WHERE name = 'Serwis' AND idDbUser = " + AGS.Glob.User.IdDbUser));
                // The same name again is not added.
                Click(groups, "BtnAddGroup_Click");
                Assert.Equal(1, Scalar("SELECT COUNT(*) FROM MOGroups"));

                // The user picks the group in the list (the row's group becomes the active one), then edits its name.
                var row = Field<global::XPTable.Models.TableModel>(groups, "TableRows").Rows[0];
                typeof(FormGroups).GetField("mActGroup", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(groups, row.Tag);
                Field<DevComponents.DotNetBar.Controls.TextBoxX>(groups, "TBoxName").Text = "Serwis 2";
                Click(groups, "BtnSaveGroup_Click");
                Assert.Equal("Serwis 2", Query("SELECT name FROM MOGroups"));
            }
            int idGroup = Scalar("SELECT idGroup FROM MOGroups");

            using (var add = new FormAddObj())
            {
                add.Show();
                add.InitContent();
                Call(typeof(FormAddObj), add, "SetContent", EStatusForms.TableStatus);
                Call(typeof(FormAddObj), add, "FillVehicleList", 1);
                var objects = Field<ListView>(add, "ListViewObjects");
                var item = objects.Items.Cast<ListViewItem>().First(i => (int)i.Tag == ids[0]);
                Call(typeof(FormAddObj), add, "MoveToGroup", new List<ListViewItem> { item });
                Assert.Equal(ids[0], Scalar("SELECT idMeasureObject FROM MOGroupObjects WHERE idGroup = " + idGroup));
                var selected = Field<ListView>(add, "ListViewSelected");
                Assert.Single(selected.Items);

                Call(typeof(FormAddObj), add, "RemoveFromGroup", selected.Items.Cast<ListViewItem>().ToList());
                Assert.Equal(0, Scalar("SELECT COUNT(*) FROM MOGroupObjects"));
            }

            Call(typeof(SGP), null, "DelGroup", idGroup);
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM MOGroups"));
        }

        [Fact]
        public void StatusGroupTakesTheLastIcon()
        {
            int[] ids = Vehicle("KR 2012", 0);
            StartEngine(ids[0]);
            using (var groups = new FormGroups())
            {
                groups.InitContent();
                var icons = Field<DevComponents.DotNetBar.Controls.ComboBoxEx>(groups, "CBIcons");
                int last = icons.Images.Images.Count - 1;
                icons.SelectedIndex = last;
                Field<DevComponents.DotNetBar.Controls.TextBoxX>(groups, "TBoxName").Text = "Chlodnie";
                Click(groups, "BtnAddGroup_Click");
                Assert.Equal(last, Scalar("SELECT icon FROM MOGroups WHERE name = 'Chlodnie'"));
            }
        }
    }
}
