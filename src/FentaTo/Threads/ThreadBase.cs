/*
 * Runs a repeating work loop on a dedicated thread, steered through a LoopState that both the
 * worker and the controlling threads read and write. Init starts the thread. ThreadCallback
 * registers the instance in the static Threads list and runs Loop, whose each pass calls
 * LoopOperations and then every added loop function, waits on AwakeEvent for up to SleepTime, and
 * records the pass duration. Break and Pause request a state and wait for the loop to acknowledge
 * it; the static reports read the registry under ThreadsLocker.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using FentaTo.Log;

namespace FentaTo.Threads
{
	public class ThreadBase
	{
		/// <summary>
		/// The controlling side sets Stoping or Pausing, and the loop answers with Stoped or
		/// Paused, which Break and Pause poll for.
		/// </summary>
		public enum LoopState
		{
			Runing = 0,
			Stoping,
			Stoped,
			Pausing,
			Paused
		}

		public static double MaxTimeOfThreadsLoop()
		{
			lock (ThreadsLocker)
			{
				double result = 0.0;
				foreach (ThreadBase thread in Threads)
				{
					if (thread.LastLoopTime.TotalSeconds > result)
						result = thread.LastLoopTime.TotalSeconds;
				}
				return result;
			}
		}

		public class ThreadStatInfo
		{
			public double Time;
			public string ThName = "";
		}

		/// <summary>
		/// Sorts by last-pass time, highest first, and keeps the first topThCnt: times 3, 1, 2 with
		/// topThCnt 2 give 3 then 2. A topThCnt at or above the count returns all.
		/// </summary>
		public static List<ThreadStatInfo> MaxTimeOfThreadsLoop(int topThCnt)
		{
			lock (ThreadsLocker)
			{
				List<ThreadStatInfo> thStat = new List<ThreadStatInfo>(100);

				foreach (ThreadBase thread in Threads)
				{
					thStat.Add(new ThreadStatInfo() { Time = thread.LastLoopTime.TotalSeconds, ThName = thread.Name + "[" + thread.ThreadID.ToString() + "]" });
				}
				thStat.Sort(
					delegate(ThreadStatInfo i1, ThreadStatInfo i2)
					{
						return i2.Time.CompareTo(i1.Time);
					}
				);

				if (topThCnt < thStat.Count)
					thStat.RemoveRange(topThCnt, thStat.Count - topThCnt);

				return thStat;
			}
		}

		/// <summary>
		/// Each other worker is suspended while its stack is captured and resumed in finally even
		/// when the capture fails; threads that fail are skipped. Only frames with a line number
		/// are written, so without symbol files a thread's trace may be empty.
		/// </summary>
		public static string GetStackTraceOfAllThreads()
		{
			string result = "";
			lock (ThreadsLocker)
			{
				foreach (ThreadBase thread in Threads)
				{
					StackTrace thStack = null;
					try
					{
						if (thread.WorkThread != Thread.CurrentThread)
							thread.WorkThread.Suspend();

						thStack = new StackTrace(thread.WorkThread, true);
					}
					catch { continue; }
					finally
					{
						try
						{
							if (thread.WorkThread != Thread.CurrentThread)
								thread.WorkThread.Resume();
						}
						catch { }
					}
					if (thStack != null)
					{
						result += "\r\n";
						result += "************** THREAD: " + string.Format("{0}[{1}]", thread.WorkThread.Name, thread.Name) + " *****************\r\n";
						result += "LastFullLoopTime: " + thread.LastLoopTime.TotalSeconds.ToString("F3") + "; LastStartLoopTime: " + thread.CheckTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss") + "\r\n";
						result += "+++++++ STACK TRACE +++++++++++++\r\n";
						foreach (StackFrame sf in thStack.GetFrames())
						{
							if (sf.GetFileLineNumber() > 0)
								result += sf.ToString();
						}
					}
				}
			}
			return result;
		}

		private int ThreadID;
		public string Name = "";

		/// <summary>
		/// How long Break waits for the loop to reach Stoped before aborting the worker.
		/// </summary>
		private static readonly TimeSpan BreakTimeout = TimeSpan.FromSeconds(5);

		private static List<ThreadBase> Threads = new List<ThreadBase>();
		private static object ThreadsLocker = new object();
		public object Locker = new object();

		protected List<DelegateLoopFunction> LoopFunctions;
		private object LockerAddLoopFN = new object();
		protected Int32 SleepTime;

		/// <summary>
		/// Setting this event ends the current wait early; it resets automatically, so one Set
		/// releases one wait.
		/// </summary>
		public AutoResetEvent AwakeEvent = new AutoResetEvent(false);

		private DateTime CheckTime = default(DateTime);
		private TimeSpan LastLoopTime = TimeSpan.Zero;
		private LoopState State;

		private Thread WorkThread;

		public ThreadBase()
		{
			SleepTime = 0;
			State = LoopState.Stoped;
			LoopFunctions = new List<DelegateLoopFunction>();
		}

		public void AddLoopFunction(DelegateLoopFunction loopFunction)
		{
			lock (LockerAddLoopFN)
			{
				LoopFunctions.Add(loopFunction);
			}
		}
		public void SetSleepTimeMS(int sleepTime)
		{
			SleepTime = sleepTime;
		}
		public virtual void Init()
		{
			this.Init(false);
		}
		/// <summary>
		/// With oneLoopOnly the state starts as Stoped, so the do-while in Loop runs a single pass
		/// and exits. Returns without waiting for the worker to start.
		/// </summary>
		public virtual void Init(bool oneLoopOnly)
		{
			CheckTime = DateTime.Now;
			if (oneLoopOnly)
				State = LoopState.Stoped;
			else
				State = LoopState.Runing;

			Thread th = new Thread(new ParameterizedThreadStart(ThreadCallback));
			th.Start(this);
		}
		public virtual void Dispose()
		{
			this.Break();
		}
		/// <summary>
		/// On the worker itself, Break only requests Stoping, because waiting there could never
		/// finish. From another thread it polls every 2 ms for up to BreakTimeout, then logs and
		/// aborts the worker. From another thread it does nothing when the state is already Stoping
		/// or Stoped.
		/// </summary>
		public void Break()
		{
			DateTime startBreaking = DateTime.Now;
			if (WorkThread == Thread.CurrentThread)
				State = LoopState.Stoping;
			else
				if (State == LoopState.Runing || State == LoopState.Pausing || State == LoopState.Paused)
				{
					State = LoopState.Stoping;
					while (State != LoopState.Stoped && DateTime.Now - startBreaking < BreakTimeout)
						Thread.Sleep(2);
					if (State != LoopState.Stoped)
					{
						if (WorkThread != null)
							Logs.Log(Logs.LogLevel.FatalError, "AbordThread needed: ThName={0}", new object[] { WorkThread.Name });
						try { if (WorkThread != null) WorkThread.Abort(); }
						catch (Exception e)
						{
							Logs.Log(Logs.LogLevel.Error, e);
						}
					}
				}
		}

		public LoopState ThreadState
		{
			get { return State; }
		}

		public DateTime ThreadCheckTime
		{
			get { return CheckTime; }
		}

		/// <summary>
		/// Blocks until the loop notices Pausing, which happens only after the current pass,
		/// including its wait, has ended.
		/// </summary>
		public void Pause()
		{
			if (State == LoopState.Runing)
			{
				State = LoopState.Pausing;
				while (State != LoopState.Paused)
					Thread.Sleep(2);
			}
		}
		public void StartStoping()
		{
			if (State == LoopState.Runing)
				State = LoopState.Stoping;
		}

		public void Continue()
		{
			if (State == LoopState.Paused)
				State = LoopState.Runing;
		}

		protected virtual void LoopOperations()
		{
		}
		private void Loop()
		{
			do
			{
				var start = DateTime.UtcNow;
				// While paused, the loop polls every 2 ms and leaves LastLoopTime unchanged.
				if (State == LoopState.Pausing || State == LoopState.Paused)
				{
					State = LoopState.Paused;
					Thread.Sleep(2);
				}
				else
				{
					// An exception from any step ends only this pass; it is logged below and the
					// loop continues.
					try
					{
						CheckTime = DateTime.Now;
						LoopOperations();

						lock (LockerAddLoopFN)
						{
							foreach (DelegateLoopFunction loopFunction in LoopFunctions)
							{
								if (loopFunction != null)
									loopFunction();
							}
						}

						if (SleepTime > 0)
						{
							AwakeEvent.WaitOne(SleepTime);
						}
					}
					catch (Exception ex)
					{
						Logs.Log(Logs.LogLevel.Error,ex, $"THREAD EXCEPTION; ID={ThreadID}; NAME={Name}; OBJ={ToString()}");
					}
					// Measures the work plus the AwakeEvent wait.
					LastLoopTime = DateTime.UtcNow - start;
				}
			} while (State != LoopState.Stoping && State != LoopState.Stoped);

			// Turning Stoping into Stoped is what ends Break's wait.
			State = LoopState.Stoped;
		}
		/// <summary>
		/// Runs on the new thread and keeps the instance in Threads, visible to the static reports,
		/// until Loop returns or throws.
		/// </summary>
		private static void ThreadCallback(Object stateInfo)
		{
			ThreadBase thread = stateInfo as ThreadBase;
			lock (ThreadsLocker)
			{
				Threads.Add(thread);
			}

			try
			{
				Thread.CurrentThread.Name = stateInfo.ToString();
				if (thread == null)
					return;
				thread.WorkThread = Thread.CurrentThread;
				thread.ThreadID = AppDomain.GetCurrentThreadId();
				Logs.Log(Logs.LogLevel.Information, "*TH; ID={0}; NAME={1}; OBJ={2}", new object[] { thread.ThreadID, thread.Name, thread.ToString() });
				thread.Loop();
			}
			catch
			{ }

			lock (ThreadsLocker)
			{
				Threads.Remove(thread);
			}
		}

		public string ThreadName
		{
			get { return Name; }
			set { Name = value; }
		}
	}
}
