namespace Torlafen.CommonComp.TreeControls
{
    partial class GroupedObjectTreeView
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
            this.TreeControl = new System.Windows.Forms.TreeView();
            this.ObjectsIcons = new System.Windows.Forms.ImageList(this.components);
            this.PopupMenu = new ContextMenuStrip2Displays(this.components);
            this.ShowArchivedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PopupMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // TreeControl
            // 
            this.TreeControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeControl.HideSelection = false;
            this.TreeControl.ImageIndex = 0;
            this.TreeControl.ImageList = this.ObjectsIcons;
            this.TreeControl.Location = new System.Drawing.Point(0, 0);
            this.TreeControl.Margin = new System.Windows.Forms.Padding(0);
            this.TreeControl.Name = "TreeControl";
            this.TreeControl.SelectedImageIndex = 0;
            this.TreeControl.Size = new System.Drawing.Size(286, 323);
            this.TreeControl.TabIndex = 0;
            this.TreeControl.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeControl_AfterNodeCheck);
            this.TreeControl.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeControl_AfterSelect);
            this.TreeControl.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeControl_NodeMouseClick);
            this.TreeControl.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeControl_NodeMouseDoubleClick);
            this.TreeControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeControl_KeyDown);
            this.TreeControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeControl_MouseDown);
            // 
            // ObjectsIcons
            // 
            this.ObjectsIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ObjectsIcons.ImageSize = new System.Drawing.Size(16, 16);
            this.ObjectsIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // PopupMenu
            // 
            this.PopupMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ShowArchivedMenuItem});
            this.PopupMenu.Name = "PopupMenu";
            this.PopupMenu.Size = new System.Drawing.Size(151, 26);
            // 
            // ShowArchivedMenuItem
            // 
            this.ShowArchivedMenuItem.CheckOnClick = true;
            this.ShowArchivedMenuItem.Name = "ShowArchivedMenuItem";
            this.ShowArchivedMenuItem.Size = new System.Drawing.Size(150, 22);
            this.ShowArchivedMenuItem.Text = "ShowArchived";
            this.ShowArchivedMenuItem.CheckedChanged += new System.EventHandler(this.ShowArchivedMenuItem_CheckedChanged);
            // 
            // GroupedObjectTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TreeControl);
            this.Name = "GroupedObjectTreeView";
            this.Size = new System.Drawing.Size(286, 323);
            this.PopupMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView TreeControl;
        private System.Windows.Forms.ImageList ObjectsIcons;
        private ContextMenuStrip2Displays PopupMenu;
        private System.Windows.Forms.ToolStripMenuItem ShowArchivedMenuItem;
    }
}
