/*
 * Builds a per-vehicle, per-day work-time report. ReadData queries engine-work and effective-work
 * events for each tag-filtered vehicle. FillMainList turns those events into one GroupData per
 * vehicle, holding daily rows plus a totals row, and can add a main summary group built from those
 * totals. ReportData keeps the groups keyed by vehicle id and flattens them into display order
 * through Rows. Recalculate resolves first-start locations through the map service and writes
 * every row as formatted text into ResultTable. It only sees the groups that the last successful
 * ReadData left in Data, so it shows nothing before ReadData has run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Torlafen.DataTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using System.Data;
using System.Data.SqlClient;
using static Torlafen.Maps.MInf;
using Torlafen.MapInterface;
using Torlafen.Reports;
using FentaTo.Log;
using System.Text;
using System.Linq;
using FentaTo;
using Torlafen.MapControl;

namespace Torlafen.UserReports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class RzppMEDataSet : ReportDataSet
    {
        /// <summary>
        /// Result of GetWorkSummary for one day. It holds the clipped start of the first
        /// overlapping event, the clipped stop of the last overlapping event in table order, their
        /// summed duration, and the first event's start coordinates when they were recorded.
        /// StartWork and StopWork are kept in UTC.
        /// </summary>
        private class WorkSummary
        {
            public DateTime StartWork;

            public DateTime StopWork;

            public TimeSpan WorkTime;

            public LonLat FirstTimeEnginStartCoordinates;
        }

        /// <summary>
        /// Query results for one vehicle, filled in ReadData and consumed by GetRowData through
        /// FillMainList.
        /// </summary>
        private class CarValues
        {
            public int IdMo;

            /// <summary>
            /// Work events fetched with the MoveObject aggregation when the vehicle has an active
            /// condition of that kind, otherwise with StatistObject.
            /// </summary>
            public DataTable WorkValueList;

            /// <summary>
            /// Work events fetched with the ApparatOpt aggregation; GetRowData uses them for
            /// effective engine time.
            /// </summary>
            public DataTable WorkEffectiveValueList;
        }

        /// <summary>
        /// One report line. Times are whole seconds and percentages run 0–100 with two decimals. A
        /// null value means nothing to show: Recalculate writes it through TimeSpanFormat, or as
        /// DBNull for the percentages.
        /// </summary>
        internal class RowData
        {
            /// <summary>
            /// Column selector for RowComparer; Week and Date both compare by Date.
            /// </summary>
            public enum ECol
            {
                RowName,
                Week,
                Date,
                Day,
                Start,
                Stop,
                OperatorTime,
                EngineTime,
                StopTime,
                EffectiveTime,
                IdleTime,
                WorkEffective,
                Usage,
                Location
            }

            /// <summary>
            /// Decides how GetRowName names the row, and is written as an int to the RowType
            /// column.
            /// </summary>
            public readonly ERowType RowType;

            public string RowName => GetRowName();

            public GroupData Group;

            public DateTime? Date;

            /// <summary>
            /// Seconds since local midnight of the day's first clipped engine start; Stop is the
            /// same for the last clipped stop.
            /// </summary>
            public int? Start { get; set; }

            public int? Stop { get; set; }

            /// <summary>
            /// Stop minus Start; it is set only when positive, and for totals rows it is the
            /// minute-truncated sum.
            /// </summary>
            public int? OperationTime { get; set; }

            public int? EngineTime { get; set; }

            /// <summary>
            /// OperationTime minus EngineTime, set only when positive, so a day with no gaps
            /// between engine runs leaves it null.
            /// </summary>
            public int? StopTime { get; set; }

            public int? EffectiveEngineTime { get; set; }

            /// <summary>
            /// EngineTime minus EffectiveEngineTime, set only when positive.
            /// </summary>
            public int? IdleTime { get; set; }

            /// <summary>
            /// 100 × EffectiveEngineTime / EngineTime, rounded to two decimals.
            /// </summary>
            public float? WorkEffective { get; set; }

            /// <summary>
            /// 100 × EffectiveEngineTime / OperationTime, rounded to two decimals.
            /// </summary>
            public float? Usage { get; set; }

            /// <summary>
            /// Filled by FillStartDayLocation. It stays "" when there is no map service, the
            /// service is offline, the coordinates are missing or invalid, or degeocoding returns a
            /// list of the wrong length.
            /// </summary>
            public string FirstTimeEnginStartLocation = "";

            public string FirstTimeEnginStartLocationHtml = "";

            public LonLat FirstTimeEnginStartCoordinates;

            public RowData(ERowType type)
            {
                RowType = type;
            }


            /// <summary>
            /// Copies the totals and Group of a Summary row into a MainSummary row. Start, Stop,
            /// locations and coordinates are not copied, so FillStartDayLocation skips these rows.
            /// Any other row type yields null.
            /// </summary>
            public RowData CreateMainSummaryRow()
            {
                if (RowType != ERowType.Summary)
                {
                    return null;
                }
                return new RowData(ERowType.MainSummary)
                {
                    Date = Date,
                    EffectiveEngineTime = EffectiveEngineTime,
                    EngineTime = EngineTime,
                    Group = Group,
                    IdleTime = IdleTime,
                    OperationTime = OperationTime,
                    StopTime = StopTime,
                    Usage = Usage,
                    WorkEffective = WorkEffective
                };
            }

            /// <summary>
            /// Body and MainSummary rows show the vehicle name and MoName-type header rows show the
            /// owning unit's name. Rows with no Group, and types not listed, get "".
            /// </summary>
            public string GetRowName()
            {
                switch (RowType)
                {
                    case ERowType.MainSummary:
                        return Group.MoName;
                    case ERowType.Summary:
                        return "Razem";
                    case ERowType.MoName:
                        if (Group == null)
                        {
                            return "";
                        }
                        return Group.GroupName;
                    case ERowType.Body:
                        if (Group == null)
                        {
                            return "";
                        }
                        return Group.MoName;
                    default:
                        return "";
                }
            }

            /// <summary>
            /// Returns null for null, NaN or infinite input, otherwise Math.Round; for example
            /// 83.3333 with 2 decimals gives 83.33.
            /// </summary>
            private double? Round(double? d, int decimals)
            {
                if (!d.HasValue)
                {
                    return null;
                }
                if (double.IsNaN(d.Value))
                {
                    return null;
                }
                if (double.IsInfinity(d.Value))
                {
                    return null;
                }
                return Math.Round(d.Value, decimals);
            }

            /// <summary>
            /// Counts the "&lt;br/&gt;"-separated parts of the HTML location. An empty string still
            /// counts as 1, and "a&lt;br/&gt;b" gives 2.
            /// </summary>
            public int LinesCnt
            {
                get
                {
                    // StringSplitOptions.None keeps empty parts, so a trailing "<br/>" adds one to
                    // the count.
                    string[] separator = new string[1] { "<br/>" };
                    return FirstTimeEnginStartLocationHtml.Split(separator, StringSplitOptions.None).Length;
                }
            }
        }

        /// <summary>
        /// One vehicle's block of the report: a header row (Car), its daily rows, a totals row
        /// (Summ) and a blank spacer (Empty). The main summary variant holds only Rows.
        /// </summary>
        internal class GroupData
        {
            public readonly RowData Car;

            public readonly RowData Summ;

            public readonly RowData Empty;

            public readonly int IdMo;

            public readonly string MoName;

            public readonly string GroupName;

            public IList<RowData> Rows { get; private set; }

            public bool IsMainSummaryGroup { get; private set; }

            /// <summary>
            /// Summ.EngineTime is set only when the minute-truncated engine total is above zero.
            /// For example, days of 40 s and 50 s truncate to 0 and 0, so the group counts as empty
            /// and AddMainSummaryGroup leaves it out.
            /// </summary>
            public bool IsEmptyGroup => !Summ.EngineTime.HasValue;

            /// <summary>
            /// Used only by CreateMainSummaryGroup. Names are "", and Car, Summ and Empty stay null
            /// because the main summary block is emitted without header, totals or spacer.
            /// </summary>
            private GroupData(int idMo)
            {
                MoName = "";
                GroupName = "";
                IdMo = idMo;
            }

            /// <summary>
            /// ToList runs the incoming lazy Select once, so later enumerations of Rows return the
            /// same RowData objects. Id 0 matches the key AddMainSummaryGroup uses.
            /// </summary>
            public static GroupData CreateMainSummaryGroup(IEnumerable<RowData> rows)
            {
                return new GroupData(0)
                {
                    Rows = System.Linq.Enumerable.ToList(rows),
                    IsMainSummaryGroup = true
                };
            }

            /// <summary>
            /// Takes ownership of the rows: each row's Group is repointed at this group, and Summ
            /// receives the totals computed below.
            /// </summary>
            public GroupData(int idMo, IEnumerable<RowData> rows)
            {
                IdMo = idMo;
                // If the vehicle is not in the cache, MoName and GroupName stay null. If only the
                // owner unit is missing, just GroupName stays null.
                MeasureObjectObj measureObjectObj = TryGetMeasureObjectObj(idMo);
                if (measureObjectObj != null)
                {
                    MoName = measureObjectObj.Name.Trim();
                    OrgUnitObj orgUnitObj = TryGetOrgUnitObj(measureObjectObj.IdOwner);
                    if (orgUnitObj != null)
                    {
                        GroupName = orgUnitObj.Name;
                    }
                }
                Car = new RowData(ERowType.MoName)
                {
                    Group = this
                };
                // Copying into a list runs the lazy GetDaysData sequence exactly once here. The
                // later passes in FillStartDayLocation and Recalculate therefore see stable row
                // objects.
                Rows = new List<RowData>(rows);
                Summ = new RowData(ERowType.Summary)
                {
                    Group = this
                };
                Empty = new RowData(ERowType.Empty)
                {
                    Group = this
                };
                int num = 0;
                int num2 = 0;
                int num3 = 0;
                int num4 = 0;
                int num5 = 0;
                float num6 = 0f;
                // Each value is truncated to whole minutes before it is added. Totals are
                // therefore multiples of 60 and can be lower than the sum of the displayed daily
                // values; for example, 125 s + 130 s totals 240 s, not 255 s.
                foreach (RowData row in Rows)
                {
                    row.Group = this;
                    if (row.OperationTime.HasValue)
                    {
                        num += CutSeconds(row.OperationTime.Value);
                    }
                    if (row.EngineTime.HasValue)
                    {
                        num2 += CutSeconds(row.EngineTime.Value);
                    }
                    if (row.EffectiveEngineTime.HasValue)
                    {
                        num3 += CutSeconds(row.EffectiveEngineTime.Value);
                    }
                    if (row.StopTime.HasValue)
                    {
                        num4 += CutSeconds(row.StopTime.Value);
                    }
                    if (row.IdleTime.HasValue)
                    {
                        num5 += CutSeconds(row.IdleTime.Value);
                    }
                    if (row.WorkEffective.HasValue)
                    {
                        // num6 collects daily WorkEffective but is not stored; the totals'
                        // percentages are recomputed from the summed times below.
                        num6 += row.WorkEffective.Value;
                    }
                }
                // Only positive totals are stored, so a column with nothing to add stays null and
                // is shown blank.
                if (num > 0)
                {
                    Summ.OperationTime = num;
                }
                if (num3 > 0)
                {
                    Summ.EffectiveEngineTime = num3;
                }
                if (num2 > 0)
                {
                    Summ.EngineTime = num2;
                    // Worked example: effective 18000 s over engine 21600 s gives 83.33. A result
                    // of 0 is left unset, like the other zero totals.
                    float num7 = (float)Math.Round(100 * num3 / (double)num2, 2);
                    if (num7 > 0f)
                    {
                        Summ.WorkEffective = num7;
                    }
                }
                if (num > 0)
                {
                    // Usage divides by the operation total; for example, 18000 s over 28800 s
                    // gives 62.5.
                    float num8 = (float)Math.Round(100 * num3 / (double)num, 2);
                    if (num8 > 0f)
                    {
                        Summ.Usage = num8;
                    }
                }
                if (num4 > 0)
                {
                    Summ.StopTime = num4;
                }
                if (num5 > 0)
                {
                    Summ.IdleTime = num5;
                }
            }

            /// <summary>
            /// Drops the part below a full minute: 125 becomes 120 and 59 becomes 0. With C#
            /// remainder semantics, a negative input such as -125 gives -120.
            /// </summary>
            public int CutSeconds(int timeInSeconds)
            {
                int num = timeInSeconds % 60;
                return timeInSeconds - num;
            }

            /// <summary>
            /// Looks the vehicle up in the Moveable cache, requested first with CheckUse. If that
            /// cache has no items, it is requested again with the default overload. A null cache or
            /// a missing id gives null.
            /// </summary>
            private MeasureObjectObj TryGetMeasureObjectObj(int idMo)
            {
                MeasureObjectsCache measureObjectsCache = AGS.CacheMgr.GetCache(CardFiles.Moveable, CacheRefreshType.CheckUse) as MeasureObjectsCache;
                if (measureObjectsCache == null)
                {
                    return null;
                }
                if (measureObjectsCache.Items.Count == 0)
                {
                    measureObjectsCache = (AGS.CacheMgr.GetCache(CardFiles.Moveable) as MeasureObjectsCache);
                }
                if (measureObjectsCache == null)
                {
                    return null;
                }
                return measureObjectsCache.TryGetItem(idMo);
            }

            /// <summary>
            /// Same lookup for org units, but the order of the two GetCache calls is the reverse of
            /// TryGetMeasureObjectObj: default first, then CheckUse when the cache is empty.
            /// </summary>
            private OrgUnitObj TryGetOrgUnitObj(int idUnit)
            {
                OrgUnitCache orgUnitCache = AGS.CacheMgr.GetCache(CardFiles.OrgUnits) as OrgUnitCache;
                if (orgUnitCache == null)
                {
                    return null;
                }
                if (orgUnitCache.Items.Count == 0)
                {
                    orgUnitCache = (AGS.CacheMgr.GetCache(CardFiles.OrgUnits, CacheRefreshType.CheckUse) as OrgUnitCache);
                }
                if (orgUnitCache == null)
                {
                    return null;
                }
                return orgUnitCache.TryGetItem(idUnit);
            }
        }

        /// <summary>
        /// Holds the report's groups and produces the flattened row sequence that MainList,
        /// FillStartDayLocation and Recalculate walk.
        /// </summary>
        internal class ReportData
        {
            /// <summary>
            /// Orders RowData by one column. Ties fall back to Date, and both results are scaled by
            /// the same order modifier.
            /// </summary>
            public class RowComparer : IComparer<RowData>
            {
                private readonly int sortOrderModifier;

                public readonly RowData.ECol Col;

                public RowComparer(RowData.ECol col, System.Windows.Forms.SortOrder order)
                {
                    Col = col;
                    // Ascending gives -1; every other SortOrder, None included, gives 1.
                    sortOrderModifier = ((order == System.Windows.Forms.SortOrder.Ascending) ? (-1) : 1);
                }

                public int Compare(RowData x, RowData y)
                {
                    int num = CompareColData(x, y);
                    if (num == 0)
                    {
                        // The Day case returns 0 directly for two Sundays, so such pairs also
                        // reach this Date tiebreak.
                        return Nullable.Compare(x.Date, y.Date) * sortOrderModifier;
                    }
                    return num;
                }

                private int CompareColData(RowData x, RowData y)
                {
                    int num = 0;
                    switch (Col)
                    {
                        case RowData.ECol.RowName:
                            // Compares the vehicle names of the rows' groups, so every row of one
                            // vehicle ties here and is then ordered by Date.
                            num = string.Compare(x.Group.MoName, y.Group.MoName);
                            break;
                        case RowData.ECol.Week:
                        case RowData.ECol.Date:
                            num = Nullable.Compare(x.Date, y.Date);
                            break;
                        // Sorts Sunday after all other days even though DayOfWeek numbers it 0.
                        // For example, Monday versus Sunday gives -1 before scaling. If either
                        // Date is null the result is 0.
                        case RowData.ECol.Day:
                            if (x.Date.HasValue && y.Date.HasValue)
                            {
                                if (x.Date.Value.DayOfWeek == DayOfWeek.Sunday)
                                {
                                    if (y.Date.Value.DayOfWeek == DayOfWeek.Sunday)
                                    {
                                        return 0;
                                    }
                                    num = 1;
                                }
                                else if (y.Date.Value.DayOfWeek == DayOfWeek.Sunday)
                                {
                                    num = -1;
                                }
                                else
                                {
                                    DayOfWeek dayOfWeek = x.Date.Value.DayOfWeek;
                                    num = dayOfWeek.CompareTo((object)y.Date.Value.DayOfWeek);
                                }
                            }
                            break;
                        case RowData.ECol.Start:
                            num = Nullable.Compare(x.Start, y.Start);
                            break;
                        case RowData.ECol.Stop:
                            num = Nullable.Compare(x.Stop, y.Stop);
                            break;
                        case RowData.ECol.OperatorTime:
                            num = Nullable.Compare(x.OperationTime, y.OperationTime);
                            break;
                        case RowData.ECol.EngineTime:
                            num = Nullable.Compare(x.EngineTime, y.EngineTime);
                            break;
                        case RowData.ECol.StopTime:
                            num = Nullable.Compare(x.StopTime, y.StopTime);
                            break;
                        case RowData.ECol.EffectiveTime:
                            num = Nullable.Compare(x.EffectiveEngineTime, y.EffectiveEngineTime);
                            break;
                        case RowData.ECol.IdleTime:
                            num = Nullable.Compare(x.IdleTime, y.IdleTime);
                            break;
                        case RowData.ECol.WorkEffective:
                            num = Nullable.Compare(x.WorkEffective, y.WorkEffective);
                            break;
                        case RowData.ECol.Usage:
                            num = Nullable.Compare(x.Usage, y.Usage);
                            break;
                        case RowData.ECol.Location:
                            num = string.Compare(x.FirstTimeEnginStartLocation, y.FirstTimeEnginStartLocation);
                            break;
                        default:
                            return 0;
                    }
                    return num * sortOrderModifier;
                }
            }

            /// <summary>
            /// Groups keyed by vehicle id; the main summary group is stored under key 0.
            /// </summary>
            private readonly Dictionary<int, GroupData> mGroups = new Dictionary<int, GroupData>();

            /// <summary>
            /// Lazy sequence: the main summary rows come first, followed by one fresh Empty row.
            /// Then each other group with rows yields its header, its rows, its totals and its
            /// spacer. Groups whose days were all filtered out are skipped.
            /// </summary>
            public IEnumerable<RowData> Rows
            {
                get
                {
                    GroupData groupData = System.Linq.Enumerable.FirstOrDefault(mGroups.Values, (GroupData x) => x.IsMainSummaryGroup);
                    if (groupData != null)
                    {
                        using (IEnumerator<RowData> enumerator = groupData.Rows.GetEnumerator())
                        {
                            RowData row;
                            while (enumerator.MoveNext())
                            {
                                row = enumerator.Current;
                                yield return row;
                            }
                        }
                        // A new Empty row is created on every enumeration; it has no coordinates,
                        // so the two passes in FillStartDayLocation still line up.
                        yield return new RowData(ERowType.Empty);
                    }
                    // The groups are snapshotted into a list before yielding, so the caller walks
                    // a fixed set of groups.
                    foreach (GroupData group in System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(mGroups, (KeyValuePair<int, GroupData> x) => !x.Value.IsMainSummaryGroup), (KeyValuePair<int, GroupData> x) => x.Value)))
                    {
                        if (!group.Rows.Any())
                        {
                            continue;
                        }
                        yield return group.Car;
                        using (IEnumerator<RowData> enumerator = group.Rows.GetEnumerator())
                        {
                            RowData row;
                            while (enumerator.MoveNext())
                            {
                                row = enumerator.Current;
                                yield return row;
                            }
                        }
                        yield return group.Summ;
                        yield return group.Empty;
                    }
                }
            }

            /// <summary>
            /// Called by FillMainList before it adds the groups of a new read.
            /// </summary>
            internal void Clear()
            {
                mGroups.Clear();
            }

            /// <summary>
            /// Dictionary.Add throws on a key already present, so each id can be added only once
            /// between calls to Clear.
            /// </summary>
            internal void Add(int id, GroupData group)
            {
                mGroups.Add(id, group);
            }

            /// <summary>
            /// Builds one MainSummary row from each non-empty group's totals, in the order of the
            /// list passed in.
            /// </summary>
            public void AddMainSummaryGroup(IList<GroupData> groups)
            {
                GroupData value = GroupData.CreateMainSummaryGroup(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(groups, (GroupData g) => !g.IsEmptyGroup), (GroupData g) => g.Summ.CreateMainSummaryRow()));
                mGroups.Add(0, value);
            }
        }

        /// <summary>
        /// Replaced in content on every successful ReadData; Recalculate reads whatever it
        /// currently holds.
        /// </summary>
        private readonly ReportData Data = new ReportData();

        private RzppMEParamsObj ReportParameters;

        /// <summary>
        /// Re-evaluated on each access, so each loop over MainList walks the current state of Data.
        /// </summary>
        internal IEnumerable<RowData> MainList => Data.Rows;

        public override IReportParameters Parameters
        {
            get
            {
                return ReportParameters;
            }
            set
            {
                // Stores a copy built from the incoming object, so later changes to the caller's
                // object do not affect this report.
                ReportParameters = new RzppMEParamsObj((RzppMEParamsObj)value);
            }
        }

        /// <summary>
        /// RowType is the only numeric column; all others are text because Recalculate writes
        /// preformatted strings or DBNull.
        /// </summary>
        public RzppMEDataSet()
        {
            AddColumn(base.ResultTable, "RowType", Type.GetType("System.Int32"));
            AddColumn(base.ResultTable, "RowName", Type.GetType("System.String"));
            AddColumn(base.ResultTable, "Week", Type.GetType("System.String"));
            AddColumn(base.ResultTable, "Date", Type.GetType("System.String"));
            AddColumn(base.ResultTable, "Day", Type.GetType("System.String"));
            AddColumn(base.ResultTable, "Start", Type.GetType("System.String"));
            AddColumn(base.ResultTable, "Stop", Type.GetType("System.String"));
            AddColumn(base.ResultTable, "OperationTime", Type.GetType("System.String"));
            AddColumn(base.ResultTable, "EngineTime", Type.GetType("System.String"));
            AddColumn(base.ResultTable, "StopTime", Type.GetType("System.String"));
            AddColumn(base.ResultTable, "EffectiveEngineTime", Type.GetType("System.String"));
            AddColumn(base.ResultTable, "IdleTime", Type.GetType("System.String"));
            AddColumn(base.ResultTable, "WorkEffective", Type.GetType("System.String"));
            AddColumn(base.ResultTable, "Usage", Type.GetType("System.String"));
            AddColumn(base.ResultTable, "FirstTimeEnginStartLocation", Type.GetType("System.String"));
        }

        /// <summary>
        /// Returns true when the vehicle has at least one active event condition (offFlag 0 or
        /// NULL) with the given aggregation. On an SQL error it logs, shows a message and returns
        /// false, so ReadData falls back to StatistObject.
        /// </summary>
        private bool CheckVehicleWorkObjectAggregation(int idmo, SystemAgregation aggregationType)
        {
            SqlConnection sqlConnection = null;
            try
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(" SELECT COUNT(*) FROM EventConditions ec, Parameters p ");
                stringBuilder.Append(" WHERE  ec.idParameter = p.idParameter AND (ec.offFlag = 0 OR ec.offFlag IS NULL)  ");
                stringBuilder.Append(" AND idAggregateValue = @aggregationType  AND p.idMeasureObject = @idMO  ");
                sqlConnection = AGS.SqlConn;
                SqlCommand sqlCommand = sqlConnection.CreateCommand();
                sqlCommand.CommandText = stringBuilder.ToString();
                sqlCommand.Parameters.Add("@idMO", SqlDbType.Int).Value = idmo;
                sqlCommand.Parameters.Add("@aggregationType", SqlDbType.Int).Value = (int)aggregationType;
                object obj = sqlCommand.ExecuteScalar();
                if (DBNull.Value.Equals(obj))
                {
                    return false;
                }
                // COUNT(*) comes back as an int; a DBNull result is treated as no conditions.
                return (int)obj > 0;
            }
            catch (SqlException exception)
            {
                Logs.Log(Logs.LogLevel.Error, exception);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exception.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
                return false;
            }
            finally
            {
                // Runs on both success and error, releasing the connection taken from AGS.SqlConn
                // through the connection manager.
                AGS.SqlConnMgr.Unlock(sqlConnection);
            }
        }

        /// <summary>
        /// Resets progress, gets the tag-filtered vehicle list and fetches two event tables per
        /// vehicle. Any exception during the fetch reports the error and returns false before
        /// FillMainList, so Data keeps the groups from the previous read.
        /// </summary>
        public override bool ReadData()
        {
            base.RowsFetched = 0;
            // Refreshes the Moveable cache that GroupData later reads vehicle names from.
            AGS.CacheMgr.RefreshCache(CardFiles.Moveable);
            List<int> moListFiltrByTags = ReportParameters.GetMOListFiltrByTags();
            // A null list aborts without saving parameters or touching Data. An empty list
            // proceeds and produces an empty report.
            if (moListFiltrByTags == null)
            {
                return false;
            }
            ReportParameters.SaveParamsToAGS();
            List<CarValues> list = new List<CarValues>(moListFiltrByTags.Count);
            SqlStmt sqlStmt = null;
            try
            {
                foreach (int item in moListFiltrByTags)
                {
                    CarValues carValues = new CarValues
                    {
                        IdMo = item
                    };
                    // The aggregation for engine-work events is chosen per vehicle; the
                    // effective-work query below always uses ApparatOpt.
                    bool flag = CheckVehicleWorkObjectAggregation(item, SystemAgregation.MoveObject);
                    SqlConnection sqlConn = AGS.SqlConn;
                    if (flag)
                    {
                        sqlStmt = new SqlStmt(sqlConn);
                        carValues.WorkValueList = GetWork(sqlStmt, item, SystemAgregation.MoveObject);
                    }
                    else
                    {
                        sqlStmt = new SqlStmt(sqlConn);
                        carValues.WorkValueList = GetWork(sqlStmt, item, SystemAgregation.StatistObject);
                    }
                    // Progress counts fetched event rows, summed over both queries of every
                    // vehicle so far.
                    base.RowsFetched += carValues.WorkValueList.Rows.Count;
                    Tick(base.RowsFetched);
                    sqlStmt = new SqlStmt(sqlConn);
                    carValues.WorkEffectiveValueList = GetWork(sqlStmt, item, SystemAgregation.ApparatOpt);
                    base.RowsFetched += carValues.WorkEffectiveValueList.Rows.Count;
                    Tick(base.RowsFetched);
                    list.Add(carValues);
                }
            }
            catch (Exception exception)
            {
                // If the failure happens before any statement is created, sqlStmt is still null
                // here and nothing is closed.
                sqlStmt?.Close();
                Logs.Log(Logs.LogLevel.Error, exception);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + exception.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Hand);
                return false;
            }
            finally
            {
                if (sqlStmt != null)
                {
                    sqlStmt.Close();
                }
            }
            // Reached only when every vehicle's queries succeeded.
            FillMainList(list);
            return base.ReadData();
        }

        /// <summary>
        /// Runs one parameterized event query for a vehicle and aggregation over the report range
        /// and returns the whole result as a DataTable.
        /// </summary>
        private DataTable GetWork(SqlStmt stmt, int idMO, SystemAgregation idAgg)
        {
            DataTable dataTable = new DataTable();
            stmt.InitQuery();
            // Selects events overlapping [DateStart, DateStop] and clips their start and stop to
            // that range. When an event is clipped, its distance is scaled by the kept share of
            // its duration. For example, an event from 10:00 to 12:00 with distance 20.0, and a
            // range starting at 11:00, gives 20.0 × 3600 / 7200 = 10.0. The start coordinates may
            // be NULL because of the outer join. Rows are ordered by start, which GetWorkSummary
            // relies on when it takes the first row's coordinates.
            stmt.Query = " SELECT (CASE WHEN ei.start < @start THEN @start ELSE ei.start END) AS WrkStart, (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END) AS WrkStop, ROUND((CASE WHEN ei.start < @start OR ei.stop > @stop THEN ROUND(ei.distance,1) * DATEDIFF(second, (CASE WHEN ei.start < @start THEN @start ELSE ei.start END), (CASE WHEN ei.stop > @stop THEN @stop ELSE ei.stop END)) / DATEDIFF(second, ei.start, ei.stop) ELSE ROUND(ei.distance,1) END),1) AS Distance,  el.latitudeStart AS LatitudeStart, el.longitudeStart AS LongitudeStart  FROM  EventConditions eic,  Events ei  LEFT OUTER JOIN EventsLocation el ON  (el.idEvent = ei.idEvent)   WHERE eic.idAggregateValue = @idAgg  AND ei.idEventCOndition = eic.idEventCondition AND ei.idMeasureObject = @idMeasureObj AND ei.start < @stop AND ei.stop > @start ORDER BY ei.start;";
            stmt.AddParameter("@start", SqlDbType.DateTime, ReportParameters.DateStart);
            stmt.AddParameter("@stop", SqlDbType.DateTime, ReportParameters.DateStop);
            stmt.AddParameter("@idMeasureObj", SqlDbType.Int, idMO);
            stmt.AddParameter("@idAgg", SqlDbType.Int, (int)idAgg);
            stmt.PrepareQuery();
            dataTable.Load(stmt.Execute(CommandBehavior.Default));
            stmt.Close();
            return dataTable;
        }

        /// <summary>
        /// Builds a group for every vehicle, even when neither option is set, because the main
        /// summary needs the groups' totals. Then it replaces Data's content according to the
        /// options.
        /// </summary>
        private void FillMainList(List<CarValues> cars)
        {
            List<GroupData> list = new List<GroupData>();
            foreach (CarValues car in cars)
            {
                GroupData item = new GroupData(car.IdMo, GetDaysData(car));
                list.Add(item);
            }
            Data.Clear();
            // With HasDetails off, only the main summary, if enabled, appears in the report.
            if (ReportParameters.Options.HasDetails)
            {
                list.ForEach(delegate (GroupData x)
                {
                    Data.Add(x.IdMo, x);
                });
            }
            if (ReportParameters.Options.HasSummary)
            {
                Data.AddMainSummaryGroup(list);
            }
        }

        /// <summary>
        /// Yields one row per local calendar day touched by the range. The first step uses the date
        /// of the start time, and each later step moves to the next midnight. For example, a start
        /// at 14:00 on day 1 and a stop at 06:00 on day 3 give days 1, 2 and 3. The SQL has already
        /// clipped events to the range, so the first day's midnight start does not add earlier
        /// work.
        /// </summary>
        private IEnumerable<RowData> GetDaysData(CarValues car)
        {
            for (DateTime t = ReportParameters.DateStart.ToLocalTime(); t < ReportParameters.DateStop.ToLocalTime(); t = t.AddDays(1.0).Date)
            {
                RowData rowData = GetRowData(car, t.Date, DateUtilities.GetEndOfDay(t));
                // Days whose engine time fails WorkTimeFilter are dropped before grouping;
                // EngineTime may be null here for days without work.
                if (ReportParameters.WorkTimeFilter.IsValid(rowData.EngineTime))
                {
                    yield return rowData;
                }
            }
        }

        /// <summary>
        /// Combines both event tables for one day. For example, engine work from 08:00 to 16:00
        /// totalling 6 h gives Start 28800 and Stop 57600. It also gives OperationTime 28800 and
        /// StopTime 7200. With 5 h of effective work it adds IdleTime 3600, WorkEffective 83.33 and
        /// Usage 62.5.
        /// </summary>
        private RowData GetRowData(CarValues car, DateTime t1, DateTime t2)
        {
            RowData rowData = new RowData(ERowType.Body)
            {
                Date = t1
            };
            WorkSummary workSummary = GetWorkSummary(t1, t2, car.WorkValueList);
            if (workSummary != null)
            {
                rowData.EngineTime = (int)workSummary.WorkTime.TotalSeconds;
                // WorkSummary keeps UTC, so times are converted back to local before taking
                // seconds since midnight.
                rowData.Start = (int)workSummary.StartWork.ToLocalTime().TimeOfDay.TotalSeconds;
                rowData.Stop = (int)workSummary.StopWork.ToLocalTime().TimeOfDay.TotalSeconds;
                rowData.FirstTimeEnginStartCoordinates = workSummary.FirstTimeEnginStartCoordinates;
                int num = rowData.Stop.Value - rowData.Start.Value;
                if (num > 0)
                {
                    rowData.OperationTime = num;
                }
                // Uses num even when it was not stored; a non-positive span makes num2
                // non-positive too, so StopTime stays null.
                int num2 = num - rowData.EngineTime.Value;
                if (num2 > 0)
                {
                    rowData.StopTime = num2;
                }
            }
            WorkSummary workSummary2 = GetWorkSummary(t1, t2, car.WorkEffectiveValueList);
            if (workSummary2 != null)
            {
                rowData.EffectiveEngineTime = (int)workSummary2.WorkTime.TotalSeconds;
                // Without engine time the default 0 makes the difference non-positive, so IdleTime
                // stays null.
                int num3 = rowData.EngineTime.GetValueOrDefault() - rowData.EffectiveEngineTime.Value;
                if (num3 > 0)
                {
                    rowData.IdleTime = num3;
                }
                // WorkEffective needs both times, while Usage below needs only an OperationTime,
                // which exists only when engine work was found.
                if (rowData.EffectiveEngineTime.HasValue && rowData.EngineTime.HasValue)
                {
                    rowData.WorkEffective = (float)Math.Round(100 * rowData.EffectiveEngineTime.Value / (double)rowData.EngineTime.Value, 2);
                }
                if (rowData.OperationTime.HasValue)
                {
                    rowData.Usage = (float)Math.Round(100 * rowData.EffectiveEngineTime.Value / (double)rowData.OperationTime.Value, 2);
                }
            }
            return rowData;
        }

        /// <summary>
        /// Sums, for the day [t1, t2], the parts of each event that fall inside it. It returns null
        /// when no event overlaps. For example, events from 07:30 to 09:00 and from 10:00 to 12:00
        /// give StartWork 07:30, StopWork 12:00 and WorkTime 3.5 h.
        /// </summary>
        private WorkSummary GetWorkSummary(DateTime t1, DateTime t2, DataTable table)
        {
            WorkSummary workSummary = null;
            foreach (DataRow row in table.Rows)
            {
                DateTime dateTime = ((DateTime)row["WrkStart"]).ToLocalTime();
                DateTime t3 = ((DateTime)row["WrkStop"]).ToLocalTime();
                // Skips events that start at or after t2 or stop at or before t1; touching the day
                // boundary does not count as overlap.
                if (!(dateTime >= t2) && !(t3 <= t1))
                {
                    dateTime = ((t1 > dateTime) ? t1 : dateTime);
                    t3 = ((t2 < t3) ? t2 : t3);
                    if (workSummary == null)
                    {
                        workSummary = new WorkSummary
                        {
                            StartWork = dateTime.ToUniversalTime(),
                            WorkTime = TimeSpan.Zero
                        };
                        // Coordinates come only from the first overlapping row in table order;
                        // later rows never replace them.
                        if (!row.IsNull("LongitudeStart") && !row.IsNull("LatitudeStart"))
                        {
                            double lon = (double)row["LongitudeStart"];
                            double lat = (double)row["LatitudeStart"];
                            workSummary.FirstTimeEnginStartCoordinates = new LonLat(lon, lat);
                        }
                    }
                    // Overwritten by each overlapping row, so it ends as the clipped stop of the
                    // last such row in table order.
                    workSummary.StopWork = t3.ToUniversalTime();
                    workSummary.WorkTime += t3 - dateTime;
                }
            }
            return workSummary;
        }

        /// <summary>
        /// Rebuilds ResultTable from the current Data on every call, one DataRow per row in
        /// MainList order.
        /// </summary>
        public override bool Recalculate()
        {
            // Runs first because the location column is copied from the RowData fields this step
            // fills.
            FillStartDayLocation();
            base.ResultTable.Clear();
            foreach (RowData main in MainList)
            {
                DataRow dataRow = base.ResultTable.NewRow();
                dataRow["RowType"] = (int)main.RowType;
                dataRow["RowName"] = main.RowName;
                // Only daily Body rows carry a Date. Header, totals, main summary and spacer rows
                // get DBNull for Week, Date and Day.
                if (main.Date.HasValue)
                {
                    DateTime value = main.Date.Value;
                    dataRow["Week"] = $"Tydz. {DateUtilities.GetWeekNumber(value)}";
                    dataRow["Date"] = value.ToString("yyyy-MM-dd");
                    dataRow["Day"] = value.DayOfWeek.ShortName();
                }
                else
                {
                    dataRow["Week"] = DBNull.Value;
                    dataRow["Date"] = DBNull.Value;
                    dataRow["Day"] = DBNull.Value;
                }
                dataRow["Start"] = main.Start.TimeSpanFormat();
                dataRow["Stop"] = main.Stop.TimeSpanFormat();
                dataRow["OperationTime"] = main.OperationTime.TimeSpanFormat();
                dataRow["EngineTime"] = main.EngineTime.TimeSpanFormat();
                dataRow["StopTime"] = main.StopTime.TimeSpanFormat();
                dataRow["EffectiveEngineTime"] = main.EffectiveEngineTime.TimeSpanFormat();
                dataRow["IdleTime"] = main.IdleTime.TimeSpanFormat();
                // Percentages use two fixed decimals plus "%"; for example, 83.33 becomes
                // "83.33%", with the current culture's decimal separator.
                dataRow["WorkEffective"] = ((!main.WorkEffective.HasValue) ? ((object)DBNull.Value) : (main.WorkEffective.Value.ToString("F2") + "%"));
                dataRow["Usage"] = ((!main.Usage.HasValue) ? ((object)DBNull.Value) : (main.Usage.Value.ToString("F2") + "%"));
                dataRow["FirstTimeEnginStartLocation"] = main.FirstTimeEnginStartLocation;
                base.ResultTable.Rows.Add(dataRow);
            }
            UseResultTable = true;
            return base.Recalculate();
        }

        /// <summary>
        /// Resolves the first engine-start coordinates of every row in one batch request and stores
        /// a text and an HTML description on each row. It returns early, leaving locations as they
        /// are, when there is no map source, the source is offline, no row has usable coordinates,
        /// or the result is null.
        /// </summary>
        private void FillStartDayLocation()
        {
            IMapDataService mapDataSource = ModInfo.GetMapDataSource();
            if (mapDataSource == null)
            {
                return;
            }
            if (mapDataSource.OffLineMode)
            {
                return;
            }
            List<PositionPoint> list = new List<PositionPoint>();
            foreach (RowData main in MainList)
            {
                // Collects only coordinates that are present and pass CorectCoordinate, in
                // MainList order; the second pass must apply the same test.
                if (main.FirstTimeEnginStartCoordinates != null && LonLat.CorectCoordinate((PositionPoint)main.FirstTimeEnginStartCoordinates))
                {
                    list.Add((PositionPoint)main.FirstTimeEnginStartCoordinates);
                }
            }
            if (list.Count <= 0)
            {
                return;
            }
            List<PointDescription> list2 = mapDataSource.Degeocode(list, null);
            if (list2 == null)
            {
                return;
            }
            // Results are matched to rows by position, so a list of a different length cannot be
            // paired and is discarded with a warning.
            if (list2.Count != list.Count)
            {
                Logs.Log(Logs.LogLevel.Warning, "Degeocode fail.");
                return;
            }
            int num = 0;
            // Walks MainList again with the same filter, so num advances in step with the order in
            // which the points were collected. This holds because group row lists are fixed, and
            // the only new rows yielded are Empty rows, which have no coordinates.
            foreach (RowData main2 in MainList)
            {
                if (main2.FirstTimeEnginStartCoordinates != null && LonLat.CorectCoordinate((PositionPoint)main2.FirstTimeEnginStartCoordinates))
                {
                    PointDescription pointName = list2[num];
                    PositionPoint coordinate = list[num];
                    main2.FirstTimeEnginStartLocationHtml = AGS.GetDegeolocalizeHtml(pointName, 0, coordinate);
                    main2.FirstTimeEnginStartLocation = AGS.GetDegeolocalizeText(pointName, 0, coordinate);
                    num++;
                }
            }
        }
    }
}
