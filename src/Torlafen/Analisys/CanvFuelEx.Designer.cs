namespace Torlafen.Analisys
{
    partial class CanvFuelEx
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
            this.label4 = new System.Windows.Forms.Label();
            this.TBCounter = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.CHBFullTank = new System.Windows.Forms.CheckBox();
            this.CBFuelType = new Torlafen.CommonComp.ComboFuelTypes();
            this.BevelLine = new Torlafen.Kernel.BevelLine();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(44, 38);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 13);
            this.label4.TabIndex = 193;
            this.label4.Text = "Rodzaj paliwa";
            // 
            // TBCounter
            // 
            this.TBCounter.Location = new System.Drawing.Point(120, 66);
            this.TBCounter.Name = "TBCounter";
            this.TBCounter.Size = new System.Drawing.Size(135, 20);
            this.TBCounter.TabIndex = 195;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(50, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 13);
            this.label3.TabIndex = 196;
            this.label3.Text = "Stan licznika";
            // 
            // CHBFullTank
            // 
            this.CHBFullTank.AutoSize = true;
            this.CHBFullTank.Checked = true;
            this.CHBFullTank.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CHBFullTank.Location = new System.Drawing.Point(120, 98);
            this.CHBFullTank.Name = "CHBFullTank";
            this.CHBFullTank.Size = new System.Drawing.Size(131, 17);
            this.CHBFullTank.TabIndex = 197;
            this.CHBFullTank.Text = "Tankowanie do pełna";
            this.CHBFullTank.UseVisualStyleBackColor = true;
            // 
            // CBFuelType
            // 
            this.CBFuelType.DisplayMember = "Text";
            this.CBFuelType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBFuelType.DropDownHeight = 150;
            this.CBFuelType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBFuelType.FormattingEnabled = true;
            this.CBFuelType.IntegralHeight = false;
            this.CBFuelType.ItemHeight = 14;
            this.CBFuelType.Location = new System.Drawing.Point(120, 34);
            this.CBFuelType.MaxDropDownItems = 25;
            this.CBFuelType.Name = "CBFuelType";
            this.CBFuelType.SelectedType = null;
            this.CBFuelType.Size = new System.Drawing.Size(135, 20);
            this.CBFuelType.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBFuelType.TabIndex = 194;
            // 
            // BevelLine
            // 
            this.BevelLine.Angle = 90;
            this.BevelLine.Dock = System.Windows.Forms.DockStyle.Top;
            this.BevelLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.BevelLine.ForeColor = System.Drawing.Color.DarkBlue;
            this.BevelLine.Location = new System.Drawing.Point(0, 0);
            this.BevelLine.Name = "BevelLine";
            this.BevelLine.Size = new System.Drawing.Size(306, 30);
            this.BevelLine.TabIndex = 2;
            this.BevelLine.Text = "Paliwo";
            // 
            // CanvFuelEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CHBFullTank);
            this.Controls.Add(this.TBCounter);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.CBFuelType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.BevelLine);
            this.Name = "CanvFuelEx";
            this.Size = new System.Drawing.Size(306, 131);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Torlafen.Kernel.BevelLine BevelLine;
        private Torlafen.CommonComp.ComboFuelTypes CBFuelType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox TBCounter;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox CHBFullTank;
    }
}
