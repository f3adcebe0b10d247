/*
 * Models a vehicle entering and leaving a named area as two event types. Each Prepare builds a
 * plain and a highlighted markup label from the area name and Start. It takes the text for its
 * single location from AGS.GetDegeolocalizeText and appends rows to DescValues. The entry event
 * also records the leave time and the stay duration through the inherited EventTime. The exit
 * event records only its own time and location.
 */
using System;
using Torlafen.Kernel;
using Torlafen.MapInterface;
using Torlafen.MapControl;

namespace Torlafen.Analisys
{
    /// <summary>
    /// Stop is shown under the leave-time label, so Start to Stop spans the stay that EventTime
    /// measures.
    /// </summary>
    class EnterArea:VehicleEvent
    {
		int mAreaId;
		public int AreaId { get { return mAreaId; } set { mAreaId = value; } } 

		string mAreaName = "";
		public string AreaName { get { return mAreaName; } set { mAreaName = value; } }

		LocPoint mLocation;
		public LocPoint Location { get { return mLocation; } set { mLocation = value; } }
	
		public EnterArea():base(EventType.AreaEnter) { }

		public override void Prepare() {
			// EventTime is read once, before any rows are built. It is empty while Start or Stop
			// is still at its default; otherwise a stay of 1h 5m 30s gives "01:05:30".
			string eventTime = EventTime;


			EventText = string.Format("<p wrap='none'><b>Wjazd do obszaru</b><br/>{0}<br/>{1}</p>",
					GMarkupLabel.Normalize(mAreaName),
					Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));

			string color = string.Format("#{0:X2}{1:X2}{2:X2}",
				System.Drawing.SystemColors.HighlightText.R,
				System.Drawing.SystemColors.HighlightText.G,
				System.Drawing.SystemColors.HighlightText.B);

			SelEventText = string.Format("<p wrap='none'><font color='{2}'><b>Wjazd do obszaru</b><br/>{0}<br/>{1}</font></p>",
					GMarkupLabel.Normalize(mAreaName),
					Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"),
					color);


			// Falls back to the placeholder when the location is missing, out of range or has no
			// Description. The offset argument is 0.
			string loc = "Brak GPS";
			if (mLocation != null && mLocation.IsCorrect && mLocation.Description != null) {
				loc = AGS.GetDegeolocalizeText(mLocation.Description, 0, mLocation);
			}

			DescValues.Add(new EventDesc(EventDesc.DescType.Start, "Czas wjazdu", Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
			DescValues.Add(new EventDesc(EventDesc.DescType.Stop, "Czas wyjazdu", Stop.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), Stop.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
			DescValues.Add(new EventDesc(EventDesc.DescType.LocationStart, "Lokalizacja", loc, loc));
			// The stay duration is an Other row, so it appears in GetOtherInformations rather than
			// GetTimesInfo.
			DescValues.Add(new EventDesc(EventDesc.DescType.Other, "Czas pobytu", eventTime, eventTime));
		}

		public override string GetName() {
			return string.Format("Wjazd do obszaru {0}", mAreaName);
		}
	}

	/// <summary>
	/// Adds only a Start row and a location row. GetLocationStop and GetOtherInformations therefore
	/// return empty strings for this event.
	/// </summary>
	class LeaveArea : VehicleEvent {
		int mAreaId;
		public int AreaId { get { return mAreaId; } set { mAreaId = value; } }

		string mAreaName = "";
		public string AreaName { get { return mAreaName; } set { mAreaName = value; } }

		LocPoint mLocation;
		public LocPoint Location { get { return mLocation; } set { mLocation = value; } }

		public LeaveArea() : base(EventType.AreaLeave) { }

		public override void Prepare() {
			EventText = string.Format("<p wrap='none'><b>Wyjazd z obszaru</b><br/>{0}<br/>{1}</p>",
					GMarkupLabel.Normalize(mAreaName),
					Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));

			string color = string.Format("#{0:X2}{1:X2}{2:X2}",
				System.Drawing.SystemColors.HighlightText.R,
				System.Drawing.SystemColors.HighlightText.G,
				System.Drawing.SystemColors.HighlightText.B);

			SelEventText = string.Format("<p wrap='none'><font color='{2}'><b>Wyjazd z obszaru</b><br/>{0}<br/>{1}</font></p>",
					GMarkupLabel.Normalize(mAreaName),
					Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"),
					color);

			string loc = "Brak GPS";
			if (mLocation != null && mLocation.IsCorrect && mLocation.Description != null) {
				loc = AGS.GetDegeolocalizeText(mLocation.Description, 0, mLocation);
			}

			DescValues.Add(new EventDesc(EventDesc.DescType.Start, "Czas wyjazdu", Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
			DescValues.Add(new EventDesc(EventDesc.DescType.LocationStart, "Lokalizacja", loc, loc));
		}

		public override string GetName() {
			return string.Format("Wyjazd z obszaru {0}", mAreaName);
		}
	}
}
