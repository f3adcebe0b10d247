/*
 * Wraps a GroupedObjectTreeView under a filter bar so that typed text narrows the tree either by
 * groups or by objects. Most public members forward to the inner tree, and that includes the
 * events, whose handlers are attached directly to it. The filter mode lives in CurrentFilterType
 * and changes only through SwitchFilter, which the two switch buttons and DeactivateObjectFilter
 * call. Every edit of the text box reruns FilterTree in the current mode. SetData loads both
 * collections and then applies whatever filter text is already present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Torlafen.CommonComp.TreeControls
{
    public partial class FilteredObjectsTreeView : UserControl
    {
        /// <summary>
        /// Starts as ByObjects, the enum's first value, which matches the objects switch button
        /// that the designer marks as checked. FilterTree reads it to pick the filter method.
        /// </summary>
        private FilterType CurrentFilterType;

        #region Właściwości wyglądu

        [Browsable(false)]
        public string GroupsFilterWatermarkText
        {
            get { return this.SwitchToGroupsFilterButton.Tooltip; }
            // A null value is stored as an empty string. The text box watermark is updated at once
            // only in groups mode; otherwise the next SwitchFilter picks it up.
            set
            {
                this.SwitchToGroupsFilterButton.Tooltip = value ?? string.Empty;
                if (this.CurrentFilterType == FilterType.ByGroups)
                {
                    this.FilterTextBox.WatermarkText = this.SwitchToGroupsFilterButton.Tooltip;
                }
            }
        }

        [Browsable(false)]
        public string ObjectsFilterWatermarkText
        {
            get { return this.SwitchToObjectsFilterButton.Tooltip; }
            // Follows the same rule as the groups watermark: null becomes empty, and the watermark
            // changes at once only in objects mode.
            set
            {
                this.SwitchToObjectsFilterButton.Tooltip = value ?? string.Empty;
                if (this.CurrentFilterType == FilterType.ByObjects)
                {
                    this.FilterTextBox.WatermarkText = this.SwitchToObjectsFilterButton.Tooltip;
                }
            }
        }

        [Browsable(false)]
        public string ShowArchivedLocalizeText
        {
            get { return this.GroupedTreeControl.ShowArchivedLocalizedText; }
            set { this.GroupedTreeControl.ShowArchivedLocalizedText = value; }
        }

        public bool UserCanDisplayArchivedItems
        {
            get { return this.GroupedTreeControl.UserCanDisplayArchivedItems; }
            set
            {
                this.GroupedTreeControl.UserCanDisplayArchivedItems = value;
            }
        }

        #endregion

        #region Eventy

        /// <summary>
        /// Handlers are added to and removed from the inner tree control, so this control keeps no
        /// handler list of its own.
        /// </summary>
        public event EventHandler<TreeObjectCheckedEventArgs> ItemCheckChanged
        {
            add { this.GroupedTreeControl.ItemCheckChanged += value; }
            remove { this.GroupedTreeControl.ItemCheckChanged -= value; }
        }

        [Description("Zdarzenie wywołane po wszystkich zaznaczeniach, spowodowanych zaznaczeniem rodzica")]
        public event EventHandler<EventArgs> ItemAndChildrenCheckChanged
        {
            add { GroupedTreeControl.ItemAndChildrenCheckChanged += value; }
            remove { GroupedTreeControl.ItemAndChildrenCheckChanged -= value; }
        }


        public event EventHandler<TreeObjectEventArgs> ItemDoubleClicked
        {
            add { this.GroupedTreeControl.ItemDoubleClicked += value; }
            remove { this.GroupedTreeControl.ItemDoubleClicked -= value; }
        }

        public event EventHandler<TreeObjectEventArgs> ItemSelected
        {
            add { this.GroupedTreeControl.ItemSelected += value; }
            remove { this.GroupedTreeControl.ItemSelected -= value; }
        }

        #endregion

        [Browsable(false)]
        public ITreeObject SelectedTreeObject
        {
            get { return this.GroupedTreeControl.SelectedTreeObject; }
        }

        [Browsable(false)]
        public bool IsGroupSelected
        {
            get { return this.GroupedTreeControl.IsGroupSelected; }
        }

        [Browsable(false)]
        public int ItemsCount
        {
            get { return this.GroupedTreeControl.ItemsCount; }
        }

        public bool DefaultChecked
        {
            get { return this.GroupedTreeControl.DefaultChecked; }
            set { GroupedTreeControl.DefaultChecked = value; }
        }

        public bool ShowArchived
        {
            get { return GroupedTreeControl.ShowArchived; }
            set { GroupedTreeControl.ShowArchived = value; }
        }

        /// <summary>
        /// The button images are set after InitializeComponent because the buttons do not exist
        /// before it runs.
        /// </summary>
        public FilteredObjectsTreeView()
        {
            InitializeComponent();
            this.CheckAllVisibles.Image = Torlafen.ResData.Properties.Resources.CheckAll16;
            this.UncheckAllVisibles.Image = Torlafen.ResData.Properties.Resources.UnCheckAll16;
        }

        /// <summary>
        /// Both collections are dereferenced for their ActiveObjectIcon after the inner tree is
        /// loaded, so neither may be null. The final FilterTree reapplies the current text, so
        /// newly loaded data shows up already filtered.
        /// </summary>
        public void SetData(ITreeObjectsCollection groups, ITreeObjectsCollection objects)
        {
            GroupedTreeControl.SetData(groups, objects);
            this.SwitchToGroupsFilterButton.Image = groups.ActiveObjectIcon;
            this.SwitchToObjectsFilterButton.Image = objects.ActiveObjectIcon;
            this.FilterTree();
        }

        /// <summary>
        /// Hides the mode switch buttons so the user can no longer pick objects mode, then forces
        /// groups mode, which also empties the filter text.
        /// </summary>
        public void DeactivateObjectFilter()
        {
            this.FilterButtonsPanel.Visible = false;
            SwitchFilter(FilterType.ByGroups);
        }

        /// <summary>
        /// The designer hides this panel, and nothing in this class hides it again once it is shown
        /// here.
        /// </summary>
        protected void SetCheckStateManageButtonsVisible()
        {
            CheckButtonsPanel.Visible = true;
        }

        #region Zarządzanie zaznaczeniem elementów

        public void CheckGroups(IEnumerable<int> groupsIDs)
        {
            GroupedTreeControl.CheckGroups(groupsIDs);
        }

        public void CheckObjects(IEnumerable<int> objectsIDs)
        {
            GroupedTreeControl.CheckObjects(objectsIDs);
        }

        public IEnumerable<ITreeObject> GetCheckedGroups()
        {
            return GroupedTreeControl.GetCheckedGroups();
        }

        public IEnumerable<ITreeObject> GetCheckedObjects()
        {
            return GroupedTreeControl.GetCheckedObjects();
        }

        public IEnumerable<int> GetCheckedGroupsIDs()
        {
            return GroupedTreeControl.GetCheckedGroupsIDs();
        }

        public IEnumerable<int> GetCheckedObjectsIDs()
        {
            return GroupedTreeControl.GetCheckedObjectsIDs();
        }

        #endregion

        public void SetVisibleCheckBoxes(bool autoCheckOn)
        {
            this.GroupedTreeControl.SetVisibleCheckBoxes(autoCheckOn);
        }

        #region Metody wyszukujące obiekt

        public bool SelectObject(int objectId)
        {
            return GroupedTreeControl.SelectObject(objectId);
        }

        public bool SelectGroup(int groupId)
        {
            return GroupedTreeControl.SelectGroup(groupId);
        }

        #endregion

        public IEnumerable<TreeObjectLevel> GetObjectLevels()
        {
            return this.GroupedTreeControl.GetObjectLevels();
        }

        #region Eventy kontrolki

        /// <summary>
        /// Also fires on the clear done by SwitchFilter, so every keystroke refilters the tree.
        /// </summary>
        private void FilterTextBox_TextChanged(object sender, EventArgs e)
        {
            this.FilterTree();
        }

        #endregion

        #region Prywatne metody

        private void FilterTree()
        {
            if (this.CurrentFilterType == FilterType.ByObjects)
            {
                GroupedTreeControl.FilterObjects(FilterTextBox.Text);
            }
            else
            {
                GroupedTreeControl.FilterGroups(FilterTextBox.Text);
            }

        }

        private void SwitchToObjectsFilterButton_Click(object sender, EventArgs e)
        {
            this.SwitchFilter(FilterType.ByObjects);
        }

        private void SwitchToGroupsFilterButton_Click(object sender, EventArgs e)
        {
            this.SwitchFilter(FilterType.ByGroups);
        }

        /// <summary>
        /// The order matters. The text is cleared while CurrentFilterType still holds the old mode,
        /// so TextChanged runs FilterTree with an empty string in the previous mode and drops that
        /// filter before the mode changes. If the box was already empty, no TextChanged fires. For
        /// example, in objects mode with text "ab", switching to groups filters objects by "" and
        /// leaves an empty box in groups mode. The two Checked flags then leave exactly one switch
        /// button active.
        /// </summary>
        private void SwitchFilter(FilterType switchTo)
        {
            this.FilterTextBox.WatermarkText = GetWotermarkText(switchTo); 
            this.FilterTextBox.Text = string.Empty;
            this.CurrentFilterType = switchTo;
            this.FilterTextBox.Focus();
            this.SwitchToGroupsFilterButton.Checked = switchTo == FilterType.ByGroups;
            this.SwitchToObjectsFilterButton.Checked = switchTo == FilterType.ByObjects;
        }

        /// <summary>
        /// Reads the watermark from the matching property, which returns that button's tooltip. Any
        /// value outside the two cases yields an empty string.
        /// </summary>
        private string GetWotermarkText(FilterType filterType)
        {
            switch (filterType)
            {
                case FilterType.ByObjects: return ObjectsFilterWatermarkText;
                case FilterType.ByGroups: return GroupsFilterWatermarkText;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// These buttons can only be reached after SetCheckStateManageButtonsVisible shows their
        /// panel.
        /// </summary>
        private void CheckAllVisibles_Click(object sender, EventArgs e)
        {
            GroupedTreeControl.CheckAllVisibleItems();
        }

        private void UncheckAllVisibles_Click(object sender, EventArgs e)
        {
            GroupedTreeControl.UncheckAllVisibleItems();
        }
        #endregion
        #region Enums

        /// <summary>
        /// ByObjects comes first, so it is the default value of CurrentFilterType.
        /// </summary>
        private enum FilterType
        {
            ByObjects,
            ByGroups,
        }

        #endregion
    }
}
