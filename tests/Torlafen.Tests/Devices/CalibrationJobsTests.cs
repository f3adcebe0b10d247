using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Shared.Communication3;
using Torlafen.DataTypes;
using Torlafen.Devices;
using Torlafen.Devices.Calibration;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Tests.Kernel;
using Torlafen.Tests.SqlServer;
using Xunit;
using static Torlafen.Tests.Devices.SensorJobsTests;

namespace Torlafen.Tests.Devices
{
    using CardFiles = Torlafen.DataTypes.CardFiles;

    /// <summary>
    /// The calibration pages of SetCalibration (Teltonika 2021 sensors, opened from the device
    /// list's menu): the linear page with the TeeChart canvas and the multiplier/offset page,
    /// filled as the user fills them and saved with the dialog's Save button.
    /// </summary>
    [Collection("SqlServer")]
    public class CalibrationJobsTests : IDisposable
    {
        readonly SqlServerFixture mSql;
        readonly AppServerLoopback mServer = new AppServerLoopback();

        public CalibrationJobsTests(SqlServerFixture sql)
        {
            mSql = sql;
            AGS.SqlConnMgr.ConnectionString = sql.ConnectionString();
            LC.Localizer = new TorlafenLocalizer(Path.Combine(RepoFiles.ClientDir, "lng"), "Polish");
            TorlafenMessageBox.NoShow = true;
            mServer.Connect();
        }

        public void Dispose()
        {
            mServer.Dispose();
            TorlafenMessageBox.NoShow = false;
            AGS.SqlConnMgr.CloseAll();
        }

        /// <summary>Opens SetCalibration for the device's sensor, fills the chosen page and saves.</summary>
        XmlNode Calibrate(string serial, int page, Action<Control> fill)
        {
            int id = AddDevice(mSql, serial, DeviceType.Teltonika2021, SensorTypes.Fuel, 3, "<sensor><params/></sensor>");
            FListDevices f = OpenList();
            try
            {
                BaseSensor sensor = ShowSensor(f, id);
                Exception failed = null;
                using (Answer<SetCalibration>(d =>
                {
                    try
                    {
                        Field<ComboBox>(d, "CalibrationTypeCombo").SelectedIndex = page;
                        fill(Field<Control>(d, "ActiveCanvas"));
                    }
                    catch (Exception ex)
                    {
                        failed = ex;
                        d.Close();
                    }
                }, "saveCancelLogo1"))
                    Click(f, "CMItemCalibSen_Click");
                if (failed != null)
                    throw failed;
                var calib = new XmlDocument();
                calib.LoadXml(Convert.ToString(Scalar(mSql, "SELECT calibration FROM SensorsConfig WHERE idSensor = " + sensor.IdSensor.Value)));
                MSG_CardFileMsgPacket card = Assert.Single(mServer.Of<MSG_CardFileMsgPacket>());
                Assert.Equal(CardFiles.ctCalibration, card.CardFileID);
                Assert.Equal(id, Assert.Single(mServer.Of<MSG_DeviceChangePacket>()).S_IdDevice);
                return Assert.Single(calib.SelectNodes("calibrations/calibration").Cast<XmlNode>());
            }
            finally
            {
                Close(f);
            }
        }

        /// <summary>Types the text into the grid's cell as the user does.</summary>
        static void Type(DataGridView grid, int row, int col, string text)
        {
            grid.CurrentCell = grid.Rows[row].Cells[col];
            Assert.True(grid.BeginEdit(false));
            grid.EditingControl.Text = text;
            Assert.True(grid.EndEdit());
        }

        [Fact]
        public void LinearCalibrationEnteredInTheGridIsSaved()
        {
            XmlNode node = Calibrate("351000000000185", 2, canvas =>
            {
                Assert.IsType<CanvCalibLinearOnlineTeeChatr>(canvas);
                var grid = Field<DataGridView>(canvas, "GridCalibLin");
                // Each row's output first: Mono's grid raises CellEndEdit on its new row before
                // the typed value is in the cell, so the input is typed in the row made by then.
                Type(grid, 0, 1, "0");
                Type(grid, 0, 0, "100");
                Type(grid, 1, 1, "60");
                Type(grid, 1, 0, "900");
            });
            // The type is written as the enum names it (see the report: not read back as linear).
            Assert.Equal(CalibrationType.Linear.ToString(), node.Attributes["type"].Value);
            XmlNode[] points = node.SelectNodes("points/point").Cast<XmlNode>().ToArray();
            Assert.Equal(new[] { "100", "900" }, points.Select(p => p.Attributes["in"].Value));
            Assert.Equal(new[] { "0", "60" }, points.Select(p => p.Attributes["out"].Value));
            Assert.Equal("False", node.SelectSingleNode("points/@used").Value);
        }

        /// <summary>
        /// The old dialog (FCalibrations) of a GoSafe fuel sensor, made as the device list's
        /// ShowOldCalibrationDialog makes it (the list can't show this sensor: see SensorJobsTests):
        /// the fuel page offers multiplier/offset first and linear; linear is chosen, its points
        /// typed in the TeeChart canvas and saved; opened again, the page shows the saved method.
        /// </summary>
        [Fact]
        public void OldDialogSavesALinearCalibrationChosenForTheFuelPage()
        {
            int id = AddDevice(mSql, "351000000000219", DeviceType.GoSafe, SensorTypes.UniversalFuel, 3, "<sensor><params/></sensor>", "Ext");
            var dev = new BaseDevicesRead();
            dev.Read(id);
            BaseSensor sensor = dev.SensorsList[0];
            var key = new CalibKey((DeviceType)dev.GlobalTypeID.Value, (SensorTypes)sensor.TypeGlobalID.Value, sensor.Kind);
            Func<FCalibrations, Control> page = d => Field<DevComponents.DotNetBar.TabControl>(d, "CalibPages").SelectedTab.AttachedControl;

            using (var d = new FCalibrations(key, sensor, dev.SerialNR))
            {
                Exception failed = null;
                using (Answer<FCalibrations>(x =>
                {
                    try
                    {
                        Control p = page(x);
                        Assert.Single(p.Controls.OfType<CanvCalibMultiplerOffset>());
                        var choice = Field<ComboBox>(Assert.Single(p.Controls.OfType<CanvCalibTypeChoice>()), "CBoxCalibType");
                        Assert.Equal(new[] { CalibrationType.MultiplerOffset, CalibrationType.Linear }, choice.Items.Cast<CalibTypNameItem>().Select(i => i.CalibTyp).ToArray());
                        choice.SelectedIndex = 1;
                        var grid = Field<DataGridView>(Assert.Single(p.Controls.OfType<CanvCalibLinearOnlineTeeChatr>()), "GridCalibLin");
                        Type(grid, 0, 1, "0");
                        Type(grid, 0, 0, "100");
                        Type(grid, 1, 1, "80");
                        Type(grid, 1, 0, "1000");
                    }
                    catch (Exception ex)
                    {
                        failed = ex;
                        x.Close();
                    }
                }, "saveCancelLogo1"))
                    d.ShowDialog();
                if (failed != null)
                    throw failed;
                Assert.Equal(DialogResult.OK, d.DialogResult);
            }

            var calib = new XmlDocument();
            calib.LoadXml(Convert.ToString(Scalar(mSql, "SELECT calibration FROM SensorsConfig WHERE idSensor = " + sensor.IdSensor.Value)));
            XmlNode node = Assert.Single(calib.SelectNodes("calibrations/calibration").Cast<XmlNode>());
            Assert.Equal(ParamTypes.Fuel.ToString(), node.Attributes["paramType"].Value);
            Assert.Equal(new[] { "100", "1000" }, node.SelectNodes("points/point/@in").Cast<XmlNode>().Select(a => a.Value));
            Assert.Equal(new[] { "0", "80" }, node.SelectNodes("points/point/@out").Cast<XmlNode>().Select(a => a.Value));

            // Opened again from the stored calibration, the page shows the linear canvas.
            var read = new BaseSensorRead();
            read.Read(sensor.IdSensor.Value);
            sensor.Calibration = read.Calibration;
            using (var d = new FCalibrations(key, sensor, dev.SerialNR))
                Assert.Single(page(d).Controls.OfType<CanvCalibLinearOnlineTeeChatr>());
        }

        [Fact]
        public void MultiplierOffsetCalibrationIsSaved()
        {
            XmlNode node = Calibrate("351000000000193", 1, canvas =>
            {
                Assert.IsType<CanvCalibMultiplerOffset>(canvas);
                // Numbers as the program writes them (AGS.Nfi, Polish).
                Field<TextBox>(canvas, "TBoxMultipler").Text = "0,5";
                Field<TextBox>(canvas, "TBoxOffset").Text = "-2";
            });
            Assert.Equal(CalibrationType.MlOffset.ToString(), node.Attributes["type"].Value);
            Assert.Equal("0,5", node.SelectSingleNode("data/multipler/@value").Value);
            Assert.Equal("-2", node.SelectSingleNode("data/offset/@value").Value);
        }

        /// <summary>
        /// A stored multiplier/offset calibration, opened again and saved without an edit, stays
        /// one entry: filling the page's boxes from it is no change.
        /// </summary>
        [Fact]
        public void MultiplierOffsetCalibrationSavedAgainUneditedAddsNoEntry()
        {
            int id = AddDevice(mSql, "351000000000351", DeviceType.Teltonika2021, SensorTypes.Fuel, 3, "<sensor><params/></sensor>");
            FListDevices f = OpenList();
            try
            {
                BaseSensor sensor = ShowSensor(f, id);
                using (Answer<SetCalibration>(d =>
                {
                    Field<ComboBox>(d, "CalibrationTypeCombo").SelectedIndex = 1;
                    Field<TextBox>(Field<Control>(d, "ActiveCanvas"), "TBoxMultipler").Text = "2";
                    Field<TextBox>(Field<Control>(d, "ActiveCanvas"), "TBoxOffset").Text = "-2";
                }, "saveCancelLogo1"))
                    Click(f, "CMItemCalibSen_Click");
                ShowSensor(f, id);
                using (Answer<SetCalibration>(d => Field<ComboBox>(d, "CalibrationTypeCombo").SelectedIndex = 1, "saveCancelLogo1"))
                    Click(f, "CMItemCalibSen_Click");

                var calib = new XmlDocument();
                calib.LoadXml(Convert.ToString(Scalar(mSql, "SELECT calibration FROM SensorsConfig WHERE idSensor = " + sensor.IdSensor.Value)));
                XmlNode data = Assert.Single(calib.SelectNodes("calibrations/calibration/data").Cast<XmlNode>());
                Assert.Equal("2", data.SelectSingleNode("multipler/@value").Value);
            }
            finally
            {
                Close(f);
            }
        }
    }
}
