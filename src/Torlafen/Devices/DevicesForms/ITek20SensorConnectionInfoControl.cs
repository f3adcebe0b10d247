/*
 * Collects a sensor's address on a device as three numbers: a positive input id, a non-negative
 * bit start position and a positive bit length. The user types them into digit-only text boxes.
 * GetConnectionInfo parses the boxes in that order and stops at the first bad value, showing a
 * localized warning and returning null; otherwise it returns a new SensorConnectionInfo.
 * SetConnectionInfo and ResetContent work the other way, filling the boxes from an existing
 * address or from the defaults.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.Devices.DevicesForms
{
    public class ITek20SensorConnectionInfoControl : UserControl, ILocalizable, ISensorConnectionInfoControl
    {
        /// <summary>
        /// ResetContent writes these defaults back, and they match the initial box texts set in
        /// InitializeComponent, so a reset box looks the same as a freshly created one.
        /// </summary>
        private const int DefaultBitStart = 0;
        private const int DefaultBitLength = 1;

        public ITek20SensorConnectionInfoControl()
        {
            InitializeComponent();
            Localize();
        }

        /// <summary>
        ///   Возвращает информацию о соединении от регистратора к датчику. 
        /// </summary>
        public SensorConnectionInfo GetConnectionInfo()
        {
            int id;
            // TryParse fails on empty text, so the cleared id box left by ResetContent is rejected
            // here, and so is "0"; either way the warning is shown and null is returned.
            if (!int.TryParse(IdTextBox.Text, out id) || id <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.DeviceSensorIdWrongNumber"],
                                    LC.Localizer["Messages.Warning"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return null;
            }

            int startPos;
            // Zero is allowed here, unlike for id and length. With MaxLength 4 the box can hold at
            // most 9999.
            if (!int.TryParse(BitStartTextBox.Text, out startPos) || startPos < 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.SensorBitStartPosWrongValue"],
                                    LC.Localizer["Messages.Warning"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return null;
            }

            int length;
            // The length must be at least 1; MaxLength 3 caps it at 999.
            if (!int.TryParse(BitLengthTextBox.Text, out length) || length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["Devices.SensorBitLengthWrongValue"],
                                    LC.Localizer["Messages.Warning"],
                                    MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return null;
            }

            // Reached only when all three values parsed. A null result therefore always means a
            // warning has already been shown, so callers need not report it again.
            return new SensorConnectionInfo
                {
                    DeviceInIndex = id,
                    StartPos = startPos,
                    Length = length
                };
        }

        public void ResetContent()
        {
            IdTextBox.Text = string.Empty;
            BitLengthTextBox.Text = DefaultBitLength.ToString();
            BitStartTextBox.Text = DefaultBitStart.ToString();
        }

        public void SetConnectionInfo(SensorConnectionInfo connectionInfo)
        {
            // Only the texts are written. Nothing is checked until GetConnectionInfo parses them
            // again.
            IdTextBox.Text = connectionInfo.DeviceInIndex.ToString();
            BitLengthTextBox.Text = connectionInfo.Length.ToString();
            BitStartTextBox.Text = connectionInfo.StartPos.ToString();
        }

        public void Localize()
        {
            // Without a localizer the label texts from InitializeComponent stay in place.
            if (LC.Localizer == null) return;

            IdLabel.Text = LC.Localizer["Devices.Id"];
            BitStartLabel.Text = LC.Localizer["Devices.BitStart"];
            BitLengthLabel.Text = LC.Localizer["Devices.BitLenght"];             
        }


        /// <summary>
        /// Forwards to Control.Enabled, so disabling through the interface also disables every
        /// child text box.
        /// </summary>
        bool ISensorConnectionInfoControl.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        private void DigitOnlyFilterOnKeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets through only digits and backspace (code 8). Every other key, including a minus
            // sign, is swallowed by marking it handled.
            if (!(char.IsDigit(e.KeyChar) || (e.KeyChar == 8)))
            {
                e.Handled = true;
            }
        }

        #region Generated

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.IdLabel = new System.Windows.Forms.Label();
            this.BitLengthTextBox = new System.Windows.Forms.TextBox();
            this.BitLengthLabel = new System.Windows.Forms.Label();
            this.BitStartTextBox = new System.Windows.Forms.TextBox();
            this.BitStartLabel = new System.Windows.Forms.Label();
            this.IdTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // IdLabel
            this.IdLabel.AutoSize = true;
            this.IdLabel.Location = new System.Drawing.Point(15, 16);
            this.IdLabel.Name = "IdLabel";
            this.IdLabel.Size = new System.Drawing.Size(16, 13);
            this.IdLabel.TabIndex = 0;
            this.IdLabel.Text = "Id";
            // BitLengthTextBox
            this.BitLengthTextBox.Location = new System.Drawing.Point(374, 13);
            this.BitLengthTextBox.MaxLength = 3;
            this.BitLengthTextBox.Name = "BitLengthTextBox";
            this.BitLengthTextBox.Size = new System.Drawing.Size(55, 20);
            this.BitLengthTextBox.TabIndex = 5;
            this.BitLengthTextBox.Text = "1";
            this.BitLengthTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.BitLengthTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DigitOnlyFilterOnKeyPress);
            // BitLengthLabel
            this.BitLengthLabel.AutoSize = true;
            this.BitLengthLabel.Location = new System.Drawing.Point(295, 17);
            this.BitLengthLabel.Name = "BitLengthLabel";
            this.BitLengthLabel.Size = new System.Drawing.Size(68, 13);
            this.BitLengthLabel.TabIndex = 4;
            this.BitLengthLabel.Text = "Długość (bit)";
            // BitStartTextBox
            this.BitStartTextBox.Location = new System.Drawing.Point(207, 13);
            this.BitStartTextBox.MaxLength = 4;
            this.BitStartTextBox.Name = "BitStartTextBox";
            this.BitStartTextBox.Size = new System.Drawing.Size(55, 20);
            this.BitStartTextBox.TabIndex = 3;
            this.BitStartTextBox.Text = "0";
            this.BitStartTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.BitStartTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DigitOnlyFilterOnKeyPress);
            // BitStartLabel
            this.BitStartLabel.AutoSize = true;
            this.BitStartLabel.Location = new System.Drawing.Point(128, 17);
            this.BitStartLabel.Name = "BitStartLabel";
            this.BitStartLabel.Size = new System.Drawing.Size(64, 13);
            this.BitStartLabel.TabIndex = 2;
            this.BitStartLabel.Text = "Pozycja (bit)";
            // IdTextBox
            this.IdTextBox.Location = new System.Drawing.Point(41, 13);
            this.IdTextBox.MaxLength = 8;
            this.IdTextBox.Name = "IdTextBox";
            this.IdTextBox.Size = new System.Drawing.Size(63, 20);
            this.IdTextBox.TabIndex = 1;
            this.IdTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.IdTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DigitOnlyFilterOnKeyPress);
            // ITek20SensorConnectionInfoControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.IdLabel);
            this.Controls.Add(this.BitLengthTextBox);
            this.Controls.Add(this.BitLengthLabel);
            this.Controls.Add(this.BitStartTextBox);
            this.Controls.Add(this.BitStartLabel);
            this.Controls.Add(this.IdTextBox);
            this.Name = "ITek20SensorConnectionInfoControl";
            this.Size = new System.Drawing.Size(452, 46);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private IContainer components;
        private Label IdLabel;
        private TextBox BitLengthTextBox;
        private Label BitLengthLabel;
        private TextBox BitStartTextBox;
        private Label BitStartLabel;
        private TextBox IdTextBox;

        #endregion
    }
}
