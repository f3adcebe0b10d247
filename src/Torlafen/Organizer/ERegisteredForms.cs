namespace Torlafen.Organizer {
  /// <summary> Forms supplants - in base forms range 5500 - 5599 </summary>
  public enum ERegisteredForms : ushort {
    /// <summary>
    /// Registered form ids must stay within the 5500 to 5599 range given above.
    /// </summary>
    FormNewShift = 5501,
    FormCalendar = 5502,
  } //ERegisteredForms

} //Torlafen.Organizer
