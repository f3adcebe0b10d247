using System;
using System.Collections.Generic;
using System.Globalization;
using Torlafen.SrvTools;

namespace Torlafen.ASAlerts
{
	/// <summary>
	/// The condition of one alert definition. Check is given every message and returns true while
	/// the alert is on; it sets AlertStart (and StartLocation, Values) when the alert opens and
	/// AlertStop (StopLocation) when the condition ends. Reset clears that state after an alert
	/// closed. The optional shifts limit the hours in which the condition is tested (TestTime).
	/// </summary>
	abstract class AlertParams
	{
		protected DateTime? mAlertStart = null;
		protected DateTime? mAlertStop = null;
		protected Location mStartLoc = null;
		protected Location mStopLoc = null;
		protected List<ParamState> mValues = new List<ParamState>();
		protected List<ScheduleDataObj> mShifts = null;

		protected AlertParams()
		{
		}

		public abstract bool Check(AlertMessage msg);

		/// <summary>
		/// Takes the definition's &lt;Params&gt; XML; the subclasses read their keys from it.
		/// </summary>
		public virtual void SetParams(string par)
		{
		}

		public virtual void Reset()
		{
			mAlertStart = null;
			mAlertStop = null;
			mStartLoc = null;
			mStopLoc = null;
			mValues.Clear();
		}

		/// <summary>The shifts in which the alert is active; null or empty: always.</summary>
		public void SetShifts(List<ScheduleDataObj> list)
		{
			mShifts = list;
		}

		/// <summary>
		/// True when no shifts are set, or when the time (UTC) lies in one of them: within its
		/// dates, on its day of the week if it names one, and between its start and stop hours
		/// (a stop hour before the start hour runs over midnight).
		/// </summary>
		protected bool TestTime(DateTime time)
		{
			if (mShifts == null || mShifts.Count == 0)
				return true;

			DateTime local = time.ToLocalTime();
			foreach (ScheduleDataObj sh in mShifts)
			{
				if (local.Date < sh.StartDate.Date)
					continue;
				if (sh.StopDate.HasValue && local.Date > sh.StopDate.Value.Date)
					continue;
				if (sh.Day.HasValue && sh.Day.Value != local.DayOfWeek)
					continue;
				TimeSpan start = sh.StartHourLoc.TimeOfDay;
				TimeSpan stop = sh.StopHourLoc.TimeOfDay;
				TimeSpan now = local.TimeOfDay;
				if (start <= stop ? (now >= start && now <= stop) : (now >= start || now <= stop))
					return true;
			}
			return false;
		}

		/// <summary>Reads a number written with a dot or a comma.</summary>
		protected double GetDouble(string text)
		{
			return double.Parse(text.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		public DateTime? AlertStart
		{
			get { return mAlertStart; }
		}

		public DateTime? AlertStop
		{
			get { return mAlertStop; }
		}

		public Location StartLocation
		{
			get { return mStartLoc; }
		}

		public Location StopLocation
		{
			get { return mStopLoc; }
		}

		public List<ParamState> Values
		{
			get { return mValues; }
		}
	}
}
