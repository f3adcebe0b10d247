using Torlafen.DataTypes;

namespace Torlafen.Reports
{
    /// <summary>
    /// Events of the tracking data as the zone reports query them (EventConditions.idAggregateValue).
    /// </summary>
    public static class Event
    {
        public enum Kind
        {
            /// <summary>Moving of the vehicle: ROK_OO counts the stretches between these events as stops.</summary>
            POP_INJIDLE = EAggregateValues.Moving,
            /// <summary>A stay in an area (its EventsAreas row).</summary>
            INSERVICEINROUTE = EAggregateValues.IN_AREA
        }
    }
}
