/*
 * Drives a device register window: the left list shows devices, filtered by serial number, and
 * selecting one reads that device from the database into read-only identity fields and a sensor
 * table whose rows each carry their BaseSensor in Tag. Toolbar, button and context-menu handlers
 * add, modify, delete, swap or (de)activate devices and add, edit, calibrate, configure or delete
 * sensors, mostly through modal dialogs, and after a change they post device-change and card-file
 * messages over AGS.CliConn. The enabled state of the editing controls comes from EnableButtons,
 * which combines whether a device is loaded with the write right stored by SetGrants and, for a
 * few items, the loaded device's type. ContentNotify is raised with Stop before and Start, Fail or
 * ClearContent after longer operations, and SetContent caches the last device it read in
 * mBaseDevRead for later handlers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Data.SqlTypes;

using XPTable.Models;
using XPTable.Events;
using DevComponents.DotNetBar;

using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Utils.DeviceSharedObj;

using FentaTo.Log;
using Torlafen.BaseForms;
using Torlafen.CommonComp;
using Torlafen.DataTypes;
using Torlafen.Devices.Calibration;
using Torlafen.Devices.DevicesForms;
using Shared.Communication3;

using Torlafen.Utils.DeviceSharedObj.Teltonika2021;
using Torlafen.Utils.DeviceSharedObj.ITekV2;

namespace Torlafen.Devices
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public partial class FListDevices : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
    {
        #region Variables

        /// <summary>
        /// Static, so one value is shared by every instance of the form; the host reads and assigns
        /// it through Info.
        /// </summary>
        private static FormInfo mFormInfo = null;
        /// <summary>
        /// Sensor icons at 32x32; the order in which the constructor adds images is the index space
        /// that AssignIcon returns into.
        /// </summary>
        ImageList mSensorsImgList;
        /// <summary>
        /// Last device that SetContent read successfully; BItemMod_Click, the phone toggle,
        /// NoCalibs and CurrentDeviceType use it. ClearContent leaves it set, so after the fields
        /// are cleared it can still hold the previous device.
        /// </summary>
        BaseDevicesRead mBaseDevRead;
        /// <summary>
        /// False until SetGrants runs; while false, EnableButtons keeps every editing control
        /// disabled, including Add.
        /// </summary>
        bool mAccessGranted;

        /// <summary>
        /// Per device type, the sensor types that the newer calibration dialog refuses. Only the
        /// two types routed to ShowNewCalibrationDialog are keys, so indexing with any other type
        /// throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<DeviceType, ICollection<SensorTypes>> SensorsExcludedFromCalibration = new Dictionary<DeviceType, ICollection<SensorTypes>>
        {
            [DeviceType.Teltonika2021] = Teltonika2021.ExcludedSensorsFromCalibration,
            [DeviceType.iTek_V20] = ITekV20.ExcludedSensorsFromCalibration
        };
        #endregion

        #region Constructors
        /// <summary>
        /// InitializeComponent has to run first because ChangeColors, Localize and the image
        /// assignments below all touch designer controls.
        /// </summary>
        public FListDevices()
        {
            InitializeComponent();
            ChangeColors();
            Localize();

            // Images are appended in a fixed order that AssignIcon depends on: for sensor types it
            // does not map, the numeric type id is used directly as the index, so each image's
            // position must equal that id; indices 24 to 29 are reached only through AssignIcon's
            // explicit mappings. Inserting or reordering here shifts the icons shown in the sensor
            // table.
            mSensorsImgList = new ImageList();
            mSensorsImgList.ColorDepth = ColorDepth.Depth32Bit;
            mSensorsImgList.ImageSize = new Size(32, 32);
            mSensorsImgList.TransparentColor = Color.Transparent;
            mSensorsImgList.Images.Add(Properties.Resources.Unknown);
            mSensorsImgList.Images.Add(Properties.Resources.Fuel);
            mSensorsImgList.Images.Add(Properties.Resources.SpeedTmp);
            mSensorsImgList.Images.Add(Properties.Resources.SpeedMax);
            mSensorsImgList.Images.Add(Properties.Resources.SpeedAvg);
            mSensorsImgList.Images.Add(Properties.Resources.EngineSpeed);
            mSensorsImgList.Images.Add(Properties.Resources.Temperature);
            mSensorsImgList.Images.Add(Properties.Resources.Voltage);
            mSensorsImgList.Images.Add(Properties.Resources.Location);
            mSensorsImgList.Images.Add(Properties.Resources.Binary);
            mSensorsImgList.Images.Add(Properties.Resources.Analog);
            mSensorsImgList.Images.Add(Properties.Resources.Digital);
            mSensorsImgList.Images.Add(Properties.Resources.Pulse);
            mSensorsImgList.Images.Add(Properties.Resources.Pressure);
            mSensorsImgList.Images.Add(Properties.Resources.Humidity);
            mSensorsImgList.Images.Add(Properties.Resources.ElectricCurrent);
            mSensorsImgList.Images.Add(Properties.Resources.Ignition);
            mSensorsImgList.Images.Add(Properties.Resources.Distance);
            mSensorsImgList.Images.Add(Properties.Resources.Move);
            mSensorsImgList.Images.Add(Properties.Resources.Move_01);
            mSensorsImgList.Images.Add(Properties.Resources.Direction);
            mSensorsImgList.Images.Add(Properties.Resources.VisibleSatellites);
            mSensorsImgList.Images.Add(Properties.Resources.GSMLevel);
            mSensorsImgList.Images.Add(Properties.Resources.RFID);
            mSensorsImgList.Images.Add(Properties.Resources.Sum32);
            mSensorsImgList.Images.Add(Properties.Resources.Average32);
            mSensorsImgList.Images.Add(CommonComp.Properties.Resources.EngineSpeed);
            mSensorsImgList.Images.Add(ResData.Properties.Resources.Counter16);
            mSensorsImgList.Images.Add(CommonComp.Properties.Resources.Freqency32);
            mSensorsImgList.Images.Add(ResData.Properties.Resources.Acceleration32);
            // The go-to items in the list's context menu and in the toolbar get the same images
            // because each pair runs the same click handlers.
            StripMenuCar.Image = ResData.Properties.Resources.Car;
            StripMenuMO.Image = ResData.Properties.Resources.MObject16;

            BItemGoToMO.Image = ResData.Properties.Resources.MObject16;
            BItemGoToCar.Image = ResData.Properties.Resources.Car;

            BItemDevExch.Image = ResData.Properties.Resources.DevExch16;
            BItemDelSoft.Image = ResData.Properties.Resources.Delete16;
            BItemDelExtra.Image = ResData.Properties.Resources.Delete16;
        }
        #endregion

        #region Localize
        /// <summary>
        /// Replaces the designer texts with localized ones and attaches tooltips; when LC.Localizer
        /// is null nothing is changed, the designer texts stay and no hints are added here.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                label1.Text = LC.Localizer["Common.Search_"];

                BLineID.Text = LC.Localizer["Devices.BLineDeviceID"];
                LabelSerialNr.Text = LC.Localizer["Devices.LabelSerialNr"];
                LabelDevType.Text = LC.Localizer["Devices.LabelDevType"];
                BLineDevInter.Text = LC.Localizer["Devices.BLineDevInter"];
                LabelDevStatus.Text = LC.Localizer["Devices.LabelDevStatus"];
                LabelPhone.Text = LC.Localizer["Devices.LabelPhone"];
                LabelActivePhone.Text = LC.Localizer["Devices.LabelActivePhone"];

                ColText_Name.Text = LC.Localizer["Devices.ColText_Name"];
                ColText_TypeInEx.Text = LC.Localizer["Devices.ColText_Type"];
                ColText_Type.Text = LC.Localizer["Devices.ColText_TypeInEx"];
                ColText_Input.Text = LC.Localizer["Devices.ColText_Input"];
                ColText_Pos.Text = LC.Localizer["Devices.ColText_Pos"];
                ColText_Len.Text = LC.Localizer["Devices.ColText_Len"];
                ColText_NegIn.Text = LC.Localizer["Devices.ColText_NegIn"];
                ColText_Calibs.Text = LC.Localizer["Devices.ColText_Calibs"];
                ColText_Sensors.Text = LC.Localizer["Devices.ColText_Sensors"];

                // Text the sensor table shows while it has no rows, such as before any device has
                // been loaded.
                TabXP_Sensors.NoItemsText = LC.Localizer["Common.NoItemsText"];

                // Hints for the activation and reset-SMS buttons are not set here because their
                // wording depends on the current state; SetCtrlsDevState and SetCtrlsPhoneState
                // set them.
                AddHint(BtnCalibSensor, LC.Localizer["Devices.CalibSenTitle"], "", LC.Localizer["Devices.CalibSenHint"]);
                AddHint(BtnAddSensor, LC.Localizer["Devices.AddSenTitle"], "", LC.Localizer["Devices.AddSenHint"]);
                AddHint(BtnAddBluetoothSensor, LC.Localizer["Devices.AddAddBluetoothSensorHintTitle"], "", LC.Localizer["Devices.AddAddBluetoothSensorHint"]);
                AddHint(BtnEditSensor, LC.Localizer["Devices.EditSenTitle"], "", LC.Localizer["Devices.EditSenHint"]);
                AddHint(BtnDelSensor, LC.Localizer["Devices.DelSenTitle"], "", LC.Localizer["Devices.DelSenHint"]);

                AddHint(BItemAdd, LC.Localizer["Devices.AddDevTitle"], "", LC.Localizer["Devices.AddDevHint"]);
                AddHint(BItemHelp, LC.Localizer["CardFiles.HelpTitle"], "", LC.Localizer["CardFiles.HelpHint"]);
                AddHint(TBoxFilter, LC.Localizer["CardFiles.FilterTitle"], "", LC.Localizer["CardFiles.TBoxFilterHint"]);

                AddHint(BItemGoTo, LC.Localizer["CardFiles.GoToTitle"], "", LC.Localizer["CardFiles.GoToMOHint"]);
                AddHint(BItemDevExch, LC.Localizer["CardFiles.DevExchTitle"], "", LC.Localizer["CardFiles.DevExchHint"]);

                AddHint(BItemDel, LC.Localizer["Devices.DelDevTitle"], "", LC.Localizer["Devices.DelDevHint"]);
                AddHint(BItemDelSoft, LC.Localizer["Devices.DelDevSoftTitle"], "", LC.Localizer["Devices.DelDevSoftHint"]);
                AddHint(BItemDelExtra, LC.Localizer["Devices.DelDevExtraTitle"], "", LC.Localizer["Devices.DelDevExtraHint"]);
                
                StripMenuMO.Text = LC.Localizer["Devices.MeasureObjCardTitle"];
                StripMenuCar.Text = LC.Localizer["CardFiles.VehicleCardTitle"];

                BItemGoToMO.Text = LC.Localizer["Devices.MeasureObjCardTitle"];
                BItemGoToCar.Text = LC.Localizer["CardFiles.VehicleCardTitle"];

                BItemDelSoft.Text = LC.Localizer["Devices.DelSoft"];
                BItemDelExtra.Text = LC.Localizer["Devices.DelExtra"];
            }
        }
        #endregion

        #region IFormInitialize Members

        /// <summary>
        /// Backed by the static field, so setting it through one instance changes it for all
        /// instances.
        /// </summary>
        public FormInfo Info
        {
            get { return (mFormInfo); }
            set { mFormInfo = value; }
        }

        public Icon FormIcon
        {
            get { return (Icon); }
        }

        /// <summary>
        /// No extra form images are supplied; callers receive null.
        /// </summary>
        public Dictionary<EFormImage, Image> FormImages
        {
            get { return (null); }
        }

        /// <summary>
        /// Buttons are disabled before the list loads because no device is loaded yet; SetContent
        /// enables them again only after a successful read.
        /// </summary>
        public bool InitContent()
        {
            EnableButtons(false);
            FillLViewDevices();
            return (true);
        }

        /// <summary>
        /// Keeps the selection across the reload by saving the selected device id and assigning it
        /// back afterwards.
        /// </summary>
        public bool RefreshContent()
        {
            int idx = DevicesList.SelectedDevice;

            FillLViewDevices();

            DevicesList.SelectedDevice = idx;
            return (true);
        }

        /// <summary>
        /// Reloads for every refresh reason except initial content and becoming active or visible,
        /// so merely showing the form does not query the list again.
        /// </summary>
        public override void RefreshContent(ERefreshReason reason, RefreshArgs param)
        {
            base.RefreshContent(reason, param);
            if ((reason != ERefreshReason.InitContent) && (reason != ERefreshReason.BecomeActiveOrVisible))
                RefreshContent();
        }
        #endregion

        #region Content Create, Refresh, Clear

        /// <summary>
        /// Loads the device with the given id into the detail panel; a negative id is ignored. When
        /// the list currently selects another device, only the list selection is moved and the
        /// method returns, so the fields are filled only by a call whose id already matches the
        /// list, as DevicesList_SelectionChanged makes by passing DevicesList.SelectedDevice.
        /// </summary>
        public void SetContent(int id)
        {
            if (id < 0)
                return;

            // ActIndex is set before any notification so that the Stop, Start or Fail messages
            // below carry the requested id.
            ActIndex = id;

            if (DevicesList.SelectedDevice != id)
            {
                DevicesList.SelectedDevice = id;
                return;
            }

            // Go-to is usable only when the device is assigned to a measured object.
            if (DevicesList.SelectedMObj.IsNull)
            {
                BItemGoTo.Enabled = false;
            }
            else
            {
                BItemGoTo.Enabled = true;
            }

            // Stop is sent before the database read; each outcome below then ends with either
            // Start or Fail.
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StopContentNotify, ObjectCount));

            // The device is read into a fresh object and becomes mBaseDevRead only on success, so
            // a failed read leaves the cached device unchanged.
            BaseDevicesRead device = new BaseDevicesRead();
            if (device.Read(id))
            {
                mBaseDevRead = device;

                TBoxSerialNR.Text = device.SerialNR;
                // The displayed type name depends on both the global type and the subtype.
                DeviceType devType = (DeviceType)device.GlobalTypeID.Value;
                TBoxDevType.Text = DevTypes.GetTypeName(devType, device.Subtype.Value);
                BtnDevActive.Enabled = true;

                // The list's active flag is synced with the database value so later handlers that
                // read DevicesList.SelectedActive see the stored state.
                DevicesList.SelectedActive = device.IsActive.Value;
                SetCtrlsDevState(device.IsActive.Value);

                TBoxPhone.Text = device.Phone;
                BtnActivePhone.Enabled = true;
                SetCtrlsPhoneState(device.IsActivePhone.Value);

                // mBaseDevRead was assigned above before EnableButtons runs, which matters because
                // EnableButtons reads CurrentDeviceType from it to decide the iTek-only items.
                FillSensorsLVs(device);
                EnableButtons(true);

                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StartContentNotify, ObjectCount));
            }
            else
            {
                // ClearContent sets ActIndex to -1 and sends its own ClearContent notification, so
                // the Fail notification that follows carries -1.
                ClearContent();
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ContentNotifyFail, ObjectCount));
            }
        }

        /// <summary>
        /// Checks that the selected device can be deleted: one must be selected and readable, and
        /// it must have no sensors and be inactive. The selection and sensor/active cases show an
        /// error message; a failed read returns false without one.
        /// </summary>
        public bool ReadyToDel()
        {
            int idx = DevicesList.SelectedDevice;

            if (idx < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.ChoiceDevice"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return (false);
            }
            BaseDevicesRead device = new BaseDevicesRead();
            if (device.Read(idx))
            {
                // Sensors must be removed and the device deactivated first; either condition alone
                // blocks deletion.
                if (device.SensorsList.Count > 0 || device.IsActive.Value)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Devices.DelDeviceErr"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return (false);
                }
            }
            else
                return (false);

            return (true);
        }

        /// <summary>
        /// Maps a sensor type id to an index in mSensorsImgList. Twelve types are mapped
        /// explicitly, some sharing an icon (Fuel and FuelCAN both give 1, TemperatureCAN reuses
        /// the Temperature image at 6); every other id is returned unchanged, so it must be below
        /// the 30 images the constructor adds. Example: Sum gives 24, the Sum32 image, while an
        /// unmapped id 7 gives the Voltage image at 7.
        /// </summary>
        public int AssignIcon(int globalID)
        {
            if (globalID == (int)SensorTypes.TemperatureCAN)
                return (6);
            if (globalID == (int)AdvanceSensorTypes.Sum)
                return (24);
            if (globalID == (int)AdvanceSensorTypes.Average)
                return (25);
            if (globalID == (int)AdvanceSensorTypes.BinaryLogic)
                return (9);
            if (globalID == (int)SensorTypes.AnalogVirtual)
                return (10);
            if (globalID == (int)SensorTypes.Fuel)
                return (1);
            if (globalID == (int)SensorTypes.EngineSpeedCAN)
                return (26);
            if (globalID == (int)AdvanceSensorTypes.DistanceCounter)
                return (27);
            if (globalID == (int)AdvanceSensorTypes.MoveDurationCounter)
                return (28);
            if (globalID == (int)AdvanceSensorTypes.EngineOnDurationCounter)
                return (29);
            if (globalID == (int)SensorTypes.SpeedCAN)
                return (2);
            if (globalID == (int)SensorTypes.FuelCAN)
                return (1);

            // This fallback relies on the constructor's image order matching the numeric type ids.
            return (globalID);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Rebuilds the sensor table for the given device, one row per sensor in SensorsList order.
        /// The cells follow the twelve designer columns in order: icon, place name, localized kind,
        /// type name, input name, telemetry position, length, input and output negation, four-digit
        /// id, calibration names and component sensors.
        /// </summary>
        private void FillSensorsLVs(BaseDevicesRead dev)
        {
            tableModel1.Clear();
            foreach (BaseSensor sensor in dev.SensorsList)
            {
                var row1 = new Row();
                // The calibration XML is parsed here only to list the names of its calibrations
                // for the calibrations column.
                XmlCalibration calib = new XmlCalibration(sensor.Calibration);
                string calibsText = calib.GetAllCalibsNames();
                // Whether the sensor type is binary is passed on because the displayed input name
                // depends on it, together with device type, input index, sensor type and kind.
                bool isBinary = BaseSensor.SensorIsBinary((SensorTypes)sensor.TypeGlobalID.Value);
                string devInName = BaseDevices.GetDevInName((DeviceType)dev.GlobalTypeID.Value, isBinary,
                    sensor.DevInIndex, (SensorTypes)sensor.TypeGlobalID.Value, sensor.Kind);
                string compSenText = GetComponentSensors(sensor.CompoundSensors);
                // Negative telemetry and negation values mean not set and show as '-'; the id is
                // zero-padded, so 42 shows as 0042. The kind cell looks up the key Devices.<kind>,
                // so every kind value needs a matching localizer entry.
                row1.Cells.AddRange(new Cell[] {
                new Cell("", mSensorsImgList.Images[AssignIcon(sensor.TypeGlobalID.Value)]),
                new Cell(sensor.PlaceName),
                new Cell(LC.Localizer[string.Format("Devices.{0}", sensor.Kind.ToString())]),
                new Cell(sensor.TypeName),
                new Cell(devInName),
                new Cell(sensor.TlmStartPos >= 0 ? sensor.TlmStartPos.ToString() : "-"),
                new Cell(sensor.TlmLength >= 0 ? sensor.TlmLength.ToString() : "-"),
                new Cell(sensor.InNegation >= 0 ? sensor.InNegation.ToString() : "-"),
                new Cell(sensor.OutNegation >= 0 ? sensor.OutNegation.ToString() : "-"),
                new Cell(sensor.IdSensor.Value.ToString("D4")),
                new Cell(calibsText),
                new Cell(compSenText)});
                // Every sensor handler recovers its sensor from the selected row's Tag, so this
                // must stay the BaseSensor object itself.
                row1.Tag = sensor;
                row1.Editable = false;

                tableModel1.Rows.Add(row1);
            }
        }

        /// <summary>
        /// Joins component sensors as 'name [id]' with four-digit ids, separated by a comma and a
        /// space. Example: Tank with id 7 and Pump with id 12 give 'Tank [0007], Pump [0012]'; an
        /// empty list gives an empty string.
        /// </summary>
        private string GetComponentSensors(List<BaseSensor> lst)
        {
            if (lst.Count < 1)
                return ("");

            StringBuilder str = new StringBuilder();
            // The first entry is written without a separator so the joined text never starts with
            // a comma.
            str.AppendFormat("{0} [{1:D4}]", lst[0].PlaceName, lst[0].IdSensor.Value);

            for (int i = 1; i < lst.Count; i++)
                str.AppendFormat(", {0} [{1:D4}]", lst[i].PlaceName, lst[i].IdSensor.Value);

            return (str.ToString());
        }

        /// <summary>
        /// Blanks the detail text boxes, disables the state buttons and the editing controls, sets
        /// ActIndex to -1 and sends a ClearContent notification. The sensor table rows and
        /// mBaseDevRead are left as they are, so callers that need an empty table clear tableModel1
        /// themselves.
        /// </summary>
        private void ClearContent()
        {
            TBoxSerialNR.Text = "";
            TBoxDevType.Text = "";
            TBoxDevStatus.Text = "";
            TBoxPhone.Text = "";
            TBoxActivePhone.Text = "";
            BtnActivePhone.Enabled = false;
            BtnDevActive.Enabled = false;

            ActIndex = -1;
            EnableButtons(false);
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ClearContent, ObjectCount));
        }

        /// <summary>
        /// Reloads the device list between Stop and Start notifications, reapplies the current
        /// search text and publishes the visible row count.
        /// </summary>
        private void FillLViewDevices()
        {
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StopContentNotify, ObjectCount));

            DevicesList.RefreshList();

            // The search text is lowercased and matched on the serial number column; an empty
            // search box skips filtering so the whole refreshed list stays visible.
            if (TBoxFilter.Text.Length > 0)
                DevicesList.Filter(TBoxFilter.Text.ToLower(), (int)EColName.SerialNumber);
            // ObjectCount is taken after filtering, so it counts only the visible rows.
            ObjectCount = DevicesList.RowCount;

            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StartContentNotify, ObjectCount));
        }

        /// <summary>
        /// Sets the enabled state of all editing controls: Add needs only write access, the rest
        /// also need a loaded device (enabled), and the bluetooth add and delete-all-calibrations
        /// items further need the loaded device to be iTek. Example: a read-only user gets every
        /// control disabled even with a device loaded.
        /// </summary>
        private void EnableButtons(bool enabled)
        {
            BItemAdd.Enabled = mAccessGranted;
            BItemDel.Enabled = enabled && mAccessGranted;
            BItemMod.Enabled = enabled && mAccessGranted;

            CMItemAddSen.Enabled = enabled && mAccessGranted;
            CMItemDelSen.Enabled = enabled && mAccessGranted;
            CMItemEditSen.Enabled = enabled && mAccessGranted;
            CMItemCalibSen.Enabled = enabled && mAccessGranted;
            // CurrentDeviceType reads mBaseDevRead, so SetContent must assign it before calling
            // this for the iTek checks to see the new device.
            CMItemDeleteAllCalibrations.Enabled = enabled && mAccessGranted && CurrentDeviceType == DeviceType.iTek;
            
            BtnAddSensor.Enabled = enabled && mAccessGranted;
            BtnAddBluetoothSensor.Enabled = enabled && mAccessGranted && CurrentDeviceType == DeviceType.iTek;

            AddBluetoothSensorMenuItem.Enabled = enabled && mAccessGranted && CurrentDeviceType == DeviceType.iTek;
            BtnCalibSensor.Enabled = enabled && mAccessGranted;
            BtnDelSensor.Enabled = enabled && mAccessGranted;
            // SetContent enables the two state buttons directly before calling this, so here write
            // access finally decides them.
            BtnDevActive.Enabled = enabled && mAccessGranted;
            BtnActivePhone.Enabled = enabled && mAccessGranted;
            BtnEditSensor.Enabled = enabled && mAccessGranted;
        }

        /// <summary>
        /// Shows the device state and makes the button offer the opposite action: while active it
        /// gets the deactivate image and hint, while inactive the activate image and hint.
        /// </summary>
        private void SetCtrlsDevState(bool state)
        {
            if (state == true)
            {
                TBoxDevStatus.Text = LC.Localizer["Devices.DevStatusActive"];
                BtnDevActive.Image = Devices.Properties.Resources.Deactive16;

                AddHint(BtnDevActive, LC.Localizer["Devices.DevActiveTitle"], "", LC.Localizer["Devices.DevActiveHint"]);
            }
            else
            {
                TBoxDevStatus.Text = LC.Localizer["Devices.DevStatusDeactive"];
                BtnDevActive.Image = Devices.Properties.Resources.Active16;

                AddHint(BtnDevActive, LC.Localizer["Devices.DevDeactiveTitle"], "", LC.Localizer["Devices.DevDeactiveHint"]);
            }
        }

        /// <summary>
        /// Same pattern for the reset SMS flag: the text box shows the current state, while the
        /// button image and hint offer the opposite one.
        /// </summary>
        private void SetCtrlsPhoneState(bool state)
        {
            if (state == true)
            {
                TBoxActivePhone.Text = LC.Localizer["Devices.DevStatusActive"];
                BtnActivePhone.Image = Devices.Properties.Resources.Deactive16;

                AddHint(BtnActivePhone, LC.Localizer["Devices.ActivePhoneTitle"], "", LC.Localizer["Devices.ActivePhoneHint"]);
            }
            else
            {
                TBoxActivePhone.Text = LC.Localizer["Devices.DevStatusDeactive"];
                BtnActivePhone.Image = Devices.Properties.Resources.Active16;

                AddHint(BtnActivePhone, LC.Localizer["Devices.DeActivePhoneTitle"], "", LC.Localizer["Devices.DeActivePhoneHint"]);
            }
        }
        #endregion

        #region SetGrants
        /// <summary>
        /// Write access is any level other than Read and None. Only the flag is stored, so it takes
        /// effect at the next EnableButtons call; the method always returns true.
        /// </summary>
        public override bool SetGrants(EUserRightLevel level)
        {
            mAccessGranted = (level != EUserRightLevel.Read) && (level != EUserRightLevel.None);

            return (true);
        }
        #endregion

        #region Events
        /// <summary>
        /// Refilters the already loaded list without reading it again from the database, and
        /// reports the new count with a single ContentNumberSet notification instead of a
        /// Stop/Start pair.
        /// </summary>
        private void TBoxFilter_TextChanged(object sender, EventArgs e)
        {
            DevicesList.Filter(TBoxFilter.Text.ToLower(), (int)EColName.SerialNumber);
            ObjectCount = DevicesList.RowCount;

            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ContentNumberSet, ObjectCount));
        }
        #region Buttons Events

        /// <summary>
        /// After a successful add the panel is cleared, the list reloaded and the new device loaded
        /// by id; the focused cell is then set on column 1 of the selected row so keyboard focus
        /// follows the new device.
        /// </summary>
        private void BItemAdd_Click(object sender, EventArgs e)
        {
            FAddDevice frm = new FAddDevice();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                ClearContent();
                FillLViewDevices();
                SetContent(frm.NewDevice);
                DevicesList.FocusedCell = new CellPos(DevicesList.SelectedRow, 1);
            }
        }

        /// <summary>
        /// Edits the cached mBaseDevRead, so it acts on the device last loaded by SetContent; the
        /// connection is checked before the dialog opens.
        /// </summary>
        private void BItemMod_Click(object sender, EventArgs e)
        {
            if(!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }

            FModDevice frm = new FModDevice(mBaseDevRead);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The list's device id and the modified device's record id are sent as a device
                // change plus a card-file update.
                SendSensorChangeNotifications(
                    (DeviceType)DevicesList.SelectedDevType, 
                    DevicesList.SelectedDevice, 
                    CardFiles.ctDevice, 
                    ModTypes.MT_Update, 
                    mBaseDevRead.IdDevice.Value
                    );

                // Clearing, reloading the list and then loading the device again by id makes the
                // panel show the saved values.
                ClearContent();
                FillLViewDevices();
                SetContent(mBaseDevRead.IdDevice.Value);
            }
        }

        /// <summary>
        /// The whole delete is wrapped in notifications: Stop first, then Start after a cancel or a
        /// successful delete, and Fail when ReadyToDel rejects the device.
        /// </summary>
        private void BItemDel_Click(object sender, EventArgs e)
        {
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StopContentNotify, ObjectCount));

            if (ReadyToDel())
            {
                if (TorlafenMessageBox.Show(string.Format(LC.Localizer["Devices.ConfirmDelDevice"], DevicesList.SelectedDevSerial), LC.Localizer["Messages.Confirmation"], MessageBoxButtons.OKCancel, MessageBoxIconA.Question) != DialogResult.OK)
                {
                    if (ContentNotify != null)
                        ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StartContentNotify, ObjectCount));
                    return;
                }

                // When DevToMMCProcessInfo returns true for the device, a second confirmation is
                // required before the same DelDevice call; otherwise DelDevice runs after the
                // first confirmation alone.
                if (BaseDevices.DevToMMCProcessInfo(DevicesList.SelectedDevice))
                {
                    if (TorlafenMessageBox.Show(string.Format(LC.Localizer["Devices.DelDeviceHasMMC"], DevicesList.SelectedDevSerial), LC.Localizer["Messages.Confirmation"], MessageBoxButtons.OKCancel, MessageBoxIconA.Question) != DialogResult.OK)
                    {
                        if (ContentNotify != null)
                            ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StartContentNotify, ObjectCount));
                        return;
                    }
                    BaseDevices.DelDevice(DevicesList.SelectedDevice);
                }
                else
                    BaseDevices.DelDevice(DevicesList.SelectedDevice);


                // Fields are cleared and the list reloaded so the deleted device disappears from
                // both.
                ClearContent();
                FillLViewDevices();
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StartContentNotify, ObjectCount));
            }
            else
            {
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.ContentNotifyFail, ObjectCount));
            }
        }

        /// <summary>
        /// Fast delete path: needs a connection, a selected device that is inactive, and the same
        /// one or two confirmations as BItemDel_Click, then calls DelDeviceExtra. Afterwards it
        /// sends the device notifications and may offer deleting the measured object the device was
        /// assigned to.
        /// </summary>
        private void BItemDelExtra_Click(object sender, EventArgs e)
        {
            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }

            // Id, type and measured object are read while the device is still selected; -1 for the
            // measured object stands for none and ends the method after the notifications.
            int idDel = DevicesList.SelectedDevice;
            int devTypeDel = DevicesList.SelectedDevType;
            int idMObj = DevicesList.SelectedMObj.IsNull ? -1 : DevicesList.SelectedMObj.Value;

            if (idDel < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.ChoiceDevice"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            // This path checks the selection and the active flag, not the sensor count that
            // ReadyToDel checks in BItemDel_Click.
            if (DevicesList.SelectedActive)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MustStopDevice"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }
  
            if (TorlafenMessageBox.Show(string.Format(LC.Localizer["Devices.ConfirmDelDevice"], DevicesList.SelectedDevSerial),
                    LC.Localizer["Messages.Confirmation"], MessageBoxButtons.OKCancel, MessageBoxIconA.Question) != DialogResult.OK)
            {
                if (ContentNotify != null)
                    ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StartContentNotify, ObjectCount));
                return;
            }

            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StopContentNotify, ObjectCount));

            if (BaseDevices.DevToMMCProcessInfo(DevicesList.SelectedDevice))
            {
                if (TorlafenMessageBox.Show(string.Format(LC.Localizer["Devices.DelDeviceHasMMC"], DevicesList.SelectedDevSerial),
                        LC.Localizer["Messages.Confirmation"], MessageBoxButtons.OKCancel, MessageBoxIconA.Question) != DialogResult.OK)
                {
                    if (ContentNotify != null)
                        ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StartContentNotify, ObjectCount));
                    return;
                }

                BaseDevices.DelDeviceExtra(DevicesList.SelectedDevice);
            }
            else
                BaseDevices.DelDeviceExtra(DevicesList.SelectedDevice);

            ClearContent();
            // ClearContent leaves the sensor rows, so they are removed here and none of the
            // deleted device's sensors stay visible.
            tableModel1.Clear();

            FillLViewDevices();
            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StartContentNotify, ObjectCount));

            // The selection was reset by the refresh, so the device id and type are sent from the
            // values captured before the delete.
            SendSensorChangeNotifications(
                (DeviceType)devTypeDel, 
                idDel, 
                CardFiles.ctDevice, 
                ModTypes.MT_Delete, 
                idDel
                );

            if (idMObj < 0)
                return;

            // Offers deleting the measured object as well; a card-file delete for the vehicle card
            // is posted only when DelVehicleWithConfirm returns true.
            BaseVehiclesDel delVeh = new BaseVehiclesDel(idMObj);
            if (delVeh.DelVehicleWithConfirm(LC.Localizer["Devices.ConfirmDelVeh"]))
            {
                AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(CardFiles.ctVehicle, ModTypes.MT_Delete, idMObj, AGS.ApplicationToken)
                    { S_Free1 = 111, S_Free2 = 222 }, typeof(MSG_CardFileMsgReply));
            }
        }
        #endregion

        /// <summary>
        /// True only when exactly one sensor row is selected; zero or several selected rows show
        /// the same error and return false.
        /// </summary>
        private bool SensorIsChecked()
        {
            if (TabXP_Sensors.SelectedItems.Length == 0 || TabXP_Sensors.SelectedItems.Length > 1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.DevChoiceSen"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return (false);
            }
            return (true);
        }

        #region ContextMenu Sensor Events
        /// <summary>
        /// Chooses the calibration dialog by device type: Teltonika2021 and iTek_V20 go to the
        /// newer SetCalibration dialog, every other type to FCalibrations, which is driven by
        /// CalibTypes.MainDict.
        /// </summary>
        private void CMItemCalibSen_Click(object sender, EventArgs e)
        {
            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }

            if (!SensorIsChecked())
                return;

            DeviceType devType = (DeviceType)DevicesList.SelectedDevType;
            int devSubtype = DevicesList.SelectedDevSubtype;
            // The sensor comes from the row Tag set in FillSensorsLVs.
            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;

            if (devType != DeviceType.Teltonika2021 && devType != DeviceType.iTek_V20)
            {
                ShowOldCalibrationDialog(devType, devSubtype, sensor);
            }
            else
            {
                ShowNewCalibrationDialog(devType, devSubtype, sensor);
            }
        }

        /// <summary>
        /// Clears the whole calibration XML of the selected sensor after a Yes/No question. The
        /// menu item is enabled and shown only for iTek devices, and any other type throws
        /// InvalidOperationException here.
        /// </summary>
        private void CMItemDeleteAllCalibrations_Click(object sender, EventArgs e)
        {
            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }

            if (!SensorIsChecked())
                return;

            DeviceType devType = (DeviceType)DevicesList.SelectedDevType;

            if (devType != DeviceType.iTek)
            {
                throw new InvalidOperationException($"All calibration cannot be deleted for this device type. {devType}");
            }

            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;

            if (TorlafenMessageBox.Show(
                    string.Format(LC.Localizer["Devices.DeleteAllCalibrations"], sensor.PlaceName),
                    LC.Localizer["Messages.Question"],
                    MessageBoxButtons.YesNo,
                    MessageBoxIconA.Warning) != DialogResult.Yes)
            {
                return;
            }

            // The notifications go out only if the update reports success.
            if (BaseSensor.ModSensorsConfigCalib(
                    sensor.IdSensor,
                    "" // make sure existing config is deleted
                    ))
            {
                SendSensorChangeNotifications(
                    devType,
                    DevicesList.SelectedDevice,
                    CardFiles.ctCalibration,
                    ModTypes.MT_Update,
                    sensor.IdSensor.Value);
            }
        }

        /// <summary>
        /// Looks up the allowed calibration types by device type, sensor type and kind; with no
        /// entry or an empty list the sensor cannot be calibrated and an error names the sensor
        /// type and device type.
        /// </summary>
        private void ShowOldCalibrationDialog(DeviceType deviceType, int subtype, BaseSensor sensor)
        {
            CalibKey key = new CalibKey(deviceType, (SensorTypes)sensor.TypeGlobalID.Value, sensor.Kind);
            List<CalibTypeVal> lstCalibTypes = null;
            CalibTypes.MainDict.TryGetValue(key, out lstCalibTypes);
            if (lstCalibTypes == null || lstCalibTypes.Count <= 0)
            {
                TorlafenMessageBox.Show(string.Format(LC.Localizer["Devices.SensorTypeNoCalib"],
                    sensor.TypeName, DevTypes.GetTypeName(deviceType, subtype)),
                    LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);

                return;
            }

            // The calibration is read again from the database and copied onto the row's sensor so
            // the dialog starts from the stored value rather than the one loaded with the table.
            BaseSensorRead sensorRead = new BaseSensorRead();
            sensorRead.Read(sensor.IdSensor.Value);
            sensor.Calibration = sensorRead.Calibration;
            FCalibrations dlg = new FCalibrations(key, sensor, DevicesList.SelectedDevSerial);
            // On OK a device change and a calibration card-file message with MT_None and record id
            // -1 are posted.
            if (dlg.ShowDialog() == DialogResult.OK)
                SendSensorChangeNotifications(deviceType, DevicesList.SelectedDevice, CardFiles.ctCalibration, ModTypes.MT_None, -1);
        }

        /// <summary>
        /// Refuses sensor types listed for the device type in SensorsExcludedFromCalibration;
        /// deviceType must be one of that dictionary's keys, which CMItemCalibSen_Click ensures
        /// before calling.
        /// </summary>
        private void ShowNewCalibrationDialog(DeviceType deviceType, int subtype, BaseSensor sensor)
        {
            if (SensorsExcludedFromCalibration[deviceType].Contains((SensorTypes)sensor.TypeGlobalID.Value))
            {
                TorlafenMessageBox.Show(string.Format(LC.Localizer["Devices.SensorTypeNoCalib"],
                    sensor.TypeName, DevTypes.GetTypeName(deviceType, subtype)),
                    LC.Localizer["Messages.Error"],
                    MessageBoxButtons.OK,
                    MessageBoxIconA.Error);

                return;
            }

            SetCalibration calib = new SetCalibration(sensor, deviceType);

            if (calib.ShowDialog() == DialogResult.OK)
            {
                SendSensorChangeNotifications(deviceType, DevicesList.SelectedDevice, CardFiles.ctCalibration, ModTypes.MT_None, -1);
            }
        }

        /// <summary>
        /// Posts two messages in order: a device change for idDevice and deviceType, then a
        /// card-file message with the given kind, modification type and record id, tagged with the
        /// application token. Callers pass MT_None and -1 when no single record is meant.
        /// </summary>
        private void SendSensorChangeNotifications(DeviceType deviceType, int idDevice, CardFiles cardFileType, ModTypes modType, int recId)
        {
            AGS.CliConn.PostMsg(new MSG_DeviceChangePacket(idDevice, deviceType), typeof(MSG_DeviceChangeReply));

            AGS.CliConn.PostMsg(new MSG_CardFileMsgPacket(
                cardFileType,
                modType,
                recId,
                AGS.ApplicationToken), typeof(MSG_CardFileMsgReply));
        }

        /// <summary>
        /// Opens the sensor editor for the selected row's sensor; its InitContent runs between Stop
        /// and Start notifications. On OK the device is loaded again through SetContent before the
        /// notifications, so the table shows the saved sensor.
        /// </summary>
        private void CMItemEditSen_Click(object sender, EventArgs e)
        {
            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }
            if (!SensorIsChecked())
                return;

            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;

            FEditSensor frmEditSensor = new FEditSensor(sensor);

            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StopContentNotify, ObjectCount));

            frmEditSensor.InitContent();

            if (ContentNotify != null)
                ContentNotify(this, new ContentNotifyArgs(ActIndex, EContentNotifyType.StartContentNotify, ObjectCount));

            if (frmEditSensor.ShowDialog() == DialogResult.OK)
            {
                SetContent(DevicesList.SelectedDevice);

                SendSensorChangeNotifications(
                    (DeviceType)DevicesList.SelectedDevType, 
                    DevicesList.SelectedDevice, 
                    CardFiles.ctSensor, 
                    ModTypes.MT_Update, 
                    sensor.IdSensor.Value
                    );
            }
        }

        /// <summary>
        /// Deletes the selected sensor after confirmation and notifies with its id only when
        /// DelSensor reports success.
        /// </summary>
        private void CMItemDelSen_Click(object sender, EventArgs e)
        {
            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }
            // The device type is read from the list here and used only for the notification.
            DeviceType deviceType = (DeviceType)DevicesList.SelectedDevType;

            if (!SensorIsChecked())
                return;

            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;

            if (TorlafenMessageBox.Show(string.Format(LC.Localizer["Devices.ConfirmDelSensor"], sensor.PlaceName),
                    LC.Localizer["Messages.Confirmation"], MessageBoxButtons.OKCancel, MessageBoxIconA.Question) != DialogResult.OK)
                return;

            if (BaseSensor.DelSensor(sensor.IdSensor))
                SendSensorChangeNotifications(deviceType, DevicesList.SelectedDevice, CardFiles.ctSensor, ModTypes.MT_Delete, sensor.IdSensor.Value);
        }

        /// <summary>
        /// Adds a sensor through the wizard chosen by device type. The device is read again from
        /// the database rather than taken from mBaseDevRead, and a failed read returns without a
        /// message.
        /// </summary>
        private void CMItemAddSen_Click(object sender, EventArgs e)
        {
            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }

            int idxDev = DevicesList.SelectedDevice;

            if (idxDev < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.SelectDev"], "", MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }

            BaseDevicesRead dev = new BaseDevicesRead();
            if (!dev.Read(idxDev))
                return;

            DeviceType deviceType = (DeviceType)dev.GlobalTypeID.Value;
            IWizSensor frm;
            switch (deviceType)
            {
                case DeviceType.GoSafe:
                    frm = new FWizSensorOffLine(dev);
                    break;
                case DeviceType.GoSafeRPK:
                    frm = new FWizSensorRPK(dev);
                    break;
                case DeviceType.GoSafe200:
                    frm = new FWizSensorOnline(dev);
                    break;
                case DeviceType.Teltonika2021:
                    {
                        // For Teltonika2021 the selectable inputs are built from the parameter
                        // info for this device's subtype and passed, with the predefined sensors,
                        // to the generic AddSensor form.
                        var ioDescription = SensorInputConverter.FromTeltonika2021Parameters(
                            TeltonikaParametersInfo.GetInstance()
                            .GetParamInfoList(dev.Subtype.Value)
                            .Cast<IParameterInfo>());

                        frm = new AddSensor(dev, ioDescription, Teltonika2021.PredefinedSensors);
                    }
                    break;
                case DeviceType.iTek_V20:
                    {
                        // For iTek_V20 the inputs come from the telemetry value descriptions,
                        // which do not depend on the subtype.
                        var ioDescription = SensorInputConverter.FromITekTelemetry(
                            Torlafen.Utils.DeviceSharedObj.ITekV2.TelemetricDataDescription.TelemetricDataInfo.GetInstance()
                            .GetValueDescriptionList());

                        frm = new AddSensor(dev, ioDescription, ITekV20.PredefinedSensors);
                    }
                    break;
                case DeviceType.GoSafeBrano:
                    frm = new FWizSensorGosafe(dev);
                    break;
                case DeviceType.GoSafe2057:
                    frm = new FWizSensorGosafeTK(dev);
                    break;
                case DeviceType.iTek:
                    frm = new FWizSensoriTEK(dev);
                    break;
                case DeviceType.GoSafePersonal:
                    frm = new FWizSensorGosafePersonal(dev);
                    break;
                case DeviceType.AMBITLite_V2:
                    frm = new FWizSensorVT3XX(dev);
                    break;
                case DeviceType.Stepp:
                    frm = new FWizSensorStepp(dev);
                    break;
                case DeviceType.SatelitarnyPiesPK_01:
                    frm = new FWizSensorSatDog(dev);
                    break;
                case DeviceType.Teltonika:
                    frm = new FWizSensorTeltonika(dev);
                    break;
                case DeviceType.GoSafe2056:
                    frm = new FWizSensorGosafeG626(dev);
                    break;
                // Types without a wizard show an info message and return before any form is
                // created.
                default:
                    TorlafenMessageBox.Show(LC.Localizer["Devices.DevTypeNoService"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Question);
                    return;
            }
            // Every branch that reaches here has assigned frm, so InitContent always has a form.
            frm.InitContent();

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // After OK the panel is cleared and a device change plus a sensor card-file
                // message with MT_None and -1 are posted.
                ClearContent();
                SendSensorChangeNotifications(
                    deviceType, 
                    DevicesList.SelectedDevice, 
                    CardFiles.ctSensor, 
                    ModTypes.MT_None, 
                    -1
                    );
            }
        }

        /// <summary>
        /// Decides which type-specific items the sensor menu shows for the selected row. All of
        /// them are hidden first, so with zero or several rows selected none appears and nothing
        /// carries over from an earlier opening.
        /// </summary>
        private void ContextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            DeviceType devType = (DeviceType)DevicesList.SelectedDevType;

            CMItemSwimFilter.Visible = false;
            CMItemTempFilter.Visible = false;
            CMItemRFIDFilter.Visible = false;
            CMItemRCS_Sonda.Visible = false;
            CMItemFuelCAN.Visible = false;
            CMItemDeleteAllCalibrations.Visible = false;
            if (TabXP_Sensors.SelectedItems.Length == 0 || TabXP_Sensors.SelectedItems.Length > 1)
                return;

            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;
            // The float and RFID items use the same helper tests as their click handlers.
            CMItemSwimFilter.Visible = IsFuelSwimmerEnabled(devType, (SensorTypes)sensor.TypeGlobalID.Value);

            {
                SqlBoolean isTeltonika = devType == DeviceType.Teltonika;
                // True only for Binary sensors on Teltonika devices; together with input index 16
                // it decides the RCS probe item, the same test CMItemRCS_Sonda_Click repeats.
                SqlBoolean isJmInSensor = isTeltonika && sensor.TypeGlobalID == (int)SensorTypes.Binary;

                if (isJmInSensor && sensor.DevInIndex == 16)
                    CMItemRCS_Sonda.Visible = true;
                else
                    CMItemRCS_Sonda.Visible = false;
            }

            CMItemTempFilter.Visible = sensor.TypeGlobalID.Value == (int)SensorTypes.Temperature;
            CMItemRFIDFilter.Visible = IsRfidFilterEnable(devType, (SensorTypes)sensor.TypeGlobalID.Value);
            // FuelCAN is shown for any device type, but its click handler acts only for Teltonika,
            // GoSafeBrano and iTek.
            CMItemFuelCAN.Visible = sensor.TypeGlobalID.Value == (int)SensorTypes.FuelCAN;
            // Delete-all-calibrations appears only for iTek sensors that already hold calibration
            // XML.
            CMItemDeleteAllCalibrations.Visible = devType == DeviceType.iTek && !string.IsNullOrEmpty(sensor.Calibration);
        }

        /// <summary>
        /// Edits the RCS probe compensation of a Teltonika binary sensor at input 16 and saves the
        /// dialog's XML as the sensor's connection info through ModConnInfo, not as its parameters.
        /// An empty XML result saves nothing and sends no notification.
        /// </summary>
        private void CMItemRCS_Sonda_Click(object sender, EventArgs e)
        {
            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }

            DeviceType deviceType = (DeviceType)DevicesList.SelectedDevType;

            if (!SensorIsChecked())
                return;

            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;
            SqlBoolean isTeltonika = deviceType == DeviceType.Teltonika;
            SqlBoolean isJmInSensor = isTeltonika && sensor.TypeGlobalID == (int)SensorTypes.Binary;

            if (isJmInSensor && sensor.DevInIndex == 16)
            {
                FEditRCS_SondCompensation editSondForm = new FEditRCS_SondCompensation(sensor);
                editSondForm.Initcontent();
                if (editSondForm.ShowDialog(this) == DialogResult.OK)
                {
                    string strXml = editSondForm.GetXmlParams();
                    if (strXml.Length == 0)
                        return;

                    if (BaseSensor.ModConnInfo(sensor.IdSensor, DevicesList.SelectedDevice, strXml))
                    {
                        SendSensorChangeNotifications(
                            deviceType, 
                            DevicesList.SelectedDevice, 
                            CardFiles.ctSensor, 
                            ModTypes.MT_Update, 
                            sensor.IdSensor.Value
                            );
                    }
                }
            }
        }

        /// <summary>
        /// Edits the fuel float filter settings and stores the dialog's XML as sensor parameters;
        /// an empty XML result saves nothing and sends no notification.
        /// </summary>
        private void CMItemSwimFilter_Click(object sender, EventArgs e)
        {
            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }

            DeviceType deviceType = (DeviceType)DevicesList.SelectedDevType;

            if (!SensorIsChecked())
                return;

            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;

            if (IsFuelSwimmerEnabled(deviceType, (SensorTypes)sensor.TypeGlobalID.Value))
            {
                FEditSwimmerFilter editSwmForm = new FEditSwimmerFilter(sensor);
                if (editSwmForm.ShowDialog(this) == DialogResult.OK)
                {
                    string strXml = editSwmForm.GetXmlParams();
                    if (strXml.Length == 0)
                        return;

                    if (BaseSensor.ModSensorsParams(sensor.IdSensor, strXml))
                    {
                        SendSensorChangeNotifications(
                            deviceType, 
                            DevicesList.SelectedDevice, 
                            CardFiles.ctSensor, 
                            ModTypes.MT_Update, 
                            sensor.IdSensor.Value
                            );
                    }
                }
            }
        }

        /// <summary>
        /// Temperature filter settings are stored as sensor parameters; the handler acts only when
        /// the selected sensor is a Temperature sensor, on any device type.
        /// </summary>
        private void CMitemTempFilterClick(object sender, EventArgs e)
        {
            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }

            DeviceType deviceType = (DeviceType)DevicesList.SelectedDevType;

            if (!SensorIsChecked())
                return;

            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;

            if (sensor.TypeGlobalID == (int)SensorTypes.Temperature)
            {
                FEditTempFilter editTempFilterForm = new FEditTempFilter(sensor);
                editTempFilterForm.Initcontent();
                if (editTempFilterForm.ShowDialog(this) == DialogResult.OK)
                {
                    string strXml = editTempFilterForm.GetXmlParams();
                    if (BaseSensor.ModSensorsParams(sensor.IdSensor, strXml))
                    {
                        SendSensorChangeNotifications(
                            deviceType, 
                            DevicesList.SelectedDevice, 
                            CardFiles.ctSensor, 
                            ModTypes.MT_Update, 
                            sensor.IdSensor.Value
                            );
                    }
                }
            }
        }

        /// <summary>
        /// RFID filter settings, gated by IsRfidFilterEnable and stored as sensor parameters.
        /// </summary>
        private void CMItemRFIDFilterClick(object sender, EventArgs e)
        {
            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }

            DeviceType deviceType = (DeviceType)DevicesList.SelectedDevType;

            if (!SensorIsChecked())
                return;

            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;

            if (IsRfidFilterEnable(deviceType, (SensorTypes)sensor.TypeGlobalID.Value))
            {
                FEditRFIDFilter editRfidFilterForm = new FEditRFIDFilter(sensor);
                editRfidFilterForm.Initcontent();
                if (editRfidFilterForm.ShowDialog(this) == DialogResult.OK)
                {
                    string strXml = editRfidFilterForm.GetXmlParams();
                    if (BaseSensor.ModSensorsParams(sensor.IdSensor, strXml))
                    {
                        SendSensorChangeNotifications(
                            deviceType, 
                            DevicesList.SelectedDevice, 
                            CardFiles.ctSensor, 
                            ModTypes.MT_Update, 
                            sensor.IdSensor.Value
                            );
                    }
                }
            }
        }

        /// <summary>
        /// True for Fuel sensors on Teltonika, GoSafeBrano, iTek, Teltonika2021 or iTek_V20
        /// devices; any other pairing returns false.
        /// </summary>
        private static bool IsFuelSwimmerEnabled(DeviceType deviceType, SensorTypes sensorTypes)
        {
            return sensorTypes == SensorTypes.Fuel &&
                   (deviceType == DeviceType.Teltonika ||
                    deviceType == DeviceType.GoSafeBrano ||
                    deviceType == DeviceType.iTek ||
                    deviceType == DeviceType.Teltonika2021 ||
                    deviceType == DeviceType.iTek_V20);
        }

        /// <summary>
        /// True for RFID sensors on Teltonika, Teltonika2021 or iTek_V20 devices only.
        /// </summary>
        private static bool IsRfidFilterEnable(DeviceType deviceType, SensorTypes sensorType)
        {
            return sensorType == SensorTypes.RFID &&
                   (deviceType == DeviceType.Teltonika ||
                    deviceType == DeviceType.Teltonika2021 ||
                    deviceType == DeviceType.iTek_V20);
        }

        private void CMItemFuelCAN_Click(object sender, EventArgs e)
        {
            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }

            DeviceType deviceType = (DeviceType)DevicesList.SelectedDevType;

            if (!SensorIsChecked())
                return;

            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;
            // Three device types accept CAN fuel settings; for any other type, or a sensor not of
            // FuelCAN type, the click does nothing.
            SqlBoolean isFuelCanDeviceType = (deviceType == DeviceType.Teltonika || deviceType == DeviceType.GoSafeBrano || deviceType == DeviceType.iTek);
            if (isFuelCanDeviceType && sensor.TypeGlobalID == (int)SensorTypes.FuelCAN)
            {
                // The dialog is built from the current parameter XML and MembersToXml returns the
                // edited values; an empty string saves nothing.
                FEditFuelCAN editFParForm = new FEditFuelCAN(sensor.Params);
                if (editFParForm.ShowDialog(this) == DialogResult.OK)
                {
                    string strXml = editFParForm.MembersToXml();
                    if (strXml.Length == 0)
                        return;

                    if (BaseSensor.ModSensorsParams(sensor.IdSensor, strXml))
                    {
                        SendSensorChangeNotifications(
                            deviceType, 
                            DevicesList.SelectedDevice, 
                            CardFiles.ctSensor, 
                            ModTypes.MT_Update, 
                            sensor.IdSensor.Value
                            );
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Auxiliary Methods


        /// <summary>
        /// Only a nonempty new selection loads content, so clearing the selection leaves the panel
        /// as it was.
        /// </summary>
        private void DevicesList_SelectionChanged(object sender, SelectionEventArgs e)
        {
            if (e.NewSelectedIndicies.Length != 0)
                SetContent(DevicesList.SelectedDevice);
        }

        private void BItemHelp_Click(object sender, EventArgs e)
        {
            AGS.ShowHelp(this, "FListDevices");
        }

        /// <summary>
        /// Toggles the selected device between active and inactive. Activation needs a measured
        /// object and runs the NoCalibs checks before asking; deactivation only asks. The
        /// connection is checked only after a Yes answer.
        /// </summary>
        private void BtnDevActive_Click(object sender, EventArgs e)
        {
            // Computed from the flag before any change, so it holds the target state.
            SqlBoolean devState = new SqlBoolean(!DevicesList.SelectedActive);

            DialogResult res;
            if (DevicesList.SelectedActive)
                res = TorlafenMessageBox.Show(LC.Localizer["Devices.MsgDevDeactive"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question);
            else
            {
                // Without a measured object the device cannot be activated; the message only
                // informs, and the method returns.
                if (DevicesList.SelectedMObj.IsNull)
                {
                    res = TorlafenMessageBox.Show(LC.Localizer["Devices.MsgDevNoCar"], LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Question);
                    return;
                }
                else
                {
                    // Shows messages about missing parameters or calibrations before the
                    // activation question is asked.
                    NoCalibs();
                    res = TorlafenMessageBox.Show(LC.Localizer["Devices.MsgDevActive"], LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question);
                }
            }
            if (res != DialogResult.Yes)
                return;

            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }

            // The controls and the list flag change, and the device-change message goes out, only
            // if the database update succeeded.
            if (BaseDevices.ChDevState(DevicesList.SelectedDevice, devState))
            {
                SetCtrlsDevState(devState.Value);
                DevicesList.SelectedActive = devState.Value;
                AGS.CliConn.PostMsg(new MSG_DeviceChangePacket(DevicesList.SelectedDevice, (DeviceType)DevicesList.SelectedDevType), typeof(MSG_DeviceChangeReply));
            }

            // After a Yes answer with a connection the list is reloaded either way, and the
            // selection restored by id.
            int idx = DevicesList.SelectedDevice;
            DevicesList.RefreshList();
            ObjectCount = DevicesList.RowCount;

            DevicesList.SelectedDevice = idx;
        }

        /// <summary>
        /// Toggles the reset SMS flag of the loaded device. Turning it on needs a phone number,
        /// turning it off does not. After confirmation and a connection check, ModDevice writes the
        /// new flag together with the unchanged phone number.
        /// </summary>
        private void BtnActivePhone_Click(object sender, EventArgs e)
        {
            SqlBoolean phoneState = new SqlBoolean(!mBaseDevRead.IsActivePhone.Value);

            if (!mBaseDevRead.IsActivePhone.Value && mBaseDevRead.Phone.Length < 1)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.NoPhoneNr"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            // The question text uses the ON or OFF wording of the target state.
            string ss = phoneState.Value == true ? LC.Localizer["Devices.ResetSmsON1"] : LC.Localizer["Devices.ResetSmsOFF1"];
            if (TorlafenMessageBox.Show(string.Format(LC.Localizer["Devices.ChResetSmsState"], ss),
                LC.Localizer["Messages.Question"], MessageBoxButtons.YesNo, MessageBoxIconA.Question) != DialogResult.Yes)
                return;

            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }
            if (BaseDevices.ModDevice(mBaseDevRead.IdDevice, phoneState, mBaseDevRead.Phone))
            {
                SetCtrlsPhoneState(phoneState.Value);
                AGS.CliConn.PostMsg(new MSG_DeviceChangePacket(DevicesList.SelectedDevice, (DeviceType)DevicesList.SelectedDevType), typeof(MSG_DeviceChangeReply));
            }

            int idx = DevicesList.SelectedDevice;
            DevicesList.RefreshList();
            ObjectCount = DevicesList.RowCount;

            DevicesList.SelectedDevice = idx;
        }

        /// <summary>
        /// Checks whether the loaded device's sensors are ready for activation and returns true
        /// when it stopped at a problem. For each sensor it asks when no parameters are connected,
        /// and any answer but Yes stops. Then every parameter whose type is an authorized
        /// calibration type must appear among the calibration XML's parameter types, otherwise a
        /// message names sensor, parameter and type. Example: authorized [A, B], calibrated [A], a
        /// parameter of type B stops with a message. Returns false when all sensors pass or no
        /// device is loaded.
        /// </summary>
        private bool NoCalibs()
        {
            // Dev selected must be correct
            if (mBaseDevRead != null)
            {
                // All sensors must have calibrations
                foreach (BaseSensor s in mBaseDevRead.SensorsList)
                {
                    // Parameters are read straight from the database, with one query per sensor.
                    List<BaseParameter> lstCar = GetParamsFromDB(s);
                    // When GetParamsFromDB fails with an SQL error it returns null. If the user
                    // then answers Yes, the parameter loop below is skipped for this sensor.
                    if (lstCar == null || lstCar.Count <= 0)
                    {
                        if (TorlafenMessageBox.Show(string.Format(LC.Localizer["Devices.MsgSensorNoConnectParam"], s.PlaceName),
                            LC.Localizer["Messages.Info"], MessageBoxButtons.YesNoCancel, MessageBoxIconA.Question) != DialogResult.Yes)
                        {
                            return (true);
                        }
                    }

                    // A null or empty list of authorized types, or a null parameter list, skips
                    // the calibration check for this sensor.
                    List<ParamTypes> authPar = AuthorizedCalibsPar(mBaseDevRead, s);
                    if (authPar != null && authPar.Count > 0 && lstCar != null)
                    {
                        XmlCalibration xmlCalib = new XmlCalibration(s.Calibration);
                        List<ParamTypes> calPar = xmlCalib.GetCalibsParTypes();
                        foreach (BaseParameter item in lstCar)
                        {
                            // A parameter counts as calibrated when the calibration XML lists
                            // exactly its parameter type.
                            ParamTypes idx = (ParamTypes)item.IdParamType.Value;

                            if (authPar.IndexOf(idx) >= 0 && calPar.IndexOf(idx) < 0)
                            {
                                TorlafenMessageBox.Show(string.Format(LC.Localizer["Devices.MsgDevNoCalib"], s.PlaceName,
                                    item.ParamName, MOParamTypes.Dict[idx]), LC.Localizer["Messages.Info"], MessageBoxButtons.OK, MessageBoxIconA.Question);
                                return (true);
                            }
                        }
                    }
                }
            }
            return (false);
        }

        /// <summary>
        /// Reads the type id and name of every parameter attached to the sensor with a
        /// parameterized query, trimming the names. Returns an empty list when there are none and
        /// null after an SqlException, which is logged and shown to the user; other exception types
        /// are not caught here.
        /// </summary>
        private List<BaseParameter> GetParamsFromDB(BaseSensor sensor)
        {
            SqlStmt stmt = null;
            List<BaseParameter> lstPars = new List<BaseParameter>();
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                stmt.Append("select idParamType, name from Parameters where idSensor = @idSensor ");
                stmt.AddParameter("@idSensor", SqlDbType.Int, sensor.IdSensor);
                stmt.PrepareQuery();

                stmt.Execute();

                while (stmt.Read())
                {
                    BaseParameter par = new BaseParameter();
                    par.IdParamType = stmt.GetSqlInt32(0);
                    par.ParamName = stmt.GetString(1).Trim();
                    lstPars.Add(par);
                }
                // The statement is closed here on success and in the catch block on an
                // SqlException.
                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException e1)
            {
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.FatalError, e1);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e1.Message, LC.Localizer["Messages.SqlError"],
                    MessageBoxButtons.OK, MessageBoxIconA.Error);
                return (null);
            }

            return (lstPars);
        }

        /// <summary>
        /// Lists the parameter types that calibrations may target for this device type, sensor type
        /// and kind, in the dictionary's order; null when no calibration types are defined.
        /// </summary>
        private List<ParamTypes> AuthorizedCalibsPar(BaseDevices dev, BaseSensor s)
        {
            CalibKey key = new CalibKey((DeviceType)dev.GlobalTypeID.Value, (SensorTypes)s.TypeGlobalID.Value, s.Kind);
            List<CalibTypeVal> lstCalibTypes = null;
            CalibTypes.MainDict.TryGetValue(key, out lstCalibTypes);
            if (lstCalibTypes == null || lstCalibTypes.Count <= 0)
                return (null);

            List<ParamTypes> parTypes = new List<ParamTypes>();
            foreach (CalibTypeVal item in lstCalibTypes)
                parTypes.Add(item.ParamType);

            return (parTypes);
        }

        /// <summary>
        /// Asks the host to open the measured object card for the device's measured object, passing
        /// the owner and the selected sensor id, each -1 when absent. Without access to
        /// FCardMObjects an error is shown instead.
        /// </summary>
        private void BItemGoTo_Click(object sender, EventArgs e)
        {
            MsgSelectMO mo = new MsgSelectMO()
            {
                Owner = DevicesList.SelectedOwner.IsNull ? -1 : DevicesList.SelectedOwner.Value,
                SensorID = GetSensorId()
            };

            int idxMO = DevicesList.SelectedMObj.IsNull ? -1 : DevicesList.SelectedMObj.Value;

            if (!AGS.Glob.User.AccessToForm("FCardMObjects"))
                TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            else
            {
                if (FormMessage != null)
                    FormMessage(this, new FormMessageArgs(idxMO, EFormMessageType.MajorContentNotify, Info.IdForm,
                    FormMessageArgs.GetId(FormMsgsTypes.ptListDevice, FormMsgsTypes.ftMeasObjCard), mo));
            }
        }

        /// <summary>
        /// Same for the vehicle card, except the form is looked up by name first and nothing
        /// happens when it is not found; access is checked against the found form.
        /// </summary>
        private void StripMenuCar_Click(object sender, EventArgs e)
        {
            MsgSelectCar mc = new MsgSelectCar();
            mc.Owner = DevicesList.SelectedOwner.IsNull ? -1 : DevicesList.SelectedOwner.Value;

            int idxMO = DevicesList.SelectedMObj.IsNull ? -1 : DevicesList.SelectedMObj.Value;

            FormInfo info = AGS.GetFormByName("FCardCars");
            if (info == null)
                return;

            if (!AGS.Glob.User.HasAccessToForm(info))
                TorlafenMessageBox.Show(LC.Localizer["Common.NoPrivilages"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            else
            {
                if (FormMessage != null)
                    FormMessage(this, new FormMessageArgs(idxMO, EFormMessageType.MajorContentNotify, Info.IdForm,
                    FormMessageArgs.GetId(1500, (ushort)info.IdForm), mc));
            }
        }

        /// <summary>
        /// Handles a device selection request from another form: only MajorContentNotify messages
        /// whose payload type name is MsgSelectDev. The search box is cleared first so the filter
        /// cannot hide the device, and a positive message index wins over the payload's Idx. Focus
        /// then moves to the selected row and the requested sensor row is selected.
        /// </summary>
        public override void FormMessageProc(Form sender, FormMessageArgs args)
        {
            if (args.MessageType == EFormMessageType.MajorContentNotify)
            {
                if (args.Params.GetType().Name == "MsgSelectDev")
                {
                    MsgSelectDev msg = args.Params as MsgSelectDev;
                    if (msg == null)
                        return;

                    TBoxFilter.Text = "";
                    if ((int)args.Index > 0)
                        DevicesList.SelectedDevice = (int)args.Index;
                    else
                        DevicesList.SelectedDevice = msg.Idx;
                    DevicesList.FocusedCell = new CellPos(DevicesList.SelectedRow, 1);

                    SelectRowBySensor(msg.SensorID);
                }
            }
        }

        /// <summary>
        /// Double-clicking the type label reloads the list while keeping the selection.
        /// </summary>
        private void LabelDevType_DoubleClick(object sender, EventArgs e)
        {
            RefreshContent();
        }

        /// <summary>
        /// Replaces the selected inactive device with a new one of the same type and subtype whose
        /// serial number comes from the exchange dialog. The old device is set inactive, the new
        /// one saved, records switched from old to new, and both changes posted; a failed Save or
        /// SwitchDev ends the method without refreshing the view.
        /// </summary>
        private void BItemDevExch_Click(object sender, EventArgs e)
        {
            if (DevicesList.SelectedDevice < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.SelectDev"], "", MessageBoxButtons.OK, MessageBoxIconA.Information);
                return;
            }

            if (DevicesList.SelectedActive == true)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.MustStopDevice"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            int type = DevicesList.SelectedDevType;
            int subtype = DevicesList.SelectedDevSubtype;

            FDevExch frm = new FDevExch((DeviceType)type, subtype);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                int idOld = -1, idNew = -1;
                // The connection is checked only after the dialog returns OK.
                if (!AGS.CliConn.IsConnected)
                {
                    TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                    return;
                }

                BaseDevicesSave save = new BaseDevicesSave();
                idOld = DevicesList.SelectedDevice;

                save.SerialNR = frm.DevNr;
                save.GlobalTypeID = new SqlInt32(DevicesList.SelectedDevType);
                save.Subtype = new SqlByte((byte)DevicesList.SelectedDevSubtype);
                // Deactivate the device being replaced
                SqlBoolean sqlState = new SqlBoolean(false);
                if (BaseDevices.ChDevState(DevicesList.SelectedDevice, sqlState))
                    AGS.CliConn.PostMsg(new MSG_DeviceChangePacket(DevicesList.SelectedDevice, (DeviceType)DevicesList.SelectedDevType), typeof(MSG_DeviceChangeReply));

                // Save reports failure with SqlStmt.NullInt; only on success is IdDevice taken as
                // the new id.
                if (save.Save() != SqlStmt.NullInt)
                    idNew = (save.IdDevice.Value);
                else
                    return;

                if (!BaseDevices.SwitchDev(idOld, idNew))
                    return;

                // The new device is announced with its own id and the type it was saved with.
                AGS.CliConn.PostMsg(new MSG_DeviceChangePacket(idNew, (DeviceType)save.GlobalTypeID.Value), typeof(MSG_DeviceChangeReply));

                // To refresh all data in List
                ClearContent();
                // Clearing the search box keeps the new serial number from being filtered out
                // before SetContent selects it.
                TBoxFilter.Text = "";
                FillLViewDevices();
                SetContent(idNew);

                // Set focus on current device after save
                DevicesList.FocusedCell = new CellPos(DevicesList.SelectedRow, 1);
            }
        }

        /// <summary>
        /// Shows the parameter XML held by the row's sensor, which is the value loaded with the
        /// table, not read again.
        /// </summary>
        private void CMIParams_Click(object sender, EventArgs e)
        {
            if (!SensorIsChecked())
                return;
            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;

            FXMLViewer spv = new FXMLViewer(sensor.Params);
            spv.ShowDialog();
        }

        /// <summary>
        /// Calibration XML of the row's sensor, as loaded with the table.
        /// </summary>
        private void CMICalibration_Click(object sender, EventArgs e)
        {
            if (!SensorIsChecked())
                return;
            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;

            FXMLViewer spv = new FXMLViewer(sensor.Calibration);
            spv.ShowDialog();
        }

        /// <summary>
        /// Connection info XML of the row's sensor, as loaded with the table.
        /// </summary>
        private void CMIConnInfo_Click(object sender, EventArgs e)
        {
            if (!SensorIsChecked())
                return;

            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;

            FXMLViewer spv = new FXMLViewer(sensor.ConnInfo);
            spv.ShowDialog();
        }

        /// <summary>
        /// Applies application-wide colors over the designer colors; the constructor calls it right
        /// after InitializeComponent.
        /// </summary>
        private void ChangeColors()
        {
            TBoxSerialNR.BackColor = AGS.Const.TextBoxBgColor;
            TBoxDevType.BackColor = AGS.Const.TextBoxBgColor;
            TBoxDevStatus.BackColor = AGS.Const.TextBoxBgColor;
            TabXP_Sensors.BackColor = AGS.Const.TextBoxBgColor;
            TBoxPhone.BackColor = AGS.Const.TextBoxBgColor;
            TBoxActivePhone.BackColor = AGS.Const.TextBoxBgColor;
            DevicesList.BackColor = AGS.Const.ListBgColor;
        }

        /// <summary>
        /// Id of the single selected sensor, or -1 for no selection, several selections or a null
        /// id; unlike SensorIsChecked it shows no message.
        /// </summary>
        private int GetSensorId()
        {
            if (TabXP_Sensors.SelectedItems.Length == 0 || TabXP_Sensors.SelectedItems.Length > 1)
                return (-1);

            BaseSensor sensor = TabXP_Sensors.SelectedItems[0].Tag as BaseSensor;
            if (sensor.IdSensor.IsNull)
                return (-1);

            return (sensor.IdSensor.Value);
        }

        /// <summary>
        /// Selects column 1 of the first row whose sensor id equals sensorId; -1 or an id not in
        /// the table selects nothing.
        /// </summary>
        private void SelectRowBySensor(int sensorId)
        {
            foreach (Row row in TabXP_Sensors.TableModel.Rows)
            {
                BaseSensor sensor = row.Tag as BaseSensor;

                if (!sensor.IdSensor.IsNull && sensor.IdSensor.Value == sensorId)
                {
                    TabXP_Sensors.TableModel.Selections.SelectCell(row.Index, 1);
                    break;
                }
            }
        }
           
        /// <summary>
        /// Opens the bluetooth sensor form for the selected device id; the button and menu item are
        /// enabled only for iTek devices. On OK the panel is cleared and the notifications use the
        /// form's DeviceId.
        /// </summary>
        private void BtnAddBluetoothSensor_Click(object sender, EventArgs e)
        {
            if (!AGS.CliConn.IsConnected)
            {
                TorlafenMessageBox.Show(LC.Localizer["Messages.NotConnected"], LC.Localizer["TorlafenClient.AppTitle"]);
                return;
            }

            NewBluetoothSensorForm frm = new NewBluetoothSensorForm();
            frm.DeviceId = DevicesList.SelectedDevice;
            if(frm.ShowDialog() == DialogResult.OK)
            {
                ClearContent();
                SendSensorChangeNotifications(
                    (DeviceType)DevicesList.SelectedDevType,
                    frm.DeviceId,
                    CardFiles.ctSensor,
                    ModTypes.MT_None,
                    -1
                    );
            }
        }

        #endregion

        /// <summary>
        /// Type of the device in mBaseDevRead, or the value 0 when none has been read yet;
        /// EnableButtons compares it with iTek.
        /// </summary>
        public DeviceType CurrentDeviceType => mBaseDevRead != null ? (DeviceType)mBaseDevRead.GlobalTypeID.Value : 0;
    }
}
