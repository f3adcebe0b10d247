/*
 * Models a vehicle alarm and turns it into display text. Callers fill the properties and the
 * inherited Start/Stop, then call Prepare. Prepare builds a plain and a highlighted markup label
 * and appends description rows to DescValues, which the base class's getters read later. Location
 * text for both alarm points comes from AGS.GetDegeolocalizeText with a zero offset. An alarm with
 * no end keeps Stop at DateTime.MaxValue and gets an empty end-time row.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.MapInterface;
using Torlafen.MapControl;

namespace Torlafen.Analisys
{
    class AlarmEvent:VehicleEvent
    {
		int mAlarmId;
		public int AlarmId { get { return mAlarmId; } set { mAlarmId = value; } }

		DateTime mDetectTime = DateTime.MinValue;
		public DateTime DetectTime { get { return mDetectTime; } set { mDetectTime = value; } }

		string mAlarmName = "";
		public string AlarmName { get { return mAlarmName; } set { mAlarmName = value; } }

		LocPoint mLocStart;
		public LocPoint LocStart { get { return mLocStart; } set { mLocStart = value; } }

		LocPoint mLocStop;
		public LocPoint LocStop { get { return mLocStop; } set { mLocStop = value; } }

		List<LocPoint> mRoutePoints = new List<LocPoint>();
		public List<LocPoint> RoutePoints { get { return mRoutePoints; } }

		int mAlarmType;
		public int AlarmType { get { return mAlarmType; } set { mAlarmType = value; } }

		byte mTypeGroup;
		public byte TypeGroup { get { return mTypeGroup; } set { mTypeGroup = value; } }

		string mParams = "";
		public string Params { get { return mParams; } set { mParams = value; } }

		string mDesc = "";
		public string Desc { get { return mDesc; } set { mDesc = value; } }

		public AlarmEvent():base(EventType.Alarm) { }

		public override void Prepare() {
			// The alarm name goes through GMarkupLabel.Normalize before it is placed into the
			// markup, and Start is shown in local time.
			EventText = string.Format("<p wrap='none'><b>Alarm</b><br/>{0}<br/>{1}</p>",
					GMarkupLabel.Normalize(mAlarmName), 
					Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));

			// Builds a hex colour from the system highlight-text colour, so R=255, G=255, B=255
			// gives "#FFFFFF". It is used only in the selected variant of the label.
			string color = string.Format("#{0:X2}{1:X2}{2:X2}",
				System.Drawing.SystemColors.HighlightText.R,
				System.Drawing.SystemColors.HighlightText.G,
				System.Drawing.SystemColors.HighlightText.B);

			SelEventText = string.Format("<p wrap='none'><font color='{2}'><b>Alarm</b><br/>{0}<br/>{1}</font></p>",
					GMarkupLabel.Normalize(mAlarmName),
					Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"),
					color);
				
			// The placeholder stays unless the point exists, passes IsCorrect and carries a
			// Description. The offset argument is 0 here, whereas RouteEvent passes a seconds
			// offset.
			string locStart = "Brak GPS";
			if (mLocStart != null && mLocStart.IsCorrect && mLocStart.Description != null) {
				locStart = AGS.GetDegeolocalizeText(mLocStart.Description, 0, mLocStart);
			}

			string locEnd = "Brak GPS";
			if (mLocStop != null && mLocStop.IsCorrect && mLocStop.Description != null) {
				locEnd = AGS.GetDegeolocalizeText(mLocStop.Description, 0, mLocStop);
			}

            // Each Prepare call appends rows without clearing DescValues, so a second call
            // duplicates them. The row type decides which base-class getter reads the row: Other
            // rows feed GetOtherInformations, and Start/Stop rows feed GetTimesInfo.
            DescValues.Add(new EventDesc(EventDesc.DescType.Other, "Opis", Desc, Desc));
			DescValues.Add(new EventDesc(EventDesc.DescType.Start, "Czas alarmu", Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
			DescValues.Add(new EventDesc(EventDesc.DescType.LocationStart, "Lokalizacja alarmu", locStart, locStart));
			// DateTime.MaxValue is the base-class default for an unset Stop, so an unfinished
			// alarm gets an empty value instead of a formatted date.
			if (Stop != DateTime.MaxValue) DescValues.Add(new EventDesc(EventDesc.DescType.Stop, "Czas zakończenia", Stop.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), Stop.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
			else DescValues.Add(new EventDesc(EventDesc.DescType.Stop, "Czas zakończenia", "", ""));
			DescValues.Add(new EventDesc(EventDesc.DescType.LocationStop, "Lokalizacja końca", locEnd, locEnd));
            DescValues.Add(new EventDesc(EventDesc.DescType.Other, "Czas detekcji", mDetectTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), mDetectTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
		}

		public override string GetName() {
			return string.Format("Alarm {0}", mAlarmName);
		}
	}
}
