namespace Torlafen.UserReports
{
    partial class FormFuelNote
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.RichTBoxDesc = new System.Windows.Forms.RichTextBox();
            this.BLineNote = new Torlafen.Kernel.BevelLine();
            this.OkCancelLogo1 = new Torlafen.CommonComp.OkCancelLogo();
            this.SuspendLayout();
            // 
            // RichTBoxDesc
            // 
            this.RichTBoxDesc.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.RichTBoxDesc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.RichTBoxDesc.Location = new System.Drawing.Point(12, 34);
            this.RichTBoxDesc.Name = "RichTBoxDesc";
            this.RichTBoxDesc.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.RichTBoxDesc.Size = new System.Drawing.Size(315, 104);
            this.RichTBoxDesc.TabIndex = 2;
            this.RichTBoxDesc.Text = "";
            // 
            // BLineNote
            // 
            this.BLineNote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)); 
            this.BLineNote.Angle = 90;
            this.BLineNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BLineNote.ForeColor = System.Drawing.Color.DarkBlue;
            this.BLineNote.Location = new System.Drawing.Point(-1, 10);
            this.BLineNote.Name = "BLineNote";
            this.BLineNote.Size = new System.Drawing.Size(339, 18);
            this.BLineNote.TabIndex = 180;
            this.BLineNote.Text = "Notatka z tankowania";
            // 
            // OkCancelLogo1
            // 
            this.OkCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.OkCancelLogo1.Location = new System.Drawing.Point(0, 154);
            this.OkCancelLogo1.MinimumSize = new System.Drawing.Size(0, 48);
            this.OkCancelLogo1.Name = "OkCancelLogo1";
            this.OkCancelLogo1.Size = new System.Drawing.Size(339, 48);
            this.OkCancelLogo1.TabIndex = 183;
            this.OkCancelLogo1.ClickOk += new Torlafen.CommonComp.OkCancelLogo.EventHandler(this.OkCancelLogo1_ClickOk);
            // 
            // FormFuelNote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 202);
            this.Controls.Add(this.OkCancelLogo1);
            this.Controls.Add(this.BLineNote);
            this.Controls.Add(this.RichTBoxDesc);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormFuelNote";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zapisz informację";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RichTextBox RichTBoxDesc;
        private Torlafen.Kernel.BevelLine BLineNote;
        private Torlafen.CommonComp.OkCancelLogo OkCancelLogo1;
    }
}
