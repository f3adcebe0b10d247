namespace Torlafen.CardFiles.Workers.WorkerAPI
{
    /// <summary>
    /// The worker's mobile-app session as the web API reports it (NotCreated, Created, Registered);
    /// Unknown while it is being fetched, Error when the call failed, NoAccess when the user may
    /// not see it.
    /// </summary>
    public enum WorkerState
    {
        Unknown,
        NotCreated,
        Created,
        Registered,
        Error,
        NoAccess
    }
}
