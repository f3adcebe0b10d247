/*
 * Reads the version history file from the program folder and formats it as plain text for a
 * read-only box. LoadHistory and NewsText are static, so FormUpdateInfo reuses NewsText on a
 * filtered change log, while this form shows the whole history. Load failures never reach the
 * caller: a missing file or a read error both yield an empty list, and the error is logged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.TorlafenClient.Update
{
    /// <summary>
    /// The version history (vh.xml beside the program, the file the update brings): every
    /// version with its date and news, newest first.
    /// </summary>
    internal class FormVersionHistory : Form, ILocalizable
    {
        public const string HistoryFileName = "vh.xml";

        protected TextBox TBoxNews;
        protected Button BtnClose;

        public FormVersionHistory()
        {
            InitializeComponent();
            Localize();
            TBoxNews.Text = NewsText(LoadHistory());
        }

        /// <summary>
        /// Virtual so a derived form can set its own localized title.
        /// </summary>
        public virtual void Localize()
        {
            if (LC.Localizer != null)
                Text = LC.Localizer["TorlafenClient.BMnuHistory"];
        }

        /// <summary>The history beside the program; empty when there is none or it cannot be read.</summary>
        public static VersionInfoList LoadHistory()
        {
            var list = new VersionInfoList();
            string file = Path.Combine(Application.StartupPath, HistoryFileName);
            // A missing file is not an error and yields an empty list, which NewsText turns into
            // an empty string.
            if (!File.Exists(file))
                return list;
            try
            {
                list.LoadXml(file);
            }
            catch (Exception e)
            {
                Logs.Log(Logs.LogLevel.Error, e);
                // Clearing discards entries read before the failure, so the caller gets either the
                // whole history or nothing.
                list.Clear();
            }
            return list;
        }

        /// <summary>"number (date)" and a line a news item, for each version given.</summary>
        public static string NewsText(IEnumerable<VersionInfo> versions)
        {
            // A version with two news items gives four lines: "number (date)", two " - item" lines
            // and a blank separator line.
            var sb = new StringBuilder();
            foreach (VersionInfo v in versions)
            {
                sb.AppendFormat("{0} ({1})", v.Number, v.CreationDate).AppendLine();
                foreach (string news in v.NewsList)
                    sb.Append(" - ").AppendLine(news);
                sb.AppendLine();
            }
            return sb.ToString();
        }

        /// <summary>
        /// The Fill box is added before the Bottom button so docking gives the button its strip
        /// first, and the one button serves as both Enter and Escape.
        /// </summary>
        private void InitializeComponent()
        {
            TBoxNews = new TextBox();
            BtnClose = new Button();
            SuspendLayout();
            TBoxNews.Dock = DockStyle.Fill;
            TBoxNews.Multiline = true;
            TBoxNews.Name = "TBoxNews";
            TBoxNews.ReadOnly = true;
            TBoxNews.ScrollBars = ScrollBars.Vertical;
            BtnClose.Dock = DockStyle.Bottom;
            BtnClose.DialogResult = DialogResult.Cancel;
            BtnClose.Name = "BtnClose";
            BtnClose.Text = "OK";
            ClientSize = new Size(480, 360);
            Controls.Add(TBoxNews);
            Controls.Add(BtnClose);
            AcceptButton = BtnClose;
            CancelButton = BtnClose;
            MinimizeBox = false;
            Name = GetType().Name;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "History";
            ResumeLayout(false);
        }
    }
}
