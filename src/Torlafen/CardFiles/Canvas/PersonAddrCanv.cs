/*
 * A Windows Forms user control for entering a person's street address, city, post office, postal
 * code, country, region, phone numbers and email. The constructor builds the controls and applies
 * localized label texts, and the host then calls Init to fill the country list and select "PL".
 * Each time the country selection changes, the region combo is rebuilt from the CountryRegions
 * cache and left with nothing selected. The entry controls are public fields, so the host reads
 * and writes their values directly.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using C = Torlafen.DataTypes.CardFiles;
using P = Torlafen.CardFiles.Properties;

namespace Torlafen.CardFiles.Canvas
{
	public class PersonAddrCanv : UserControl, ILocalizable, ICanvas
	{
		public PersonAddrCanv()
		{
			InitializeComponent();

			// Runs after InitializeComponent because the labels exist only from then.
			Localize();
		}

		#region ILocalizable Members

		public void Localize()
		{
			// Without a localizer the designer texts stay.
			if (LC.Localizer != null)
			{
				LabelCellPhone.Text = LC.Localizer["CardFiles.LabelCellPhone"];
				LabelPhone.Text = LC.Localizer["CardFiles.LabelPhone"];
				LabelCountry.Text = LC.Localizer["CardFiles.LabelCountry"];
				LabelState.Text = LC.Localizer["CardFiles.LabelState"];
				LabelPost.Text = LC.Localizer["CardFiles.LabelPost"];
				LabelPostCode.Text = LC.Localizer["CardFiles.LabelPostCode"];
				LabelCity.Text = LC.Localizer["CardFiles.LabelCity"];
				LabelStrAddr.Text = LC.Localizer["CardFiles.LabelStrAddr"];
				LabelEmail.Text = LC.Localizer["CardFiles.LabelEmail"];
			}
		}

		#endregion

		#region ICanvas Properties

		/// <summary>
		/// Explicit ICanvas member that forwards to the control's own Name property.
		/// </summary>
		string ICanvas.Name
		{
			get { return this.Name; }
			set { this.Name = value; }
		}

		/// <summary>
		/// The constructor does not fill the country list; Init does.
		/// </summary>
		public void Init()
		{
			CBCountryCode.FillCombo();

			CountryCode = "PL";
		}

		#endregion

		#region Properties
		[System.ComponentModel.Browsable(false)]
		public string CountryCode
		{
			// Write-only; the code is read through CBCountryCode.
			set { CBCountryCode.CountryCode = value; }
		}
		#endregion

		#region Event handlers
		private void CBCountryCode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// A cleared country selection leaves the region list as it is.
			if (CBCountryCode.SelectedIndex < 0)
				return;

			// IdCountry comes from the country combo and can be negative, which FillComboBoxRegion
			// treats as no country.
			FillComboBoxRegion(CBCountryCode.IdCountry);
		}
		#endregion

		#region Methods
		private void FillComboBoxRegion(int idCountry)
		{
			// Cleared before the checks so a negative id or a missing cache leaves an empty list,
			// not the previous country's regions.
			ComboBoxState.Items.Clear();
			if (idCountry < 0 )return;

			// The "as" cast yields null both when the cache is absent and when it has another
			// type, and either way the region list stays empty.
			RegionsCache rc = AGS.CacheMgr.GetCache(C.CountryRegions) as RegionsCache;
			if (rc == null) return;

			// Only regions of the chosen country are added: with idCountry 5, a region with
			// IdCountry 5 is listed and one with 7 is skipped. The combo shows each item's Text
			// member.
			foreach (RegionCacheObj r in rc.Items)
			{
				if (r.IdCountry == idCountry)
					ComboBoxState.Items.Add(r);
			}
							

			// No region is preselected after a refill, so the user must pick one for the new
			// country.
			ComboBoxState.SelectedIndex = -1;
		}
		#endregion

		#region Data input controls
		/// <summary>
		/// This handler is wired only to TextBoxCellPhone, so TextBoxPhone accepts any characters.
		/// </summary>
		private void TextBoxCellPhone_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Backspace ((char)8) is let through so digits can still be deleted; any other
			// non-digit key is suppressed.
			if (!Char.IsDigit(e.KeyChar) && e.KeyChar != (char)8)
				e.Handled = true;
		}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The null check guards Dispose from running before InitializeComponent has created
			// the container.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.TextBoxCellPhone = new System.Windows.Forms.MaskedTextBox();
			this.TextBoxPhone = new System.Windows.Forms.MaskedTextBox();
			this.TextBoxPost = new System.Windows.Forms.TextBox();
			this.TextBoxPostCode = new System.Windows.Forms.MaskedTextBox();
			this.TextBoxCity = new System.Windows.Forms.TextBox();
			this.TextBoxStrAddr = new System.Windows.Forms.TextBox();
			this.LabelCellPhone = new System.Windows.Forms.Label();
			this.LabelPhone = new System.Windows.Forms.Label();
			this.LabelCountry = new System.Windows.Forms.Label();
			this.LabelState = new System.Windows.Forms.Label();
			this.LabelPost = new System.Windows.Forms.Label();
			this.LabelPostCode = new System.Windows.Forms.Label();
			this.LabelCity = new System.Windows.Forms.Label();
			this.LabelStrAddr = new System.Windows.Forms.Label();
			this.ComboBoxState = new DevComponents.DotNetBar.Controls.ComboBoxEx();
			this.CBCountryCode = new CountryCombo(this.components);
			this.TBoxEmail = new System.Windows.Forms.TextBox();
			this.LabelEmail = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// TextBoxCellPhone
			// 
			this.TextBoxCellPhone.Location = new System.Drawing.Point(131, 174);
			this.TextBoxCellPhone.Name = "TextBoxCellPhone";
			this.TextBoxCellPhone.Size = new System.Drawing.Size(142, 20);
			this.TextBoxCellPhone.TabIndex = 31;
			this.TextBoxCellPhone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxCellPhone_KeyPress);
			// 
			// TextBoxPhone
			// 
			this.TextBoxPhone.Location = new System.Drawing.Point(131, 140);
			this.TextBoxPhone.Name = "TextBoxPhone";
			this.TextBoxPhone.Size = new System.Drawing.Size(142, 20);
			this.TextBoxPhone.TabIndex = 30;
			// 
			// TextBoxPost
			// 
			this.TextBoxPost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxPost.Location = new System.Drawing.Point(392, 74);
			this.TextBoxPost.Name = "TextBoxPost";
			this.TextBoxPost.Size = new System.Drawing.Size(139, 20);
			this.TextBoxPost.TabIndex = 27;
			// 
			// TextBoxPostCode
			// 
			this.TextBoxPostCode.Location = new System.Drawing.Point(131, 106);
			this.TextBoxPostCode.Name = "TextBoxPostCode";
			this.TextBoxPostCode.Size = new System.Drawing.Size(142, 20);
			this.TextBoxPostCode.TabIndex = 26;
			// 
			// TextBoxCity
			// 
			this.TextBoxCity.Location = new System.Drawing.Point(131, 74);
			this.TextBoxCity.Name = "TextBoxCity";
			this.TextBoxCity.Size = new System.Drawing.Size(142, 20);
			this.TextBoxCity.TabIndex = 25;
			// 
			// TextBoxStrAddr
			// 
			this.TextBoxStrAddr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxStrAddr.Location = new System.Drawing.Point(131, 42);
			this.TextBoxStrAddr.Name = "TextBoxStrAddr";
			this.TextBoxStrAddr.Size = new System.Drawing.Size(400, 20);
			this.TextBoxStrAddr.TabIndex = 24;
			// 
			// LabelCellPhone
			// 
			this.LabelCellPhone.Location = new System.Drawing.Point(8, 172);
			this.LabelCellPhone.Name = "LabelCellPhone";
			this.LabelCellPhone.Size = new System.Drawing.Size(120, 23);
			this.LabelCellPhone.TabIndex = 23;
			this.LabelCellPhone.Text = "Telefon kom.";
			this.LabelCellPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelPhone
			// 
			this.LabelPhone.Location = new System.Drawing.Point(5, 138);
			this.LabelPhone.Name = "LabelPhone";
			this.LabelPhone.Size = new System.Drawing.Size(120, 23);
			this.LabelPhone.TabIndex = 22;
			this.LabelPhone.Text = "Telefon";
			this.LabelPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelCountry
			// 
			this.LabelCountry.Location = new System.Drawing.Point(289, 105);
			this.LabelCountry.Name = "LabelCountry";
			this.LabelCountry.Size = new System.Drawing.Size(94, 23);
			this.LabelCountry.TabIndex = 21;
			this.LabelCountry.Text = "Kraj";
			this.LabelCountry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelState
			// 
			this.LabelState.Location = new System.Drawing.Point(289, 138);
			this.LabelState.Name = "LabelState";
			this.LabelState.Size = new System.Drawing.Size(97, 23);
			this.LabelState.TabIndex = 20;
			this.LabelState.Text = "Województwo";
			this.LabelState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelPost
			// 
			this.LabelPost.Location = new System.Drawing.Point(286, 73);
			this.LabelPost.Name = "LabelPost";
			this.LabelPost.Size = new System.Drawing.Size(100, 23);
			this.LabelPost.TabIndex = 19;
			this.LabelPost.Text = "Poczta";
			this.LabelPost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelPostCode
			// 
			this.LabelPostCode.Location = new System.Drawing.Point(5, 105);
			this.LabelPostCode.Name = "LabelPostCode";
			this.LabelPostCode.Size = new System.Drawing.Size(120, 23);
			this.LabelPostCode.TabIndex = 18;
			this.LabelPostCode.Text = "Kod pocztowy";
			this.LabelPostCode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelCity
			// 
			this.LabelCity.Location = new System.Drawing.Point(5, 72);
			this.LabelCity.Name = "LabelCity";
			this.LabelCity.Size = new System.Drawing.Size(120, 23);
			this.LabelCity.TabIndex = 17;
			this.LabelCity.Text = "Miejscowość";
			this.LabelCity.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LabelStrAddr
			// 
			this.LabelStrAddr.Location = new System.Drawing.Point(5, 40);
			this.LabelStrAddr.Name = "LabelStrAddr";
			this.LabelStrAddr.Size = new System.Drawing.Size(120, 23);
			this.LabelStrAddr.TabIndex = 16;
			this.LabelStrAddr.Text = "Ulica, nr domu, nr lok.";
			this.LabelStrAddr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ComboBoxState
			// 
			this.ComboBoxState.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.ComboBoxState.DisplayMember = "Text";
			this.ComboBoxState.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.ComboBoxState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxState.FormattingEnabled = true;
			this.ComboBoxState.ItemHeight = 14;
			this.ComboBoxState.Location = new System.Drawing.Point(392, 140);
			this.ComboBoxState.Name = "ComboBoxState";
			this.ComboBoxState.Size = new System.Drawing.Size(139, 20);
			this.ComboBoxState.TabIndex = 33;
			// 
			// CBCountryCode
			// 
			this.CBCountryCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.CBCountryCode.BackColor = System.Drawing.SystemColors.Window;
			this.CBCountryCode.BackgroundStyle.Class = "TextBoxBorder";
			this.CBCountryCode.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.CBCountryCode.ButtonDropDown.Visible = true;
			this.CBCountryCode.CountryCode = "";
			this.CBCountryCode.DropDownWidth = 200;
			this.CBCountryCode.IdCountry = -1;
			this.CBCountryCode.LicenseKey = "YOUR-LICENSE-KEY";
			this.CBCountryCode.Location = new System.Drawing.Point(392, 103);
			this.CBCountryCode.Name = "CBCountryCode";
			this.CBCountryCode.Size = new System.Drawing.Size(139, 23);
			this.CBCountryCode.TabIndex = 32;
			this.CBCountryCode.SelectedIndexChanged += new System.EventHandler(this.CBCountryCode_SelectedIndexChanged);
			// 
			// TBoxEmail
			// 
			this.TBoxEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TBoxEmail.Location = new System.Drawing.Point(392, 174);
			this.TBoxEmail.Name = "TBoxEmail";
			this.TBoxEmail.Size = new System.Drawing.Size(139, 20);
			this.TBoxEmail.TabIndex = 35;
			// 
			// LabelEmail
			// 
			this.LabelEmail.Location = new System.Drawing.Point(286, 173);
			this.LabelEmail.Name = "LabelEmail";
			this.LabelEmail.Size = new System.Drawing.Size(100, 23);
			this.LabelEmail.TabIndex = 34;
			this.LabelEmail.Text = "Email";
			this.LabelEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// PersonAddrCanv
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.TBoxEmail);
			this.Controls.Add(this.LabelEmail);
			this.Controls.Add(this.ComboBoxState);
			this.Controls.Add(this.CBCountryCode);
			this.Controls.Add(this.TextBoxCellPhone);
			this.Controls.Add(this.TextBoxPhone);
			this.Controls.Add(this.TextBoxPost);
			this.Controls.Add(this.TextBoxPostCode);
			this.Controls.Add(this.TextBoxCity);
			this.Controls.Add(this.TextBoxStrAddr);
			this.Controls.Add(this.LabelCellPhone);
			this.Controls.Add(this.LabelPhone);
			this.Controls.Add(this.LabelCountry);
			this.Controls.Add(this.LabelState);
			this.Controls.Add(this.LabelPost);
			this.Controls.Add(this.LabelPostCode);
			this.Controls.Add(this.LabelCity);
			this.Controls.Add(this.LabelStrAddr);
			this.Name = "PersonAddrCanv";
			this.Size = new System.Drawing.Size(552, 255);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private Label LabelCellPhone;
		private Label LabelPhone;
		private Label LabelCountry;
		private Label LabelState;
		private Label LabelPost;
		private Label LabelPostCode;
		private Label LabelCity;
		private Label LabelStrAddr;
		/// <summary>
		/// These entry controls are public so the host can read and fill them.
		/// </summary>
		public MaskedTextBox TextBoxCellPhone;
		public MaskedTextBox TextBoxPhone;
		public TextBox TextBoxPost;
		public MaskedTextBox TextBoxPostCode;
		public TextBox TextBoxCity;
		public TextBox TextBoxStrAddr;
		public CountryCombo CBCountryCode;
		public DevComponents.DotNetBar.Controls.ComboBoxEx ComboBoxState;
		public TextBox TBoxEmail;
		private Label LabelEmail;
	}
}
