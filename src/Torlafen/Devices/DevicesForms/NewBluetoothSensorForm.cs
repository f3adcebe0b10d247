/*
 * Lets the user add one sensor to a device by entering a name and picking one number button and
 * one type button. Initialize puts an int in each number button's Tag and a type/sub-index pair in
 * each type button's Tag. The two CheckedChanged handlers copy those Tags into CurrentSensorNumber
 * and CurrentSensorType. On save, AddSensor turns them into a BaseSensorSave stored under
 * DeviceId.
 */
using System;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using LC = Torlafen.LangTools.LC;

namespace Torlafen.Devices.DevicesForms
{
    public partial class NewBluetoothSensorForm : Form, ILocalizable
    {
        /// <summary>
        /// Pairs the sensor type stored with the sensor and the sub-index written into its
        /// connection info; two buttons can share a Type and differ only in SubIndex.
        /// </summary>
        private class BluetoothSensorType
        {
            public SensorTypes Type;
            public int SubIndex;
            public BluetoothSensorType(SensorTypes type, int subIndex)
            {
                Type = type;
                SubIndex = subIndex;
            }
        }
        /// <summary>
        /// Passed to Save as the owning device; nothing in the form assigns it, so the caller sets
        /// it before the user saves.
        /// </summary>
        public int DeviceId { get; set; }
        /// <summary>
        /// Stays -1 until a number button is checked, which the save handler treats as no
        /// selection.
        /// </summary>
        private int CurrentSensorNumber = UnknowSensorNumber;
        private const int UnknowSensorNumber = -1;
        /// <summary>
        /// Offset for the device input index: button 1 maps to 231, button 8 to 238.
        /// </summary>
        private const int FirstSensorNumber = 231;
        private BluetoothSensorType CurrentSensorType;

        public NewBluetoothSensorForm()
        {
            InitializeComponent();
            // Localize runs after InitializeComponent so it overwrites the designer texts;
            // Initialize sets the Tags the change handlers rely on.
            Localize();
            Initialize();
        }

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["Devices.AddBluetoothSensor"];
                NameLabel.Text = LC.Localizer["Devices.LabelSenName"];
                SensorNumberLabel.Text = LC.Localizer["Devices.LabelSensorNumber"];
                SensorTypeLabel.Text = LC.Localizer["Devices.LabelSensorType"];
            }
        }

        private void Initialize()
        {
            foreach (Control ctrl in SensorNumbersPanel.Controls)
            {
                int t;
                // Tag becomes the digit shown on the button, e.g. text "3" gives 3; a control with
                // non-numeric text keeps a null Tag and is ignored.
                if (ctrl is RadioButton && int.TryParse(ctrl.Text, out t))
                    ctrl.Tag = t;
            }
            TemperatureSensor.Tag = new BluetoothSensorType(SensorTypes.Temperature, 1);
            HumiditySensor.Tag = new BluetoothSensorType(SensorTypes.Humidity, 2);
            SignalLevelSensor.Tag = new BluetoothSensorType(SensorTypes.PowerSupplyVoltage, 3);
            BateryStateSensor.Tag = new BluetoothSensorType(SensorTypes.PowerSupplyVoltage, 4);
            DinCounterSensor.Tag = new BluetoothSensorType(SensorTypes.InDigCount, 5);
            DinStateChangeLostSensor.Tag = new BluetoothSensorType(SensorTypes.InDigSource, 6);
            DinStateSensor.Tag = new BluetoothSensorType(SensorTypes.InDigSource, 7);
        }

        private void saveCancelLogo1_ClickSave(object sender, EventArgs e)
        {
            var name = NameText.Text.Trim();
            if (string.IsNullOrEmpty(name))
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenName"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                // Setting DialogResult to None keeps a modally shown form open so the user can
                // correct the entry; the next checks do the same.
                DialogResult = DialogResult.None;
                return;
            }
            if (CurrentSensorNumber == UnknowSensorNumber)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenIn"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                DialogResult = DialogResult.None;
                return;
            }
            if (CurrentSensorType == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenType"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
                DialogResult = DialogResult.None;
                return;
            }
            // A failed save shows no message from this form and leaves it open.
            if (!AddSensor(name, CurrentSensorNumber, CurrentSensorType))
            {
                DialogResult = DialogResult.None;
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void SensorNumberChanged(object sender, EventArgs e)
        {
            if (sender is RadioButton)
            {
                var radio = (RadioButton)sender;
                if (radio.Tag != null && radio.Tag is int)
                    CurrentSensorNumber = (int)radio.Tag;
            }
        }

        private void SensorTypeChanged(object sender, EventArgs e)
        {
            if (sender is RadioButton)
            {
                var radio = (RadioButton)sender;
                if (radio.Tag != null && radio.Tag is BluetoothSensorType)
                    CurrentSensorType = (BluetoothSensorType)radio.Tag;
            }
        }

        private bool AddSensor(string sensorName, int number, BluetoothSensorType type)
        {
            BaseSensorSave sensor = new BaseSensorSave();
            // Maps the 1-based button number onto the device input index, e.g. number 3 gives 231
            // + 3 - 1 = 233.
            sensor.DevInIndex = FirstSensorNumber + number - 1;
            sensor.Kind = Kinds.Extension;
            sensor.PlaceName = sensorName;
            sensor.TypeGlobalID = (int)type.Type;
            sensor.ConnInfo = XmlConnInfo.CreateConnectionInfoXml(sensor.Kind, sensor.DevInIndex, type.SubIndex).XmlToString();

            var result = sensor.Save(DeviceId);
            // Any result above zero counts as success; zero or negative keeps the form open.
            return result > 0;
        }
    }
}
