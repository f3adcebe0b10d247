using System;
using System.Collections.Generic;
using DevComponents.DotNetBar.Controls;
using DevComponents.AdvTree;

namespace Torlafen.CommonComp
{
    /// <summary>
    /// Extension methods which are suitable tool to extend features of DataGridViewX class
    /// </summary>
    public static class DataGridViewXExtensions
    {
        /// <summary>
        /// Extension method to get datagrid columns
        /// </summary>
        /// <param name="dataGrid">Extended objectDataGridViewX </param>
        /// <returns>Enumeration of DataGridViewColumn objects available in extended data grid</returns>
        public static IEnumerable<System.Windows.Forms.DataGridViewColumn> GetColumns(this DataGridViewX dataGrid)
        {
            foreach (System.Windows.Forms.DataGridViewColumn col in dataGrid.Columns)
                yield return col;
        }
        /// <summary>
        /// Shared static handler for every grid, not per instance.
        /// </summary>
        public static System.EventHandler CheckedChangeEvent;
        /// <summary>
        /// this method must be called after DataGridViewX constructor
        /// </summary>
        /// <param name="dataGrid"> this parameter will be extended with new methods</param>
        public static void InitiateExtension(this DataGridViewX dataGrid)
        {
            EnableColumnsSelector(dataGrid, EDataGridViewXColumnsSelectorType.ContextMenu);
        }
        public static void EnableColumnsSelector(this DataGridViewX dataGrid, EDataGridViewXColumnsSelectorType selectorType = EDataGridViewXColumnsSelectorType.ContextMenu)
        {
            switch (selectorType)
            {
                // The selector objects are created but not stored, so their constructors must hook
                // themselves onto the grid.
                case EDataGridViewXColumnsSelectorType.ContextMenu: new DataGridViewExtensions.DataGridViewXFloatingColumsSelector(dataGrid); break;
                case EDataGridViewXColumnsSelectorType.SearchableSortedList: new DataGridViewExtensions.DataGridViewXSearchableColumsSelector(dataGrid); break;
                // Any new enum value must get a case here, or this call throws.
                default: throw new NotSupportedException("DataGridViewXColumnsSelectorType " + selectorType.ToString());
            }
        }
    }
}
