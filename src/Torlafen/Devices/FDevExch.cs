/*
 * Prompts for a replacement device serial number and checks it before the dialog may close. The
 * constructor stores the device type and subtype that the OK handler passes to
 * FAddDevice.CorrectDeviceSerialNr. A number that passes that check is then compared with every
 * serial already in the device cache. Callers read the accepted value through DevNr after the
 * dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FentaTo;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DataTypes;
using Torlafen.CommonComp;

namespace Torlafen.Devices
{
	public class FDevExch: System.Windows.Forms.Form, ILocalizable
	{
		public System.Windows.Forms.TextBox TextBoxDevSerial;
		private System.Windows.Forms.Label LabelNewDevSerial;
		private Torlafen.CommonComp.OkCancelLogo okCancelLogo1;

		/// <summary>
		/// Stored only so the OK handler can check the serial against the rules for this type and
		/// subtype.
		/// </summary>
		private DeviceType mDevType;
		private int mSubtype;

		private System.ComponentModel.IContainer components = null;
		
		public FDevExch(Torlafen.DataTypes.DeviceType dt, int subtype)
		{
			InitializeComponent();
			mDevType = dt;
			mSubtype = subtype;

			Localize();			
		}

		/// <summary>
		/// Returns the trimmed text of the serial box, so " AB12 " comes back as "AB12", the same
		/// value the OK handler validated.
		/// </summary>
		public string DevNr
		{
			get
			{
				return TextBoxDevSerial.Text.Trim();
			}
		}

		public void Localize()
		{
			if (LC.Localizer != null)
			{
				Text = LC.Localizer["Devices.FDevExch"];
				LabelNewDevSerial.Text = LC.Localizer["Devices.LabelNewDevSerial"];
			}
		}

		private void okCancelLogo1_ClickOk(object sender, System.EventArgs e)
		{
			string serialNr = TextBoxDevSerial.Text.Trim();
			if (!FAddDevice.CorrectDeviceSerialNr(mDevType, mSubtype, serialNr))
			{
				this.DialogResult = DialogResult.None;   //w takim wypadku formularzowi nie wolno opuscic formularza
				return;
			}
			
			// The comparison below is exact and case-sensitive on the trimmed text. If the cache
			// cannot be obtained as a DeviceCache, the duplicate check is skipped.
			DeviceCache deviceCache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.DeviceCache, CacheRefreshType.AlwaysFromCached) as DeviceCache;
			if (deviceCache == null)
				return;

			foreach (DeviceCacheObj dco in deviceCache.Items)
			{
				if (dco.SerialNr == serialNr)
				{
					TorlafenMessageBox.Show(LC.Localizer["Messages.ErrDevNr2"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					this.DialogResult = DialogResult.None;   //w takim wypadku formularzowi nie wolno opuscic formularza
					return;
				}
			}
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.TextBoxDevSerial = new System.Windows.Forms.TextBox();
			this.LabelNewDevSerial = new System.Windows.Forms.Label();
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			this.SuspendLayout();
			// 
			// TextBoxDevSerial
			// 
			this.TextBoxDevSerial.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.TextBoxDevSerial.Location = new System.Drawing.Point(15, 35);
			this.TextBoxDevSerial.MaxLength = 50;
			this.TextBoxDevSerial.Name = "TextBoxDevSerial";
			this.TextBoxDevSerial.Size = new System.Drawing.Size(288, 20);
			this.TextBoxDevSerial.TabIndex = 18;
			// 
			// LabelNewDevSerial
			// 
			this.LabelNewDevSerial.Location = new System.Drawing.Point(12, 14);
			this.LabelNewDevSerial.Name = "LabelNewDevSerial";
			this.LabelNewDevSerial.Size = new System.Drawing.Size(291, 19);
			this.LabelNewDevSerial.TabIndex = 19;
			this.LabelNewDevSerial.Text = "---Numer seryjny urządzenia";
			this.LabelNewDevSerial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 150);
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(315, 48);
			this.okCancelLogo1.TabIndex = 20;
			this.okCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.okCancelLogo1_ClickOk);
			// 
			// FDevExch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(315, 198);
			this.Controls.Add(this.okCancelLogo1);
			this.Controls.Add(this.TextBoxDevSerial);
			this.Controls.Add(this.LabelNewDevSerial);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FDevExch";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FDevExch";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
