/*
 * Lists device configuration templates (.dct files), loads the device of the one picked in
 * ComboTemplateList, shows its sensor parameters with a checkbox each, and validates serial
 * numbers and the template before use. A combo selection builds mDevice from the template file and
 * fills the table; checkbox clicks write straight back into the parameters of that device object.
 * VerifyDeviceConfig then chains the checks in an order where each check relies on the ones before
 * it. mOpenGate, toggled by a hidden click on a label, lets unsigned templates pass validation and
 * lets them be re-signed.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Text;
using System.Windows.Forms;
using XPTable.Models;

using Torlafen.LangTools;
using Torlafen.Kernel;
using Torlafen.CardFiles.Services.Message;
using Torlafen.Devices;

namespace Torlafen.CardFiles
{
    public partial class VehicleCfgTemplateCanv : UserControl, ILocalizable, ICanvas
    {
        /// <summary>
        /// Rebuilt from the template file on each combo selection, so parameter choices made in the
        /// table belong to this instance only.
        /// </summary>
        private BaseDevices mDevice;
        private TemplateFile mTemplateFileInfo;
        /// <summary>
        /// When true, the signature check is skipped, and a double click on LabelOpenGate can
        /// re-sign the selected template.
        /// </summary>
        private bool mOpenGate;

        Encoding mEncoding = System.Text.Encoding.Default;
        readonly IMessageService messageService = new MessageService();

        public VehicleCfgTemplateCanv()
        {
            InitializeComponent();
            Localize();
        }

        public BaseDevices           Device { get { return mDevice; } }
        public TemplateFile TemplateFileInfo { get { return mTemplateFileInfo; } }
        public Boolean              OpenGate { get { return mOpenGate; } }
        /// <summary>
        /// Read at selection time only: checking the box after a template is chosen does not touch
        /// the already loaded device.
        /// </summary>
        public Boolean             ActivateNow { get { return CheckBoxRun.Checked; } }

        #region Implementation of ILocalizable
        public void Localize()
        {
            if (LC.Localizer != null)
            {
                LabelDevSerial.Text  = LC.Localizer ["CardFiles.LabelDevSerial"];
                LabelTemplateFile.Text = LC.Localizer ["CardFiles.LabelTemplateFile"];
                LabelTemplateView.Text = LC.Localizer ["CardFiles.LabelTemplateView"];
                ColParam.Text = LC.Localizer ["CardFiles.ColParam"];
                ColSensor.Text = LC.Localizer ["CardFiles.ColSensor"];
                ComboCol_Name.Text = LC.Localizer ["CardFiles.ColTemplateName"];
                ComboCol_DevType.Text = LC.Localizer ["CardFiles.ColDevType"];
                ComboCol_Version.Text = LC.Localizer ["CardFiles.ColTemplVersion"];
            }
        }
        #endregion
        #region Implementation of ICanvas
        string ICanvas.Name
        {
            get { return this.Name; }
            set { this.Name = value; }
        }

        public void Init()
        {
        }
        #endregion

        #region Templates
        /// <summary>
        /// Each read rescans the directory and parses every .dct file, creating the directory first
        /// if it is absent. Files whose device does not load are left out. rsaOk holds the
        /// signature result; unsigned files are still returned.
        /// </summary>
        public TemplateFile[] TmplFiles
        {
            get
            {
                if (!Directory.Exists(AGS.DctDir))
                {
                    Directory.CreateDirectory(AGS.DctDir);
                }
                string[] files = Directory.GetFiles(AGS.DctDir, string.Format("*.{0}", "dct"));
                List<TemplateFile> tmplFiles = new List<TemplateFile>();
                for (int i = 0; i < files.Length; i++)
                {
                    XmlCfgTemplate template = new XmlCfgTemplate(files[i]);
                    if (template.DeviceLoaded)
                    {
                        TemplateFile templateInfo = new TemplateFile();
                        templateInfo.FilePath = files[i];
                        templateInfo.Name = Path.GetFileName(files[i]);
                        templateInfo.DevType = template.GetDevType();
                        templateInfo.Version = template.GetTemplVer();
                        templateInfo.rsaOk = template.VeryfiTemplate();
                        tmplFiles.Add(templateInfo);
                    }
                }
                return tmplFiles.ToArray();
            }
        }

        /// <summary>
        /// Wypełnienie tabeli xp_act
        /// </summary>
        private void FillTableXP()  // ustawienie paramametrów przypisanych do urządzenia
        {
            // With no device loaded the table keeps its previous rows.
            if (Device == null) return;

            TabModel1.Clear();
            foreach (BaseSensor bs in Device.SensorsList)
                foreach (BaseParameter bp in bs.ParamList)
                {
                    Row r = new Row();
                    r.Cells.AddRange(new Cell[] {
                        new Cell("", bp.TemplRowActive),
                        new Cell(string.Format("{0} - {1}", bp.ParamName, bp.ParamTypeName)),
                        new Cell(string.Format("{0} - {1}", bs.PlaceName, bs.TypeName))});
                    // Both tags are read back by TabXP_act_CellCheckChanged, which needs the
                    // parameter behind the checkbox cell.
                    r.Tag = bs;
                    r.Cells[0].Tag = bp;
                    TabModel1.Rows.Add(r);
                }
        }
          
        public Boolean VerifyDeviceConfig()
        {
            // The short-circuit order matters. A non-blank serial guarantees serList[0] exists,
            // and VerifyTemplateExists guarantees Device is set. Because Device is only set after
            // a non-null mTemplateFileInfo, the later checks can dereference both.
            return VerifyDeviceSerialNumber() && VerifyTemplateExists() && VerifyTemplateVersion() && 
                    VerifyTemplateFileIsSignedUp() && VerifyDeviceSerialNumberList();
        }

        private bool VerifyDeviceSerialNumber()
        {
            if (TextBoxDevSerial.Text.Trim().Length <= 0)
            {
                messageService.GenerateWarning(LC.Localizer["Messages.NullSerialNR"]);
                return false;
            }
            return true;
        }

        private bool VerifyTemplateExists()
        {
            if (ComboTemplateList.SelectedIndex < 0 || Device == null)
            {
                messageService.GenerateWarning(LC.Localizer["Messages.NullTemplate"]);
                return false;
            }
            return true;
        }

        private bool VerifyTemplateVersion()
        {
            // The expected template version is 3; a null TemplateFileInfo passes here. A
            // TemplateFile never given a version keeps -1 and fails.
            if (TemplateFileInfo != null && 3 != TemplateFileInfo.Version)
            {
                var errMessageFormat = LC.Localizer["Messages.VerErrTemplate"];
                // Format arguments are the actual version, the expected version 3, and the file
                // name.
                string err = string.Format(errMessageFormat, TemplateFileInfo.Version, 3, TemplateFileInfo.Name);
                messageService.GenerateWarning(err);
                return false;
            }
            return true;
        }

        private bool VerifyTemplateFileIsSignedUp()
        {
            // An open gate lets an unsigned template through.
            if (!OpenGate && !TemplateFileInfo.rsaOk)
            {
                var errMessageFormat = LC.Localizer["Messages.VeryfErrTemplate"];
                string err = string.Format(errMessageFormat, TemplateFileInfo.Name);
                messageService.GenerateWarning(err);
                return false;
            }
            return true;
        }

        private bool VerifyDeviceSerialNumberList()
        {
            // Splits into at most 400 pieces; for example "A1  B2" gives ["A1","B2"], and "A1"
            // becomes the device's SerialNR. Past 400 pieces, the last one keeps the remaining
            // text.
            string[] serList = TextBoxDevSerial.Text.Split(new string[] { " " }, 400, StringSplitOptions.RemoveEmptyEntries);
            Device.SerialNR = serList[0];
            DataTypes.DeviceType devType = (DataTypes.DeviceType)Device.GlobalTypeID.Value;
            int subType = Device.Subtype.Value;
            foreach (string serial in serList)
            {
                // Unlike the other checks, a rejected serial returns false without a warning.
                if (!Devices.FAddDevice.CorrectDeviceSerialNr(devType, subType, serial.Trim()))
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region UI zdarzenia

        private void ComboTemplateList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ComboTemplateList.SelectedIndex >= 0)
            {
                mTemplateFileInfo = ComboTemplateList.SelectedNode.Tag as TemplateFile;
                if (mTemplateFileInfo == null)
                    return;
                XmlCfgTemplate template = new XmlCfgTemplate(mTemplateFileInfo.FilePath);
                
                // Replaces the previous device, so table edits made for an earlier selection are
                // discarded.
                mDevice = template.GetDevice();
                
                // Only ever sets activation on; an unchecked box leaves the template's own value.
                if (CheckBoxRun.Checked)
                    mDevice.ActivateDev = true;
                
                FillTableXP();
            }
        }

        private void TabXP_act_CellCheckChanged(object sender, XPTable.Events.CellCheckBoxEventArgs e)
        {
            BaseParameter param = e.Cell.Tag as BaseParameter;
            if (param != null)
            {
                // Writes straight into the loaded device, so the choice lasts until another
                // template is selected.
                param.TemplRowActive = e.Cell.Checked;
            }
        }

        private void LabelDevSerial_MouseClick(object sender, MouseEventArgs e)
        {
            Control ctrl = sender as Control;
            if (ctrl == null)
                return;
            int l_LabWidt = ctrl.Width;
            // Only the service administrator opens the gate that lets unsigned templates through.
            if ((e.X > (l_LabWidt - 40)) && (e.X < (l_LabWidt - 30))
                && (e.Y > 10) && (e.Y < 15) && AGS.Glob.User.UserLevel == DataTypes.EUserRightLevel.ServiceAdmin)
            {
                mOpenGate = !mOpenGate;
                // LabelOpenGate shows "!" while the gate is open.
                LabelOpenGate.Text = LabelOpenGate.Text == "" ? "!" : "";
            }
        }

        private void LabelOpenGate_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (ComboTemplateList.SelectedIndex >= 0)
            {
                TemplateFile tFile = ComboTemplateList.SelectedNode.Tag as TemplateFile;
                if (tFile == null)
                    return;
                // Re-signing happens only for an unsigned file while the gate is open.
                if (tFile.rsaOk || !mOpenGate)
                    return;
                XmlCfgTemplate template = new XmlCfgTemplate(tFile.FilePath);
                template.NewSign(tFile.FilePath);
            }
        }
        #endregion
    }

    /// <summary>
    /// Description of one template file as collected by TmplFiles; Version stays -1 until set.
    /// </summary>
    public class TemplateFile
    {
        public string FilePath;
        public string Name;
        public string DevType;
        public bool rsaOk;
        public int Version = -1;
    }
}
