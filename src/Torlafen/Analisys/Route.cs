/*
 * Defines a timed GPS point and a route event that uses two such points as endpoints. A RouteEvent
 * receives Start/Stop, its endpoint points and optional length and speed figures, and then Prepare
 * builds the labels and appends rows. Each endpoint's text comes from AGS.GetDegeolocalizeText,
 * given the seconds between the point's timestamp and the matching event bound. Optional figures
 * that are null show as 0 in the labels but add no rows.
 */
using System;
using System.Collections.Generic;
using Torlafen.Kernel;
using Torlafen.MapInterface;
using Torlafen.MapControl;
using System.Drawing;

namespace Torlafen.Analisys
{
	class LocPoint : PositionPoint {
		/// <summary>
		/// Time defaults to MinValue and Speed to null unless they are set.
		/// </summary>
		public DateTime Time = DateTime.MinValue;
		public float? Speed = null;
		public PointDescription Description = null;

		public LocPoint() { }
		public LocPoint(double lon, double lat, DateTime time) : base(lon, lat) { 
			Time = time;
		}
		
		/// <summary>
		/// Both bounds are inclusive: latitude 90 and longitude -180 pass, while latitude 90.5
		/// fails. The Prepare methods request location text only for points that pass.
		/// </summary>
		public bool IsCorrect { get { return Math.Abs(Latitude) <= 90 && Math.Abs(Longitude) <= 180; } }
	}

    class RouteEvent:VehicleEvent
    {
		int mRouteNumber;
		public int RouteNumber { get { return mRouteNumber; } set { mRouteNumber = value; } }

		LocPoint mLocStart;
		public LocPoint LocStart { get { return mLocStart; } set { mLocStart = value; } }

		LocPoint mLocStop;
		public LocPoint LocStop { get { return mLocStop; } set { mLocStop = value; } }

		double? mRouteLen;
		public double? RouteLen { get { return mRouteLen; } set { mRouteLen = value; } }

		double? mMaxSpeed;
		public double? MaxSpeed { get { return mMaxSpeed; } set { mMaxSpeed = value; } }

		double? mAvgSpeed;
		public double? AvgSpeed { get { return mAvgSpeed; } set { mAvgSpeed = value; } }

		List<LocPoint> mRoutePoints = new List<LocPoint>();
		public List<LocPoint> RoutePoints { get { return mRoutePoints; } }

		Color mRouteColor = Color.Red;
		public Color RouteColor { get { return mRouteColor; } set { mRouteColor = value; } }

		DateTime mNextRoute = DateTime.MinValue;
		public DateTime NextRoute { get { return mNextRoute; } set { mNextRoute = value; } }


		public RouteEvent():base(EventType.Route) { }

		public override void Prepare() {
			string duration = EventTime;

			// A null length or speed is printed as 0 through the ternaries, so a missing RouteLen
			// gives "Dł.: 0.0 km". {4:F0} rounds the speed, turning 87.6 into 88.
			EventText = string.Format("<p wrap='none'><b>Trasa nr {0}</b><br/>{1}<br/>Czas: {2}, Dł.: {3:F1} km, Maks. pr.: {4:F0} km/h</p>",
					mRouteNumber,
					Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"),
					duration,
					mRouteLen.HasValue ? mRouteLen.Value : 0,
					mMaxSpeed.HasValue ? mMaxSpeed.Value : 0);

			string color = string.Format("#{0:X2}{1:X2}{2:X2}",
				System.Drawing.SystemColors.HighlightText.R,
				System.Drawing.SystemColors.HighlightText.G,
				System.Drawing.SystemColors.HighlightText.B);

			SelEventText = string.Format("<p wrap='none'><font color='{5}'><b>Trasa nr {0}</b><br/>{1}<br/>Czas: {2}, Dł.: {3:F1} km, Maks. pr.: {4:F0} km/h</font></p>",
					mRouteNumber,
					Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"),
					duration,
					mRouteLen.HasValue ? mRouteLen.Value : 0,
					mMaxSpeed.HasValue ? mMaxSpeed.Value : 0,
					color);

			string locStart = "Brak GPS";
			if (mLocStart != null && mLocStart.IsCorrect && mLocStart.Description != null) {
				// The offset is LocStart.Time minus Start in seconds, with the cast truncating
				// fractions. A fix taken 30.7 s after the start passes 30.
				locStart = AGS.GetDegeolocalizeText(mLocStart.Description, (int)(mLocStart.Time - Start).TotalSeconds, mLocStart);
			}

			string locEnd = "Brak GPS";
			if (mLocStop != null && mLocStop.IsCorrect && mLocStop.Description != null) {
				// This offset is measured against Stop instead, so a fix taken 15 s before the end
				// passes -15.
				locEnd = AGS.GetDegeolocalizeText(mLocStop.Description, (int)(mLocStop.Time - Stop).TotalSeconds, mLocStop);
			}

			DescValues.Add(new EventDesc(EventDesc.DescType.Start, "Start", Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
			DescValues.Add(new EventDesc(EventDesc.DescType.LocationStart, "Lokalizacja początku", locStart, locStart));
			DescValues.Add(new EventDesc(EventDesc.DescType.Stop, "Stop", Stop.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), Stop.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
			DescValues.Add(new EventDesc(EventDesc.DescType.LocationStop, "Lokalizacja końca", locEnd, locEnd));
			DescValues.Add(new EventDesc(EventDesc.DescType.Other, "Czas trasy", duration, duration));
			// These rows are added only when the figure has a value. For a route with none of
			// them, GetOtherInformations lists just the duration row.
			if (mRouteLen.HasValue)
				DescValues.Add(new EventDesc(EventDesc.DescType.Other, "Długość trasy", mRouteLen.Value.ToString("F1")+" km", mRouteLen.Value.ToString("F1") + " km"));
			if (mMaxSpeed.HasValue)
				DescValues.Add(new EventDesc(EventDesc.DescType.Other, "Maks. prędkość", mMaxSpeed.Value.ToString("F0")+" km/h", mMaxSpeed.Value.ToString("F0") + " km/h"));
			if (mAvgSpeed.HasValue)
				DescValues.Add(new EventDesc(EventDesc.DescType.Other, "Średnia prędkość", mAvgSpeed.Value.ToString("F1")+" km/h", mAvgSpeed.Value.ToString("F1") + " km/h"));
		}

		public override string GetName() {
			return string.Format("Trasa nr {0}", mRouteNumber);
		}
	}
}
