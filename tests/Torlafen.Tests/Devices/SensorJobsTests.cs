/*
 * Runs the sensor jobs of the device list against the test base and a loopback application server.
 * AddDevice saves a device with one sensor straight through BaseDevicesSave, OpenList builds a
 * fresh FListDevices with admin rights, and ShowSensor selects that sensor's row. A job's menu
 * handler, called through Click, opens a modal dialog, so Answer or AddInWizard first starts a UI
 * timer whose tick fills and accepts the dialog from inside its message loop. The tests then read
 * the saved rows over a separate connection and the packets the loopback caught. The static
 * helpers are internal so other test classes can use them.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Shared.Communication3;
using Torlafen.DataTypes;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Devices
{
    using CardFiles = Torlafen.DataTypes.CardFiles;

    /// <summary>
    /// The sensor jobs of the device list (FListDevices, opened from MInf.ModInfo's FormFactory):
    /// the device shown, its sensor row selected and the menu item clicked; the dialog it opens is
    /// answered by a timer as the user does. Each change is announced to the application server
    /// (its stand-in, AppServerLoopback) with MSG_DeviceChangePacket and MSG_CardFileMsgPacket,
    /// which reach the other client of the database.
    /// </summary>
    [Collection("SqlServer")]
    public class SensorJobsTests : IDisposable
    {
        readonly SqlServerFixture mSql;
        /// <summary>
        /// One loopback per test instance, so its packet list holds only this test's announcements;
        /// that is what lets AssertAnnounced expect exactly one of each.
        /// </summary>
        readonly AppServerLoopback mServer = new AppServerLoopback();

        public SensorJobsTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
            // Connected before any test runs, so announcements sent during a job reach it.
            mServer.Connect();
        }

        public void Dispose()
        {
            mServer.Dispose();
            TorlafenMessageBox.NoShow = false;
            AGS.SqlConnMgr.CloseAll();
        }

        internal static object Scalar(SqlServerFixture sql, string text)
        {
            // A new connection for each call, apart from those AGS.SqlConnMgr holds, so the check
            // reads the base outside the window's own connections.
            using (var c = new SqlConnection(sql.ConnectionString()))
            {
                c.Open();
                // ExecuteScalar returns the first column of the first row, or null when there are
                // no rows.
                return new SqlCommand(text, c).ExecuteScalar();
            }
        }

        string Text(string sql)
        {
            // Convert.ToString turns null into an empty string, so a missing row gives "" rather
            // than an exception.
            return Convert.ToString(Scalar(mSql, sql));
        }

        /// <summary>The sensor type in the dictionary of sensor types.</summary>
        internal static void SensorType(SqlServerFixture sql, SensorTypes sensorType)
        {
            // The type is inserted only when no row has its globalID, so several tests can ask for
            // the same type. Its name is the enum member's name and its unit is empty.
            if (Convert.ToInt32(Scalar(sql, "SELECT COUNT(*) FROM SensorTypes WHERE globalID = " + (int)sensorType)) == 0)
                Scalar(sql, "INSERT INTO SensorTypes (name, globalID, unit) VALUES ('" + sensorType + "', " + (int)sensorType + ", ''); SELECT 1");
        }

        /// <summary>A device of the type with one sensor, saved as the device card saves it.</summary>
        internal static int AddDevice(SqlServerFixture sql, string serial, DeviceType type, SensorTypes sensorType, int devIn, string prms, string kind = "Int")
        {
            SensorType(sql, sensorType);
            var dev = new BaseDevicesSave { SerialNR = serial, GlobalTypeID = (int)type, Subtype = 2 };
            dev.SensorsList.Add(new BaseSensor
            {
                PlaceName = sensorType.ToString(),
                TypeGlobalID = (int)sensorType,
                ConnInfo = "<connInfo kind=\"" + kind + "\" devInIndex=\"" + devIn + "\" />",
                Params = prms,
                Calibration = "<calibration/>"
            });
            // Save returns the new device id, or -1 when saving failed.
            int id = dev.Save();
            Assert.NotEqual(-1, id);
            return id;
        }

        internal static FListDevices OpenList()
        {
            FormInfo info = MInf.ModInfo.Forms.Find(i => i.UniqName == "FListDevices");
            // Removed from the module list so the factory builds a new window, which the assertion
            // below checks.
            MInf.ModInfo.RemoveForm(info);
            bool isNew;
            var f = (FListDevices)MInf.ModInfo.FormFactory(info, out isNew);
            Assert.True(isNew);
            // The user's rights, as MainForm sets them on a window it opens.
            f.SetGrants(EUserRightLevel.Admin);
            // InitContent loads the list; the test stops here if it fails.
            Assert.True(f.InitContent());
            return f;
        }

        internal static T Field<T>(object o, string name)
        {
            // Public and NonPublic together find both kinds of instance field on the object's
            // runtime type, such as the DotNetBar Wizard's finishButton.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        /// <summary>Shows the device and selects its first sensor row, as the user clicks them.</summary>
        internal static BaseSensor ShowSensor(FListDevices f, int idDevice)
        {
            f.SetContent(idDevice);
            // ActIndex confirms the list switched to this device.
            Assert.Equal(idDevice, f.ActIndex);
            var table = Field<global::XPTable.Models.Table>(f, "TabXP_Sensors");
            // The device has one sensor, so row 0 is that sensor. Column 1 is the cell the edit
            // test later reads the sensor name from.
            table.TableModel.Selections.SelectCell(0, 1);
            // The selected row's Tag is the sensor object the menu jobs work on.
            return (BaseSensor)table.SelectedItems[0].Tag;
        }

        internal static void Click(object f, string handler)
        {
            // Handlers get the form as sender and empty event args; an exception thrown inside
            // comes back wrapped in TargetInvocationException.
            f.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
        }

        /// <summary>Answers the next dialog of type T: fills it and presses its OK button.</summary>
        internal static Timer Answer<T>(Action<T> fill, string logo = "okCancelLogo1") where T : Form
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing while the handler
            // waits in the dialog's modal loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T dlg = Application.OpenForms.OfType<T>().FirstOrDefault(d => d.Visible);
                // Until a visible dialog of type T is open, each tick does nothing and the timer
                // keeps polling.
                if (dlg == null)
                    return;
                // Stopped before filling, so the nested message loop cannot run fill a second time
                // on the same dialog.
                timer.Stop();
                fill(dlg);
                // The dialog's button panel field: okCancelLogo1 by default, or saveCancelLogo1
                // where a dialog uses that one. Its AcceptButton is clicked as the user would.
                object buttons = Field<object>(dlg, logo);
                ((IButtonControl)buttons.GetType().GetProperty("AcceptButton").GetValue(buttons)).PerformClick();
            };
            timer.Start();
            // The caller runs the job inside a using of this timer, so the timer lives until the
            // dialog has come and gone and is disposed afterwards.
            return timer;
        }

        /// <summary>The device list's Add sensor in the simple wizard (AddSensor): the type page filled
        /// with the type and name, then what <paramref name="finish"/> does with the window and its wizard.</summary>
        static void AddInWizard(FListDevices f, SensorTypes type, string name, Action<Form, DevComponents.DotNetBar.Wizard> finish)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Found by type name, as AddSensor is not referenced here by its type.
                Form wiz = Application.OpenForms.Cast<Form>().FirstOrDefault(d => d.Visible && d.GetType().Name == "AddSensor");
                if (wiz == null)
                    return;
                timer.Stop();
                var wizard = Field<DevComponents.DotNetBar.Wizard>(wiz, "Wizard");
                // NavigateNext moves the wizard on to the type page before that page's fields are
                // set.
                wizard.NavigateNext();
                object page = Field<object>(wiz, "SensorTypePageContent");
                // The type combo is given the enum value itself as its item.
                Field<ComboBox>(page, "CBType").SelectedItem = type;
                Field<TextBox>(page, "TBName").Text = name;
                // finish either saves, or tries Finish and closes; the wizard must close for
                // CMItemAddSen_Click to return.
                finish(wiz, wizard);
            };
            using (timer)
            {
                timer.Start();
                Click(f, "CMItemAddSen_Click");
            }
        }

        internal static void Close(FListDevices f)
        {
            // Removed from the module list before Dispose, so the next OpenList gets a new window.
            MInf.ModInfo.RemoveForm(f.Info);
            f.Dispose();
        }

        /// <summary>The sensor change was announced for the device and the sensor.</summary>
        void AssertAnnounced(int idDevice, DeviceType type, int idSensor, ModTypes change = ModTypes.MT_Update)
        {
            // Assert.Single fails on none or on more than one, so the job must send exactly one
            // device-change packet and one card-file packet.
            MSG_DeviceChangePacket dev = Assert.Single(mServer.Of<MSG_DeviceChangePacket>());
            Assert.Equal(idDevice, dev.S_IdDevice);
            Assert.Equal(type, dev.DevType);
            MSG_CardFileMsgPacket card = Assert.Single(mServer.Of<MSG_CardFileMsgPacket>());
            // The card-file packet names the sensor card, the kind of change (an update unless
            // given) and the sensor id.
            Assert.Equal(CardFiles.ctSensor, card.CardFileID);
            Assert.Equal(change, card.ModyfiType);
            Assert.Equal(idSensor, card.S_RecordID);
        }

        [Fact]
        public void FuelCanIgnitionFilterIsSavedAndAnnounced()
        {
            int id = AddDevice(mSql, "351000000000102", DeviceType.Teltonika, SensorTypes.FuelCAN, 3, "<sensor><params/></sensor>");
            FListDevices f = OpenList();
            try
            {
                BaseSensor sensor = ShowSensor(f, id);
                using (Answer<FEditFuelCAN>(d => Field<CheckBox>(d, "ChBFilteringByIgnition").Checked = true))
                    Click(f, "CMItemFuelCAN_Click");
                // The ignition filter ticked in the dialog is saved in params as value 1.
                Assert.Contains("name=\"filteringByIgnition\" value=\"1\"", Text("SELECT params FROM SensorsConfig WHERE idSensor = " + sensor.IdSensor.Value));
                AssertAnnounced(id, DeviceType.Teltonika, sensor.IdSensor.Value);
            }
            finally
            {
                Close(f);
            }
        }

        [Fact]
        public void SwimmerFilterKeepsTheSensorsLimitAndSavesTheNewOne()
        {
            // The sensor starts with minSourceValue 5, which the dialog must show and keep.
            int id = AddDevice(mSql, "351000000000268", DeviceType.Teltonika, SensorTypes.Fuel, 3, "<sensor><params><param name=\"minSourceValue\" value=\"5\"/></params></sensor>");
            FListDevices f = OpenList();
            try
            {
                BaseSensor sensor = ShowSensor(f, id);
                decimal shown = 0;
                using (Answer<FEditSwimmerFilter>(d =>
                {
                    object canvas = Field<object>(d, "CanvSwimmerFilter1");
                    // Read inside the tick, before the dialog closes, so it is the value the
                    // dialog loaded from the params.
                    shown = Field<NumericUpDown>(canvas, "NumMinSource").Value;
                    Field<CheckBox>(canvas, "ChBMaxSource").Checked = true;
                    Field<NumericUpDown>(canvas, "NumMaxSource").Value = 900;
                }))
                    Click(f, "CMItemSwimFilter_Click");
                Assert.Equal(5, shown);
                string prms = Text("SELECT params FROM SensorsConfig WHERE idSensor = " + sensor.IdSensor.Value);
                Assert.Contains("name=\"minSourceValue\" value=\"5\"", prms);
                Assert.Contains("name=\"maxSourceValue\" value=\"900\"", prms);
                // measureCntToAvg is never set here, so 16 is the value the dialog saves by
                // default.
                Assert.Contains("name=\"measureCntToAvg\" value=\"16\"", prms);
                AssertAnnounced(id, DeviceType.Teltonika, sensor.IdSensor.Value);
            }
            finally
            {
                Close(f);
            }
        }

        [Fact]
        public void SensorEditedFromTheListIsSavedShownAndAnnounced()
        {
            int id = AddDevice(mSql, "351000000000136", DeviceType.Teltonika, SensorTypes.Fuel, 3, "<sensor><params/></sensor>");
            FListDevices f = OpenList();
            try
            {
                BaseSensor sensor = ShowSensor(f, id);
                using (Answer<FEditSensor>(d => Field<TextBox>(d, "TextBoxSensorName").Text = "Tank left"))
                    Click(f, "CMItemEditSen_Click");
                // The new name reaches both the Sensors table and the list's row 0, column 1.
                Assert.Equal("Tank left", Text("SELECT placeName FROM Sensors WHERE idSensor = " + sensor.IdSensor.Value));
                var table = Field<global::XPTable.Models.Table>(f, "TabXP_Sensors");
                Assert.Equal("Tank left", table.TableModel.Rows[0].Cells[1].Text);
                AssertAnnounced(id, DeviceType.Teltonika, sensor.IdSensor.Value);
            }
            finally
            {
                Close(f);
            }
        }

        [Fact]
        public void SensorDeletedFromTheListIsGoneAndAnnounced()
        {
            int id = AddDevice(mSql, "351000000000144", DeviceType.Teltonika, SensorTypes.Fuel, 3, "<sensor><params/></sensor>");
            FListDevices f = OpenList();
            try
            {
                BaseSensor sensor = ShowSensor(f, id);
                // The confirmation is answered OK (TorlafenMessageBox.NoShow).
                Click(f, "CMItemDelSen_Click");
                Assert.Equal(0, Convert.ToInt32(Scalar(mSql, "SELECT COUNT(*) FROM Sensors WHERE idSensor = " + sensor.IdSensor.Value)));
                // Deleting the device's only sensor also leaves no SensorDeviceR row for the
                // device.
                Assert.Equal(0, Convert.ToInt32(Scalar(mSql, "SELECT COUNT(*) FROM SensorDeviceR WHERE idDevice = " + id)));
                AssertAnnounced(id, DeviceType.Teltonika, sensor.IdSensor.Value, ModTypes.MT_Delete);
            }
            finally
            {
                Close(f);
            }
        }

        [Fact]
        public void BluetoothSensorIsAddedToTheShownDeviceAtItsSlot()
        {
            int id = AddDevice(mSql, "351000000000151", DeviceType.iTek, SensorTypes.Fuel, 3, "<sensor><params/></sensor>");
            SensorType(mSql, SensorTypes.Humidity);
            FListDevices f = OpenList();
            try
            {
                ShowSensor(f, id);
                // For this iTek device the Bluetooth button is enabled once a sensor is shown.
                Assert.True(Field<Control>(f, "BtnAddBluetoothSensor").Enabled);
                using (Answer<Torlafen.Devices.DevicesForms.NewBluetoothSensorForm>(d =>
                {
                    Field<TextBox>(d, "NameText").Text = "Cold room";
                    Field<RadioButton>(d, "SensorNumber3").Checked = true;
                    Field<RadioButton>(d, "HumiditySensor").Checked = true;
                }, "saveCancelLogo1"))
                    Click(f, "BtnAddBluetoothSensor_Click");
                var dev = new BaseDevicesRead();
                dev.Read(id);
                BaseSensor added = Assert.Single(dev.SensorsList, s => s.PlaceName == "Cold room");
                Assert.Equal((int)SensorTypes.Humidity, added.TypeGlobalID.Value);
                // The added sensor is stored at input 233 as an extension, and the SensorNumber3
                // radio becomes devSubIndex 2.
                Assert.Equal(233, added.DevInIndex);
                Assert.Equal(Kinds.Extension, added.Kind);
                Assert.Contains("devSubIndex=\"2\"", added.ConnInfo);
                MSG_CardFileMsgPacket card = Assert.Single(mServer.Of<MSG_CardFileMsgPacket>());
                // An added sensor is announced with MT_None in the card-file packet, not
                // MT_Update.
                Assert.Equal(ModTypes.MT_None, card.ModyfiType);
                Assert.Equal(id, Assert.Single(mServer.Of<MSG_DeviceChangePacket>()).S_IdDevice);
            }
            finally
            {
                Close(f);
            }
        }

        [Fact]
        public void SensorAddedInTheDevicesWizardGetsItsPredefinedInput()
        {
            int id = AddDevice(mSql, "351000000000169", DeviceType.Teltonika2021, SensorTypes.Fuel, 3, "<sensor><params/></sensor>");
            SensorType(mSql, SensorTypes.Ignition);
            FListDevices f = OpenList();
            try
            {
                ShowSensor(f, id);
                // Teltonika 2021 devices get the simple wizard (AddSensor): the type page, then Save.
                AddInWizard(f, SensorTypes.Ignition, "Ignition", (wiz, wizard) =>
                    wiz.GetType().GetMethod("Wizard_FinishButtonClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(wiz, new object[] { wiz, new System.ComponentModel.CancelEventArgs() }));
                var dev = new BaseDevicesRead();
                dev.Read(id);
                BaseSensor added = Assert.Single(dev.SensorsList, x => x.PlaceName == "Ignition");
                Assert.Equal((int)SensorTypes.Ignition, added.TypeGlobalID.Value);
                // The predefined connection (an extension input) is stored as it is.
                Assert.Equal(21, added.DevInIndex);
                Assert.Equal(Kinds.Extension, added.Kind);
                MSG_CardFileMsgPacket card = Assert.Single(mServer.Of<MSG_CardFileMsgPacket>());
                Assert.Equal(ModTypes.MT_None, card.ModyfiType);
                // The device packet carries the Teltonika 2021 type.
                Assert.Equal(DeviceType.Teltonika2021, Assert.Single(mServer.Of<MSG_DeviceChangePacket>()).DevType);
            }
            finally
            {
                Close(f);
            }
        }

        /// <summary>
        /// A type without a predefined input (fuel, on a Teltonika 2021) is not saved from the type
        /// page: its Finish is off there, as its input is chosen on the next page.
        /// </summary>
        [Fact]
        public void SensorOfATypeWithoutAPredefinedInputIsNotSavedFromTheTypePage()
        {
            int id = AddDevice(mSql, "351000000000369", DeviceType.Teltonika2021, SensorTypes.Fuel, 3, "<sensor><params/></sensor>");
            FListDevices f = OpenList();
            try
            {
                ShowSensor(f, id);
                bool finishOn = true;
                AddInWizard(f, SensorTypes.Fuel, "Tank", (wiz, wizard) =>
                {
                    Button finish = Field<Button>(wizard, "finishButton");
                    // Read before the click; PerformClick on a disabled button does nothing, so no
                    // sensor is saved.
                    finishOn = finish.Enabled;
                    finish.PerformClick();
                    // Closed so the wizard's dialog ends and the menu handler returns.
                    wiz.Close();
                });
                Assert.False(finishOn);
                var dev = new BaseDevicesRead();
                dev.Read(id);
                Assert.DoesNotContain(dev.SensorsList, x => x.PlaceName == "Tank");
            }
            finally
            {
                Close(f);
            }
        }

        [Fact]
        public void BinaryCalibrationIsSavedAndAnnounced()
        {
            int id = AddDevice(mSql, "351000000000177", DeviceType.Teltonika2021, SensorTypes.Fuel, 3, "<sensor><params/></sensor>");
            FListDevices f = OpenList();
            try
            {
                BaseSensor sensor = ShowSensor(f, id);
                // Teltonika 2021 sensors get SetCalibration (its other pages: CalibrationJobsTests).
                using (Answer<Torlafen.Devices.Calibration.SetCalibration>(d =>
                {
                    // Index 0 of the calibration type list gives the Binary calibration that the
                    // saved XML is checked for.
                    Field<ComboBox>(d, "CalibrationTypeCombo").SelectedIndex = 0;
                    // The threshold box lives on the canvas the dialog shows for the chosen type,
                    // reached through ActiveCanvas.
                    Field<TextBox>(Field<Control>(d, "ActiveCanvas"), "TBoxThreshold").Text = "12";
                }, "saveCancelLogo1"))
                    Click(f, "CMItemCalibSen_Click");
                var calib = new System.Xml.XmlDocument();
                calib.LoadXml(Text("SELECT calibration FROM SensorsConfig WHERE idSensor = " + sensor.IdSensor.Value));
                // The XPath finds the threshold at any depth under the calibration whose type is
                // Binary.
                Assert.Equal("12", calib.SelectSingleNode("calibrations/calibration[@type='Binary']//threshold/@value").Value);
                MSG_CardFileMsgPacket card = Assert.Single(mServer.Of<MSG_CardFileMsgPacket>());
                // A calibration change is announced under the calibration card, not the sensor
                // card.
                Assert.Equal(CardFiles.ctCalibration, card.CardFileID);
                Assert.Equal(id, Assert.Single(mServer.Of<MSG_DeviceChangePacket>()).S_IdDevice);
            }
            finally
            {
                Close(f);
            }
        }

        /// <summary>Opens the sensor menu as a right click does: true when the item is offered.</summary>
        static bool Offered(FListDevices f, string item)
        {
            // Calling the Opening handler decides which items the menu would offer; Available is
            // read rather than Visible because the menu is never on screen.
            f.GetType().GetMethod("ContextMenuStrip1_Opening", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, new System.ComponentModel.CancelEventArgs() });
            return Field<ToolStripItem>(f, item).Available;
        }

        [Fact]
        public void TemperatureFilterRefusesCrossedLimitsAndSavesValidOnes()
        {
            int id = AddDevice(mSql, "351000000000110", DeviceType.Teltonika, SensorTypes.Temperature, 3, "<sensor><params/></sensor>");
            FListDevices f = OpenList();
            try
            {
                BaseSensor sensor = ShowSensor(f, id);
                Assert.True(Offered(f, "CMItemTempFilter"));
                Exception failed = null;
                // This test uses its own timer because the dialog needs two OK clicks, and an
                // exception inside the tick must reach the test.
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    FEditTempFilter d = Application.OpenForms.OfType<FEditTempFilter>().FirstOrDefault(x => x.Visible);
                    if (d == null)
                        return;
                    timer.Stop();
                    try
                    {
                        Field<CheckBox>(d, "ChBActiveMinFilter").Checked = true;
                        Field<TextBox>(d, "TBoxMinValue").Text = "60";
                        Field<CheckBox>(d, "ChBActiveMaxFilter").Checked = true;
                        Field<TextBox>(d, "TBoxMaxValue").Text = "60";
                        // Crossed limits keep the dialog open.
                        Click(d, "OnOkBtnClick");
                        // Equal limits of 60 and 60 are refused: DialogResult stays None and the
                        // dialog stays open.
                        Assert.Equal(DialogResult.None, d.DialogResult);
                        Field<TextBox>(d, "TBoxMinValue").Text = "-20";
                        // With -20 and 60 the OK is accepted and the dialog closes.
                        Click(d, "OnOkBtnClick");
                    }
                    catch (Exception ex)
                    {
                        // Kept and rethrown after the job returns, so a failed check fails the
                        // test instead of escaping inside the message loop.
                        failed = ex;
                    }
                    finally
                    {
                        // A dialog still open after a failure is closed, which ends the modal loop
                        // so the job returns and the test does not hang.
                        if (d.DialogResult == DialogResult.None)
                            d.Close();
                    }
                };
                using (timer)
                {
                    timer.Start();
                    Click(f, "CMitemTempFilterClick");
                }
                if (failed != null)
                    throw failed;
                string prms = Text("SELECT params FROM SensorsConfig WHERE idSensor = " + sensor.IdSensor.Value);
                Assert.Contains("name=\"minOutputValue\" value=\"-20\"", prms);
                Assert.Contains("name=\"maxOutputValue\" value=\"60\"", prms);
                // Checked before the second round, while the loopback list holds only the first
                // save's announcements.
                AssertAnnounced(id, DeviceType.Teltonika, sensor.IdSensor.Value);
                // Both limits switched off take them out of the sensor's params.
                ShowSensor(f, id);
                using (Answer<FEditTempFilter>(d =>
                {
                    Field<CheckBox>(d, "ChBActiveMinFilter").Checked = false;
                    Field<CheckBox>(d, "ChBActiveMaxFilter").Checked = false;
                }))
                    Click(f, "CMitemTempFilterClick");
                prms = Text("SELECT params FROM SensorsConfig WHERE idSensor = " + sensor.IdSensor.Value);
                Assert.Contains("<params", prms);
                // The params element stays, now with no minOutputValue or maxOutputValue.
                Assert.DoesNotContain("OutputValue", prms);
            }
            finally
            {
                Close(f);
            }
        }

        [Fact]
        public void RfidFilterSwitchedOnKeepsThirtySecondsByDefault()
        {
            int id = AddDevice(mSql, "351000000000318", DeviceType.Teltonika, SensorTypes.RFID, 3, "<sensor><params/></sensor>");
            FListDevices f = OpenList();
            try
            {
                BaseSensor sensor = ShowSensor(f, id);
                Assert.True(Offered(f, "CMItemRFIDFilter"));
                using (Answer<FEditRFIDFilter>(d => Field<CheckBox>(d, "ChBoxFilterActive").Checked = true))
                    Click(f, "CMItemRFIDFilterClick");
                // Only the checkbox is set, so 30 is the keeping period the dialog saves by
                // default.
                Assert.Contains("name=\"keepingDelayPeriod\" value=\"30\"", Text("SELECT params FROM SensorsConfig WHERE idSensor = " + sensor.IdSensor.Value));
                AssertAnnounced(id, DeviceType.Teltonika, sensor.IdSensor.Value);
            }
            finally
            {
                Close(f);
            }
            // Switched off it drops the keeping time and keeps the sensor's other params.
            var off = new BaseSensor { Params = "<sensor><params><param name=\"keepingDelayPeriod\" value=\"45\"/><param name=\"inNegation\" value=\"1\"/></params></sensor>" };
            using (var d = new FEditRFIDFilter(off))
            {
                // Initcontent loads the params into the controls before the checkbox is changed.
                d.Initcontent();
                Field<CheckBox>(d, "ChBoxFilterActive").Checked = false;
                Click(d, "OnOkBtnClick");
                // keepingDelayPeriod is gone and inNegation stays. The string is compared whole,
                // including the " />" spacing of the written XML.
                Assert.Equal("<sensor><params><param name=\"inNegation\" value=\"1\" /></params></sensor>", d.GetXmlParams());
            }
        }

        [Fact]
        public void ProbeCompensationIsSavedInTheSensorsConnectionInfo()
        {
            // A binary sensor at input 16 on a Teltonika device, the case for which the list
            // offers the compensation item.
            int id = AddDevice(mSql, "351000000000128", DeviceType.Teltonika, SensorTypes.Binary, 16, "<sensor><params/></sensor>");
            FListDevices f = OpenList();
            try
            {
                BaseSensor sensor = ShowSensor(f, id);
                // Offered only for a Teltonika binary sensor at input 16.
                Assert.True(Offered(f, "CMItemRCS_Sonda"));
                using (Answer<FEditRCS_SondCompensation>(d =>
                {
                    Field<TextBox>(d, "TBoxComp").Text = "2";
                    Field<TextBox>(d, "TBoxOffset").Text = "-3";
                }))
                    Click(f, "CMItemRCS_Sonda_Click");
                // The compensation is kept in the sensor's connection info in SensorDeviceR, not
                // in its params, beside the unchanged devInIndex.
                string conn = Text("SELECT connInfo FROM SensorDeviceR WHERE idSensor = " + sensor.IdSensor.Value);
                Assert.Contains("devInIndex=\"16\"", conn);
                Assert.Contains("compensationCoefficient=\"2\"", conn);
                Assert.Contains("compensationOffset=\"-3\"", conn);
                AssertAnnounced(id, DeviceType.Teltonika, sensor.IdSensor.Value);
            }
            finally
            {
                Close(f);
            }
        }
    }
}
