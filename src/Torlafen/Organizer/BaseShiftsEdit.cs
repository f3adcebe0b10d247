/*
 * Save reports success by always returning true, with no database work and no change to shift
 * data.
 */
namespace Torlafen.Organizer
{
  using Torlafen.DataTypes;
  using Torlafen.DBTools;
  using Torlafen.Kernel;
  using Torlafen.LangTools;
  using System.Data.SqlClient;
  using System.Windows.Forms;
  using FentaTo.Log;

  public class BaseShiftsEdit : BaseShifts
  {
    public bool Save()
    {
      return true;
    }
  }
}
