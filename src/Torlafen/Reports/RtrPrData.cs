/*
 * One row of a worker and vehicle report, whose RowType marks it as a vehicle data row, a worker
 * heading, a worker summary or a grand total. RowName and StopsTime work out the shown name and
 * stop time from RowType, and summary rows carry their stop total in StopsTimeSum. Copy and the
 * copy constructor duplicate the same fields. CompareTo orders rows by worker name, then by
 * vehicle name.
 */
using System;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.ResData;
using XPTable.Models;

namespace Torlafen.Reports
{
	public class RtrPrData : IComparable
	{
		public int? IdWorker = null;
		public string WorkerName = string.Empty;

		public int? IdMeasureObj = null;
		public string VehicleName = string.Empty;

		public string OwnerName = string.Empty;
		public int VehiclesCount = 0;
		public double Distance = 0.0;
		public int RoutesCount = 0;
		public int RoutesTime = 0;
		public DateTime? WorkStart = null;
		public DateTime? WorkStop = null;
		public ERowType RowType = 0;
		public int? StopsTimeSum;

		/// <summary>
		/// WorkerSummary and Summary rows return the precomputed StopsTimeSum. Other rows take the
		/// work span minus RoutesTime, in seconds, or null if either bound is missing. Example:
		/// 08:00–16:00 is 28800 s; with RoutesTime 20000 the result is 8800.
		/// </summary>
		public int? StopsTime
		{
			get
			{
				if ((RowType == ERowType.WorkerSummary) ||
					(RowType == ERowType.Summary))
					return StopsTimeSum;

				int? Time = null;

				if (WorkStart != null && WorkStop != null)
				{
					// The cast drops fractional seconds, and the result is negative when
					// RoutesTime is longer than the span.
					Time = (int)((DateTime)WorkStop - (DateTime)WorkStart).TotalSeconds - RoutesTime;						
				}

				return Time;
			}
		}

		public RtrPrData()
		{
		}

		public RtrPrData(RtrPrData it)
		{
			this.IdWorker = it.IdWorker;
			this.WorkerName = it.WorkerName;
			this.IdMeasureObj = it.IdMeasureObj;
			this.VehicleName = it.VehicleName;
			this.OwnerName = it.OwnerName;
			this.VehiclesCount = it.VehiclesCount;
			this.Distance = it.Distance;
			this.StopsTimeSum = it.StopsTimeSum;
			this.RoutesCount = it.RoutesCount;
			this.RoutesTime = it.RoutesTime;
			this.WorkStart = it.WorkStart;
			this.WorkStop = it.WorkStop;
			this.RowType = it.RowType;
		}

		/// <summary>
		/// Worker heading and worker summary rows show the worker name and data rows the vehicle
		/// name. The total row shows a fixed label, and any other type shows an empty string.
		/// </summary>
		public string RowName
		{
			get
			{
				if (RowType == ERowType.WorkerSummary)
					return this.WorkerName;

				if (RowType == ERowType.Data)
					return this.VehicleName;

				if (RowType == ERowType.Summary)
					return "Razem";

				if (RowType == ERowType.WorkerInfo)
					return this.WorkerName;

				return "";
			}
		}

		public RtrPrData Copy()
		{
			RtrPrData NewCopy = new RtrPrData();
			NewCopy.IdWorker = this.IdWorker;
			NewCopy.WorkerName = this.WorkerName;
			NewCopy.IdMeasureObj = this.IdMeasureObj;
			NewCopy.VehicleName = this.VehicleName;
			NewCopy.OwnerName = this.OwnerName; 
			NewCopy.VehiclesCount = this.VehiclesCount;
			NewCopy.Distance = this.Distance;
			NewCopy.StopsTimeSum = this.StopsTimeSum;
			NewCopy.RoutesCount = this.RoutesCount;
			NewCopy.RoutesTime = this.RoutesTime;
			NewCopy.WorkStart = this.WorkStart;
			NewCopy.WorkStop = this.WorkStop;
			NewCopy.RowType = this.RowType;

			return NewCopy;
		}

		#region IComparable Members

		public int CompareTo(object obj)
		{
			// An argument that is not an RtrPrData throws InvalidCastException, and a null
			// argument throws NullReferenceException. A null name on this row also throws.
			RtrPrData it = (RtrPrData)obj;
			int res = 0;

			// The string comparison is culture-sensitive. For example, rows (B, X) and (A, Z) sort
			// with A first, and two rows for worker A are then ordered by vehicle name.
			res = this.WorkerName.CompareTo(it.WorkerName);

			if (res == 0)
				return this.VehicleName.CompareTo(it.VehicleName);

			return res;
		}
		#endregion

	}
}
