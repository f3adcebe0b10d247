/*
 * Part of the vehicle card form that opens the searchable column selector for its grid, orders
 * rows during grid sorts and frees designer components on disposal. For each pair of rows being
 * sorted, the grid asks for an ordering, which comes from the vehicle objects stored in the rows'
 * Tag.
 */
using System;
using System.Drawing.Imaging;
using System.Security.Cryptography;
using System.Windows.Forms;
using Torlafen.BaseForms;
using Torlafen.CardFiles.Cars;
using Torlafen.CommonComp.DataGridViewExtensions;
using Torlafen.Devices;
using Torlafen.LangTools;
using Torlafen.Maps;
using Torlafen.Plugins;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Torlafen.CardFiles
{
   public partial class FCardCars : CFBaseForm, ILocalizable, IFormPlugin, IFormInitialize
   {
      #region События

      private void ShowColumnsSelector()
      {
         DataGridViewXSearchableColumsSelector.ShowColumnSelectionForm(Grid);
      }

      private void Grid_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
      {
         // Columns with no ColumnID tag keep the grid's built-in comparison.
         if (e.Column.Tag == null)
            return;

         ColumnID columnID = (ColumnID)e.Column.Tag;
         // Custom ordering applies only when VehicleComparer declines the default comparer for
         // this column.
         if (VehicleComparer.UseDefaultComparer(columnID) == false)
         {
            BaseVehicleEx veh1 = (BaseVehicleEx)Grid.Rows[e.RowIndex1].Tag;
            BaseVehicleEx veh2 = (BaseVehicleEx)Grid.Rows[e.RowIndex2].Tag;
            e.SortResult = VehicleComparer.Compare(columnID, veh1, veh2);
            // Handled makes the grid use SortResult instead of its own comparison.
            e.Handled = true;
         }
      }

      #endregion // события
      #region IDisposable Members
      #region Dispose(bool disposing)
      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         // Base disposal runs even when there is no components container.
         base.Dispose(disposing);
      }
      #endregion // Dispose
      #endregion // IDisposable Members
   }
}
