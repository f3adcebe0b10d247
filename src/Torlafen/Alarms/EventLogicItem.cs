/*
 * Pairs an EEventLogic value with a display name, and ToString returns that name so list controls
 * show it.
 */
namespace Torlafen.Alarms
{
  internal class EventLogicItem
  {
    public EEventLogic EventLogic;
    private string Name;

    public EventLogicItem(EEventLogic eel, string name)
    {
      EventLogic = eel;
      Name = name;
    }

    public override string ToString()
    {
      return Name;
    }
  }
}
