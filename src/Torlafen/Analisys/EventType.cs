namespace Torlafen.Analisys
{
	/// <summary>
	/// Vrsta dogodka km stevca
	/// </summary>
	enum EventType
	{
		/// <summary>
		/// Unknown is negative so it never collides with a real event kind.
		/// </summary>
		Unknown = -1,
		Route = 0,
		Stop = 1,
		FuelTank = 2,
		FuelLost = 3,
		AreaEnter = 4,
		AreaLeave = 5,
		Alarm = 6,
		Event = 7
	}
}
