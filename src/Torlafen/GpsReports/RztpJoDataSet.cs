/*
 * Loads, for a set of organisational units and a time range, the summed route length, route time,
 * route count and fuel usage of each unit from the SQL database. Parameters stores a new
 * RztpJoParamsObj built from the value given. ReadData runs one grouped query into EntryTable and
 * then one fuel query per unit into FuelTable. Recalculate copies each unit's fuel figure into
 * EntryTable and adds a matching OwnerName and RouteLen row to ChartTable for the chart.
 * Recalculate depends on the tables that ReadData filled, so ReadData must run first.
 */
using System;
using System.ComponentModel;
using System.Data;
using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Reports;

namespace Torlafen.GpsReports
{
	/// <summary>
	/// Zbior danych dla raportu RZTP_JO: raport_zbiorczy_trasy_pokonane_jednostki_organizacyjne.
	/// </summary>
	public class RztpJoDataSet : ReportDataSet
    {
        /// <summary>
        /// Raw fuel query results. The table is added to the same DataSet as the other tables but
        /// is read only by GetFuelUsage.
        /// </summary>
        private DataTable mFuelTable = null;
        /// <summary>
        /// Set only through Parameters. ReadData reads OrgUnits and the dates from it, so it must
        /// be assigned before ReadData.
        /// </summary>
        private RztpJoParamsObj mParam = null;

        public RztpJoDataSet() :
            base()
		{
            // EntryTable includes UsedFuel even though the first query returns no such column. It
            // stays empty until Recalculate fills it.
            base.AddColumn(EntryTable, "idOwner", Type.GetType("System.Int32"));
            base.AddColumn(EntryTable, "OwnerName", Type.GetType("System.String"));
            base.AddColumn(EntryTable, "RouteLen", Type.GetType("System.Double"));
            base.AddColumn(EntryTable, "RouteTime", Type.GetType("System.Int32"));
            base.AddColumn(EntryTable, "RoutesCnt", Type.GetType("System.Int32"));
            base.AddColumn(EntryTable, "UsedFuel", Type.GetType("System.Double"));

            base.AddColumn(ChartTable, "OwnerName", Type.GetType("System.String"));
            base.AddColumn(ChartTable, "RouteLen", Type.GetType("System.Double"));

            // FuelTable
			mFuelTable = new DataTable();
            ((ISupportInitialize)(mFuelTable)).BeginInit();
			mFuelTable.TableName = "FuelTable";
            this.DataSet.Tables.Add(mFuelTable);
            ((ISupportInitialize)(mFuelTable)).EndInit();
		}

        public override IReportParameters Parameters
        {
            get { return this.mParam; }
            set
            {
                // Casts the value and wraps it in a new RztpJoParamsObj, so a value of any other
                // type throws here.
                this.mParam = new RztpJoParamsObj((RztpJoParamsObj)value);
            }
        }

        /// <summary>
        /// Odczytuje dane o trasach dla jednostki.
        /// </summary>
        public override bool ReadData()
		{
            SqlStmt sql = null;
            System.Text.StringBuilder oUnTab = new System.Text.StringBuilder();

            // Joins the unit ids with commas for the IN list: {3, 7, 12} gives "3,7,12", and the
            // last id gets no trailing comma.
            for (int i = 0; i < this.mParam.OrgUnits.Length; i++)
            {
                if (i == this.mParam.OrgUnits.Length - 1)
                {
                    oUnTab.AppendFormat("{0}", this.mParam.OrgUnits[i]);
                }
                else
                {
                    oUnTab.AppendFormat("{0},", this.mParam.OrgUnits[i]);
                }
            }

            try
            {
                sql = new SqlStmt(AGS.SqlConn);
                sql.InitQuery();
                sql.Append(" WITH base AS ( ");
                // Each event's distance is rounded to one decimal before summing. RouteTime is the
                // sum of event durations in seconds, so events of 10 and 20 minutes give 1800.
                sql.Append(" SELECT mo.idOwner, SUM(ROUND(ev.distance,1)) AS RouteLen, SUM(DATEDIFF(second, ev.start, ev.stop)) AS RouteTime, ");
                sql.Append(" COUNT(ev.idEventCondition) as RoutesCnt ");
                sql.Append(" FROM MeasureObjects mo ");
                sql.Append(" JOIN Events ev ON (ev.idMeasureObject = mo.idMeasureObject) ");
                // Only events whose condition has the aggregate value bound to @idWorkAgg below
                // are counted.
                sql.Append(" JOIN EventConditions ec ON (ec.idEventCondition = ev.idEventCondition AND ec.idAggregateValue = @idWorkAgg) ");
                sql.AppendFormat(" WHERE mo.idOwner IN ({0}) ", oUnTab.ToString());
                // Overlap test: an event counts if it starts before the range ends and ends after
                // the range starts. An event from 07:00 to 09:00 therefore counts for a range
                // starting at 08:00, with its whole distance and duration.
                sql.Append(" AND ev.Start < @stop ");
                sql.Append(" AND ev.Stop > @start ");
                sql.Append(" GROUP BY mo.idOwner) ");
                // Units without matching events produce no row, because both joins are inner
                // joins.
                sql.Append(" SELECT b.idOwner, RTRIM(ow.Name) AS OwnerName, b.RouteLen, b.RouteTime, b.RoutesCnt  ");
                sql.Append(" from Owners ow, base b ");
                sql.Append(" where b.idOwner = ow.idOwner ");

                sql.AddParameter("@start", SqlDbType.DateTime, this.mParam.DateStart);
                sql.AddParameter("@stop", SqlDbType.DateTime, this.mParam.DateStop);
                sql.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
                sql.PrepareQueryAndBeginTransaction();

                // RowsFetched starts with the route rows, and the fuel rows are added to it
                // further down.
                this.EntryTable.Load(sql.Execute(CommandBehavior.Default));
                base.RowsFetched = this.EntryTable.Rows.Count;
                sql.Close();
                sql.Commit();

                // Pobranie paliwa
                sql = new SqlStmt(AGS.SqlConn);
                sql.InitQuery();

                // The statement is prepared once with @idOwner unbound and then executed for each
                // unit in the loop below.
                sql.Append(" SELECT fu.idOwner, -SUM(fu.fuelUsage) AS UsedFuel ");
                sql.Append("   FROM fuelUsage(@idOwner, NULL, @fstart, @fstop, 0) fu ");
                sql.Append("   GROUP BY fu.IdOwner ");

                sql.AddParameter("@fstart", SqlDbType.DateTime, this.mParam.DateStart);
                sql.AddParameter("@fstop", SqlDbType.DateTime, this.mParam.DateStop);
                sql.AddParameter("@idOwner", SqlDbType.Int);
                sql.PrepareQueryAndBeginTransaction();

                // SingleRow reads only the first row of each result into mFuelTable. Units whose
                // query returns nothing add no row.
                for (int i = 0; i < this.mParam.OrgUnits.Length; i++)
                {
                    sql.SetValue("@idOwner", this.mParam.OrgUnits[i]);
                    this.mFuelTable.Load(sql.Execute(CommandBehavior.SingleRow));
                }
                base.RowsFetched += this.mFuelTable.Rows.Count;
                sql.Close();
                sql.Commit();
            }
            catch (System.Data.SqlClient.SqlException exc)
            {
                // On a SQL error the statement is closed and rolled back. If the rollback itself
                // fails, that error is logged and shown instead of the original one. In both cases
                // the method returns false.
                if (sql != null)
                    sql.Close();
                try { if (sql != null) sql.Rollback(); }
                catch (Exception exp)
                {
                    Logs.Log(Logs.LogLevel.FatalError, exp);
                    TorlafenMessageBox.Show(exp.Message,
                        LC.Localizer["Messages.SqlError"],
                        System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }

                Logs.Log(Logs.LogLevel.FatalError, exc);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exc.Message,
                    LC.Localizer["Messages.SqlError"],
                    System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                // Closes the statement on every exit path.
                if (sql != null)
                {
                        sql.Close();
                }
            }
            // The base ReadData runs and decides the result only after both queries succeed.
            return base.ReadData();
		}

        public override bool Recalculate()
        {
            // Dodanie informacji o zużyciu paliwa do tablicy wynikowej
            foreach (DataRow row in this.EntryTable.Rows)
            {
                // GetFuelUsage returns -1 when the unit has no fuel row. Any negative value leaves
                // UsedFuel unset (DBNull).
                float usage = this.GetFuelUsage(Convert.ToInt32(row["idOwner"]));
                if (usage >= 0)
                {
                    row["UsedFuel"] = usage;
                }

                // ChartTable is not cleared here, so each call adds one more row per unit.
                DataRow cRow = this.ChartTable.NewRow();
                cRow["OwnerName"] = row["OwnerName"];
                cRow["RouteLen"] = row["RouteLen"];
                this.ChartTable.Rows.Add(cRow);
            }

            return true;
        }

        /// <summary>
        /// Pobranie zużycia dla danego zestawu
        /// </summary>
        /// <param name="owner">DeviceSetup.idOwner</param>
        /// <returns>Zużycie w litrach</returns>
        private float GetFuelUsage(int owner)
        {
            // Linear scan that returns the first row with a matching idOwner. With units 3 and 7
            // and no fuel row for 7, GetFuelUsage(7) returns -1.
            foreach (DataRow row in this.mFuelTable.Rows)
            {
                if (owner == Convert.ToInt32(row["idOwner"]))
                {
                    return Convert.ToSingle(row["UsedFuel"]);
                }
            }

            return -1;
        }
    }
}
