/*
 * Formats a removable memory card for a vehicle device from a dialog. The constructor builds the
 * controls and localizes them, then InitDialog creates the MemoryCardManager and fills the drive
 * list, the list of known EyeTek and RPK devices and the interval choices. The Format button runs
 * CheckData, then a Yes/No confirmation, then FormatDisk. FormatDisk takes the serial number and
 * device type either from the selected vehicle or from the typed text, and calls the matching
 * format method. The plugin, notification and communication members return fixed values or null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using FentaTo.Log;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Kernel;
using Torlafen.MMCModule;
using Torlafen.DataTypes;

namespace Torlafen.Devices
{
    /// <summary>
    /// Class used to format memory cards in PC
    /// </summary>
    public partial class FMMCCardFormat : Form, ILocalizable, Plugins.IFormPlugin, Plugins.IContentNotify, Plugins.IFormCommunication
    {
        /// <summary>
        /// Static, so every instance of the dialog shares one value, and the Info property reads
        /// and writes it.
        /// </summary>
        private static Plugins.FormInfo mFormInfo = null;
#region Private 

        /// <summary>
        /// Created in InitDialog; RefreshDrivers, CheckData and FormatDisk all call it, so
        /// InitDialog has to run before any of them.
        /// </summary>
        private MemoryCardManager mCardMngr;

#region Create/Release
        /// <summary>
        /// Constructor
        /// </summary>
        public FMMCCardFormat()
        {
            // Controls must exist before Localize writes their texts and before InitDialog fills
            // their lists.
            InitializeComponent();
            this.Localize();
            this.InitDialog(); 
        }
#endregion

#region Handlers
        /// <summary>
        /// GUI events handlers
        /// </summary>
        private void OnBtnRefreshClick(object sender, EventArgs e)
        {
            RefreshDrivers();
        }

        private void OnSetTimeCheckChange(object sender, EventArgs e)
        {
            // The designer starts both pickers disabled, so they become editable only while the
            // checkbox is ticked.
            DtRTCDate.Enabled = ChbSetTimeRTC.Checked;
            DtRTCTime.Enabled = ChbSetTimeRTC.Checked;
        }

        private void OnBtnFormatClick(object sender, EventArgs e)
        {
            // A failed validation or any answer other than Yes returns without touching the card.
            if (!CheckData()) return;
            if (TorlafenMessageBox.Show(LC.Localizer["Devices.MMCFormatQuestion"],
                LC.Localizer["Messages.Confirmation"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
                return;
            FormatDisk();
        }

        private void OnBoxVehicleKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
            {
                // Setting -1 raises OnVehicleSelChange, which enables the serial number box again
                // for manual entry.
                CBoxVehicles.SelectedIndex = -1;
            }
        }

        private void OnVehicleSelChange(object sender, EventArgs e)
        {
            // The serial number comes from only one source: the typed box is usable only while no
            // vehicle is selected.
            TBoxSerialNumber.Enabled = CBoxVehicles.SelectedIndex == -1;
        }

        private void OnCancelClick(object sender, EventArgs e)
        {
            Close();
        }

        private void FormLogo_ClickHelp(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FMMCCardFormat");
        }

#endregion

#region PrivateMethods
        /// <summary>
        /// Init dialog
        /// </summary>
        private void InitDialog()
        {
            this.mCardMngr = new MemoryCardManager();

            RefreshDrivers();
            GetExistingDevices();
			// Items are boxed ints, and FormatDisk unboxes the selection with an int cast, so any
			// item added here must be an int.
			CBoxMeasInterval.Items.Add(15);
			CBoxMeasInterval.Items.Add(30);
			CBoxMeasInterval.Items.Add(60);
        }

        /// <summary>
        /// Refresh removable drivers
        /// </summary>
        private void RefreshDrivers()
        {
            // Clearing first keeps repeated refreshes from duplicating entries; a null result from
            // the manager leaves the list empty.
            CBoxDrivers.Items.Clear();

            List<RemovebleDiskInfo> temp;
            temp = mCardMngr.GetRemovableDiskInfo();

            if (temp != null)
                foreach (RemovebleDiskInfo ii in temp)
                {
                    CBoxDrivers.Items.Add(ii);
                }
        }

        /// <summary>
        /// Gets existing devices
        /// </summary>
        private void GetExistingDevices()
        {
            // Only these two types are requested, matching the two format branches in FormatDisk.
            DeviceType[] dt = new DeviceType[]
            { DeviceType.EyeTek, DeviceType.RPK };

            BaseVehicleDevicesReader reader = new BaseVehicleDevicesReader();

            List<VehicleDevice> temp = reader.Read(dt);

            // With no devices the vehicle list stays empty and the user has to type a serial
            // number.
            if (temp == null) return;

            foreach (VehicleDevice ii in temp)
                CBoxVehicles.Items.Add(ii);
        }

        /// <summary>
        /// Validates if all data is consistent
        /// </summary>
        private bool CheckData()
        {
            if (CBoxDrivers.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MMCSelectDisk"],
                    "", MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                return false;
            }

            // A chosen vehicle's serial number must be recognized by the manager as the same type
            // the vehicle records; for example, a serial recognized as RPK on a vehicle stored as
            // EyeTek is rejected.
            if (CBoxVehicles.SelectedIndex != -1)
            {
                VehicleDevice selVeh = (VehicleDevice)CBoxVehicles.SelectedItem;
                DeviceType type = mCardMngr.CheckSerialNumber(selVeh.SerialNumber);
                if (type == DeviceType.NotDefined || type != selVeh.DevType)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MMCVehicleInvalidSerialNr"],
                        "", MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                    return false;
                }
            }
            else if (mCardMngr.CheckSerialNumber(TBoxSerialNumber.Text) == DeviceType.NotDefined)
            {
                // Reached only when no vehicle is selected and the manager does not recognize the
                // typed text.
                TorlafenMessageBox.Show(LC.Localizer["Devices.MMCInvalidSerialNumber"],
                               "", MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                return false;
            }

            if (CBoxMeasInterval.SelectedIndex == -1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MMCChoseMeasInterval"],
                               "", MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                return false;
            }

            if (ChbSetTimeRTC.Checked)
            {
                // The date part comes from the date picker and the time of day from the time
                // picker.
                DateTime dt = DtRTCDate.Value.Date + DtRTCTime.Value.TimeOfDay;
                // A time earlier than now only warns: the dialog is shown just in that case, and
                // answering Yes lets validation pass.
                if (dt < DateTime.Now &&
                    TorlafenMessageBox.Show(LC.Localizer["Devices.MMCSetTimeWarning"],
                    LC.Localizer["Messages.Confirmation"],
                    MessageBoxButtons.YesNo, MessageBoxIconA.Exclamation) != DialogResult.Yes)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Format disk, sends data, shows messages
        /// </summary>
        private void FormatDisk()
        {
            // CheckData has already rejected an empty drive selection, so this cast has an item to
            // work on.
            RemovebleDiskInfo diskToFormat = (RemovebleDiskInfo)CBoxDrivers.SelectedItem;

            string serialNumber = "";
            DeviceType deviceType = DeviceType.NotDefined;

            if (CBoxVehicles.SelectedIndex != -1)
            {
                VehicleDevice selVeh = (VehicleDevice)CBoxVehicles.SelectedItem;
                deviceType = selVeh.DevType;
                serialNumber = selVeh.SerialNumber;
            }
            else
            {
                // The type is derived again from the typed text; CheckData has already refused
                // text that yields NotDefined.
                deviceType = mCardMngr.CheckSerialNumber(TBoxSerialNumber.Text);
                serialNumber = TBoxSerialNumber.Text;
            }

			// Unboxes one of the int values added in InitDialog.
			int measInterval = (int)CBoxMeasInterval.SelectedItem;
            // Null when the checkbox is unticked, and passed to the format method as null.
            DateTime? rtcDateTime = null;
            if (ChbSetTimeRTC.Checked)
                rtcDateTime = DtRTCDate.Value.Date + DtRTCTime.Value.TimeOfDay;
            
            try
            {
                // EyeTek gets the interval as an int plus the extra arguments shown, while RPK
                // gets it as a ushort; 15, 30 and 60 all fit either way.
                if (deviceType == DeviceType.EyeTek)
                    mCardMngr.FormatEyeTekSDCard(diskToFormat.Letter, serialNumber, measInterval,
                        720, false, rtcDateTime);

                if (deviceType == DeviceType.RPK)
                    mCardMngr.FormatRPKSDCard(diskToFormat.Letter, serialNumber, (ushort)measInterval, 
                        false, rtcDateTime);
            }
            catch (System.IO.IOException ex)
            {
                // Only IOException is caught; it is logged, reported, and the success message is
                // skipped. Other exceptions leave this method.
                Logs.Log(Logs.LogLevel.Error, ex);
                TorlafenMessageBox.Show(LC.Localizer["Devices.MMCFormatWriteError"],
                    LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
            TorlafenMessageBox.Show(LC.Localizer["Devices.MMCFormatEnd"],
                "", MessageBoxButtons.OK, MessageBoxIconA.Information);
        }

#endregion

#endregion
        #region ILocalizable
        /// <summary>
        /// Localize dialog
        /// </summary>
        public void Localize()
        {
            // Without a localizer the texts set in the designer stay in place.
            if (LC.Localizer == null)
                return;

            this.BtnFormat.Text = LC.Localizer["Common.Button_Format"];
            this.BtnRefresh.Text = LC.Localizer["Common.Button_Refresh"];
            this.LabelDrivers.Text = LC.Localizer["Devices.MMCChoseDriver"];
            this.LabelSerialNumber.Text = LC.Localizer["Devices.MMCChoseSerialNumber"];
            this.LabelSerialNumber2.Text = LC.Localizer["Devices.MMCPutSerialNumber"];
            this.LabelMeasInterval.Text = LC.Localizer["Devices.MMCMeasInterval"];
            this.ChbSetTimeRTC.Text = LC.Localizer["Devices.MMCSetTimeRTC"];
            this.FormLogo.SetCancelLabel(LC.Localizer["Common.LabelClose"]);
        }
        #endregion

        #region IPlugin
        /// <summary>
        /// The setter writes the static field, so a value set through one instance is seen by all
        /// of them.
        /// </summary>
        public Plugins.FormInfo Info
        {
            get
            {
                return FMMCCardFormat.mFormInfo;
            }
            set
            {
                FMMCCardFormat.mFormInfo = value;
            }
        }

        public System.Drawing.Icon FormIcon
        {
            get
            {
                return this.Icon;
            }
        }

        public System.Collections.Generic.Dictionary<Plugins.EFormImage, Image> FormImages
        {
            get
            {
                // No images are supplied to the plugin host.
                return null;
            }
        }
        #endregion

        #region IContentNotify
        public event Plugins.ContentNotifyHandler OnContentNotify;

        /// <summary>
        /// Always reports -1; assigned values are discarded.
        /// </summary>
        public int ActIndex
        {
            get
            {
                return -1;
            }
            set
            {
            }
        }

        public Plugins.ContentNotifyArgs ActState
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region IFormCommunication
        public event Plugins.FormMessageHandler OnFormMessage;

        /// <summary>
        /// Both message handler properties return null, so the dialog offers no handler to callers.
        /// </summary>
        public Plugins.FormMessageHandler FormMessageInt
        {
            get
            {
                return null;
            }
        }

        public Plugins.FormMessageHandler FormMessage
        {
            get
            {
                return null;
            }
        }
        #endregion
    }
}
