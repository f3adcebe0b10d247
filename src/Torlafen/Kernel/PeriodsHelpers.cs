namespace Torlafen.Kernel
{
    /// <summary>
    /// Enumerator of month on year.
    /// </summary>
    public enum Month
    {
        /// <summary>
        /// Members start at 1 so that a cast matches DateTime.Month directly, for example
        /// (Month)date.Month.
        /// </summary>
        January = 1,
        February = 2,
        March = 3,
        April = 4,
        May = 5,
        June = 6,
        July = 7,
        August = 8,
        September = 9,
        October = 10,
        November = 11,
        December = 12,
    }

    /// <summary>
    /// Quarters enumerator.
    /// </summary>
    public enum Quarter
    {
        /// <summary>
        /// Quarters start at 1; the quarter of a month m is (m + 2) / 3, so month 5 gives 7 / 3 =
        /// 2, the Second quarter.
        /// </summary>
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4
    }
}
