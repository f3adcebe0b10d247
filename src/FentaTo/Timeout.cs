using System;

namespace FentaTo
{
	public class Timeout
	{

		public enum ETimeUnit
		{
			MLSEC,
			SEC,
			MIN,
			HOUR,
			DAY,
			Minutes = MIN, minutes = MIN, Hours = HOUR,
		}

		/// <summary>
		/// The tick count is masked to 28 bits, so the cast to int always gives a non-negative
		/// seed.
		/// </summary>
		private static Random RND = new Random((int)(DateTime.UtcNow.Ticks & 0xFFFFFFF));

		private DateTime StartTime;
		private TimeSpan TimeToOut;

		private TimeSpan TTOMin = TimeSpan.Zero;
		private TimeSpan TTOMax = TimeSpan.Zero;


		#region Konstruktoren
		public Timeout(TimeSpan timeToOut, bool startNow)
		{
			// TTOMin and TTOMax stay zero here, so Reset never replaces this fixed span.
			ChangeTimeToOut(timeToOut);
			// startNow sets the start to DateTime.MinValue, so the first IsTimeout call already
			// reports true. Otherwise the span is counted from now.
			if (startNow)
				StartTime = DateTime.MinValue;
			else
				StartTime = DateTime.UtcNow;
		}

		public Timeout(double timeUnitsToOut, ETimeUnit timeUnit, bool startNow)
		{
			ChangeTimeToOut(timeUnitsToOut, timeUnit);
			if (startNow)
				StartTime = DateTime.MinValue;
			else
				StartTime = DateTime.UtcNow;
		}

		/// <summary>
		/// The span is drawn at random between min and max on every Reset. If max is below min, the
		/// span is fixed at min.
		/// </summary>
		public Timeout(TimeSpan timeToOutMin, TimeSpan timeToOutMax, bool startNow)
		{
			TTOMin = timeToOutMin;
			TTOMax = timeToOutMax;
			if (TTOMax < TTOMin)
				TTOMax = TTOMin;
			// Reset draws the first random span and sets the start to now. The startNow branch may
			// then move the start back to MinValue.
			Reset();
			if (startNow)
				StartTime = DateTime.MinValue;
		}



		#endregion


		/// <summary>
		/// The check is strictly greater than the span, so a zero span only reports true once time
		/// has moved past the start. When checkAndReset is true, a reported timeout restarts the
		/// period and redraws the random span.
		/// </summary>
		public bool IsTimeout(bool checkAndReset)
		{
			bool Result = (DateTime.UtcNow - StartTime) > TimeToOut;
			if (Result && checkAndReset)
				Reset();
			return Result;
		}

		public bool IsTimeout()
		{
			return IsTimeout(true);
		}

		/// <summary>
		/// Reset erzeugt beim konstruieren einen neuen random timeout time.
		/// </summary>
		public void Reset()
		{
			StartTime = DateTime.UtcNow;
			// A zero maximum means a fixed span, so it is kept. The upper bound of Next is
			// exclusive, hence +1. For example, min 100 ms and max 200 ms give a value from 100 to
			// 200 ms. Spans are truncated to whole milliseconds and must fit in an int.
			if (!TTOMax.Equals(TimeSpan.Zero))
				TimeToOut = TimeSpan.FromMilliseconds(RND.Next((int)TTOMin.TotalMilliseconds, (int)TTOMax.TotalMilliseconds + 1));
		}

		public void SetNow()
		{
			StartTime = DateTime.MinValue;
		}

		public void ChangeTimeToOut(TimeSpan timeToOut)
		{
			TimeToOut = timeToOut;
		}

		public void ChangeTimeToOut(double timeUnitsToOut, ETimeUnit timeUnit)
		{
			switch (timeUnit)
			{
				case ETimeUnit.MLSEC:
					TimeToOut = TimeSpan.FromMilliseconds(timeUnitsToOut); break;
				case ETimeUnit.SEC:
					TimeToOut = TimeSpan.FromSeconds(timeUnitsToOut); break;
				case ETimeUnit.MIN:
					TimeToOut = TimeSpan.FromMinutes(timeUnitsToOut); break;
				case ETimeUnit.HOUR:
					TimeToOut = TimeSpan.FromHours(timeUnitsToOut); break;
				case ETimeUnit.DAY:
					TimeToOut = TimeSpan.FromDays(timeUnitsToOut); break;
			}
			// Clearing the range turns a random timeout into a fixed one, so later Resets keep
			// this span.
			TTOMin = TimeSpan.Zero;
			TTOMax = TimeSpan.Zero;
		}
	}
}
