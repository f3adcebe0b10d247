/*
 * Filters a DataGridViewX by rebuilding its row collection from the rows held in Source. Setting
 * TextFilter scans every visible column of each source row. It reloads the grid with the rows
 * where some cell contains the text, and records which columns produced a hit. SelectedColumn then
 * narrows the result to one of those recorded columns, or widens it back when set to null, and a
 * column that produced no hit is ignored. Every path ends in ReloadGrid, which replaces the grid's
 * rows, so TextFilter must be set before SelectedColumn can take effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;


namespace Torlafen.CardFiles.FormsAndTools
{
    public class DataGridFilterByReload
    {
        /// <summary>
        /// Full set of rows that filtering draws from; null is read as an empty sequence everywhere
        /// it is used.
        /// </summary>
        public IEnumerable<DataGridViewRow> Source { get; set; }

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

            // Nothing happens when the value is unchanged or names a column with no hit for the
            // current text, so a column can only be chosen after TextFilter has found matches.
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

                IEnumerable<DataGridViewRow> source;

                // The previous value picks the branch. Example: the text "ab" hit columns 1 and 3.
                // Setting 3 narrows the shown rows, then setting 1 refilters Source by column 1,
                // then null brings back rows with "ab" in column 1 or 3.
                if (lastColumn.HasValue)
                {
                    if (value.HasValue)
                    {
                        source = ColumnChangedToOtherColumn();
                    }
                    else
                    {
                        source = ColumnCleared();
                    }
                }
                else
                {
                    source = ColumnSelected();
                }

                ReloadGrid(source);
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
                // Null becomes empty. Trimming and lowercasing make " ABC " and "abc" the same
                // filter, so changing one to the other does not reload; matching itself ignores
                // case anyway.
                var newFilter = (value ?? string.Empty).Trim().ToLower();

                // Text shorter than the minimum clears the filter: with the default minimum of 3,
                // "ab" acts like an empty string and the whole of Source is shown.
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
        /// Indexes of visible columns in which at least one source row contained the current text;
        /// filled only while DoTextFiltering is being enumerated.
        /// </summary>
        private readonly HashSet<int> _columnsWithTextFilter = new HashSet<int>();

        private int? _selectedColumn = null;
        private readonly int _minTextFilterLenght;
        private string _textFilter = string.Empty;


        public DataGridFilterByReload(DevComponents.DotNetBar.Controls.DataGridViewX grid, int minTextFilterLenght = 3)
        {
            if (grid == null)
            {
                throw new ArgumentNullException(nameof(grid));
            }
            _grid = grid;

            // Zero is accepted and means any non-empty trimmed text filters.
            if (minTextFilterLenght < 0)
            {
                throw new ArgumentOutOfRangeException($"{nameof(minTextFilterLenght)} is negative.");
            }
            _minTextFilterLenght = minTextFilterLenght;
        }


        /// <summary>
        /// The selected column is cleared through the field, not the setter, so no column-based
        /// reload runs before the new text is applied.
        /// </summary>
        private void TextFilterChanged()
        {
            _columnsWithTextFilter.Clear();
            _selectedColumn = null;

            var source = TextFilter != string.Empty ? DoTextFiltering() : Source ?? Enumerable.Empty<DataGridViewRow>();

            ReloadGrid(source);
        }

        /// <summary>
        /// Lazy iterator: the hit-column set fills only as ReloadGrid enumerates the result, so it
        /// is complete only once the reload has finished.
        /// </summary>
        private IEnumerable<DataGridViewRow> DoTextFiltering()
        {
            var visibleColumnsIndexes = GetIndexsOfVisibleColumns().ToList();

            foreach (DataGridViewRow row in Source ?? Enumerable.Empty<DataGridViewRow>())
            {
                var visible = false;

                // Every visible column is checked even after a hit, so all hit columns are
                // recorded, not just the first one in each row.
                foreach (var colIndex in visibleColumnsIndexes)
                {
                    if (ContainsTextFilter(row.Cells[colIndex]))
                    {
                        _columnsWithTextFilter.Add(colIndex);
                        visible = true;
                    }
                }

                if (!visible)
                {
                    continue;
                }

                yield return row;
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

        /// <summary>
        /// Narrows the rows now in the grid, which already passed the text filter. With a single
        /// hit column every shown row already matches there, so null is returned and the grid stays
        /// as it is.
        /// </summary>
        private IEnumerable<DataGridViewRow> ColumnSelected()
        {
            if (_columnsWithTextFilter.Count == 1)
            {
                // Ignoruj nápovědu
                return null;
            }

            return Grid.Rows.Cast<DataGridViewRow>().Where(x => ContainsTextFilter(x.Cells[SelectedColumn.Value]));
        }

        /// <summary>
        /// Filters Source rather than the grid, so rows dropped by the previous column can come
        /// back.
        /// </summary>
        private IEnumerable<DataGridViewRow> ColumnChangedToOtherColumn()
        {
            return (Source ?? Enumerable.Empty<DataGridViewRow>()).Where(x => ContainsTextFilter(x.Cells[SelectedColumn.Value]));
        }

        /// <summary>
        /// Rows matching in any hit column are exactly the text-filter result. With one hit column
        /// the grid already shows that set, so nothing is reloaded.
        /// </summary>
        private IEnumerable<DataGridViewRow> ColumnCleared()
        {
            if (_columnsWithTextFilter.Count == 1)
            {
                // Ignoruj nápovědu
                return null;
            }

            return (Source ?? Enumerable.Empty<DataGridViewRow>()).Where(x => _columnsWithTextFilter.Any(i => ContainsTextFilter(x.Cells[i])));
        }

        private void ReloadGrid(IEnumerable<DataGridViewRow> rows)
        {
            // Null means leave the grid unchanged.
            if (rows != null)
            {
                Grid.SuspendLayout();
                // The rows are copied out before Clear because the query may read Grid.Rows
                // itself, as ColumnSelected's does, and would otherwise see an emptied collection.
                // Copying also runs DoTextFiltering to completion.
                var array = rows.ToArray();
                Grid.Rows.Clear();
                Grid.Rows.AddRange(array);
                Grid.ResumeLayout();
            }
        }

        /// <summary>
        /// Refreshes text filtering; <see cref="GetIndexsOfVisibleColumns"/> is checked again.
        /// </summary>
        public void RefreshFitering()
        {
            // TextFilterChanged resets the selection, so the saved column is reapplied through the
            // setter afterwards. It only sticks if that column still has hits after the visible
            // columns are read again.
            var tempSelectedCol = SelectedColumn;
            TextFilterChanged();
            SelectedColumn = tempSelectedCol;
        }
    }
}
