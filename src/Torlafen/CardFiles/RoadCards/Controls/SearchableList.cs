/*
 * A cell editor for the grid: the text box holds the value the grid reads and writes through the
 * editing-control interface, and the list under it is a filtered view of SearchableCollection.
 * FillList rebuilds that view whenever the text, the collection or the loading flag changes, so
 * the three always agree. ChooseItem copies a picked entry into the text box, and that text change
 * in turn refilters the list and marks the cell dirty. The dirty notice only reaches a grid once
 * EditingControlDataGridView has been set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Torlafen.CardFiles.RoadCards.Controls
{
    /// <summary>
    /// The editing control of the cost-number cells: a text box the size of the cell and under it
    /// the cost numbers that contain the typed text (all while the text is empty); choosing one
    /// puts it in the cell. While IsLoading the list says the numbers are still being read.
    /// </summary>
    public class SearchableList : UserControl, IDataGridViewEditingControl
    {
        private readonly TextBox TBoxText = new TextBox();
        private readonly ListBox ListItems = new ListBox();
        /// <summary>
        /// Never null, because the setter replaces null with an empty array, so FillList can call
        /// Any and Where on it without a check.
        /// </summary>
        private IEnumerable<string> mCollection = new string[0];
        /// <summary>
        /// Starts true, so the placeholder shows until a caller turns loading off or gives a
        /// non-empty collection.
        /// </summary>
        private bool mIsLoading = true;
        /// <summary>
        /// Set on every text change; the grid reads and resets it through
        /// EditingControlValueChanged.
        /// </summary>
        private bool mValueChanged;

        public SearchableList()
        {
            TBoxText.Dock = DockStyle.Top;
            TBoxText.BorderStyle = BorderStyle.None;
            // Every text change refilters and flags the cell, whether it comes from typing, from
            // ChooseItem or from the formatted-value setter.
            TBoxText.TextChanged += (s, e) => { FillList(); NotifyChanged(); };
            ListItems.Dock = DockStyle.Fill;
            // Lets the docked list take any height instead of one rounded to whole rows.
            ListItems.IntegralHeight = false;
            ListItems.Click += (s, e) => ChooseItem();
            ListItems.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) ChooseItem(); };
            Controls.Add(ListItems);
            // Added last, so it is docked first and takes the top edge, and the list fills what
            // remains.
            Controls.Add(TBoxText);
        }

        /// <summary>The cell's size: the text box takes its height.</summary>
        public Size CellSize
        {
            get { return new Size(Width, TBoxText.Height); }
            // Only the height is applied; the width of the given size is not used.
            set { TBoxText.Height = value.Height; }
        }

        public IEnumerable<string> SearchableCollection
        {
            get { return mCollection; }
            set { mCollection = value ?? new string[0]; FillList(); }
        }

        public bool IsLoading
        {
            get { return mIsLoading; }
            set { mIsLoading = value; FillList(); }
        }

        public override string Text
        {
            get { return TBoxText.Text; }
            set { TBoxText.Text = value; }
        }

        private void FillList()
        {
            ListItems.BeginUpdate();
            ListItems.Items.Clear();
            // The placeholder shows only while loading and nothing has arrived yet. Once items
            // exist, they are filtered even if loading is still on.
            if (mIsLoading && !mCollection.Any())
                ListItems.Items.Add("...");
            else
            {
                // The typed text is trimmed, so text made only of spaces shows every item. For
                // example, "12" keeps 3120 and 1200 but drops 4500, and the kept items are then
                // sorted in default string order.
                string text = TBoxText.Text.Trim();
                ListItems.Items.AddRange(mCollection
                    .Where(x => text.Length == 0 || x.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    .OrderBy(x => x).Cast<object>().ToArray());
            }
            ListItems.EndUpdate();
        }

        private void ChooseItem()
        {
            string item = ListItems.SelectedItem as string;
            // The placeholder entry is a string too, so this check stops it from being written
            // into the cell.
            if (item == null || (mIsLoading && !mCollection.Any()))
                return;
            TBoxText.Text = item;
            TBoxText.SelectionStart = item.Length;
            TBoxText.Focus();
        }

        private void NotifyChanged()
        {
            mValueChanged = true;
            // Before the grid hosts this control, the flag is still set but nothing is notified.
            if (EditingControlDataGridView != null)
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }

        #region IDataGridViewEditingControl

        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get { return TBoxText.Text; }
            // Any value that is not a string, including null or DBNull, becomes an empty text.
            set { TBoxText.Text = value as string ?? ""; }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged
        {
            get { return mValueChanged; }
            set { mValueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.IBeam; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            TBoxText.Font = dataGridViewCellStyle.Font;
            ListItems.Font = dataGridViewCellStyle.Font;
        }

        /// <summary>Up and down move in the list, the other keys stay with the text box.</summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Modifier bits are masked off, so Shift+Up counts as Up. The listed keys always stay
            // with the control; any other key goes to the control only when the grid does not want
            // it.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                TBoxText.SelectAll();
            else
                TBoxText.SelectionStart = TBoxText.Text.Length;
        }

        #endregion
    }
}
