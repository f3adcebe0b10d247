/*
 * Modal dialog with one multiline text box: InitContent fills it with a note, and after OK,
 * Annotation returns whatever text the box then holds.
 */
using System.Windows.Forms;

using Torlafen.LangTools;

namespace Torlafen.RoutePlanning
{
    /// <summary>
    /// Edits the note of a delivery document (DeliveryDocuments.Annotation). InitContent takes the
    /// current note and Annotation gives the edited one.
    /// </summary>
    public class FDDocAnnotation : Form
    {
        private TextBox TBAnnotation;
        private Button BtnOk;
        private Button BtnCancel;

        public FDDocAnnotation()
        {
            InitializeComponent();
            Localize();
        }

        public string Annotation
        {
            get { return TBAnnotation.Text; }
        }

        public void InitContent(string annotation)
        {
            // A null note becomes an empty box, so Annotation then returns an empty string rather
            // than null.
            TBAnnotation.Text = annotation ?? "";
        }

        private void Localize()
        {
            // With no localizer set, the Polish texts assigned in InitializeComponent stay on the
            // dialog.
            if (LC.Localizer != null)
            {
                Text = LC.Localizer["RoutePlan.Annotation"];
                BtnOk.Text = LC.Localizer["Common.OK"];
                BtnCancel.Text = LC.Localizer["Common.Cancel"];
            }
        }

        private void InitializeComponent()
        {
            this.TBAnnotation = new TextBox();
            this.BtnOk = new Button();
            this.BtnCancel = new Button();
            this.SuspendLayout();
            // 
            // TBAnnotation
            // 
            this.TBAnnotation.Location = new System.Drawing.Point(12, 12);
            this.TBAnnotation.Multiline = true;
            this.TBAnnotation.Name = "TBAnnotation";
            this.TBAnnotation.ScrollBars = ScrollBars.Vertical;
            this.TBAnnotation.Size = new System.Drawing.Size(300, 90);
            this.TBAnnotation.TabIndex = 0;
            // 
            // BtnOk
            // 
            this.BtnOk.DialogResult = DialogResult.OK;
            this.BtnOk.Location = new System.Drawing.Point(156, 110);
            this.BtnOk.Name = "BtnOk";
            this.BtnOk.Size = new System.Drawing.Size(75, 23);
            this.BtnOk.TabIndex = 1;
            this.BtnOk.Text = "OK";
            // 
            // BtnCancel
            // 
            this.BtnCancel.DialogResult = DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(237, 110);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 2;
            this.BtnCancel.Text = "Anuluj";
            // 
            // FDDocAnnotation
            // 
            this.AcceptButton = this.BtnOk;
            this.CancelButton = this.BtnCancel;
            this.ClientSize = new System.Drawing.Size(324, 145);
            this.Controls.Add(this.TBAnnotation);
            this.Controls.Add(this.BtnOk);
            this.Controls.Add(this.BtnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FDDocAnnotation";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
