/*
 * Fixes the fuel event type to FuelLost, which gives loss wording.
 */
namespace Torlafen.Analisys
{
    class FuelLostEvent:FuelEvent
    {
		public FuelLostEvent() : base(EventType.FuelLost) { }

	}
}
