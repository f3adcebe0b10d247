namespace Torlafen.Tacho
{
    /// <summary>
    /// Download state of a tachograph (TachoVehicleStatus.status) or a driver card
    /// (TachoDriverStatus.status) as stored in the database; addTachoVehicle starts at 0.
    /// </summary>
    public enum TachoStatus : int
    {
        Waiting = 0,
        Downloading = 1,
        Downloaded = 2,
        Error = 3,
    }
}
