/*
 * Enums for the Privibex planner: column indices in imported rows, the outcome of importing a
 * record, and the action, goods category and address check recorded for an entry.
 */
using System;
using Torlafen.DBTools;
using Torlafen.Maps;

namespace Torlafen.RoutePlanning.Privibex
{
  #region ENUMS
  /// <summary>
  /// No member has index 1, so the values jump from 0 to 2.
  /// </summary>
  public enum PrivibexFilleCol
  {
    NumberZIO = 0,
    PlaceZSEE = 2,
    Phone = 3,
    PostCode = 4,
    City = 5,
    Street = 6,
    StreetNumber = 7,
    FlatNumber = 8,
    AddrAnnotation = 9,
    CreatDate = 10,
    ReceiptDate = 11,
    OperatorRole = 12,
    OrderAnnotation = 13
  }

  /// <summary>
  /// Failures combine bitwise; for example, DataFail | NoOrder is 5, and Ok (0) means no flag is
  /// set.
  /// </summary>
  [Flags]
  public enum ImportRecordStatus
  {
    Ok = 0,
    DataFail = 1,
    AddressFail = 2,
    NoOrder = 4
  }
  

  public enum EPrivibexAction
  {
    Empty = 0,
    Received = 1,
    Absence = 2,
    OtherTerm = 3,
    NoStuff = 4,
    Omitted = 5,
    ByList = 6
  }

  public enum EPrivibexCategory
  {
    /// <summary>
    /// The value -1 marks an unknown category, below the first real member.
    /// </summary>
    Unknow = -1,
    BigAgd = 0,
    SamllAgd = 1,
    It = 2,
    Rtv = 3,
    Light = 4,
    Other = 5
  }

  public enum EAddressStat
  { 
    Unknow = -1,
    Ok = 0,
    Warning = 1,
    Error = 2
  }
  #endregion
}
