/*
 * Wraps a circuit breaker with a retry loop. When the breaker passes a true flag, the action is
 * tried up to the retry count, with failures logged as warnings and swallowed. If no attempt
 * succeeds, the action runs once more unguarded so that its exception reaches the breaker.
 */
using System;
using FentaTo.Log;

namespace Torlafen.Maps.Resilience
{
	public class ResilienceExecutionWithRetry : IResilienceExecution
	{
		private readonly int RetryCount;

		private readonly ICircuitBreaker CircuitBreaker;

		public ResilienceExecutionWithRetry(ICircuitBreaker circuitBreaker, int retryCount = 1)
		{
			CircuitBreaker = circuitBreaker ?? throw new ArgumentNullException(nameof(circuitBreaker));
			if(retryCount < 0) throw new ArgumentOutOfRangeException(nameof(retryCount), $"Cannot be negative.");
			RetryCount = retryCount;
		}

		#region IResilienceExecution

		public bool IsAvailable
		{
			get
			{
				return CircuitBreaker.IsClose();
			}
		}

		public bool ExecuteIfAvailable(Action action)
		{
			return ExecuteIfAvailable(action, RetryCount);
		}

		private bool ExecuteIfAvailable(Action action, int retryCount)
		{
			if(action == null) throw new ArgumentNullException(nameof(action));
			
			return CircuitBreaker.ExecuteIfClose((isClose) =>
			{
				// Example: with retryCount 1 a closed breaker allows two attempts, and with 0 the
				// loop is skipped so the unguarded call is the only one; when the flag is false
				// the action runs once with no retries.
				if(!isClose || !RetrySafe(action, retryCount))
				{
					action();
				}
			});
		}

		private static bool RetrySafe(Action action, int retryCount)
		{
			for(int i = 0; i < retryCount; i++)
			{
				if(TryExecuteAndLogExceptions(action))
				{
					return true;
				}
			}
			return false;
		}

		private static bool TryExecuteAndLogExceptions(Action action)
		{
			try
			{
				action();
				return true;
			}
			catch(Exception e)
			{
				Logs.Log(Logs.LogLevel.Warning, e, "Fail to execute action.");
				return false;
			}
		}

		#endregion IResilienceExecution
	}
}
