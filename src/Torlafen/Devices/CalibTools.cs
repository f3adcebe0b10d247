/*
 * Validates a two-column calibration grid of integer inputs and decimal outputs before it is
 * saved. Each column must keep one direction, either rising or falling. The method returns the
 * 1-based number of the first bad row, or -1 when every row passes.
 */
using System;
using System.Windows.Forms;
using Torlafen.DataTypes;
using DevComponents.DotNetBar.Controls;

namespace Torlafen.Devices
{
  public class CalibTools
  {
    public static int CheckAscendDescend(DataGridViewX grid)
    {
      int     cnt  = 0;
      int     prIn = 0;
      bool    sensAsc  = true;
      double  prOut = 0;
      bool    sensAsc2 = true;
      foreach (DataGridViewRow row in grid.Rows)
      {
        // The grid's last row is always skipped because it is the empty row for new entries.
        if (row.Index == grid.Rows.Count - 1) break;

        if (row.Cells[0].Value == null || row.Cells[1].Value == null)
          return row.Index + 1;
          
        CalLinOneRec linRec = new CalLinOneRec();
        linRec.InVal  = Xml.ConvertToMyInt(row.Cells[0].Value.ToString());
        linRec.OutVal = Xml.ConvertToMyDouble(row.Cells[1].Value.ToString());

        if (!linRec.InVal.HasValue || !linRec.OutVal.HasValue)
          return row.Index + 1;

        cnt++;                                                    // Wartości liczone tylko dla nie pustych komórek

        if (cnt > 2)
        {
          // Equal neighbours pass in a rising column but fail in a falling one, because only a
          // strict "greater" is compared.
          if (prIn  > linRec.InVal.Value  ^ sensAsc ) return row.Index + 1;
          if (prOut > linRec.OutVal.Value ^ sensAsc2) return row.Index + 1;
        }
        else
          if (cnt == 2)                                           // Warunek wykonany tylko dla wiersza 2 aby obliczyć wartość rośnie/maleje
          {
            // The direction comes from rows 1 and 2 and is true when the first value is greater.
            // For example, inputs 10, 20, 15 give false here; row 3 then evaluates 20 > 15 XOR
            // false, and 3 is returned.
            sensAsc  = prIn  > linRec.InVal.Value;
            sensAsc2 = prOut > linRec.OutVal.Value;
          }

        prIn  = linRec.InVal.Value;
        prOut = linRec.OutVal.Value;
      }
      return -1;
    }
  }
}
