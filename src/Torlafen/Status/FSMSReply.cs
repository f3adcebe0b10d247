/*
 * Shows a received SMS in a fixed dialog, prefixed with the sender's name when the number matches
 * an active worker in the workers cache. InitContent calls GetWorker, which keeps only cell phones
 * accepted by IsCorrect and strips them to digits with PreparePhone before matching. It then
 * writes the name, number and normalized message into the label.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Torlafen.Kernel;
using static Torlafen.Kernel.AGS;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.ResData.Properties;

namespace Torlafen.Status
{
	public class FSMSReply : Form, ILocalizable
	{
		private System.ComponentModel.IContainer	components;
		private Torlafen.CommonComp.OkCancelLogo		okCancelLogo1;
		private System.Windows.Forms.Panel			panel2;
		private DevComponents.DotNetBar.LabelX		LabelMsg;

		public FSMSReply()
		{
			InitializeComponent();

			Localize();

			// Must follow InitializeComponent, since LabelMsg is created there.
			LabelMsg.BackColor = Const.TextBoxBgColor;
		}

		public void Localize()
		{
			// Without a localizer the icon and texts keep their designer values.
			if (LC.Localizer != null)
			{
				this.Icon = Resources.SMS;
				Text = LC.Localizer["StatusMod.SMSReplyTitle"];

				okCancelLogo1.ButtonCancel.Text = LC.Localizer["Common.Button_Close"];
				okCancelLogo1.ButtonOK.Text = LC.Localizer["StatusMod.SendSMSReply"];
			}
		}

		public void InitContent(string number, string msg)
		{
			string worker = GetWorker(number);

			// With no localizer, worker "A B", number "123456789" and text "hi" give "A B
			// 123456789: hi"; an unmatched number leaves a leading space.
			string format = LC.Localizer != null ? LC.Localizer["StatusMod.SMSReplyMsg"] : "{0} {1}: {2}";
			LabelMsg.Text = string.Format(format,
				worker, number, GMarkupLabel.Normalize(msg));
		}

		private string GetWorker(string number)
		{
			// The "as" cast yields null for a cache of another type, which the check below covers.
			WorkersCache workerCache = CacheMgr.GetCache(DataTypes.CardFiles.Workers) as WorkersCache;

			// Without the workers cache the sender is shown with an empty name.
			if (workerCache == null)
				return "";

			foreach (WorkerCacheObj worker in workerCache.Items)
			{
				// Archived workers and empty phones are skipped before any matching.
				if (!worker .IsArchived && !string.IsNullOrEmpty(worker .CellPhone ))
				{
					if (IsCorrect(worker.CellPhone))
					{
						string phone = PreparePhone(worker.CellPhone);
						// Match either way as substrings, so a stored "+48 123 456 789" (prepared
						// "48123456789") matches an incoming "123456789". The incoming number is
						// used as given, and the first active worker that matches wins.
						if (number.IndexOf(phone) >= 0 || phone.IndexOf(number) >= 0)
							return string.Format("{0} {1}",
								GMarkupLabel.Normalize(worker.Name),
								GMarkupLabel.Normalize(worker.LastName));
					}
				}
			}

			return "";
		}

		/// <summary>
		/// Any character other than a digit, space or '+' rejects the number, e.g. "123-456-789".
		/// </summary>
		private bool IsCorrect(string num)
		{
			char[] chars = num.ToCharArray();

			for (int i = 0; i < chars.Length; i++)
				if (chars[i] != ' ' && chars[i] != '+')
					if (chars[i] < '0' || chars[i] > '9')
						return false;

			num = PreparePhone(num);
			// Only numbers with 9 or 11 digits, after dropping spaces and '+', count as usable.
			if (num.Length != 9 && num.Length != 11)
				return false;

			return true;
		}

		/// <summary>
		/// Keeps only characters '0' to '9', so "+48 123" becomes "48123".
		/// </summary>
		private string PreparePhone(string num)
		{
			string result = "";
			char[] chars  = num.ToCharArray();

			for (int i = 0; i < chars.Length; i++)

				if (chars[i] >= '0' && chars[i] <= '9')
					result += chars[i].ToString();

			return result;
		}

		/// <summary>
		/// Contained components are released only on explicit disposal.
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
		/// LabelMsg is anchored on all sides inside panel2, so both grow together, while the button
		/// strip stays docked at the bottom.
		/// </summary>
		private void InitializeComponent()
		{
			this.okCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
			this.panel2 = new System.Windows.Forms.Panel();
			this.LabelMsg = new DevComponents.DotNetBar.LabelX();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// okCancelLogo1
			// 
			this.okCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.okCancelLogo1.Location = new System.Drawing.Point(0, 200);
			this.okCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
			this.okCancelLogo1.Name = "okCancelLogo1";
			this.okCancelLogo1.Size = new System.Drawing.Size(474, 48);
			this.okCancelLogo1.TabIndex = 4;
			// 
			// panel2
			// 
			this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
			this.panel2.Controls.Add(this.LabelMsg);
			this.panel2.Location = new System.Drawing.Point(12, 12);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(449, 176);
			this.panel2.TabIndex = 50;
			// 
			// LabelMsg
			// 
			this.LabelMsg.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Top;
			this.LabelMsg.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.LabelMsg.BackgroundStyle.BorderBottomWidth = 1;
			this.LabelMsg.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlText;
			this.LabelMsg.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.LabelMsg.BackgroundStyle.BorderLeftWidth = 1;
			this.LabelMsg.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.LabelMsg.BackgroundStyle.BorderRightWidth = 1;
			this.LabelMsg.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.LabelMsg.BackgroundStyle.BorderTopWidth = 1;
			this.LabelMsg.BackgroundStyle.Class = "";
			this.LabelMsg.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.LabelMsg.Location = new System.Drawing.Point(3, 0);
			this.LabelMsg.Name = "LabelMsg";
			this.LabelMsg.PaddingBottom = 5;
			this.LabelMsg.PaddingLeft = 5;
			this.LabelMsg.PaddingRight = 5;
			this.LabelMsg.PaddingTop = 5;
			this.LabelMsg.SingleLineColor = System.Drawing.Color.Red;
			this.LabelMsg.Size = new System.Drawing.Size(443, 172);
			this.LabelMsg.TabIndex = 52;
			this.LabelMsg.TextLineAlignment = System.Drawing.StringAlignment.Near;
			this.LabelMsg.WordWrap = true;
			// 
			// FSMSReply
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(474, 248);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.okCancelLogo1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FSMSReply";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FSMSReply";
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
