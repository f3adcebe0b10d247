/*
 * Holds one tachograph work-state interval for a card and vehicle, and renders it as a
 * semicolon-separated line with its duration.
 */
using System;
using System.Text;
using Shared.Communication3;

namespace Torlafen.Service.Tacho
{
  internal class TachoDriverActivity
  {
    public static readonly string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
    private DateTime _dateFrom;
    private DateTime? _dateTo;

    public ETachoWorkState State { get; set; }

    /// <summary>
    /// The setter stores the value as given, and the getter converts it with ToLocalTime, so a
    /// value whose Kind is Utc or Unspecified reads back shifted.
    /// </summary>
    public DateTime DateFrom { get { return _dateFrom.ToLocalTime(); } set { _dateFrom = value; } }

    public DateTime? DateTo
    {
      get { return !_dateTo.HasValue ? (DateTime?)null : _dateTo.Value.ToLocalTime(); }
      set { _dateTo = value; }
    }
    /// <summary>
    /// Null while the interval is open. For example, 08:00 to 09:30 gives 01:30:00.
    /// </summary>
    public TimeSpan? PendingTime { get { return !DateTo.HasValue ? (TimeSpan?)null : DateTo.Value - DateFrom; } }

    public int IdMo { get; set; }

    public string CardNumber { get; set; }

    public string ToCSVString()
    {
      StringBuilder sb = new StringBuilder(); 
      sb.Append(DateFrom.ToString(DateTimeFormat));
      sb.Append(";");
      sb.Append(DateTo.HasValue ? DateTo.Value.ToString(DateTimeFormat): "");
      sb.Append(";");
      // An open interval leaves the end and duration fields empty but keeps every separator, so
      // each line always has six fields.
      sb.Append(PendingTime.HasValue ? PendingTime.Value.ToString() : "");
      sb.Append(";");
      sb.Append(IdMo);
      sb.Append(";");
      sb.Append(CardNumber);
      sb.Append(";");
      sb.Append(State);
      return sb.ToString();
    }
  }
}
