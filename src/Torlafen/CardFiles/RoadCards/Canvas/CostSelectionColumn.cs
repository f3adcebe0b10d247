/*
 * Grid column whose CostSelectionCells all take their pick list from one shared cost set, empty at
 * first.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Torlafen.CardFiles.RoadCards.Canvas
{
  public class CostSelectionColumn : DataGridViewColumn
  {
    public HashSet<string> CostNumbers { get; set; }

    public CostSelectionColumn()
    {
      CostNumbers = new HashSet<string>();
      CellTemplate = new CostSelectionCell();
    }
  }
}
