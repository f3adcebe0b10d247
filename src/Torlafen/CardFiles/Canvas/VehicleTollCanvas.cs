/*
 * Shows and edits a vehicle's toll settings: a derived technical number, a business number, a
 * device PIN, and send and registration switches for two services. Initialize copies a vehicle
 * into the controls. It then masks or reveals the two identifiers and unlocks controls according
 * to the user's right level and the registration flags. Both identifier boxes share one KeyPress
 * and one TextChanged handler, which read the box's Tag as a pattern of forbidden characters.
 * Unchecking a registration switch clears and disables its send switch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.Devices;
using static Torlafen.Kernel.AGS;

namespace Torlafen.CardFiles.Canvas
{
	/// <summary>
	/// Toll tab for a vehicle. Each editable text box keeps in its Tag a pattern of forbidden
	/// characters, applied to typing and to pasted text.
	/// </summary>
	public class VehicleTollCanvas : UserControl
	{
		private IContainer components;
		/// <summary>
		/// Shown in place of both identifiers when the user is neither admin nor the vehicle
		/// registered.
		/// </summary>
		private const string HiddenText = "xxxxxxxx";
		/// <summary>
		/// Matches anything other than a digit, hyphen or Unicode letter, so "AB-12 3" is cut to
		/// "AB-123".
		/// </summary>
		private const string BusinessNumberRegex = "[^0-9\\-\\p{L}]";
		/// <summary>
		/// Matches any character that is not an ASCII digit, so "12a4" becomes "124".
		/// </summary>
		private const string DevicePinRegex = "[^0-9]";
		/// <summary>
		/// Masked boxes allow only 'x', so HiddenText survives the TextChanged filter unchanged.
		/// </summary>
		private const string HiddenModeRegex = "[^x]";
		
		private Button BtnCopyBusinessNumber;
		private Button BtnCopyPin;
		private Label LabelTechnicalNumber;
		private Label LabelBusinessNumber;
		private Label LabelDevicePin;
		private Label LabelSendData;
		private DevComponents.DotNetBar.Controls.CheckBoxX CBoxSendToSentGeo;
		private DevComponents.DotNetBar.Controls.CheckBoxX CBoxSendToEtoll;
		private Label LabelRegistrationData;
		private Label LabelSendToSentGeo;
		private Label LabelSendToEtoll;
		private Label LabelRegisteredSentGeo;
		private Label LabelRegisteredEtoll;
		private DevComponents.DotNetBar.Controls.CheckBoxX CBoxRegisteredSentGeo;
		private DevComponents.DotNetBar.Controls.CheckBoxX CBoxRegisteredEtoll;
		public DevComponents.DotNetBar.Controls.TextBoxX TBoxDevicePin;
		public DevComponents.DotNetBar.Controls.TextBoxX TBoxBusinessNumber;
		public DevComponents.DotNetBar.Controls.TextBoxX TBoxTechnicalNumber;
		/// <summary>
		/// Starts empty, so before Initialize a non-admin reads "" from the matching property.
		/// </summary>
		private string BusinessNumberValue = "";
		private string DevicePinValue = "";

		public VehicleTollCanvas()
		{
			InitializeComponent();
			// Tags must be set before any typing, since both key and text handlers use Tag as a
			// pattern and a null pattern throws.
			TBoxBusinessNumber.Tag = BusinessNumberRegex;
			TBoxDevicePin.Tag = DevicePinRegex;
		}

		/// <summary>
		/// Outside admin mode the box may show the mask, so the value loaded in Initialize is
		/// returned instead of the text.
		/// </summary>
		public string BusinessNumber => IsAdminMode ? TBoxBusinessNumber.Text : BusinessNumberValue;
		/// <summary>
		/// Same rule as BusinessNumber, using the value stored by Initialize.
		/// </summary>
		public string DevicePin => IsAdminMode ? TBoxDevicePin.Text : DevicePinValue;
		/// <summary>
		/// These four properties read the check boxes directly, so they reflect the user's edits.
		/// </summary>
		public bool SendToEtoll => CBoxSendToEtoll.Checked;
		public bool SendToSentGeo => CBoxSendToSentGeo.Checked;
		public bool RegisteredEtoll => CBoxRegisteredEtoll.Checked;
		public bool RegisteredSentGeo => CBoxRegisteredSentGeo.Checked;

		/// <summary>
		/// True only for urlSysAdmin and urlSymulacja; the global user is read again on each
		/// access.
		/// </summary>
		private static bool IsAdminMode
		{
			get
			{
				EUserRightLevel effectiveUserRightLevel = Glob.User.UserLevel;
				return effectiveUserRightLevel == EUserRightLevel.urlSysAdmin || effectiveUserRightLevel == EUserRightLevel.urlSymulacja;
			}
		}

		/// <summary>
		/// Either registration switch unmasks both identifiers.
		/// </summary>
		private bool IsRegistered => CBoxRegisteredEtoll.Checked || CBoxRegisteredSentGeo.Checked;

		/// <summary>
		/// Null flags count as false. IdMeasureObject must hold a value, or reading .Value throws.
		/// </summary>
		public void Initialize(BaseVehicleEx vehicle)
		{
			CBoxSendToSentGeo.Checked = vehicle.SentGeoActive ?? false;
			CBoxSendToEtoll.Checked = vehicle.SendToEToll ?? false;
			// The registration flags are set before the two SetTBox calls because IsRegistered
			// reads these boxes to decide masking.
			CBoxRegisteredEtoll.Checked = vehicle.RegisterEToll ?? false;
			CBoxRegisteredSentGeo.Checked = vehicle.RegisterSentGeo ?? false;
			// Turning a registration box from checked to unchecked here runs its CheckedChanged
			// handler, which clears the send flag assigned above.
			BusinessNumberValue = vehicle.BusinessNumber;
			DevicePinValue = vehicle.DevicePin;
			SetTBoxBusinessNumber();
			SetTBoxDevicePin();
			// Lowercasing first removes the prefix whatever its case; e.g. database
			// "Torlafen_North" and id 42 give "north_42".
			TBoxTechnicalNumber.Text = string.Format("{0}_{1}", CurrentDBName.ToLower().Replace("torlafen_", ""), vehicle.IdMeasureObject.Value);

			if (IsAdminMode)
			{
				EnableControlsForSysadmin();
			}
			else
			{
				// Non-admins keep the designer defaults: read-only identifier boxes and disabled
				// registration switches.
				EnableControlsForRegularUser();
			}
		}

		/// <summary>
		/// Tag is assigned before Text because setting Text runs TextChanged with the current Tag.
		/// Under "[^0-9]" the mask "xxxxxxxx" would be stripped to "", and under "[^x]" a real PIN
		/// would be stripped.
		/// </summary>
		private void SetTBoxDevicePin()
		{
			TBoxDevicePin.Tag = (IsAdminMode || IsRegistered) 
				? DevicePinRegex 
				: HiddenModeRegex;

			TBoxDevicePin.Text = (IsAdminMode || IsRegistered) 
				? DevicePinValue 
				: HiddenText;
		}

		/// <summary>
		/// Same masking rule and order as SetTBoxDevicePin.
		/// </summary>
		private void SetTBoxBusinessNumber()
		{
			TBoxBusinessNumber.Tag = (IsAdminMode || IsRegistered) 
				? BusinessNumberRegex 
				: HiddenModeRegex;

			TBoxBusinessNumber.Text = (IsAdminMode || IsRegistered) 
				? BusinessNumberValue 
				: HiddenText;
		}

		/// <summary>
		/// A send switch can be toggled only while its registration flag is on.
		/// </summary>
		private void EnableControlsForRegularUser()
		{
			CBoxSendToEtoll.Enabled = CBoxRegisteredEtoll.Checked;
			CBoxSendToSentGeo.Enabled = CBoxRegisteredSentGeo.Checked;
		}

		/// <summary>
		/// The send switches still follow the regular-user rule, which is reused at the end.
		/// </summary>
		private void EnableControlsForSysadmin()
		{
			TBoxTechnicalNumber.Enabled = true;
			TBoxBusinessNumber.Enabled = true;
			TBoxDevicePin.Enabled = true;
			CBoxRegisteredEtoll.Enabled = true;
			CBoxRegisteredSentGeo.Enabled = true;
			TBoxBusinessNumber.ReadOnly = false;
			TBoxDevicePin.ReadOnly = false;
			EnableControlsForRegularUser();
		}

		private void TBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Backspace and delete would match the forbidden-character patterns and be swallowed,
			// so they pass through.
			if (e.KeyChar == '\b' || e.KeyChar == '\u007f') return;
			DevComponents.DotNetBar.Controls.TextBoxX box = sender as DevComponents.DotNetBar.Controls.TextBoxX;
			// Tests the single typed character, so '-' passes in the business number but is
			// dropped in the PIN. Setting Handled discards the key.
			if (Regex.IsMatch(e.KeyChar.ToString(), box.Tag as string))
				e.Handled = true;
		}

		private void TBox_TextChanged(object sender, EventArgs e)
		{
			DevComponents.DotNetBar.Controls.TextBoxX box = sender as DevComponents.DotNetBar.Controls.TextBoxX;
			// Catches text that KeyPress never sees, such as pasted or assigned text; "12-34" in
			// the PIN box becomes "1234".
			Regex validateRegex = new Regex(box.Tag as string);
			// Replacing the text raises TextChanged again; the second pass finds no match and
			// stops.
			if (validateRegex.Matches(box.Text).Count > 0)
				box.Text = validateRegex.Replace(box.Text, "");
		}
		
		private void BtnCopyBusinessNumber_Click(object sender, EventArgs e)
		{
			// Clipboard.SetText throws on an empty string, so a single space is copied instead.
			Clipboard.SetText(string.IsNullOrEmpty(TBoxBusinessNumber.Text) ? " " : TBoxBusinessNumber.Text);
		}

		private void BtnCopyPin_Click(object sender, EventArgs e)
		{
			// Copies what the box shows, so a masked box yields "xxxxxxxx".
			Clipboard.SetText(string.IsNullOrEmpty(TBoxDevicePin.Text) ? " " : TBoxDevicePin.Text);
		}

		private void CBoxRegisteredEtollOnCheckedChanged(object sender, EventArgs e)
		{
			// Only send-switch availability is refreshed; the identifier masks stay as Initialize
			// set them.
			DevComponents.DotNetBar.Controls.CheckBoxX checkBox = sender as DevComponents.DotNetBar.Controls.CheckBoxX;
			// Removing a registration also switches off its send flag.
			if (checkBox != null && !checkBox.Checked) CBoxSendToEtoll.Checked = false; 
			EnableControlsForRegularUser();
		}

		private void CBoxRegisteredSentGeoOnCheckedChanged(object sender, EventArgs e)
		{
			DevComponents.DotNetBar.Controls.CheckBoxX checkBox = sender as DevComponents.DotNetBar.Controls.CheckBoxX;
			if (checkBox != null && !checkBox.Checked) CBoxSendToSentGeo.Checked = false; 
			EnableControlsForRegularUser();
		}

		protected override void Dispose(bool disposing)
		{
			// Releases the designer container's components before the base control cleans up.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires the handlers. Identifier boxes start read-only, and the
		/// technical number and registration switches start disabled. The Tag patterns are set
		/// later in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelTechnicalNumber = new Label();
			this.LabelBusinessNumber = new Label();
			this.LabelDevicePin = new Label();
			this.LabelSendData = new Label();
			this.CBoxSendToSentGeo = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.CBoxSendToEtoll = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.LabelRegistrationData = new Label();
			this.LabelSendToSentGeo = new Label();
			this.LabelSendToEtoll = new Label();
			this.LabelRegisteredSentGeo = new Label();
			this.LabelRegisteredEtoll = new Label();
			this.CBoxRegisteredSentGeo = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.CBoxRegisteredEtoll = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.TBoxDevicePin = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.TBoxBusinessNumber = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.TBoxTechnicalNumber = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.BtnCopyBusinessNumber = new System.Windows.Forms.Button();
			this.BtnCopyPin = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// LabelTechnicalNumber
			this.LabelTechnicalNumber.AutoSize = true;
			this.LabelTechnicalNumber.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelTechnicalNumber.Location = new System.Drawing.Point(14, 31);
			this.LabelTechnicalNumber.Name = "LabelTechnicalNumber";
			this.LabelTechnicalNumber.Size = new System.Drawing.Size(94, 14);
			this.LabelTechnicalNumber.TabIndex = 62;
			this.LabelTechnicalNumber.Text = "Numer techniczny";
			// LabelBusinessNumber
			this.LabelBusinessNumber.AutoSize = true;
			this.LabelBusinessNumber.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelBusinessNumber.Location = new System.Drawing.Point(14, 59);
			this.LabelBusinessNumber.Name = "LabelBusinessNumber";
			this.LabelBusinessNumber.Size = new System.Drawing.Size(95, 14);
			this.LabelBusinessNumber.TabIndex = 62;
			this.LabelBusinessNumber.Text = "Numer biznesowy";
			// LabelDevicePin
			this.LabelDevicePin.AutoSize = true;
			this.LabelDevicePin.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelDevicePin.Location = new System.Drawing.Point(14, 87);
			this.LabelDevicePin.Name = "LabelDevicePin";
			this.LabelDevicePin.Size = new System.Drawing.Size(79, 14);
			this.LabelDevicePin.TabIndex = 62;
			this.LabelDevicePin.Text = "PIN urządzenia";
			// LabelSendData
			this.LabelSendData.AutoSize = true;
			this.LabelSendData.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold,
				System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelSendData.Location = new System.Drawing.Point(15, 119);
			this.LabelSendData.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
			this.LabelSendData.Name = "LabelSendData";
			this.LabelSendData.Size = new System.Drawing.Size(78, 14);
			this.LabelSendData.TabIndex = 62;
			this.LabelSendData.Text = "Wysyłaj dane";
			// CBoxSendToSentGeo
			this.CBoxSendToSentGeo.BackgroundStyle.Class = "";
			this.CBoxSendToSentGeo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CBoxSendToSentGeo.Location = new System.Drawing.Point(18, 139);
			this.CBoxSendToSentGeo.Margin = new System.Windows.Forms.Padding(0);
			this.CBoxSendToSentGeo.Name = "CBoxSendToSentGeo";
			this.CBoxSendToSentGeo.Size = new System.Drawing.Size(21, 20);
			this.CBoxSendToSentGeo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBoxSendToSentGeo.TabIndex = 63;
			this.CBoxSendToSentGeo.TextColor = System.Drawing.Color.Black;
			// CBoxSendToEtoll
			this.CBoxSendToEtoll.BackgroundStyle.Class = "";
			this.CBoxSendToEtoll.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CBoxSendToEtoll.Location = new System.Drawing.Point(18, 159);
			this.CBoxSendToEtoll.Margin = new System.Windows.Forms.Padding(0);
			this.CBoxSendToEtoll.Name = "CBoxSendToEtoll";
			this.CBoxSendToEtoll.Size = new System.Drawing.Size(21, 20);
			this.CBoxSendToEtoll.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBoxSendToEtoll.TabIndex = 63;
			this.CBoxSendToEtoll.TextColor = System.Drawing.Color.Black;
			// LabelRegistrationData
			this.LabelRegistrationData.AutoSize = true;
			this.LabelRegistrationData.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold,
				System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelRegistrationData.Location = new System.Drawing.Point(15, 190);
			this.LabelRegistrationData.Margin = new System.Windows.Forms.Padding(3, 0, 3, 6);
			this.LabelRegistrationData.Name = "LabelRegistrationData";
			this.LabelRegistrationData.Size = new System.Drawing.Size(134, 14);
			this.LabelRegistrationData.TabIndex = 62;
			this.LabelRegistrationData.Text = "Informacja o rejestracji";
			// LabelSendToSentGeo
			this.LabelSendToSentGeo.AutoSize = true;
			this.LabelSendToSentGeo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelSendToSentGeo.Location = new System.Drawing.Point(37, 142);
			this.LabelSendToSentGeo.Name = "LabelSendToSentGeo";
			this.LabelSendToSentGeo.Size = new System.Drawing.Size(49, 14);
			this.LabelSendToSentGeo.TabIndex = 62;
			this.LabelSendToSentGeo.Text = "SentGeo";
			// LabelSendToEtoll
			this.LabelSendToEtoll.AutoSize = true;
			this.LabelSendToEtoll.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelSendToEtoll.Location = new System.Drawing.Point(37, 162);
			this.LabelSendToEtoll.Name = "LabelSendToEtoll";
			this.LabelSendToEtoll.Size = new System.Drawing.Size(28, 14);
			this.LabelSendToEtoll.TabIndex = 62;
			this.LabelSendToEtoll.Text = "eToll";
			// LabelRegisteredSentGeo
			this.LabelRegisteredSentGeo.AutoSize = true;
			this.LabelRegisteredSentGeo.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelRegisteredSentGeo.Location = new System.Drawing.Point(37, 213);
			this.LabelRegisteredSentGeo.Name = "LabelRegisteredSentGeo";
			this.LabelRegisteredSentGeo.Size = new System.Drawing.Size(49, 14);
			this.LabelRegisteredSentGeo.TabIndex = 62;
			this.LabelRegisteredSentGeo.Text = "SentGeo";
			// LabelRegisteredEtoll
			this.LabelRegisteredEtoll.AutoSize = true;
			this.LabelRegisteredEtoll.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular,
				System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LabelRegisteredEtoll.Location = new System.Drawing.Point(37, 233);
			this.LabelRegisteredEtoll.Name = "LabelRegisteredEtoll";
			this.LabelRegisteredEtoll.Size = new System.Drawing.Size(28, 14);
			this.LabelRegisteredEtoll.TabIndex = 62;
			this.LabelRegisteredEtoll.Text = "eToll";
			// CBoxRegisteredSentGeo
			this.CBoxRegisteredSentGeo.BackgroundStyle.Class = "";
			this.CBoxRegisteredSentGeo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CBoxRegisteredSentGeo.Enabled = false;
			this.CBoxRegisteredSentGeo.Location = new System.Drawing.Point(18, 210);
			this.CBoxRegisteredSentGeo.Margin = new System.Windows.Forms.Padding(0);
			this.CBoxRegisteredSentGeo.Name = "CBoxRegisteredSentGeo";
			this.CBoxRegisteredSentGeo.Size = new System.Drawing.Size(21, 20);
			this.CBoxRegisteredSentGeo.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBoxRegisteredSentGeo.TabIndex = 63;
			this.CBoxRegisteredSentGeo.TextColor = System.Drawing.Color.Black;
			this.CBoxRegisteredSentGeo.CheckedChanged += this.CBoxRegisteredSentGeoOnCheckedChanged;
			// CBoxRegisteredEtoll
			this.CBoxRegisteredEtoll.BackgroundStyle.Class = "";
			this.CBoxRegisteredEtoll.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CBoxRegisteredEtoll.Enabled = false;
			this.CBoxRegisteredEtoll.Location = new System.Drawing.Point(18, 230);
			this.CBoxRegisteredEtoll.Margin = new System.Windows.Forms.Padding(0);
			this.CBoxRegisteredEtoll.Name = "CBoxRegisteredEtoll";
			this.CBoxRegisteredEtoll.Size = new System.Drawing.Size(21, 20);
			this.CBoxRegisteredEtoll.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.CBoxRegisteredEtoll.TabIndex = 63;
			this.CBoxRegisteredEtoll.TextColor = System.Drawing.Color.Black;
			this.CBoxRegisteredEtoll.CheckedChanged += this.CBoxRegisteredEtollOnCheckedChanged;
			// TBoxDevicePin
			this.TBoxDevicePin.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);

			this.TBoxDevicePin.Border.BorderBottomWidth = 2;
			this.TBoxDevicePin.Border.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.TBoxDevicePin.Border.BorderLeftWidth = 2;
			this.TBoxDevicePin.Border.BorderRightWidth = 2;
			this.TBoxDevicePin.Border.BorderTopWidth = 2;
			this.TBoxDevicePin.Border.Class = "TextBoxBorder";
			this.TBoxDevicePin.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TBoxDevicePin.Location = new System.Drawing.Point(140, 85);
			this.TBoxDevicePin.MaxLength = 50;
			this.TBoxDevicePin.Name = "TBoxDevicePin";
			this.TBoxDevicePin.ReadOnly = true;
			this.TBoxDevicePin.Size = new System.Drawing.Size(80, 22);
			this.TBoxDevicePin.TabIndex = 64;
			this.TBoxDevicePin.TextChanged += this.TBox_TextChanged;
			this.TBoxDevicePin.KeyPress += this.TBox_KeyPress;
			// TBoxBusinessNumber
			this.TBoxBusinessNumber.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);

			this.TBoxBusinessNumber.Border.BorderBottomWidth = 2;
			this.TBoxBusinessNumber.Border.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.TBoxBusinessNumber.Border.BorderLeftWidth = 2;
			this.TBoxBusinessNumber.Border.BorderRightWidth = 2;
			this.TBoxBusinessNumber.Border.BorderTopWidth = 2;
			this.TBoxBusinessNumber.Border.Class = "TextBoxBorder";
			this.TBoxBusinessNumber.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TBoxBusinessNumber.Location = new System.Drawing.Point(140, 57);
			this.TBoxBusinessNumber.MaxLength = 50;
			this.TBoxBusinessNumber.Name = "TBoxBusinessNumber";
			this.TBoxBusinessNumber.ReadOnly = true;
			this.TBoxBusinessNumber.Size = new System.Drawing.Size(160, 22);
			this.TBoxBusinessNumber.TabIndex = 66;
			this.TBoxBusinessNumber.TextChanged += this.TBox_TextChanged;
			this.TBoxBusinessNumber.KeyPress += this.TBox_KeyPress;
			// TBoxTechnicalNumber
			this.TBoxTechnicalNumber.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);

			this.TBoxTechnicalNumber.Border.BorderBottomWidth = 2;
			this.TBoxTechnicalNumber.Border.BorderColor = System.Drawing.Color.FromArgb(250, 250, 250);
			this.TBoxTechnicalNumber.Border.BorderLeftWidth = 2;
			this.TBoxTechnicalNumber.Border.BorderRightWidth = 2;
			this.TBoxTechnicalNumber.Border.BorderTopWidth = 2;
			this.TBoxTechnicalNumber.Border.Class = "TextBoxBorder";
			this.TBoxTechnicalNumber.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TBoxTechnicalNumber.Enabled = false;
			this.TBoxTechnicalNumber.Location = new System.Drawing.Point(140, 29);
			this.TBoxTechnicalNumber.MaxLength = 50;
			this.TBoxTechnicalNumber.Name = "TBoxTechnicalNumber";
			this.TBoxTechnicalNumber.ReadOnly = true;
			this.TBoxTechnicalNumber.Size = new System.Drawing.Size(160, 22);
			this.TBoxTechnicalNumber.TabIndex = 67;
			// BtnCopyBusinessNumber
			this.BtnCopyBusinessNumber.Location = new System.Drawing.Point(306, 57);
			this.BtnCopyBusinessNumber.Name = "BtnCopyBusinessNumber";
			this.BtnCopyBusinessNumber.Size = new System.Drawing.Size(63, 22);
			this.BtnCopyBusinessNumber.TabIndex = 68;
			this.BtnCopyBusinessNumber.Text = "Kopiuj";
			this.BtnCopyBusinessNumber.UseVisualStyleBackColor = true;
			this.BtnCopyBusinessNumber.Click += this.BtnCopyBusinessNumber_Click;
			// BtnCopyPin
			this.BtnCopyPin.Location = new System.Drawing.Point(306, 85);
			this.BtnCopyPin.Name = "BtnCopyPin";
			this.BtnCopyPin.Size = new System.Drawing.Size(63, 22);
			this.BtnCopyPin.TabIndex = 68;
			this.BtnCopyPin.Text = "Kopiuj";
			this.BtnCopyPin.UseVisualStyleBackColor = true;
			this.BtnCopyPin.Click += this.BtnCopyPin_Click;
			// VehicleTollCanvas
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.BtnCopyPin);
			this.Controls.Add(this.BtnCopyBusinessNumber);
			this.Controls.Add(this.TBoxTechnicalNumber);
			this.Controls.Add(this.TBoxBusinessNumber);
			this.Controls.Add(this.TBoxDevicePin);
			this.Controls.Add(this.CBoxRegisteredEtoll);
			this.Controls.Add(this.CBoxSendToEtoll);
			this.Controls.Add(this.CBoxRegisteredSentGeo);
			this.Controls.Add(this.CBoxSendToSentGeo);
			this.Controls.Add(this.LabelRegistrationData);
			this.Controls.Add(this.LabelRegisteredEtoll);
			this.Controls.Add(this.LabelSendData);
			this.Controls.Add(this.LabelRegisteredSentGeo);
			this.Controls.Add(this.LabelSendToEtoll);
			this.Controls.Add(this.LabelSendToSentGeo);
			this.Controls.Add(this.LabelDevicePin);
			this.Controls.Add(this.LabelBusinessNumber);
			this.Controls.Add(this.LabelTechnicalNumber);
			this.DoubleBuffered = true;
			this.Name = "VehicleTollCanvas";
			this.Size = new System.Drawing.Size(386, 267);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
