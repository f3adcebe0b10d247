/*
 * Grid cell that keeps a string value and edits it through a SearchableList filled from the owning
 * CostSelectionColumn's CostNumbers. InitializeEditingControl loads that list and stores the pixel
 * width of its longest entry. PositionEditingPanel then uses that width to enlarge the editing
 * area, moves the grid's editing panel onto the grid's grandparent and clips it with a region.
 * DetachEditingControl returns the panel to the grid and clears the region.
 */
using Torlafen.CardFiles.RoadCards.Controls;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Torlafen.CardFiles.RoadCards.Canvas
{
  public class CostSelectionCell : DataGridViewTextBoxCell
  {
    /// <summary>
    /// Pixel width of the longest cost entry, or 0 when the set is empty. PositionEditingPanel
    /// reads whatever the last InitializeEditingControl stored here.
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
      control.SearchableCollection = (OwningColumn as CostSelectionColumn).CostNumbers;
      if ( control.SearchableCollection.Any() )
      {
        control.IsLoading = false;
        // Picks the entry with the most characters and measures it in the grid font; of "7" and
        // "120", "120" is measured.
        longestCostNumberWidth = TextRenderer.MeasureText(control.SearchableCollection.OrderByDescending(x => x.Length).First(), DataGridView.Font).Width;
      }
      else
      {
        longestCostNumberWidth = 0;
      }

      if (base.Value == null)
      {
        // A null value shows as the empty string from DefaultNewRowValue.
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
      // The panel is moved onto the grid's grandparent below, so the cell position is shifted by
      // the grid parent's location. A cell at (40,20) in a parent at (10,100) lands at (50,120).
      var panelParentLocation = DataGridView.Parent.Location;
      var locationFix = new Point(cellBounds.Location.X + panelParentLocation.X, cellBounds.Location.Y + panelParentLocation.Y);
      // The area is at least as wide as the longest entry and six cell heights tall: a 100x20 cell
      // with a 130-pixel entry gives 130x120.
      cellBounds = new Rectangle(locationFix, new Size(Math.Max(cellBounds.Width, longestCostNumberWidth), cellBounds.Height * 6));
      cellClip = new Rectangle(locationFix, new Size(Math.Max(cellBounds.Width, longestCostNumberWidth), cellBounds.Height * 6));
      var panel = GetEditingPanel();
      if ( panel != null )
      {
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

    /// <summary>
    /// Returns the first Panel among the grid's child controls, or null. Once PositionEditingPanel
    /// has given the panel another parent, it is no longer found here.
    /// </summary>
    protected Control GetEditingPanel()
    {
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
      // Covers the whole editing area from (0,0) but cuts out the part right of the cell over its
      // first Size.Height-1 rows, leaving the cell-wide top and the full width below. For a 100x20
      // cell in a 130x120 area, the cut is (100,0,30,19).
      var bigControlRegion = new Region(new Rectangle(new Point(), fullControlBounds.Size));
      var tbBounds = new Rectangle(Size.Width, 0, fullControlBounds.Width - Size.Width, Size.Height - 1);
      bigControlRegion.Exclude(tbBounds);

      return bigControlRegion;
    }
  }
}
