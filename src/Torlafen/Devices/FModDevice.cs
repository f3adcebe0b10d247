/*
 * Shows an existing device's serial number, type and SIM phone number, and lets the user change
 * only the phone number and the SMS-reset flag. The serial number and type boxes are disabled. The
 * constructor localizes the labels and copies the given device into the controls. The save handler
 * builds a temporary device from the form and checks it. It then passes the original device ID,
 * the new flag and the new phone to BaseDevices.ModDevice. The dialog closes with OK only when
 * both the check and that call succeed.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Devices
{
    public partial class FModDevice : Form, ILocalizable, IFormPlugin
    {
        private readonly BaseDevices mModDev;
        public FModDevice(BaseDevices dev)
        {
            InitializeComponent();
            Localize();
            mModDev = dev;
            TBoxSerialNR.Text = mModDev.SerialNR;
            TBoxPhone.Text = mModDev.Phone;
            ChBActiveReset.Checked = mModDev.IsActivePhone.Value;
            // The type box shows a name looked up from the global type, cast to DeviceType,
            // together with the subtype.
            TBoxDevType.Text = DevTypes.GetTypeName((DataTypes.DeviceType)mModDev.GlobalTypeID.Value
                , (int)mModDev.Subtype.Value);
        }
        public void Localize()
        {
            // Without a localizer, the designer texts that start with "---" stay on screen.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["Devices.FModDevice"];
                LabelSerialNr.Text = LC.Localizer["Devices.LabelSerialNr"];
                LabelDevType.Text = LC.Localizer["Devices.LabelDevType"];
                LabelPhone.Text = LC.Localizer["Devices.LabelPhone"];
                ChBActiveReset.Text = LC.Localizer["Devices.ChbSMSResetActive"];
            }
        }
        #region IPlugin Members
        public FormInfo Info { get; set; }
        public Icon FormIcon
        {
            get { return null; }
        }
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }
        #endregion

        private void ClickSave(object sender, EventArgs e)
        {
            // Only Phone and IsActivePhone are filled on this device; the ID comes from the device
            // given to the constructor.
            BaseDevices tempDev = new BaseDevices();
            // The && makes ModDevice run only after the check passes; if it returns false the
            // dialog stays open.
            if (CheckData(ref tempDev) 
                && BaseDevices.ModDevice(mModDev.IdDevice, tempDev.IsActivePhone, tempDev.Phone))
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void saveCancelLogo1_ClickHelp(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FModDevice");
        }

        private bool CheckData(ref BaseDevices dat)
        {
            dat.Phone = TBoxPhone.Text.Trim();
            dat.IsActivePhone = ChBActiveReset.Checked;
            // An active SMS reset needs a phone number, and input of only spaces counts as empty
            // because of the Trim above. A number without the flag is accepted.
            if (( dat.IsActivePhone == true) && (dat.Phone.Length == 0))
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.NoPhoneNr"], LC.Localizer["Messages.Warning"],
                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            return true;
        }
    }
}
