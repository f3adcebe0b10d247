/*
 * Teltonika2021 keeps static defaults: a preset connection for each sensor type, and the types
 * kept out of calibration. The user control edits one SensorConnectionInfo as an input id plus an
 * optional bit number. GetConnectionInfo turns the bit number into a one-bit mask, and
 * SetConnectionInfo turns a mask back into a number. Both text boxes accept only digits and
 * backspace. The bit box is editable only while the checkbox is checked and the control is
 * enabled.
 */
using System.Collections.Generic;

using Torlafen.Devices.DevicesForms;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.Devices.DevicesForms
{
	/// <summary>
	/// Every preset except Ignition (input 21) uses DeviceInIndex -1.
	/// </summary>
	public class Teltonika2021
	{
		//Automatic creating of sensors with referencing to ports and parameters
		public static readonly Dictionary<SensorTypes, SensorConnectionInfo> PredefinedSensors = new Dictionary<SensorTypes, SensorConnectionInfo>

		{

			{ SensorTypes.Binary, new SensorConnectionInfo {DeviceInIndex = -1} },
			{ SensorTypes.Ignition, new SensorConnectionInfo {DeviceInIndex = 21} },
			{ SensorTypes.Alarm, new SensorConnectionInfo {DeviceInIndex = -1} },
			{ SensorTypes.TankLow, new SensorConnectionInfo {DeviceInIndex = -1} },
			{ SensorTypes.Analog, new SensorConnectionInfo {DeviceInIndex = -1} }
		};

		public static readonly ICollection<SensorTypes> ExcludedSensorsFromCalibration = new List<SensorTypes>()
		{
			SensorTypes.Counter,
			SensorTypes.Binary
		};
	}

	internal class TeltonikaSensorConnectionInfoControl : UserControl, ILocalizable, ISensorConnectionInfoControl
	{
		/// <summary>
		/// Shown in the bit box after a reset or when no mask is set, while the designer starts the
		/// box at "0".
		/// </summary>
		private const int DefaultBitNumber = 1;
		private IContainer components = null;
		private TextBox BitNumberTextBox;
		private TextBox IdTextBox;
		private Label IdLabel;
		private CheckBox BitValueCheckBox;
		private Label BitNumberLabel;

		public TeltonikaSensorConnectionInfoControl()
		{
			InitializeComponent();
			Localize();
		}

		/// <summary>
		/// Returns null after a warning when the id is not a positive integer, or when the checkbox
		/// is checked and the bit number is not positive.
		/// </summary>
		public SensorConnectionInfo GetConnectionInfo()
		{
			if (!int.TryParse(IdTextBox.Text, out int id) || id <= 0)
			{
				TorlafenMessageBox.Show(LC.Localizer["Devices.DeviceSensorIdWrongNumber"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
				return null;
			}

			// Stays -1 while unchecked, so no mask is assigned and BitMask keeps its default.
			var bitNumber = -1;
			if (BitValueCheckBox.Checked)
			{
				if (!int.TryParse(BitNumberTextBox.Text, out bitNumber) || bitNumber <= 0)
				{
					TorlafenMessageBox.Show(LC.Localizer["Devices.SensorBitNumberWrongValue"], LC.Localizer["Messages.Warning"], MessageBoxButtons.OK, MessageBoxIconA.Exclamation);
					return null;
				}
			}
			var sci = new SensorConnectionInfo {DeviceInIndex = id};

			// Bit n becomes 1 << (n-1), so bit 3 gives 0x4. C# uses only the low six bits of a
			// ulong shift count, so bit 65 gives the same mask as bit 1.
			if (bitNumber > 0)
				sci.BitMask = (ulong)0x1 << (bitNumber - 1);

			return sci;
		}

		public void SetConnectionInfo(SensorConnectionInfo connectionInfo)
		{
			IdTextBox.Text = connectionInfo.DeviceInIndex.ToString();
			// Setting Checked raises CheckedChanged, which recomputes the bit box's ReadOnly.
			if (connectionInfo.BitMask > 0)
			{
				BitValueCheckBox.Checked = true;
				BitNumberTextBox.Text = GetFirstSetBitPos(connectionInfo.BitMask).ToString();
			}
			else
			{
				BitValueCheckBox.Checked = false;
				BitNumberTextBox.Text = DefaultBitNumber.ToString();
			}
		}

		/// <summary>
		/// The result is 1-based. For a single-bit mask such as 0x4, m runs 1, 2, 4 and the loop
		/// stops at position 3, reversing GetConnectionInfo.
		/// </summary>
		private static int GetFirstSetBitPos(ulong n)
		{
			if (n == 0)
			{
				return 0;
			}

			var position = 1;
			ulong m = 1;
			while((n & m) != n)
			{
				m = m << 1;
				position++;
			}

			return position;
		}

		public void ResetContent()
		{
			IdTextBox.Text = string.Empty;
			BitValueCheckBox.Checked = false;
			BitNumberTextBox.Text = DefaultBitNumber.ToString();
		}


		public void Localize()
		{
			if (LC.Localizer == null)
				return;

			IdLabel.Text = LC.Localizer["Devices.Id"];
			BitValueCheckBox.Text = LC.Localizer["Devices.IsBitValueParameter"];
			BitNumberLabel.Text = LC.Localizer["Devices.BitNumber"];
		}

		private void DigitOnlyFilterOnKeyPress(object sender, KeyPressEventArgs e)
		{
			// Char 8 is backspace. Every other non-digit key is swallowed.
			if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)8) // BackSpace
			{
				e.Handled = true;
			}
		}


		private void BitValueCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			BitNumberTextBox.ReadOnly = !BitValueCheckBox.Checked || !Enabled;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.BitNumberTextBox = new System.Windows.Forms.TextBox();
			this.IdTextBox = new System.Windows.Forms.TextBox();
			this.IdLabel = new System.Windows.Forms.Label();
			this.BitValueCheckBox = new System.Windows.Forms.CheckBox();
			this.BitNumberLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// BitNumberTextBox
			// 
			this.BitNumberTextBox.Location = new System.Drawing.Point(366, 12);
			this.BitNumberTextBox.MaxLength = 3;
			this.BitNumberTextBox.Name = "BitNumberTextBox";
			this.BitNumberTextBox.ReadOnly = true;
			this.BitNumberTextBox.Size = new System.Drawing.Size(55, 20);
			this.BitNumberTextBox.TabIndex = 4;
			this.BitNumberTextBox.Text = "0";
			this.BitNumberTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.BitNumberTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DigitOnlyFilterOnKeyPress);
			// 
			// IdTextBox
			// 
			this.IdTextBox.Location = new System.Drawing.Point(45, 12);
			this.IdTextBox.MaxLength = 8;
			this.IdTextBox.Name = "IdTextBox";
			this.IdTextBox.Size = new System.Drawing.Size(63, 20);
			this.IdTextBox.TabIndex = 1;
			this.IdTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.IdTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DigitOnlyFilterOnKeyPress);
			// 
			// IdLabel
			// 
			this.IdLabel.AutoSize = true;
			this.IdLabel.Location = new System.Drawing.Point(19, 15);
			this.IdLabel.Name = "IdLabel";
			this.IdLabel.Size = new System.Drawing.Size(16, 13);
			this.IdLabel.TabIndex = 0;
			this.IdLabel.Text = "Id";
			// 
			// BitValueCheckBox
			// 
			this.BitValueCheckBox.AutoSize = true;
			this.BitValueCheckBox.Location = new System.Drawing.Point(139, 14);
			this.BitValueCheckBox.Name = "BitValueCheckBox";
			this.BitValueCheckBox.Size = new System.Drawing.Size(65, 17);
			this.BitValueCheckBox.TabIndex = 2;
			this.BitValueCheckBox.Text = "BitValue";
			this.BitValueCheckBox.UseVisualStyleBackColor = true;
			this.BitValueCheckBox.CheckedChanged += new System.EventHandler(this.BitValueCheckBox_CheckedChanged);
			// 
			// BitNumberLabel
			// 
			this.BitNumberLabel.AutoSize = true;
			this.BitNumberLabel.Location = new System.Drawing.Point(303, 15);
			this.BitNumberLabel.Name = "BitNumberLabel";
			this.BitNumberLabel.Size = new System.Drawing.Size(57, 13);
			this.BitNumberLabel.TabIndex = 3;
			this.BitNumberLabel.Text = "Bit number";
			// 
			// TeltonikaSensorConnectionInfoControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.BitNumberLabel);
			this.Controls.Add(this.BitValueCheckBox);
			this.Controls.Add(this.IdLabel);
			this.Controls.Add(this.BitNumberTextBox);
			this.Controls.Add(this.IdTextBox);
			this.Name = "TeltonikaSensorConnectionInfoControl";
			this.Size = new System.Drawing.Size(435, 46);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Forwards to the control's own Enabled property.
		/// </summary>
		bool ISensorConnectionInfoControl.Enabled
		{
			get => Enabled;
			set => Enabled = value;
		}
	}
}
