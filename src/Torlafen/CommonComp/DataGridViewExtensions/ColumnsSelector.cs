/*
 * Lets the user show or hide the columns of a DataGridViewX by right-clicking a column header. The
 * abstract base hooks the grid's header-click and cell enter/leave events, and tracks whether the
 * pointer is over the header row. While it is, the base cancels the grid's own context menu so
 * only the selector answers a right-click there. Each subclass decides what a header right-click
 * opens: one builds a checkable drop-down of all columns at the click point, the other opens a
 * ColumnsSelectorForm dialog.
 */
using System.Windows.Forms;
using System;

namespace Torlafen.CommonComp.DataGridViewExtensions
{
    using DevComponents.DotNetBar.Controls;
    using System.ComponentModel;
    using System.Drawing;

    public abstract class DataGridViewXColumnsSelector
    {
        private bool IsColumnsSelectorEnabled;
        /// <summary>
        /// True while the pointer is inside a header cell; the enter and leave handlers set and
        /// clear it, and it is read when the grid's context menu starts opening.
        /// </summary>
        private bool MouseOverColumnHeader;

        protected abstract void ColumnHeaderClickAction(object sender, DataGridViewCellMouseEventArgs e);

        /// <summary>
        /// Calling OnContextMenuStripChanged directly hooks a context menu the grid already has;
        /// menus assigned later are hooked through the ContextMenuStripChanged event.
        /// </summary>
        protected DataGridViewXColumnsSelector(DataGridViewX dataGrid)
        {
            if (!IsColumnsSelectorEnabled)
            {
                RegisterEventHandlers(dataGrid);
                OnContextMenuStripChanged(dataGrid, null);
                IsColumnsSelectorEnabled = true;
            }
        }

        /// <summary>
        /// Returns false only when asked to hide the grid's last visible column, which is then left
        /// shown. For example, with one visible column the count is 1, so hiding is refused. A null
        /// column counts as success and changes nothing. After any change, the shared
        /// CheckedChangeEvent is raised with the grid as sender.
        /// </summary>
        protected internal static bool SetColumnVisibility(DataGridViewColumn col, bool setVisible)
        {
            if (col == null)
            {
                return true;
            }
            if (setVisible)
            {
                col.Visible = true;
            }
            else
            {
                if(col.DataGridView.Columns.GetColumnCount(DataGridViewElementStates.Visible) > 1)
                {
                    col.Visible = false;
                }
                else
                {
                    return false;
                }
            }
            if (DataGridViewXExtensions.CheckedChangeEvent != null)
            {
                DataGridViewXExtensions.CheckedChangeEvent(col.DataGridView, null);
            }
            return true;
        }

        void OnContextMenuStripChanged(object sender, EventArgs e)
        {
            var dataGrid = sender as DataGridViewX;
            if (dataGrid == null || dataGrid.ContextMenuStrip == null)
            {
                return;
            }
            dataGrid.ContextMenuStrip.Opening += ContextMenuStrip_Opening;
        }

        /// <summary>
        /// Header cells report a row index of -1, so a negative row marks the header row.
        /// </summary>
        void OnCellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if(e.RowIndex < 0)
            {
                MouseOverColumnHeader = true;
            }
        }

        void OnCellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            if(e.RowIndex < 0)
            {
                MouseOverColumnHeader = false;
            }
        }

        void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            ColumnHeaderClickAction(sender, e);
        }

        /// <summary>
        /// Cancelling here keeps the grid's own context menu from popping up over the header.
        /// </summary>
        void ContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            if(IsColumnsSelectorEnabled && MouseOverColumnHeader)
            {
                e.Cancel = true;
            }
        }

        private void RegisterEventHandlers(DataGridViewX dataGrid)
        {
            dataGrid.ContextMenuStripChanged += OnContextMenuStripChanged;
            dataGrid.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            dataGrid.CellMouseEnter += OnCellMouseEnter;
            dataGrid.CellMouseLeave += OnCellMouseLeave;
        }
    }

    class DataGridViewXFloatingColumsSelector : DataGridViewXColumnsSelector
    {
        public DataGridViewXFloatingColumsSelector(DataGridViewX dataGrid) : base(dataGrid)
        {
        }

        protected override void ColumnHeaderClickAction(object sender, DataGridViewCellMouseEventArgs e)
        {
            var dataGrid = sender as DataGridViewX;
            if (dataGrid != null && e.Button == MouseButtons.Right)
            {
                // e.Location is relative to the clicked cell, so the row-header width and the
                // widths of the visible columns before it are added to get grid coordinates.
                // Example: row headers 41 px wide, column 0 visible at 100 px, column 1 hidden,
                // click at X=5 in column 2 gives 5 + 41 + 100 = 146.
                int offset = 0;
                if (dataGrid.RowHeadersVisible)
                {
                    offset += dataGrid.RowHeadersWidth;
                }
                for (int i = 0; i < e.ColumnIndex; i++)
                {
                    if (dataGrid.Columns[i].Visible)
                    {
                        offset += dataGrid.Columns[i].Width;
                    }
                }
                ShowColumnHeaderMenu(dataGrid, new Point(e.Location.X + offset, e.Location.Y));
            }
        }

        private static void ShowColumnHeaderMenu(DataGridViewX dataGrid, Point p)
        {
            ContextMenuStrip cms = GetColumnHeaderMenu(dataGrid);
            cms.Show(dataGrid, p);
        }

        /// <summary>
        /// A new menu is built on each right-click, so its ticks reflect the columns' visibility at
        /// that moment.
        /// </summary>
        private static ContextMenuStrip GetColumnHeaderMenu(DataGridViewX dataGrid)
        {
            ContextMenuStrip MenuColumn = new ContextMenuStrip();
            var menuItemsCollection = MenuColumn.Items;
            var columns = GetColumnHeaderMenuItems(dataGrid);
            menuItemsCollection.AddRange(columns);

            MenuColumn.Closing += ColumnHeaderMenu_Closing;
            return MenuColumn;
        }

        private static ToolStripMenuItem[] GetColumnHeaderMenuItems(DataGridViewX dataGrid)
        {
            var menuItems = new ToolStripMenuItem[dataGrid.Columns.Count];
            for (int i = 0; i < dataGrid.Columns.Count; i++)
            {
                var column = dataGrid.Columns[i];
                // Tag keeps the column for the CheckedChanged handler; CheckOnClick makes a click
                // toggle the tick and so raise CheckedChanged.
                menuItems[i] = new ToolStripMenuItem()
                {
                    Name = "MenuItem" + column.Name,
                    Text = column.HeaderText,
                    CheckOnClick = true,
                    Checked = column.Visible,
                    Tag = column
                };
                menuItems[i].CheckedChanged += ToolStripMenuItem_CheckedChanged;
            }
            return menuItems;
        }

        /// <summary>
        /// Staying open after an item click lets several columns be toggled in one visit; other
        /// close reasons still close the menu.
        /// </summary>
        static void ColumnHeaderMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            e.Cancel = (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked);
        }

        static void ToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            var menu = sender as ToolStripMenuItem;
            if (menu == null)
            {
                return;
            }
            var column = menu.Tag as DataGridViewColumn;
            if (column == null)
            {
                return;
            }
            // Putting the tick back raises CheckedChanged again, which calls SetColumnVisibility
            // with true on the still-visible column.
            if(!SetColumnVisibility(column, menu.Checked))
            {
                menu.Checked = !menu.Checked;
            }
        }
    }

    public class DataGridViewXSearchableColumsSelector : DataGridViewXColumnsSelector
    {
        public DataGridViewXSearchableColumsSelector(DataGridViewX dataGrid) : base(dataGrid)
        {
        }

        protected override void ColumnHeaderClickAction(object sender, DataGridViewCellMouseEventArgs e)
        {
            var dataGrid = sender as DataGridViewX;
            if (dataGrid != null && e.Button == MouseButtons.Right)
            {
                ShowColumnSelectionForm(dataGrid);
            }
        }

        public static void ShowColumnSelectionForm(DataGridViewX dataGrid)
        {
            var columnsSelectorForm = new ColumnsSelectorForm();
            columnsSelectorForm.Init(dataGrid);
            columnsSelectorForm.ShowDialog();
        }
    }
}
