/*
 * Grid column whose CostSelectionComboCells all draw their pick list from its one CostNumbers set,
 * empty at first.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Torlafen.CardFiles.RoadCards.Canvas
{
  public class CostSelectionComboColumn : DataGridViewColumn
  {
    public HashSet<string> CostNumbers { get; set; }

    public CostSelectionComboColumn()
    {
      CostNumbers = new HashSet<string>();
      CellTemplate = new CostSelectionComboCell();
    }
  }
}
