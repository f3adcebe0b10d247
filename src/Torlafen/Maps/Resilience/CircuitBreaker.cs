using System;
using FentaTo.Log;

namespace Torlafen.Maps.Resilience
{
	/// <summary>
	/// Stops calls to a failing map for a break time. While closed the action runs with true; a
	/// failure opens the breaker for breakTime, during which nothing runs. After the break the
	/// next call runs the action once with false: success closes the breaker, failure opens it
	/// again.
	/// </summary>
	public class CircuitBreaker : ICircuitBreaker
	{
		private readonly TimeSpan BreakTime;
		private readonly string Description;
		private readonly object Sync = new object();
		private DateTime? BrokenUntil;

		public CircuitBreaker(TimeSpan breakTime, string description)
		{
			BreakTime = breakTime;
			Description = description;
		}

		/// <summary>
		/// Closed, or open with its break time over (the next call may try again).
		/// </summary>
		public bool IsClose()
		{
			lock(Sync)
			{
				return BrokenUntil == null || DateTime.Now >= BrokenUntil.Value;
			}
		}

		public bool ExecuteIfClose(Action<bool> action, Func<Exception, bool> isBroken = null)
		{
			if(action == null) throw new ArgumentNullException(nameof(action));

			bool isClose;
			lock(Sync)
			{
				if(BrokenUntil != null && DateTime.Now < BrokenUntil.Value)
					return false;
				isClose = BrokenUntil == null;
			}

			try
			{
				action(isClose);
			}
			catch(Exception e)
			{
				// Exceptions that isBroken does not count as failures go to the caller.
				if(isBroken != null && !isBroken(e))
					throw;
				lock(Sync)
				{
					BrokenUntil = DateTime.Now + BreakTime;
				}
				Logs.Log(Logs.LogLevel.Warning, e, string.Format("Circuit breaker opened for {0} s. {1}", BreakTime.TotalSeconds, Description));
				return false;
			}

			lock(Sync)
			{
				BrokenUntil = null;
			}
			return true;
		}
	}
}
