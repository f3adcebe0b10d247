namespace Torlafen.DataTypes
{
    /// <summary>
    /// Groups of alarm types, as AlarmTypes.typeGroup holds them: the alarm module's type lists
    /// and group icons are indexed by these numbers (1 standard, 2 analog, 3 binary, 4 complex).
    /// </summary>
    public enum ETypeGroup
    {
        NoGroup = 0,
        NONE = NoGroup,
        Standard = 1,
        STANDARD = Standard,
        STD = Standard,
        ANALOG = 2,
        Analog = ANALOG,
        AnalogAlarm = ANALOG,
        Binary = 3,
        BinaryAlarm = Binary,
        BITS = Binary,
        COMPLEX = 4,
        Complex = COMPLEX,
        CMPLX = COMPLEX,
        DISCRETE = Binary,
        Temporary = 6,
    }
}
