using System;

namespace BradeZa.Vehicle
{
    /// <summary>
    /// One recorded position of a vehicle: when, where, and the speed if the device sent one.
    /// </summary>
    public class VehiclePositionPoint
    {
        public DateTime Time { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public float? Speed { get; set; }
    }
}
