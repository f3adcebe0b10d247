namespace Torlafen.DataTypes
{
    /// <summary>
    /// Relation of an object (vehicle, org. unit) to an alarm definition (tinyint in AlarmObjects).
    /// Callers from several versions spell the same values differently; 0xff is "no relation".
    /// </summary>
    public enum EAlarmRelation : byte
    {
        Allow = 0,
        Include = Allow,
        OnlyThis = Allow,
        Vehicle = Allow,
        Inhibit = 1,
        Deny = Inhibit,
        DoNotUse = Inhibit,
        Inhibit_down = 2,
        OnlyThisWithChildren = Inhibit_down,
        Group = Inhibit_down,
        All = 3,
        ForAll = All,
        NoRelation = 0xff,
        NoObject = NoRelation,
        Inherit = NoRelation
    }
}
