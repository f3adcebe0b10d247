/*
 * Builds the rows of a fuel-fill report for one vehicle over a date range. ReadData loads route
 * and work-time lists, reads the fill expenses and then the GPS-detected fuel increases around
 * them. CalculateFuel pairs each fill with one detected increase. Recalculate then turns each
 * expense into a result row with unit price, distance and time since the previous fill,
 * consumption rates and the difference against the GPS amount. mParam must be set through
 * Parameters before ReadData, and ReadData must run before Recalculate, which reads mExpenseList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;
using Torlafen.DBTools;
using Torlafen.DataTypes;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;
using Torlafen.Utils;
using FentaTo.Log;
using Cache = FentaTo;

namespace Torlafen.Analisys
{
	/// <summary>
	/// Summary description for AvFuelPoDataSet.
	/// </summary>
	public class AvFuelPoDataSet : Torlafen.Reports.ReportDataSet
	{
		/// <summary>
		/// Holds the copy made by the Parameters setter; ReadData, GetExpenses and GetFuel read its
		/// vehicle id and date range.
		/// </summary>
		AvFuelPoParamsObj mParam = null;

		private List<RouteDynamicStat> mDynStat = new List<RouteDynamicStat>();
		/// <summary>
		/// Route list used for the distance between fills; mWorkLst is loaded with the WORK_TIME
		/// aggregation and gives the time between fills.
		/// </summary>
		private RoutesLst mRoutesLst = new RoutesLst();
		private RoutesLst mWorkLst = new RoutesLst();

		private DataTable mFuelTable = null;

		/// <summary>
		/// Fills in date order, filled by GetExpenses; each ReadData clears and reloads it.
		/// </summary>
		readonly List<ExpenseData> mExpenseList = new List<ExpenseData>();

		public AvFuelPoDataSet()
		{
			this.AddColumn(ResultTable, "TankDate", Type.GetType("System.DateTime"));
			this.AddColumn(ResultTable, "FuelType", Type.GetType("System.String"));
			this.AddColumn(ResultTable, "FuelTank", Type.GetType("System.Double"));
			this.AddColumn(ResultTable, "FuelGps", Type.GetType("System.Double"));
			this.AddColumn(ResultTable, "FuelDiff", Type.GetType("System.Double"));
			this.AddColumn(ResultTable, "FuelValue", Type.GetType("System.Double"));
			this.AddColumn(ResultTable, "InvoiceValue", Type.GetType("System.Double"));
			this.AddColumn(ResultTable, "FullTank", Type.GetType("System.String"));
			this.AddColumn(ResultTable, "PourMan", Type.GetType("System.String"));
			this.AddColumn(ResultTable, "InvoiceNr", Type.GetType("System.String"));
			this.AddColumn(ResultTable, "Counter", Type.GetType("System.Double"));
			this.AddColumn(ResultTable, "LastTankKm", Type.GetType("System.Double"));
			this.AddColumn(ResultTable, "AvgUsedFuel", Type.GetType("System.Double"));
			this.AddColumn(ResultTable, "Cost1kmbetwT", Type.GetType("System.Double"));
			this.AddColumn(ResultTable, "CounterH", Type.GetType("System.Int32"));
			this.AddColumn(ResultTable, "LastTankH", Type.GetType("System.Int32"));
			this.AddColumn(ResultTable, "AvgUsedFuelH", Type.GetType("System.Double"));
			this.AddColumn(ResultTable, "Cost1hbetw", Type.GetType("System.Double"));

			mFuelTable = new DataTable();
			((System.ComponentModel.ISupportInitialize)(mFuelTable)).BeginInit();
			mFuelTable.TableName = "FuelTable";
			DataSet.Tables.Add(mFuelTable);

			((System.ComponentModel.ISupportInitialize)(mFuelTable)).EndInit();
		}

		#region Private methods
		/// <summary>
		/// Returns an empty string both for a null id and for an id the worker cache cannot find.
		/// </summary>
		private string WorkerName(SqlInt32 idWorker)
		{
			string retVal = "";
			WorkersCache worker = AGS.CacheMgr.GetCache(DataTypes.CardFiles.FMWorkers, Cache.CacheRefreshType.OnFirstUse) as WorkersCache;

			if (idWorker.IsNull)
				return "";

			WorkerCacheObj wo = worker.TryGetItem(idWorker.Value);
			if (wo != null)
				retVal = wo.ToString();

			return retVal;
		}

		#endregion

		#region IReportDataProvider Members


		public override IReportParameters Parameters
		{
			get { return mParam; }
			// Stores a new object built from the value instead of keeping the caller's instance; a
			// value of another parameter type makes the cast throw InvalidCastException.
			set { mParam = new AvFuelPoParamsObj((AvFuelPoParamsObj)value); }
		}

		/// <summary>
		/// Returns false only after an SqlException has been logged and shown; with no expenses it
		/// returns true without calling base.ReadData.
		/// </summary>
		public override bool ReadData()
		{
			mRoutesLst.LoadList(mParam.MOID, mParam.DateStart, mParam.DateStop);
			mWorkLst.LoadList(mParam.MOID, mParam.DateStart, mParam.DateStop, SystemAgregation.WORK_TIME);

			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);

				GetExpenses(stmt);
				stmt.Close();

				if (mExpenseList.Count <= 0)
					return true;

				// Widens the GPS search by one day on each side, because CalculateFuel matches a
				// fill to a detected increase up to one day away.
				var dtStart = mExpenseList[0].Date.AddDays(-1);
				var dtStop = mExpenseList[mExpenseList.Count - 1].Date.AddDays(1);

				stmt = new SqlStmt(AGS.SqlConn);
				var fuels = GetFuel(stmt, dtStart, dtStop);
				stmt.Close();

				// Works only when mExpenseList is in date order and fuels are in start order,
				// which both queries provide through ORDER BY.
				CalculateFuel(mExpenseList, fuels);
			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				if (stmt != null)
					stmt.Close();
				FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (stmt != null)
					stmt.Close();
			}
			return base.ReadData();
		}

		class ExpenseData
		{
			public DateTime Date;
			public double Value;
			/// <summary>
			/// Null when the database cost is NULL; Recalculate then leaves InvoiceValue and
			/// FuelValue empty.
			/// </summary>
			public double? Cost;
			public string Info;
			public int? IdWorker;
			/// <summary>
			/// Stays 0 when no GPS increase is matched, so FuelDiff then equals the whole filled
			/// amount.
			/// </summary>
			public double FuelGps;

			public override string ToString()
			{
				return string.Format("[{0}|{1}|{2}|{3}]", Date, Value, Cost, FuelGps);
			}
		}
		class FuelGps
		{
			public DateTime Start;
			public DateTime Stop;
			public double Value;

			public override string ToString()
			{
				return string.Format("[{0}|{1}|{2}]", Start, Value, Stop);
			}
		}

		/// <summary>
		/// When GPS events outnumber fills, it first merges neighbouring events that are split by a
		/// short pause. Then it gives each fill the nearest remaining event.
		/// </summary>
		private void CalculateFuel(List<ExpenseData> expenses, List<FuelGps> fuels)
		{
			var diff = fuels.Count - expenses.Count;

			// Each pass merges the adjacent pair with the smallest gap under one hour. Example:
			// events ending 10:00, starting 10:20 and 15:00 with two fills give diff 1, so the
			// first two merge.
			for (var i = 0; i < diff; i++)
			{
				FuelGps fsel1 = null;
				FuelGps fsel2 = null;
				long maxd = long.MaxValue;
				for (var j = 0; j < fuels.Count - 1; j++)
				{
					var ff = Math.Abs(fuels[j].Stop.Ticks - fuels[j + 1].Start.Ticks);
					if (ff < maxd)
					{
						if (ff < TimeSpan.FromHours(1).Ticks)
						{
							maxd = ff;
							fsel1 = fuels[j];
							fsel2 = fuels[j + 1];
						}
					}
				}

				// No gap under one hour remains, so later passes would find nothing either.
				if (fsel1 == null)
					break;

				fsel1.Value += fsel2.Value;
				fsel1.Stop = fsel2.Stop;

				fuels.Remove(fsel2);
			}

			// Fills are matched in date order and a used event is removed, so no event goes to two
			// fills. An event is picked only if its start lies within one day of the fill.
			foreach (var expense in expenses)
			{
				FuelGps fsel = null;
				var maxd = long.MaxValue;
				foreach (var fg in fuels)
				{
					var ff = Math.Abs(expense.Date.Ticks - fg.Start.Ticks);
					if (ff < maxd)
					{
						if (ff < TimeSpan.FromDays(1).Ticks)
						{
							maxd = ff;
							fsel = fg;
						}
					}
				}

				if (fsel != null)
				{
					expense.FuelGps = fsel.Value;
					fuels.Remove(fsel);
				}
			}
		}

		/// <summary>
		/// Reads expenses of type 1 for the vehicle inside the user's date range, ordered by date.
		/// </summary>
		private void GetExpenses(SqlStmt stmt)
		{
			stmt.InitQuery();
			stmt.Query =
				" SELECT date, value, cost, info, idWorker " +
				" FROM FMVehicleExpenses " +
				" WHERE idVehicle = @idMeasureObject " +
				" AND idEType = @idType " +
				" AND date >= @start " +
				" AND date <= @stop " +
				" ORDER BY date ";

			stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
			stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
			stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
			stmt.AddParameter("@idType", SqlDbType.Int, 1);
			stmt.PrepareQuery();

			stmt.Execute();

			mExpenseList.Clear();

			while (stmt.Read())
			{
				mExpenseList.Add(new ExpenseData
				{
					Date = stmt.GetDateTime(0),
					Value = stmt.GetDouble(1),
					Cost = stmt.IsNull(2) ? (double?)null : (double)stmt.GetDecimal(2),
					Info = stmt.GetString(3),
					IdWorker = stmt.IsNull(4) ? (int?)null : (int?)stmt.GetInt32(4),
				});
			}

			RowsFetched = mExpenseList.Count;
			Tick(RowsFetched);
		}

		/// <summary>
		/// Takes only accepted changes, only their description marked best, and only positive
		/// values overlapping the window. The start &lt; stop and stop &gt; start test also catches
		/// events that run past either edge.
		/// </summary>
		const string FuelSQL =
			" SELECT fb.start, fb.stop, fb.changeVal " +
			" FROM FuelChanges fc " +
			" JOIN FuelChangeDesc fb ON fb.idFuelChange = fc.idFuelChange AND fb.best = 1 " +
		" WHERE fc.accepted > 0 AND fc.idMeasureObject = @idMeasureObject " +
		" AND fb.changeVal > 0 " +
		" AND fb.start < @stop " +
		" AND fb.stop > @start " +
		" ORDER BY fb.start";


		private List<FuelGps> GetFuel(SqlStmt stmt, DateTime start, DateTime stop)
		{
			stmt.InitQuery();
			stmt.Query = FuelSQL;

			stmt.AddParameter("@start", SqlDbType.DateTime, start);
			stmt.AddParameter("@stop", SqlDbType.DateTime, stop);
			stmt.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
			stmt.PrepareQuery();

			stmt.Execute();

			var res = new List<FuelGps>();

			while (stmt.Read())
			{
				res.Add(new FuelGps
				{
					Start = stmt.GetDateTime(0),
					Stop = stmt.GetDateTime(1),
					Value = stmt.GetDouble(2),
				});
			}

			return res;
		}

		/// <summary>
		/// Counter is written only when it parses as a number in invariant culture. A missing Full
		/// element counts as a full tank.
		/// </summary>
		private void FillFieldsFromXml(string txt, DataRow row)
		{
			if (string.IsNullOrEmpty(txt))
				return;
			XMLDocSupport xmlSupport = new XMLDocSupport();
			xmlSupport.LoadXML(txt);

			double counter;
			if (double.TryParse(xmlSupport.GetValue("/Counter", ""), System.Globalization.NumberStyles.Any,
				System.Globalization.CultureInfo.InvariantCulture, out counter))
			{
				row["Counter"] = counter;
			}
			row["FuelType"] = xmlSupport.GetValue("/FuelType", "");

			bool full = xmlSupport.GetValue("/Full", true);
			row["FullTank"] = full ? "TAK" : "NIE";

			row["InvoiceNr"] = xmlSupport.GetValue("/InvoiceNumber", "");
		}

		/// <summary>
		/// Builds one row per expense in date order; the previous fill's date bounds the distance
		/// and time for the next row.
		/// </summary>
		public override bool Recalculate()
		{
			DateTime lastDate = DateTime.MinValue;

			foreach (var expense in mExpenseList)
			{
				DataRow TankDataRow = ResultTable.NewRow();

				TankDataRow["TankDate"] = expense.Date;
				TankDataRow["FuelTank"] = expense.Value;

				if (expense.Info != null)
				{
					FillFieldsFromXml(expense.Info, TankDataRow);
				}

				if (expense.IdWorker != null)
				{
					var SqlWorkerId = new SqlInt32(expense.IdWorker.Value);
					TankDataRow["PourMan"] = WorkerName(SqlWorkerId);
				}

				if (expense.Cost != null)
				{
					TankDataRow["InvoiceValue"] = expense.Cost.Value;
					if (TankDataRow["FuelTank"] != DBNull.Value)
					{
						double fuelVal = (double)TankDataRow["FuelTank"];
						if (fuelVal != 0)
						{
							// Unit price: a cost of 600 for 100 units of fuel gives 6.
							TankDataRow["FuelValue"] = expense.Cost.Value / fuelVal;
						}
					}
				}

				// The first fill has no previous date, so its distance, time and consumption
				// columns stay empty.
				if (lastDate > DateTime.MinValue)
				{
					double len = mRoutesLst.GetLen(lastDate, expense.Date);
					TankDataRow["LastTankKm"] = len;
					int time = mWorkLst.GetTime(lastDate, expense.Date);
					TankDataRow["LastTankH"] = time;
				}
				lastDate = expense.Date;

				if (TankDataRow["LastTankKm"] != DBNull.Value && TankDataRow["FuelTank"] != DBNull.Value)
				{
					double fuelTank = (double)TankDataRow["FuelTank"];
					double lastTankKm = (double)TankDataRow["LastTankKm"];
					if (lastTankKm != 0)
					{
						// Consumption per 100 km: 50 units over 625 km gives 8.
						TankDataRow["AvgUsedFuel"] = fuelTank / lastTankKm * 100;
					}

					// Time-based consumption is computed only when LastTankKm is also set, because
					// of the enclosing check.
					if (TankDataRow["LastTankH"] != DBNull.Value)
					{
						var lTH = (int)TankDataRow["LastTankH"];
						if (lTH != 0)
						{
							// Example: 40 units with a time value of 7200 gives 3600 × 40 / 7200 =
							// 20.
							TankDataRow["AvgUsedFuelH"] = 3600d * fuelTank / lTH;
						}
					}
				}

				TankDataRow["FuelGps"] = expense.FuelGps;
				TankDataRow["FuelDiff"] = (double)TankDataRow["FuelTank"] - expense.FuelGps;

				ResultTable.Rows.Add(TankDataRow);
			}

			// Tells the base report to show ResultTable.
			UseResultTable = true;
			return true;
		}

		#endregion
	}
}
