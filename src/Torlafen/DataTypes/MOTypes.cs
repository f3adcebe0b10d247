/*
 * Numbers measure object kinds. The value 2 has no name, and optAll and Vehicle share the value 1.
 */
namespace Torlafen.DataTypes
{
    /// <summary>
    /// Measure object kinds.
    /// </summary>
    public enum MOTypes
    {
        None = 0,
        Undefined = None,
        kUnspecified = None,
        mtUndefined = None,
        UNKNOWN = None,
        NONE = None,
        optAll = 1,
        Both = optAll,
        All = optAll,
        Any = optAll,
        /// <summary>
        /// Vehicle is the same value as optAll, so a test for All also matches every Vehicle alias.
        /// </summary>
        Vehicle = 1,
        OrdinaryCars = Vehicle,
        MO_VEHICLE = Vehicle,
        MOVehicle = Vehicle,
        moVehicle = Vehicle,
        otVehicle = Vehicle,
        Vehicles = Vehicle,
        CARS = Vehicle,
        CAR = Vehicle,
        MOT_STATMOVABLE = 3,
        Personal = 4,
    }
}
