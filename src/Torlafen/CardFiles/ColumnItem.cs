/*
 * Pairs a column index, which stays -1 until set, with its header text; ToString returns only the
 * header text.
 */
namespace Torlafen.CardFiles
{
  public class ColumnItem
  {
    public int ColumnIndex = -1;
    public string ColumnHeaderText = "";

    public ColumnItem() { }
    public ColumnItem(int idx, string name)
    {
      ColumnIndex = idx;
      ColumnHeaderText = name;
    }

    public override string ToString()
    {
      return ColumnHeaderText;
    }
  }
}
