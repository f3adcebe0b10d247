/*
 * Fixes the fuel event type to FuelTank, which gives refill wording.
 */
namespace Torlafen.Analisys
{
	class FuelTankEvent:FuelEvent
	{
		public FuelTankEvent() : base(EventType.FuelTank) { }

	}
}
