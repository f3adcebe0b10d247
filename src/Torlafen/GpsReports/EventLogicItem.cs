using Torlafen.DataTypes;

namespace Torlafen.GpsReports
{
    /// <summary>
    /// Pairs an event-logic value with its display text for the logic combo box (as the one of
    /// Torlafen.Alarms, over the EEventLogic of Torlafen.DataTypes that the report parameters hold).
    /// </summary>
    internal class EventLogicItem
    {
        public EEventLogic EventLogic;
        private string Name;

        public EventLogicItem(EEventLogic eel, string name)
        {
            EventLogic = eel;
            Name = name;
        }

        /// <summary>
        /// List controls show the name, not the enum value.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
