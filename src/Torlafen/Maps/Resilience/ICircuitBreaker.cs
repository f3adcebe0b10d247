/*
 * Contract for a circuit breaker that reports its state and runs actions through it.
 */
using System;

namespace Torlafen.Maps.Resilience
{
	public interface ICircuitBreaker
	{
		bool IsClose();

		bool ExecuteIfClose(Action<bool> action, Func<Exception, bool> isBroken=null);
	}
}
