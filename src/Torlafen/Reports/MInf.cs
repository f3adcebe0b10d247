/*
 * Holds two shared, read-only module descriptors, a ModuleInfo and a StatisticsModuleInfo, each
 * built once when this class is first used.
 */
using System.Resources;
using Torlafen.Plugins;


namespace Torlafen.Reports
{
    /// <summary>
    /// Информация о модулях
    /// </summary>
    public static class MInf
    {
        public static readonly ModuleInfo ModInfo = new ModuleInfo();
        public static readonly StatisticsModuleInfo StatsModInfo = new StatisticsModuleInfo();
    }
}
