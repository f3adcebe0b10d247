/*
 * Shows schedule entities in a WinForms TreeView, with filling, selection and check-box handling
 * done by an EntityTreeViewHelper that is bound to this tree on the first RefreshTree. Each node's
 * Tag is read as an Entity. A context menu checks or unchecks every node and opens only when
 * CheckBoxes is on. The selection setters do nothing before the first RefreshTree. CheckEntities,
 * CheckedItems, ItemsCount and the menu items use the helper without a null check, so they need
 * RefreshTree to have run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.Organizer
{
    public class EntityTreeView : TreeView, ILocalizable
    {
        private EntityTreeViewHelper mHelper;

        public EntityTreeView()
        {
            this.InitializeComponent();
            this.Localize();
        }

        /// <summary>
        /// Adds the control to the given container before building its own components.
        /// </summary>
        public EntityTreeView(IContainer container)
        {
            container.Add(this);
            this.InitializeComponent();
            this.Localize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public void Localize()
        {
            if (LC.Localizer != null)
            {
                this.PopMItemCheck.Text = LC.Localizer["Common.CheckAll"];
                this.PopMItemUncheck.Text = LC.Localizer["Common.UncheckAll"];
            }
        }

        #region iImplementation

        private System.ComponentModel.IContainer components;
        private ContextMenuStrip MenuStrip;
        private ToolStripMenuItem PopMItemCheck;
        private ToolStripMenuItem PopMItemUncheck;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.MenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.PopMItemCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.PopMItemUncheck = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuStrip
            // 
            this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PopMItemCheck,
            this.PopMItemUncheck});
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.ShowImageMargin = false;
            this.MenuStrip.Size = new System.Drawing.Size(140, 48);
            this.MenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.MenuStrip_Opening);
            // 
            // PopMItemCheck
            // 
            this.PopMItemCheck.Name = "PopMItemCheck";
            this.PopMItemCheck.Size = new System.Drawing.Size(139, 22);
            this.PopMItemCheck.Text = "Zaznacz wszystkie";
            this.PopMItemCheck.Click += new System.EventHandler(this.PopMItemCheck_Click);
            // 
            // PopMItemUncheck
            // 
            this.PopMItemUncheck.Name = "PopMItemUncheck";
            this.PopMItemUncheck.Size = new System.Drawing.Size(139, 22);
            this.PopMItemUncheck.Text = "Odznacz wszystkie";
            this.PopMItemUncheck.Click += new System.EventHandler(this.PopMItemUncheck_Click);
            // 
            // EntityTreeView
            // 
            this.ContextMenuStrip = this.MenuStrip;
            this.FullRowSelect = true;
            this.HideSelection = false;
            this.LineColor = System.Drawing.Color.Black;
            this.MenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Binds the helper to this tree and uses the helper's image list for node icons.
        /// </summary>
        private void InitializeHelper()
        {
            mHelper = new EntityTreeViewHelper();
            mHelper.AdvTree = this;
            this.ImageList = mHelper.EntityImages;
        }

        #endregion iImplementation

        #region Methods

        /// <summary>
        /// Creates the helper on the first call, clears existing nodes, then lets the helper
        /// rebuild the tree; insMObj and insWkr are passed straight to InsertTree.
        /// </summary>
        public void RefreshTree(bool insMObj, bool insWkr)
        {
            if (mHelper == null)
            {
                InitializeHelper();
            }
            if (this.Nodes.Count > 0)
            {
                this.Nodes.Clear();
            }
            if (mHelper != null)
            {
                mHelper.InsertTree(insMObj, insWkr);
            }
        }

        #endregion Methods

        #region Properties

        public Entity SelectedEntity
        {
            get
            {
                TreeNode node = this.SelectedNode;
                if (node != null)
                {
                    // Tag is cast directly to Entity, so a node whose Tag holds another type
                    // throws here; a node with a null Tag returns null.
                    return ((Entity)node.Tag);
                }
                return null;
            }
            set
            {
                if (mHelper != null)
                {
                    mHelper.SelectItem(value);
                }
            }
        }

        public long SelectedLongId
        {
            get
            {

                TreeNode node = this.SelectedNode;
                if (node != null)
                {
                    // -1 stands for no selected node or a node without an Entity.
                    if (node.Tag == null)
                    {
                        return -1;
                    }
                    return ((Entity)node.Tag).LongId;
                }
                return -1;
            }
            set
            {
                if (mHelper != null)
                {
                    mHelper.SelectItem(value);
                }
            }
        }

        /// <summary>
        /// Unchecks everything first, so afterwards only the given ids are checked; ids of zero or
        /// less are skipped.
        /// </summary>
        public void CheckEntities(long[] items)
        {
            mHelper.CheckAll(false);
            foreach (long item in items)
            {
                if (item > 0)
                {
                    mHelper.CheckItem(item, true);
                }
            }
        }

        public long[] CheckedItems()
        {
            return mHelper.CheckedItems();
        }

        public int ItemsCount
        {
            get
            {
                return mHelper.ItemsCount;
            }
        }
        #endregion Properties

        #region Events

        private void PopMItemUncheck_Click(object sender, EventArgs e)
        {
            mHelper.CheckAll(false);
        }

        private void PopMItemCheck_Click(object sender, EventArgs e)
        {
            mHelper.CheckAll(true);
        }

        /// <summary>
        /// Cancels opening while CheckBoxes is off, since both items only change check state.
        /// </summary>
        private void MenuStrip_Opening(object sender, CancelEventArgs e)
        {
            e.Cancel = !this.CheckBoxes;
        }
        #endregion
    }
}
