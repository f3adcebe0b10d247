namespace Torlafen.TrackAreas
{
	/// <summary>
	/// Shared instance of the areas (geofence) module, built when the class is first used; the
	/// constructor calls the localizer at that point.
	/// </summary>
	public static class MInf
	{
		public static readonly ModuleInfo ModInfo = new ModuleInfo();
	}
}
