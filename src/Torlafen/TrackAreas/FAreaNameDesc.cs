/*
 * Collects a trimmed area name and an optional description in a small fixed dialog. The caller
 * sets AreaName and Desc, calls SetText to copy them into the boxes (the constructor leaves the
 * boxes empty), shows the dialog, and on DialogResult.OK reads the two properties back; cancel
 * leaves them as the caller set them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.LangTools;

namespace Torlafen.TrackAreas
{
    /// <summary>
    /// Asks for the name and description of an area made from an address (FNewAddressArea). The
    /// caller may propose both and show them with SetText; a name is required.
    /// </summary>
    public class FAreaNameDesc : Form, ILocalizable
    {
        private Label LabelName = new Label(), LabelDesc = new Label();
        internal TextBox TBoxName = new TextBox(), TBoxDesc = new TextBox();
        internal Button BtnOK = new Button();
        private Button BtnCancel = new Button();

        /// <summary>
        /// Both start as empty strings, so reading them without any proposal never yields null.
        /// </summary>
        public string AreaName { get; set; } = "";
        public string Desc { get; set; } = "";

        public FAreaNameDesc()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 100);
            LabelName.SetBounds(12, 15, 100, 20);
            TBoxName.SetBounds(118, 12, 230, 20);
            LabelDesc.SetBounds(12, 41, 100, 20);
            TBoxDesc.SetBounds(118, 38, 230, 20);
            BtnOK.SetBounds(192, 68, 75, 23);
            BtnCancel.SetBounds(273, 68, 75, 23);
            // Only Cancel carries a DialogResult; OK closes the dialog itself once its check
            // passes.
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnOK.Click += BtnOK_Click;
            AcceptButton = BtnOK;
            CancelButton = BtnCancel;
            Controls.AddRange(new Control[] { LabelName, TBoxName, LabelDesc, TBoxDesc, BtnOK, BtnCancel });
            Localize();
        }

        public void Localize()
        {
            if (LC.Localizer == null) return;
            Text = LC.Localizer["RoutePlan.SelAdressArea"];
            LabelName.Text = LC.Localizer["TrackAreas.LabelName"];
            LabelDesc.Text = LC.Localizer["TrackAreas.LabelDesc"];
            BtnOK.Text = LC.Localizer["Buttons.OK"];
            BtnCancel.Text = LC.Localizer["Buttons.Cancel"];
        }

        /// <summary>Shows AreaName and Desc in the boxes.</summary>
        public void SetText()
        {
            TBoxName.Text = AreaName;
            TBoxDesc.Text = Desc;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // Only the name is checked; a blank or spaces-only name keeps the dialog open, while
            // the description may be empty.
            if (TBoxName.Text.Trim().Length <= 0)
            {
                TorlafenMessageBox.Show(LC.Localizer["TrackAreas.FeelRequiredFields"], LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
                return;
            }
            // Values are trimmed before they are stored, e.g. ' North yard ' becomes 'North yard'.
            AreaName = TBoxName.Text.Trim();
            Desc = TBoxDesc.Text.Trim();
            DialogResult = DialogResult.OK;
        }
    }
}
