/*
 * Builds a report that sums fuel from vehicle expense records for each pair of environmental
 * protection entry and CO2 fuel type found in the Co2Rate table, and multiplies each sum by the
 * stored rate. ReadData must run first. It loads the rate list, the vehicle-to-entry map and, for
 * each vehicle in the parameters, its expense rows of one type within the date range, and keeps
 * all three in instance fields. Recalculate then turns that state into MainList rows, numbered by
 * entry, and copies them into ResultTable. GetTotalAmount sums the fees of MainList for the report
 * header.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;
using System.Text;
using System.Windows.Forms;

using Torlafen.BaseForms;
using Torlafen.CommonComp;
using FentaTo;
using Torlafen.DataTypes;
using FuelTypes = BradeZaWebApi.Application.Shared.Vehicles.FuelTypes;
using Torlafen.DBTools;
using Torlafen.Kernel;
using Torlafen.LangTools;
using Torlafen.Plugins;
using Torlafen.Utils;
using FentaTo.Log;

using System.Data.SqlClient;


namespace Torlafen.Reports
{
    using CardFiles = Torlafen.DataTypes.CardFiles;
    public class Rco2PoDataSet : ReportDataSet
    {
        /// <summary>
        /// Parameters stored through the Parameters setter; ReadData reads the date range and the
        /// vehicle list from it.
        /// </summary>
        private Rco2PoParamsObj mParam;
        /// <summary>
        /// Report rows appended by ReadMainEnvironmentalProtectionList and copied out by
        /// RecalcPrintTable; only ReadData clears this list.
        /// </summary>
        private readonly List<Rco2PoItemRow> mMainList = new List<Rco2PoItemRow>();
        /// <summary>
        /// Every row of the Co2Rate table, refilled by each ReadCo2Rate call; each entry yields one
        /// report row when its environmental protection id matches a cache item.
        /// </summary>
        private readonly List<BaseCo2Rate> mCo2RateList = new List<BaseCo2Rate>();
        /// <summary>
        /// Maps each vehicle id returned from MOVehicles to its environmental protection id, or to
        /// null when that column is NULL; vehicles absent from the map or mapped to null add no
        /// fuel in GetFuelUsage.
        /// </summary>
        private readonly Dictionary<int, int?> EnvironmentalProtectionToVehicle = new Dictionary<int, int?>();
        /// <summary>
        /// Timer started and stopped in RecalcPrintTable and reported at the end of Recalculate.
        /// </summary>
        private MethodMeasurement TimeReport = new MethodMeasurement();

        /// <summary>
        /// One FMVehicleExpenses row; its CO2 fuel type is not stored but is derived again from the
        /// XML in Info on every access.
        /// </summary>
        private class ExpenseData
        {
            public int IdVehicle;
            public DateTime Date;
            public double Value;
            public double? Cost;
            public string Info;
            public int? IdWorker;
            public double FuelGps = 0.0f;

            public override string ToString()
            {
                return string.Format("[{0}|{1}|{2}|{3}]", Date, Value, Cost, FuelGps);
            }

            /// <summary>
            /// Null or empty Info gives Unknown. Otherwise the /FuelType node is read, with the
            /// text "Unknown" as its default, and parsed by name into FuelTypes, so Enum.Parse
            /// throws ArgumentException for text that names no member. The XML is reloaded on every
            /// read.
            /// </summary>
            public FuelTypesCo2 FuelType
            {
                get
                {
                    if (string.IsNullOrEmpty(Info))
                        return FuelTypesCo2.Unknown;

                    XMLDocSupport XMLDoc = new XMLDocSupport();
                    XMLDoc.LoadXML(Info);
                    var fuelName = XMLDoc.GetValue("/FuelType", "Unknown");
                    var baseFuelType = (FuelTypes)Enum.Parse(typeof(FuelTypes), fuelName);

                    return GetCo2FuelType(baseFuelType);
                }
            }

            /// <summary>
            /// Scales Value by a factor chosen from FuelType and divides by 1000. For example, a
            /// gasoline Value of 100 gives 100 * 0.755 / 1000 = 0.0755. Any type not listed,
            /// Unknown included, gives 0 and so adds nothing to the usage sums.
            /// </summary>
            public double ValueInMg
            {
                get
                {
                    switch (FuelType)
                    {
                        case FuelTypesCo2.Gasoline:
                            return Value * 0.755 / 1000;

                        case FuelTypesCo2.LPG:
                        case FuelTypesCo2.CNG:
                            return Value * 0.84 / 1000;

                        case FuelTypesCo2.DieselFuelUltraLowSulphur:
                        case FuelTypesCo2.DieselFuelLowSulphur:
                            return Value * 0.74 / 1000;

                        case FuelTypesCo2.Petrol:
                            return Value * 0.5 / 1000;

                        default:
                            return 0;
                    }
                }
            }

            /// <summary>
            /// Both Benzyna variants become Gasoline, LPG and CNG map one to one, and every other
            /// base type becomes Unknown.
            /// </summary>
            private FuelTypesCo2 GetCo2FuelType(FuelTypes baseFuelType)
            {
                switch (baseFuelType)
                {
                    case FuelTypes.Benzyna:
                    case FuelTypes.BenzynaBio:
                        return FuelTypesCo2.Gasoline;

                    case FuelTypes.LPG:
                        return FuelTypesCo2.LPG;

                    case FuelTypes.CNG:
                        return FuelTypesCo2.CNG;

                    default:
                        return FuelTypesCo2.Unknown;
                }
            }
        }
        /// <summary>
        /// Expense lists keyed by vehicle id, with one entry for every vehicle queried even when
        /// its list is empty; GetFuelUsage walks all of them.
        /// </summary>
        private readonly Dictionary<int, List<ExpenseData>> mExpenseListForAllVehicles = new Dictionary<int, List<ExpenseData>>();

        /// <summary>
        /// These column names must match the ones RecalcPrintTable writes, or the row assignments
        /// there fail.
        /// </summary>
        public Rco2PoDataSet()
        {
            AddColumn(ResultTable, "RowType", System.Type.GetType("System.Int32"));
            AddColumn(ResultTable, "Lp", System.Type.GetType("System.Int32"));
            AddColumn(ResultTable, "EngineType", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "FuelType", System.Type.GetType("System.String"));
            AddColumn(ResultTable, "FuelUsage", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "Co2Rate", System.Type.GetType("System.Double"));
            AddColumn(ResultTable, "FeeAmount", System.Type.GetType("System.Double"));
        }

        /// <summary>
        /// Lista wierszy głównych.
        /// </summary>
        internal List<Rco2PoItemRow> MainList => mMainList;

        //--------------------------------------------------------------
        #region Implementation of IReportDataSet
        public override IReportParameters Parameters
        {
            get { return mParam; }
            set
            {
                // The cast throws InvalidCastException for any parameter object other than
                // Rco2PoParamsObj; what is stored is a new object built from the value passed in.
                mParam = new Rco2PoParamsObj((Rco2PoParamsObj)value);
            }
        }

        /// <summary>
        /// The order matters: rates and the vehicle map load before the expense query, and
        /// Recalculate depends on all three sets of data.
        /// </summary>
        public override bool ReadData()
        {
            RowsFetched = 0;
            mMainList.Clear();
            ResultTable.Clear();
            // Refreshing the caches here lets Recalculate see current environmental protection
            // entries and names.
            AGS.CacheMgr.RefreshCache(CardFiles.MeasureObjDictCache);
            AGS.CacheMgr.RefreshCache(CardFiles.OrgUnitCache);
            AGS.CacheMgr.RefreshCache(CardFiles.EnvironmentalProtectionCache);

            mExpenseListForAllVehicles.Clear();

            SqlStmt cmd = null;
            SqlConnection sqlConn = AGS.SqlConn;
            try
            {
                ReadCo2Rate();
                LoadEnvironmentalProtectionForVehicles(mParam.MOList);

                // The statement is prepared once and then rerun for each vehicle, with only
                // @idMeasureObject changed between runs.
                cmd = new SqlStmt(sqlConn);
                cmd.InitQuery();
                cmd.Query = @" SELECT idVehicle, date, value, cost, info, idWorker " +
                            @" FROM FMVehicleExpenses " +
                            @" WHERE idVehicle = @idMeasureObject " +
                            @" AND idEType = @idType " +
                            @" AND date >= @start " +
                            @" AND date <= @stop " +
                            @" ORDER BY date ";

                cmd.AddParameter("@start", SqlDbType.DateTime, mParam.DateStart);
                cmd.AddParameter("@stop", SqlDbType.DateTime, mParam.DateStop);
                cmd.AddParameter("@idType", SqlDbType.Int, 1);
                cmd.AddParameter("@idMeasureObject", SqlDbType.Int);
                cmd.PrepareQuery();
                List<int> mos = mParam.MOList;
                // A null vehicle list returns false and an empty one returns true, and neither
                // calls base.ReadData; the finally block still unlocks the connection.
                if (mos == null) return false;
                if (mos.Count == 0) return true;
                foreach (int idMO in mos)
                {
                    var expList = new List<ExpenseData>();
                    cmd.SetValue("@idMeasureObject", idMO);
                    cmd.Execute();
                    while (cmd.Read())
                    {
                        // The cost is read as decimal and widened to double; a NULL cost or worker
                        // becomes null.
                        expList.Add(new ExpenseData
                        {
                            IdVehicle = cmd.GetInt32(0),
                            Date = cmd.GetDateTime(1),
                            Value = cmd.GetDouble(2),
                            Cost = cmd.IsNull(3) ? (double?)null : (double)cmd.GetDecimal(3),
                            Info = cmd.GetString(4),
                            IdWorker = cmd.IsNull(5) ? (int?)null : cmd.GetInt32(5)
                        });
                    }
                    // The reader must be closed before the same command executes again for the
                    // next vehicle.
                    cmd.CloseReader();
                    mExpenseListForAllVehicles[idMO] = expList;
                }
                cmd.Close();

                // This counts the vehicles queried, not the expense rows read.
                RowsFetched = mExpenseListForAllVehicles.Count;
                Tick(RowsFetched);
            }
            catch (SqlException ex)
            {
                // On a SQL error the command is closed, the error is logged and shown, and false
                // is returned without calling the base read.
                cmd?.Close();
                Logs.Log(Logs.LogLevel.Warning, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            finally
            {
                // Releases the connection lock on every exit, including the early returns inside
                // try.
                if(sqlConn != null) 
                    AGS.SqlConnMgr.Unlock(sqlConn);
            }

            return base.ReadData();
        }

        /// <summary>
        /// Reads every rate row without a filter, and NULL columns leave the BaseCo2Rate defaults.
        /// Exceptions are not caught here; when called from ReadData, a SqlException is handled
        /// there. The connection is unlocked in finally.
        /// </summary>
        public void ReadCo2Rate()
        {
            SqlConnection sqlConn = null;
            try
            {
                mCo2RateList.Clear();
                sqlConn = AGS.SqlConn;
                var cmd = sqlConn.CreateCommand();
                cmd.CommandText = @"SELECT Id, IdDictEnvironmentalProtection, IdCo2FuelType, Co2Rate FROM Co2Rate ";
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var item = new BaseCo2Rate();
                        if (reader["Id"] != DBNull.Value)
                        {
                            item.Id = (int)reader["Id"];
                        }
                        if (reader["IdDictEnvironmentalProtection"] != DBNull.Value)
                        {
                            item.IdDictEnvironmentalProtection = (int)reader["IdDictEnvironmentalProtection"];
                        }
                        if (reader["IdCo2FuelType"] != DBNull.Value)
                        {
                            item.IdCo2FuelType = (int)reader["IdCo2FuelType"];
                        }
                        if (reader["Co2Rate"] != DBNull.Value)
                        {
                            item.Co2Rate = (decimal)reader["Co2Rate"];
                        }
                        mCo2RateList.Add(item);
                    }
                }
            }
            finally
            {
                if (sqlConn != null)
                    AGS.SqlConnMgr.Unlock(sqlConn);
            }
        }

        /// <summary>
        /// On SqlException this logs and shows the error and returns normally, leaving the map
        /// holding only the rows read before the failure.
        /// </summary>
        private void LoadEnvironmentalProtectionForVehicles(List<int> idMos)
        {
            SqlDataReader dataReader = null;
            SqlConnection sqlConn = null;
            EnvironmentalProtectionToVehicle.Clear();
            try
            {
                var query = new StringBuilder();
                query.Append(" SELECT v.idMeasureObject, v.IdEnvironmentalProtection ");
                query.Append(" FROM MOVehicles v ");
                // The id list produced by mParam.GetIdsMOStr is formatted directly into the SQL
                // text, not passed as parameters.
                query.AppendFormat(" WHERE v.idMeasureObject IN ({0}) ", mParam.GetIdsMOStr(idMos));
                sqlConn = AGS.SqlConn;
                var cmd = sqlConn.CreateCommand();
                cmd.CommandText = query.ToString();
                dataReader = cmd.ExecuteReader();

                while (dataReader.Read())
                {
                    var idVehicle = (int)dataReader["idMeasureObject"];
                    int? idEnvironmentalProtection = null;
                    if (dataReader["IdEnvironmentalProtection"] != DBNull.Value)
                    {
                        idEnvironmentalProtection = (int?)dataReader["IdEnvironmentalProtection"];
                    }
                    // Indexer assignment means a vehicle id returned twice keeps its last value
                    // instead of throwing.
                    EnvironmentalProtectionToVehicle[idVehicle] = idEnvironmentalProtection;
                }
                dataReader.Close();
                dataReader.Dispose();
            }
            catch (SqlException ex)
            {
                Logs.Log(Logs.LogLevel.Warning, ex);
                TorlafenMessageBox.Show(LC.Localizer["Messages.DbReadError"] + ex.Message, LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
            }
            finally
            {
                AGS.SqlConnMgr.Unlock(sqlConn);
            }
        }

        /// <summary>
        /// Pobiera informację o nazwie jednostki organizacyjnej 
        /// o wskazanym identyfikatorze.
        /// </summary>
        /// <param name="idOrgUnit"></param>
        /// <returns>Nazwa jednostki lub by nie odnaleziono wpisu pusty tekst.</returns>
        private string GetOrgUnitName(int idOrgUnit)
        {
            OrgUnitObj dane = ((OrgUnitCache)AGS.CacheMgr.GetCache(CardFiles.OrgUnitCache)).TryGetItem(idOrgUnit);
            if (dane != null)
                return dane.Name;

            return string.Empty;
        }

        /// <summary>
        /// ReadData must have run first. This builds MainList, then ResultTable, and sets
        /// UseResultTable so the base report reads the table.
        /// </summary>
        public override bool Recalculate()
        {
            ReadMainEnvironmentalProtectionList();
            RecalcPrintTable();

            UseResultTable = true;
            TimeReport.Report();
            return true;
        }

        /// <summary>
        /// Walks the cache entries in their own order. lp advances once per entry that has at least
        /// one rate, so all rows of one entry share a number. For example, entry A with two rates
        /// and entry B with one give rows numbered 1, 1, 2. Entries with no rate are skipped and
        /// use no number.
        /// </summary>
        private void ReadMainEnvironmentalProtectionList()
        {
            var dictEnvironmentalProtectionCache = AGS.CacheMgr.GetCache(CardFiles.EnvironmentalProtectionCache) as DictEnvironmentalProtectionCache;
            int lp = 1;

            foreach (var environmentalProtection in dictEnvironmentalProtectionCache.Items)
            {
                var co2RateItems = mCo2RateList.FindAll(c=> c.IdDictEnvironmentalProtection == environmentalProtection.Index);
                if(co2RateItems.Count > 0)
                {
                    foreach (var co2RateItem in co2RateItems)
                    {
                        var item = new Rco2PoItemRow
                        {
                            Lp = lp,
                            RowType = ERowType.Item1,
                            EngineType = environmentalProtection.Name,
                            FuelType = FuelTypesCo2Dict.Dict[(FuelTypesCo2)co2RateItem.IdCo2FuelType],
                            Co2Rate = co2RateItem.Co2Rate,
                            FuelUsage = GetFuelUsage(environmentalProtection.Index, co2RateItem.IdCo2FuelType)
                        };
                        // Lifted nullable multiplication, so a null Co2Rate gives a null fee,
                        // which GetTotalAmount skips. For example, a usage of 0.0755 with a rate
                        // of 2 gives 0.151.
                        item.FeeAmount = item.FuelUsage * (double?)item.Co2Rate;

                        mMainList.Add(item);
                    }
                    lp++;
                }
            }
        }

        /// <summary>
        /// Sums ValueInMg over the expenses of every vehicle mapped to the given environmental
        /// protection id whose derived FuelType number equals idCo2FuelType. Returns 0 when nothing
        /// matches.
        /// </summary>
        private double GetFuelUsage(int idEnvironmentProtection, int idCo2FuelType)
        {
            double fuelUsage = 0.0;
            foreach (var kvp in mExpenseListForAllVehicles)
            {
                var idVehicle = kvp.Key;
                // FirstOrDefault on a missing key yields a default pair whose Value is null, so an
                // unmapped vehicle is skipped just like one with a NULL id.
                var envProtectionId = EnvironmentalProtectionToVehicle.FirstOrDefault(v => v.Key == idVehicle).Value;
                if (envProtectionId != null && idEnvironmentProtection == envProtectionId)
                {
                    foreach (var item in kvp.Value)
                    {
                        if ((int)(item.FuelType) == idCo2FuelType)
                        {
                            fuelUsage += item.ValueInMg;
                        }
                    }
                }
            }
            return fuelUsage;
        }

        /// <summary>
        /// Rebuilds ResultTable with one row per MainList item, in list order; null values become
        /// DBNull so the DataTable accepts them.
        /// </summary>
        public void RecalcPrintTable()
        {
            TimeReport.StartMeasure("Rco2Po.RecalcPrintTable");
            ResultTable.Clear();

            foreach (var item in mMainList)
            {
                var dataRow = ResultTable.NewRow();
                dataRow["Lp"] = item.Lp;
                dataRow["RowType"] = (int)item.RowType;
                dataRow["EngineType"] = item.EngineType;
                dataRow["FuelType"] = item.FuelType;
                dataRow["Co2Rate"] = (object)item.Co2Rate ?? DBNull.Value;
                dataRow["FeeAmount"] = (object)item.FeeAmount ?? DBNull.Value;
                dataRow["FuelUsage"] = (object)item.FuelUsage ?? DBNull.Value;
                
                ResultTable.Rows.Add(dataRow);
            }
            TimeReport.StopMeasure("Rco2Po.RecalcPrintTable");
        }

        /// <summary>
        /// Adds up the non-null fees; an empty list or all-null fees give 0. The form puts this
        /// value in the TotalAmount header field.
        /// </summary>
        public double GetTotalAmount()
        {
            double totalAmount = 0.0;
            foreach (var item in mMainList)
            {
                if(item.FeeAmount != null)
                    totalAmount += (double)item.FeeAmount;
            }
            return totalAmount;
        }
        #endregion
    }
}
