/*
 * Numbers period lengths 0 to 3; each lowercase name has a capitalised alias of equal value.
 */
namespace Torlafen.DataTypes
{
    /// <summary>
    /// Period lengths.
    /// </summary>
    public enum EPeriodType
    {
        daily = 0,
        Day = daily,
        monthly = 1,
        Month = monthly,
        weekly = 2,
        Week = weekly,
        yearly = 3,
        Year = yearly,
    }
}
