/*
 * Loads fuel figures per measure object for a period and reshapes them into a table the chart can
 * bind to. The constructor defines ChartTable with a name column and three single-precision fuel
 * columns. ReadData resolves the selected objects or car tags into measure object ids, runs one
 * prepared query per id and adds the result rows to EntryTable. Recalculate then copies those rows
 * into ChartTable with the loss sign flipped. Parameters must be set before ReadData, which reads
 * the ids, dates and work aggregate from them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Dundas.Charting.WinControl;

using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Reports;

namespace Torlafen.Reports
{
    public class RzzpPoDataSet : ReportDataSet
	{
        RzzpPoParamsObj mParam = null;

        public RzzpPoDataSet()
        {
            // Column names match the ValueMemberX and ValueMembersY settings in RzzpPoChart, so
            // the series can bind to them directly.
            AddColumn(ChartTable, "MoName", Type.GetType("System.String"));
            AddColumn(ChartTable, "FuelTank", Type.GetType("System.Single"));
            AddColumn(ChartTable, "FuelLoss", Type.GetType("System.Single"));
            AddColumn(ChartTable, "Fuel", Type.GetType("System.Single"));
        }

        public override IReportParameters Parameters
        {
            get { return mParam; }

            // Stores a new RzzpPoParamsObj built from the given value. A value of another
            // parameters type throws InvalidCastException.
            set { mParam = new RzzpPoParamsObj((RzzpPoParamsObj)value); }
        }

        public override bool ReadData()
        {
            SqlStmt stmt = null;

            // Resets the progress count so it starts from zero for this read.
            RowsFetched = 0;
            
            List<int> mos = mParam.GetLstMOsFromCarTags(mParam.MoList, AGS.IntListToStr(mParam.MoList));

            // A null or empty id list leaves nothing to query, so the read returns false before a
            // connection is made.
            if (mos == null)
            {
                return false;
            }

            if (mos.Count == 0)
            {
                return false;
            }

            
            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                stmt.InitQuery();
                // The base CTE sums, per measure object, the seconds and the rounded distance of
                // work-aggregate events that overlap the period. The conditions on ev in its WHERE
                // clause drop objects that have no such events, and the inner join on base below
                // then drops their fuel rows too.
                stmt.Append(" WITH base AS ( ");
                stmt.Append(" SELECT mo.idMeasureObject, ");
                stmt.Append("        SUM(DATEDIFF(second, ev.start, ev.stop)) as routeTime, ");
                stmt.Append("        SUM(ROUND(ev.distance,1)) as distance ");

                stmt.Append("   FROM MeasureObjects mo ");
                stmt.Append("   LEFT JOIN EventConditions ec ON (ec.idAggregateValue = @idWorkAgg) ");
                stmt.Append("   LEFT JOIN Events ev ON (ev.idEventCondition = ec.idEventCondition AND ev.idMeasureObject = mo.idMeasureObject) ");
                stmt.Append("  WHERE mo.idMeasureObject = @idMo ");
                stmt.Append("    AND ev.start < @stop ");
                stmt.Append("    AND ev.stop > @start ");
                stmt.Append("  GROUP BY mo.idMeasureObject )");

                // fuelUsage is negative for consumption, and only such rows pass the final WHERE,
                // so negating it gives a positive Fuel.
                stmt.Append(" SELECT -fu.fuelUsage AS Fuel, fu.fuelTank AS FuelTank, fu.fuelTankCnt AS TankCnt, ");
                stmt.Append("        fu.fuelLoss AS FuelLoss, fu.fuelLossCnt AS LossCnt, fu.idMeasureObject, ");
                stmt.Append("        fu.fuelStart AS LevelStart, fu.fuelStop AS LevelStop, ");
                stmt.Append("        RTRIM(mo.Name) AS MoName, RTRIM(o.Name) As OwnerName, b.routeTime AS WorkTime, ");
                stmt.Append("        b.distance AS Distance, ");
                // Dividing by 3600.0 keeps the hour value decimal. For example, fuelUsage -30 over
                // 7200 s gives 30 / 2.0 = 15 per hour, and -30 over 250 km gives 12 per 100 km. A
                // zero time or distance yields NULL instead of a division error.
                stmt.Append("        CASE WHEN b.routeTime <> 0 THEN -fu.fuelUsage / (b.routeTime / 3600.0) ELSE NULL END AS Average, ");
                stmt.Append("        CASE WHEN b.distance <> 0 THEN -fu.fuelUsage / b.distance * 100 ELSE NULL END AS AverageKM ");
                stmt.Append("   FROM fuelUsage2(NULL, @idMo, @start, @stop, 0, @idWorkAgg) fu ");
                stmt.Append("   JOIN MeasureObjects mo ON (mo.idMeasureObject = fu.idMeasureObject)");
                stmt.Append("   JOIN base b ON (b.idMeasureObject = fu.idMeasureObject)");
                stmt.Append("   LEFT JOIN Owners o ON (mo.idOwner = o.idOwner)");
                stmt.Append("  WHERE fu.fuelUsage < 0 ");
                // @idMo is added first and without a value because the loop sets it by index 0.
                // Reordering these parameters would make SetValue(0, ...) change a different one.
                stmt.AddParameter("@idMo", SqlDbType.Int);
                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@idWorkAgg", SqlDbType.Int, mParam.AggValue);
                // Prepared once and then executed once per measure object id.
                stmt.PrepareQuery();

                foreach (int mo in mos)
                {
                    stmt.SetValue(0, mo);
                    // Rows for each object are loaded into EntryTable. RowsFetched is its running
                    // row count, which is passed to Tick.
                    EntryTable.Load(stmt.Execute());
                    RowsFetched = EntryTable.Rows.Count;
                    // The reader must be closed before the same statement runs for the next id.
                    stmt.CloseReader();
                    Tick(RowsFetched);
                }
                stmt.Close();
            }
            catch (System.Data.SqlClient.SqlException sqlExc)
            {
                // On a database error the statement is closed, the error is logged and shown in a
                // localized message, and the read fails. Other exception types propagate.
                if (stmt != null)
                    stmt.Close();
                Logs.Log(Logs.LogLevel.Error, sqlExc);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + sqlExc.Message, LC.Localizer["Messages.SqlError"],
                  MessageBoxButtons.OK, MessageBoxIconA.Warning);
                return false;
            }
            finally
            {
                // Closes the statement on every exit path, including a successful return.
                stmt?.Close();
            }
            
            // After a successful read, the base class decides the result.
            return base.ReadData();
        }

        public override bool Recalculate()
        {
            DataRow chartRow;
            // Copies each loaded row into ChartTable, keeping only the columns the chart series
            // bind to.
            foreach (DataRow anRow in EntryTable.Rows)
            {
                chartRow = ChartTable.NewRow();
                chartRow["MoName"] = anRow["MoName"];
                chartRow["FuelTank"] = anRow["FuelTank"];
                chartRow["Fuel"] = anRow["Fuel"];
                // Negates FuelLoss for plotting, so -4.5 becomes 4.5. The unboxing cast requires
                // the loaded value to be exactly a float. DBNull is copied unchanged.
                if (!DBNull.Value.Equals(anRow["FuelLoss"])) chartRow["FuelLoss"] = -1.0f * (float)anRow["FuelLoss"];
                else chartRow["FuelLoss"] = anRow["FuelLoss"];
                ChartTable.Rows.Add(chartRow);
            }
            return true;
        }
	}


}
