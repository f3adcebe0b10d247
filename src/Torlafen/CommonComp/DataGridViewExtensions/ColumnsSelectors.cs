/*
 * Groups columns under single-character keys for display. A ColumnIndex holds the ColumnInfo
 * entries for one character, and a NameCategory gathers several of these into one group. A
 * CategoryPanel shows that group's title.
 */
using DevComponents.DotNetBar.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Torlafen.CommonComp.DataGridViewExtensions
{
    public partial class CategoryPanel : UserControl
    {
        public CategoryPanel()
        {
            InitializeComponent();
        }

        internal void SetContent(NameCategory c)
        {
            this.title.Text = c.Title;
        }
    }

    class ColumnInfo
    {
        public ColumnInfo(DataGridViewColumn column)
        {
            Column = column;
        }

        public DataGridViewColumn Column { get; set; }
        public bool? IsVisible { get; set; }
    }

    class ColumnIndex
    {
        public char Index { get; set; }
        public List<ColumnInfo> ColumnInfoList { get; set; }
    }

    class NameCategory
    {
        private const int MinItemsCount = 3;

        /// <summary>
        /// The check runs before adding, so the last accepted index can push the total past three;
        /// for example, 2 columns plus an index holding 5 gives 7. Sorting by character lets Title
        /// take the first and last.
        /// </summary>
        public bool TryAdd(ColumnIndex index)
        {
            if (Columns.Count() >= MinItemsCount)
            {
                return false;
            }

            Indices.Add(index);
            Indices.Sort((x, y) => x.Index - y.Index);
            return true;
        }

        public void Clear()
        {
            Indices.Clear();
        }

        public string Title
        {
            get
            {
                // An empty group gives an empty string, one index gives its character, and several
                // give a range such as "A - D".
                if (!Indices.Any())
                {
                    return "";
                }
                if (Indices.Count == 1)
                {
                    return Indices[0].Index.ToString();
                }
                return String.Format("{0} - {1}", Indices.First().Index, Indices.Last().Index);
            }
        }

        public IEnumerable<ColumnInfo> Columns
        {
            get
            {
                return Indices.SelectMany(x => x.ColumnInfoList);
            }
        }

        private List<ColumnIndex> Indices = new List<ColumnIndex>();
    }

}
