using System;
using System.Drawing;

namespace Torlafen.MapControl
{
    /// <summary>
    /// One trip of a vehicle to be drawn as a route: its period, the start of the trip after it
    /// (the stop between them is the parking), what the reports read for it, and how it is shown.
    /// </summary>
    public class OneRouteParams
    {
        public DateTime Start { get; set; }
        public DateTime Stop { get; set; }
        /// <summary>Start of the next trip; not set for the last one.</summary>
        public DateTime? NextStart { get; set; }
        public double Distance { get; set; }
        public double AvgSpeed { get; set; }
        public string Desc { get; set; } = "";
        public int IdMo { get; set; }
        /// <summary>The parking after the trip lies in an area.</summary>
        public bool InArea { get; set; }
        public Color FrameColor { get; set; } = Color.Blue;

        public OneRouteParams()
        {
        }

        public OneRouteParams(DateTime start, DateTime stop)
        {
            Start = start;
            Stop = stop;
        }
    }
}
