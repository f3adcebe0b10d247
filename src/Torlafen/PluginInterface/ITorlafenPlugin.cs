namespace Torlafen.PluginInterface
{
    /// <summary>
    /// A plugin library in the client's Plugins folder; PluginServices creates every public type
    /// that implements it, calls Initialize and, at the end, Dispose.
    /// </summary>
    public interface ITorlafenPlugin
    {
        string Name { get; }

        string Description { get; }

        string Version { get; }

        void Initialize();

        void Dispose();
    }
}
