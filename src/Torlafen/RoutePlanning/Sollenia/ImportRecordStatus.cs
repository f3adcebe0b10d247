/*
 * Outcome codes for importing one Sollenia record. Unlike the Privibex enum of the same name,
 * these are sequential values, not flags.
 */
using System.Windows.Forms;

using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Maps;

namespace Torlafen.RoutePlanning.Sollenia
{
  #region ENUMS
  internal enum ImportRecordStatus
  {
    Ok,
    SellerNotFound,
    NoVehicle,
    NoSellerAddress,
    AddressFail,
    NoDay,
    IDDuplicated,
    Other
  }
  #endregion
}
