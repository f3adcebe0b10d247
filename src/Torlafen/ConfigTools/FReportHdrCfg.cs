/*
 * Edits the report header of the logged user's owner. OnFormLoad fills the three lines, the
 * alignment and the logo from BaseOLReader and sets mExists. The alignment buttons and the logo
 * buttons then change mAlign and mLogo. OnSaveClick copies the text boxes and these fields into a
 * BaseOLWriter, and mExists chooses between adding and modifying the row. After a successful save
 * mExists is true, so every later save modifies the row.
 */
namespace Torlafen.ConfigTools {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using Torlafen.Plugins;
    using Torlafen.Kernel;
    using Torlafen.LangTools;

    /// <summary>
    /// Report header settings of the user's organisational unit (OwnersLogo): three header lines,
    /// their alignment and the logo, read through BaseOLReader and saved through BaseOLWriter.
    /// </summary>
    public class FReportHdrCfg : Form, IFormPlugin, ILocalizable {

        private FormInfo mFormInfo;

        /// <summary>
        /// Owner whose header is edited; 0 in the reader's IdOwner means no row exists yet.
        /// </summary>
        private int mIdOwner;
        /// <summary>
        /// Set on load and after a successful save; a failed save leaves it unchanged, so a retry
        /// uses the same operation.
        /// </summary>
        private bool mExists;
        /// <summary>
        /// Raw logo bytes exactly as read or loaded; null means no logo.
        /// </summary>
        private byte[] mLogo;
        /// <summary>
        /// Center until OnFormLoad applies the stored alignment.
        /// </summary>
        private GFramework.ParagraphAlign mAlign = GFramework.ParagraphAlign.Center;

        private TextBox TextBoxLine1;
        private TextBox TextBoxLine2;
        private TextBox TextBoxLine3;
        private PictureBox PictureLogo;
        private ToolStrip ToolAlign;
        private ToolStripButton BtnLeft;
        private ToolStripButton BtnCenter;
        private ToolStripButton BtnRight;
        private ToolStripButton BtnJust;
        private Button BtnLoadLogo;
        private Button BtnDelLogo;
        private Button BtnSave;
        private Button BtnClose;
        private OpenFileDialog OpenLogoDlg;

        public FReportHdrCfg() {
            InitializeComponent();
            Localize();
        }

        /// <summary>
        /// Each alignment button's Tag holds its ParagraphAlign, which OnAlignClick and SetAlign
        /// read back.
        /// </summary>
        private void InitializeComponent() {
            TextBoxLine1 = new TextBox { Left = 12, Top = 40, Width = 360, MaxLength = 150 };
            TextBoxLine2 = new TextBox { Left = 12, Top = 66, Width = 360, MaxLength = 150 };
            TextBoxLine3 = new TextBox { Left = 12, Top = 92, Width = 360, MaxLength = 150 };
            BtnLeft = new ToolStripButton(Properties.Resources.TextLeft) { Tag = GFramework.ParagraphAlign.Left };
            BtnCenter = new ToolStripButton(Properties.Resources.TextCenter) { Tag = GFramework.ParagraphAlign.Center };
            BtnRight = new ToolStripButton(Properties.Resources.TextRight) { Tag = GFramework.ParagraphAlign.Right };
            BtnJust = new ToolStripButton(Properties.Resources.TextJust) { Tag = GFramework.ParagraphAlign.Justify };
            ToolAlign = new ToolStrip(BtnLeft, BtnCenter, BtnRight, BtnJust) { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            foreach (ToolStripButton b in ToolAlign.Items) {
                b.Click += new EventHandler(OnAlignClick);
            }
            PictureLogo = new PictureBox { Left = 384, Top = 40, Width = 100, Height = 72, BorderStyle = BorderStyle.FixedSingle, SizeMode = PictureBoxSizeMode.Zoom };
            BtnLoadLogo = new Button { Left = 384, Top = 118, Width = 48, Image = Properties.Resources.Add16 };
            BtnLoadLogo.Click += new EventHandler(OnLoadLogoClick);
            BtnDelLogo = new Button { Left = 436, Top = 118, Width = 48, Image = Properties.Resources.Delete16 };
            BtnDelLogo.Click += new EventHandler(OnDelLogoClick);
            BtnSave = new Button { Left = 316, Top = 156, Width = 80, Text = "Save" };
            BtnSave.Click += new EventHandler(OnSaveClick);
            BtnClose = new Button { Left = 404, Top = 156, Width = 80, Text = "Close", DialogResult = DialogResult.Cancel };
            OpenLogoDlg = new OpenFileDialog { Filter = "Images|*.bmp;*.gif;*.jpg;*.jpeg;*.png" };
            Controls.AddRange(new Control[] { ToolAlign, TextBoxLine1, TextBoxLine2, TextBoxLine3, PictureLogo, BtnLoadLogo, BtnDelLogo, BtnSave, BtnClose });
            CancelButton = BtnClose;
            ClientSize = new Size(496, 190);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Report header";
            Load += new EventHandler(OnFormLoad);
        }

        public void Localize() {
            if (LC.Localizer != null) {
                Text = LC.Localizer["ConfigTools.ReportHdrCfgTitle"];
                BtnSave.Text = LC.Localizer["Common.Button_Save"];
                BtnClose.Text = LC.Localizer["Common.Button_Close"];
            }
        }

        /// <summary>
        /// Reads the header of the logged user's organisational unit.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e) {
            mIdOwner = AGS.Glob.User.IdOwner;
            BaseOLReader reader = new BaseOLReader();
            reader.ReadRecord(mIdOwner);
            // A missing row is detected only by the reader leaving IdOwner at 0.
            mExists = reader.IdOwner != 0;
            TextBoxLine1.Text = reader.HdrLine1;
            TextBoxLine2.Text = reader.HdrLine2;
            TextBoxLine3.Text = reader.HdrLine3;
            SetAlign(reader.HdrAlign);
            SetLogo(reader.Image);
        }

        private void OnAlignClick(object sender, EventArgs e) {
            SetAlign((GFramework.ParagraphAlign)((ToolStripButton)sender).Tag);
        }

        private void SetAlign(GFramework.ParagraphAlign align) {
            mAlign = align;
            foreach (ToolStripButton b in ToolAlign.Items) {
                // Only the button whose Tag equals align stays checked, so the buttons act as one
                // choice.
                b.Checked = (GFramework.ParagraphAlign)b.Tag == align;
            }
            // A text box has no justified mode, so Justify, like Center, previews as centered
            // text.
            HorizontalAlignment ha = align == GFramework.ParagraphAlign.Right ? HorizontalAlignment.Right
                : align == GFramework.ParagraphAlign.Left ? HorizontalAlignment.Left : HorizontalAlignment.Center;
            TextBoxLine1.TextAlign = TextBoxLine2.TextAlign = TextBoxLine3.TextAlign = ha;
        }

        private void SetLogo(byte[] logo) {
            mLogo = logo;
            // The picture is only a preview; mLogo keeps the original bytes, which OnSaveClick
            // writes unchanged.
            PictureLogo.Image = (logo != null) ? Image.FromStream(new MemoryStream(logo)) : null;
        }

        private void OnLoadLogoClick(object sender, EventArgs e) {
            if (OpenLogoDlg.ShowDialog() == DialogResult.OK) {
                // The file's bytes are stored as they are, with no re-encoding or resizing.
                SetLogo(File.ReadAllBytes(OpenLogoDlg.FileName));
            }
        }

        private void OnDelLogoClick(object sender, EventArgs e) {
            // A null logo is written as a null Image on the next save.
            SetLogo(null);
        }

        /// <summary>
        /// Saves the header: addOwnerLogo when the unit had no row yet, modOwnerLogo otherwise.
        /// </summary>
        private void OnSaveClick(object sender, EventArgs e) {
            BaseOLWriter writer = new BaseOLWriter();
            writer.IdOwner = mIdOwner;
            writer.HdrLine1 = TextBoxLine1.Text;
            writer.HdrLine2 = TextBoxLine2.Text;
            writer.HdrLine3 = TextBoxLine3.Text;
            writer.HdrAlign = mAlign;
            writer.Image = mLogo;
            // The Add or Mod call runs first; mExists is set only when it returns true.
            if (mExists ? writer.ModRecord() : writer.AddRecord()) {
                mExists = true;
            }
        }

        #region IFormPlugin Members

        public FormInfo Info {
            get { return mFormInfo; }
            set { mFormInfo = value; }
        }

        public Icon FormIcon {
            get { return null; }
        }

        public Dictionary<EFormImage, Image> FormImages {
            get { return null; }
        }

        #endregion
    }
}
