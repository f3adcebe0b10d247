namespace Torlafen.CardFiles.Cars
{
    partial class FEditCarEquipment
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
            this.TagListCarEquipment = new Torlafen.CommonComp.TagListView();
            this.SaveCancel = new Torlafen.CommonComp.SaveCancelLogo();
            this.SuspendLayout();
            // 
            // TagListCarEquipment
            // 
            this.TagListCarEquipment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TagListCarEquipment.Location = new System.Drawing.Point(0, 0);
            this.TagListCarEquipment.Name = "TagListCarEquipment";
            this.TagListCarEquipment.Size = new System.Drawing.Size(574, 417);
            this.TagListCarEquipment.TabIndex = 1;
            // 
            // SaveCancel
            // 
            this.SaveCancel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.SaveCancel.Location = new System.Drawing.Point(0, 417);
            this.SaveCancel.MinimumSize = new System.Drawing.Size(0, 48);
            this.SaveCancel.Name = "SaveCancel";
            this.SaveCancel.Size = new System.Drawing.Size(574, 55);
            this.SaveCancel.TabIndex = 2;
            this.SaveCancel.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler(this.SaveCancel_ClickSave);
            // 
            // FEditCarEquipment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(574, 472);
            this.Controls.Add(this.TagListCarEquipment);
            this.Controls.Add(this.SaveCancel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FEditCarEquipment";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wyposażenie pojazdu";
            this.ResumeLayout(false);

        }

        #endregion
        public Torlafen.CommonComp.TagListView TagListCarEquipment;
        private Torlafen.CommonComp.SaveCancelLogo SaveCancel;

    }
}
