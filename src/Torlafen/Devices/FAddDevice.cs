/*
 * Shows a dialog that collects a serial number, a device type from DevTypes.Devices, a
 * default-sensors option and a SIM phone number with an SMS-reset flag, then saves them as a new
 * device. Load fills the type combo. The Save button runs ClickSave, which passes a fresh
 * BaseDevicesSave through CheckData. CheckData validates the inputs and copies them into that
 * object, using CorrectDeviceSerialNr for the per-type serial rules and FillDefaultSensorList for
 * sensors. Only when both validation and the database save succeed is the new id stored in
 * NewDevice and the dialog closed with OK.
 */
#region Using directives

using Torlafen.CommonComp;
using Torlafen.Kernel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.DataTypes;
using System.Data.SqlTypes;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.SharedObj.EyeTekOffline;
using Torlafen.SharedObj.RPK;
using VerList = Torlafen.CommonComp.VerList;

#endregion


namespace Torlafen.Devices
{
    public partial class FAddDevice : Form, ILocalizable,IFormPlugin
    {
        /// <summary>
        /// Numer nowego urządzenia
        /// </summary>
        private int mNewDevice = -1;

        /// <summary>
        /// Numer nowego urządzenia
        /// </summary>
        public int NewDevice
        {
            // Stays -1 unless ClickSave completes a successful save, so callers should check
            // DialogResult.OK before using it.
            get { return mNewDevice; }
        }


        public FAddDevice()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // Runs after InitializeComponent so the localized texts replace the designer texts on
            // the controls it created.
            Localize();
        }
        /// <summary>
        /// Lokalizacja okna
        /// </summary>
        public void Localize()
        {
            // Without a localizer, the designer's texts stay as they are.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["Devices.FAddDevice"];

                LabelSerialNr.Text = LC.Localizer["Devices.LabelSerialNr"];
                LabelDevType.Text = LC.Localizer["Devices.LabelDevType"];
                LabelVer.Text = LC.Localizer["Devices.LabelVer"];
                LabelAddSensors.Text = LC.Localizer["Devices.LabelAddSensors"];
                LabelPhone.Text = LC.Localizer["Devices.LabelPhone"];
                LabelSMSResetActive.Text = LC.Localizer["Devices.ChbSMSResetActive"];
            }
        }

        public Plugins.FormInfo Info { get; set; }

        public Icon FormIcon
        {
            // No icon or image set is supplied to the plugin host.
            get { return null; }
        }
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return null; }
        }
        void FAddDevice_Load(object sender, EventArgs e)
        {
            FillComboBoxDevTypes();
        }

        void ClickSave(object sender, EventArgs e)
        {
            // A new object is built on each click, so fields and sensors filled by an earlier
            // click that failed validation never reach this save.
            BaseDevicesSave bd = new BaseDevicesSave();
            // The upcast variable exists only to be passed by ref to CheckData. CheckData never
            // reassigns it, so it fills the same object that bd.Save() writes.
            BaseDevices da = bd;

            // Short-circuit order: Save runs only after validation passes. A result equal to
            // SqlStmt.NullInt counts as a failed save and leaves the dialog open.
            if (CheckData(ref da) && (bd.Save() != SqlStmt.NullInt))
            {
                mNewDevice = bd.IdDevice.Value;
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        void ChBDefSensors_CheckedChanged(object sender, EventArgs e)
        {
        }

        void CBoxDevType_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }

        private void saveCancelLogo1_ClickHelp(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FAddDevice");
        }

        /// <summary>
        /// Checks the inputs in this order: serial present, type selected, serial valid for that
        /// type, then phone required when SMS reset is on. It writes into dat as it goes and stops
        /// at the first failure, so a false result can leave dat partly filled.
        /// </summary>
        private bool CheckData(ref BaseDevices dat)
        {
            // The emptiness test uses the raw text; the trimmed value is what gets stored.
            if (TBoxSerialNR.Text.Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullSerialNR"], LC.Localizer["Messages.Warning"], 
                    MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                
                return false;
            }

            dat.SerialNR = TBoxSerialNR.Text.Trim();

            VerList selVerList = CBoxDevType.SelectedItem as VerList;
            
            if (selVerList == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NullDevType"], 
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
                
                return false;
            }
            
            // GlobalTypeID has to be set here, before FillDefaultSensorList, which reads
            // GlobalTypeID.Value to build its lookup key.
            dat.GlobalTypeID = (int)selVerList.Type;
            dat.Subtype = (byte)selVerList.Subtype;

            //sprawdzanie poprawnbości nr seryjnego odpowiedniego dla typu urządzenia
            if (CorrectDeviceSerialNr(selVerList.Type,selVerList.Subtype,dat.SerialNR) == false)
            {
                return false;
            }
            
						//dodawanie domyślnych czujników
            if (ChBDefSensors.Checked)
            {
				string se;

            	// Only the Pap type picks a version string, choosing between the RFID and non-RFID
            	// variants according to what the serial number reports. Every other type looks up
            	// its sensors under the empty version.
            	if (selVerList.Type==DeviceType.Pap)
            	{
            		se = EyeTekMMCHeader.HaveRFID(dat.SerialNR) ? VerList.OflineRFID : VerList.OflineNoRFID;
            	}
            	else
            	{
            		se = "";
            	}

				FillDefaultSensorList(ref dat,se);
            }
            dat.Phone = TBoxPhone.Text.Trim();

            dat.IsActivePhone = ChBActiveReset.Checked;
            
            // Turning on SMS reset requires a phone number. Whitespace alone does not count,
            // because the number was trimmed above.
            if (dat.IsActivePhone == true && dat.Phone.Length == 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.NoPhoneNr"], 
                LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);

                return false;
            }
            
            return true;
        }

        public static void TorlafenMsgBoxDevError(DeviceType type,int subtype,string serialNR)
        {
            TorlafenMessageBox.Show(string.Format(LC.Localizer["Messages.BadDevNr"], 
                serialNR,DevTypes.GetTypeName(type,subtype)), 
                LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
        }

        /// <summary>
        /// Sprawdza poprawność nr seryjnego odpowienego dla typu urządzenia
        /// Jeśli nr jest poprawny zwraca true
        /// </summary>
        public static bool CorrectDeviceSerialNr(DeviceType type, int subtype, string serialNR)
        {
           switch (type)
            {
                case DeviceType.Pap:
                    if (EyeTekMMCHeader.CheckSerialNumber(serialNR) == false)
                    {
                        TorlafenMsgBoxDevError(type, subtype, serialNR);
                        return false;
                    }
                    break;
                case DeviceType.Qik:
                case DeviceType.Optpln:
                case DeviceType.Pow63:
                case DeviceType.Pkb:
                    try
                    {
                        // The result is discarded. Only the exception matters: text that is not an
                        // unsigned 64-bit number, such as "12A" or "-5", is rejected.
                        Convert.ToUInt64(serialNR);
                    }
                    catch (Exception)
                    {
                        TorlafenMsgBoxDevError(type, subtype, serialNR);
                        return false;
                    }
                    break;
                case DeviceType.Mzp:
                    {
                        ushort nr;

                        // Accepts 0 to 9999. For example, "10000" parses as a ushort but fails the
                        // limit, and "70000" fails the parse itself.
                        if (UInt16.TryParse(serialNR, out nr) == false || nr > 9999)
                        {
                            TorlafenMsgBoxDevError(type, subtype, serialNR);
                            return false;
                        }
                        break;
                    }
                case DeviceType.Pdl:
                    {
                        uint nr;

                        // Accepts only 30000 to 39999 inclusive. For example, "29999" and "40000"
                        // are both rejected.
                        if (UInt32.TryParse(serialNR, out nr) == false || nr > 39999 || nr < 30000)
                        {
                            TorlafenMsgBoxDevError(type, subtype, serialNR);
                            return false;
                        }
                        break;
                    }
                case DeviceType.Cer:
                    {
                        uint nr;

                        // Accepts 0 to 5000 inclusive.
                        if (UInt32.TryParse(serialNR, out nr) == false || nr > 5000)
                        {
                            TorlafenMsgBoxDevError(type, subtype, serialNR);
                            return false;
                        }
                        break;
                    }
                case DeviceType.Rpk:
                    if (RPKMMCHeader.CheckSerialNumber(serialNR) == false)
                    {
                        TorlafenMsgBoxDevError(type, subtype, serialNR);
                        return false;
                    }
                    break;
                case DeviceType.Eps:
                case DeviceType.MobApk:
                    bool bOk = true;
                    foreach (char c in serialNR.ToCharArray())
                    {
                        if (!char.IsDigit(c))
                        {
                            bOk = false;
                            break;
                        }
                    }
                    // Because || short-circuits, LuhnCheck only ever receives exactly 15 digits.
                    // That matters because a non-digit character would index outside its table.
                    if (serialNR.Length != 15 || bOk == false || !LuhnCheck(serialNR))
                    {
                        TorlafenMsgBoxDevError(type, subtype, serialNR);
                        return false;
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Sprawdza poprawność nr IMEI
        /// </summary>
        private static bool LuhnCheck(string number)
        {

            // Each entry i is the digit sum of 2*i. For example, entry 7 is 5 because 14 gives
            // 1+4.
            int[] bits = new int[]{
                0, 2, 4, 6, 8, 
                1, 3, 5, 7, 9
            };

            int c;
            int sum = 0;
            int len = number.Length;
            int n = 0;

            // Counts positions from the right, starting at 1. Odd positions add the digit as is,
            // and even positions add the table value for the doubled digit. For example, "18":
            // position 1 adds 8, position 2 adds bits[1]=2, giving 10, so it passes.
            for (c = 1; c <= len; c++)
            {
                n = number[len - c];
                if (c % 2 != 0)
                {
                    sum += n - '0';
                }
                else
                {
                    sum += bits[n - '0'];
                }
            }
            if (sum % 10 == 0)
            {
                return true;
            }
            return false;
        }

        void FillDefaultSensorList(ref BaseDevices dat,string ver)
        {
          // The key combines the device type with the version string. If the dictionary has no
          // entry for it, no sensors are added.
          DevKind kind = new DevKind((DeviceType)dat.GlobalTypeID.Value, ver);
          List<BaseSensor> l = null;
          DefaultDevices.MainDict.TryGetValue(kind, out l);
          if (l == null)
          {
                return;
          }
          foreach (BaseSensor sd in l)
          {
                // Appends to whatever SensorsList already holds, adding the list items from the
                // dictionary directly.
                dat.SensorsList.Add(sd);
          }
        }


        private void FillComboBoxDevTypes()
        {
            // Clears first so that a repeated Load does not add the types twice. The combo shows
            // each VerList through its Text member, set in the designer, and CheckData reads the
            // selection back as a VerList.
            CBoxDevType.Items.Clear();
            
            foreach (VerList vl in DevTypes.Devices)
            {
                CBoxDevType.Items.Add(vl);
            }
        }

        private void CBoxVerVisible()
        {
        	// The version picker is shown only when default sensors are requested and the selected
        	// type has at least one version. Every other case hides the picker and its label
        	// together.
        	if (ChBDefSensors.Checked == false)
        	{
        		VersionVisible(false);
        		return;
        	}
        	
        	VerList vl = CBoxDevType.SelectedItem as VerList;
        	
        	if (vl == null)
        	{
        		VersionVisible(false);
        		return;
        	}
        	
        	if (vl.Ver == null)
        	{
        		VersionVisible(false);
        		return;
        	}
        	
        	if (vl.Ver.Count <= 0)
        	{
        		VersionVisible(false);
        		return;
        	}
        	
        	VersionVisible(true);
        	CBoxVer.Items.AddRange(vl.Ver.ToArray());
            
        }
        void VersionVisible(bool visible)
        {
            CBoxVer.Visible = visible;
            LabelVer.Visible = visible;
        }
        
    }
}
