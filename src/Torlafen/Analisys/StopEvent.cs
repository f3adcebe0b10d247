/*
 * Describes a vehicle stop at one place. Prepare labels the stop with its start time and the
 * duration from EventTime, and takes the place text from AGS.GetDegeolocalizeText. It then appends
 * start, end, place and duration rows.
 */
using Torlafen.Kernel;
using Torlafen.MapInterface;
using Torlafen.MapControl;

namespace Torlafen.Analisys
{
    class StopEvent:VehicleEvent
    {
		LocPoint mLocation;
		public LocPoint Location { get { return mLocation; } set { mLocation = value; } }

		public StopEvent():base(EventType.Stop) { }

		public override void Prepare() {
			string eventTime = EventTime;

			EventText = string.Format("<p wrap='none'><b>Postój</b><br/>{0}<br/>Czas: {1}</p>",
					Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"),
					eventTime);

			string color = string.Format("#{0:X2}{1:X2}{2:X2}",
				System.Drawing.SystemColors.HighlightText.R,
				System.Drawing.SystemColors.HighlightText.G,
				System.Drawing.SystemColors.HighlightText.B);

			SelEventText = string.Format("<p wrap='none'><font color='{2}'><b>Postój</b><br/>{0}<br/>Czas: {1}</font></p>",
					Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"),
					eventTime,
					color);

			string locStart = "Brak GPS";
			if (mLocation != null && mLocation.IsCorrect && mLocation.Description != null) {
				// The offset is the point's time minus Start in whole seconds, as in RouteEvent. A
				// point taken 10 s after the stop began passes 10.
				locStart = AGS.GetDegeolocalizeText(mLocation.Description, (int)(mLocation.Time - Start).TotalSeconds, mLocation);
			}

			DescValues.Add(new EventDesc(EventDesc.DescType.Start, "Start", Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
			DescValues.Add(new EventDesc(EventDesc.DescType.Stop, "Stop", Stop.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), Stop.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
			DescValues.Add(new EventDesc(EventDesc.DescType.LocationStart, "Miejsce postoju", locStart, locStart));
			// The duration is empty when Start or Stop is unset. As an Other row, it appears in
			// GetOtherInformations.
			DescValues.Add(new EventDesc(EventDesc.DescType.Other, "Czas postoju", eventTime, eventTime));
		}

		public override string GetName() {
			return "Postój";
		}
	}
}
