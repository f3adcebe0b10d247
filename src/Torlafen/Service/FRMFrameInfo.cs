using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.Service
{
	/// <summary>
	/// The bytes of one frame of the device frames window in hex, sixteen a line, each byte in the
	/// colour the frame's view model gives its index (record starts, parameter ids; others black),
	/// with the view model's extra information below.
	/// </summary>
	public class FRMFrameInfo : Form
	{
		private RichTextBox RtbBytes;
		private TextBox TBoxExtraInfo;

		public FRMFrameInfo()
		{
			InitializeComponent();
		}

		public void SetContent(byte[] bytes, Dictionary<int, Color> colors, string extraInfo)
		{
			RtbBytes.Clear();
			if (bytes != null)
			{
				for (int i = 0; i < bytes.Length; i++)
				{
					Color color;
					if (colors == null || !colors.TryGetValue(i, out color))
						color = Color.Black;
					RtbBytes.SelectionStart = RtbBytes.TextLength;
					RtbBytes.SelectionColor = color;
					RtbBytes.AppendText(bytes[i].ToString("X2") + ((i % 16 == 15) ? "\n" : " "));
				}
			}
			TBoxExtraInfo.Text = extraInfo ?? "";
			TBoxExtraInfo.Visible = !string.IsNullOrEmpty(extraInfo);
		}

		private void InitializeComponent()
		{
			this.RtbBytes = new RichTextBox();
			this.TBoxExtraInfo = new TextBox();
			this.SuspendLayout();
			this.RtbBytes.Dock = DockStyle.Fill;
			this.RtbBytes.ReadOnly = true;
			this.RtbBytes.Font = new Font("Courier New", 10);
			this.RtbBytes.Name = "RtbBytes";
			this.TBoxExtraInfo.Dock = DockStyle.Bottom;
			this.TBoxExtraInfo.Multiline = true;
			this.TBoxExtraInfo.ReadOnly = true;
			this.TBoxExtraInfo.Height = 80;
			this.TBoxExtraInfo.ScrollBars = ScrollBars.Vertical;
			this.TBoxExtraInfo.Name = "TBoxExtraInfo";
			this.ClientSize = new Size(520, 400);
			this.Controls.Add(this.RtbBytes);
			this.Controls.Add(this.TBoxExtraInfo);
			this.Name = "FRMFrameInfo";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Ramka";
			this.ResumeLayout(false);
		}
	}
}
