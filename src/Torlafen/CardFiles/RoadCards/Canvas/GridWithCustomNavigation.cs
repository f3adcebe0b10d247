using System;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.CardFiles.RoadCards.Canvas
{
  /// <summary>
  /// Grid that supports overriding default navigation behavior through keyboard keys input
  /// </summary>
  public class GridWithCustomNavigation : DataGridViewX
  {
    /// <summary>
    /// Moves <see cref="DataGridView.CurrentCell"/> one cell forward
    /// </summary>
    public void SelectNextCell()
    {
      SelectAdjacentCell(1);
    }

    /// <summary>
    /// Moves <see cref="DataGridView.CurrentCell"/> one cell backwards
    /// </summary>
    public void SelectPreviousCell()
    {
      SelectAdjacentCell(-1);
    }

    /// <summary>
    /// Moves one cell in the direction of the offset's sign. The last column is never a forward
    /// target: stepping onto it, or past it, wraps to column 0 of the next row. Stepping back from
    /// column 0 wraps to the second-to-last column of the previous row. No move happens outside the
    /// grid.
    /// </summary>
    private void SelectAdjacentCell(int offset)
    {
      if ( offset == 0 )
      {
        return;
      }

      int direction = Math.Sign(offset);
      // CurrentCell must not be null here, or this line throws.
      int currentColumnIndex = CurrentCell.ColumnIndex;
      int currentRowIndex = CurrentCell.RowIndex;
      int nextTargetColumnPosition = currentColumnIndex + direction;
      int nextTargetColumnIndex;
      int nextTargetRowIndex;
      if ( nextTargetColumnPosition >= ColumnCount || (direction == 1 && nextTargetColumnPosition == ColumnCount - 1) )
      {
        nextTargetColumnIndex = 0;
        nextTargetRowIndex = currentRowIndex + 1;
      }
      else if ( nextTargetColumnPosition < 0 )
      {
        nextTargetColumnIndex = ColumnCount - 2;
        nextTargetRowIndex = currentRowIndex - 1;
      }
      else
      {
        nextTargetColumnIndex = nextTargetColumnPosition;
        nextTargetRowIndex = currentRowIndex;
      }

      if ( nextTargetColumnIndex >= 0 && nextTargetRowIndex >= 0 && nextTargetColumnIndex < ColumnCount && nextTargetRowIndex < RowCount )
      {
        CurrentCell = Rows[nextTargetRowIndex].Cells[nextTargetColumnIndex];
      }
    }

    /// <summary>
    /// Processes cell navigation using keyboard keys
    /// </summary>
    /// <returns>Returns false for arrow keys to ignore default navigation behavior and handle event in-place</returns>
    protected override bool ProcessDataGridViewKey(KeyEventArgs e)
    {
      // Up and Down step TimeSpan cells by one minute. Left and Right do nothing, so they no
      // longer move between cells.
      switch ( e.KeyData & Keys.KeyCode )
      {
        case Keys.Up:
          IncrementValueForTimeSpanCell();
          break;

        case Keys.Down:
          DecrementValueForTimeSpanCell();
          break;

        case Keys.Left:
          break;

        case Keys.Right:
          break;

        default:
          return base.ProcessDataGridViewKey(e);
      }

      e.Handled = true;
      e.SuppressKeyPress = true;
      // Returning false after marking the key handled stops the grid's built-in arrow navigation.
      return false;
    }

    private void IncrementValueForTimeSpanCell()
    {
      if ( CurrentCell != null && CurrentCell.ValueType == typeof(TimeSpan) && CurrentCell.Value is TimeSpan )
      {
        // The cast relies on the check above. A cell with a TimeSpan type but no value is
        // skipped.
        var value = (TimeSpan) CurrentCell.Value;
        CurrentCell.Value = value.Add(TimeSpan.FromMinutes(1));
        // The edit is ended and restarted so the editing control shows the new value, with its
        // text selected.
        EndEdit();
        BeginEdit(true);
      }
    }

    private void DecrementValueForTimeSpanCell()
    {
      if (CurrentCell != null && CurrentCell.ValueType == typeof(TimeSpan) && CurrentCell.Value is TimeSpan)
      {
        var value = (TimeSpan) CurrentCell.Value;
        // Values under one minute are left alone, so decrementing never goes below zero.
        if (value.TotalMinutes >= 1 )
        {
          CurrentCell.Value = value.Add( TimeSpan.FromMinutes( -1 ) );
          EndEdit();
          BeginEdit(true);
        }
      }
    }

    /// <summary>
    /// Left empty so that row selection is never applied.
    /// </summary>
    protected override void SetSelectedRowCore(int rowIndex, bool selected)
    {
    }
  }
}
