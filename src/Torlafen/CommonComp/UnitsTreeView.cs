/*
 * A tree view of organisational units with a right-click menu to check or uncheck all nodes and to
 * toggle archived units, its texts localised at construction. Building, selecting and checking are
 * delegated to a helper created only by the first RefreshTree. Until then the SelectedUnit and
 * ShowArchived setters do nothing, and the check and query methods dereference the null helper and
 * throw.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.Drawing;
using System.Data.SqlTypes;
using static Torlafen.Kernel.AGS;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// Tree component
    /// </summary>
    [System.Obsolete()]
    public class UnitsTreeView : TreeView, ILocalizable
    {
        #region Variables
        private IContainer components;
        private UnitsTreeViewHelper mHelper;
        private ContextMenuStrip2Displays MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem PopMItemCheck;
        private System.Windows.Forms.ToolStripMenuItem PopMItemUncheck;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem PopMItemArchived;
        #endregion

        #region Constructors
        public UnitsTreeView()
        {
            InitializeComponent();
            Localize();
        }

        public UnitsTreeView(IContainer container)
        {
            // Registering with the container lets it dispose this control along with its other
            // components.
            container.Add(this);
            InitializeComponent();
            Localize();
        }
        #endregion

#region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            MenuStrip = new ContextMenuStrip2Displays();
            this.PopMItemCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.PopMItemUncheck = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.PopMItemArchived = new System.Windows.Forms.ToolStripMenuItem();
            MenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MenuStrip
            // 
            MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PopMItemCheck,
            this.PopMItemUncheck,
            this.toolStripSeparator1,
            this.PopMItemArchived});
            MenuStrip.Name = "MenuStrip";
            MenuStrip.ShowCheckMargin = true;
            MenuStrip.ShowImageMargin = false;
            MenuStrip.Size = new System.Drawing.Size(181, 76);
            MenuStrip.Opening += new System.ComponentModel.CancelEventHandler(MenuStrip_Opening);
            // 
            // PopMItemCheck
            // 
            this.PopMItemCheck.Name = "PopMItemCheck";
            this.PopMItemCheck.Size = new System.Drawing.Size(180, 22);
            this.PopMItemCheck.Text = "Zaznacz wszystkie";
            this.PopMItemCheck.Click += new System.EventHandler(this.PopMItemCheck_Click);
            // 
            // PopMItemUncheck
            // 
            this.PopMItemUncheck.Name = "PopMItemUncheck";
            this.PopMItemUncheck.Size = new System.Drawing.Size(180, 22);
            this.PopMItemUncheck.Text = "Odznacz wszystkie";
            this.PopMItemUncheck.Click += new System.EventHandler(this.PopMItemUncheck_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // PopMItemArchived
            // 
            this.PopMItemArchived.CheckOnClick = true;
            this.PopMItemArchived.Name = "PopMItemArchived";
            this.PopMItemArchived.Size = new System.Drawing.Size(180, 22);
            this.PopMItemArchived.Text = "toolStripMenuItem1";
            this.PopMItemArchived.Click += new System.EventHandler(this.PopMItemArchived_Click);
            // 
            // Tree
            // 
            this.LineColor = Color.Black;
            this.MouseDown += new MouseEventHandler(UnitsTreeView_MouseDown);
            MenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Inicjalizuje helpera stosowany do obsługi drzewka wycinka
        /// </summary>
        private void InitializeHelper()
        {
            mHelper = new UnitsTreeViewHelper();
            mHelper.AdvTree = this;
            // The tree uses the helper's image list, so node image indexes set by the helper
            // resolve against it.
            ImageList = mHelper.UnitImages;
        }

        /// <summary>
        /// Odświerza drzewko
        /// </summary>
        public void RefreshTree()
        {
            if (mHelper == null)
                InitializeHelper();
            // Cleared so the rebuild starts from an empty tree.
            if (Nodes.Count > 0)
                Nodes.Clear();
            if (mHelper != null)
                mHelper.InsertTree();
        }
        /// <summary>
        /// Lokalizuje komponent
        /// </summary>
        public void Localize()
        {
            // Without a localizer the menu keeps the texts set in InitializeComponent.
            if (LC.Localizer != null)
            {
                PopMItemCheck.Text = LC.Localizer["Common.CheckAll"];
                PopMItemUncheck.Text = LC.Localizer["Common.UncheckAll"];
                PopMItemArchived.Text = LC.Localizer["Common.ShowArchived"];
            }
        }              
        #endregion

#region Properties
        /// <summary>
        /// Zwraca/ustawia wybraną jednostkę
        /// </summary>
        public int SelectedUnit
        {
            get
            {
                TreeNode node = this.SelectedNode;
                // -1 when nothing is selected; otherwise the unit Index from the node's Tag.
                return ((node == null) ? -1 : ((OrgUnitObj)node.Tag).Index);
            }
            set
            {
                if (mHelper != null)
                    mHelper.SelectItem(value);
            }
        }
        /// <summary>
        /// If Archived values should be visible
        /// </summary>
        public bool ShowArchived
        {
            get { return (mHelper != null) && mHelper.ShowArchived; }
            set
            {
                if (mHelper != null)
                {
                    mHelper.ShowArchived = value;
                    // Changing the setting rebuilds the tree through RefreshTree.
                    RefreshTree();
                }
            }
        }
        #endregion

#region Public Methods
        /// <summary>
        /// Zaznacza na drzewku jednostki z podanej listy
        /// </summary>
        /// <param name="items">Lista jednostek</param>
        public void CheckUnits(List<int> items)
        {
            // Clears every check first, so only the given ids end up checked; ids of zero or below
            // are skipped.
            mHelper.CheckAll(false);
            foreach (int id in items)
            {
                if (id <= 0) continue;
                mHelper.CheckItem(id, true);
            }
        }
        /// <summary>
        /// Zaznacza na drzewku jednostki z podanej tablicy
        /// </summary>
        /// <param name="items">Tablica jednostek</param>
        public void CheckUnits(int[] items)
        {
            // As the list overload: clear, then check each positive id.
            mHelper.CheckAll(false);
            foreach (int id in items)
            {
                if (id <= 0) continue;
                mHelper.CheckItem(id, true);
            }
        }
        /// <summary>
        /// Zwraca tablicę Id zaznaczonych jednostek
        /// </summary>
        /// <returns>Tablicę Id zaznaczonych jednostek, lub pustą tablicę</returns>
        public int[] CheckedItems()
        {
            return mHelper.CheckedItems();
        }
        /// <summary>
        /// Zwraca listę Id zaznaczonych jednostek
        /// </summary>
        /// <returns>Listę jednostek, lub pustą listę</returns>
        public List<int> CheckedItemsList()
        {
            return mHelper.CheckedItemsList();
        }
        /// <summary>
        /// Zwraca nazwy zaznaczonych jednostek
        /// </summary>
        /// <returns></returns>
        public string CheckedNames()
        {
            return mHelper.CheckedNames();
        }
        /// <summary>
        /// Zaznacza/odznacza wszystkie na drzewku
        /// </summary>
        /// <param name="isChecked">czy będą się zaznaczały</param>
        public void CheckAll(bool isChecked)
        {
            mHelper.CheckAll(isChecked);
        }
        /// <summary>
        /// Ilość jednostek organizacyjnych
        /// </summary>
        public int OrgUnitsCount { get { return mHelper.OrgUnitsCount; } }
        /// <summary>
        /// Zwraca drzewko jako ciąg znaków rozdzielony średnikami
        /// </summary>
        public string GetTreeCSV()
        {
            return mHelper.GetTreeCSV();
        }       
#endregion

        private void PopMItemUncheck_Click(object sender, System.EventArgs e) { CheckAll(false); }

        private void PopMItemCheck_Click(object sender, System.EventArgs e) { CheckAll(true); }

        private void MenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The menu opens only when the tree shows checkboxes, since its commands act on
            // checks.
            e.Cancel = !this.CheckBoxes;
        }

        private void PopMItemArchived_Click(object sender, System.EventArgs e)
        {
            // CheckOnClick has already flipped Checked before Click is raised, so this reads the
            // new state.
            ShowArchived = PopMItemArchived.Checked;
        }

        private void UnitsTreeView_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the right button opens the menu, through the strip's own ShowContextMenu.
            if (e.Button == MouseButtons.Right)
                MenuStrip.ShowContextMenu();
        }
    }

}
