using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.CommonComp;
using Torlafen.ConfigTools.Canvas;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;

namespace Torlafen.ConfigTools
{
    /// <summary>
    /// The options window: the client's own settings pages (main, connection, language) and the
    /// pages of every registered module (IModulePlugin.ConfigCanvas), one shown at a time. OK
    /// takes every page's settings and saves the configuration; a page that refuses its
    /// values is shown and the window stays open.
    /// </summary>
    public class FormConfig : Form, ILocalizable
    {
        /// <summary>The client's own pages come first.</summary>
        private const int OwnPages = 3;
        private readonly List<IConfigCanvas> mPages = new List<IConfigCanvas>();
        private ListBox ListPages;
        private Panel PanelPage;
        private OkCancelLogo LogoButtons;

        public FormConfig()
        {
            InitializeComponent();
            Localize();
            AcceptButton = LogoButtons.AcceptButton;
            CancelButton = LogoButtons.CancelButton;
        }

        public void Localize()
        {
            if (LC.Localizer != null)
                Text = LC.Localizer["ConfigTools.FormConfig"];
        }

        /// <summary>Builds the pages and shows the saved settings on them.</summary>
        public void SetContent()
        {
            mPages.Clear();
            ListPages.Items.Clear();
            PanelPage.Controls.Clear();

            mPages.Add(new MainConfigCanv());
            mPages.Add(new NetworkCfgCanv());
            mPages.Add(new LangCfgCanv());
            foreach (IModulePlugin module in AGS.Glob.ModuleList.Values)
            {
                if (module.ConfigCanvas != null)
                    mPages.AddRange(module.ConfigCanvas);
            }

            foreach (IConfigCanvas page in mPages)
            {
                page.InitContent();
                page.SetContent();
                Control ctrl = (Control)page;
                ctrl.Dock = DockStyle.Fill;
                ctrl.Visible = false;
                PanelPage.Controls.Add(ctrl);
                ListPages.Items.Add(page.MenuItemName);
            }

            if (ListPages.Items.Count > 0)
                ListPages.SelectedIndex = 0;
        }

        /// <summary>Shows the page of the given canvas type (e.g. "RoutePlannerCfgCanv").</summary>
        public void SelectTab(string canvasName)
        {
            int i = mPages.FindIndex(p => p.GetType().Name == canvasName);
            if (i >= 0)
                ListPages.SelectedIndex = i;
        }

        private void ListPages_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < mPages.Count; i++)
                ((Control)mPages[i]).Visible = (i == ListPages.SelectedIndex);
        }

        private void LogoButtons_ClickOk(object sender, EventArgs e)
        {
            for (int i = 0; i < mPages.Count; i++)
            {
                if (!mPages[i].GetContent())
                {
                    ListPages.SelectedIndex = i;
                    return;
                }
            }
            AGS.Config.SaveConfig();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void LogoButtons_ClickCancel(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Module pages belong to their modules and are used again: they are taken off the
            // window before it goes, so only the client's own pages are disposed with it.
            if (disposing)
            {
                for (int i = OwnPages; i < mPages.Count; i++)
                    PanelPage.Controls.Remove((Control)mPages[i]);
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ListPages = new ListBox();
            PanelPage = new Panel();
            LogoButtons = new OkCancelLogo();
            SuspendLayout();
            ListPages.Dock = DockStyle.Left;
            ListPages.Name = "ListPages";
            ListPages.Width = 170;
            ListPages.IntegralHeight = false;
            ListPages.SelectedIndexChanged += ListPages_SelectedIndexChanged;
            PanelPage.Dock = DockStyle.Fill;
            PanelPage.Name = "PanelPage";
            PanelPage.Padding = new Padding(6);
            LogoButtons.Dock = DockStyle.Bottom;
            LogoButtons.Name = "LogoButtons";
            LogoButtons.ClickOk += LogoButtons_ClickOk;
            LogoButtons.ClickCancel += LogoButtons_ClickCancel;
            ClientSize = new Size(700, 480);
            Controls.Add(PanelPage);
            Controls.Add(ListPages);
            Controls.Add(LogoButtons);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormConfig";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Config";
            ResumeLayout(false);
        }
    }
}
