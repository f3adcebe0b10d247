using System.Collections.Generic;
using Torlafen.CommonComp;
using Torlafen.Kernel;

namespace Torlafen.CardFiles
{
    /// <summary>
    /// Fills a TagListView with the columns an export can write; each item's value is the column's
    /// number, which EksportCard.SaveToFile gets back in its column list.
    /// </summary>
    public static class TagListViewColumns
    {
        private class ColumnTag : ITagListItem
        {
            public ColumnTag(string name, int value)
            {
                TagName = name;
                TagValue = value;
            }

            public string TagName { get; private set; }
            public int TagValue { get; private set; }
        }

        public static void FillCarColumns(this TagListView list)
        {
            Fill(list, CarColumnsDict.Dict);
        }

        public static void FillWorkerColumns(this TagListView list)
        {
            Fill(list, WorkerColumnsDict.Dict);
        }

        private static void Fill<T>(TagListView list, Dictionary<T, string> columns)
        {
            list.BeginUpdate();
            list.Clear();
            foreach (KeyValuePair<T, string> c in columns)
                list.Add(new ColumnTag(c.Value, (int)(object)c.Key), true);
            list.EndUpdate();
        }
    }
}
