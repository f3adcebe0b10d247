/*
 * Produces a per-vehicle summary of GPS readings that fall inside a time window and a rectangle
 * around a chosen center. ReadData first maps each tag-filtered vehicle id to its cached name.
 * MainQuery then uses those ids and the parameters to load one grouped row per vehicle into
 * EntryTable, and only after that does base.ReadData run. Recalculate later copies each EntryTable
 * row into ResultTable, adding the vehicle name and local times. VehiclesNames is the state shared
 * by these steps, so Recalculate depends on ReadData having run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.Reports;

namespace Torlafen.UserReports
{
    public class PpwokPoDataSet : ReportDataSet
    {
        public PpwokPoDataSet()
        {
            // Result schema built once per instance; the column names must match the ones
            // Recalculate writes.
            AddColumn(ResultTable, "idParameter", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "MinTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "MaxTime", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "Count", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "MOName", Type.GetType("System.String"));
            AddColumn(ResultTable, "idMO", Type.GetType("System.Int32"));
        }

        public override Kernel.IReportParameters Parameters
        {
            // Wraps the given object in a new PpwokPoParamsObj built from it; a value of any other
            // type fails the cast with InvalidCastException.
            set { mParam = new PpwokPoParamsObj((PpwokPoParamsObj)value); }
            get { return mParam; }
        }

        public override bool Recalculate()
        {
            UseResultTable = true;
            // One result row per query row, so only vehicles with at least one matching reading
            // appear in the report.
            foreach (DataRow r in EntryTable.Rows)
            {
                int idMO = (int)r["idMeasureObject"];
                DataRow res = ResultTable.NewRow();

                res["idMO"] = idMO;
                // ToLocalTime treats a value of Unspecified kind as UTC, so these times are
                // shifted to the machine's time zone.
                res["MinTime"] = ((DateTime)r["MinTime"]).ToLocalTime();
                res["MaxTime"] = ((DateTime)r["MaxTime"]).ToLocalTime();
                res["Count"] = r["Count"];
                // The query limits idMeasureObject to the keys of VehiclesNames, so this lookup
                // finds every id it receives.
                res["MOName"] = VehiclesNames[idMO];

                ResultTable.Rows.Add(res);
            }
            return true;
        }

        public override bool ReadData()
        {
            // Reset first, so a run that sends no query reports zero rows.
            RowsFetched = 0;
            // Rebuilt on every read, so vehicles dropped by the tag filter do not linger from an
            // earlier run.
            VehiclesNames = new Dictionary<int, string>();

            List<int> ids = mParam.GetVehiclesIDsFilteredByTags();

            // Names come from the in-memory measure-object cache rather than from the database.
            MeasureObjectsCache cache = AGS.CacheMgr.GetCache(DataTypes.CardFiles.CFR_MeasureObject) as MeasureObjectsCache;
            foreach (int idMO in ids)
            {
                MeasureObjectObj voMO = cache.GetItem(idMO);
                VehiclesNames[idMO] = voMO.Name;
            }

            // The boolean from MainQuery is ignored, so base.ReadData runs even when no query was
            // sent.
            MainQuery();
            return base.ReadData();
        }

        private bool MainQuery()
        {
            // Comma-separated id list for the IN clause; an empty string here ends the method
            // before any SQL is built.
            string widokMO = AGS.IntListToStr(VehiclesNames.Keys.ToList());

            if (widokMO == String.Empty)
            {
                return false;
            }

            SqlStmt stmt = null;

            // The longitude half-width is computed from the center as well as the radius, while
            // the latitude half-width uses the radius alone.
            double lon_diff = MyTools.GetLonDiff(mParam.Center, mParam.Radius);
            double lat_diff = MyTools.GetLatDiff(mParam.Radius);

            // For a center at 20.0, 52.0 with half-widths 0.1 and 0.05, the box spans longitudes
            // 19.9 to 20.1 and latitudes 51.95 to 52.05.
            double lon_left = mParam.Center.Longitude - lon_diff;
            double lon_right = mParam.Center.Longitude + lon_diff;
            double lat_down = mParam.Center.Latitude - lat_diff;
            double lat_up = mParam.Center.Latitude + lat_diff;

            try
            {
                stmt = new SqlStmt(AGS.SqlConn);
                // Only the id list is spliced into the text; every other value is a typed
                // parameter. The rectangle is the whole spatial filter, with no distance check
                // against Radius afterwards, and BETWEEN includes both ends of each range.
                stmt.Query = String.Format(
                    @"SELECT idMeasureObject, MIN(time) AS MinTime, MAX(time) AS MaxTime, COUNT(*) AS Count
                    FROM ValuesGPS
                    WHERE time BETWEEN @start AND @stop
                    AND latitude BETWEEN @downLat AND @upLat
                    AND longitude BETWEEN @leftLon AND @rightLon
                    AND idMeasureObject IN ({0}) 
                    GROUP BY idMeasureObject
                    ORDER BY  idMeasureObject",
                widokMO);

                stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                stmt.AddParameter("@downLat", SqlDbType.Float, lat_down);
                stmt.AddParameter("@upLat", SqlDbType.Float, lat_up);
                stmt.AddParameter("@leftLon", SqlDbType.Float, lon_left);
                stmt.AddParameter("@rightLon", SqlDbType.Float, lon_right);

                // Load appends the grouped rows to EntryTable under the aliases idMeasureObject,
                // MinTime, MaxTime and Count, which Recalculate reads.
                EntryTable.Load(stmt.Execute(System.Data.CommandBehavior.Default));

                RowsFetched = EntryTable.Rows.Count;

                stmt.Close();
                stmt.Commit();
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                // On a SQL error the statement is closed, a rollback is tried, and the error is
                // logged and shown. If the rollback itself fails, its exception is logged and
                // shown instead of the original one.
                if (stmt != null)
                    stmt.Close();
                try
                {
                    if (stmt != null)
                        stmt.Rollback();
                }
                catch (Exception ex)
                {
                    FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, ex);
                    TorlafenMessageBox.Show(ex.Message, LC.Localizer["Messages.SqlError"],
                        System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                    return false;
                }
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"],
                    System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                // Runs on every path, including after the closes above.
                if (stmt != null)
                {
                    stmt.Close();
                }
            }
            return true;
        }

        private PpwokPoParamsObj mParam;
        private System.Collections.Generic.IDictionary<int, String> VehiclesNames;
    }
}
