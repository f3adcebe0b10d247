namespace Torlafen.CardFiles
{
    partial class TrailerNameCanv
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ComboBoxUnit = new Torlafen.CommonComp.ComboTreeUnits(this.components);
            this.LabelUnit = new System.Windows.Forms.Label();
            this.TextBoxName = new System.Windows.Forms.TextBox();
            this.TextBoxRFID = new System.Windows.Forms.TextBox();
            this.LabelUniqName = new System.Windows.Forms.Label();
            this.LabelNrEw = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ComboBoxUnit
            // 
            this.ComboBoxUnit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ComboBoxUnit.BackColor = System.Drawing.SystemColors.Window;
            // 
            // 
            // 
            this.ComboBoxUnit.BackgroundStyle.Class = "TextBoxBorder";
            this.ComboBoxUnit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ComboBoxUnit.ButtonDropDown.Visible = true;
            this.ComboBoxUnit.ImageIndex = 0;
            this.ComboBoxUnit.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
            this.ComboBoxUnit.Location = new System.Drawing.Point(199, 90);
            this.ComboBoxUnit.Name = "ComboBoxUnit";
            this.ComboBoxUnit.SelectedUnit = null;
            this.ComboBoxUnit.SelectedUnitId = -1;
            this.ComboBoxUnit.Size = new System.Drawing.Size(335, 23);
            this.ComboBoxUnit.TabIndex = 2;
            this.ComboBoxUnit.ThemeAware = true;
            // 
            // LabelUnit
            // 
            this.LabelUnit.Location = new System.Drawing.Point(40, 88);
            this.LabelUnit.Name = "LabelUnit";
            this.LabelUnit.Size = new System.Drawing.Size(153, 23);
            this.LabelUnit.TabIndex = 5;
            this.LabelUnit.Text = "Jednostka organizacyjna";
            this.LabelUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBoxName
            // 
            this.TextBoxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxName.Location = new System.Drawing.Point(199, 30);
            this.TextBoxName.MaxLength = 50;
            this.TextBoxName.Name = "TextBoxName";
            this.TextBoxName.Size = new System.Drawing.Size(335, 20);
            this.TextBoxName.TabIndex = 0;
            // 
            // TextBoxRFID
            // 
            this.TextBoxRFID.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TextBoxRFID.Location = new System.Drawing.Point(199, 60);
            this.TextBoxRFID.MaxLength = 30;
            this.TextBoxRFID.Name = "TextBoxRFID";
            this.TextBoxRFID.Size = new System.Drawing.Size(335, 20);
            this.TextBoxRFID.TabIndex = 1;
            // 
            // LabelUniqName
            // 
            this.LabelUniqName.Location = new System.Drawing.Point(40, 27);
            this.LabelUniqName.Name = "LabelUniqName";
            this.LabelUniqName.Size = new System.Drawing.Size(153, 23);
            this.LabelUniqName.TabIndex = 3;
            this.LabelUniqName.Text = "Unikalna nazwa";
            this.LabelUniqName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LabelNrEw
            // 
            this.LabelNrEw.Location = new System.Drawing.Point(40, 57);
            this.LabelNrEw.Name = "LabelNrEw";
            this.LabelNrEw.Size = new System.Drawing.Size(153, 23);
            this.LabelNrEw.TabIndex = 4;
            this.LabelNrEw.Text = "Numer RFID";
            this.LabelNrEw.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TrailerNameCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ComboBoxUnit);
            this.Controls.Add(this.LabelUnit);
            this.Controls.Add(this.TextBoxName);
            this.Controls.Add(this.TextBoxRFID);
            this.Controls.Add(this.LabelUniqName);
            this.Controls.Add(this.LabelNrEw);
            this.Name = "TrailerNameCanv";
            this.Size = new System.Drawing.Size(617, 209);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public Torlafen.CommonComp.ComboTreeUnits ComboBoxUnit;
        private System.Windows.Forms.Label LabelUnit;
        public System.Windows.Forms.TextBox TextBoxName;
        public System.Windows.Forms.TextBox TextBoxRFID;
        private System.Windows.Forms.Label LabelUniqName;
        private System.Windows.Forms.Label LabelNrEw;
    }
}
