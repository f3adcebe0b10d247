/*
 * Describes one series by number, start time and measure object id and name, with route rows keyed
 * by an integer id, and formats itself for display.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using System.Data;

namespace Torlafen.UserReports {
  public class SeriesItem {
    public Int32 Series;
    public DateTime StartTime;
    public Int32 IDMO;
    public string MOName;
    public IDictionary<Int32, DataRow> RoutesData = new Dictionary<Int32, DataRow>();

    public SeriesItem(Int32 id, DateTime startTime, Int32 idMO, String moName) {
      Series = id;
      StartTime = startTime;
      IDMO = idMO;
      MOName = moName;
    }

    public override string ToString() {
      // ToLocalTime treats a start time of Unspecified kind as UTC; the text is the number, a dot,
      // three spaces and the date as yyyy-MM-dd.
      return String.Format("{0}.   {1}", Series, StartTime.ToLocalTime().ToString("yyyy-MM-dd") );
    }
  }
}
