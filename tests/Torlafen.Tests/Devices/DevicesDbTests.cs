/*
 * Exercises the device module's save, read, edit and delete code against a SQL Server database
 * shared by every class in the "SqlServer" collection. xUnit builds a new instance for each test,
 * so the constructor resets the global state the code under test reads: AGS's connection string,
 * the Polish localizer and the message-box switch. Dispose undoes that state and closes pooled
 * connections. Scalar and Text check what was written by querying over their own connections.
 * Tests start from AddDevice with a different serial each, and reach private controls and handlers
 * of the forms through reflection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Devices;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;

namespace Torlafen.Tests.Devices
{
    /// <summary>
    /// The Devices module's device and sensor cards against the SQL stand-in loaded with db/: the
    /// program's state after login (AGS's SQL connection string, the localizer), message boxes
    /// answered OK as TorlafenMessageBox.NoShow does.
    /// </summary>
    [Collection("SqlServer")]
    public class DevicesDbTests : IDisposable
    {
        /// <summary>
        /// Used only for the connection string of the helper queries; the code under test connects
        /// through AGS.SqlConnMgr.
        /// </summary>
        readonly SqlServerFixture mSql;

        public DevicesDbTests(SqlServerFixture sql)
        {
            mSql = sql;
            // Save and read classes take their connection from AGS.SqlConnMgr, so this must be set
            // before any of them runs.
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            // Message texts come from LC.Localizer; the last test compares the shown message with
            // its entries.
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            // A refused save shows a message box; with NoShow set it returns OK at once instead of
            // blocking the test.
            TorlafenMessageBox.NoShow = true;
        }

        public void Dispose()
        {
            // Reset so a later test that expects real dialogs isn't silenced by this class.
            TorlafenMessageBox.NoShow = false;
            AGS.SqlConnMgr.CloseAll();
        }

        /// <summary>
        /// Opens a fresh connection for each call, so the check doesn't share a transaction or
        /// pooled connection with the code under test. A null result becomes 0 through
        /// Convert.ToInt32, but a DBNull throws. Inserts append "; SELECT 1" so this method has a
        /// value to return.
        /// </summary>
        int Scalar(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return Convert.ToInt32(new SqlCommand(sql, c).ExecuteScalar());
            }
        }

        /// <summary>
        /// Returns the first column of the first row as text, for columns that aren't numbers.
        /// </summary>
        string Text(string sql)
        {
            using (var c = new SqlConnection(mSql.ConnectionString()))
            {
                c.Open();
                return Convert.ToString(new SqlCommand(sql, c).ExecuteScalar());
            }
        }

        /// <summary>A device with one fuel sensor, saved as the device exchange saves it.</summary>
        int AddDevice(string serial)
        {
            // The database is shared, so the fuel sensor type is inserted only on the first call
            // that finds it absent.
            if (Scalar("SELECT COUNT(*) FROM SensorTypes WHERE globalID = " + (int)SensorTypes.Fuel) == 0)
                Scalar("INSERT INTO SensorTypes (name, globalID) VALUES ('Fuel', " + (int)SensorTypes.Fuel + "); SELECT 1");
            var dev = new BaseDevicesSave();
            dev.SerialNR = serial;
            dev.GlobalTypeID = (int)DeviceType.Teltonika;
            dev.Subtype = 2;
            dev.SensorsList.Add(new BaseSensor
            {
                PlaceName = "Tank",
                TypeGlobalID = (int)SensorTypes.Fuel,
                ConnInfo = "<connInfo/>",
                Params = "<sensor><params/></sensor>",
                Calibration = "<calibration/>"
            });
            // Returns the new idDevice, or SqlStmt.NullInt when the database refuses the device,
            // as the first test shows for a repeated serial.
            return dev.Save();
        }

        [Fact]
        public void DeviceIsAddedWithItsSensorsAndAnExistingSerialIsRefused()
        {
            int id = AddDevice("351000000000011");
            Assert.NotEqual(SqlStmt.NullInt, id);

            var read = new BaseDevicesRead();
            Assert.True(read.Read(id));
            Assert.Equal("351000000000011", read.SerialNR);
            Assert.Equal(DeviceType.Teltonika, (DeviceType)read.GlobalTypeID.Value);
            Assert.Equal(2, read.Subtype.Value);
            // A device saved this way is stored inactive.
            Assert.False(read.IsActive.Value);
            Assert.Single(read.SensorsList);
            Assert.Equal("Tank", read.SensorsList[0].PlaceName);
            Assert.Equal((int)SensorTypes.Fuel, read.SensorsList[0].TypeGlobalID.Value);

            // Saving the same serial again gives SqlStmt.NullInt, and the count below shows no
            // second row appeared.
            Assert.Equal(SqlStmt.NullInt, AddDevice("351000000000011"));
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM Device WHERE serialNr = '351000000000011'"));
        }

        [Fact]
        public void ASensorOfATypeTheDatabaseDoesNotKnowIsNotSaved()
        {
            int id = AddDevice("351000000000037");
            // addSensor inserts no sensor for the type, so it has no new id to link to the device.
            var sensor = new BaseSensorSave { PlaceName = "Tank 2", TypeGlobalID = 987654, ConnInfo = "<connInfo/>", Params = "<sensor><params/></sensor>", Calibration = "<calibration/>" };
            // Type 987654 has no SensorTypes row, so the save returns SqlStmt.NullInt.
            Assert.Equal(SqlStmt.NullInt, sensor.Save(id));
            // One link remains: the fuel sensor AddDevice saved, not the refused one.
            Assert.Equal(1, Scalar("SELECT COUNT(*) FROM SensorDeviceR WHERE idDevice = " + id));
        }

        [Fact]
        public void EditSavesThePhoneAndRefusesSmsResetWithoutNumber()
        {
            int id = AddDevice("351000000000029");
            var dev = new BaseDevicesRead();
            dev.Read(id);
            using (var f = new FModDevice(dev))
            {
                // The form's controls and ClickSave are private, so they are reached by reflection
                // with the same flags for each.
                var phone = (TextBox)typeof(FModDevice).GetField("TBoxPhone", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                var reset = (CheckBox)typeof(FModDevice).GetField("ChBActiveReset", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                MethodInfo save = typeof(FModDevice).GetMethod("ClickSave", BindingFlags.Instance | BindingFlags.NonPublic);

                // Whitespace only, with the reset box checked: the save must be refused and
                // isActivePhone left at 0.
                phone.Text = "  ";
                reset.Checked = true;
                save.Invoke(f, new object[] { f, EventArgs.Empty });
                Assert.Equal(0, Scalar("SELECT isActivePhone FROM Device WHERE idDevice = " + id));

                // The reset box is still checked from the first attempt; with a number the save
                // goes through and closes the dialog with OK.
                phone.Text = "600100200";
                save.Invoke(f, new object[] { f, EventArgs.Empty });
                Assert.Equal(DialogResult.OK, f.DialogResult);
            }
            // Read after the form is disposed, from the database, to show the values were written
            // and not just held in the form.
            Assert.Equal(1, Scalar("SELECT isActivePhone FROM Device WHERE idDevice = " + id));
            Assert.Equal("600100200", Text("SELECT phone FROM Device WHERE idDevice = " + id));
        }

        [Fact]
        public void MemoryCardStatusListsTheChosenStates()
        {
            // Two files with status 2 and 3; the first has progress 50, which the list shows as
            // "50%".
            Scalar("INSERT INTO MMCProcessInfo (fileName, fileSize, senderLogin, processingProgress, status) VALUES ('ok.mmc', 4224, 'serwis', 50, 2); SELECT 1");
            Scalar("INSERT INTO MMCProcessInfo (fileName, fileSize, senderLogin, processingProgress, status) VALUES ('fail.mmc', 4224, 'serwis', 10, 3); SELECT 1");
            // Opened as the client opens a module's window (MainForm.RunFromFormInfo).
            FormInfo info = MInf.ModInfo.Forms.Find(i => i.UniqName == "FMMCStatus");
            bool isNew;
            using (var f = (FMMCStatus)MInf.ModInfo.FormFactory(info, out isNew))
            {
                // No window of this kind may be open yet, or the factory would hand back the
                // existing one.
                Assert.True(isNew);
                Func<string, object> field = n => typeof(FMMCStatus).GetField(n, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                f.Show();
                // Lets the handlers queued by Show run so the list is filled before it is read.
                Application.DoEvents();
                var list = (ListView)field("LvMMCFiles");
                Assert.Equal(2, list.Items.Count);
                Assert.Equal("ok.mmc", list.Items[0].Text);
                Assert.Equal("50%", list.Items[0].SubItems[4].Text);
                // The row's image index follows its processing status.
                Assert.Equal((int)MMCProcessingStatus.EndOK, list.Items[0].ImageIndex);

                ((CheckBox)field("ChbEndOk")).Checked = false;
                // Unchecking "end OK" and pressing Show reloads the list, leaving only the failed
                // file.
                typeof(FMMCStatus).GetMethod("OnBtnShowClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
                Assert.Single(list.Items);
                Assert.Equal("fail.mmc", list.Items[0].Text);
                f.Close();
            }
            // Closing the window removes it from the module's record of created forms.
            Assert.False(MInf.ModInfo.FormIsCreated(info));
        }

        [Fact]
        public void CompoundSensorIsAddedWithItsLinksAndDeleted()
        {
            int id = AddDevice("351000000000078");
            var dev = new BaseDevicesRead();
            dev.Read(id);
            var sensor = new BaseSensorSave
            {
                PlaceName = "Tanks",
                TypeGlobalID = (int)SensorTypes.Fuel,
                ConnInfo = "<connInfo/>",
                Params = "<sensor><params/></sensor>",
                Calibration = "<calibration/>"
            };
            // The device's existing fuel sensor becomes the primary sensor of the new compound
            // one.
            sensor.CompoundSensors.Add(dev.SensorsList[0]);
            int idSensor = sensor.Save(id);
            Assert.NotEqual(SqlStmt.NullInt, idSensor);
            // The link row points from the new sensor to the primary one, and the next line checks
            // the new sensor is tied to the device.
            Assert.Equal(dev.SensorsList[0].IdSensor.Value, Scalar("SELECT idPrimarySensors FROM CompoundSensors WHERE idSensor = " + idSensor));
            Assert.Equal(id, Scalar("SELECT idDevice FROM SensorDeviceR WHERE idSensor = " + idSensor));

            // Deleting the compound sensor removes its Sensors row and its CompoundSensors links;
            // the primary sensor stays on the device.
            Assert.True(BaseSensor.DelSensor(idSensor));
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM Sensors WHERE idSensor = " + idSensor));
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM CompoundSensors WHERE idSensor = " + idSensor));
            var after = new BaseDevicesRead();
            after.Read(id);
            Assert.Single(after.SensorsList);
        }

        [Fact]
        public void ParameterIsConnectedToTheSensorEditedArchivedAndDeleted()
        {
            int id = AddDevice("351000000000086");
            var dev = new BaseDevicesRead();
            dev.Read(id);
            BaseSensor sensor = dev.SensorsList[0];
            Scalar("INSERT INTO Parameters (name, idParamType, idMeasureObject) VALUES ('Fuel', 1, 1); SELECT 1");
            // MAX(idParameter) is taken as the row just inserted.
            int idParam = Scalar("SELECT MAX(idParameter) FROM Parameters");

            Assert.True(BaseParameter.ModSensorConnectParam(sensor.IdSensor, idParam));
            // Renames the parameter and changes its second argument from 1 to 2 before the
            // sensor's linked parameters are read back.
            Assert.True(BaseParameter.ModParam(idParam, 2, System.Data.SqlTypes.SqlInt32.Null, "Tank level"));
            Assert.True(sensor.LoadLinkedParameters());
            Assert.Equal("Tank level", Assert.Single(sensor.ParamList).ParamName);

            // Once archived, the parameter no longer appears among the sensor's linked parameters.
            Assert.True(BaseParameter.ModParamArch(idParam, 1));
            // A new BaseSensor with the same id is used so the list comes from the database and
            // not from the earlier load.
            var again = new BaseSensor { IdSensor = sensor.IdSensor };
            Assert.True(again.LoadLinkedParameters());
            Assert.Empty(again.ParamList);

            Assert.True(BaseParameter.DelParam(idParam));
            Assert.Equal(0, Scalar("SELECT COUNT(*) FROM Parameters WHERE idParameter = " + idParam));
        }

        [Fact]
        public void SensorIsRenamed()
        {
            int id = AddDevice("351000000000060");
            var dev = new BaseDevicesRead();
            dev.Read(id);
            BaseSensor sensor = dev.SensorsList[0];
            using (var f = new FEditSensor(sensor))
            {
                // Fills the form's fields from the sensor; without it the OK handler would save an
                // empty form.
                f.InitContent();
                var name = (TextBox)typeof(FEditSensor).GetField("TextBoxSensorName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                name.Text = "Tank 2";
                typeof(FEditSensor).GetMethod("okCancelLogo1_ClickOk", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { f, EventArgs.Empty });
                Assert.Equal(DialogResult.OK, f.DialogResult);
            }
            Assert.Equal("Tank 2", Text("SELECT placeName FROM Sensors WHERE idSensor = " + sensor.IdSensor.Value));
        }

        [Fact]
        public void AVehicleSaveTheDatabaseRefusesShowsTheServersErrorAndNotATakenEvidenceNumber()
        {
            // SCOPE_IDENTITY returns numeric, so it is cast to INT for Scalar.
            int mo = Scalar("INSERT INTO MeasureObjects (name, type, idOwner) VALUES ('KR 2020', 1, 1); SELECT CAST(SCOPE_IDENTITY() AS INT)");
            Scalar("INSERT INTO MOVehicles (idMeasureObject, globalID) VALUES (" + mo + ", 'E2020'); SELECT 1");
            // A constraint of the database, not a unique key, refuses every change of the vehicle.
            Scalar("CREATE TRIGGER vehRefused ON MOVehicles AFTER UPDATE AS INSERT INTO VehicleOperators (idVehicle, idUser) VALUES (NULL, NULL); SELECT 1");
            var asked = new List<string>();
            // A Windows Forms timer ticks on the UI thread, which the modal message box's own loop
            // keeps pumping. Every 100 ms it records the text of each open, unanswered FormMessage
            // and closes it with OK.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (FormMessage m in Application.OpenForms.OfType<FormMessage>().Where(x => x.Visible && x.DialogResult == DialogResult.None).ToList())
                {
                    asked.Add(m.LabelMessage.Text);
                    m.DialogResult = DialogResult.OK;
                }
            };
            // Real message boxes are needed here so the timer can read the shown text.
            TorlafenMessageBox.NoShow = false;
            timer.Start();
            try
            {
                // As FEditCars saves the vehicle its editor shows.
                var dat = new BaseVehiclesEdit { IdMeasureObject = mo, UniqName = "KR 2020", IdOwner = 1, GlobalID = "E2020" };
                Assert.Equal(SqlStmt.NullInt, dat.Save());
            }
            finally
            {
                timer.Dispose();
                TorlafenMessageBox.NoShow = true;
                Scalar("DROP TRIGGER [vehRefused_UPDATE]; SELECT 1");
            }
            // Exactly one message must have been shown.
            string shown = Assert.Single(asked);
            Assert.DoesNotContain(LC.Localizer["Messages.DbGlobalIDExistError"], shown);
            // The save-error text is shown, and the check above rules out the text about a taken
            // evidence number.
            Assert.Contains(LC.Localizer["Messages.DbSaveError"], shown);
        }
    }
}
