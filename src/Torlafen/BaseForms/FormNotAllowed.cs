/*
 * Declares enums for registered form identifiers (stored as ushort) and dictionary form types, one
 * of which has an aliased member.
 */
using System.Windows.Forms;

using DevComponents.DotNetBar;


using FentaTo;

namespace Torlafen.BaseForms
{
  public enum ERegisteredForms : ushort
  {
    FormNoPermission = 9901,
    FormNoPermissionForCo2Report = 9902,
  }

  public enum FormDictType : int
  {
    TachoCompanyCards = 0,
    /// <summary>
    /// Shares value 0 with TachoCompanyCards, so the two names compare equal and ToString may
    /// return either name.
    /// </summary>
    TachoCompanyCard = TachoCompanyCards,
  }

}
