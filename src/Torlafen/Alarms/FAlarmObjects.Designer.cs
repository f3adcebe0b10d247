namespace Torlafen.Alarms
{
    partial class FAlarmObjects
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose (bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container ();
            this.saveCancelLogo1 = new Torlafen.CommonComp.SaveCancelLogo ();
            this.AlarmObjectsTree = new Torlafen.Alarms.AlarmObjects ();
            this.SuspendLayout ();
            // 
            // saveCancelLogo1
            // 
            this.saveCancelLogo1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.saveCancelLogo1.Location = new System.Drawing.Point (0, 247);
            this.saveCancelLogo1.MinimumSize = new System.Drawing.Size (0, 48);
            this.saveCancelLogo1.Name = "saveCancelLogo1";
            this.saveCancelLogo1.Size = new System.Drawing.Size (479, 48);
            this.saveCancelLogo1.TabIndex = 2;
            this.saveCancelLogo1.ClickSave += new Torlafen.CommonComp.SaveCancelLogo.EventHandler (this.OnBtnSaveClick);
            this.saveCancelLogo1.ClickHelp += new Torlafen.CommonComp.SaveCancelLogo.EventHandler (this.OnBtnHelpClick);
            // 
            // AlarmObjectsTree
            // 
            this.AlarmObjectsTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AlarmObjectsTree.Location = new System.Drawing.Point (0, 0);
            this.AlarmObjectsTree.Name = "AlarmObjectsTree";
            this.AlarmObjectsTree.Size = new System.Drawing.Size (479, 247);
            this.AlarmObjectsTree.TabIndex = 3;
            // 
            // FAlarmObjects
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size (479, 295);
            this.Controls.Add (this.AlarmObjectsTree);
            this.Controls.Add (this.saveCancelLogo1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FAlarmObjects";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FAlarmObjects";
            this.ResumeLayout (false);
        }

        #endregion

        private Torlafen.CommonComp.SaveCancelLogo saveCancelLogo1;
        private AlarmObjects AlarmObjectsTree;
    }
}
