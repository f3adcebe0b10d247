/*
 * Describes a fuel refill or a fuel loss, with the event type passed to the constructor choosing
 * the wording. Prepare builds the plain and highlighted labels from the litre value and the Start
 * time. It takes the location text from AGS.GetDegeolocalizeText and appends time, amount and
 * location rows to DescValues.
 */
using System;
using Torlafen.Kernel;
using Torlafen.MapInterface;
using Torlafen.MapControl;

namespace Torlafen.Analisys
{
    class FuelEvent:VehicleEvent
    {
		float mValue;
		public float Value { get { return mValue; } set { mValue = value; } }

		float mLevelStart = 0;
		public float LevelStart { get { return mLevelStart; } set { mLevelStart = value; } }

		float mLevelStop = 0;
		public float LevelStop { get { return mLevelStop; } set { mLevelStop = value; } }

		LocPoint mLocation;
		public LocPoint Location { get { return mLocation; } set { mLocation = value; } }

        string mWorker = "";
        public string Worker { get { return mWorker; } set { mWorker = value; } }

		public FuelEvent(EventType type):base(type) { }

		public override void Prepare() {
			// Only FuelTank gets the refill wording; FuelLost and any other type fall through to
			// the loss wording.
			string action = Type == EventType.FuelTank ? "Tankowanie" : "Ubytek";

			// {2:F1} rounds the amount to one decimal place, so 42.36 shows as 42.4 l.
			EventText = string.Format("<p wrap='none'><b>{0}</b><br/>{1}<br/>Wartość: {2:F1} l</p>",
					action,
					Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"),
					mValue);

			string color = string.Format("#{0:X2}{1:X2}{2:X2}",
				System.Drawing.SystemColors.HighlightText.R,
				System.Drawing.SystemColors.HighlightText.G,
				System.Drawing.SystemColors.HighlightText.B);

			SelEventText = string.Format("<p wrap='none'><font color='{3}'><b>{0}</b><br/>{1}<br/>Wartość: {2:F1} l</font></p>",
					action,
					Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"),
					mValue,
					color);


			string loc = "Brak GPS";
			if (mLocation != null && mLocation.IsCorrect && mLocation.Description != null) {
				loc = AGS.GetDegeolocalizeText(mLocation.Description, 0, mLocation);
			}

			DescValues.Add(new EventDesc(EventDesc.DescType.Start, "Czas", Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"), Start.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss")));
			// The amount row's label follows the same type test as the header. Because it is an
			// Other row, it appears in GetOtherInformations.
			if (Type == EventType.FuelTank)
				DescValues.Add(new EventDesc(EventDesc.DescType.Other, "Wartość tankowania [l]", mValue.ToString("F1"), mValue.ToString("F1")));
			else
				DescValues.Add(new EventDesc(EventDesc.DescType.Other, "Wartość ubytku [l]", mValue.ToString("F1"), mValue.ToString("F1")));
			DescValues.Add(new EventDesc(EventDesc.DescType.LocationStart, "Lokalizacja", loc, loc));
		}

		public override string GetName() {
			return Type == EventType.FuelTank ? "Tankowanie" : "Ubytek";
		}
	}
}
