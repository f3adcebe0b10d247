namespace Torlafen.DataTypes
{
    /// <summary>
    /// How the event conditions of a report are combined: all of them, any of them, or summed.
    /// </summary>
    public enum EEventLogic
    {
        Conjunction = 0,
        eelConjunction = Conjunction,
        Alternative = 1,
        eelDisjunction = Alternative,
        Sum = 2,
    }
}
