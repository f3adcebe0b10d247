namespace Torlafen.CardFiles.RoadCards
{
    partial class FormCostEdit
    {
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Inicjowanie okna.
        /// </summary>
        private void InitializeComponent()
        {
            this.LabelNumber = new System.Windows.Forms.Label();
            this.LabelCostType = new System.Windows.Forms.Label();
            this.LabelDescription = new System.Windows.Forms.Label();
            this.LabelFkAccount = new System.Windows.Forms.Label();
            this.TBoxNumber = new System.Windows.Forms.TextBox();
            this.TBoxDescription = new System.Windows.Forms.TextBox();
            this.TBoxFkAccount = new System.Windows.Forms.TextBox();
            this.ComboCostType = new System.Windows.Forms.ComboBox();
            this.BtnConfirm = new System.Windows.Forms.Button();
            this.BtnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // LabelNumber
            //
            this.LabelNumber.AutoSize = true;
            this.LabelNumber.Location = new System.Drawing.Point(13, 18);
            this.LabelNumber.Name = "LabelNumber";
            this.LabelNumber.Size = new System.Drawing.Size(38, 13);
            this.LabelNumber.TabIndex = 0;
            this.LabelNumber.Text = "Numer";
            //
            // LabelCostType
            //
            this.LabelCostType.AutoSize = true;
            this.LabelCostType.Location = new System.Drawing.Point(13, 46);
            this.LabelCostType.Name = "LabelCostType";
            this.LabelCostType.Size = new System.Drawing.Size(25, 13);
            this.LabelCostType.TabIndex = 1;
            this.LabelCostType.Text = "Typ";
            //
            // LabelDescription
            //
            this.LabelDescription.AutoSize = true;
            this.LabelDescription.Location = new System.Drawing.Point(13, 103);
            this.LabelDescription.Name = "LabelDescription";
            this.LabelDescription.Size = new System.Drawing.Size(28, 13);
            this.LabelDescription.TabIndex = 2;
            this.LabelDescription.Text = "Opis";
            //
            // LabelFkAccount
            //
            this.LabelFkAccount.AutoSize = true;
            this.LabelFkAccount.Location = new System.Drawing.Point(13, 75);
            this.LabelFkAccount.Name = "LabelFkAccount";
            this.LabelFkAccount.Size = new System.Drawing.Size(56, 13);
            this.LabelFkAccount.TabIndex = 3;
            this.LabelFkAccount.Text = "Jednostka";
            //
            // TBoxNumber
            //
            this.TBoxNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxNumber.Location = new System.Drawing.Point(92, 15);
            this.TBoxNumber.Margin = new System.Windows.Forms.Padding(3, 0, 3, 8);
            this.TBoxNumber.Name = "TBoxNumber";
            this.TBoxNumber.Size = new System.Drawing.Size(167, 20);
            this.TBoxNumber.TabIndex = 1;
            //
            // TBoxDescription
            //
            this.TBoxDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxDescription.Location = new System.Drawing.Point(92, 100);
            this.TBoxDescription.Margin = new System.Windows.Forms.Padding(3, 0, 3, 8);
            this.TBoxDescription.Multiline = true;
            this.TBoxDescription.Name = "TBoxDescription";
            this.TBoxDescription.Size = new System.Drawing.Size(167, 55);
            this.TBoxDescription.TabIndex = 4;
            //
            // TBoxFkAccount
            //
            this.TBoxFkAccount.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TBoxFkAccount.Location = new System.Drawing.Point(92, 72);
            this.TBoxFkAccount.Margin = new System.Windows.Forms.Padding(3, 0, 3, 8);
            this.TBoxFkAccount.Name = "TBoxFkAccount";
            this.TBoxFkAccount.Size = new System.Drawing.Size(167, 20);
            this.TBoxFkAccount.TabIndex = 3;
            //
            // ComboCostType
            //
            this.ComboCostType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboCostType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboCostType.FormattingEnabled = true;
            this.ComboCostType.Location = new System.Drawing.Point(92, 43);
            this.ComboCostType.Margin = new System.Windows.Forms.Padding(3, 0, 3, 8);
            this.ComboCostType.Name = "ComboCostType";
            this.ComboCostType.Size = new System.Drawing.Size(167, 21);
            this.ComboCostType.TabIndex = 2;
            //
            // BtnConfirm
            //
            this.BtnConfirm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnConfirm.Location = new System.Drawing.Point(112, 231);
            this.BtnConfirm.Margin = new System.Windows.Forms.Padding(3, 3, 2, 3);
            this.BtnConfirm.Name = "BtnConfirm";
            this.BtnConfirm.Size = new System.Drawing.Size(72, 28);
            this.BtnConfirm.TabIndex = 5;
            this.BtnConfirm.Text = "Dodaj";
            this.BtnConfirm.UseVisualStyleBackColor = true;
            this.BtnConfirm.Click += new System.EventHandler(this.BtnConfirm_Click);
            //
            // BtnCancel
            //
            this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(188, 231);
            this.BtnCancel.Margin = new System.Windows.Forms.Padding(2, 3, 3, 3);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(72, 28);
            this.BtnCancel.TabIndex = 6;
            this.BtnCancel.Text = "Anuluj";
            this.BtnCancel.UseVisualStyleBackColor = true;
            //
            // FormCostEdit
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(272, 270);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.LabelNumber);
            this.Controls.Add(this.LabelCostType);
            this.Controls.Add(this.TBoxNumber);
            this.Controls.Add(this.LabelDescription);
            this.Controls.Add(this.ComboCostType);
            this.Controls.Add(this.LabelFkAccount);
            this.Controls.Add(this.TBoxDescription);
            this.Controls.Add(this.BtnConfirm);
            this.Controls.Add(this.TBoxFkAccount);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MinimumSize = new System.Drawing.Size(288, 309);
            this.Name = "FormCostEdit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dodaj koszt";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormCostEdit_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label LabelNumber;
        private System.Windows.Forms.Label LabelCostType;
        private System.Windows.Forms.Label LabelDescription;
        private System.Windows.Forms.Label LabelFkAccount;
        private System.Windows.Forms.TextBox TBoxNumber;
        private System.Windows.Forms.TextBox TBoxDescription;
        private System.Windows.Forms.TextBox TBoxFkAccount;
        private System.Windows.Forms.ComboBox ComboCostType;
        private System.Windows.Forms.Button BtnConfirm;
        private System.Windows.Forms.Button BtnCancel;
    }
}
