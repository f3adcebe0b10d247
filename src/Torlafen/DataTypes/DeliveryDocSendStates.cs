namespace Torlafen.DataTypes
{
    /// <summary>
    /// Send states of a delivery document (DeliveryDocuments.idSendState). 0 is no state: it is
    /// saved as NULL.
    /// </summary>
    public enum DeliveryDocSendStates
    {
        New = 1,
        Realization = New,
        // The Quarira planner lists new orders by the days ahead (future periods, dates up to the
        // period's end).
        Preparing = New,
        Waiting = 2,
        AwaitingSend = Waiting,
        Prepared = Waiting,
        Scheduled = 3,
        Delivered = 4,
        // Spellings of 037's Quarira planner: not sent yet (awaiting send) and really sent (delivered).
        NeOtvazhen = Waiting,
        RealOtvazka = Delivered,
        Skasowane = 5,
        dssTransformed = 6,
    }
}
