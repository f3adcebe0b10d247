/*
 * Shows the alarm types from the alarm type cache as a checked list, with a right-click menu that
 * checks or unchecks every item. Callers fill the exclusion lists, call RefreshList to load the
 * items, and then read or set the checked types through CheckedAlarmTypes, which matches items by
 * Index. Localize swaps the menu texts for localized ones when a localizer is present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Torlafen.Kernel;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.ResData.Properties;
using Torlafen.LangTools;

namespace Torlafen.Alarms
{
    public class AlarmList: CheckedListBox, ILocalizable
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ContextMenuStrip MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem PopMItemCheck;
        private System.Windows.Forms.ToolStripMenuItem PopMItemUncheck;

        /// <summary>
        /// Index values of alarm types that RefreshList leaves out.
        /// </summary>
        List<int> mExcludedAlarms = new List<int>();
        /// <summary>
        /// Type groups whose alarm types RefreshList leaves out.
        /// </summary>
        List<ETypeGroup> mExcludedGroups = new List<ETypeGroup>();

        public AlarmList()
        {
            InitializeComponent();
            // Localize must follow InitializeComponent, because it writes the Text of menu items
            // that InitializeComponent creates.
            Localize();
        }

        /// <summary>
        /// Adding this list to the container lets the container dispose it together with its other
        /// components.
        /// </summary>
        public AlarmList(IContainer container)
        {
			/// <summary>
			/// Required for Windows.Forms ClassDesigner support
			/// </summary>
            container.Add(this);
            InitializeComponent();
            Localize();
        }

        protected override void Dispose(bool disposing)
        {
            // The context menu was created inside components, so disposing components releases the
            // menu as well.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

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
            // AlarmList
            // 
            this.CheckOnClick = true;
            this.ContextMenuStrip = this.MenuStrip;
            this.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ParametersList_ItemCheck);
            this.MenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public void RefreshList(CacheRefreshType refresh)
        {
            // This overload always passes getForObject as true, so every type that is not excluded
            // is listed.
            RefreshList(true, refresh);
        }

        /// <summary>
        /// With getForObject false, only types in the Temporary group are listed; exclusions are
        /// applied first in both modes.
        /// </summary>
        public void RefreshList(bool getForObject, CacheRefreshType refresh)
        {
            // Load checked list box
            Items.Clear();
            // Clears the list before the cache lookup, so a missing cache leaves the list empty
            // rather than stale.
            AlarmTypeCache atc = AGS.CacheMgr.GetCache(DataTypes.CardFiles.AlarmType, refresh) as AlarmTypeCache;
            if (atc == null)
            { return; }
            foreach(AlarmTypeObj at in atc.Items)
            {
                // Exclusion is tested before the group filter, so an excluded Temporary type stays
                // hidden in both modes.
                if (IsExluded(at))
                {
                    continue;
                }

                if (getForObject)
                {
                    Items.Add(at);
                }
                else
                {
                    if (at.TypeGroup == ETypeGroup.Temporary)
                    {
                        Items.Add(at);
                    }
                }
            }
        }

        /// <summary>
        /// Fill these lists before calling RefreshList; changing them afterwards does not alter
        /// items already shown.
        /// </summary>
        [Browsable(false)]
        public List<int> ExcludedAlarms
        {
            get { return mExcludedAlarms; }
        }

        [Browsable(false)]
        public List<ETypeGroup> ExcludedGroups
        {
            get { return mExcludedGroups; }
        }

        [Browsable(false)]
        public List<AlarmTypeObj> CheckedAlarmTypes
        {
            get
            {
                // With nothing checked this returns null, not an empty list, so callers must test
                // for null.
                if (this.CheckedItems.Count <= 0)
                { return null; }

                List<AlarmTypeObj> ret = new List<AlarmTypeObj>(this.CheckedItems.Count);
                // Each checked item is cast to AlarmTypeObj, which RefreshList is the code here
                // that adds.
                foreach (AlarmTypeObj type in this.CheckedItems)
                {
                    ret.Add(type);
                }

                return ret;
            }

            // Items are matched by Index, not by reference, so objects from another cache load
            // still match; a null value unchecks everything.
            set
            {
                for (int i = 0; i < this.Items.Count; i++)
                {
                    // For example, a value holding one type with Index 7 checks the row whose item
                    // has Index 7 and unchecks every other row.
                    this.SetItemChecked(i, IsOnList(value, ((AlarmTypeObj)this.Items[i]).Index));
                }
            }
        }

        /// <summary>
        /// Scans the list for an item with the given Index and returns true on the first match, so
        /// duplicates in the list change nothing. A null list gives false.
        /// </summary>
        bool IsOnList(List<AlarmTypeObj> list, int p)
        {
            if (list == null) { return false; }
            foreach (AlarmTypeObj t in list)
            {
                if (t.Index == p)
                {
                    return true;
                }
            }

            return false;
        }

        private bool IsExluded(AlarmTypeObj param)
        {
            // A type is hidden if either its Index or its group is listed. For example, Index 5 in
            // ExcludedAlarms hides that type whatever its group is.
            return mExcludedAlarms.Contains(param.Index) || mExcludedGroups.Contains(param.TypeGroup);
        }

        #region Object operations

        /// <summary>
        /// Handler is wired up but does nothing, so checking an item has no side effects here.
        /// </summary>
        private void ParametersList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            return;
        }

        /// <summary>
        /// Opening is not cancelled here, so the menu also opens on an empty list.
        /// </summary>
        private void MenuStrip_Opening(object sender, CancelEventArgs e)
        {
        }

        private void PopMItemUncheck_Click(object sender, EventArgs e)
        {
            // Each SetItemChecked call may raise ItemCheck, but that handler has no effect here.
            for (int i = 0; i < this.Items.Count; i++)
            {
                this.SetItemChecked(i, false);
            }
        }

        private void PopMItemCheck_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.Items.Count; i++)
            {
                this.SetItemChecked(i, true);
            }
        }
        #endregion

        #region ILocalizable Members

        /// <summary>
        /// Without a localizer the designer texts on the menu items stay in place.
        /// </summary>
        public void Localize()
        {
            if (LC.Localizer == null) { return; }

            // The keys are looked up in the localizer, and the result replaces the designer text.
            PopMItemCheck.Text = LC.Localizer["Common.CheckAll"];
            PopMItemUncheck.Text = LC.Localizer["Common.UncheckAll"];
        }

        #endregion
    }
}
