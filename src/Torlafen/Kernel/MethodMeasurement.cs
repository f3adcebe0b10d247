namespace Torlafen.Kernel
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using FentaTo.Log;

	/// <summary>
	/// Class to log the method execution
	/// </summary>
	/// <example>
	/// <code>
	/// MethodMeasurement mm = new MethodMeasurement();
	/// mm.StartMeasure("TheMethodName");
	/// . . . / method tested
	/// mm.StopMeasure("TheMethodName");
	/// </code></example>
	public class MethodMeasurement
	{
		/// <summary>
		/// One accumulating entry per method name, created on first start.
		/// </summary>
		private Dictionary< string, MethodMeasure > Measures = new Dictionary< string, MethodMeasure >();

		/// <summary>
		/// Constructor
		/// </summary>
		public MethodMeasurement()
		{
		}

		/// <summary>
		/// Repeated starts on the same name add to the same stopwatch, so the time is the total
		/// over all runs.
		/// </summary>
		public void StartMeasure(string methodName)
		{
			MethodMeasure methodMeasure;

			if (!Measures.TryGetValue(methodName, out methodMeasure))
			{
				methodMeasure = new MethodMeasure(methodName);
				Measures.Add(methodName, methodMeasure);
			}

			methodMeasure.Start();
		}

		/// <summary>
		/// Finish the method execution timer
		/// </summary>
		public void StopMeasure( string methodName )
		{
			MethodMeasure methodMeasure;

			if (!Measures.TryGetValue(methodName, out methodMeasure))
			{
				return;
			}

			// An unknown name is ignored, so a stop without a start changes nothing.
			methodMeasure.Stop();
		}

		/// <summary>
		/// Return the report for the method (or methods)
		/// </summary>
		public void Report()
		{
			// Prints the total and average per name, then discards all entries so the next report
			// starts from zero.
			foreach (MethodMeasure info in Measures.Values)
			{
				Console.WriteLine("{0} : {1:F3} ms (avg. {2:F3})", info.Name, info.Timer.Elapsed.TotalMilliseconds, info.AverageTime);
			}
			Measures.Clear();
			Console.WriteLine();
		}

		/// <summary>
		/// Same as Report but writes to the profiling log; it also clears the entries.
		/// </summary>
		public void LogReport()
		{
			foreach (MethodMeasure info in Measures.Values)
			{
				Logs.Log( Logs.LogLevel.Trace, "{0} : {1:F3} ms (avg. {2:F3})", info.Name, info.Timer.Elapsed.TotalMilliseconds, info.AverageTime );
			}
			Measures.Clear();
		}
	}

	/// <summary>
	/// Internal class for store the method execution time
	/// </summary>
	internal class MethodMeasure
	{
		public string Name;
		public Stopwatch Timer;
		public int ExecutionCount;

		/// <summary>
		/// Total elapsed divided by completed stops, for example 3 stops totalling 30 ms give 10
		/// ms. Before any stop it is 0.
		/// </summary>
		public double AverageTime
		{
			get
			{
				if (ExecutionCount <= 0) return 0;

				return Timer.Elapsed.TotalMilliseconds / (double)ExecutionCount;
			}
		}

		public MethodMeasure(string name)
		{
			Name = name;
			Timer = new Stopwatch();
		}

		public override bool Equals(object obj)
		{
			MethodMeasure temp = obj as MethodMeasure;
			return temp != null && Name.Equals(temp.Name);
		}

		public override int GetHashCode()
		{
			return Name.GetHashCode();
		}

		internal void Start()
		{
			Timer.Start();
		}

		internal void Stop()
		{
			// Counts only on stop, so a run still in progress adds time but not a count.
			ExecutionCount++;
			Timer.Stop();
		}
	}

}
