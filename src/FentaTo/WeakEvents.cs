/*
 * Lets listeners subscribe without being kept alive by the event. WeakEvent stores each handler as
 * a WeakDelegate, which holds the target object only through a WeakReference, along with the
 * MethodInfo. Each Raise rebuilds a delegate from these two parts and calls it through
 * DynamicInvoke. During the same pass it drops, and logs at debug level, any entry whose target
 * has been collected. RemoveHandler also clears out dead entries as it removes matches.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using FentaTo.Log;

namespace FentaTo
{
	public class WeakEvent<TEventHandler>
	{
		private List<WeakDelegate<TEventHandler>> Handlers = new List<WeakDelegate<TEventHandler>>();

		public WeakEvent()
		{
		}

		public void AddHandler(TEventHandler handler)
		{
			// The cast goes through object because TEventHandler has no delegate constraint; if
			// the type argument is not a delegate type, this throws InvalidCastException.
			Delegate d = (Delegate)(object)handler;
			Handlers.Add(new WeakDelegate<TEventHandler>(d));
		}

		public void RemoveHandler(TEventHandler handler)
		{
			// Every matching entry is removed, so a handler added twice disappears completely
			// after one call.
			Handlers.RemoveAll(wd => !wd.IsAlive || wd.Equals(handler));
		}

		public void Raise()
		{
			// The loop walks backwards so that RemoveAt only shifts entries that have already been
			// visited.
			for (int i = Handlers.Count - 1; i >= 0; i--)
			{
				WeakDelegate<TEventHandler> wd = Handlers[i];
				if (wd.IsAlive)
					wd.Invoke();
				else
				{
					//Dead delegates can just be removed.
					Handlers.RemoveAt(i);
                    Logs.Log(Logs.LogLevel.Debug, "Removing dead delegate handler: {0}", wd.ToString());
                }
			}
		}

		public void Raise(EventArgs e)
		{
			for (int i = Handlers.Count - 1; i >= 0; i--)
			{
				WeakDelegate<TEventHandler> wd = Handlers[i];
				if (wd.IsAlive)
					wd.Invoke(e);
				else
				{
					//Dead delegates can just be removed.
					Handlers.RemoveAt(i);
                    Logs.Log(Logs.LogLevel.Debug, "Removing dead delegate handler: {0}", wd.ToString());
                }
			}
		}
		public void Raise(Object sender, EventArgs e)
		{
			for (int i = Handlers.Count - 1; i >= 0; i--)
			{
				WeakDelegate<TEventHandler> wd = Handlers[i];
				if (wd.IsAlive)
					wd.Invoke(sender, e);
				else
				{
					Handlers.RemoveAt(i);
                    Logs.Log(Logs.LogLevel.Debug, "Removing dead delegate handler: {0}", wd.ToString());
                }
			}
		}
	}

	internal class WeakDelegate<TDelegate> : IEquatable<TDelegate>
    {
		private WeakReference TargetReference;
		private MethodInfo  TargetMethod;

		/// <summary>
		/// A static method has a null Target; TargetReference then stays null, and IsAlive reports
		/// the entry alive permanently.
		/// </summary>
		public WeakDelegate(Delegate method)
		{
			if (method.Target != null)
				TargetReference = new WeakReference(method.Target);
			else
				TargetReference = null;
			TargetMethod = method.Method;
		}

		private Delegate GetDelegateInternal()
		{
            if (TargetReference != null)
                return Delegate.CreateDelegate(typeof(TDelegate), TargetReference.Target, TargetMethod);
			else
				return Delegate.CreateDelegate(typeof(TDelegate), TargetMethod);
		}

		public bool IsAlive { get { return TargetReference == null || TargetReference.IsAlive; } }

		public bool Equals(TDelegate other)
		{
			Delegate d = other as Delegate;
			object target = TargetReference != null ? TargetReference.Target : null;
			// Two handlers match when both methods are equal and either both targets are null or
			// the targets' hash codes are equal.
			return d != null && (d.Target == null ? target == null : target != null && d.Target.GetHashCode() == target.GetHashCode()) && d.Method.Equals(TargetMethod);
		}

		internal void Invoke(params object[] args)
		{
			Delegate d = GetDelegateInternal();
			d.DynamicInvoke(args);
		}
        internal void Invoke()
        {
            Delegate d = GetDelegateInternal();
            d.DynamicInvoke();
        }
		public override string ToString()
		{
			return TargetMethod.ToString();
		}
	}
}
