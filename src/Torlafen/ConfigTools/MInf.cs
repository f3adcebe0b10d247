/*
 * Holds the one shared ModuleInfo instance for this module, created once.
 */
namespace Torlafen.ConfigTools
{
    static public class MInf
    {
        static public readonly ModuleInfo ModInfo = new ModuleInfo();
    }
}
