namespace Torlafen.CardFiles.ETollBalance
{
    /// <summary>
    /// A worker offered as an alert receiver: Visible is cleared while the worker already receives
    /// the current alert.
    /// </summary>
    public class WorkerListItem
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public string EMail { get; set; }
        public string PhoneNumber { get; set; }
        public bool HasPushConfigured { get; set; }
        public bool Visible { get; set; } = true;
    }
}
