/*
 * Holds one timestamped sample of fuel, voltage and capacity values in public fields.
 */
using System;

namespace Torlafen.Devices
{
	public class FuelMeasure
	{
		public DateTime Stamp;
		public float Fuel;
		public float Voltage;
		public double LitreCapacity;

		public FuelMeasure()
		{

		}
	}
}
