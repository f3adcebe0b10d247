namespace Torlafen.Status
{
    /// <summary>
    /// Column indexes of the status table, in the order StatusContentTableManager.CreateColumns adds them.
    /// </summary>
    public enum StatusTableColumnIndices
    {
        State = 0,
        SentGeo,
        eToll,
        NetworkType,
        VehicleName,
        OrgUnit,
        LastMeasureTime,
        Position,
        Ignition,
        Speed,
        EngineSpeed,
        FuelLevel,
        Events,
        Rfid,
        Voltage,
        SatellitesAmount,
        GsmLevel,
        Counter,
        Temperature,
        TachoStateSlot1,
        TachoIdCardSlot1,
        TachoDriveDayTimeSlot1,
        TachoWorkDayTimeSlot1,
        TachoReadyDayTimeSlot1,
        TachoRestDayTimeSlot1,
    }
}
