/*
 * Loads and prepares the rows for a report on fuel-level decreases of one vehicle over a period.
 * ReadData saves the chosen view options to configuration, runs one SQL query that joins fuel
 * changes with their best description, start and end levels, tank aggregation, a related event and
 * the nearest driver, and loads the result into EntryTable. Recalculate then copies each row into
 * ChartTable for the chart and rewrites the driver columns for display. If the maps module is
 * loaded, it also fills in text and HTML locations by reverse geocoding. Parameters must be set
 * before ReadData, which reads every option from mParam.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;

using Torlafen.Kernel;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.LangTools;
using Torlafen.Maps;
using Torlafen.MapInterface;

using Torlafen.Utils;
using FentaTo.Log;

namespace Torlafen.Reports
{
    /// <summary>
	/// Summary description for RsluPoDataSet.
	/// </summary>
    public class RsluPoDataSet : ReportDataSet
	{
        /// <summary>
        /// Holds the object built in the Parameters setter. It stays null until the setter runs,
        /// and ReadData dereferences it.
        /// </summary>
        RsluPoParamsObj mParam = null;

        /// <summary>
        /// EntryTable gets two location columns for Recalculate to fill. ChartTable gets the three
        /// columns that the chart series bind to by name.
        /// </summary>
        public RsluPoDataSet()
        {
            AddColumn(EntryTable, "LocationHtml", typeof(String));
            AddColumn(EntryTable, "Location", typeof(String));

            AddColumn(ChartTable, "start", typeof(String));
            AddColumn(ChartTable, "levelStart", typeof(Single));
            AddColumn(ChartTable, "changeVal", typeof(Single));
        }

        public override IReportParameters Parameters
        {
            get 
            {
                return mParam;
            }
            set 
            {
                // Stores a new object constructed from the given value rather than the caller's
                // instance. A value of another type throws InvalidCastException.
                mParam = new RsluPoParamsObj((RsluPoParamsObj)value);
            }
        }
        
        public override bool ReadData()
        {
            // Saves the selected view option and tank flags under the report's configuration keys
            // before querying, so they are written even when the query fails.
            AGS.Config.PutValue("/Reports/RSLU_PO/ViewOptions", (int)(mParam.ViewOptions));
            AGS.Config.PutValue("/Reports/RSLU_PO/MainTank", mParam.MainTank);
            AGS.Config.PutValue("/Reports/RSLU_PO/OtherTank", mParam.OtherTank);

            SqlStmt sqlCmd=null;
            try
            {
                sqlCmd = new SqlStmt(AGS.SqlConn);
                sqlCmd.InitQuery();
                
                // The VehicleDrivers CTE lists driver periods for the vehicle and window. WrkName
                // is the person's full name when idWorker is known and the RFID tag text
                // otherwise.
                sqlCmd.Append(" WITH VehicleDrivers AS (  ");
                sqlCmd.Append(" SELECT vd.idWorker, vd.start, vd.stop, vd.sourceType,  ");
                sqlCmd.Append("        (CASE WHEN vd.idWorker IS NOT NULL THEN (RTRIM(ps.name) + ' '+ RTRIM(ps.lastname)) ELSE CONVERT(nvarchar, vd.rfidTag) END) AS WrkName  ");
                sqlCmd.Append("   FROM GetVehicleDrivers(@idMeasureObject, @start, @stop) vd  ");
                sqlCmd.Append("   LEFT OUTER JOIN Persons ps ON (ps.idUser = vd.idWorker)  ");
                sqlCmd.Append(" ) ");
                
                // LocationHtml, Location and WrkNameHtml are selected as NULL placeholders, which
                // gives EntryTable those columns for Recalculate to fill.
                sqlCmd.Append(" SELECT fc.idFuelChange, fc.idFuelAgregation, fb.start, fb.stop, fb.changeVal, fc.idMeasureObject, fc.accepted,  ");
                sqlCmd.Append("        fc.latitude, fc.longitude, ");
                sqlCmd.Append("        flSt.average AS levelStart, flEnd.average AS levelStop, ");
                sqlCmd.Append("        p.idParameter, RTRIM(p.name) AS ParamName, ");
                sqlCmd.Append("        null AS LocationHtml, null AS Location, ");

                // информация о событиях ТС, чьи условия связаны с параметрами баков и попадающих в интервал
                sqlCmd.Append("        (SELECT TOP 1 e.idEvent ");
                sqlCmd.Append("           FROM Events e ");
                sqlCmd.Append("          WHERE e.idEventCondition IN ( ");
                sqlCmd.Append("            SELECT eic.idEventCondition FROM EventConditions eic ");
                sqlCmd.Append("                  JOIN Parameters p ON (p.idParameter = eic.idParameter AND p.idMeasureObject = fc.idMeasureObject) ");
                sqlCmd.Append("                 WHERE eic.idAggregateValue = fg.idAggregationValue ");
                sqlCmd.Append("                   AND eic.start < fb.stop  ");
                sqlCmd.Append("                   AND (eic.stop > fb.start OR eic.stop IS NULL)) ");
                sqlCmd.Append("            and e.start < fb.stop ");
                sqlCmd.Append("            and e.stop > fb.start ");
                // CntEvent receives the idEvent of one event, or NULL. The event must have a
                // condition on a parameter of the same vehicle with the same aggregation value,
                // and both that condition's validity and the event itself must overlap the fuel
                // change interval.
                sqlCmd.Append("         ) AS CntEvent, ");

                // водитель
                sqlCmd.Append("        driver.idWorker, driver.WrkName, driver.sourceType, CONVERT(nvarchar(200), NULL) as WrkNameHtml ");
                
                sqlCmd.Append(" FROM FuelChanges fc ");
                // fb.best = 1 picks a single description per fuel change. The inner joins drop any
                // change that lacks a start or end level, measure object, aggregation or parameter
                // row.
                sqlCmd.Append(" JOIN FuelChangeDesc fb ON fb.idFuelChange = fc.idFuelChange AND fb.best = 1  ");
                sqlCmd.Append(" JOIN FuelLevels flSt ON flSt.idFuelLevel = fc.idFuelLevelStart  ");
                sqlCmd.Append(" JOIN FuelLevels flEnd ON flEnd.idFuelLevel = fc.idFuelLevelStop  ");
                sqlCmd.Append(" JOIN MeasureObjects mo ON mo.idMeasureObject = fc.idMeasureObject  ");
                sqlCmd.Append(" JOIN FuelAgregation fg ON (fg.idFuelAgregation = fc.idFuelAgregation) ");
                sqlCmd.Append(" JOIN Parameters p ON (p.idParameter = fg.idParameter) ");

                // выбор водителя - одного из idWorker, из vehicleDrivers
                sqlCmd.Append(" OUTER APPLY (SELECT TOP 1 vd.idWorker, vd.sourceType, vd.WrkName ");
                sqlCmd.Append("                FROM VehicleDrivers vd ");
                // Each side is widened by 5 minutes. For a drop from 10:00 to 10:20, a driver
                // period ending at 09:57 still matches, because 09:57 is later than 09:55.
                sqlCmd.Append("               WHERE DATEADD(minute, 5, fb.stop) >= vd.start AND DATEADD(minute, -5, fb.start) < vd.stop ");
                // Lower sourceType values win first, then the earliest start. If no period
                // matches, the outer apply yields NULL driver columns instead of dropping the row.
                sqlCmd.Append("               ORDER BY vd.sourceType, vd.start ) as driver ");
                
                // ShowAll takes accepted >= 0, OnlyAccepted takes > 0, and OnlyDiscard takes
                // exactly 0. Any other option falls back to the accepted-only filter.
                switch (mParam.ViewOptions)
                {
                    case FuelViewOptions.optShowAll:
                        sqlCmd.Append(" WHERE fc.accepted >= 0  ");
                        break;
                    case FuelViewOptions.optOnlyAccepted:
                        sqlCmd.Append(" WHERE fc.accepted > 0  ");
                        break;
                    case FuelViewOptions.optOnlyDiscard:
                        sqlCmd.Append(" WHERE fc.accepted = 0  ");
                        break;
                    default:
                        sqlCmd.Append(" WHERE fc.accepted > 0  ");
                        break;
                }

                sqlCmd.Append("    and fc.idMeasureObject = @idMeasureObject ");
                // This is an overlap test, not containment. A change from 23:50 to 00:10 is
                // included in a period starting at 00:00.
                sqlCmd.Append("    and fb.Start < @stop ");
                sqlCmd.Append("    and fb.Stop > @start ");
                // Only negative changes are kept, so every row is a decrease.
                sqlCmd.Append("    and fb.changeVal < 0 ");

                // With exactly one tank flag set, rows are limited to aggregation value @idAgg or
                // to all others. With both flags or neither set, no tank filter is applied.
                if (mParam.MainTank && !mParam.OtherTank)
                    sqlCmd.Append("    and fg.idAggregationValue = @idAgg ");
                else if (!mParam.MainTank && mParam.OtherTank)
                    sqlCmd.Append("    and fg.idAggregationValue != @idAgg ");
                 
                sqlCmd.Append(" ORDER BY fb.start ");

                sqlCmd.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                sqlCmd.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                sqlCmd.AddParameter("@idMeasureObject", SqlDbType.Int, mParam.MOID);
                sqlCmd.AddParameter("@idTable", SqlDbType.SmallInt, (short)DataTypes.CardFiles.Parameters);
                // This condition matches exactly the two branches that reference @idAgg above, so
                // the parameter exists only when the SQL uses it.
                if (mParam.MainTank != mParam.OtherTank)
                    sqlCmd.AddParameter("@idAgg", SqlDbType.Int, (Int32)1); // the main tank, as in RsltPoDataSet

                sqlCmd.PrepareQuery();
                // Rows arrive ordered by fb.start, which is the order Recalculate later copies
                // into ChartTable.
                EntryTable.Load(sqlCmd.Execute());
                RowsFetched = EntryTable.Rows.Count;
                sqlCmd.Close();
            }
            catch (SqlException exp)
            {
                // On a database error, the failure is logged and shown to the user, and false is
                // returned without calling the base ReadData.
                if (sqlCmd != null)
                    sqlCmd.Close();
                Logs.Log(Logs.LogLevel.Error, exp);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exp.Message, 
                    LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (sqlCmd != null)
                    sqlCmd.Close();
            }
            // Success is reported by the base class's ReadData once the rows are loaded.
            return base.ReadData();
        }

		/// <summary>
		/// Must run after ReadData, since it walks the EntryTable rows. It appends to ChartTable
		/// without clearing it first.
		/// </summary>
		public override bool Recalculate()
		{
            bool driver_source_type = AGS.Config.GetValue("/Reports/ShowDriverSourceType", false);

			// Every column is made writable so that WrkName and WrkNameHtml can be overwritten in
			// place below.
			foreach (DataColumn col in EntryTable.Columns)
				col.ReadOnly=false;

            foreach (DataRow sr in EntryTable.Rows)
			{
                DataRow dr = ChartTable.NewRow();
                // A start stored as 08:30 UTC becomes "2024-05-01 10:30" on a UTC+2 machine, for
                // example. The text is the chart's category label.
                dr["start"] = ((DateTime)sr["start"]).ToLocalTime().ToString("yyyy-MM-dd HH:mm");
                dr["levelStart"] = sr["levelStart"];
                // A stored changeVal of −12.5 becomes 12.5, so the chart shows the size of the
                // loss.
                dr["changeVal"] = -1 * (float)sr["changeVal"];

                ChartTable.Rows.Add(dr);

                
                // Rows without a driver keep a null WrkName and WrkNameHtml.
                if (!sr["WrkName"].Equals(DBNull.Value))
                {
                    string workerStr = (string)sr["WrkName"];
                    // A name without an idWorker came from the RFID tag branch of the query, so it
                    // is replaced by the localized unknown-driver text.
                    if (sr["idWorker"].Equals(DBNull.Value))
                        workerStr = LC.Localizer["Common.UnknownDriver"];

                    // When the option is on, the localized driver source type is appended on a
                    // second line in both the text and the HTML forms.
                    if (driver_source_type)
                    {
                        EDriverSourceType dType = (EDriverSourceType)sr["sourceType"];
                        sr["WrkName"] = string.Format("{0} \n{1}", workerStr, EnumNames.LocalName(dType));
                        sr["WrkNameHtml"] = string.Format("<p align='left' padding='15,18,2,18'>{0}<br/><font color='gray'>{1}</font></p>", 
                                                        workerStr, EnumNames.LocalName(dType));
                    }
                    else
                    {
                        sr["WrkName"] = workerStr;
                        sr["WrkNameHtml"] = string.Format("<p align='left' padding='15,23,2,23'>{0}</p>", 
                                                        workerStr);
                    }
                }
                 
            }

			// Location columns stay null when the maps module is not loaded.
			if (AGS.IsMapsModuleLoaded)
				DegeocodeLocations();

            return true;
		}


		/// <summary>
		/// Collects the positions of rows with valid coordinates, reverse-geocodes them in one
		/// batch, and writes the results back in the same row order. If no data service is
		/// available, or if the result is null or has a different count, the location columns are
		/// left unset.
		/// </summary>
		private void DegeocodeLocations()
		{
            IMapDataService ds = Maps.MInf.ModInfo.GetMapDataSource();
			if (ds == null)
				return;

			List<Torlafen.MapInterface.PositionPoint> pnt = new List<Torlafen.MapInterface.PositionPoint>();

			foreach (DataRow dr in EntryTable.Rows)
			{
                if (dr["latitude"] != DBNull.Value && dr["longitude"] != DBNull.Value)
                {
                    double log = (double)dr["longitude"];
                    double lat = (double)dr["latitude"];
                    // Rows with longitude above 180 or latitude above 90 are skipped and get no
                    // location.
                    if (log > 180 || lat > 90)
                        continue;

                    PositionPoint pp = new Torlafen.MapInterface.PositionPoint(log, lat);
                    pnt.Add(pp);
                }
			}

            if (pnt.Count > 0)
            {
                List<PointDescription> descrList = ds.Degeocode(pnt, null);
                if (descrList == null)
                    return;
                else if (descrList.Count != pnt.Count)
                {
                    Logs.Log(Logs.LogLevel.Warning, "Degeocode fail.");
                    return;
                }

                int i = 0;
                foreach (DataRow dr in EntryTable.Rows)
                {
                    // This loop must apply exactly the same filters as the collecting loop.
                    // Otherwise i would pair a row with another row's point and description.
                    if (dr["latitude"] != DBNull.Value && dr["longitude"] != DBNull.Value)
                    {
                        double log = (double)dr["longitude"];
                        double lat = (double)dr["latitude"];
                        if (log > 180 || lat > 90)
                            continue;
						
						PointDescription d = descrList[i];
						PositionPoint p = pnt[i];

                        dr["LocationHtml"] = AGS.GetDegeolocalizeHtml(d, 0, p);
                        dr["Location"] = AGS.GetDegeolocalizeText(d, 0, p);
						i++;
                    }
                }
            }
		}
	}
}
