namespace Shared.Communication3
{
    /// <summary>
    /// Activity of a tachograph slot (rest, availability, work, driving as the tachograph codes
    /// them 0-3), plus the states the client shows when no activity is known.
    /// </summary>
    public enum ETachoWorkState
    {
        Rest = 0,
        Ready = 1,
        Work = 2,
        Drive = 3,
        Control = 4,
        WorkStateNotAvaible = 5,
        Undefined = 6,
    }
}
