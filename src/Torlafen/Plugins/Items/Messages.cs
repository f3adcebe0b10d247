namespace Torlafen.Plugins.Items
{
    /// <summary>
    /// Message groups of form messages: the high word of FormMessageArgs.GetId, the module whose
    /// forms take the message (the ERegisteredModules value the main form routes by).
    /// </summary>
    public enum Messages : ushort
    {
        Devices = 6600,
    }
}
