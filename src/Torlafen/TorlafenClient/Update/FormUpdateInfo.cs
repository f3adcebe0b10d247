/*
 * Builds the shared layout in the protected constructor: a version label on top, a content panel
 * and a right-to-left button strip. Subclasses call that constructor alone and put their own
 * control into PanelContent, while the public constructor adds a read-only news box there. The
 * buttons carry DialogResult OK and Cancel, so the caller reads the choice from ShowDialog without
 * handlers.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Torlafen.LangTools;

namespace Torlafen.TorlafenClient.Update
{
    /// <summary>
    /// A downloaded update with what it brings: the news of the versions newer than the one
    /// running. OK installs it now; Cancel leaves it for later.
    /// </summary>
    internal class FormUpdateInfo : Form, IUpdateInfoDisplay, ILocalizable
    {
        protected Label LabelVersion;
        protected Panel PanelContent;
        protected Button BtnInstall;
        protected Button BtnLater;
        private TextBox TBoxNews;

        protected FormUpdateInfo(UpdateInformation info)
        {
            InitializeComponent();
            Localize();
            // Without a localizer the format is "{0}", so the label shows only the version.
            LabelVersion.Text = string.Format(LC.Localizer != null ? LC.Localizer["TorlafenClient.UpdateAvailable"] : "{0}", info.Version);
        }

        public FormUpdateInfo(VersionInfoList changeLog, UpdateInformation info) : this(info)
        {
            TBoxNews = new TextBox();
            TBoxNews.Dock = DockStyle.Fill;
            TBoxNews.Multiline = true;
            TBoxNews.Name = "TBoxNews";
            TBoxNews.ReadOnly = true;
            TBoxNews.ScrollBars = ScrollBars.Vertical;
            // The running version comes from Application.ProductVersion, so only entries that
            // compare against it are listed.
            var current = new VersionInfo(Application.ProductVersion);
            // The list sorts newest first: the versions before the running one are new.
            if (changeLog != null)
                TBoxNews.Text = FormVersionHistory.NewsText(changeLog.Where(v => v.CompareTo(current) < 0));
            PanelContent.Controls.Add(TBoxNews);
        }

        public void Localize()
        {
            if (LC.Localizer == null)
                return;
            Text = LC.Localizer["TorlafenClient.AppUpdate"];
            BtnInstall.Text = LC.Localizer["Common.Button_OK"];
            BtnLater.Text = LC.Localizer["Common.Button_Cancel"];
        }

        /// <summary>
        /// PanelContent is added before the label and button strip because docking lays out the
        /// last-added controls first, which lets the Fill panel take what the Top and Bottom
        /// controls leave.
        /// </summary>
        private void InitializeComponent()
        {
            LabelVersion = new Label();
            PanelContent = new Panel();
            BtnInstall = new Button();
            BtnLater = new Button();
            var buttons = new FlowLayoutPanel();
            SuspendLayout();
            LabelVersion.Dock = DockStyle.Top;
            LabelVersion.Height = 28;
            LabelVersion.Name = "LabelVersion";
            LabelVersion.TextAlign = ContentAlignment.MiddleLeft;
            PanelContent.Dock = DockStyle.Fill;
            PanelContent.Name = "PanelContent";
            BtnInstall.DialogResult = DialogResult.OK;
            BtnInstall.Name = "BtnInstall";
            BtnInstall.Text = "OK";
            BtnLater.DialogResult = DialogResult.Cancel;
            BtnLater.Name = "BtnLater";
            BtnLater.Text = "Cancel";
            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.Height = 34;
            buttons.Controls.Add(BtnLater);
            buttons.Controls.Add(BtnInstall);
            ClientSize = new Size(520, 400);
            Controls.Add(PanelContent);
            Controls.Add(LabelVersion);
            Controls.Add(buttons);
            AcceptButton = BtnInstall;
            CancelButton = BtnLater;
            MinimizeBox = false;
            Name = GetType().Name;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Update";
            ResumeLayout(false);
        }
    }
}
