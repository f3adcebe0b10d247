/*
 * Holds one shared, read-only instance of each module descriptor.
 */
namespace Torlafen.CardFiles
{
	public static class MInf
	{
		public static readonly ModuleInfo ModInfo = new ModuleInfo();
		public static readonly ModuleRoadCardInfo ModRoadCardInfo = new ModuleRoadCardInfo();
	}
}
