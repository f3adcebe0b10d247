/*
 * Defines the shared base for vehicle events and the typed rows that describe them. A subclass
 * sets Start/Stop and its own fields, and its Prepare then fills DescValues with EventDesc rows.
 * GetLocationStart, GetLocationStop, GetOtherInformations and GetTimesInfo select those rows by
 * DescType. DateTime.MinValue and DateTime.MaxValue mark an unset Start and Stop. EventTime
 * formats the gap between them according to the /Reports/ShowDays setting.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Torlafen.Kernel;
using Torlafen.Utils;

namespace Torlafen.Analisys
{

	/// <summary>
	/// A labelled value row. DescValue and SelectedDescValue hold the plain and selected forms, and
	/// the event classes pass the same string for both.
	/// </summary>
	class EventDesc {
		public enum DescType : int {
			Unknown = 0,
			Start = 1,
			Stop = 2,
			LocationStart = 3,			
			LocationStop = 4,
			Other = 5
		}

		DescType mType;

		/// <summary>
		/// Leaves Type as Unknown, which none of the getters select.
		/// </summary>
		public EventDesc() {}

		public EventDesc(DescType type, string name, string val, string selVal) {
			mType = type;
			mDescName = name;
			mDescValue = val;
			mSelectedDescValue = selVal;
		}

		public DescType Type { get { return mType; } }

		string mDescName = "";
		public string DescName { get { return mDescName; } set { mDescName = value; } }

		string mDescValue = "";
		public string DescValue { get { return mDescValue; } set { mDescValue = value; } }

		string mSelectedDescValue = "";
		public string SelectedDescValue { get { return mSelectedDescValue; } set { mSelectedDescValue = value; } }
	}

    abstract class VehicleEvent
    {
		public abstract void Prepare();
		public abstract string GetName();
		/// <summary>
		/// Set only by the constructor. FuelEvent reads it to choose between the refill and loss
		/// wording.
		/// </summary>
		EventType mType = EventType.Unknown;
		public EventType Type { get { return mType; } }
		List<EventDesc> mDescValues = new List<EventDesc>();
		public List<EventDesc> DescValues { get { return mDescValues; } }

		DateTime mStart = DateTime.MinValue;
		public DateTime Start { get { return mStart; } set { mStart = value; } }

		DateTime mStop = DateTime.MaxValue;
		public DateTime Stop { get { return mStop; } set { mStop = value; } }

		string mEventText = "";
		public string EventText { get { return mEventText; } set { mEventText = value; } }

		string mSelEventText = "";
		public string SelEventText { get { return mSelEventText; } set { mSelEventText = value; } }

		Torlafen.MapControl.MapObject mMapObject;
		public Torlafen.MapControl.MapObject MapObject { get { return mMapObject; } set { mMapObject = value; } }
		
		public VehicleEvent(EventType type) {
			mType = type;
		}

		protected string EventTime {
			get {
				// If either bound is unset, the result is an empty string rather than a span
				// computed from a default date.
				if (Stop == DateTime.MaxValue || Start == DateTime.MinValue) return "";
				TimeSpan span = Stop - Start;

				// True is passed as the default value for the setting. For a span of 26h 5m 7s:
				// with ShowDays the span exceeds one day and gives "1.02:05:07"; without it, hours
				// are counted in total and give "26:05:07".
				bool showDays = ((XMLDocSupport)AGS.Config).GetValue("/Reports/ShowDays", true);
				string result = "";
				if (showDays == true) {
					if (span.TotalDays > 1) result = string.Format("{0}.{1:D2}:{2:D2}:{3:D2}", (int)span.TotalDays, span.Hours, span.Minutes, span.Seconds);
					else result = string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
				}
				else {
					result = string.Format("{0:D2}:{1:D2}:{2:D2}", (int)span.TotalHours, span.Minutes, span.Seconds);
				}

				return result;
			}
		}

        public string GetLocationStart() {
			// Returns the value of the first LocationStart row, or an empty string if Prepare has
			// not added one.
			foreach (EventDesc desc in DescValues) {
				if (desc.Type == EventDesc.DescType.LocationStart)
					return desc.DescValue;
			}
			return "";
		}

		public string GetLocationStop() {
			foreach (EventDesc desc in DescValues) {
				if (desc.Type == EventDesc.DescType.LocationStop)
					return desc.DescValue;
			}
			return "";
		}

        public string GetOtherInformations() {
			StringBuilder builder = new StringBuilder();
			foreach (EventDesc desc in DescValues) {
				if (desc.Type == EventDesc.DescType.Other) {
					// Rows are joined by newlines in the order Prepare added them, each written as
					// "name: value".
					if (builder.Length > 0) builder.Append("\n");
					builder.AppendFormat("{0}: {1}", desc.DescName, desc.DescValue);
				}
			}
			return builder.ToString();
		}

		public string GetTimesInfo() {
			StringBuilder builder = new StringBuilder();
			foreach (EventDesc desc in DescValues) {
				if (desc.Type == EventDesc.DescType.Start || desc.Type == EventDesc.DescType.Stop) {
					if (builder.Length > 0) builder.Append("\n");
					builder.AppendFormat("{0}: {1}", desc.DescName, desc.DescValue);
				}
			}
			return builder.ToString();
		}


    }
}
