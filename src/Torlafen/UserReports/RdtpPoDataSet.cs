using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.Kernel.CommonClasses.ReportParameters.ParamsObj;
using Torlafen.LangTools;
using Torlafen.MapControl;
using Torlafen.MapInterface;
using Torlafen.Reports;

namespace Torlafen.UserReports
{
	/// <summary>
	/// Report data set of RDTP_PO (trips of several vehicles day by day): reads the trips of the
	/// checked vehicles and puts them in ResultTableTmp, one row a trip, numbered in series (one
	/// series a vehicle and local day). RdtpPoTable copies the chosen series into ResultTable and
	/// loads its GPS points into RouteTable; AreaStayingList gives the area names of the places.
	/// </summary>
	public class RdtpPoDataSet : ReportDataSet
	{
		/// <summary>
		/// Stands in for a DB-null coordinate; 361 lies outside any valid degree range.
		/// </summary>
		private const double NoPosition = 361d;
		private RdtpPoParamsObj mParam;
		private DataTable mResultTableTmp;
		private DataTable mRouteTable;
		private List<AreaStaying> mAreaStayingList = new List<AreaStaying>();

		public RdtpPoDataSet()
			: base()
		{
			mResultTableTmp = new DataTable();
			mRouteTable = new DataTable();
			mResultTableTmp.TableName = "ResultTableTmp";
			mRouteTable.TableName = "RouteTable";
			DataSet.Tables.AddRange(new DataTable[] { mResultTableTmp, mRouteTable });

			// Lp numbers the rows of the series shown; it is only in ResultTable.
			AddColumn(ResultTable, "Lp", Type.GetType("System.Int32"));
			foreach (DataTable t in new DataTable[] { ResultTable, mResultTableTmp })
			{
				AddColumn(t, "idMeasureObject", Type.GetType("System.Int32"));
				AddColumn(t, "idEvent", Type.GetType("System.Int32"));
				AddColumn(t, "RouteStart", Type.GetType("System.DateTime"));
				AddColumn(t, "RouteStop", Type.GetType("System.DateTime"));
				AddColumn(t, "NextRouteStart", Type.GetType("System.DateTime"));
				AddColumn(t, "RouteStartPozHtml", Type.GetType("System.String"));
				AddColumn(t, "RouteStopPozHtml", Type.GetType("System.String"));
				AddColumn(t, "Distance", Type.GetType("System.Double"));
				AddColumn(t, "RouteTime", Type.GetType("System.Int32"));
				AddColumn(t, "AvgSpeed", Type.GetType("System.Double"));
				AddColumn(t, "MaxSpeed", Type.GetType("System.Double"));
				AddColumn(t, "LatitudeStart", Type.GetType("System.Double"));
				AddColumn(t, "LongitudeStart", Type.GetType("System.Double"));
				AddColumn(t, "LatitudeStop", Type.GetType("System.Double"));
				AddColumn(t, "LongitudeStop", Type.GetType("System.Double"));
				AddColumn(t, "RouteStartPoz", Type.GetType("System.String"));
				AddColumn(t, "RouteStopPoz", Type.GetType("System.String"));
				AddColumn(t, "RouteStartTimeDif", Type.GetType("System.Int32"));
				AddColumn(t, "RouteStopTimeDif", Type.GetType("System.Int32"));
				AddColumn(t, "StopTime", Type.GetType("System.Int32"));
				AddColumn(t, "Series", Type.GetType("System.Int32"));
				AddColumn(t, "WrkName", Type.GetType("System.String"));
				AddColumn(t, "Note", Type.GetType("System.String"));
				AddColumn(t, "RouteType", Type.GetType("System.String"));
			}
		}

		public override IReportParameters Parameters
		{
			get { return mParam; }
			set { mParam = new RdtpPoParamsObj((RdtpPoParamsObj)value); }
		}

		/// <summary>Every trip of the report, grouped by vehicle and ordered by start.</summary>
		public DataTable ResultTableTmp
		{
			get { return mResultTableTmp; }
		}

		/// <summary>GPS points of the trips of the series shown (filled by RdtpPoTable).</summary>
		public DataTable RouteTable
		{
			get { return mRouteTable; }
		}

		/// <summary>Stays of the report's vehicles in areas during the period.</summary>
		public List<AreaStaying> AreaStayingList
		{
			get { return mAreaStayingList; }
		}

		/// <summary>
		/// Loads the trips (route events) of the checked vehicles, filtered by their tags, with
		/// their places, notes, JP/JS attribute and the driver whose card was in the vehicle, and
		/// the vehicles' stays in areas. RowsFetched is -1 if the read fails.
		/// </summary>
		public override bool ReadData()
		{
			RowsFetched = -1;
			EntryTable.Clear();
			mResultTableTmp.Clear();
			ResultTable.Clear();
			mRouteTable.Clear();
			List<int> mos = mParam.GetMOListFiltrByTags();
			if (mos == null || mos.Count == 0)
			{
				RowsFetched = 0;
				mAreaStayingList = new List<AreaStaying>();
				return base.ReadData();
			}
			SqlStmt stmt = null;
			try
			{
				stmt = new SqlStmt(AGS.SqlConn);
				stmt.InitQuery();
				stmt.Append(" SELECT ei.idMeasureObject, ei.idEvent AS IdEvent, ei.start AS RouteStart, ei.stop AS RouteStop, ");
				stmt.Append("        ROUND(ei.distance,1) AS Distance, DATEDIFF(second, ei.start, ei.stop) AS RouteTime, ");
				stmt.Append("        (CASE WHEN (ei.start < ei.stop AND ei.distance IS NOT NULL) THEN ROUND(ei.distance,1) * 3600.0 / (DATEDIFF(second, ei.start, ei.stop)) ELSE NULL END) AS AvgSpeed, ");
				stmt.Append("        ei.maxSpeed AS MaxSpeed, ");
				stmt.Append("        el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart, ");
				stmt.Append("        el.latitudeStop AS LatitudeStop, el.longitudeStop AS LongitudeStop, ");
				stmt.Append("        (CASE WHEN (el.locationStartTime IS NOT NULL) THEN (DATEDIFF(second, el.locationStartTime, ei.start)) ELSE NULL END) AS LocStartTime, ");
				stmt.Append("        (CASE WHEN (el.locationStopTime  IS NOT NULL) THEN (DATEDIFF(second, ei.stop, el.locationStopTime))   ELSE NULL END) AS LocStopTime, ");
				stmt.Append("        en.note AS Note, ");
				// As JPJS_W reads the attribute: none is an unknown trip, JP a private one, else business.
				stmt.Append("        (CASE WHEN ea.intValue IS NULL THEN 2 WHEN ea.intValue = @JPAttributeValue THEN 1 ELSE 0 END) AS IsJP, ");
				// The driver is the worker whose card was read in the vehicle during the trip.
				stmt.Append("        (SELECT TOP 1 RTRIM(ps.name) + ' ' + RTRIM(ps.lastName) ");
				stmt.Append("           FROM ValuesRFID vr ");
				stmt.Append("           JOIN Parameters p ON p.idParameter = vr.idParameter ");
				stmt.Append("           JOIN WorkersRFID wr ON wr.rfid = vr.value ");
				stmt.Append("           JOIN Persons ps ON ps.idUser = wr.idWorker ");
				stmt.Append("          WHERE p.idMeasureObject = ei.idMeasureObject ");
				stmt.Append("            AND vr.startTime < ei.stop AND vr.stopTime > ei.start) AS WrkName ");
				stmt.Append("   FROM Events ei ");
				stmt.Append("   JOIN EventConditions eic ON eic.idEventCondition = ei.idEventCondition ");
				stmt.Append("   LEFT OUTER JOIN EventsLocation el ON el.idEvent = ei.idEvent ");
				stmt.Append("   LEFT OUTER JOIN EventsNote en ON en.idEvent = ei.idEvent ");
				stmt.Append("   LEFT OUTER JOIN EventAttributes ea ON ea.idEvent = ei.idEvent AND ea.idAttribute = @JPJSAttributeId ");
				stmt.Append("  WHERE eic.idAggregateValue = @idWorkAgg ");
				// The IDs go into the SQL text, as an IN list can't be one parameter; they are ints.
				stmt.AppendFormat("    AND ei.idMeasureObject IN ({0}) ", AGS.IntListToStr(mos));
				stmt.Append("    AND ei.start < @stop ");
				stmt.Append("    AND ei.stop > @start ");
				// Recalculate numbers the series and the breaks in this order.
				stmt.Append("  ORDER BY ei.idMeasureObject, ei.start ");
				stmt.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
				stmt.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
				stmt.AddParameter("@idWorkAgg", SqlDbType.Int, 1);
				stmt.AddParameter("@JPJSAttributeId", SqlDbType.Int, JPJSData.JPJSAttributeId);
				stmt.AddParameter("@JPAttributeValue", SqlDbType.Int, JPJSData.JPAttributeValue);
				stmt.PrepareQuery();
				EntryTable.Load(stmt.Execute());
				RowsFetched = EntryTable.Rows.Count;
				stmt.Close();
			}
			catch (SqlException ex)
			{
				if (stmt != null)
					stmt.Close();
				Logs.Log(Logs.LogLevel.Error, ex);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message,
					LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (stmt != null)
					stmt.Close();
			}
			mAreaStayingList = Areas.AreasStayList(mParam.DateStart, mParam.DateStop, mos) ?? new List<AreaStaying>();
			return base.ReadData();
		}

		/// <summary>
		/// Puts every trip into ResultTableTmp: its series (the vehicle's local days with trips,
		/// numbered from 1), the break until the vehicle's next trip and the places as coordinates
		/// (RdtpPoTable turns them into addresses when the maps module is loaded).
		/// </summary>
		public override bool Recalculate()
		{
			mResultTableTmp.Rows.Clear();
			int len = EntryTable.Rows.Count;
			int series = 0;
			int lastMO = -1;
			DateTime lastDay = DateTime.MinValue;
			for (int i = 0; i < len; i++)
			{
				DataRow r = EntryTable.Rows[i];
				DataRow next = i < len - 1 ? EntryTable.Rows[i + 1] : null;
				int idMO = Convert.ToInt32(r["idMeasureObject"]);
				DateTime start = (DateTime)r["RouteStart"];
				DateTime stop = (DateTime)r["RouteStop"];
				DateTime day = start.ToLocalTime().Date;
				if (idMO != lastMO)
				{
					series = 0;
					lastMO = idMO;
					lastDay = DateTime.MinValue;
				}
				if (day != lastDay)
				{
					series++;
					lastDay = day;
				}
				DataRow newRow = mResultTableTmp.NewRow();
				newRow["idMeasureObject"] = idMO;
				newRow["idEvent"] = Convert.ToInt32(r["IdEvent"]);
				newRow["RouteStart"] = start;
				newRow["RouteStop"] = stop;
				newRow["Series"] = series;
				// The break is the time until the vehicle's next trip; the last trip has none.
				if (next != null && Convert.ToInt32(next["idMeasureObject"]) == idMO)
				{
					newRow["NextRouteStart"] = next["RouteStart"];
					newRow["StopTime"] = (int)((DateTime)next["RouteStart"] - stop).TotalSeconds;
				}
				else
					newRow["NextRouteStart"] = stop;
				SetDouble(newRow, "Distance", r["Distance"]);
				if (!DBNull.Value.Equals(r["RouteTime"]))
					newRow["RouteTime"] = Convert.ToInt32(r["RouteTime"]);
				SetDouble(newRow, "AvgSpeed", r["AvgSpeed"]);
				SetDouble(newRow, "MaxSpeed", r["MaxSpeed"]);
				SetDouble(newRow, "LatitudeStart", r["LatitudeStart"]);
				SetDouble(newRow, "LongitudeStart", r["LongitudeStart"]);
				SetDouble(newRow, "LatitudeStop", r["LatitudeStop"]);
				SetDouble(newRow, "LongitudeStop", r["LongitudeStop"]);
				if (!DBNull.Value.Equals(r["LocStartTime"]))
					newRow["RouteStartTimeDif"] = Convert.ToInt32(r["LocStartTime"]);
				if (!DBNull.Value.Equals(r["LocStopTime"]))
					newRow["RouteStopTimeDif"] = Convert.ToInt32(r["LocStopTime"]);
				SetPosition(newRow, "RouteStartPoz", "RouteStartPozHtml", r["LatitudeStart"], r["LongitudeStart"]);
				SetPosition(newRow, "RouteStopPoz", "RouteStopPozHtml", r["LatitudeStop"], r["LongitudeStop"]);
				newRow["WrkName"] = r["WrkName"];
				newRow["Note"] = r["Note"];
				newRow["RouteType"] = JPJSData.GetRouteType((ERouteType)Convert.ToInt32(r["IsJP"]));
				mResultTableTmp.Rows.Add(newRow);
			}
			return true;
		}

		private static void SetDouble(DataRow row, string column, object value)
		{
			if (!DBNull.Value.Equals(value))
				row[column] = Convert.ToDouble(value);
		}

		/// <summary>
		/// Writes a place as coordinates; a place without a valid fix is left empty.
		/// </summary>
		private static void SetPosition(DataRow row, string column, string htmlColumn, object lat, object lon)
		{
			double latitude = DBNull.Value.Equals(lat) ? NoPosition : Convert.ToDouble(lat);
			double longitude = DBNull.Value.Equals(lon) ? NoPosition : Convert.ToDouble(lon);
			if (!LonLat.CorectCoordinate(longitude, latitude))
				return;
			PositionPoint pos = new PositionPoint(longitude, latitude);
			row[column] = pos.ToString("{X}3 {k} - {x}3 {K}");
			row[htmlColumn] = pos.ToString("{X}3 {k} - {x}3 {K}");
		}
	}
}
