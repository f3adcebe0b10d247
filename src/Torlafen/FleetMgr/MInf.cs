/*
 * Exposes one shared ModuleInfo instance, created when this class is first initialized.
 */
using Torlafen.Plugins;

namespace Torlafen.FleetMgr
{
    public static class MInf
    {
        public static readonly ModuleInfo ModInfo = new ModuleInfo();
    }
}
