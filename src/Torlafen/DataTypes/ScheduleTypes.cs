namespace Torlafen.DataTypes
{
    /// <summary>
    /// Schedule kinds.
    /// </summary>
    public enum ScheduleTypes
    {
        ScheduleWork = 1
    }
}
