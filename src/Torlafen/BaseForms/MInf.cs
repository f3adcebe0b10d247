using Torlafen.Plugins;

namespace Torlafen.BaseForms
{
    /// <summary>
    /// Holds the single ModuleInfo instance of the base forms; the main form always registers it.
    /// </summary>
    public static class MInf
    {
        public static readonly ModuleInfo ModInfo = new ModuleInfo();
    }
}
