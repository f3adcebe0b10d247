using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.Kernel
{
    /// <summary>
    /// The window of TorlafenMessageBox: a title, the message on a dark panel with its icon, and
    /// the logo bar with the buttons, whose DialogResult closes the window.
    /// </summary>
    public class FormMessage : Form
    {
        public Label LabelTitle;
        public Panel PanelMsg;
        public GMarkupLabel LabelMessage;
        public PictureBox IconBox;
        public MsgBoxLogo LogoButtons;

        public FormMessage()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 230);

            LabelTitle = new Label();
            LabelTitle.Dock = DockStyle.Top;
            LabelTitle.Height = 28;
            LabelTitle.Font = new Font(Font, FontStyle.Bold);
            LabelTitle.TextAlign = ContentAlignment.MiddleLeft;

            IconBox = new PictureBox();
            IconBox.Dock = DockStyle.Left;
            IconBox.Width = 80;
            IconBox.SizeMode = PictureBoxSizeMode.CenterImage;

            PanelMsg = new Panel();
            PanelMsg.Dock = DockStyle.Fill;
            PanelMsg.Padding = new Padding(8);
            PanelMsg.BackColor = Color.FromArgb(0x40, 0x40, 0x40);
            PanelMsg.AutoScroll = true;

            LabelMessage = new GMarkupLabel();
            PanelMsg.Controls.Add(LabelMessage);

            LogoButtons = new MsgBoxLogo();
            LogoButtons.Dock = DockStyle.Bottom;

            Controls.Add(PanelMsg);
            Controls.Add(IconBox);
            Controls.Add(LabelTitle);
            Controls.Add(LogoButtons);

            AcceptButton = LogoButtons.AcceptButton;
            CancelButton = LogoButtons.CancelButton;
        }

        protected override void OnShown(System.EventArgs e)
        {
            // The buttons are chosen after construction, so the keys follow them here.
            AcceptButton = LogoButtons.AcceptButton;
            CancelButton = LogoButtons.CancelButton;
            base.OnShown(e);
        }
    }
}
