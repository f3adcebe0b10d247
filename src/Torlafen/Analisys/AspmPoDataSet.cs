/*
 * Loads a vehicle's measurements for a report and turns them into two row sets: typed values with
 * icons, map points and speed colours in ResultTable, and formatted text in EntryTable. ReadData
 * first defines ResultTable's columns, then runs one SQL query per parameter. Point-in-time
 * readings create or fill one VehicleMeasurement per timestamp, and interval readings (binary and
 * RFID parameters, read last) are spread over timestamps already present. Recalculate then walks
 * the measurements, optionally thinned to one per chosen interval, and writes one row per kept
 * timestamp into both tables. The measurements dictionary is the state all these steps share, so
 * ReadData must run before Recalculate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using FentaTo;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Reports;
using Torlafen.MapControl;
using Torlafen.Kernel;
using Torlafen.ResData.Properties;
using Torlafen.LangTools;
using FentaTo.Log;

namespace Torlafen.Analisys
{
	using CardFiles = Torlafen.DataTypes.CardFiles;
	/// <summary>
	/// Klasa do przechowywania danych do raportu ASPM_PO_UI
	/// </summary>
	public partial class AspmPoDataSet : ReportDataSet
	{
		/// <summary>
		/// Half-width of the thinning window as a fraction of the interval: with 10 minutes, points
		/// within 5 minutes either side of each target time compete, so neighbouring windows touch
		/// without gaps.
		/// </summary>
		private const double DataIntervalNeighbourhoodPercentage = 0.5;
		private AspPoParamsObj paramsObject;
		private DataSet dataSet;
		public override IReportParameters Parameters
		{
			get { return paramsObject; }
			// Stores a new AspPoParamsObj built from the given object rather than the passed
			// instance; passing any other IReportParameters type throws InvalidCastException on
			// the cast.
			set { paramsObject = new AspPoParamsObj((AspPoParamsObj)value); }
		}

		/// <summary>
		/// One entry per distinct timestamp read from the database, kept in time order;
		/// ReadDataOneParam adds entries, ReadBinaryParamData relies on the order to stop scanning
		/// early, and GetFilteredMeasurements relies on it when thinning.
		/// </summary>
		private SortedDictionary<DateTime, VehicleMeasurement> measurements = new SortedDictionary<DateTime, VehicleMeasurement>();

		/// <summary>
		/// Ignition states go into ResultTable as these icons rather than as values, which is why
		/// AddColumns types ignition columns as Image.
		/// </summary>
		private readonly Image ignitionOnImage = Resources.ignitionon16;

		private readonly Image ignitionOffImage = Resources.Parking16;

		public AspmPoDataSet()
		{
			dataSet = new DataSet();
			// EntryTable holds the text form of each row: Time plus eight string columns, so
			// Recalculate can place at most eight text values after the time.
			AddColumn(EntryTable, "Time", Type.GetType("System.DateTime"));
			AddColumn(EntryTable, "SensorVal1", Type.GetType("System.String"));
			AddColumn(EntryTable, "SensorVal2", Type.GetType("System.String"));
			AddColumn(EntryTable, "SensorVal3", Type.GetType("System.String"));
			AddColumn(EntryTable, "SensorVal4", Type.GetType("System.String"));
			AddColumn(EntryTable, "SensorVal5", Type.GetType("System.String"));
			AddColumn(EntryTable, "SensorVal6", Type.GetType("System.String"));
			AddColumn(EntryTable, "SensorVal7", Type.GetType("System.String"));
			AddColumn(EntryTable, "SensorVal8", Type.GetType("System.String"));
		}

		/// <summary>
		/// Drops the measurements and parameters; calling ReadData or Recalculate on this instance
		/// afterwards would dereference the nulled fields.
		/// </summary>
		public override void Dispose()
		{
			if (measurements != null)
			{
				measurements.Clear();
				measurements = null;
			}
			paramsObject = null;
			if (dataSet != null)
			{
				dataSet.Dispose();
				dataSet = null;
			}
			base.Dispose();
		}

		/// <summary>
		/// Odczytuje dane do tabel EntryTable i ResultTable
		/// </summary>
		/// <returns>true przy poprawnym odczytaniu, false jeszeli wystąpił błąd</returns>
		public override bool ReadData()
		{
			// Columns are rebuilt from the current parameter list on every read, so their order
			// matches the paramIndex walk in Recalculate.
			AddColumns(paramsObject);
			
			// Measurements from a previous read are discarded; results are not merged across
			// reads.
			measurements.Clear();
			try
			{
				var parametersToFetch = new List<ParameterObjExt>(paramsObject.ParamList);

				// True only when no requested parameter is a GPS position; then the vehicle's own
				// location parameter is fetched as well, so every row can carry a map point.
				bool anyTrailerHasTrackerTypeGpsOrUware =
					paramsObject.ParamList.All(p => p.ParamType != ParamTypes.GPS_POSITION);

				if (anyTrailerHasTrackerTypeGpsOrUware)
				{
					var locationParameter = GetLocationParameter();
					// Without a location parameter the read stops here and returns false without
					// showing a message.
					if (locationParameter == null)
						return false;
					// ReadDataOneParam writes result slots only when FirstFieldPos is not
					// negative, so this extra parameter can feed Latitude and Longitude without
					// taking columns.
					parametersToFetch.Insert(0, locationParameter);
				}

				int cnt = 0;
				// OrderBy is stable and sorts false before true, so point-in-time parameters keep
				// their order and run first; interval parameters come last because they only fill
				// timestamps that the earlier queries created.
				foreach (ParameterObjExt p in parametersToFetch.OrderBy(x => x.ParamIsBinary() || x.ParamType == ParamTypes.RFID_OPERATOR))
				{
					string q = GetOneParamQuery(p);
					
					if (p.ParamIsBinary() || p.ParamType == ParamTypes.RFID_OPERATOR)
						ReadBinaryParamData(q, p, ref cnt);
					else
						ReadDataOneParam(q, p, ref cnt);
				}
			}
			catch (Exception e)
			{
				// Any failure ends the whole read: it is logged, reported to the user and false is
				// returned, while measurements already read stay in the dictionary.
				Logs.Log(Logs.LogLevel.Error, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Odczytuje dane parametru
		/// </summary>
		/// <param name="cnt">podaje ilosć odczytanych pozycji</param>
		/// <returns>true jeżeli odczyt danych zakończył się pomyślnie false jeżeli nastąpił błąd odczytu danych</returns>
		public bool ReadDataOneParam(string q, ParameterObjExt p, ref int cnt)
		{
			SqlStmt s = null;
			// -1 marks a read in progress or failed; it is replaced by the count once the rows are
			// read.
			RowsFetched = -1;
			try
			{
                s = new SqlStmt(AGS.SqlConn);
                s.InitQuery();
                s.Append(q);
                s.AddParameter("@tstart", SqlDbType.DateTime, paramsObject.DateStart);
                s.AddParameter("@tstop", SqlDbType.DateTime, paramsObject.DateStop);
				// Vehicle-wide series are filtered by measure object and the rest by parameter
				// index; these names must match the ones GetOneParamQuery writes into the SQL.
				switch (p.ParamType)
				{
					case ParamTypes.ENGINE_SPEED:
					case ParamTypes.GPS_POSITION:
						s.AddParameter("@idMeasureObject", SqlDbType.Int, p.IdMObject);
						break;
					case ParamTypes.DRIVER_SPEED:
					case ParamTypes.VISIBLE_SATELLITES:
					case ParamTypes.GSM_LEVEL:
						s.AddParameter("@idMeasureObject", SqlDbType.Int, p.IdMObject);
						break;
					default:
						s.AddParameter("@idParameter", SqlDbType.Int, p.Index);
						break;
				}
				s.PrepareQuery();

                SqlDataReader rdr = s.Execute(CommandBehavior.Default);
				
                while (rdr.Read())
				{
					// Column 0 is the timestamp in every query shape this method reads; the first
					// parameter to report a time creates its VehicleMeasurement, and later ones
					// fill their slots in that same object.
					DateTime time = (DateTime)rdr[0];
					VehicleMeasurement measurement;

					if (!measurements.TryGetValue(time, out measurement))
					{
						// Each measurement gets ParamsValuesCnt slots; a parameter writes at
						// FirstFieldPos and, for multi-value types, at the slots that follow.
						measurement = new VehicleMeasurement(paramsObject.ParamsValuesCnt);
						measurements.Add(time, measurement);
					}

					// Coordinates always go to Latitude and Longitude for the map point; the slots
					// are filled only when the parameter has result columns.
					if (p.ParamType == ParamTypes.GPS_POSITION)
					{
						measurement.Latitude = (double)rdr[1];
						measurement.Longitude = (double)rdr[2];
					    if (p.FirstFieldPos >= 0)
					    {
					        measurement.ParamsData[p.FirstFieldPos] = measurement.Latitude;
					        measurement.ParamsData[p.FirstFieldPos + 1] = measurement.Longitude;
					    }
					}
					else if (p.ParamType == ParamTypes.ACCELEROMETER_VALUES)
					{
						// Three smallint columns map to three consecutive slots, matching the
						// three columns Recalculate writes for this type.
						measurement.ParamsData[p.FirstFieldPos] = (short)rdr[1];
						measurement.ParamsData[p.FirstFieldPos + 1] = (short)rdr[2];
						measurement.ParamsData[p.FirstFieldPos + 2] = (short)rdr[3];
					}
					else if (p.ParamType == ParamTypes.GSM_LEVEL || p.ParamType == ParamTypes.VISIBLE_SATELLITES)
					{
					    // A null reading leaves the slot null, but the measurement for this
					    // timestamp has already been created, so it still becomes a row with that
					    // cell empty.
					    if (rdr.IsDBNull(1))
					        continue;

                        // Read as a 16-bit value and stored as double so Recalculate can treat it
                        // like the other numeric parameters.
                        measurement.ParamsData[p.FirstFieldPos] = (double)(Int16)rdr[1];
					}
                    else
                    {
                        // The default query's value is unboxed as float (SQL real) and widened to
                        // double; a null leaves the slot null.
                        if (!rdr.IsDBNull(1))
                            measurement.ParamsData[p.FirstFieldPos] = (double)(float)rdr[1];

                        // cnt grows only in this branch, so rows from the GPS, accelerometer, GSM
                        // and satellite queries are not counted.
                        cnt++;
                    }
                }
				rdr.Close();
				Tick(cnt);
                RowsFetched = cnt;
  
			    // On cancellation the row count is reported as zero and EntryTable is emptied,
			    // though the measurements read so far stay in the dictionary.
			    if (CancellationPending == false)
			    {
			        RowsFetched = cnt;
			    }
			    else
			    {
			        RowsFetched = 0;
			        EntryTable.Clear();
			    }
				s.Close(); s = null;
			}
			catch (SqlException e)
			{
				if (s != null)
					s.Close();
				Logs.Log(Logs.LogLevel.Error, e);
				TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
				return false;
			}
			finally
			{
				if (s != null)
					s.Close();
			}
			// On success the base class's result is returned rather than plain true.
			return base.ReadData();
		}

		/// <summary>
		/// Przelicza zdefiniowane pobrane dane
		/// </summary>
		/// <returns>true jeżeli przeliczenie zaszło pomyślnie, w przypadku błędu false</returns>
		public override bool Recalculate()
		{
			// Clears the carried-forward values that ignition and binary parameters use when a
			// timestamp has no reading of its own.
			paramsObject.ResetActualValues();

			// Refreshed before the loop because GetRFIDName resolves RFID values to worker or
			// trailer names from these caches.
			AGS.CacheMgr.RefreshCache(CardFiles.WORKER);
			AGS.CacheMgr.RefreshCache(CardFiles.TRAILER);

			foreach (var measurementItem in GetFilteredMeasurements())
			{
				// Each kept timestamp yields a pair of rows, typed values in ResultTable and
				// display text in EntryTable, filled at the same column index.
				DataRow row = ResultTable.NewRow();
				DataRow rowText = EntryTable.NewRow();
				
				var measurement = measurementItem.Value;

				row["time"] = measurementItem.Key;
				rowText["Time"] = measurementItem.Key;

				// Column 0 holds the time, so a parameter's first column is paramIndex + 1; the
				// increments below must equal the number of columns GetParamColumns gave that
				// parameter in AddColumns, or later values shift into the wrong columns.
				int paramIndex = 0;
				// The map popup text starts with the vehicle name, and one line per parameter is
				// appended below.
				var currentPoin = new PointInfo {EvtTime = measurementItem.Key.ToLocalTime(), Desc = "<font size='13' color='#C0504D'><b>" + paramsObject.VehicleName + "</b></font><br/><br/>"};
				currentPoin.Latitude = measurement.Latitude;
				currentPoin.Longitude = measurement.Longitude;

				// The point column is set only when both coordinates are below 361; otherwise it
				// stays empty for this row.
				if (measurement.Latitude < 361 && measurement.Longitude < 361)
					row["point"] = currentPoin;

				foreach (ParameterObjExt p in paramsObject.ParamList)
				{
					if (p.ParamType == ParamTypes.IGNITION)
					{
					    bool isSet;

					    // A null slot means no reading at this time, so the last value seen in an
					    // earlier row is reused; a reading becomes the new carried value. For
					    // example, on, no reading, off displays as on, on, off.
					    if (measurement.ParamsData[p.FirstFieldPos] != null)
					    {
                            isSet = (bool)measurement.ParamsData[p.FirstFieldPos];
                            p.ActualValue = isSet;
                        }
					    else
					    {
					        isSet = (bool)p.ActualValue;
					    }
                        row[paramIndex + 1] = isSet ? ignitionOnImage : ignitionOffImage;
                        // Ignition and the other binary parameters share the same on/off text
                        // label; only the ResultTable value differs (an icon here, 1 or 0 below).
                        rowText[paramIndex + 1] = isSet ? "Wł" : "Wył";
						currentPoin.Desc += $"{p.Name} - <b>{rowText[paramIndex + 1]:#.##} {p.JmSymbol}</b><br/>";
						paramIndex++;
					}
                    else if (p.ParamIsBinary())
					{
					    bool isSet;

					    if (measurement.ParamsData[p.FirstFieldPos] != null)
					    {
					        isSet = (bool)measurement.ParamsData[p.FirstFieldPos];
					        p.ActualValue = isSet;
					    }
					    else
					    {
					        isSet = (bool)p.ActualValue;
					    }

						row[paramIndex + 1] = isSet ? 1 : 0;
						rowText[paramIndex + 1] = isSet ? "Wł" : "Wył";
						currentPoin.Desc += $"{p.Name} - <b>{rowText[paramIndex + 1]:#.##} {p.JmSymbol}</b><br/>";
						paramIndex++;
					}
					else if (p.ParamType == ParamTypes.RFID_OPERATOR)
					{
						if (measurement.ParamsData[p.FirstFieldPos] != null)
						{
							// Slots hold stop time, RFID value, object id and table id in that
							// order, as ReadBinaryParamData wrote them; missing ids keep the
							// values from earlier rows.
							p.RFIDStop = (DateTime)measurement.ParamsData[p.FirstFieldPos];
							p.RFIDValue = (long)measurement.ParamsData[p.FirstFieldPos + 1];
							if (measurement.ParamsData[p.FirstFieldPos + 2] != null)
								p.RFIDIdObject = (int) measurement.ParamsData[p.FirstFieldPos + 2];
							if (measurement.ParamsData[p.FirstFieldPos + 3] != null)
								p.RFIDIdTable = (short) measurement.ParamsData[p.FirstFieldPos + 3];

							// A zero value gives an empty cell, a known worker or trailer gives
							// its name, and anything else gives the raw number.
							row[paramIndex + 1] = GetRFIDName(p.RFIDValue, p.RFIDIdTable, p.RFIDIdObject);
							rowText[paramIndex + 1] = row[paramIndex + 1];
						}
						else
						{
							row[paramIndex + 1] = DBNull.Value;
							rowText[paramIndex + 1] = DBNull.Value;
							
						}
						currentPoin.Desc += $"{p.Name} - <b>{rowText[paramIndex + 1]}</b><br/>";

						paramIndex++;
					}
					else if (p.ParamType == ParamTypes.GPS_POSITION)
					{
						if (measurement.ParamsData[p.FirstFieldPos] != null)
						{
							// Latitude and longitude take two columns, printed with six decimals;
							// this parameter adds nothing to the popup text.
							var valFirst = (double)measurement.ParamsData[p.FirstFieldPos];
							row[paramIndex + 1] = valFirst;
							rowText[paramIndex + 1] = valFirst.ToString("F6");
						}
						if (measurement.ParamsData[p.FirstFieldPos + 1] != null)
						{
							var valSecond = (double)measurement.ParamsData[p.FirstFieldPos + 1];
							row[paramIndex + 2] = valSecond;
							rowText[paramIndex + 2] = valSecond.ToString("F6");
						}

						paramIndex += 2;
					}
					else if (p.ParamType == ParamTypes.ACCELEROMETER_VALUES)
					{
						if (measurement.ParamsData[p.FirstFieldPos] != null)
						{
							row[paramIndex + 1] = (short) measurement.ParamsData[p.FirstFieldPos];
							rowText[paramIndex + 1] = ((short)measurement.ParamsData[p.FirstFieldPos]).ToString();
						}
						if (measurement.ParamsData[p.FirstFieldPos + 1] != null)
						{
							row[paramIndex + 2] = (short) measurement.ParamsData[p.FirstFieldPos + 1];
							rowText[paramIndex + 2] = ((short)measurement.ParamsData[p.FirstFieldPos + 1]).ToString();
						}
						if (measurement.ParamsData[p.FirstFieldPos + 2] != null)
						{
							row[paramIndex + 3] = (short) measurement.ParamsData[p.FirstFieldPos + 2];
							rowText[paramIndex + 3] = ((short)measurement.ParamsData[p.FirstFieldPos + 2]).ToString();
						}

						// Only the first accelerometer column is added to the popup text.
						currentPoin.Desc += $"{p.Name} - <b>{rowText[paramIndex + 1]:#.##} {p.JmSymbol}</b><br/>";

						paramIndex += 3;
					}
					else
					{
						if (measurement.ParamsData[p.FirstFieldPos] != null)
						{
							var val = (double) measurement.ParamsData[p.FirstFieldPos];
							row[paramIndex + 1] = val;
							if (p.ParamType == ParamTypes.ENGINE_SPEED)
							{
								// Speeds below 140 get a colour from the scale at val / 140 (70
								// gives 0.5), and 140 or more is red; speed_col records which
								// column the colour belongs to.
								row["speed_color"] = val < 140 ? MyTools.ColorScale(val / 140) : Color.Red;
								row["speed_col"] = paramIndex + 1;
							}
							// Driver speed, satellites and GSM level print as whole numbers; other
							// numeric values print with two decimals.
							switch (p.ParamType)
							{
								case ParamTypes.DRIVER_SPEED:
								case ParamTypes.VISIBLE_SATELLITES:
								case ParamTypes.GSM_LEVEL:
									rowText[paramIndex + 1] = val.ToString("F0");
									break;
								default:
									rowText[paramIndex + 1] = val.ToString("F2");
									break;
							}
							currentPoin.Desc += $"{p.Name} - <b>{rowText[paramIndex + 1]:#.##} {p.JmSymbol}</b><br/>";
						}
						// Advances even when the slot is null so that the following parameters
						// keep their columns.
						paramIndex++;
					}
				}

				ResultTable.Rows.Add(row);
				EntryTable.Rows.Add(rowText);
			}

			return base.Recalculate();
		}

		/// <summary>
		/// Odczytuje dane parametrów binarnych
		/// </summary>
		/// <param name="q">zapytanie sql</param>
		/// <param name="p">parametr do odczytania</param>
		/// <param name="cnt"> ilość odczytanych pozycji, wartość podawana przez referencje</param>
		private void ReadBinaryParamData(string q, ParameterObjExt p, ref int cnt)
		{
			SqlConnection c = null;
			try
			{
				// Uses the shared connection directly rather than SqlStmt; the finally block hands
				// it back through SqlConnMgr.Unlock.
				c = AGS.SqlConn;
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = q;
                    cmd.Parameters.Add("@tstart", SqlDbType.DateTime).Value = paramsObject.DateStart;
                    cmd.Parameters.Add("@tstop", SqlDbType.DateTime).Value = paramsObject.DateStop;
                    cmd.Parameters.Add("@idParameter", SqlDbType.Int).Value = p.Index;
                    using (var rdr = cmd.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            // Each row is one interval: column 0 is start, 1 is stop, 2 is value,
                            // and for RFID 3 is object id and 4 is table id, matching
                            // GetOneParamQuery.
                            var dtStart = rdr.GetDateTime(0);
                            var dtStop = rdr.GetDateTime(1);
                            
                            // For every interval, walks the time-sorted measurements from the
                            // beginning: earlier keys are skipped and the scan stops at the first
                            // key at or after the stop, so a value covers [start, stop). An
                            // interval of 10:00–10:05 fills 10:00 and 10:04:59 but not 10:05.
                            foreach (var measurementItem in measurements)
                            {
                                if (measurementItem.Key < dtStart)
                                    continue;
                                
                                if (measurementItem.Key >= dtStop)
                                    break;

                                var m = measurementItem.Value;

						if (p.ParamType == ParamTypes.RFID_OPERATOR)
						{
							// Every measurement inside the interval gets the same four slots that
							// Recalculate reads back for RFID.
							m.ParamsData[p.FirstFieldPos] = dtStop;
							m.ParamsData[p.FirstFieldPos + 1] = (long) rdr[2];
							if(!rdr.IsDBNull(3))
								m.ParamsData[p.FirstFieldPos + 2] = (int) rdr[3];
							if(!rdr.IsDBNull(4))
								m.ParamsData[p.FirstFieldPos + 3] = (short) rdr[4];
						}
						else
						{
							// Stored as the raw database value, which Recalculate unboxes as bool.
							m.ParamsData[p.FirstFieldPos] = rdr[2];
						}
					}
				}
					}
				}
			}
			finally
			{
				if (c != null)
					AGS.SqlConnMgr.Unlock(c);
			}

		}

		/// <summary>
		/// Zero means no identifier and gives DBNull. With both ids set, the worker card file's
		/// table id selects a worker name and any other table a trailer name. Otherwise the number
		/// itself is returned as text, so 12345 with idTable 0 gives "12345".
		/// </summary>
		private object GetRFIDName(long val, short idTable, int idObject)
		{
			if (val == 0)
				return DBNull.Value;

			if (idTable != 0 && idObject != 0)
			{
				if (idTable == (int) CardFiles.WORKER)
					return GetWorkerName(idObject);
				return GetTrailerName(idObject);
			}

			return val.ToString();
		}

		private object GetWorkerName(int idObject)
		{
			// Returns DBNull rather than throwing when the cache or the item is missing, so the
			// cell just stays empty.
			var worker = AGS.CacheMgr.GetCache(CardFiles.WORKER) as WorkersCache;
			if (worker == null)
				return DBNull.Value;
			var tmp = worker.TryGetItem(idObject);
			if (tmp == null)
				return DBNull.Value;

			// First name and last name joined by one space.
			return $"{tmp.Name} {tmp.LastName}";
		}

		private object GetTrailerName(int idObject)
		{
			// Same lookup for trailers, returning only the name.
			var trailer = AGS.CacheMgr.GetCache(CardFiles.TRAILER) as TrailersCache;
			if (trailer == null)
				return DBNull.Value;
			var tmp = trailer.TryGetItem(idObject);
			if (tmp == null)
				return DBNull.Value;

			return tmp.Name;
		}

		private void AddColumns(AspPoParamsObj par)
		{
			// Only the columns are cleared, so column positions follow the current ParamList
			// order.
			ResultTable.Columns.Clear();
			AddColumn(ResultTable, "time", Type.GetType("System.DateTime"));

			foreach (ParameterObjExt p in par.ParamList)
			{
				if (p.ParamType == ParamTypes.IGNITION)
					// wpalony parametr
				{
					// Ignition columns hold Image because Recalculate writes icons into them
					// instead of values.
					foreach (DataColumn c in p.GetParamColumns())
						AddColumn(ResultTable, c.ColumnName, typeof(Image));
				}
				else
				{
					foreach (DataColumn c in p.GetParamColumns())
						AddColumn(ResultTable, c.ColumnName, c.DataType);
				}
			}
			// Extra columns after the parameters, addressed by name in Recalculate: map point,
			// speed colour and the index of the speed column.
			AddColumn(ResultTable, "point", typeof(PointInfo));
			AddColumn(ResultTable, "speed_color", typeof(Color));
			AddColumn(ResultTable, "speed_col", typeof(int));
		}

		private string GetTableName(ParameterObjExt p)
		{
			// Table names come from AGS per parameter type and are formatted into the SQL text,
			// while times and ids travel as SQL parameters.
			return AGS.GetTableName(p.ParamType);
		}

		private string GetOneParamQuery(ParameterObjExt p)
		{
			StringBuilder q = new StringBuilder();

			// Each query shape must match its reader: ReadData sends binary and RFID parameters to
			// ReadBinaryParamData, which expects start, stop and value, and sends all others to
			// ReadDataOneParam, which expects the time first.
			switch (p.ParamType)
			{
				case ParamTypes.IGNITION:
				case ParamTypes.PTO:
				case ParamTypes.DRIVE:
				case ParamTypes.REVERSE:
					// Overlap test: an interval counts if it starts by @tstop and ends after
					// @tstart, so intervals that began before the range are still returned.
					q.Append(" SELECT a.startTime, a.stopTime, a.value ");
					q.AppendFormat(" FROM {0} a ", GetTableName(p));
					q.Append(" WHERE ");
					q.Append("     a.startTime <= @tstop ");
					q.Append(" AND a.stopTime > @tstart ");
					q.Append(" AND a.idParameter = @idParameter ORDER BY a.startTime ");
					break;
				case ParamTypes.RFID_OPERATOR:
					// Also returns idObject and idTable for the name lookup; here an interval
					// ending exactly at @tstart is included too.
					q.Append(" SELECT a.startTime, a.stopTime, a.value, a.idObject, a.idTable ");
					q.AppendFormat(" FROM {0} a ", GetTableName(p));
					q.Append(" WHERE ");
					q.Append("     a.startTime <= @tstop ");
					q.Append(" AND a.stopTime >= @tstart ");
					q.Append(" AND a.idParameter = @idParameter ORDER BY a.startTime ");
					break;
				case ParamTypes.GPS_POSITION:
					// BETWEEN includes both ends of the range.
					q.AppendFormat(" SELECT v.time, v.latitude, v.longitude FROM {0} v WHERE v.time BETWEEN @tstart and @tstop AND v.idMeasureObject = @idMeasureObject ORDER BY v.time ",
						GetTableName(p));
					break;
				case ParamTypes.ACCELEROMETER_VALUES:
					q.AppendFormat(" SELECT v.time, v.maxAccelerating, v.maxDecelerating, v.maxAccelTurn  FROM {0} v WHERE v.time BETWEEN @tstart and @tstop AND v.idParameter = @idParameter ORDER BY v.time ",
						GetTableName(p));
					break;
				case ParamTypes.ENGINE_SPEED:
					// Vehicle-level series filter by measure object and drop null readings in SQL.
					q.AppendFormat(" SELECT v.time, v.speed FROM {0} v WHERE v.time BETWEEN @tstart and @tstop AND v.idMeasureObject = @idMeasureObject AND v.speed IS NOT NULL ORDER BY v.time ",
						GetTableName(p));
                    break;
                case ParamTypes.DRIVER_SPEED:
					q.AppendFormat(" SELECT v.time, v.direction FROM {0} v WHERE v.time BETWEEN @tstart and @tstop AND v.idMeasureObject = @idMeasureObject AND v.direction IS NOT NULL ORDER BY v.time ",
						GetTableName(p));
					break;
				case ParamTypes.VISIBLE_SATELLITES:
					q.AppendFormat(" SELECT v.time, v.visibleSatelites FROM {0} v WHERE v.time BETWEEN @tstart and @tstop AND v.idMeasureObject = @idMeasureObject AND v.visibleSatelites IS NOT NULL ORDER BY v.time ",
						GetTableName(p));
					break;
				case ParamTypes.GSM_LEVEL:
					q.AppendFormat(" SELECT v.time, v.gsmLevel FROM {0} v WHERE v.time BETWEEN @tstart and @tstop AND v.idMeasureObject = @idMeasureObject AND v.gsmLevel IS NOT NULL ORDER BY v.time ",
						GetTableName(p));
					break;
				default:
					// ReadDataOneParam unboxes the value column as float, so it has to come back
					// as a SQL real.
					q.AppendFormat(" SELECT v.time, v.value FROM {0} v  WHERE v.time BETWEEN @tstart and @tstop AND v.idParameter = @idParameter ORDER BY v.time", GetTableName(p));
					break;
			}
			return q.ToString();
		}

		private List<KeyValuePair<DateTime, VehicleMeasurement>> GetFilteredMeasurements()
		{
			List<KeyValuePair<DateTime, VehicleMeasurement>> flattenedMeasurements = measurements.ToList();

			// Without an interval, or with no data, every measurement becomes a row.
			if (paramsObject.DataInterval == DataInterval.None || flattenedMeasurements.Count == 0)
				return flattenedMeasurements;

			// Keeps the first measurement, then aims for one measurement near each multiple of the
			// interval after it. With 5 minutes and a first point at 10:00, the target is 10:05
			// and the window is 10:02:30–10:07:30.
			List<KeyValuePair<DateTime, VehicleMeasurement>> result = new List<KeyValuePair<DateTime, VehicleMeasurement>> { flattenedMeasurements[0] };
			TimeSpan dataInterval = GetTimeSpanForSetDataInterval();

			DateTime desiredDate = flattenedMeasurements[0].Key + dataInterval;
			TimeSpan neighbourhoodMeasureTimeSpan = TimeSpan.FromMinutes(dataInterval.TotalMinutes * DataIntervalNeighbourhoodPercentage);
			DateTime neighbourhoodLowerBound = desiredDate - neighbourhoodMeasureTimeSpan;
			DateTime neighbourhoodHigherBound = desiredDate + neighbourhoodMeasureTimeSpan;

			for (int i = 1; i < flattenedMeasurements.Count; i++)
			{
				// Points before the window are dropped; with the window 10:02:30–10:07:30, a point
				// at 10:01 is skipped.
				if (flattenedMeasurements[i].Key < neighbourhoodLowerBound)
				{
					continue;
				}

				if (flattenedMeasurements[i].Key > neighbourhoodHigherBound)
				{
					// Handles a gap in the data: the target moves on by whole intervals until the
					// window reaches this point, and --i cancels the loop's increment so the same
					// point is tested against the new window. A window ending 10:12:30 and a point
					// at 10:20 move the target to 10:15, then 10:20.
					while (flattenedMeasurements[i].Key > neighbourhoodHigherBound)
					{
						desiredDate += dataInterval;
						neighbourhoodLowerBound = desiredDate - neighbourhoodMeasureTimeSpan;
						neighbourhoodHigherBound = desiredDate + neighbourhoodMeasureTimeSpan;
					}
					--i;
					continue;
				}

				List<KeyValuePair<DateTime, VehicleMeasurement>> pointsInNeighbourhood = new List<KeyValuePair<DateTime, VehicleMeasurement>>();

				// Collects this point and every later one up to the window's end; the first point
				// is known to be inside, so the list is never empty here.
				for (int j = i; j < flattenedMeasurements.Count; j++)
				{
					if (flattenedMeasurements[j].Key > neighbourhoodHigherBound)
					{
						break;
					}

					pointsInNeighbourhood.Add(flattenedMeasurements[j]);
				}

				if (pointsInNeighbourhood.Count != 0)
				{
					// Around target 10:05, points at 10:04 and 10:06 are equally distant, and the
					// earlier 10:04 is kept.
					KeyValuePair<DateTime, VehicleMeasurement> resultingMeasurement = FindPointClosestToTime(pointsInNeighbourhood, desiredDate);
					result.Add(resultingMeasurement);
				}

				// The target moves one interval ahead, and with the 0.5 factor the new lower bound
				// equals the old upper bound.
				desiredDate += dataInterval;
				neighbourhoodLowerBound = desiredDate - neighbourhoodMeasureTimeSpan;
				neighbourhoodHigherBound = desiredDate + neighbourhoodMeasureTimeSpan;
			}


			return result;
		}

		private KeyValuePair<DateTime, VehicleMeasurement> FindPointClosestToTime(List<KeyValuePair<DateTime, VehicleMeasurement>> source, DateTime requestedTime)
		{
			KeyValuePair<DateTime, VehicleMeasurement> closestKeyValuePair = source[0];
			// Compares absolute distances, and the strict comparison keeps the earliest of equally
			// close points; the list must not be empty.
			TimeSpan closestInterval = (requestedTime - source[0].Key).Duration();

			foreach (KeyValuePair<DateTime, VehicleMeasurement> keyValuePair in source)
			{
				TimeSpan currentInterval = (requestedTime - keyValuePair.Key).Duration();
				if (currentInterval < closestInterval)
				{
					closestInterval = currentInterval;
					closestKeyValuePair = keyValuePair;
				}
			}


			return closestKeyValuePair;
		}

		private TimeSpan GetTimeSpanForSetDataInterval()
		{
			// Only the three fixed intervals give a length; None gives zero, but
			// GetFilteredMeasurements returns before using it in that case.
			switch (paramsObject.DataInterval)
			{
				case DataInterval.FiveMinutes:
					return TimeSpan.FromMinutes(5d);
				case DataInterval.TenMinutes:
					return TimeSpan.FromMinutes(10d);
				case DataInterval.FifteenMinutes:
					return TimeSpan.FromMinutes(15d);
				case DataInterval.None:
				default:
					return new TimeSpan();
			}
		}

		/// <summary>
		/// The vehicle's own GPS position parameter (not archived) from the parameters cache, as a
		/// ParameterObjExt with no result columns (FirstFieldPos -1); null when the vehicle has none.
		/// </summary>
		private ParameterObjExt GetLocationParameter()
		{
			var cache = AGS.CacheMgr.GetCache(CardFiles.Parameters) as ParametersCache;
			if (cache == null)
				return null;
			// When several parameters match, the first in the cache's item order is used.
			ParameterObj location = cache.Items.FirstOrDefault(p => IsVehicleGpsPositionParameter(p) && !p.IsArchived);
			return location == null ? null : new ParameterObjExt(location);
		}

		private bool IsVehicleGpsPositionParameter(ParameterObj p)
		{
			// Matches only on the report's measure object id and the GPS type.
			return p.IdMObject == paramsObject.MOID && p.ParamType == ParamTypes.GPS_POSITION;
		}

		/// <summary>
		/// Everything read for one timestamp: coordinates for the map point and one slot per result
		/// value, where null means no reading at that time; Latitude and Longitude stay 0 when no
		/// GPS row shares the timestamp.
		/// </summary>
		private class VehicleMeasurement
		{
			public double Latitude { get; set; }

			public double Longitude { get; set; }

			public object[] ParamsData { get; }

			public VehicleMeasurement(int valuesCount)
			{
				ParamsData = new object[valuesCount];
			}
		}
	}
}
