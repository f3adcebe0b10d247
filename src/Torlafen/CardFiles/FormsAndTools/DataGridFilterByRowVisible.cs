/*
 * Filters a DataGridViewX in place by toggling each row's Visible flag, leaving the row collection
 * untouched. Setting TextFilter shows only rows where some visible column contains the text and
 * records which columns produced a hit, while an empty filter shows every row again.
 * SelectedColumn narrows the shown rows to one recorded column or, set back to null, restores the
 * text-filtered rows. A column without hits is ignored, so TextFilter has to be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace Torlafen.CardFiles.FormsAndTools
{
    public class DataGridFilterByRowVisible
    {
        public DevComponents.DotNetBar.Controls.DataGridViewX Grid
        {
            get
            {
                return _grid;
            }
        }

        public IEnumerable<int> ColumnsWithTextFilter
        {
            get
            {
                return _columnsWithTextFilter;
            }
        }

        public int? SelectedColumn
        {
            get
            {
                return _selectedColumn;
            }

            // Unchanged values and columns with no hit for the current text are ignored. The
            // previous value picks the branch: no column to a column narrows the visible rows,
            // column to column rechecks every row, and column to null restores the text matches.
            set
            {
                if (_selectedColumn == value)
                {
                    return;
                }

                if (value.HasValue && !_columnsWithTextFilter.Contains(value.Value))
                {
                    return;
                }

                var lastColumn = _selectedColumn;
                _selectedColumn = value;

                if (lastColumn.HasValue)
                {
                    if (value.HasValue)
                    {
                        ColumnChangedToOtherColumn();
                    }
                    else
                    {
                        ColumnCleared();
                    }
                }
                else
                {
                    ColumnSelected();
                }
            }
        }

        public int MinTextFilterLenght
        {
            get
            {
                return _minTextFilterLenght;
            }
        }

        public string TextFilter
        {
            get
            {
                return _textFilter;
            }
            set
            {
                var newFilter = (value ?? string.Empty).Trim().ToLower();

                // With the default minimum of 3, "ab" becomes empty and clears filtering. Trimming
                // and lowercasing make " ABC " equal to "abc", so switching between them does not
                // refilter.
                if (newFilter.Length < MinTextFilterLenght)
                {
                    newFilter = string.Empty;
                }

                if (_textFilter != newFilter)
                {
                    _textFilter = newFilter;
                    TextFilterChanged();
                }
            }
        }


        private readonly DevComponents.DotNetBar.Controls.DataGridViewX _grid;
        /// <summary>
        /// Visible-column indexes where at least one row matched the current text; cleared on every
        /// text change.
        /// </summary>
        private readonly HashSet<int> _columnsWithTextFilter = new HashSet<int>();

        private int? _selectedColumn = null;
        private readonly int _minTextFilterLenght;
        private string _textFilter = string.Empty;


        public DataGridFilterByRowVisible(DevComponents.DotNetBar.Controls.DataGridViewX grid, int minTextFilterLenght = 3)
        {
            if (grid == null)
            {
                throw new ArgumentNullException(nameof(grid));
            }
            _grid = grid;

            if (minTextFilterLenght < 0)
            {
                throw new System.ArgumentOutOfRangeException($"{nameof(minTextFilterLenght)} is negative.");
            }
            _minTextFilterLenght = minTextFilterLenght;
        }


        /// <summary>
        /// The selection is cleared through the field so no column handling runs before the new
        /// text is applied.
        /// </summary>
        private void TextFilterChanged()
        {
            _columnsWithTextFilter.Clear();
            _selectedColumn = null;

            if (TextFilter != string.Empty)
            {
                DoTextFiltering();
            }
            else
            {
                RemoveTextFiltering();
            }
        }

        private void DoTextFiltering()
        {
            var visibleColumnsIndexes = GetIndexsOfVisibleColumns().ToList();

            foreach (DataGridViewRow row in Grid.Rows)
            {
                var visible = false;

                // Each visible column is checked even after a hit, so every hit column is
                // recorded, not only the first one in each row.
                foreach (var colIndex in visibleColumnsIndexes)
                {
                    if (ContainsTextFilter(row.Cells[colIndex]))
                    {
                        _columnsWithTextFilter.Add(colIndex);
                        visible = true;
                    }
                }

                row.Visible = visible;
            }
        }

        /// <summary>
        /// Null cells never match; other values are compared through their ToString text with an
        /// ordinal, case-insensitive substring search.
        /// </summary>
        private bool ContainsTextFilter(DataGridViewCell cell)
        {
            if (cell.Value == null)
            {
                return false;
            }
            return cell.Value.ToString().IndexOf(TextFilter, 0, StringComparison.OrdinalIgnoreCase) > -1;
        }

        private IEnumerable<int> GetIndexsOfVisibleColumns()
        {
            return Grid.Columns.OfType<DataGridViewColumn>().Where(x => x.Visible).Select(x => x.Index);
        }

        private void RemoveTextFiltering()
        {
            foreach (DataGridViewRow row in Grid.Rows)
            {
                row.Visible = true;
            }
        }

        /// <summary>
        /// Only rows still visible are rechecked, so rows hidden by the text filter stay hidden.
        /// With a single hit column every visible row already matches there, so nothing changes.
        /// </summary>
        private void ColumnSelected()
        {
            if (_columnsWithTextFilter.Count == 1)
            {
                // Ignoruj nápovědu
                return;
            }

            foreach (var row in Grid.Rows.Cast<DataGridViewRow>().Where(x => x.Visible))
            {
                row.Visible = ContainsTextFilter(row.Cells[SelectedColumn.Value]);
            }
        }

        /// <summary>
        /// Every row is rechecked, because rows hidden by the previous column may match in the new
        /// one.
        /// </summary>
        private void ColumnChangedToOtherColumn()
        {
            foreach (DataGridViewRow row in Grid.Rows)
            {
                row.Visible = ContainsTextFilter(row.Cells[SelectedColumn.Value]);
            }
        }

        /// <summary>
        /// Showing rows that match in any hit column reproduces the text-filter result. With a
        /// single hit column the visible rows already are that set.
        /// </summary>
        private void ColumnCleared()
        {
            if (_columnsWithTextFilter.Count == 1)
            {
                // Ignoruj nápovědu
                return;
            }

            foreach (DataGridViewRow row in Grid.Rows)
            {
                row.Visible = _columnsWithTextFilter.Any(i => ContainsTextFilter(row.Cells[i]));
            }
        }

        /// <summary>
        /// Refreshes text filtering; <see cref="GetIndexsOfVisibleColumns"/> is checked again.
        /// </summary>
        public void RefreshFitering()
        {
            // The selection is saved because TextFilterChanged clears it. Restoring it through the
            // setter reapplies it only if the column still has hits after the visible columns are
            // read again.
            var tempSelectedCol = SelectedColumn;
            TextFilterChanged();
            SelectedColumn = tempSelectedCol;
        }
    }
}
