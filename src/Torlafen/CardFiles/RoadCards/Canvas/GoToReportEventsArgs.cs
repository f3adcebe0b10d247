/*
 * Event data holding an IdMO value, a Start–Stop time range and a Symbol string, all set by the
 * constructor and writable afterwards.
 */
using System;

namespace Torlafen.CardFiles.RoadCards.Canvas
{
  public class GoToReportEventsArgs : EventArgs
  {
    public GoToReportEventsArgs(int idmo, DateTime start, DateTime stop, string symbol)
    {
      IdMO = idmo;
      Start = start;
      Stop = stop;
      Symbol = symbol;
    }

    public int IdMO { get; set; }

    public DateTime Start { get; set; }

    public DateTime Stop { get; set; }

    public string Symbol { get; set; }
  }
}
