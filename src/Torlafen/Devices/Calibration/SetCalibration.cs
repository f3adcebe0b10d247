/*
 * A modal form that lets the user pick one calibration type for a sensor, edit it in a matching
 * editor control and save it. On construction it fills the type combo, parses the sensor's stored
 * calibration XML to find the type whose dates are newest, and preselects that type, which builds
 * its editor through the selection handler. Each later change of selection builds a new editor
 * from the sensor's stored calibration string and swaps it into the settings panel. Saving asks
 * the active editor for its XML node, wraps that node in a new calibration, writes it for the
 * sensor's id and closes the dialog with OK.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.CommonComp;
using Torlafen.LangTools;
using System.Collections.Generic;
using System.Linq;
using FentaTo.Log;

namespace Torlafen.Devices.Calibration
{
    /// <summary>
    /// Узел конфигурации параметр-устройство-калибровка. Загрузка страницы настройки калибровки от выбранного пользователем типа калибровки
    /// </summary>
    public class SetCalibration : Form, ILocalizable
    {
        #region Private fields

        /// <summary>
        /// Supplies the stored calibration string, the linked parameter list, the place name for
        /// the title and the id that the save writes to.
        /// </summary>
        private readonly BaseSensor Sensor;
        /// <summary>
        /// Only Bnso2020IN changes behavior here, in ClickSave. The Linear editor also receives
        /// this value.
        /// </summary>
        private readonly DeviceType DeviceType;
        private readonly Dictionary<CalibrationType, XmlNode> Calibrations = new Dictionary<CalibrationType, XmlNode>();
        /// <summary>
        /// The editor shown in CalibrationSettingsPanel. It is null until a type is selected, and
        /// ClickSave refuses to save while it is null.
        /// </summary>
        private ICalibCanvas ActiveCanvas;
        /// <summary>
        /// Written by LoadCalibrations and read once by ShowLastCalibration. It stays Unknown when
        /// no stored node carries a usable date.
        /// </summary>
        private CalibrationType LatestCalibrationType = CalibrationType.Unknown;

        private IContainer components = null;
        private Panel CalibrationTypePanel;
        private ComboBox CalibrationTypeCombo;
        private Label CalibrationTypeLabel;
        private Panel CalibrationSettingsPanel;
        private SaveCancelLogo saveCancelLogo1;

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters. The combo must be filled before ShowLastCalibration searches it, and
        /// LoadCalibrations must set LatestCalibrationType first.
        /// </summary>
        public SetCalibration(BaseSensor sensor, DeviceType deviceType)
        {
            Sensor = sensor;
            DeviceType = deviceType;

            InitializeComponent();
            Localize();

            FillCalibrationTypeCombo();
            LoadCalibrations();
            // Setting SelectedIndex here fires SelectedIndexChanged, which creates and shows the
            // matching editor.
            ShowLastCalibration();
        }

        #endregion

        #region Public methods
        
        public void Localize()
        {
            // Without a localizer the designer defaults "SetCalibration" and
            // "ChooseCalibrationType" stay as the title and label texts.
            if (LC.Localizer == null)
                return;

            Text = $"{LC.Localizer["Devices.FCalibrationsTitle"]}: {Sensor.PlaceName}";
            CalibrationTypeLabel.Text = LC.Localizer["Devices.ComboCalibTypeWaterMark"];
        }

        /// <summary>
        /// Items go in the order Binary, MlOffset, Linear. ShowLastCalibration matches items by
        /// type, not by position, so this order only affects display.
        /// </summary>
        private void FillCalibrationTypeCombo()
        {
            // LC.Localizer is used without the null check that Localize has.
            CalibrationTypeCombo.Items.Add(new CalibTypNameItem(CalibrationType.Binary, LC.Localizer["Devices.CalibBinary"]));            
            CalibrationTypeCombo.Items.Add(new CalibTypNameItem(CalibrationType.MlOffset, LC.Localizer["Devices.CalibMlOffset"]));
            CalibrationTypeCombo.Items.Add(new CalibTypNameItem(CalibrationType.Linear, LC.Localizer["Devices.CalibLinear"]));
        }

        #endregion

        #region Private methods
        
        #region Events handlers

        private void CalibrationTypeCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected, so there is no type to build an editor
            // for.
            if (CalibrationTypeCombo.SelectedIndex == -1)
                return;

            // The cast holds because FillCalibrationTypeCombo adds only CalibTypNameItem objects.
            var calibType = ((CalibTypNameItem) CalibrationTypeCombo.SelectedItem).CalibTyp;
            var ic = CreateCalibrationControl(calibType);
            // For an unsupported type the error is already shown and the current editor stays in
            // place.
            if (ic == null)
            {
                return;
            }

            ShowCalibrationControl(ic);  
        }

        #endregion

        #region GUI manipulation
        
        /// <summary>
        /// The new editor is added before the old one is disposed. Controls.Clear only detaches
        /// controls, so the previous canvas is disposed explicitly.
        /// </summary>
        private void ShowCalibrationControl(ICalibCanvas canvas)
        {
            // Every ICalibCanvas passed here must also be a UserControl, or this cast throws
            // InvalidCastException.
            var userControl = (UserControl)canvas;
            userControl.Dock = DockStyle.Fill;
            // This removes the old editor from the panel before the new one is added, so only one
            // editor is ever docked there.
            CalibrationSettingsPanel.Controls.Clear();
            CalibrationSettingsPanel.Controls.Add(userControl);
            if (ActiveCanvas != null)
            {
                userControl = (UserControl)ActiveCanvas;
                userControl.Dispose();
            }

            ActiveCanvas = canvas;
        }
        
        private ICalibCanvas CreateCalibrationControl(CalibrationType type)
        {
            // Linked parameters are loaded lazily, only when the list is empty.
            if (!Sensor.ParamList.Any())
            {
                // If loading still leaves the list empty, FirstOrDefault below returns null and
                // the editor gets ParamTypes.unknown.
                Sensor.LoadLinkedParameters();
            }

            var param = Sensor.ParamList.FirstOrDefault();
            // The parameter type comes from the first linked parameter, or unknown if the sensor
            // has none.
            var paramType = param != null ? (ParamTypes)param.IdParamType.Value : ParamTypes.unknown;

            // Each editor receives the whole stored calibration string, not just the node for its
            // own type.
            ICalibCanvas icContent;
            switch (type)
            {
                case CalibrationType.Binary:
                    icContent = new CanvCalibBinary(paramType, type, Sensor.Calibration, Sensor);
                    break;
                case CalibrationType.MlOffset:
                    icContent = new CanvCalibMultiplerOffset(paramType, type, Sensor.Calibration, Sensor);
                    break;
                case CalibrationType.Linear:
                    icContent = new CanvCalibLinearOnlineTeeChatr(paramType, type, Sensor.Calibration, string.Empty, Sensor, DeviceType);
                    break;
                default:
                    TorlafenMessageBox.Show(LC.Localizer["Devices.CalibrationTypeNotSupported"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return null;
            }
            return icContent;
        }

        #endregion
        
        #region Calibrations

        private void LoadCalibrations()
        {
            // With no stored calibration, LatestCalibrationType stays Unknown and no type is
            // preselected.
            if (string.IsNullOrEmpty(Sensor.Calibration))
                return;

            try
            {
                var xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(Sensor.Calibration);

                // The path is relative to the document, so it matches only a root named
                // calibrations. Any other root yields an empty list, and nothing is preselected.
                var xmlNodeList = xmlDoc.SelectNodes("calibrations/calibration");
                if (xmlNodeList == null)
                    return;

                var latest = DateTime.MinValue;
                foreach (XmlNode calibrationNode in xmlNodeList)
                {
                    if (calibrationNode.Attributes is null)
                        continue;

                    // A calibration element without a type attribute makes this line throw. The
                    // catch below logs that error and rethrows it.
                    var type = CalibTypesNames.CalibTypeFromString(calibrationNode.Attributes["type"].Value);
                    // If several nodes share a type, the last one read is kept.
                    Calibrations[type] = calibrationNode;
                    // Example: a Binary node whose newest date is T1 and a Linear node whose
                    // newest point date is T2, with T2 later than T1. Latest ends at T2 and the
                    // type is Linear.
                    var calibrationTime = GetLastCalibrationTime(calibrationNode, type);
                    // The comparison is strict, so on equal times the first node read wins. A node
                    // with no dates (MinValue) never becomes the latest.
                    if (calibrationTime > latest)
                    {
                        LatestCalibrationType = type;
                        latest = calibrationTime;
                    }
                }
            }
            catch (Exception ex)
            {
                Logs.Log(Logs.LogLevel.Error, ex);
                // Errors are logged and rethrown, so malformed calibration XML aborts the form's
                // construction.
                throw;
            }
        }

        private DateTime GetLastCalibrationTime(XmlNode calibrationNode, CalibrationType type)
        {
            // Linear calibrations keep dates on their points; other types keep them on the data
            // element.
            var xPath = type == CalibrationType.Linear
                ? "points/@date"
                : "data/@date";

            var latest = DateTime.MinValue;
            var dates = calibrationNode.SelectNodes(xPath);

            if (dates is null)
                return latest;

            foreach (XmlNode date in dates)
            {
                var pointDateTime = Xml.ConvertToMyDT(date.InnerText);
                // ConvertToMyDT yields a nullable value. A null never compares greater, so
                // unparsable dates are skipped.
                if (pointDateTime > latest)
                {
                    latest = pointDateTime.Value;
                }
            }

            return latest;
        }

        private void ShowLastCalibration()
        {
            // Unknown leaves the combo unselected, so no editor exists until the user picks a
            // type.
            if (LatestCalibrationType == CalibrationType.Unknown)
                return;

            for (var i = 0; i < CalibrationTypeCombo.Items.Count; i++)
            {
                var item = (CalibTypNameItem) CalibrationTypeCombo.Items[i];
                if (item.CalibTyp == LatestCalibrationType)
                {
                    // Setting the index raises SelectedIndexChanged, which builds and shows the
                    // editor for this type.
                    CalibrationTypeCombo.SelectedIndex = i;
                    break;
                }
            }
        }

        #endregion

        private void ClickSave(object sender, EventArgs e)
        {
            //Проверка типа калибровки
            if (ActiveCanvas == null)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.CalibrationTypeNotSet"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return;
            }

            // ActiveCanvas is set only after the selection handler has seen a valid index, so
            // SelectedItem is an item at this point.
            var type = ((CalibTypNameItem) CalibrationTypeCombo.SelectedItem).CalibTyp;
            //Получает контент страницы настройки калибровки
            var node = ActiveCanvas.GetContent(out var isCanceled);
            // On cancel the dialog stays open and nothing is saved.
            if (isCanceled)
                return;

            // For Bnso2020IN the node is marked omitParameterType="1" unless the attribute already
            // exists. OwnerDocument is needed to create the attribute.
            if (DeviceType == DeviceType.Bnso2020IN &&
                node.Attributes != null &&
                node.Attributes["omitParameterType"]==null &&
                node.OwnerDocument != null)
            {
                var omitAttribute = node.OwnerDocument.CreateAttribute("omitParameterType");
                omitAttribute.Value = "1";
                node.Attributes.Append(omitAttribute);
            }

            // The saved text is built from an empty calibration holding only the edited node.
            var calib = new XmlCalibration("");
            calib.AddCalibNode(node);
            // The text is written for Sensor.IdSensor through a static call. Sensor.Calibration on
            // this object is not updated here.
            BaseSensor.ModSensorsConfigCalib(Sensor.IdSensor, calib.GetCalibOutText());
            // Setting DialogResult closes the modal form with OK.
            DialogResult = DialogResult.OK;
        }

        private void ClickHelp(object sender, EventArgs e)
        {
            // The topic key "FCalibrations" selects this form's page in the application help.
            AGS.ShowHelp(this, "FCalibrations");
        }

        #endregion

        #region Designer

        /// <summary>
        /// base.Dispose also disposes child controls, which includes the editor still docked in
        /// CalibrationSettingsPanel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The type panel is docked at the top with a height of 75 and the save bar at the bottom
        /// with a height of 48. The settings panel fills the space between them. DropDownList
        /// limits the user to the listed types. The combo's SelectedIndexChanged event and the
        /// bar's ClickSave and ClickHelp events are wired to this form's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.CalibrationTypePanel = new System.Windows.Forms.Panel();
            this.CalibrationTypeCombo = new System.Windows.Forms.ComboBox();
            this.CalibrationTypeLabel = new System.Windows.Forms.Label();
            this.CalibrationSettingsPanel = new System.Windows.Forms.Panel();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo();
            this.CalibrationTypePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // CalibrationTypePanel
            // 
            this.CalibrationTypePanel.Controls.Add(this.CalibrationTypeCombo);
            this.CalibrationTypePanel.Controls.Add(this.CalibrationTypeLabel);
            this.CalibrationTypePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.CalibrationTypePanel.Location = new System.Drawing.Point(0, 0);
            this.CalibrationTypePanel.Name = "CalibrationTypePanel";
            this.CalibrationTypePanel.Size = new System.Drawing.Size(884, 75);
            this.CalibrationTypePanel.TabIndex = 0;
            // 
            // CalibrationTypeCombo
            // 
            this.CalibrationTypeCombo.FormattingEnabled = true;
            this.CalibrationTypeCombo.Location = new System.Drawing.Point(15, 34);
            this.CalibrationTypeCombo.Name = "CalibrationTypeCombo";
            this.CalibrationTypeCombo.Size = new System.Drawing.Size(293, 21);
            this.CalibrationTypeCombo.TabIndex = 1;
            this.CalibrationTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CalibrationTypeCombo.SelectedIndexChanged += new System.EventHandler(this.CalibrationTypeCombo_SelectedIndexChanged);
            // 
            // CalibrationTypeLabel
            // 
            this.CalibrationTypeLabel.AutoSize = true;
            this.CalibrationTypeLabel.Location = new System.Drawing.Point(12, 9);
            this.CalibrationTypeLabel.Name = "CalibrationTypeLabel";
            this.CalibrationTypeLabel.Size = new System.Drawing.Size(116, 13);
            this.CalibrationTypeLabel.TabIndex = 0;
            this.CalibrationTypeLabel.Text = "ChooseCalibrationType";
            // 
            // CalibrationSettingsPanel
            // 
            this.CalibrationSettingsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CalibrationSettingsPanel.Location = new System.Drawing.Point(0, 75);
            this.CalibrationSettingsPanel.Name = "CalibrationSettingsPanel";
            this.CalibrationSettingsPanel.Size = new System.Drawing.Size(884, 438);
            this.CalibrationSettingsPanel.TabIndex = 1;
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point(0, 513);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size(884, 48);
            this.saveCancelLogo1.TabIndex = 11;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.ClickSave);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.ClickHelp);
            // 
            // SetCalibration
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.CalibrationSettingsPanel);
            this.Controls.Add(this.saveCancelLogo1);
            this.Controls.Add(this.CalibrationTypePanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetCalibration";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SetCalibration";
            this.CalibrationTypePanel.ResumeLayout(false);
            this.CalibrationTypePanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
