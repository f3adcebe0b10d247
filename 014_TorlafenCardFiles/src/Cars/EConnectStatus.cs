namespace Torlafen.CardFiles.Cars
{
    /// <summary>
    /// Outcome of matching cars for a connection: none, exactly one, or more than one.
    /// </summary>
    public enum EConnectStatus
    {
        NoCars,
        OkOneCar,
        ToManyCars
    }
}
