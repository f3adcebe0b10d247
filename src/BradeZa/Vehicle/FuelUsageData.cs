/*
 * Holds one vehicle's fuel figures: level at start and stop, usage, tank and loss amounts with
 * their counts. The setters are internal, so only this assembly fills it.
 */
namespace BradeZa.Vehicle
{
    public class FuelUsageData
    {
        public int VehicleId { get; internal set; }

        public int ParameterId { get; internal set; }

        public int OwnerId { get; internal set; }

        public float FuelLevelStart { get; internal set; }

        public float FuelLevelStop { get; internal set; }

        public float FuelUsage { get; internal set; }

        public float FuelTank { get; internal set; }

        public int FuelTankCount { get; internal set; }

        public float FuelLoss { get; internal set; }

        public int FuelLossCount { get; internal set; }
    }
}
