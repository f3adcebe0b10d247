/*
 * Lists route targets taken from the shared route target cache. Callers can read or set the choice
 * either by its Index or as the whole DictRouteTargetObj. RefreshCombo copies the cache's items
 * into the list, and both setters then search that list by Index, so they select nothing until it
 * has been filled. Sorted is set, so the list shows targets in order of their display text rather
 * than in cache order.
 */
using System;
using System.Windows.Forms;
using Torlafen.Kernel;
using Torlafen.DataTypes;
using DevComponents.DotNetBar.Controls;
using Torlafen.LangTools;


namespace Torlafen.CommonComp
{
    public class ComboRouteTarget : DevComponents.DotNetBar.Controls.ComboBoxEx
    {
        private System.ComponentModel.IContainer components;
        public ComboRouteTarget()
        {
            InitializeComponent();
        }
        public void RefreshCombo()
        {
            // When the cache manager has no DictRouteTargetCache for this card file, the method
            // returns before clearing, so whatever the list already held stays.
            DictRouteTargetCache targets = AGS.CacheMgr.GetCache(DataTypes.CardFiles.rt_Targets) as DictRouteTargetCache;
            if (targets == null)
            {
                return;
            }
            Items.Clear();
            foreach (DictRouteTargetObj target in targets.Items)
            {
                Items.Add(target);
            }
        }
        /// <summary>
        /// Gives the Index of the selected target. It is null in the designer or when no target is
        /// selected.
        /// </summary>
        public int? SelectedID
        {
            get
            {
                if (DesignMode)
                {
                    return null;
                }
                DictRouteTargetObj target = SelectedItem as DictRouteTargetObj;
                if (target != null)
                {
                    return target.Index;
                }
                return null;
            }
            // Walks the items, selects the first target whose Index equals the value, then
            // returns. If none matches, the selection is left unchanged.
            set
            {
                if (DesignMode)
                {
                    return;
                }
                if (Items.Count > 0)
                {
                    foreach (object o in Items)
                    {
                        DictRouteTargetObj target = o as DictRouteTargetObj;
                        if (target != null)
                        {
                            if (target.Index == value)
                            {
                                SelectedItem = o;
                                return;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Equals SelectedItem when that is a DictRouteTargetObj. In the designer, or when the
        /// selected item is missing or of another type, it is null.
        /// </summary>
        public DictRouteTargetObj SelectedTarget
        {
            get
            {
                if (DesignMode)
                {
                    return null;
                }
                DictRouteTargetObj target = SelectedItem as DictRouteTargetObj;
                if (target != null)
                {
                    return target;
                }                
                return null;
            }
            // The lookup compares Index rather than reference, so an equal target from another
            // cache load still gets selected. Assigning null matches no item and keeps the
            // selection.
            set
            {
                if (DesignMode)
                {
                    return;
                }
                if (Items.Count > 0)
                {
                    foreach (object o in Items)
                    {
                        DictRouteTargetObj target = o as DictRouteTargetObj;
                        if (target != null)
                        {
                            if (value != null && target.Index == value.Index)
                            {
                                SelectedItem = o;
                                return;
                            }
                        }
                    }
                }
            }
        }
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
            components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.DropDownHeight = 150;
            this.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FormattingEnabled = true;
            this.IntegralHeight = false;
            this.ItemHeight = 16;
            this.Size = new System.Drawing.Size(194, 22);
            this.Sorted = true;
            this.MaxDropDownItems = 25;
            this.ResumeLayout(false);
        }
    }
}
