/*
 * Builds a fuel-cost report for the vehicles in the parameters. ReadData runs one prepared query
 * per vehicle and appends refuelling totals, cost, work time and distance to EntryTable.
 * Recalculate then turns each entry row into a FuelCostData item, and RecalcPrintTable writes
 * those items with their derived figures into ResultTable. ReadData has to run before Recalculate,
 * and RecalcPrintTable works only on the list Recalculate built.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.Reports;
using Torlafen.DBTools;

using FentaTo.Log;
using Torlafen.LangTools;


namespace Torlafen.Analisys
{
    /// <summary>
    /// Rozsirena trida o spotremu vozidla na zaklade tankovani za obdobi 
    /// </summary>
    public class AvFuelDataSet : ReportDataSet
    {
        AvFuelParamsObj mParam;
        /// <summary>
        /// Holds one item per fetched row; Recalculate rebuilds it from scratch and
        /// RecalcPrintTable reads it.
        /// </summary>
        private FuelCostDataList mFuelCostList = new FuelCostDataList();

        public AvFuelDataSet()
        {
            AddColumn(ResultTable, "IdMO", typeof(System.Int32));
            AddColumn(ResultTable, "FuelTank", typeof(System.Int32));
            AddColumn(ResultTable, "Distance", typeof(System.Double));
            AddColumn(ResultTable, "AvsUsage100km", typeof(System.Double));
            AddColumn(ResultTable, "Cost", typeof(System.Double));
            AddColumn(ResultTable, "Cost1km", typeof(System.Double));
            AddColumn(ResultTable, "WorkTime", typeof(System.Double));
            AddColumn(ResultTable, "AvgUsageH", typeof(System.Double));
            AddColumn(ResultTable, "Cost1H", typeof(System.Double));
            AddColumn(ResultTable, "FuelCost", typeof(System.Double));
            AddColumn(ResultTable, "CostPercent", typeof(System.Double));
            AddColumn(ResultTable, "MoName", typeof(System.String));
        }

        public DataTable FuelCostTable
        {
            get { return ResultTable; }
        }

        public FuelCostDataList FuelCostList
        {
            get {return mFuelCostList;}
        }

        public override IReportParameters Parameters
        {
            get { return mParam; }
            // Stores a new AvFuelParamsObj constructed from the given value instead of the value
            // itself; a value of another type throws InvalidCastException.
            set { mParam = new AvFuelParamsObj((AvFuelParamsObj)value); }
        }

        /// <summary>
        /// Precte data z tabulky FMVehicleExpenses do EntryTable
        /// </summary>
        /// <returns>Uspech/neuspech</returns>
        public override bool ReadData()
        {
            SqlStmt stmt = null;

			try
			{
				stmt = new SqlStmt(AGS.SqlConn);

				stmt.InitQuery();
				// The CTE sums event duration in seconds and event distance for the vehicle,
				// taking only events whose condition is tied to aggregate @idWorkAgg and that
				// overlap the period (start before @stop, stop after @start).
				stmt.Append(" WITH base AS ( ");
                stmt.Append(" SELECT mo.idMeasureObject, ");
                stmt.Append("        SUM(DATEDIFF(second, ev.start, ev.stop)) as routeTime, ");
                stmt.Append("        SUM(ev.distance) as distance ");
                stmt.Append("   FROM MeasureObjects mo ");
                stmt.Append("   LEFT JOIN EventConditions ec ON (ec.idAggregateValue = @idWorkAgg) ");
                stmt.Append("   LEFT JOIN Events ev ON (ev.idEventCondition = ec.idEventCondition AND ev.idMeasureObject = mo.idMeasureObject) ");
                stmt.Append("  WHERE mo.idMeasureObject = @idMo ");
                stmt.Append("    AND ev.start < @stop ");
                stmt.Append("    AND ev.stop > @start ");
                stmt.Append("  GROUP BY mo.idMeasureObject )");
                // Expense rows are summed per vehicle for expense type 1 with positive values and
                // dates inside the inclusive range; the outer join keeps a vehicle that has no CTE
                // row, leaving WorkTime and Distance null.
                stmt.Append(" SELECT ve.idVehicle AS IdMO,  SUM(ve.value) AS FuelTank, SUM(ve.cost) AS Cost, RTRIM(mo.Name) AS MoName,   ");
                stmt.Append(" b.routeTime AS WorkTime,  b.distance AS Distance    ");
                stmt.Append(" FROM FMVehicleExpenses ve    ");
                stmt.Append(" JOIN MeasureObjects mo ON (mo.idMeasureObject = ve.idVehicle)    ");
                stmt.Append(" LEFT OUTER JOIN base b ON (b.idMeasureObject = ve.idVehicle)   ");
                stmt.Append(" WHERE ve.date >= @start AND ve.date <= @stop AND ve.idVehicle = @idMo  AND ve.value > 0 AND ve.idEType = 1  ");
                stmt.Append(" GROUP BY ve.idVehicle, mo.Name, b.routeTime, b.distance  ");

				// @idMo is added first without a value because it is index 0, which SetValue
				// changes for each vehicle while the other parameters stay fixed.
				stmt.AddParameter("@idMo", SqlDbType.Int);
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idWorkAgg", SqlDbType.Int, 1);

				stmt.PrepareQuery();

				foreach(int mo in mParam.MOList)
				{
					stmt.SetValue(0, mo);

					// Each execution appends to EntryTable, so RowsFetched is the running total
					// over all vehicles so far, not the count for this one; the reader is closed
					// before the next execution.
					EntryTable.Load(stmt.Execute(CommandBehavior.Default));
					RowsFetched = EntryTable.Rows.Count;
					stmt.CloseReader();
					Tick(RowsFetched);
				}
				stmt.Close();
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				// On an SQL error the statement is closed, the error logged and shown, and false
				// returned without calling the base ReadData.
				if(stmt != null) stmt.Close();
				Logs.Log(Logs.LogLevel.FatalError, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
				return false;
			}
			finally
			{
				if(stmt != null) stmt.Close();
			}

            return base.ReadData();
        }

        /// <summary>
        /// Prekalkuluj obsahu donacitane zjedayvaci stul
        /// </summary>
        /// <returns></returns>
        public override bool Recalculate()
        {
            mFuelCostList.Clear();

            // One FuelCostData per entry row; a DBNull column, such as WorkTime for a vehicle
            // without events, leaves that field at its default.
            foreach (DataRow dr in EntryTable.Rows)
            {
                FuelCostData data = new FuelCostData();
                data.IdMO = (int)dr["IdMO"];

                if(!DBNull.Value.Equals(dr["MoName"])) data.MoName = dr["MoName"].ToString();
                // The casts follow the query's result types: the DATEDIFF sum is read as int, and
                // the Cost sum as decimal converted to double.
                if(!DBNull.Value.Equals(dr["WorkTime"])) data.WorkTime = (int)dr["WorkTime"];
                if(!DBNull.Value.Equals(dr["FuelTank"])) data.SumTank = (double)dr["FuelTank"];
                if(!DBNull.Value.Equals(dr["Distance"])) data.Distance = (double)dr["Distance"];
                if(!DBNull.Value.Equals(dr["Cost"])) data.Cost = decimal.ToDouble((decimal)dr["Cost"]); 
                mFuelCostList.Add(data);
            }

            RecalcPrintTable();

            UseResultTable = true;

            return true; 
        }

        /// <summary>
        /// Prekalkuluj navazny obsah inf. souboru
        /// </summary>
        public void RecalcPrintTable()
        {
            // ResultTable is cleared first so that repeated calls don't duplicate rows.
            ResultTable.Clear();

            foreach (FuelCostData fd in this.mFuelCostList)
            {
                DataRow dr = ResultTable.NewRow();

                dr["IdMO"] = fd.IdMO;
                dr["MoName"] = fd.MoName;
                dr["Distance"] = fd.Distance;
                dr["WorkTime"] = fd.WorkTime;
                dr["FuelTank"] = fd.SumTank;
                dr["Cost"] = fd.Cost;
                dr["AvsUsage100km"] = fd.AvsUsage100km;
                dr["Cost1km"] = fd.Cost1km;
                dr["AvgUsageH"] = fd.AvgUsageH;
                dr["Cost1H"] = fd.Cost1H;
                dr["FuelCost"] = fd.FuelCost;
                // Each row's share is computed against the total cost of the whole list; with
                // costs 300 and 100, both rows receive 400 as the total.
                dr["CostPercent"] = fd.CostPercent(mFuelCostList.SumCost());
                ResultTable.Rows.Add(dr);
            }
        }
    }
}
