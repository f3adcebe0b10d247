/*
 * Dialog for entering one cost: number, cost type, FkAccount text and description. The constructor
 * fills the type list from the CostType enum. The confirm button closes the dialog with OK only
 * when the number is not blank, and the caller then reads the result through GetCost. Paint draws
 * a separator line above the buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Torlafen.Kernel;
using LC = Torlafen.LangTools.LC;

using BradeZaWebApi.Application.Shared.RoadCards;

namespace Torlafen.CardFiles.RoadCards
{
    public partial class FormCostEdit : Form
    {
        public FormCostEdit()
        {
            InitializeComponent();
            DoubleBuffered = true;

            ComboCostType.DisplayMember = "Text";
            // Adds one item per CostType value in enum declaration order; values with no case in
            // ComboCostTypeItem get empty text.
            foreach (CostType value in Enum.GetValues(typeof(CostType))) {
                ComboCostType.Items.Add(new ComboCostTypeItem(value));
            }
            // Selects the third item, so the default type depends on the order of the CostType
            // members.
            ComboCostType.SelectedIndex = 2;
        }

        public CostDto GetCost()
        {
            var factory = new CostFactoryDto();

            // The array is passed in the order number, description, FkAccount; reordering it
            // changes which text CreateFromCsv receives at each position.
            CostDto cost = factory.CreateFromCsv(new string[] 
                { TBoxNumber.Text, TBoxDescription.Text, TBoxFkAccount.Text }, (ComboCostType.SelectedItem as ComboCostTypeItem).CostType);

            return cost;
        }

        private bool IsDataValid()
        {
            // Whitespace-only numbers count as empty; the message is shown and the dialog stays
            // open because DialogResult is left unset.
            if (string.IsNullOrEmpty(TBoxNumber.Text.Trim())) {
                TorlafenMessageBox.Show(LC.Localizer["CardFiles.CostNumberEmpty"], LC.Localizer["TorlafenClient.AppTitle"]);
                return false;
            }

            return true;
        }

        private void BtnConfirm_Click(object sender, EventArgs e)
        {
            if (IsDataValid()) {
                // Setting DialogResult closes a modal dialog; cancelling works through the
                // DialogResult set on BtnCancel in the designer.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }


        private class ComboCostTypeItem
        {
            public CostType CostType { get; private set; }
            public string Text { get; private set; }


            public ComboCostTypeItem(CostType type)
            {
                CostType = type;

                switch (type) {
                    case CostType.Psp:
                        Text = LC.Localizer["CardFiles.CostTypePsp"];
                        break;
                    case CostType.Order:
                        Text = LC.Localizer["CardFiles.CostTypeOrder"];
                        break;
                    case CostType.Mpk:
                        Text = LC.Localizer["CardFiles.CostTypeMpk"];
                        break;
                    default:
                        Text = "";
                        break;
                }
            }
        }

        private void FormCostEdit_Paint(object sender, PaintEventArgs e)
        {
            // The line sits 9 pixels above the top of the Cancel button and spans the whole form
            // width.
            int horizontalLineY = BtnCancel.Top - 9;

            using (Pen pen = new Pen(Color.FromArgb(219, 219, 219))) {
                e.Graphics.DrawLine(pen, new Point(0, horizontalLineY), new Point(this.Width, horizontalLineY));
            }
        }
    }
}
