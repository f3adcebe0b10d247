namespace Torlafen.Alarms
{
    partial class AlarmObjects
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

        #region Component Designer generated code

        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container ();
            this.ObjectsTree = new Torlafen.CommonComp.ObjectTreeView (this.components);
            this.Tooltips = new DevComponents.DotNetBar.SuperTooltip ();
            this.bar1 = new DevComponents.DotNetBar.Bar ();
            this.BtnAllowForAll = new DevComponents.DotNetBar.ButtonItem ();
            this.BtnAllow = new DevComponents.DotNetBar.ButtonItem ();
            this.BtnDeny = new DevComponents.DotNetBar.ButtonItem ();
            this.BtnReset = new DevComponents.DotNetBar.ButtonItem ();
            this.BtnSave = new DevComponents.DotNetBar.ButtonItem ();
            this.BtnCancel = new DevComponents.DotNetBar.ButtonItem ();
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).BeginInit ();
            this.SuspendLayout ();
            // 
            // ObjectsTree
            // 
            this.ObjectsTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ObjectsTree.HideSelection = false;
            this.ObjectsTree.Location = new System.Drawing.Point (0, 25);
            this.ObjectsTree.Name = "ObjectsTree";
            this.ObjectsTree.OnlyArchived = false;
            this.ObjectsTree.ShowArchived = false;
            this.ObjectsTree.Size = new System.Drawing.Size (417, 286);
            this.ObjectsTree.TabIndex = 0;
            this.ObjectsTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler (this.OnObjectAfterSelect);
            // 
            // Tooltips
            // 
            this.Tooltips.HoverDelayMultiplier = 1;
            this.Tooltips.IgnoreFormActiveState = true;
            this.Tooltips.LicenseKey = "YOUR-LICENSE-KEY";
            this.Tooltips.MinimumTooltipSize = new System.Drawing.Size (180, 24);
            // 
            // bar1
            // 
            this.bar1.AntiAlias = true;
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.Items.AddRange (new DevComponents.DotNetBar.BaseItem[] {
            this.BtnAllowForAll,
            this.BtnAllow,
            this.BtnDeny,
            this.BtnReset,
            this.BtnSave,
            this.BtnCancel});
            this.bar1.Location = new System.Drawing.Point (0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size (417, 25);
            this.bar1.Stretch = true;
            this.bar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.bar1.TabIndex = 1;
            this.bar1.TabStop = false;
            this.bar1.Text = "bar1";
            // 
            // BtnAllowForAll
            // 
            this.BtnAllowForAll.Image = Properties.Resources.Empty16;
            this.BtnAllowForAll.Name = "BtnAllowForAll";
            this.BtnAllowForAll.Text = "buttonItem1";
            this.BtnAllowForAll.Click += new System.EventHandler (this.OnBtnAllowForAllClick);
            // 
            // BtnAllow
            // 
            this.BtnAllow.Image = Properties.Resources.Empty16;
            this.BtnAllow.Name = "BtnAllow";
            this.BtnAllow.Text = "buttonItem2";
            this.BtnAllow.Click += new System.EventHandler (this.OnBtnAllowClick);
            // 
            // BtnDeny
            // 
            this.BtnDeny.Image = Properties.Resources.Empty16;
            this.BtnDeny.Name = "BtnDeny";
            this.BtnDeny.Text = "buttonItem1";
            this.BtnDeny.Click += new System.EventHandler (this.OnBtnDenyClick);
            // 
            // BtnReset
            // 
            this.BtnReset.Image = Properties.Resources.Empty16;
            this.BtnReset.Name = "BtnReset";
            this.BtnReset.Text = "buttonItem1";
            this.BtnReset.Click += new System.EventHandler (this.OnBtnResetClick);
            // 
            // BtnSave
            // 
            this.BtnSave.BeginGroup = true;
            this.BtnSave.Image = Properties.Resources.Empty16;
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Text = "buttonItem1";
            this.BtnSave.Click += new System.EventHandler (this.OnBtnSaveClick);
            // 
            // BtnCancel
            // 
            this.BtnCancel.Image = Properties.Resources.Empty16;
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Text = "buttonItem1";
            this.BtnCancel.Click += new System.EventHandler (this.OnBtnCancel);
            // 
            // AlarmObjects
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add (this.ObjectsTree);
            this.Controls.Add (this.bar1);
            this.Name = "AlarmObjects";
            this.Size = new System.Drawing.Size (417, 311);
            ((System.ComponentModel.ISupportInitialize)(this.bar1)).EndInit ();
            this.ResumeLayout (false);
        }

        #endregion

        private Torlafen.CommonComp.ObjectTreeView ObjectsTree;
        private DevComponents.DotNetBar.Bar bar1;
        private DevComponents.DotNetBar.ButtonItem BtnAllowForAll;
        private DevComponents.DotNetBar.ButtonItem BtnAllow;
        private DevComponents.DotNetBar.ButtonItem BtnDeny;
        private DevComponents.DotNetBar.ButtonItem BtnReset;
        private DevComponents.DotNetBar.ButtonItem BtnSave;
        private DevComponents.DotNetBar.ButtonItem BtnCancel;
        private DevComponents.DotNetBar.SuperTooltip Tooltips;
    }
}
