/*
 * Cell type matching CostSelectionCell, except that it reads its cost list from a
 * CostSelectionComboColumn and shifts the editing area by the grid's own location rather than by
 * its parent's. The SearchableList editor gets its list and the width of the longest entry at
 * initialization. Positioning then widens the editor to that width, makes it six rows tall, lifts
 * the grid's panel onto the grid's grandparent and clips it. Detaching puts the panel back with no
 * clipping.
 */
using Torlafen.CardFiles.RoadCards.Controls;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Torlafen.CardFiles.RoadCards.Canvas
{
  public class CostSelectionComboCell : DataGridViewTextBoxCell
  {
    /// <summary>
    /// Set on each InitializeEditingControl, with 0 for an empty list, and read when the editing
    /// panel is positioned.
    /// </summary>
    protected int longestCostNumberWidth;

    public override Type EditType
    {
      get { return typeof(SearchableList); }
    }

    public override Type FormattedValueType
    {
      get { return typeof(string); }
    }

    public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
    {
      base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

      var control = DataGridView.EditingControl as SearchableList;
      control.CellSize = this.Size;
      control.SearchableCollection = (OwningColumn as CostSelectionComboColumn).CostNumbers;
      if ( control.SearchableCollection.Any() )
      {
        control.IsLoading = false;
        // Chooses the entry by character count, then measures it in pixels with the grid's font.
        longestCostNumberWidth = TextRenderer.MeasureText(control.SearchableCollection.OrderByDescending(x => x.Length).First(), DataGridView.Font).Width;
      }
      else
      {
        longestCostNumberWidth = 0;
      }

      if ( base.Value == null )
      {
        control.Text = DefaultNewRowValue.ToString();
      }
      else
      {
        control.Text = Value.ToString();
      }
    }

    public override Type ValueType
    {
      get
      {
        return typeof(string);
      }
    }

    public override object DefaultNewRowValue
    {
      get
      {
        return string.Empty;
      }
    }

    public override Rectangle PositionEditingPanel(Rectangle cellBounds
      , Rectangle cellClip
      , DataGridViewCellStyle cellStyle
      , bool singleVerticalBorderAdded
      , bool singleHorizontalBorderAdded
      , bool isFirstDisplayedColumn
      , bool isFirstDisplayedRow)
    {
      // Shifted by the grid's own location: a cell at (40,20) in a grid at (10,100) becomes
      // (50,120).
      var locationFix = new Point(cellBounds.Location.X + DataGridView.Location.X, cellBounds.Location.Y + DataGridView.Location.Y);
      cellBounds = new Rectangle(locationFix, new Size(Math.Max(cellBounds.Width, longestCostNumberWidth), cellBounds.Height * 6));
      cellClip = new Rectangle(locationFix, new Size(Math.Max(cellBounds.Width, longestCostNumberWidth), cellBounds.Height*6));
      var panel = GetEditingPanel();
      if ( panel != null )
      {
        // The panel is placed on the grid's grandparent and brought to the front, so the tall list
        // can reach beyond the grid.
        panel.Parent = DataGridView.Parent.Parent;
        panel.Region = GetRegionForEditingControl(cellBounds);
        panel.BringToFront();
      }

      return base.PositionEditingPanel(cellBounds, cellClip, cellStyle, singleVerticalBorderAdded, singleHorizontalBorderAdded, isFirstDisplayedColumn, isFirstDisplayedRow);
    }

    public override void DetachEditingControl()
    {
      if ( DataGridView.EditingControl != null )
      {
        // The panel holding the control, wherever PositionEditingPanel moved it. Mono has no
        // editing panel: its control sits in the grid itself, which must not be reparented.
        var panel = DataGridView.EditingControl.Parent as Panel;
        if ( panel != null )
        {
          panel.Parent = DataGridView;
          panel.Region = null;
        }
      }

      base.DetachEditingControl();
    }

    protected Control GetEditingPanel()
    {
      // Returns the first Panel child of the grid, or null once that panel has been given another
      // parent.
      for (int i = 0; i < DataGridView.Controls.Count; i++)
      {
        if ( DataGridView.Controls[i] is Panel )
        {
          return DataGridView.Controls[i];
        }
      }

      return null;
    }

    protected Region GetRegionForEditingControl(Rectangle fullControlBounds)
    {
      var bigControlRegion = new Region(new Rectangle(new Point(), fullControlBounds.Size));
      // Cut-out beside the cell's top row. For a 100x20 cell and a 130x120 area it is
      // (100,0,30,19), which hides that corner of the panel.
      var tbBounds = new Rectangle(Size.Width, 0, fullControlBounds.Width - Size.Width, Size.Height - 1);
      bigControlRegion.Exclude(tbBounds);

      return bigControlRegion;
    }
  }
}
