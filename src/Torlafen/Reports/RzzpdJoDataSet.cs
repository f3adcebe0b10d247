/*
 * Loads per-owner fuel totals for the selected owners and period from SQL Server, then reshapes
 * them into a chart table and a result table. ReadData runs one query inside a transaction and
 * fills EntryTable with, for each owner, FuelSum (accepted positive fuel-tank changes), FuelSumD
 * (positive fuel expenses) and their difference. Recalculate then copies every row that has at
 * least one sum into ChartTable, keeping nulls, and into ResultTable, replacing nulls with zero
 * and filling Difference. Parameters must be set before either call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
	public class RzzpdJoDataSet : ReportDataSet
	{
		private RzzpdJoParamsObj mParam = null;

		public RzzpdJoDataSet()
			: base()
		{
			// These column names must match the chart series members and the query aliases that
			// Recalculate copies.
			AddColumn(ChartTable, "OwnerName", Type.GetType("System.String"));
			AddColumn(ChartTable, "FuelSum", Type.GetType("System.Double"));
			AddColumn(ChartTable, "FuelSumD", Type.GetType("System.Double"));

			AddColumn(ResultTable, "IdOwner", Type.GetType("System.Int32"));
			AddColumn(ResultTable, "OwnerName", Type.GetType("System.String"));
			AddColumn(ResultTable, "FuelSum", Type.GetType("System.Double"));
			AddColumn(ResultTable, "FuelSumD", Type.GetType("System.Double"));
			AddColumn(ResultTable, "Difference", Type.GetType("System.Double"));

		}

		public override IReportParameters Parameters
		{
			get
			{
				return mParam;
			}
			set
			{
				// Stores a copy, so later edits to the caller's object do not change the query.
				// The value must be an RzzpdJoParamsObj with non-null OrgUnits, otherwise the cast
				// or the copy throws.
				mParam = new RzzpdJoParamsObj((RzzpdJoParamsObj)value);
			}
		}

		/// <summary>
		/// izveido UnitIds komatiem atdalītu virkni
		/// </summary>
		/// <returns></returns>
		private string OrgUnitsToStr()
		{
			StringBuilder sb = new StringBuilder();
			// For {3, 7, 12} this produces "3,7,12", since every element except the last gets a
			// trailing comma. An empty array yields an empty string.
			for (int i = 0; i < mParam.OrgUnits.Length; i++)
			{
				if (i == mParam.OrgUnits.Length - 1)
				{
					sb.AppendFormat("{0}", mParam.OrgUnits[i]);
				}
				else
				{
					sb.AppendFormat("{0},", mParam.OrgUnits[i]);
				}

			}
			return sb.ToString();
		}

		/// <summary>
		/// dabū datus
		/// </summary>
		/// <returns></returns>
		public override bool ReadData()
		{
			string ids = OrgUnitsToStr();
			SqlStmt sql = null;
			try
			{
				sql = new SqlStmt(AGS.SqlConn);
				sql.InitQuery();
				sql.Append(" WITH FuelA AS ");
				sql.Append(" ( ");
				// FuelA gives, per owner, the sum of the best description's change values, each
				// rounded to one decimal place. It counts only accepted positive changes that
				// start in [start, stop) under the fuel-tank aggregation.
				sql.Append(" SELECT mo.idOwner, SUM(ROUND(b.changeVal, 1)) As FuelSum ");
				sql.Append("   FROM FuelChanges a ");
				sql.Append("   JOIN FuelChangeDesc b ON a.idFuelChange = b.idFuelChange AND b.best = 1 ");
				sql.Append("   JOIN MeasureObjects mo ON mo.idMeasureObject = a.idMeasureObject ");
				sql.Append("   JOIN FuelAgregation g ON (g.idFuelAgregation = a.idFuelAgregation) ");
				sql.Append("  WHERE a.accepted > 0 ");
				sql.Append("    and b.Start >= @start ");
				sql.Append("    and b.Start < @stop ");
				sql.Append("    and b.changeVal > 0 ");
                sql.AppendFormat(" and mo.idOwner IN ({0}) ", ids);
				sql.Append("    and g.idAggregationValue = @idAgg ");
				sql.Append("  GROUP BY mo.idOwner ");
				sql.Append(" ), ");
				sql.Append(" FuelB AS ");
				sql.Append(" ( ");
				// FuelB gives, per owner, the sum of positive fuel expense values rounded to one
				// decimal place, for dates in [start, stop]. Unlike FuelA, the stop bound here is
				// inclusive.
				sql.Append(" SELECT mo.idOwner, SUM(ROUND(ve.value, 1)) AS FuelSumD ");
				sql.Append("   FROM FMVehicleExpenses ve ");
				sql.Append("   JOIN MeasureObjects mo ON mo.idMeasureObject = ve.idVehicle ");
				sql.Append("  WHERE ve.date >= @start ");
				sql.Append("    AND ve.date <= @stop ");
				sql.Append("    and ve.value > 0 ");
				sql.Append("    AND ve.idEType = @eType ");
                sql.AppendFormat(" and mo.idOwner IN ({0}) ", ids);
				sql.Append("  GROUP BY mo.idOwner ");
				sql.Append(" ) ");
                // The left joins keep owners that have no rows in either CTE; their missing sum is
                // NULL. Difference is NULL whenever either sum is NULL, and Recalculate resolves
                // that case.
                sql.Append(" SELECT RTRIM(o.Name) as OwnerName, a.FuelSum, b.FuelSumD, ");
                sql.Append("   a.FuelSum - b.FuelSumD AS Difference, o.idOwner");
                sql.Append("   FROM Owners o ");
                sql.Append("   LEFT OUTER JOIN FuelA a ON (a.idOwner = o.idOwner) ");
                sql.Append("   LEFT OUTER JOIN FuelB b ON (b.idOwner = o.idOwner) ");
                sql.AppendFormat(" and o.idOwner IN ({0}) ", ids);

				// The dates are passed as parameters, while the owner list is written into the
				// text as integers.
				sql.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				sql.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				sql.AddParameter("@idAgg", SqlDbType.Int, (int)Torlafen.FuelAgregationDefs.FuelAgregationType.FuelTank);
				sql.AddParameter("@eType", SqlDbType.Int, (int)BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes.Fuel);

				sql.PrepareQueryAndBeginTransaction();
				EntryTable.Load(sql.Execute());
				// RowsFetched holds the number of owner rows loaded.
				RowsFetched = EntryTable.Rows.Count;
				sql.Close();
				sql.Commit();
			}
			catch (SqlException e1)
			{
				if (sql != null)
					sql.Close();
				// If the rollback itself fails, that error is logged and shown instead of the
				// original query error.
				try
				{
					if (sql != null)
						sql.Rollback();
				}
				catch (Exception ex)
				{
					Logs.Log(Logs.LogLevel.FatalError, ex);
					TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
					return false;
				}
				Logs.Log(Logs.LogLevel.FatalError, e1);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e1.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                // Runs on every path, including after the Close calls in the try and catch blocks.
                if (sql != null) sql.Close();
            }
			// On success, the result comes from the base class once the rows are loaded.
			return base.ReadData();
		}

		/// <summary>
		/// aprēķina starpību starp ievadi un patēriņu
		/// </summary>
		/// <returns></returns>
		public override bool Recalculate()
		{
			// Rows are appended, so each call adds to the rows already in ChartTable and
			// ResultTable.
			foreach (DataRow row in EntryTable.Rows)
			{
				// Owners with neither sum are skipped entirely.
				if (!DBNull.Value.Equals(row["FuelSum"]) || (!DBNull.Value.Equals(row["FuelSumD"])))
				{
					DataRow newRow = ChartTable.NewRow();
					newRow["OwnerName"] = row["OwnerName"];
					// ChartTable keeps DBNull, so the chart shows a missing sum as an empty point.
					newRow["FuelSum"] = row["FuelSum"];
					newRow["FuelSumD"] = row["FuelSumD"];
					ChartTable.Rows.Add(newRow);

					newRow = ResultTable.NewRow();
					newRow["IdOwner"] = row["idOwner"];
					newRow["OwnerName"] = row["OwnerName"];
					if (!DBNull.Value.Equals(row["FuelSum"]))
					{
						newRow["FuelSum"] = row["FuelSum"];
					}
					else
					{
						newRow["FuelSum"] = 0.0;
					}
					if (!DBNull.Value.Equals(row["FuelSumD"]))
					{
						newRow["FuelSumD"] = row["FuelSumD"];
					}
					else
					{
						newRow["FuelSumD"] = 0.0;
					}
					// Example: FuelSum 120.5 with FuelSumD null gives Difference 120.5, and
					// FuelSum null with FuelSumD 40 gives -40. Both values null cannot reach this
					// point because of the outer check.
					if ((!DBNull.Value.Equals(row["FuelSum"])) && (!DBNull.Value.Equals(row["FuelSumD"])))
					{
						newRow["Difference"] = row["Difference"];
					}
					else
					{
						if (!DBNull.Value.Equals(row["FuelSum"]))
						{
							newRow["Difference"] = row["FuelSum"];
						}
						else
						{
							newRow["Difference"] = (double)row["FuelSumD"] * -1;
						}
					}
					ResultTable.Rows.Add(newRow);
				}
			}
			UseResultTable = true;
			return true;
		}

	}
}
