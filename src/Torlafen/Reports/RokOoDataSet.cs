/*
 * Builds the per-vehicle rows of the rok_oo report from two SQL queries. ReadData first loads
 * every visit of the selected measure objects into the selected areas into EntryTable, clipped to
 * the report window and ordered by object and start. Then, for each visit, a prepared second query
 * fetches that object's POP_INJIDLE events within the visit, and the gaps before, between and
 * after them are counted as stays. All visits of one object fold into a single ResultTable row,
 * whose columns are fixed in the constructor, and a final pass fills the averages. Parameters must
 * be set before ReadData.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;
using FentaTo.Log;
using Torlafen.Kernel;
using Torlafen.DBTools;
using Torlafen.LangTools;

namespace Torlafen.Reports
{
    /// <summary>
    /// Klasa bezpośrednio odpowiedzialna za pobieranie danych
    /// </summary>
    public class RokOoDataSet : ReportDataSet
    {
        /// <summary>
        /// Parametry raportu
        /// </summary>
        private RokOoParamsObj mParam;

        /// <summary>
        /// Defines the ResultTable columns; times are whole seconds, and counts are per measure
        /// object.
        /// </summary>
        public RokOoDataSet()
        {
            AddColumn(ResultTable, "idMeasureObject", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "MoName", Type.GetType("System.String"));
            AddColumn(ResultTable, "ResidenceTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "TotalStopTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "AvgPostTime", Type.GetType("System.Int32"));   // sredni postoj
            AddColumn(ResultTable, "StayCnt", Type.GetType("System.Int32"));// ilosc postojow
            AddColumn(ResultTable, "VisitCnt", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "VisitStopCnt", Type.GetType("System.Int32"));// ile wizyt w jednostce zakonczono postojem
        }

        #region Properties
        /// <summary>
        /// Parametry raportu
        /// </summary>
        public override IReportParameters Parameters
        {
            // Stores a new RokOoParamsObj built from the value rather than the caller's instance;
            // any other parameter type fails the cast.
            set { mParam = new RokOoParamsObj((RokOoParamsObj)value); }
            get { return mParam; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Odczyt danych do raportu
        /// </summary>
        /// <returns>Prawdę, gdy przebiegnie poprawnie, nieprawdę w przypadku błędu</returns>
        public override bool ReadData()
        {
            // An empty vehicle list becomes IN (NULL) below, which matches no rows in SQL, so the
            // result is empty rather than a malformed query.
            string carids = mParam.GetVehiclesIDCommaStringFilteredByTags();
            string areaids = AGS.IntListToStr(mParam.Areas);
            SqlStmt s = null;
            // Stays -1 if a SqlException ends the read.
            RowsFetched = -1;

            try
            {
                s = new SqlStmt(AGS.SqlConn);
                s.InitQuery();
                // Each visit is clipped to the window. For example, a visit from 07:30 to 09:00
                // with the window starting at 08:00 gives an InAreaTime of 08:00 and a
                // ResidenceTime of 3600 seconds.
                s.Append(" SELECT DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) AS ResidenceTime, ");
                s.Append("         (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS InAreaTime, ");
                s.Append("         (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS ExitAreaTime, ");
                s.Append("         ea.idArea, ei.idMeasureObject, RTRIM(me.name) AS MoName ");
                s.Append("     FROM Events ei JOIN EventConditions eic ON ei.idEventCOndition = eic.idEventCondition  ");
                s.Append("     JOIN EventsAreas ea ON ea.idEvent = ei.idEvent ");
                s.Append("     JOIN MeasureObjects me ON ei.idMeasureObject = me.idMeasureObject ");
                // Area and vehicle IDs are formatted into the text as lists, and only the two
                // dates are bound parameters. The start and stop tests select visits that overlap
                // the window.
                s.AppendFormat("    WHERE ea.idArea IN ({0} ) ", areaids);
                s.Append("      AND ei.start < @stop ");
                s.Append("      AND ei.stop > @start ");
                s.AppendFormat("AND eic.idAggregateValue = {0} ", (int)Event.Kind.INSERVICEINROUTE);
                s.Append("      AND ea.flag = 1  ");
                s.AppendFormat("  AND ei.idMeasureObject IN ({0}) ", string.IsNullOrEmpty(carids) ? "NULL" : carids);
                // This ordering is required, because the loop starts a new result row whenever the
                // object changes. Unsorted rows would split one object across several result rows.
                s.Append("   ORDER BY ei.idMeasureObject, ei.start ");
                s.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                s.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                s.PrepareQuery();
                EntryTable.Load(s.Execute());
                s.Close();

                s = new SqlStmt(AGS.SqlConn);
                s.InitQuery();
                s.Append(" SELECT ei.start, ei.stop ");
                s.Append("   FROM Events ei ");
                s.Append("   JOIN EventConditions eic ON ei.idEventCOndition = eic.idEventCondition  ");
                s.Append("  WHERE ei.start <= @stop ");
                s.Append("    AND ei.stop >= @start ");
                s.AppendFormat("AND eic.idAggregateValue = {0} ", (int)Event.Kind.POP_INJIDLE);
                // parametry dla ilosci zatrzymań powino zawierac sie zarowno ilosc zatrzymań pojazdow moich jak i zatrzymań pojazdow na moim terenie
                // dlatego nie wybieram wszystkich zatrzymań, lecz tylko te ktore dotycza moich pojazdow
                s.Append("    AND ei.idMeasureObject = @idMeasureObject ");
                s.Append("  ORDER BY ei.start ");
                // These parameters are added without values and set by index in the loop (0 start,
                // 1 stop, 2 object), so their order must match the SetValue calls.
                s.AddParameter("@start", SqlDbType.DateTime);
                s.AddParameter("@stop", SqlDbType.DateTime);
                s.AddParameter("@idMeasureObject", SqlDbType.Int);
                // Prepared once and executed once per visit.
                s.PrepareQuery();
                DataRow moRow = null;
                for (int i = 0; i < EntryTable.Rows.Count; i++)
                {
                    DataRow entryRow = EntryTable.Rows[i];
                    // A new result row starts when the object differs from the previous entry;
                    // otherwise the residence time and the visit count add up in the current row.
                    if (moRow == null || (int)moRow["idMeasureObject"] != (int)entryRow["idMeasureObject"])
                    {
                        moRow = ResultTable.NewRow();
                        moRow["idMeasureObject"] = (int)entryRow["idMeasureObject"];
                        moRow["MoName"] = entryRow["MoName"];
                        moRow["ResidenceTime"] = entryRow["ResidenceTime"];
                        moRow["VisitCnt"] = 1;
                        moRow["TotalStopTime"] = 0;
                        moRow["AvgPostTime"] = 0;
                        moRow["StayCnt"] = 0;
                        moRow["VisitStopCnt"] = 0;
                        ResultTable.Rows.Add(moRow);
                    }
                    else
                    {
                        moRow["ResidenceTime"] = (int)moRow["ResidenceTime"] + (int)entryRow["ResidenceTime"];
                        moRow["VisitCnt"] = (int)moRow["VisitCnt"] + 1;
                    }

                    bool visitStop = false;

                    // MinValue marks that no idle event has been read yet for this visit.
                    DateTime prevStop = DateTime.MinValue;
                    s.SetValue(0, (DateTime)entryRow["InAreaTime"]);
                    s.SetValue(1, (DateTime)entryRow["ExitAreaTime"]);
                    s.SetValue(2, (int)entryRow["idMeasureObject"]);
                    s.Execute();
                    while (s.Read())
                    {
                        DateTime start = s.GetDateTime(0);
                        DateTime stop = s.GetDateTime(1);
                        // Example: a visit from 10:00 to 11:00 with idle events 10:10–10:20 and
                        // 10:40–10:50 gives gaps of 600 s before the first event, 1200 s between
                        // them and 600 s after the last. That adds 2400 to TotalStopTime, 3 to
                        // StayCnt and 1 to VisitStopCnt. A first event that starts at or before
                        // InAreaTime adds no leading gap.
                        if (prevStop == DateTime.MinValue)
                        {
                            if (start > (DateTime)entryRow["InAreaTime"])
                            {
                                moRow["TotalStopTime"] = (int)moRow["TotalStopTime"] + (int)(start - (DateTime)entryRow["InAreaTime"]).TotalSeconds;
                                moRow["StayCnt"] = (int)moRow["StayCnt"] + 1;
                                visitStop = true;
                            }
                        }
                        else
                        {
                            moRow["TotalStopTime"] = (int)moRow["TotalStopTime"] + (int)(start - prevStop).TotalSeconds;
                            moRow["StayCnt"] = (int)moRow["StayCnt"] + 1;
                            visitStop = true;
                        }
                        prevStop = stop;
                    }
                    if (prevStop != DateTime.MinValue)
                    {
                        if (prevStop < (DateTime)entryRow["ExitAreaTime"])
                        {
                            moRow["TotalStopTime"] = (int)moRow["TotalStopTime"] + (int)((DateTime)entryRow["ExitAreaTime"] - prevStop).TotalSeconds;
                            moRow["StayCnt"] = (int)moRow["StayCnt"] + 1;
                            visitStop = true;
                        }
                    }
                    else
                    {
                        // With no idle events, the whole clipped visit counts as one stay.
                        moRow["TotalStopTime"] = (int)moRow["TotalStopTime"] + (int)((DateTime)entryRow["ExitAreaTime"] - (DateTime)entryRow["InAreaTime"]).TotalSeconds;
                        moRow["StayCnt"] = (int)moRow["StayCnt"] + 1;
                        visitStop = true;
                    }
                    if (visitStop)
                    {
                        moRow["VisitStopCnt"] = (int)moRow["VisitStopCnt"] + 1;
                    }
                    // The reader is closed before the next SetValue and Execute, so the prepared
                    // statement can run again.
                    s.CloseReader();
                }

                for (int i = 0; i < ResultTable.Rows.Count; i++)
                {
                    DataRow tr = ResultTable.Rows[i];
                    if ((int)tr["StayCnt"] > 0)
                    {
                        // Integer average in seconds, truncated: 2400 / 3 gives 800. Rows with a
                        // StayCnt of 0 keep the 0 set at creation; this happens when idle events
                        // fully cover every visit.
                        tr["AvgPostTime"] = (int)((int)tr["TotalStopTime"] / (double)(int)tr["StayCnt"]);
                    }
                }

                RowsFetched = ResultTable.Rows.Count;
            }
            catch (SqlException e)
            {
                if (s != null)
                    s.Close();
                // On a database error, the code logs it, shows it to the user and returns false.
                // Other exception types pass through, with the statement still closed in finally.
                Logs.Log(Logs.LogLevel.Error, e);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + e.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK,
                    MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            return base.ReadData();
        }

        public override bool Recalculate()
        {
            // No calculation happens here; ReadData has already filled ResultTable, and this only
            // sets the flag.
            UseResultTable = true;
            return true;
        }
        #endregion
    }
}
