/*
 * Models a generic vehicle event that holds a name, an id, start and stop locations and a list of
 * route points. Prepare should run after Start, Stop and the locations are set. It builds two
 * markup captions, a normal one and one coloured with the system highlight-text colour for a
 * selected event. It then appends four description rows: start time, start location, end time and
 * end location.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Torlafen.Kernel;
using Torlafen.MapInterface;
using Torlafen.LangTools;

namespace Torlafen.Analisys {
	class OtherEvent : VehicleEvent {
		private string mEventName = "";
		private int mEventId;
		private LocPoint mLocStart;
		private LocPoint mLocStop;
		/// <summary>
		/// Created empty and exposed only through a getter, so RoutePoints is never null and
		/// callers fill it in place.
		/// </summary>
		private List<LocPoint> mRoutePoints = new List<LocPoint>();

		#region constructor
		public OtherEvent() : base(EventType.Event) {
		}
		#endregion	

		public override void Prepare() {
			string temp = "<p wrap='none'><b>Zdarzenie</b><br/>{0}<br/>{1}</p>";
			string name = GMarkupLabel.Normalize(mEventName);

			// Start is converted to local time and written as, for example, "2021-03-04 14:05:09"
			// under the normalized event name.
			EventText = String.Format(temp, name, Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));

			// The highlight colour becomes a hex string; R=255, G=255, B=255 gives "#FFFFFF".
			string hlc = String.Format("#{0:X2}{1:X2}{2:X2}", SystemColors.HighlightText.R, SystemColors.HighlightText.G, SystemColors.HighlightText.B);
			temp = "<p wrap='none'><font color='{2}'><b>Zdarzenie</b><br/>{0}<br/>{1}</font></p>";
			name = GMarkupLabel.Normalize(mEventName);
			SelEventText = String.Format(temp, name, Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), hlc);

			//Lokalizacja
			string start = "Brak GPS";
			// Geolocated text is used only when the point exists, is marked correct and has a
			// description. Otherwise the fixed fallback text stays.
			if(mLocStart != null && mLocStart.IsCorrect && mLocStart.Description != null) {
				start = AGS.GetDegeolocalizeText(mLocStart.Description, 0, mLocStart);
			}

			string stop = "Brak GPS";
			if(mLocStop != null && mLocStop.IsCorrect && mLocStop.Description != null) {
				stop = AGS.GetDegeolocalizeText(mLocStop.Description, 0, mLocStop);
			}

			DescValues.Add(new EventDesc(EventDesc.DescType.Start, "Czas zdarzenia", Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
			DescValues.Add(new EventDesc(EventDesc.DescType.LocationStart, "Lokalizacja zdarzenia", start, start));

			// DateTime.MaxValue marks an event with no end. The end-time row is still added, with
			// empty text, so four rows are always appended.
			if(Stop != DateTime.MaxValue) {
				DescValues.Add(new EventDesc(EventDesc.DescType.Stop, "Czas zakończenia", Stop.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), Stop.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
			} else {
				DescValues.Add(new EventDesc(EventDesc.DescType.Stop, "Czas zakończenia", "", ""));
			}

			DescValues.Add(new EventDesc(EventDesc.DescType.LocationStop, "Lokalizacja końca", stop, stop));
		}

		public override string GetName() {
			return String.Format("Zdarzenie {0}", mEventName);
		}


		public int EventId {
			get { return mEventId; }
			set { mEventId = value; }
		}

		public string EventName {
			get { return mEventName; }
			set { mEventName = value; }
		}

		public LocPoint LocStart {
			get { return mLocStart; }
			set { mLocStart = value; }
		}

		public LocPoint LocStop {
			get { return mLocStop; }
			set { mLocStop = value; }
		}

		public List<LocPoint> RoutePoints {
			get { return mRoutePoints; }
		}
	}
}
