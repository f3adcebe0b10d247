/*
 * Init reads the grid's columns that have a header, sorts them by header text and groups them
 * under the upper-cased first letter. The result is kept in mIndices. FillList then rebuilds every
 * control in the flow panel from mIndices. It runs once from Init and again on each change of the
 * search text. During a rebuild, the matching letter groups are packed into NameCategory objects
 * until TryAdd refuses one. Each category becomes a CategoryPanel followed by one check box per
 * column. Ticking a box goes through DataGridViewXColumnsSelector.SetColumnVisibility, and
 * ColumnInfo.IsVisible is updated only when that call succeeds.
 */
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Torlafen.CommonComp.DataGridViewExtensions
{
    /// <summary>
    /// The searchable column list (DataGridViewXSearchableColumsSelector): the grid's columns sorted
    /// by header and grouped under their first letters (NameCategory, one CategoryPanel each), a
    /// check box per column that shows or hides it, and a search box that narrows the list.
    /// </summary>
    public class ColumnsSelectorForm : Form
    {
        private readonly TextBox mSearch = new TextBox();
        private readonly FlowLayoutPanel mList = new FlowLayoutPanel();
        private List<ColumnIndex> mIndices = new List<ColumnIndex>();

        public ColumnsSelectorForm()
        {
            Text = "";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            Size = new System.Drawing.Size(260, 420);
            mSearch.Dock = DockStyle.Top;
            // Each keystroke rebuilds the whole list. Before Init runs, mIndices is empty, so a
            // rebuild adds nothing.
            mSearch.TextChanged += delegate { FillList(); };
            mList.Dock = DockStyle.Fill;
            mList.AutoScroll = true;
            mList.FlowDirection = FlowDirection.TopDown;
            mList.WrapContents = false;
            // The Fill control is added before the Top one. WinForms docks the last-added control
            // first, so the search box takes its strip at the top and the list fills the space
            // that remains.
            Controls.Add(mList);
            Controls.Add(mSearch);
        }

        public void Init(DataGridViewX dataGrid)
        {
            // Worked example: headers "Speed", "", "Area", "Status". The blank header is dropped,
            // which also keeps HeaderText[0] in range. Sorting gives Area, Speed, Status, and
            // grouping gives 'A' [Area] and 'S' [Speed, Status]. Groups keep the sorted order.
            mIndices = dataGrid.Columns.Cast<DataGridViewColumn>()
                .Where(c => !String.IsNullOrEmpty(c.HeaderText))
                .OrderBy(c => c.HeaderText)
                .GroupBy(c => Char.ToUpper(c.HeaderText[0]))
                .Select(g => new ColumnIndex { Index = g.Key, ColumnInfoList = g.Select(c => new ColumnInfo(c)).ToList() })
                .ToList();
            FillList();
        }

        /// <summary>
        /// Lays the columns whose header holds the search text out in categories of at least
        /// three columns (NameCategory.TryAdd).
        /// </summary>
        private void FillList()
        {
            // When the search box is empty after Trim, IndexOf returns 0 for every header, so
            // every column is shown.
            string search = mSearch.Text.Trim();
            mList.SuspendLayout();
            mList.Controls.Clear();
            NameCategory category = new NameCategory();
            foreach (ColumnIndex index in mIndices)
            {
                // The filtered copy leaves mIndices whole, so the next search starts again from
                // the full column set.
                ColumnIndex shown = new ColumnIndex
                {
                    Index = index.Index,
                    ColumnInfoList = index.ColumnInfoList.Where(c => c.Column.HeaderText.IndexOf(search, StringComparison.CurrentCultureIgnoreCase) >= 0).ToList()
                };
                if (shown.ColumnInfoList.Count == 0)
                {
                    continue;
                }
                // When a group does not fit, the current category is flushed and the group opens a
                // fresh one, so groups are never split between panels.
                if (!category.TryAdd(shown))
                {
                    AddCategory(category);
                    category = new NameCategory();
                    category.TryAdd(shown);
                }
            }
            // Flushes the last category. When nothing matched, it is empty and AddCategory skips
            // it.
            AddCategory(category);
            mList.ResumeLayout();
        }

        private void AddCategory(NameCategory category)
        {
            if (!category.Columns.Any())
            {
                return;
            }
            CategoryPanel panel = new CategoryPanel();
            panel.SetContent(category);
            // The panel is added before its boxes, so in the top-down flow it sits above the
            // columns it heads.
            mList.Controls.Add(panel);
            foreach (ColumnInfo info in category.Columns)
            {
                CheckBox box = new CheckBox();
                box.AutoSize = true;
                box.Text = info.Column.HeaderText;
                box.Checked = info.Column.Visible;
                box.Tag = info;
                // The handler is attached after Checked is set, so the initial state does not run
                // Column_CheckedChanged.
                box.CheckedChanged += Column_CheckedChanged;
                mList.Controls.Add(box);
            }
        }

        private void Column_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox box = (CheckBox)sender;
            ColumnInfo info = (ColumnInfo)box.Tag;
            // When the box is re-checked in the else branch, CheckedChanged fires again with
            // Checked true, so the column passes through SetColumnVisibility a second time.
            if (DataGridViewXColumnsSelector.SetColumnVisibility(info.Column, box.Checked))
            {
                info.IsVisible = box.Checked;
            }
            else
            {
                // Hiding the last visible column is refused: the box is checked again.
                box.Checked = true;
            }
        }
    }
}
