/*
 * A checkbox list of organisational units built on XPTable. RefreshList fills it from the org-unit
 * cache, limited to the given ids, with each row's Tag holding its OrgUnitObj. CheckedOwners reads
 * or sets the checked ids through that object's Index. When checks change, by the user or through
 * the setter, ManualSort sorts by name and moves checked rows to the top. mManualCheck silences
 * the per-cell handler while the setter changes many checks, so sorting runs only once.
 */
using System;
using System.Collections.Generic;
using FentaTo;
using Torlafen.Kernel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using FentaTo.Log;
using Torlafen.DataTypes;
using Torlafen.LangTools;
using Torlafen.DBTools;
using XPTable.Editors;
using XPTable.Events;
using XPTable.Models;


namespace Torlafen.CommonComp
{
   public class OrgUnitList: Table, ILocalizable
   {
      #region Fields & Props

      /// <summary>
      /// True only while the CheckedOwners setter is changing checks.
      /// </summary>
      private bool mManualCheck = false;

      [Description( "" )]
      [Browsable( false )]
      public int SelectedRow
      {
         get
         {
            if ( DesignMode )
               return -1;
            // Returns -1 in the designer, or when zero rows or several rows are selected.
            if ( SelectedItems.Length == 0 || SelectedItems.Length > 1 )
               return -1;
            Row row = SelectedItems[0];
            if ( row == null )
               return -1;
            return row.Index;
         }
      }

      /// <summary> Отмеченные службы </summary>
      [Description( "" )]
      [Browsable( false )]
      public List<int> CheckedOwners
      {
         get
         {
            // Returns null in design mode, not an empty list.
            if ( DesignMode )
               return null;

            List<int> indexes = new List<int>();
            foreach ( Row row in TableModel.Rows )
            {
               OrgUnitObj ucObj = row.Tag as OrgUnitObj;
               if ( row.Cells[0].Checked )
                  indexes.Add( ucObj.Index );
            }
            return indexes;
         }
         set
         {
            if ( DesignMode )
               return;

            // On an empty table the setter does nothing. Rows whose id is not in value are
            // unchecked.
            if ( TableModel.Rows.Count > 0 )
            {
               mManualCheck = true;
               foreach ( Row row in TableModel.Rows )
               {
                  OrgUnitObj ucObj = row.Tag as OrgUnitObj;
                  if ( value.Contains( ucObj.Index ) )
                     row.Cells[0].Checked = true;
                  else
                     row.Cells[0].Checked = false;
               }
               mManualCheck = false;
               ManualSort();
            }
         }
      }

      #endregion

      //-----------------------------------------------------------------------
      #region Public methods

      public OrgUnitList()
         : base()
      {
         InitializeComponent();
         Localize();
      }

      //-----------------------------------------------------------------------
      /// <summary> Перелокализовать </summary>
      public void Localize()
      {
         if ( LC.Localizer != null )
         {
            NoItemsText = LC.Localizer["Common.NoItemsText"];
         }
      }

      /// <summary> Обновить список </summary>
      public void RefreshList( List<int> units )
      {
         // Returns without clearing when the cache is missing, so the old rows remain.
         OrgUnitCache cache = AGS.CacheMgr.GetCache( DataTypes.CardFiles.cfOrgUnits ) as OrgUnitCache;
         if ( cache == null )
            return;

         TableModel.Clear();

         CellStyle checkStyle = new CellStyle();
         foreach ( OrgUnitObj orgObj in cache.Items )
         {
            if ( !units.Contains( orgObj.Index ) )
               continue;
            Row row = new Row();
            Cell checkCell = new Cell( "", false, checkStyle );
            checkCell.Editable = true;
            row.Cells.Add( checkCell );
            Cell cell = new Cell( orgObj.Name, checkStyle );
            cell.Editable = false;
            cell.Data = orgObj.Name;
            row.Cells.Add( cell );
            row.Tag = orgObj;
            TableModel.Rows.Add( row );
         }
         // Sorts by column 1, the name column.
         Sort( 1, System.Windows.Forms.SortOrder.Ascending );
      }

      /// <summary> Очистить список </summary>
      public void ClearList()
      {
         BeginUpdate();
         TableModel.Clear();
         EndUpdate();
      }

      /// <summary> Отметить 'владельцев' шрифтом </summary>
      public void MarkOwners( List<int> owners )
      {
         // Each row's font is replaced: bold if its index is in owners, regular otherwise.
         foreach ( Row row in TableModel.Rows )
         {
            OrgUnitObj ucObj = row.Tag as OrgUnitObj;
            if ( owners.Contains( ucObj.Index ) )
               row.Font = new Font( row.Font, FontStyle.Bold );
            else
               row.Font = new Font( row.Font, FontStyle.Regular );
         }
      }

      #endregion

      //-----------------------------------------------------------------------
      #region Private methods

      private void OnCellCheckedChange( object sender, CellCheckBoxEventArgs e )
      {
         if ( mManualCheck )
            return;
         ManualSort();
      }

      /// <summary> Перемещает отмеченные записи вверх списка </summary>
      private void ManualSort()
      {
         Sort( 1, System.Windows.Forms.SortOrder.Ascending );
         // Walks upward from the bottom, moving each checked row to index 0. Rows above it shift
         // down one place, so k++ cancels the decrement, and i counts the moved rows so the walk
         // stops before them. With A, B and C all checked, the order goes A B C, then C A B, then
         // B C A, then A B C: checked rows keep their name order.
         for ( int i = 0, k = TableModel.Rows.Count - 1; k >= i; k-- )
         {
            Row row = TableModel.Rows[k];
            if ( row.Cells[0].Checked )
            {
               TableModel.Rows.Remove( row );
               TableModel.Rows.Insert( 0, row );
               i++;
               k++;
            }
         }
      }

      #endregion

      //-----------------------------------------------------------------------
      #region Component Designer generated code

      private System.ComponentModel.IContainer components;
      private XPTable.Models.ColumnModel ColumnModelObj;
      private XPTable.Models.TableModel TableModelObj;
      private XPTable.Models.TextColumn textColumn1;
      private System.Windows.Forms.ImageList ImageListWorkers;
      private XPTable.Models.CheckBoxColumn checkBoxColumn1;

      /// <summary>
      /// Disposes the designer container, which owns the image list.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if ( disposing && components != null )
            components.Dispose();
         base.Dispose( disposing );
      }

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         this.ColumnModelObj = new XPTable.Models.ColumnModel();
         this.checkBoxColumn1 = new XPTable.Models.CheckBoxColumn();
         this.textColumn1 = new XPTable.Models.TextColumn();
         this.TableModelObj = new XPTable.Models.TableModel();
         this.ImageListWorkers = new System.Windows.Forms.ImageList( this.components );
         ( (System.ComponentModel.ISupportInitialize)( this ) ).BeginInit();
         this.SuspendLayout();
         //
         // ColumnModelObj
         //
         this.ColumnModelObj.Columns.AddRange( new XPTable.Models.Column[] {
            this.checkBoxColumn1,
            this.textColumn1} );
         //
         // checkBoxColumn1
         //
         this.checkBoxColumn1.Width = 24;
         //
         // textColumn1
         //
         this.textColumn1.Width = 150;
         this.textColumn1.Sortable = true;
         //
         // TableModelObj
         //
         this.TableModelObj.RowHeight = 16;
         //
         // ImageListWorkers
         //
         this.ImageListWorkers.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
         this.ImageListWorkers.ImageSize = new System.Drawing.Size( 16, 16 );
         this.ImageListWorkers.TransparentColor = System.Drawing.Color.Transparent;
         //
         // OrgUnitList
         //
         this.BorderStyle = System.Windows.Forms.BorderStyle.None;
         this.ColumnModel = this.ColumnModelObj;
         this.ForeColor = System.Drawing.Color.Black;
         this.FullRowSelect = true;
         this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
         this.Size = new System.Drawing.Size( 355, 309 );
         this.TableModel = this.TableModelObj;
         this.UnfocusedSelectionBackColor = System.Drawing.SystemColors.Highlight;
         this.UnfocusedSelectionForeColor = System.Drawing.SystemColors.HighlightText;
         this.SortedColumnBackColor = System.Drawing.Color.Transparent;
         this.CellCheckChanged += new XPTable.Events.CellCheckBoxEventHandler( this.OnCellCheckedChange );
         ( (System.ComponentModel.ISupportInitialize)( this ) ).EndInit();
         this.ResumeLayout( false );
      }

      #endregion
   }
}
