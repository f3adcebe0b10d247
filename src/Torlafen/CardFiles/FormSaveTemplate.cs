using System;
using System.Windows.Forms;
using Torlafen.LangTools;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// Asks for the file name under which a vehicle's configuration template is saved in
    /// AGS.DctDir (FCardCars joins the two).
    /// </summary>
    public class FormSaveTemplate : Form, ILocalizable
    {
        private Label LabelTemplateFile;
        private TextBox TBoxFileName;
        private Button BtnOk;
        private Button BtnCancel;

        public FormSaveTemplate()
        {
            LabelTemplateFile = new Label { Left = 12, Top = 15, Width = 120 };
            TBoxFileName = new TextBox { Left = 135, Top = 12, Width = 220 };
            BtnOk = new Button { Left = 199, Top = 45, Width = 75, DialogResult = DialogResult.OK, Enabled = false };
            BtnCancel = new Button { Left = 280, Top = 45, Width = 75, DialogResult = DialogResult.Cancel };
            // OK is offered only once a name has been typed.
            TBoxFileName.TextChanged += (s, e) => BtnOk.Enabled = FileName.Length > 0;
            Controls.AddRange(new Control[] { LabelTemplateFile, TBoxFileName, BtnOk, BtnCancel });
            AcceptButton = BtnOk;
            CancelButton = BtnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(370, 80);
            Localize();
        }

        /// <summary>File name typed by the user, without surrounding blanks.</summary>
        public string FileName
        {
            get { return TBoxFileName.Text.Trim(); }
            set { TBoxFileName.Text = value; }
        }

        public void Localize()
        {
            Text = LC.Localizer["CardFiles.LabelTemplateFile"];
            LabelTemplateFile.Text = LC.Localizer["CardFiles.LabelTemplateFile"];
            BtnOk.Text = LC.Localizer["Common.OK"];
            BtnCancel.Text = LC.Localizer["Common.Cancel"];
        }
    }
}
