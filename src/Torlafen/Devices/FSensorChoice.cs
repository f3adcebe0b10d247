/*
 * Lets the user pick one sensor of a device from a tree list and hands it back through SelSensor.
 * The device, the sensors already in use and two filter flags come either from the four-argument
 * constructor or from the write-only properties. They must be set before the form loads, because
 * the Load handler fills the list from them once. When no device is set, the list is not filled at
 * all. OK or a double-click on a node confirms the choice.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.Devices;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Devices
{
    public partial class FSensorChoice : Torlafen.BaseForms.CFBaseForm, ILocalizable
    {
        private BaseDevices mDevice;
        private List<BaseSensor> mUsedSensors;
        private bool mOnlyBinarySensors;
        private bool mAllNotUsedSensors;
        
        public FSensorChoice()
        {
            InitializeComponent();
            Localize();
        }

        public FSensorChoice(BaseDevices device, List<BaseSensor> usedSensors, bool onlyBinarySensors,bool allNotUsedSensors)
        {
            InitializeComponent();
            Localize();
            mDevice = device;
            mUsedSensors = usedSensors;
            mOnlyBinarySensors = onlyBinarySensors;
            mAllNotUsedSensors = allNotUsedSensors;
        }
        public void Localize()
        {
            Text = LC.Localizer["Devices.SensorChoice"];
        }

        private void FSensorChoice_Load(object sender, EventArgs e)
        {
            // IdDevice.Value is read only after this null check on the device.
            if (mDevice != null)
                SensorsList.RefreshSensorsSpecial(mDevice.IdDevice.Value, mUsedSensors, mOnlyBinarySensors,mAllNotUsedSensors);
        }

        /// <summary>
        /// OK is accepted even with no node selected, and in that case SelSensor returns null.
        /// </summary>
        private void okCancelLogo1_ClickOk(object sender, EventArgs e)
        {
            if (CorrectSensorCompType())
            {
                DialogResult = DialogResult.OK;
                return;
            }
            else
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MsgErrSenCompType"], LC.Localizer["Messages.Error"],
                MessageBoxButtons.OK, MessageBoxIconA.Error);
                // None keeps the modal dialog open after the error message.
                DialogResult = DialogResult.None;
            }
        }

        private bool CorrectSensorCompType()
        {
            return true;
        }

        private void SensorsList_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (SensorsList.SelectedNode != null)
            {
                // Reuses the OK path; the handler ignores its sender and event arguments, so null
                // is passed for both.
                okCancelLogo1_ClickOk(null, null);
            }
        }

        public BaseSensor SelSensor
        {
            get
            {
                // Returns null both when nothing is selected and when the selected node's Tag is
                // not a BaseSensor.
                if (SensorsList.SelectedNode != null)
                    return SensorsList.SelectedNode.Tag as BaseSensor;
                else
                    return null;
            }
        }

        /// <summary>
        /// These setters only store values for the Load handler, so setting them after the form has
        /// loaded does not refill the list.
        /// </summary>
        public BaseDevices Device
        {
            set { mDevice = value; }
        }

        public List<BaseSensor> UsedSensors
        {
            set { mUsedSensors = value; }
        }

        public bool OnlyBinarySensors
        {
            set { mOnlyBinarySensors = value; }
        }

        public bool AllNotUsedSensors
        {
            set { mAllNotUsedSensors = value; }
        }
    }
}
