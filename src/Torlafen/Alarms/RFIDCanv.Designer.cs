namespace Torlafen.Alarms
{
    partial class RFIDCanv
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
            this.RBAnyWorker = new System.Windows.Forms.RadioButton();
            this.RBNoWorker = new System.Windows.Forms.RadioButton();
            this.RBCurrent = new System.Windows.Forms.RadioButton();
            this.CBoxCurrentWorker = new Torlafen.CommonComp.ComboWorkers();
            this.CBoxOtherWorker = new Torlafen.CommonComp.ComboWorkers();
            this.RBOtherWorker = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // RBAnyWorker
            // 
            this.RBAnyWorker.AutoSize = true;
            this.RBAnyWorker.Checked = true;
            this.RBAnyWorker.Location = new System.Drawing.Point(21, 22);
            this.RBAnyWorker.Name = "RBAnyWorker";
            this.RBAnyWorker.Size = new System.Drawing.Size(128, 17);
            this.RBAnyWorker.TabIndex = 31;
            this.RBAnyWorker.TabStop = true;
            this.RBAnyWorker.Text = "-Zalogowany dowolny";
            this.RBAnyWorker.UseVisualStyleBackColor = true;
            this.RBAnyWorker.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // RBNoWorker
            // 
            this.RBNoWorker.AutoSize = true;
            this.RBNoWorker.Location = new System.Drawing.Point(21, 45);
            this.RBNoWorker.Name = "RBNoWorker";
            this.RBNoWorker.Size = new System.Drawing.Size(122, 17);
            this.RBNoWorker.TabIndex = 32;
            this.RBNoWorker.Text = "-Brak zalogowanego";
            this.RBNoWorker.UseVisualStyleBackColor = true;
            this.RBNoWorker.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // RBCurrent
            // 
            this.RBCurrent.AutoSize = true;
            this.RBCurrent.Location = new System.Drawing.Point(21, 68);
            this.RBCurrent.Name = "RBCurrent";
            this.RBCurrent.Size = new System.Drawing.Size(128, 17);
            this.RBCurrent.TabIndex = 33;
            this.RBCurrent.Text = "-Zalogowany wybrany";
            this.RBCurrent.UseVisualStyleBackColor = true;
            this.RBCurrent.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // CBoxCurrentWorker
            // 
            this.CBoxCurrentWorker.DisplayMember = "Text";
            this.CBoxCurrentWorker.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxCurrentWorker.DropDownHeight = 150;
            this.CBoxCurrentWorker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxCurrentWorker.FormattingEnabled = true;
            this.CBoxCurrentWorker.IntegralHeight = false;
            this.CBoxCurrentWorker.ItemHeight = 14;
            this.CBoxCurrentWorker.Location = new System.Drawing.Point(39, 91);
            this.CBoxCurrentWorker.MaxDropDownItems = 25;
            this.CBoxCurrentWorker.Name = "CBoxCurrentWorker";
            this.CBoxCurrentWorker.SelectedID = null;
            this.CBoxCurrentWorker.Size = new System.Drawing.Size(194, 20);
            this.CBoxCurrentWorker.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxCurrentWorker.TabIndex = 34;
            // 
            // CBoxOtherWorker
            // 
            this.CBoxOtherWorker.DisplayMember = "Text";
            this.CBoxOtherWorker.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBoxOtherWorker.DropDownHeight = 150;
            this.CBoxOtherWorker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBoxOtherWorker.FormattingEnabled = true;
            this.CBoxOtherWorker.IntegralHeight = false;
            this.CBoxOtherWorker.ItemHeight = 14;
            this.CBoxOtherWorker.Location = new System.Drawing.Point(39, 140);
            this.CBoxOtherWorker.MaxDropDownItems = 25;
            this.CBoxOtherWorker.Name = "CBoxOtherWorker";
            this.CBoxOtherWorker.SelectedID = null;
            this.CBoxOtherWorker.Size = new System.Drawing.Size(194, 20);
            this.CBoxOtherWorker.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.CBoxOtherWorker.TabIndex = 36;
            // 
            // RBOtherWorker
            // 
            this.RBOtherWorker.AutoSize = true;
            this.RBOtherWorker.Location = new System.Drawing.Point(21, 117);
            this.RBOtherWorker.Name = "RBOtherWorker";
            this.RBOtherWorker.Size = new System.Drawing.Size(166, 17);
            this.RBOtherWorker.TabIndex = 35;
            this.RBOtherWorker.Text = "-Zalogowany inny niż wybrany";
            this.RBOtherWorker.UseVisualStyleBackColor = true;
            this.RBOtherWorker.CheckedChanged += new System.EventHandler(this.OnOptionChanged);
            // 
            // RFIDCanv
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CBoxOtherWorker);
            this.Controls.Add(this.RBOtherWorker);
            this.Controls.Add(this.CBoxCurrentWorker);
            this.Controls.Add(this.RBCurrent);
            this.Controls.Add(this.RBNoWorker);
            this.Controls.Add(this.RBAnyWorker);
            this.Name = "RFIDCanv";
            this.Size = new System.Drawing.Size(405, 197);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton RBAnyWorker;
        private System.Windows.Forms.RadioButton RBNoWorker;
        private System.Windows.Forms.RadioButton RBCurrent;
        private Torlafen.CommonComp.ComboWorkers CBoxCurrentWorker;
        private Torlafen.CommonComp.ComboWorkers CBoxOtherWorker;
        private System.Windows.Forms.RadioButton RBOtherWorker;
    }
}
