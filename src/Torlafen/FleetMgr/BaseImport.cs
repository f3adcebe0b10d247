/// Базовая функциональность импорта данных
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml;
using FentaTo.Log;
using Torlafen.DataTypes;
using FMExpenseTypes = BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes;
using Torlafen.FleetMgr.Import;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.DBTools;
using FentaTo;
using Torlafen.Utils;

namespace Torlafen.FleetMgr
{
    /// <summary>
    /// Holds the earliest and latest stored fuel expense date and odometer reading time, as filled
    /// by BaseImport.GetDataRanges in local time; a null bound means the table had no matching
    /// rows.
    /// </summary>
    internal class DataRanges
    {
        public DateTime? RefuelStart;
        public DateTime? RefuelStop;
        public DateTime? CounterStart;
        public DateTime? CounterStop;

        /// <summary>
        /// True only when both refuel bounds are set and dt lies between them, both ends included;
        /// with no stored refuels it is false for every date.
        /// </summary>
        public bool RefuelInRange(DateTime dt)
        {
            return RefuelStart.HasValue && RefuelStop.HasValue && dt >= RefuelStart.Value && dt <= RefuelStop.Value;
        }

        /// <summary>
        /// Same inclusive check as RefuelInRange, against the odometer reading bounds.
        /// </summary>
        public bool CounterInRange(DateTime dt)
        {
            return CounterStart.HasValue && CounterStop.HasValue && dt >= CounterStart.Value && dt <= CounterStop.Value;
        }
    }

    /// <summary>
    /// One position entry of an import filter; FromXml and ToXml carry its three fields as the
    /// Name, Index and PosType elements of a Position node.
    /// </summary>
    internal class ImportFilterPos
    {
        public ImportFilterPosTypes IdPosType;
        public string Name = "";
        /// <summary>
        /// -1 marks a position with no index; the parameterless constructor and object initializers
        /// that omit Index leave it so.
        /// </summary>
        public int Index = -1;

        public ImportFilterPos()
        {
        }

        public ImportFilterPos(ImportFilterPosTypes type, string name, int ndx)
        {
            IdPosType = type;
            Name = name;
            Index = ndx;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// Значение фильтра
    /// </summary>
    public class FilterItem
    {
        public string Name; // Наименование
        /// <summary>
        /// -1 means no expense type; ToXml writes the IdType attribute only for values of 0 or
        /// more, and FromXml leaves -1 when the attribute is missing or empty, so the unset state
        /// survives a round trip (IdTag works the same way).
        /// </summary>
        public int IdType = -1; // Тип расхода
        public int IdTag = -1; // Признак расхода
        public FilterItem()
        {
        }
    }

    /// <summary>
    /// Named import filter whose positions and filter values are stored together as one XML
    /// settings document in the ImportFilter table; IdFilter 0 stands for a filter not yet saved
    /// (see BaseImport.SaveFilter).
    /// </summary>
    internal class ImportFilterSettings
    {
        public int IdFilter;
        public string Name = "";
        public List<ImportFilterPos> Positions = new List<ImportFilterPos>();
        public List<FilterItem> FilterValues = new List<FilterItem>();

        public ImportFilterSettings()
        {
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Appends to Positions and FilterValues without clearing them, so calling it twice on one
        /// object duplicates entries; it returns true on every path that finishes, while a
        /// non-numeric IdType or IdTag attribute makes Convert.ToInt32 throw instead.
        /// </summary>
        public bool FromXml(string xml)
        {
            var slave = new XMLDocSupport("Settings");
            slave.LoadXML(xml);

            foreach (XmlNode positionNode in slave.SelectNodes("/Positions/Position"))
            {
                // Each Position node is reloaded into its own XMLDocSupport so that Name, Index
                // and PosType are read from that node alone.
                var pos = new XMLDocSupport("Position");
                pos.LoadXML(positionNode.OuterXml);
                var position = new ImportFilterPos
                                   {
                                       Name = pos.GetString("/Name"),
                                       Index = pos.GetInt("/Index"),
                                       IdPosType = (ImportFilterPosTypes) pos.GetInt("/PosType")
                                   };
                Positions.Add(position);
            }

            foreach (XmlNode positionNode in slave.SelectNodes("/FilterValues/Value"))
            {
                var item = new FilterItem {Name = positionNode.InnerText};
                // A missing attribute and an empty one are treated alike and keep the -1 default.
                string type = positionNode.Attributes["IdType"] != null ? positionNode.Attributes["IdType"].Value : "";
                if (!string.IsNullOrEmpty(type))
                {
                    item.IdType = Convert.ToInt32(type);
                }
                string tag = positionNode.Attributes["IdTag"] != null ? positionNode.Attributes["IdTag"].Value : "";
                if (!string.IsNullOrEmpty(tag))
                {
                    item.IdTag = Convert.ToInt32(tag);
                }
                FilterValues.Add(item);
            }
            return true;
        }

        /// <summary>
        /// Builds the document FromXml reads: a Positions list of Position elements, then a
        /// FilterValues list of Value elements whose text is the item name; e.g. an item with
        /// IdType 3 and IdTag -1 becomes a Value carrying only IdType="3".
        /// </summary>
        public string ToXml()
        {
            var xml = new XMLDocSupport("Settings");
            xml.InitDocument();
            XmlNode positions = xml.CreateNode("/Positions");
            foreach (ImportFilterPos pos in Positions)
            {
                XmlNode positionNode = xml.CreateNode(positions, XmlNodeType.Element, "Position");
                xml.CreateNode(positionNode, XmlNodeType.Element, "Name", pos.Name);
                xml.CreateNode(positionNode, XmlNodeType.Element, "Index", pos.Index.ToString());
                xml.CreateNode(positionNode, XmlNodeType.Element, "PosType", ((int)pos.IdPosType).ToString());
            }
            positions = xml.CreateNode("/FilterValues");
            foreach (FilterItem val in FilterValues)
            {
                XmlNode valueNode = xml.CreateNode(positions, XmlNodeType.Element, "Value", val.Name);
                // Negative ids are the unset marker and are left out rather than written as -1.
                if (val.IdType >= 0)
                {
                    xml.CreateAttribute(valueNode, "IdType", val.IdType.ToString());
                }
                if (val.IdTag >= 0)
                {
                    xml.CreateAttribute(valueNode, "IdTag", val.IdTag.ToString());
                }
            }

            return xml.DocumentRootXML;
        }
    }

    /// <summary>
    /// Базовые функции службы импорта данных
    /// </summary>
    internal static class BaseImport
    {
        #region Загрузка необработанных данных

        /// <summary>
        /// Нахождение диапазона дат загрузки данных в базу
        /// </summary>
        /// <param name="ranges">диапазон</param>
        /// <returns></returns>
        public static bool GetDataRanges(out DataRanges ranges)
        {
            // Runs two aggregate queries, one over fuel expense dates and one over odometer
            // reading times; MIN/MAX over no rows still yields one row of NULLs, so an empty table
            // leaves those bounds null instead of failing. On SqlException the error is logged and
            // shown, ranges is set to null and the result is false.
            SqlStmt s = null;
            try
            {
                ranges = new DataRanges();

                #region Rafuel

                s = new SqlStmt(AGS.SqlConn);

                s.InitQuery();
                s.Reset();

                s.Append("SELECT MIN(date), MAX(date)");
                s.Append("  FROM FMVehicleExpenses ");
                s.Append(" WHERE idEType = @idType ");
                // Restricts the refuel range to fuel expenses; other expense types do not affect
                // RefuelStart or RefuelStop.
                s.AddParameter("@idType", SqlDbType.Int, (int) FMExpenseTypes.ExpenseFuel);
                s.PrepareQuery();

                SqlDataReader r = s.Execute(CommandBehavior.Default);
                while (r.Read())
                {
                    if (!r.IsDBNull(0))
                    {
                        // Values read back with unspecified kind are treated as UTC by
                        // ToLocalTime, which matches the ToUniversalTime conversion SaveRecords
                        // applies when writing these times.
                        ranges.RefuelStart = r.GetDateTime(0).ToLocalTime();
                    }
                    if (!r.IsDBNull(1))
                    {
                        ranges.RefuelStop = r.GetDateTime(1).ToLocalTime();
                    }
                }

                // The first statement is closed and nulled before the counter query so neither the
                // catch nor the finally block closes it again.
                s.Close();
                s = null;

                #endregion

                #region Counter

                s = new SqlStmt(AGS.SqlConn);

                s.InitQuery();
                s.Append("SELECT MIN(readTime), MAX(readTime) ");
                s.Append("  FROM FMSyncCounter ");
                // Only odometer readings count toward the counter range.
                s.AppendFormat(" WHERE idCounterType = {0}", (int)CounterTypes.Odometer);
                s.PrepareQuery();

                r = s.Execute(CommandBehavior.Default);
                while (r.Read())
                {
                    if (!r.IsDBNull(0))
                    {
                        ranges.CounterStart = r.GetDateTime(0).ToLocalTime();
                    }
                    if (!r.IsDBNull(1))
                    {
                        ranges.CounterStop = r.GetDateTime(1).ToLocalTime();
                    }
                }

                s.Close();
                s = null;

                #endregion
            }
            catch (SqlException e)
            {
                if (s != null)
                    s.Close();
                s = null;

                Logs.Log(Logs.LogLevel.Error, e);

                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message,
                                     LC.Localizer["Messages.SqlError"],
                                     System.Windows.Forms.MessageBoxButtons.OK,
                                     MessageBoxIconA.Exclamation);
                ranges = null;
                return false;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Проверяет существует ли заправка
        /// </summary>
        /// <param name="rec">запись</param>
        /// <returns>проверка выполнена</returns>
        public static bool CostExists(ImportRecord rec)
        {
            // Treats a refuel as already stored when the same vehicle has an expense of any type
            // with exactly the same value within ten seconds either side of the refuel time. The
            // return value only says whether the query ran: a match is reported by setting
            // rec.State to RefuelExist, and no match leaves State as it was. rec.RefuelDate must
            // have a value, since .Value throws otherwise and only SqlException is caught.
            SqlStmt s = null;
            try
            {
                s = new SqlStmt(AGS.SqlConn);

                s.InitQuery();
                s.Reset();

                s.Append("SELECT COUNT(*) ");
                s.Append("  FROM FMVehicleExpenses ");
                s.Append(" WHERE idVehicle = @idMeasureObject ");
                s.Append("   AND value = @value ");
                s.Append("   AND date >= @start ");
                s.Append("   AND date <= @stop ");
                // Example: a refuel time converted to UTC as 06:15:30 gives a window from 06:15:20
                // to 06:15:40, both ends included.
                s.AddParameter("@start", SqlDbType.DateTime, rec.RefuelDate.Value.ToUniversalTime().AddSeconds(-10));
                s.AddParameter("@stop", SqlDbType.DateTime, rec.RefuelDate.Value.ToUniversalTime().AddSeconds(10));
                s.AddParameter("@idMeasureObject", SqlDbType.Int, rec.IdMeasureObject);
                // The value is bound as a real and compared with =, so only an exactly equal
                // stored value matches.
                s.AddParameter("@value", SqlDbType.Real, rec.RefuelValue);

                s.PrepareQuery();

                object val = s.ExecuteScalar();
                // COUNT(*) comes back as an int; any count above zero marks the record.
                if (val != null && (int) val > 0)
                {
                    rec.State = ImportRecordStatus.RefuelExist;
                }

                s.Close();
                s = null;
            }
            catch (SqlException e)
            {
                if (s != null)
                    s.Close();
                s = null;

                Logs.Log(Logs.LogLevel.Error, e);

                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message,
                                     LC.Localizer["Messages.SqlError"],
                                     System.Windows.Forms.MessageBoxButtons.OK,
                                     MessageBoxIconA.Exclamation);
                return false;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Проверяет существует ли показание счетчика
        /// </summary>
        /// <param name="rec">запись</param>
        /// <returns>удалось проверить</returns>
        public static bool CounterExists(ImportRecord rec)
        {
            // Looks for any odometer reading of the vehicle on the same UTC calendar day as the
            // refuel; a match sets rec.State to CounterStateExist and overwrites whatever State
            // CostExists may have set, so whichever of the two runs last decides the state
            // SaveRecords sees.
            SqlStmt s = null;
            try
            {
                s = new SqlStmt(AGS.SqlConn);

                s.InitQuery();
                s.Reset();

                s.Append("SELECT COUNT(*) ");
                s.Append("  FROM FMSyncCounter ");
                s.Append(" WHERE idMeasureObject = @idMeasureObject ");
                s.Append("   AND readTime >= @start ");
                s.Append("   AND readTime <= @stop ");
                s.Append("   AND idCounterType = @counterType");
                // Example: a refuel at 23:40 UTC gives a window from 00:00 that day to 00:00 the
                // next day; both bounds are inclusive, so a reading exactly at the next midnight
                // also counts.
                s.AddParameter("@start", SqlDbType.DateTime, rec.RefuelDate.Value.ToUniversalTime().Date);
                s.AddParameter("@stop", SqlDbType.DateTime, rec.RefuelDate.Value.ToUniversalTime().Date.AddDays(1));
                s.AddParameter("@idMeasureObject", SqlDbType.Int, rec.IdMeasureObject);
                s.AddParameter("@counterType", SqlDbType.Int, (int)CounterTypes.Odometer);

                s.PrepareQuery();

                object val = s.ExecuteScalar();
                if (val != null && (int) val > 0)
                {
                    rec.State = ImportRecordStatus.CounterStateExist;
                }

                s.Close();
                s = null;
            }
            catch (SqlException e)
            {
                if (s != null)
                    s.Close();
                s = null;

                Logs.Log(Logs.LogLevel.Error, e);

                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message,
                                     LC.Localizer["Messages.SqlError"],
                                     System.Windows.Forms.MessageBoxButtons.OK,
                                     MessageBoxIconA.Exclamation);
                return false;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Загружает фильтры
        /// </summary>
        /// <param name="filters">фильтры</param>
        /// <returns>Результат операции</returns>
        public static bool LoadFilters(List<ImportFilterSettings> filters)
        {
            // Reads every stored filter and appends those whose settings FromXml accepts to the
            // caller's list, which is not cleared first; on SqlException the list keeps any
            // filters read before the failure and false is returned.
            SqlStmt s = null;
            try
            {
                s = new SqlStmt(AGS.SqlConn);

                s.InitQuery();
                s.Reset();

                // RTRIM removes trailing spaces from the stored name; SaveFilter sends the name as
                // NChar of length 50.
                s.Append("SELECT idFilter, RTRIM(name), settings ");
                s.Append("  FROM ImportFilter ");

                s.PrepareQuery();

                SqlDataReader r = s.Execute(CommandBehavior.Default);
                while (r.Read())
                {
                    var filter = new ImportFilterSettings
                                     {
                                         IdFilter = r.GetInt32(0),
                                         Name = r.GetString(1)
                                     };
                    string settings = r.GetString(2);
                    // FromXml returns true whenever it finishes, so every row whose settings it
                    // reads without throwing is added.
                    if (filter.FromXml(settings))
                    {
                        filters.Add(filter);
                    }
                }

                s.Close();
                s = null;
            }
            catch (SqlException e)
            {
                if (s != null)
                    s.Close();
                s = null;

                Logs.Log(Logs.LogLevel.Error, e);

                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message,
                                     LC.Localizer["Messages.SqlError"],
                                     System.Windows.Forms.MessageBoxButtons.OK,
                                     MessageBoxIconA.Exclamation);
                return false;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Сохраняет фильтр импорта
        /// </summary>
        /// <param name="filter">фильтр</param>
        /// <returns>результат операции</returns>
        public static bool SaveFilter(ImportFilterSettings filter)
        {
            // Inserts when IdFilter is 0 and updates otherwise, each through a stored procedure
            // inside one transaction; after an insert the procedure's return value is written back
            // to IdFilter, so saving the same object again takes the update path.
            SqlStmt s = null;
            try
            {
                s = new SqlStmt(AGS.SqlConn);
                s.BeginTransaction();
                s.CommandType = CommandType.StoredProcedure;
                if (filter.IdFilter == 0)
                {
                    s.Query = "addImportFilter";
                    // For the insert the new id comes back as the procedure's return value, read
                    // after execution.
                    s.AddParameter("@IdFilter", SqlDbType.Int, ParameterDirection.ReturnValue);
                }
                else
                {
                    s.Query = "modImportFilter";
                    s.AddParameter("@IdFilter", SqlDbType.Int, filter.IdFilter);
                }
                // The name is sent as NChar of length 50.
                s.AddParameter("@name", SqlDbType.NChar, 50, filter.Name);
                string xml = filter.ToXml();
                s.AddParameter("@settings", SqlDbType.Xml, xml);

                s.PrepareQuery();

                s.ExecuteNonQuery();

                if (filter.IdFilter == 0)
                {
                    filter.IdFilter = (int)s.GetValue("@IdFilter");
                }

                // Close runs before Commit; s is nulled afterwards so the finally block skips a
                // second close.
                s.Close();
                s.Commit();
                s = null;
            }
            catch (SqlException e)
            {
                if (s != null)
                    s.Close();
                // A failing rollback is only logged, so the original SqlException is still
                // reported and false returned.
                try
                {
                    if (s != null)
                        s.Rollback();
                }
                catch(Exception err)
                {
                    Logs.Log(Logs.LogLevel.Error, err);
                }

                s = null;

                Logs.Log(Logs.LogLevel.Error, e);

                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message,
                                     LC.Localizer["Messages.SqlError"],
                                     System.Windows.Forms.MessageBoxButtons.OK,
                                     MessageBoxIconA.Exclamation);
                return false;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }
            return true;
        }
        #endregion

        #region Сохранение результатов в СУБД

        /// <summary>
        /// Сохраняет записи в базе данных
        /// </summary>
        /// <param name="records">срез данных</param>
        /// <returns>результат операции</returns>
        public static bool SaveRecords(List<ImportRecord> records)
        {
            // Looks up the expense tag named "paliwo", compared in lower case; if the cache is
            // missing or holds no such tag, fuelTag stays null and records without their own tag
            // get no tag relation.
            ExpenseTagsCache tags = AGS.CacheMgr.GetCache(DataTypes.CardFiles.FMExpenseTags) as ExpenseTagsCache;
            int? fuelTag = null;

            // Находим пндекс тэга Paliwo
            if (tags != null)
            {
                foreach (ExpenseTagObj tag in tags.Items)
                {
                    if (tag.Name.ToLower().Equals("paliwo"))
                    {
                        fuelTag = tag.Index;
                        break;
                    }
                }
            }

            SqlStmt s = null;
            try
            {
                // All expenses, their tag relations and the odometer readings are written in one
                // transaction, so any SqlException rolls back the whole batch and returns false.
                s = new SqlStmt(AGS.SqlConn);
                s.BeginTransaction();

                // Пишем записи о расходах
                foreach (ImportRecord rec in records)
                {
                    // Parameters are rebuilt for every record, so @info and @idWorker start as
                    // NULL each time and a worker id from one record cannot carry over to the
                    // next.
                    s.ClearParams();
                    s.CommandType = CommandType.StoredProcedure;
                    s.Query = "addFMVehicleExpenses";
                    s.AddParameter("@idExpense", SqlDbType.Int, ParameterDirection.ReturnValue);
                    s.AddParameter("@idVehicle", SqlDbType.Int);
                    s.AddParameter("@idEType", SqlDbType.Int);
                    s.AddParameter("@date", SqlDbType.DateTime);
                    s.AddParameter("@value", SqlDbType.Real);
                    s.AddParameter("@idJM", SqlDbType.Int);
                    s.AddParameter("@cost", SqlDbType.Decimal);
                    s.AddParameter("@info", SqlDbType.Text, SqlString.Null);
                    s.AddParameter("@idWorker", SqlDbType.Int, SqlInt32.Null);

                    s.PrepareQuery();

                    // Records marked RefuelExist are skipped; records marked CounterStateExist
                    // still get their expense written, but the second loop adds no odometer
                    // reading for them.
                    if (rec.State == ImportRecordStatus.NewStatus || rec.State == ImportRecordStatus.CounterStateExist) // Пишем только новые записи и записи у которых есть показания счетчика
                    {
                        s.SetValue("@idVehicle", rec.IdMeasureObject);
                        s.SetValue("@idEType", (int) rec.ExpenseType);
                        if (rec.ExpenseType == FMExpenseTypes.ExpenseFuel)
                        {
                            // Only fuel expenses carry a unit, litres; other expense types store
                            // NULL.
                            s.SetValue("@idJM", (int)BradeZaWebApi.Application.Shared.VehicleExpenses.MeasureUnits.l);
                        }
                        else
                        {
                            s.SetValue("@idJM", SqlInt32.Null);
                        }
                        // rec.RefuelDate and rec.RefuelValue must have values here because .Value
                        // throws otherwise; times are stored in UTC.
                        s.SetValue("@date", rec.RefuelDate.Value.ToUniversalTime());
                        s.SetValue("@value", (float)rec.RefuelValue.Value);
                        if (rec.RefuelCosts.HasValue)
                        {
                            s.SetValue("@cost", Convert.ToDecimal(rec.RefuelCosts.Value));
                        }
                        else
                        {
                            s.SetValue("@cost", SqlDecimal.Null);
                        }
                        s.SetValue("@info", GetRefuelInfo(rec));
                        if (rec.IdWorker.HasValue)
                        {
                            s.SetValue("@idWorker", rec.IdWorker.Value);
                        }

                        s.ExecuteNonQuery();

                        // The id of the inserted expense, returned by the procedure, is needed to
                        // link the tag below.
                        int idExpense = (int)s.GetValue("@idExpense");

                        if (!rec.ExpenseTag.HasValue)
                        {
                            // Any record without its own tag, fuel or not, receives the tag found
                            // above when there is one.
                            rec.ExpenseTag = fuelTag;
                        }

                        // Tag ids of 0 or less are treated as no tag and create no relation.
                        if (rec.ExpenseTag.HasValue && rec.ExpenseTag > 0)
                        {
                            s.ClearParams();
                            s.CommandType = CommandType.StoredProcedure;
                            s.Query = "addRelExpenseTags";
                            s.AddParameter("@idExpense", SqlDbType.Int, idExpense);
                            s.AddParameter("@idExpenseTag", SqlDbType.Int, rec.ExpenseTag.Value);

                            s.PrepareQuery();

                            s.ExecuteNonQuery();
                        }
                    }

                }

                // Пишем записи о показаниях одометра
                s.Reset();
                // The odometer statement is prepared once and reused for every record; only
                // vehicle, time and counter change per record, while user, sync type and counter
                // type stay fixed for the batch.
                s.CommandType = CommandType.StoredProcedure;
                s.Query = "addFMSyncCounter";
                s.AddParameter("@idSyncCounter", SqlDbType.Int, ParameterDirection.ReturnValue);
                s.AddParameter("@idMeasureObject", SqlDbType.Int);
                s.AddParameter("@readTime", SqlDbType.DateTime);
                s.AddParameter("@counter", SqlDbType.Int);
                // A user id of 0 or below is stored as NULL.
                if (AGS.Glob.User.IdUser > 0)
                {
                    s.AddParameter("@idUser", SqlDbType.Int, AGS.Glob.User.IdUser);
                }
                else
                {
                    s.AddParameter("@idUser", SqlDbType.Int, SqlInt32.Null);
                }
                s.AddParameter("@idSyncType", SqlDbType.Int, (int)SyncCounterTypes.scCommon);
                s.AddParameter("@idCounterType", SqlDbType.Int, (int)CounterTypes.Odometer);

                s.PrepareQuery();

                foreach (ImportRecord rec in records)
                {
                    // A reading is written only for NewStatus records with a counter of 0 or more;
                    // its time is the refuel time in UTC, the same instant CounterExists searches
                    // by day.
                    if (rec.State == ImportRecordStatus.NewStatus && rec.CounterState.HasValue && rec.CounterState.Value >= 0)   // Пишем записи только о новых показаниях
                    {
                        s.SetValue("@idMeasureObject", rec.IdMeasureObject);
                        s.SetValue("@readTime", rec.RefuelDate.Value.ToUniversalTime());
                        s.SetValue("@counter", rec.CounterState.Value);

                        s.ExecuteNonQuery();
                    }
                }

                s.Close();
                s.Commit();
                s = null;
            }
            catch (SqlException e)
            {
                if (s != null)
                    s.Close();
                try
                {
                    if (s != null)
                        s.Rollback();
                }
                catch (Exception err)
                {
                    Logs.Log(Logs.LogLevel.Error, err);
                }

                s = null;

                Logs.Log(Logs.LogLevel.Error, e);

                TorlafenMessageBox.Show(LC.Localizer["Messages.DbSaveError"] + e.Message,
                                     LC.Localizer["Messages.SqlError"],
                                     System.Windows.Forms.MessageBoxButtons.OK,
                                     MessageBoxIconA.Exclamation);
                return false;
            }
            finally
            {
                if (s != null)
                {
                    s.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Создание описательной части записи об расходах
        /// </summary>
        /// <param name="rec">запись об расходах</param>
        /// <returns>XML-строка</returns>
        private static object GetRefuelInfo(ImportRecord rec)
        {
            // Builds the XML stored in the expense's info column: fuel expenses get Counter,
            // FuelType and Full, other expenses get ExpenseName, and both get InvoiceNumber and
            // ExpenseInfo. A missing counter becomes an empty Counter element.
            var info = new XMLDocSupport("ExtraExpenseParams");
            info.InitDocument();
            if (rec.ExpenseType == FMExpenseTypes.ExpenseFuel)
            {
                info.CreateNode(info.XMLDocument.DocumentElement, XmlNodeType.Element, "Counter", rec.CounterState.HasValue ? rec.CounterState.Value.ToString() : "");
                info.CreateNode(info.XMLDocument.DocumentElement, XmlNodeType.Element, "FuelType", rec.FuelType.ToString());
                // Full is written as "True" for every fuel expense.
                info.CreateNode(info.XMLDocument.DocumentElement, XmlNodeType.Element, "Full", true.ToString());
            }
            else
            {
                info.CreateNode(info.XMLDocument.DocumentElement, XmlNodeType.Element, "ExpenseName", rec.ExpenseName);
            }
            info.CreateNode(info.XMLDocument.DocumentElement, XmlNodeType.Element, "InvoiceNumber", rec.Invoice.ToString());
            info.CreateNode(info.XMLDocument.DocumentElement, XmlNodeType.Element, "ExpenseInfo", rec.ExpenseDescription);

            return info.DocumentRootXML;
        }

        #endregion

    }
}
