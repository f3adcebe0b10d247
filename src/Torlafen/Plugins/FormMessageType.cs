namespace Torlafen.Plugins
{
    /// <summary>
    /// What a report table asks of the form it sends a FormMessageArgs to (passed as its Index).
    /// </summary>
    public enum FormMessageType : int
    {
        Open = 0,
    }
}
