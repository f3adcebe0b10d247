namespace Torlafen.CardFiles.Cars
{
    /// <summary>
    /// Outcome of matching cars for a connection: none, exactly one, or more than one.
    /// </summary>
    public enum EConnectStatus
    {
        NoCars,
        OkOneCar,
        ToManyCars,
        // Other spelling the import wizard uses for a row that matched no vehicle.
        None = NoCars
    }
}
