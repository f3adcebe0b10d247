/*
 * Dialog for editing one sensor. The constructor uses the sensor's type to choose between two sets
 * of controls: binary sensors get input negation and a keep-state time, while other sensors get
 * output negation. InitContent fills the controls from the sensor's name, type and XML params, and
 * it must run before the dialog shows real values. On OK, CheckData validates the fields and
 * writes them into the same BaseSensor object, rebuilding its params XML, and only then is
 * ModSensor called. So the object is already changed even when ModSensor reports failure.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.Devices {
    /// <summary>
    /// Okno dodawania/modyfikacji czujnika
    /// </summary>
    public class FEditSensor : BaseForms.CFBaseForm, ILocalizable, IFormInitialize {
        private IContainer components;
        private CommonComp.OkCancelLogo okCancelLogo1;
        /// <summary>
        /// Sensor being edited. CheckData receives it by ref, so the dat parameter and this field
        /// point to the same object.
        /// </summary>
        private BaseSensor mBaseSensor;
        private TextBox TextBoxSensorName;
        private Label LabelSensorType;
        private TextBox TBoxSensorType;
        private Label LabelSensorName;
        private CheckBox CheckNegIn;
        private CheckBox ChBKeepBinaryState;
        private Label LabelSeconds;
        private TextBox TBoxKeepTime;
        private CheckBox CheckNegAnalogOut;
        /// <summary>
        /// Set once in the constructor from the sensor type. It decides which negation and
        /// keep-time values are shown, read and saved.
        /// </summary>
        private bool mIsBinary;

        private RadioButton RBtnParamsDefault;
        private RadioButton RBtnParamsValue;
        private Label LabReadParams;

        /// <summary>
        /// Value used when the sensor has no data, limited to 0..65535 by the designer. A null
        /// ValueObject means no value was entered, and CheckData then saves null.
        /// </summary>
        public DevComponents.Editors.IntegerInput InputParamValue;

        public FEditSensor(BaseSensor s) {
            InitializeComponent();
            mBaseSensor = s;
            Localize();
            // Visibility is set only here, so the set of controls never switches while the dialog
            // is open.
            mIsBinary = BaseSensor.SensorIsBinary((DataTypes.SensorTypes)s.TypeGlobalID.Value);
            CheckNegIn.Visible = mIsBinary;
            LabelSeconds.Visible = mIsBinary;
            ChBKeepBinaryState.Visible = mIsBinary;
            TBoxKeepTime.Visible = mIsBinary;
            CheckNegAnalogOut.Visible = !mIsBinary;
        }

        #region ILocalizable Members

        /// <summary>
        /// Localize texts of this frame
        /// </summary>
        public void Localize() {
            // With no localizer, the designer's default texts stay on the controls.
            if (LC.Localizer != null) {
                this.Text = LC.Localizer["Devices.EditSensorTitle"];
                this.LabelSensorType.Text = LC.Localizer["Devices.LabelESensorType"];
                this.LabelSensorName.Text = LC.Localizer["Devices.LabelSensorName"];
                this.CheckNegIn.Text = LC.Localizer["Devices.CheckNegIn"];
                this.LabelSeconds.Text = LC.Localizer["Devices.LabelSeconds"];
                this.ChBKeepBinaryState.Text = LC.Localizer["Devices.ChBKeepBinaryState"];

                this.RBtnParamsDefault.Text = LC.Localizer["Devices.NoDataSensorDefault"];
                this.RBtnParamsValue.Text = LC.Localizer["Common.Value"];
                this.LabReadParams.Text = LC.Localizer["Devices.NoDataSensorTitle"];
            }
        }

        #endregion

        #region IFormInitialize Members

        /// <summary>
        /// Init form content
        /// </summary>
        /// <returns>Success</returns>
        public bool InitContent() {
            this.TextBoxSensorName.Text = this.mBaseSensor.PlaceName;
            this.TBoxSensorType.Text = this.mBaseSensor.TypeName;
            XmlSensorParams pars = new XmlSensorParams(mBaseSensor.Params);
            this.CheckNegIn.Checked = (pars.GetInNegation() > 0);
            this.CheckNegAnalogOut.Checked = (pars.GetOutNegation()>0);
            // A negative stored time is shown as 0 with the box unchecked. For example, -1 shows
            // "0" unchecked, while 5 shows "5" checked.
            int keepTime = pars.GetKeepBinaryState();
            if (keepTime < 0) keepTime = 0;
            this.TBoxKeepTime.Text = keepTime.ToString();
            // Changing Checked raises ChBKeepBinaryState_CheckedChanged, which enables or disables
            // the time box and its label to match.
            this.ChBKeepBinaryState.Checked = (keepTime > 0);

            InitNoDataSensor(pars);

            return true;
        }

        private void InitNoDataSensor(XmlSensorParams p) {
            if (p == null)
                return;
            // A missing or zero "value" selects the default option. Any other number selects the
            // fixed-value option and loads noDataValue.
            int? vis = p.GetParamValueNull("noDataSensor", "value");
            if (!vis.HasValue || (vis.HasValue && vis.Value == 0)) {
                this.RBtnParamsDefault.Checked = true;
            } else {
                this.RBtnParamsValue.Checked = true;
                int? val = p.GetParamValueNull("noDataSensor", "noDataValue");
                // The input is cleared first, so a missing noDataValue leaves it empty instead of
                // keeping the designer's value.
                InputParamValue.ValueObject = null;
                if(val.HasValue)
                    InputParamValue.Value = val.Value;
            }
        }

        #endregion

        private void okCancelLogo1_ClickOk(object sender, EventArgs e) {
            // The && means ModSensor runs only after CheckData passes, and the dialog stays open
            // if either fails. CheckData shows its own warnings.
            if (this.CheckData(ref mBaseSensor) && BaseSensor.ModSensor(mBaseSensor)) {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void ChBKeepBinaryState_CheckedChanged(object sender, EventArgs e) {
            this.TBoxKeepTime.Enabled = this.ChBKeepBinaryState.Checked;
            this.LabelSeconds.Enabled = this.ChBKeepBinaryState.Checked;
        }

        private void RBtnParamsValue_CheckedChanged(object sender, EventArgs e) {
            this.InputParamValue.Enabled = this.RBtnParamsValue.Checked;
        }

        /// <summary>
        /// Returns false after a warning box when the name is blank or the keep time does not
        /// parse. Otherwise it sets the trimmed name and replaces Params with rebuilt XML.
        /// </summary>
        bool CheckData(ref BaseSensor dat) {

            if (this.TextBoxSensorName.Text.Trim().Length <= 0) {
                TorlafenMessageBox.Show(
                    LC.Localizer["Messages.NullSensorName"],
                    LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                    MessageBoxIconA.Warning);
                return false;
            }
            dat.PlaceName = this.TextBoxSensorName.Text.Trim();

            XmlSensorParams xsp = new XmlSensorParams(this.mBaseSensor.Params);
            // Input negation is saved for every sensor, even though its checkbox is visible only
            // for binary ones.
            xsp.ModInNegation(this.CheckNegIn.Checked);
            
            if (!this.mIsBinary) {
                xsp.ModOutNegation(this.CheckNegAnalogOut.Checked);
            }
            if (this.mIsBinary) {
                // With keep-state unchecked, 0 is saved whatever the box holds. When it is
                // checked, "12" saves 12, "abc" stops the save, and "-3" is saved but is later
                // shown as 0.
                int time = 0;
                if (ChBKeepBinaryState.Checked) {
                    if (!int.TryParse(TBoxKeepTime.Text, out time)) {
                        TorlafenMessageBox.Show(
                            LC.Localizer["Devices.KeepTimeConvertError"],
                            LC.Localizer["Messages.Warning"], MessageBoxButtons.OK,
                            MessageBoxIconA.Warning);
                        return false;
                    }
                }
                xsp.ModKeepBinaryState(time);
            }
            // Mode 0 means default behaviour and 1 a fixed value. The input's value, or null if
            // empty, is written in both modes.
            xsp.ModNoDataSensor(
                "noDataSensor",
                (this.RBtnParamsDefault.Checked ? 0 : 1),
                this.InputParamValue.ValueObject == null ? (int?)null : this.InputParamValue.Value
            );
            this.mBaseSensor.Params = xsp.XmlToString();
            return true;
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.TextBoxSensorName = new System.Windows.Forms.TextBox();
            this.LabelSensorType = new System.Windows.Forms.Label();
            this.TBoxSensorType = new System.Windows.Forms.TextBox();
            this.LabelSensorName = new System.Windows.Forms.Label();
            this.CheckNegIn = new System.Windows.Forms.CheckBox();
            this.ChBKeepBinaryState = new System.Windows.Forms.CheckBox();
            this.LabelSeconds = new System.Windows.Forms.Label();
            this.TBoxKeepTime = new System.Windows.Forms.TextBox();
            this.CheckNegAnalogOut = new System.Windows.Forms.CheckBox();
            this.RBtnParamsDefault = new System.Windows.Forms.RadioButton();
            this.RBtnParamsValue = new System.Windows.Forms.RadioButton();
            this.LabReadParams = new System.Windows.Forms.Label();
            this.InputParamValue = new DevComponents.Editors.IntegerInput();
            ((System.ComponentModel.ISupportInitialize)(this.InputParamValue)).BeginInit();
            this.SuspendLayout();
            // 
            // okCancelLogo1
            // 
            this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.okCancelLogo1.Location = new System.Drawing.Point(0, 213);
            this.okCancelLogo1.LogoVisible = true;
            this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.okCancelLogo1.Name = "okCancelLogo1";
            this.okCancelLogo1.Size = new System.Drawing.Size(396, 48);
            this.okCancelLogo1.TabIndex = 0;
            this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
            // 
            // TextBoxSensorName
            // 
            this.TextBoxSensorName.Location = new System.Drawing.Point(137, 64);
            this.TextBoxSensorName.Name = "TextBoxSensorName";
            this.TextBoxSensorName.Size = new System.Drawing.Size(194, 20);
            this.TextBoxSensorName.TabIndex = 1;
            // 
            // LabelSensorType
            // 
            this.LabelSensorType.Location = new System.Drawing.Point(2, 42);
            this.LabelSensorType.Name = "LabelSensorType";
            this.LabelSensorType.Size = new System.Drawing.Size(133, 13);
            this.LabelSensorType.TabIndex = 8;
            this.LabelSensorType.Text = "Sensortype";
            this.LabelSensorType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TBoxSensorType
            // 
            this.TBoxSensorType.Enabled = false;
            this.TBoxSensorType.Location = new System.Drawing.Point(137, 38);
            this.TBoxSensorType.Name = "TBoxSensorType";
            this.TBoxSensorType.Size = new System.Drawing.Size(194, 20);
            this.TBoxSensorType.TabIndex = 7;
            // 
            // LabelSensorName
            // 
            this.LabelSensorName.Location = new System.Drawing.Point(2, 67);
            this.LabelSensorName.Name = "LabelSensorName";
            this.LabelSensorName.Size = new System.Drawing.Size(133, 13);
            this.LabelSensorName.TabIndex = 8;
            this.LabelSensorName.Text = "SensorName";
            this.LabelSensorName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CheckNegIn
            // 
            this.CheckNegIn.AutoSize = true;
            this.CheckNegIn.Location = new System.Drawing.Point(137, 90);
            this.CheckNegIn.Name = "CheckNegIn";
            this.CheckNegIn.Size = new System.Drawing.Size(86, 17);
            this.CheckNegIn.TabIndex = 9;
            this.CheckNegIn.Text = "CheckNegIn";
            this.CheckNegIn.UseVisualStyleBackColor = true;
            // 
            // ChBKeepBinaryState
            // 
            this.ChBKeepBinaryState.AutoSize = true;
            this.ChBKeepBinaryState.Location = new System.Drawing.Point(137, 114);
            this.ChBKeepBinaryState.Name = "ChBKeepBinaryState";
            this.ChBKeepBinaryState.Size = new System.Drawing.Size(128, 17);
            this.ChBKeepBinaryState.TabIndex = 12;
            this.ChBKeepBinaryState.Text = "Podtrzymuj stan przez";
            this.ChBKeepBinaryState.UseVisualStyleBackColor = true;
            this.ChBKeepBinaryState.CheckedChanged += new System.EventHandler(this.ChBKeepBinaryState_CheckedChanged);
            // 
            // LabelSeconds
            // 
            this.LabelSeconds.AutoSize = true;
            this.LabelSeconds.Enabled = false;
            this.LabelSeconds.Location = new System.Drawing.Point(297, 114);
            this.LabelSeconds.Name = "LabelSeconds";
            this.LabelSeconds.Size = new System.Drawing.Size(24, 13);
            this.LabelSeconds.TabIndex = 11;
            this.LabelSeconds.Text = "sec";
            // 
            // TBoxKeepTime
            // 
            this.TBoxKeepTime.Enabled = false;
            this.TBoxKeepTime.Location = new System.Drawing.Point(261, 111);
            this.TBoxKeepTime.Name = "TBoxKeepTime";
            this.TBoxKeepTime.Size = new System.Drawing.Size(38, 20);
            this.TBoxKeepTime.TabIndex = 10;
            this.TBoxKeepTime.Text = "5";
            this.TBoxKeepTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CheckNegAnalogOut
            // 
            this.CheckNegAnalogOut.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.CheckNegAnalogOut.Location = new System.Drawing.Point(228, 90);
            this.CheckNegAnalogOut.Name = "CheckNegAnalogOut";
            this.CheckNegAnalogOut.Size = new System.Drawing.Size(103, 17);
            this.CheckNegAnalogOut.TabIndex = 13;
            this.CheckNegAnalogOut.Text = "Negacja wyjścia";
            this.CheckNegAnalogOut.UseVisualStyleBackColor = true;
            this.CheckNegAnalogOut.Visible = false;
            // 
            // RBtnParamsDefault
            // 
            this.RBtnParamsDefault.AutoSize = true;
            this.RBtnParamsDefault.Location = new System.Drawing.Point(137, 147);
            this.RBtnParamsDefault.Name = "RBtnParamsDefault";
            this.RBtnParamsDefault.Size = new System.Drawing.Size(187, 17);
            this.RBtnParamsDefault.TabIndex = 14;
            this.RBtnParamsDefault.TabStop = true;
            this.RBtnParamsDefault.Text = "domyślne (ostatnia znana wartość)";
            this.RBtnParamsDefault.UseVisualStyleBackColor = true;
            this.RBtnParamsDefault.Visible = true;
            // 
            // RBtnParamsValue
            // 
            this.RBtnParamsValue.AutoSize = true;
            this.RBtnParamsValue.Location = new System.Drawing.Point(137, 170);
            this.RBtnParamsValue.Name = "RBtnParamsValue";
            this.RBtnParamsValue.Size = new System.Drawing.Size(62, 17);
            this.RBtnParamsValue.TabIndex = 15;
            this.RBtnParamsValue.TabStop = true;
            this.RBtnParamsValue.Text = "wartość";
            this.RBtnParamsValue.UseVisualStyleBackColor = true;
            this.RBtnParamsValue.Visible = true;
            this.RBtnParamsValue.CheckedChanged += new System.EventHandler(this.RBtnParamsValue_CheckedChanged);
            // 
            // LabReadParams
            // 
            this.LabReadParams.Location = new System.Drawing.Point(22, 142);
            this.LabReadParams.Name = "LabReadParams";
            this.LabReadParams.Size = new System.Drawing.Size(109, 45);
            this.LabReadParams.TabIndex = 16;
            this.LabReadParams.Text = "Zachowanie przy braku danych";
            this.LabReadParams.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LabReadParams.Visible = true;
            // 
            // InputParamValue
            // 
            // 
            // 
            // 
            this.InputParamValue.BackgroundStyle.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.InputParamValue.BackgroundStyle.Class = "DateTimeInputBackground";
            this.InputParamValue.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.InputParamValue.ButtonFreeText.Shortcut = DevComponents.DotNetBar.eShortcut.F2;
            this.InputParamValue.Location = new System.Drawing.Point(251, 167);
            this.InputParamValue.MaxValue = 65535;
            this.InputParamValue.MinValue = 0;
            this.InputParamValue.Name = "InputParamValue";
            this.InputParamValue.ShowUpDown = true;
            this.InputParamValue.Size = new System.Drawing.Size(80, 20);
            this.InputParamValue.TabIndex = 21;
            this.InputParamValue.Visible = true;
            // 
            // FEditSensor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 261);
            this.Controls.Add(this.InputParamValue);
            this.Controls.Add(this.LabReadParams);
            this.Controls.Add(this.RBtnParamsValue);
            this.Controls.Add(this.RBtnParamsDefault);
            this.Controls.Add(this.CheckNegAnalogOut);
            this.Controls.Add(this.TBoxKeepTime);
            this.Controls.Add(this.ChBKeepBinaryState);
            this.Controls.Add(this.LabelSeconds);
            this.Controls.Add(this.CheckNegIn);
            this.Controls.Add(this.LabelSensorName);
            this.Controls.Add(this.LabelSensorType);
            this.Controls.Add(this.TBoxSensorType);
            this.Controls.Add(this.TextBoxSensorName);
            this.Controls.Add(this.okCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditSensor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FEditSensor";
            ((System.ComponentModel.ISupportInitialize)(this.InputParamValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
