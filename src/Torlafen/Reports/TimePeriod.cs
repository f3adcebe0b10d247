/*
 * Holds a start and stop time, optionally tagged with a vehicle id, and splits the span into whole
 * local calendar days given back in UTC.
 */
using System;
using System.Collections.Generic;

using Torlafen.LangTools;
using Torlafen.Kernel;


namespace Torlafen.Reports
{
  /// <summary>
  /// Внутри - под одним днем
  /// </summary>
  internal class TimePeriod
  {
    /// <summary>
    /// Filled on the first call to SplitByDays and returned unchanged on every later call.
    /// </summary>
    List<TimePeriod> Days;

    public DateTime Start { get; private set; }
    public DateTime Stop { get; private set; }
    public int IdVehicle { get; set; }
    public TimePeriod(DateTime start, DateTime  stop)
    {
      this.Start = start;
      this.Stop = stop;
    }
    public TimePeriod(DateTime start, DateTime stop, int idVehicle)
    {
      this.Start = start;
      this.Stop = stop;
      this.IdVehicle = idVehicle;
    }

    /// <summary>
    /// разделить по дням и вернуть
    /// </summary>
    /// <returns></returns>
    public List<TimePeriod> SplitByDays() {
      if (Days != null)
        return Days;

      Days = new List<TimePeriod>();
      // The first day starts at local midnight even when Start falls mid-day, so 15:00 one day to
      // 09:00 two days later gives three days.
      DateTime tmpStart = Start.ToLocalTime().Date;
      DateTime tmpStop = Stop.ToLocalTime();

      while (tmpStart < tmpStop)
      {
        DateTime tmpEnd = DateUtilities.GetEndOfDay(tmpStart);
        Days.Add(new TimePeriod(tmpStart.ToUniversalTime(), tmpEnd.ToUniversalTime()));

        tmpStart = tmpStart.AddDays(1);
      }

      return Days;
    }
  }
}
