/*
 * Builds a per-vehicle fleet usage report for a date range. ReadData refreshes the dictionary
 * caches and loads the selected non-archived vehicles. It then fills each row with
 * additional-device working time, fuel usage, routes and odometer readings from the BradeZa
 * provider, and with fuel purchases from the expense table. Recalculate derives distances, usage
 * percentages, working time and used-day counts from the loaded routes, then copies every row into
 * ResultTable through RecalcPrintTable. The loaders share mParam, the vehicle row list and the
 * aggregation map, so ReadData must run before Recalculate and its call order matters.
 */
using Torlafen.Kernel;
using BradeZa;
using BradeZa.VehicleEvent;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using FentaTo.SqlRelatedExtension;

namespace Torlafen.Reports
{
    /// <summary>
    /// Report data set whose working rows are RwfPoItemRow objects; ResultTable holds their
    /// flattened copy, rebuilt on each Recalculate.
    /// </summary>
    public class RwfPoDataSet : ReportDataSet
    {
        /// <summary>
        /// Working copy of the report parameters, set through Parameters; every loader and
        /// Recalculate read the date range and filters from it.
        /// </summary>
        private RwfPoParamsObj mParam;
        /// <summary>
        /// Rows of the last successful ReadData, in the order VehicleListQuery returns them;
        /// Recalculate fills their derived fields in place.
        /// </summary>
        List<RwfPoItemRow> mMainList = new List<RwfPoItemRow>();
        private const string VehicleListQuery = @"
      SELECT mo.idMeasureObject, mo.globalID, RTRIM(mo.registrationNr) as registrationNr, mo.idMark, mo.idModel, mo.prodYear, RTRIM(mo.vin) as VIN, mo.DMC, 
             mo.IdVehicleGroup, mo.IdVehicleType, mo.IdVehicleSubType, mo.IdFKAccount, RTRIM(mo.ControlingNumber) as ControlingNumber, mo.IdVATType,
             mo.FirsRegistryDate, mo.IdEuroNorm, mo.IdEnvironmentalProtection, mo.idFuel, mo.Fuel1Capacity, mo.Fuel2Capacity, mo.Combustion,
             m.idOwner             
       FROM [dbo].[MOVehicles] mo
       JOIN [dbo].[MeasureObjects] m ON (m.idMeasureObject = mo.idMeasureObject)    
      WHERE (m.archived IS NULL OR m.archived = 0)
        AND mo.idMeasureObject IN (SELECT v.ObjectID FROM @vehicleIds v)
      ORDER BY registrationNr";
        /// <summary>
        /// Maps a vehicle id to the aggregate ids of its additional devices.
        /// LoadAggregationsForAdditionalDevices fills it and LoadData reads it, so it must be
        /// loaded first; vehicles without devices have no key.
        /// </summary>
        readonly Dictionary<int, List<int>> AdditionalDeviceAggregations = new Dictionary<int, List<int>>();
        /// <summary>
        /// Timing probe; each StartMeasure/StopMeasure pair brackets one stage under a shared
        /// label.
        /// </summary>
        readonly MethodMeasurement MethodTimes = new MethodMeasurement();

        /// <summary>
        /// Defines the typed columns of ResultTable; the names must match the keys RecalcPrintTable
        /// writes, which is why missing values there are written as DBNull.
        /// </summary>
        public RwfPoDataSet()
        {
            AddColumn(ResultTable, "Branch", Type.GetType("System.String"));
            AddColumn(ResultTable, "Unit", Type.GetType("System.String"));
            AddColumn(ResultTable, "RegistrationNr", Type.GetType("System.String"));
            AddColumn(ResultTable, "Mark", Type.GetType("System.String"));
            AddColumn(ResultTable, "Model", Type.GetType("System.String"));
            AddColumn(ResultTable, "ProdYear", Type.GetType("System.Int16"));
            AddColumn(ResultTable, "VIN", Type.GetType("System.String"));
            AddColumn(ResultTable, "DMC", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "ControlingNumber", Type.GetType("System.String"));
            AddColumn(ResultTable, "FirstRegistryDate", Type.GetType("System.DateTime"));
            AddColumn(ResultTable, "FuelType", Type.GetType("System.String"));
            AddColumn(ResultTable, "FuelCapacity", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "Fuel", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelCosts", Type.GetType("System.Double"));
            AddColumn(ResultTable, "OdometerStart", Type.GetType("System.Double"));
            AddColumn(ResultTable, "OdometerStop", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Distance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsageAvg100Km", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelUsage", Type.GetType("System.Double"));
            AddColumn(ResultTable, "FuelNormUsage", Type.GetType("System.Double"));
            AddColumn(ResultTable, "WorkingTime", Type.GetType("System.String"));
            AddColumn(ResultTable, "RoutesTimeStr", Type.GetType("System.String"));
            AddColumn(ResultTable, "WorkingDaysCount", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "CarUserTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "CarUserRealTime", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "DailyUsage", Type.GetType("System.Double"));
            AddColumn(ResultTable, "WorkingHoursUsage", Type.GetType("System.Double"));
            AddColumn(ResultTable, "AddDevUsage", Type.GetType("System.Double"));
            AddColumn(ResultTable, "Combustion", Type.GetType("System.Double"));
            AddColumn(ResultTable, "VehicleGroup", Type.GetType("System.String"));
            AddColumn(ResultTable, "VehicleType", Type.GetType("System.String"));
            AddColumn(ResultTable, "VehicleSubType", Type.GetType("System.String"));
            AddColumn(ResultTable, "FKAccount", Type.GetType("System.String"));
            AddColumn(ResultTable, "VATType", Type.GetType("System.String"));
            AddColumn(ResultTable, "EuroNorm", Type.GetType("System.String"));
            AddColumn(ResultTable, "EnvironmentalProtection", Type.GetType("System.String"));
            AddColumn(ResultTable, "ReportDaysCount", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "CountAddDev", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
        }

        /// <summary>
        /// The getter returns the stored object; the setter stores a new RwfPoParamsObj built from
        /// the given one, and the cast throws InvalidCastException for any other parameter type.
        /// </summary>
        public override IReportParameters Parameters
        {
            get => mParam; set => mParam = new RwfPoParamsObj((RwfPoParamsObj)value);
        }

        /// <summary>
        /// Exposes the list instance itself, so callers see later changes made by ReadData and
        /// Recalculate.
        /// </summary>
        internal List<RwfPoItemRow> MainList => mMainList;

        public override bool ReadData()
        {
            // Reset first so that a rejected or failed run reports no rows.
            RowsFetched = 0;

            // An inverted range is rejected before any database work; equal dates pass.
            if (mParam.DateStop < mParam.DateStart)
            {
                return false;
            }

            try
            {
                // Caches are refreshed before LoadVehicles because ReadItem resolves every
                // dictionary and org unit name from them.
                PrepareCaches();
                var vehicleList = LoadVehicles();
                // The aggregation map has to be filled before LoadData looks up each vehicle in
                // it.
                LoadAggregationsForAdditionalDevices(vehicleList);
                LoadData(vehicleList);
                LoadVehicleCosts(vehicleList);
                // The previous rows are replaced only after every load has succeeded, so an
                // exception leaves the old list in place.
                mMainList.Clear();
                mMainList.AddRange(vehicleList);
                RowsFetched = mMainList.Count;
                return base.ReadData();
            }
            catch (TooManyFuelParametersException tooManyFuelParametersEx)
            {
                // Raised by LoadData when one vehicle has more than one fuel usage entry; the
                // whole report is abandoned and the message is shown to the user.
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, tooManyFuelParametersEx);
                TorlafenMessageBox.Show(tooManyFuelParametersEx.Message, LangTools.LC.Localizer["Messages.Error"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            catch (SqlException sqlExp)
            {
                // SQL failures are logged and shown with the server message appended to the
                // localized read-error text.
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, sqlExp);
                TorlafenMessageBox.Show(LangTools.LC.Localizer["Messages.DbReadError"] + sqlExp.Message, LangTools.LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Error);
                return false;
            }
            catch (Exception exp)
            {
                // Any other failure is only logged; the caller gets false with no message box.
                FentaTo.Log.Logs.Log(FentaTo.Log.Logs.LogLevel.Error, exp);
                return false;
            }
        }

        /// <summary>
        /// Asks the cache manager to refresh each dictionary cache that ReadItem and GetObjectName
        /// read from, bracketed by one timing label.
        /// </summary>
        private void PrepareCaches()
        {
            MethodTimes.StartMeasure("Rwf:PrepareCaches");
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.OrgUnits);
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.DictTradeMarks);
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.DictVehicleModels);
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.DictVehicleGroups);
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.VehicleTypes);
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.DictVehicleSubTypes);
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.DictFKAccounts);
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.DictEuroNorms);
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.DictEnvironmentalProtections);
            MethodTimes.StopMeasure("Rwf:PrepareCaches");
        }

        /// <summary>
        /// Builds AdditionalDeviceAggregations from the vehicle-to-device relation table for the
        /// loaded vehicles, keeping only positive aggregate ids.
        /// </summary>
        private void LoadAggregationsForAdditionalDevices(List<RwfPoItemRow> vehicleRows)
        {
            MethodTimes.StartMeasure("Rwf:LoadAggregationsForAdditionalDevices");
            // Cleared so that ids from an earlier run cannot leak into this one.
            AdditionalDeviceAggregations.Clear();

            SqlConnection conn = null;
            try
            {
                // The ids go to SQL Server as a table-valued parameter of type dbo.IDsType, whose
                // ObjectID column the query reads.
                var sqltableID = AutoRepParams.CreateDataTable(vehicleRows.Select(x => x.IdMeasureObject).ToList());
                // The shared connection is borrowed here and must be handed back through
                // SqlConnMgr.Unlock, which the finally block does even when the query throws.
                conn = AGS.SqlConn;
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"SELECT devAgg.idMeasureObject, devAgg.idAggregateValue 
         FROM [dbo].[RelDictAditionalDevicesToVehicles] devAgg           
        WHERE devAgg.idMeasureObject IN (SELECT v.ObjectID FROM @vehicleIds v)
          AND devAgg.idAggregateValue > 0 ";

                    var pId = cmd.Parameters.AddWithValue("@vehicleIds", sqltableID);
                    pId.SqlDbType = SqlDbType.Structured;
                    pId.TypeName = "dbo.IDsType";

                    using (var dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            int idVehicle = dr.GetInt32(0);
                            int idAggregation = dr.GetInt32(1);

                            // The first aggregate seen for a vehicle creates its list; a vehicle
                            // with several devices collects all their ids.
                            if (!AdditionalDeviceAggregations.ContainsKey(idVehicle))
                            {
                                AdditionalDeviceAggregations[idVehicle] = new List<int>();
                            }

                            AdditionalDeviceAggregations[idVehicle].Add(idAggregation);
                        }
                    }
                }
            }
            finally
            {
                // conn stays null if the failure came before it was borrowed, and then there is
                // nothing to unlock.
                if (conn != null)
                {
                    AGS.SqlConnMgr.Unlock(conn);
                }
            }
            MethodTimes.StopMeasure("Rwf:LoadAggregationsForAdditionalDevices");
        }

        /// <summary>
        /// Fills the provider-backed fields of each row, one vehicle at a time, over a single
        /// borrowed connection.
        /// </summary>
        private void LoadData(List<RwfPoItemRow> vehicleRows)
        {
            MethodTimes.StartMeasure("Rwf:LoadData");
            SqlConnection conn = null;
            try
            {
                conn = AGS.SqlConn;

                int rowsProcessed = 0;
                // The provider is built on the borrowed connection, so it is used only inside this
                // try block, before the connection is unlocked.
                var fuelUsageDataProvider = BradeZa.BradeZa.CreateInstance(conn);
                foreach (var item in vehicleRows)
                {
                    var vehicle = fuelUsageDataProvider.GetVehicle(item.IdMeasureObject);
                    MethodTimes.StartMeasure("Rwf:LoadData:FuelUsage");
                    // A vehicle with no fuel usage entry keeps FuelUsage unset, which later leaves
                    // FuelUsageAvg100Km empty.
                    var fuelUsage = vehicle.GetFuelUsageData(mParam.DateStart, mParam.DateStop, 1).ToList();
                    if (fuelUsage.Any())
                    {
                        // More than one entry stops the whole report, not just this vehicle;
                        // ReadData catches the exception.
                        if (fuelUsage.Count > 1)
                        {
                            throw new TooManyFuelParametersException(vehicle.VehicleId, vehicle.Data.Name);
                        }
                        var fuelUsageInfo = fuelUsage.First();
                        item.FuelUsage = (double)fuelUsageInfo.FuelUsage;
                    }
                    MethodTimes.StopMeasure("Rwf:LoadData:FuelUsage");

                    MethodTimes.StartMeasure("Rwf:LoadData:Routes");
                    // Routes drive all of Recalculate: distance, route time, used days and working
                    // time come only from this list.
                    item.Routes = vehicle.GetRoutes(mParam.DateStart, mParam.DateStop, EventLoadDetails.OnlyBasicInfo).ToList();
                    MethodTimes.StopMeasure("Rwf:LoadData:Routes");

                    MethodTimes.StartMeasure("Rwf:LoadData:Odometer");
                    // Odometer readings are taken at the exact range bounds and shown as they are;
                    // Distance comes from the routes, not from the difference of these readings.
                    item.OdometerStart = vehicle.GetOdometer(mParam.DateStart);
                    item.OdometerStop = vehicle.GetOdometer(mParam.DateStop);
                    MethodTimes.StopMeasure("Rwf:LoadData:Odometer");

                    MethodTimes.StartMeasure("Rwf:LoadData:AdditionaDevices");
                    // Each device aggregation adds the summed duration of its events in the range;
                    // for example, two devices with 30 and 60 minutes of events give 90 minutes.
                    // Vehicles without an entry keep AddDevWorkingHoursTime unset, so Recalculate
                    // leaves AddDevUsage empty.
                    if (AdditionalDeviceAggregations.ContainsKey(vehicle.VehicleId))
                    {
                        var aggregations = AdditionalDeviceAggregations[vehicle.VehicleId];
                        TimeSpan additionalDevicesWorkingHours = TimeSpan.Zero;
                        foreach (var agg in aggregations)
                        {
                            additionalDevicesWorkingHours += TimeSpan.FromSeconds(vehicle.GetEvents(mParam.DateStart, mParam.DateStop, agg, EventLoadDetails.OnlyBasicInfo).Sum(x => x.EventTime.TotalSeconds));
                        }
                        item.AddDevWorkingHoursTime = additionalDevicesWorkingHours;
                    }

                    MethodTimes.StopMeasure("Rwf:LoadData:AdditionaDevices");

                    rowsProcessed++;
                    // Passes the count of vehicles processed so far to Tick.
                    Tick(rowsProcessed);
                }
            }
            finally
            {
                if (conn != null)
                {
                    AGS.SqlConnMgr.Unlock(conn);
                }
            }
            MethodTimes.StopMeasure("Rwf:LoadData");
        }

        /// <summary>
        /// Runs VehicleListQuery for the ids in mParam.MOList, optionally narrowed by tags, and
        /// turns each result row into an RwfPoItemRow through ReadItem.
        /// </summary>
        private List<RwfPoItemRow> LoadVehicles()
        {
            MethodTimes.StartMeasure("Rwf:LoadVehicles");
            var result = new List<RwfPoItemRow>();
            SqlConnection conn = null;
            try
            {
                var sqltableID = AutoRepParams.CreateDataTable(mParam.MOList);
                conn = AGS.SqlConn;
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = VehicleListQuery;

                    // Tag ids are matched against IdVehicleType. The filter applies only when not
                    // all cars are requested and the tag list is non-empty; otherwise every
                    // requested non-archived vehicle is returned.
                    if (!mParam.AllCars && mParam.TagsList != null && mParam.TagsList.Count > 0)
                    {
                        var sqltableTags = AutoRepParams.CreateDataTable(mParam.TagsList);
                        // Inserts the extra condition just before the ORDER BY and relies on that
                        // exact phrase being present in VehicleListQuery.
                        cmd.CommandText = cmd.CommandText.Replace("ORDER BY registrationNr", "AND mo.IdVehicleType IN (SELECT t.ObjectID FROM @tags t) ORDER BY registrationNr");
                        var pTags = cmd.Parameters.AddWithValue("@tags", sqltableTags);
                        pTags.SqlDbType = SqlDbType.Structured;
                        pTags.TypeName = "dbo.IDsType";
                    }

                    var pId = cmd.Parameters.AddWithValue("@vehicleIds", sqltableID);
                    pId.SqlDbType = SqlDbType.Structured;
                    pId.TypeName = "dbo.IDsType";

                    using (var dr = cmd.ExecuteReader())
                    {
                        // Column positions are looked up once by name, so ReadItem does not depend
                        // on the order of the SELECT list.
                        var columnsOrder = dr.GetColumnsOrder();
                        while (dr.Read())
                        {
                            var item = ReadItem(dr, columnsOrder);
                            result.Add(item);
                        }
                    }
                }
            }
            finally
            {
                if (conn != null)
                {
                    AGS.SqlConnMgr.Unlock(conn);
                }
            }
            MethodTimes.StopMeasure("Rwf:LoadVehicles");
            return result;
        }

        /// <summary>
        /// Copies one vehicle row and converts its ids into localized enum names, cached dictionary
        /// names and org unit names. It also computes the fuel capacity and the working-day count
        /// for the report range.
        /// </summary>
        private RwfPoItemRow ReadItem(SqlDataReader dr, IDictionary<string, int> columnsOrder)
        {
            RwfPoItemRow item = new RwfPoItemRow();

            // idMeasureObject and idOwner are read as non-nullable; the other columns may be NULL
            // and then stay null on the item.
            item.IdMeasureObject = dr.GetInt32(columnsOrder["idMeasureObject"]);
            item.IdOwner = dr.GetInt32(columnsOrder["idOwner"]);
            item.RegistrationNr = dr.GetNullableString(columnsOrder["registrationNr"]);
            item.IdMark = dr.GetNullableInt32(columnsOrder["idMark"]);
            item.IdModel = dr.GetNullableInt32(columnsOrder["idModel"]);
            item.ProdYear = dr.GetNullableInt16(columnsOrder["prodYear"]);
            item.VIN = dr.GetNullableString(columnsOrder["VIN"]);
            item.DMC = dr.GetNullableInt32(columnsOrder["DMC"]);
            item.IdVehicleGroup = dr.GetNullableInt32(columnsOrder["IdVehicleGroup"]);
            item.IdVehicleType = dr.GetNullableInt32(columnsOrder["IdVehicleType"]);
            item.IdVehicleSubType = dr.GetNullableInt32(columnsOrder["IdVehicleSubType"]);
            item.IdFKAccount = dr.GetNullableInt32(columnsOrder["IdFKAccount"]);
            item.ControlingNumber = dr.GetNullableString(columnsOrder["ControlingNumber"]);
            item.IdVATType = dr.GetNullableInt32(columnsOrder["IdVATType"]);
            item.FirstRegistryDate = dr.GetNullableDateTimeUtc(columnsOrder["FirsRegistryDate"]);
            item.IdEuroNorm = dr.GetNullableInt32(columnsOrder["IdEuroNorm"]);
            item.IdEnvironmentalProtection = dr.GetNullableInt32(columnsOrder["IdEnvironmentalProtection"]);
            item.IdFuel = dr.GetNullableInt16(columnsOrder["idFuel"]);

            item.Fuel1Capacity = dr.GetNullableInt32(columnsOrder["Fuel1Capacity"]);
            item.Fuel2Capacity = dr.GetNullableInt32(columnsOrder["Fuel2Capacity"]);
            item.Combustion = dr.GetNullableDouble(columnsOrder["Combustion"]);

            // The stored ids are cast directly to EVATType and EFuelType, so their values have to
            // match those enums.
            if (item.IdVATType.HasValue)
            {
                item.VATType = EnumNames.ToLocalName((EVATType)item.IdVATType.Value);
            }

            if (item.IdFuel.HasValue)
            { 
                item.FuelType = EnumNames.ToLocalName((EFuelType)item.IdFuel.Value);
            }

            // A missing tank capacity counts as 0. For example, 300 and NULL give 300, while two
            // missing or zero tanks give null instead of 0.
            var fuelTanks = item.Fuel1Capacity.GetValueOrDefault() + item.Fuel2Capacity.GetValueOrDefault();
            item.FuelCapacity = fuelTanks > 0 ? fuelTanks : (int?)null;

            MethodTimes.StartMeasure("Rwf:LoadVehicles:DaysCount");
            DayCalendar dayCalendar = new DayCalendar();
            // Working days are counted per vehicle with the range converted to local time, so the
            // count follows local calendar days; Recalculate divides by it.
            item.WorkingDaysCount = dayCalendar.GetDays(mParam.DateStart.ToLocalTime(), mParam.DateStop.ToLocalTime(), item.IdMeasureObject, null, new EDayCalendar[] { EDayCalendar.WorkDays }).Count;
            MethodTimes.StopMeasure("Rwf:LoadVehicles:DaysCount");

            // Without the org unit cache, Unit and Branch stay unset. An unknown owner gives an
            // empty Unit, and when no department unit is found, Branch repeats Unit.
            var cacheOU = (OrgUnitCache)AGS.CacheMgr.GetCache(Torlafen.DataTypes.CardFiles.OrgUnits);
            if (cacheOU != null)
            {
                var unitObj = cacheOU.TryGetItem(item.IdOwner);
                item.Unit = unitObj != null ? unitObj.Name : string.Empty;
                var unitBranchObj = cacheOU.GetDepartmentOrgUnit(item.IdOwner);
                item.Branch = unitBranchObj != null ? unitBranchObj.Name : item.Unit;
            }

            // A NULL id leaves the name unset, whereas an id not found in its cache gives an empty
            // string through GetObjectName.
            if (item.IdMark.HasValue)
            {
                item.Mark = GetObjectName<TradeMarkObj>(Torlafen.DataTypes.CardFiles.DictTradeMarks, item.IdMark.Value);
            }

            if (item.IdModel.HasValue)
            {
                item.Model = GetObjectName<VehicleModelObj>(Torlafen.DataTypes.CardFiles.DictVehicleModels, item.IdModel.Value);
            }

            if (item.IdVehicleGroup.HasValue)
            {
                item.VehicleGroup = GetObjectName<DictVehicleGroupObj>(Torlafen.DataTypes.CardFiles.DictVehicleGroups, item.IdVehicleGroup.Value);
            }

            if (item.IdVehicleType.HasValue)
            {
                item.VehicleType = GetObjectName<VehicleTypeObj>(Torlafen.DataTypes.CardFiles.VehicleTypes, item.IdVehicleType.Value);
            }

            if (item.IdVehicleSubType.HasValue)
            {
                item.VehicleSubType = GetObjectName<DictVehicleSubTypeObj>(Torlafen.DataTypes.CardFiles.DictVehicleSubTypes, item.IdVehicleSubType.Value);
            }

            if (item.IdFKAccount.HasValue)
            {
                item.FKAccount = GetObjectName<DictFKAccountObj>(Torlafen.DataTypes.CardFiles.DictFKAccounts, item.IdFKAccount.Value);
            }

            if (item.IdEuroNorm.HasValue)
            {
                item.EuroNorm = GetObjectName<DictEuroNormObj>(Torlafen.DataTypes.CardFiles.DictEuroNorms, item.IdEuroNorm.Value);
            }

            if (item.IdEnvironmentalProtection.HasValue)
            {
                item.EnvironmentalProtection = GetObjectName<DictEnvironmentalProtectionObj>(Torlafen.DataTypes.CardFiles.DictEnvironmentalProtections, item.IdEnvironmentalProtection.Value);
            }

            return item;
        }

        /// <summary>
        /// Returns the ToString text of the cached object for an id, or an empty string when the
        /// cache or the item is missing. The direct cast throws if the registered cache is not a
        /// SqlLogCache of T.
        /// </summary>
        private string GetObjectName<T>(Torlafen.DataTypes.CardFiles cardFile, int itemId) where T : FentaTo.BaseCacheObj
        {
            var cache = (FentaTo.SqlLogCache<T>)AGS.CacheMgr.GetCache(cardFile);
            var obj = cache?.TryGetItem(itemId);
            if (obj != null)
            {
                return obj.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Adds fuel purchases from the expense table: for each vehicle, the fuel quantity and cost
        /// booked within the range with a positive value.
        /// </summary>
        private void LoadVehicleCosts(List<RwfPoItemRow> vehicleRows)
        {
            MethodTimes.StartMeasure("Rwf:LoadVehicleCosts");
            SqlConnection conn = null;
            try
            {
                var sqltableID = AutoRepParams.CreateDataTable(vehicleRows.Select(x => x.IdMeasureObject).ToList());
                conn = AGS.SqlConn;
                using (var cmd = conn.CreateCommand())
                {
                    // Both date bounds are inclusive, and GROUP BY yields one row per vehicle.
                    // Each value is rounded to one decimal before summing, while costs are summed
                    // and then rounded to two; for example, values 10.04 and 10.04 give 20.0, not
                    // 20.1.
                    cmd.CommandText = @"SELECT ve.idVehicle, SUM(ROUND(ve.value, 1)), ROUND(SUM(ve.cost), 2) 
         FROM [dbo].[FMVehicleExpenses] ve 
         WHERE ve.date >= @timeStart 
           AND ve.date <= @timeStop
           AND ve.value > 0
           AND ve.idEType = @costType 
           AND ve.idVehicle IN (SELECT v.ObjectID FROM @vehicleIds v) 
         GROUP BY ve.idVehicle";

                    cmd.Parameters.Add("@timeStart", SqlDbType.DateTime).Value = mParam.DateStart;
                    cmd.Parameters.Add("@timeStop", SqlDbType.DateTime).Value = mParam.DateStop;
                    cmd.Parameters.Add("@costType", SqlDbType.Int).Value = BradeZaWebApi.Application.Shared.VehicleExpenses.FMExpenseTypes.Fuel;

                    var pId = cmd.Parameters.AddWithValue("@vehicleIds", sqltableID);
                    pId.SqlDbType = SqlDbType.Structured;
                    pId.TypeName = "dbo.IDsType";

                    using (var dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            var idVehicle = dr.GetInt32(0);
                            var cost = dr.GetNullableDecimal(2);

                            // The query returns only ids taken from vehicleRows, so this lookup
                            // finds a row; vehicles with no matching expenses keep Fuel and
                            // FuelCosts unset.
                            var vehicle = vehicleRows.First(x => x.IdMeasureObject == idVehicle);
                            vehicle.Fuel = dr.GetDouble(1);
                            // A NULL cost sum stays null rather than becoming 0.
                            vehicle.FuelCosts = cost.HasValue ? Convert.ToDouble(cost) : (double?)null;
                        }
                    }
                }
            }
            finally
            {
                if (conn != null)
                {
                    AGS.SqlConnMgr.Unlock(conn);
                }
            }
            MethodTimes.StopMeasure("Rwf:LoadVehicleCosts");
        }

        /// <summary>
        /// Derives the computed fields of every row from the data loaded by ReadData, then rebuilds
        /// ResultTable. It needs ReadData to have filled Routes first.
        /// </summary>
        public override bool Recalculate()
        {
            MethodTimes.StartMeasure("Rwf:Recalculate");
            foreach (var item in mMainList)
            {
                // Route-based values are computed only when the vehicle has routes; otherwise used
                // days are set to 0 and the other derived fields keep their previous values.
                if (item.Routes.Count > 0)
                {
                    item.Distance = item.Routes.Sum(x => x.Distance);
                    item.RoutesTime = TimeSpan.FromSeconds(item.Routes.Sum(x => x.EventTime.TotalSeconds));
                    item.VehicleUsedDaysCount = CalculateUsedDays(item.Routes);
                    if (item.VehicleUsedDaysCount > 0 && item.WorkingDaysCount > 0)
                    {
                        // Share of working days on which the vehicle was used, as a percentage;
                        // for example, 15 used days out of 21 working days give 71.4. Both counts
                        // must be positive, which also keeps the divisor non-zero.
                        item.DailyUsage = Math.Round(item.VehicleUsedDaysCount.Value * 100.0 / item.WorkingDaysCount, 1);
                    }
                    if (item.Combustion.HasValue && item.Distance > 0)
                    {
                        // Expected fuel from the combustion per 100 km; for example, 8 over a
                        // distance of 237 gives 18.96, rounded to 19.0.
                        item.FuelNormUsage = Math.Round(item.Combustion.Value * item.Distance.Value / 100.0, 1);
                    }
                    item.WorkingTime = CalculateWorkTime(item.Routes);
                    // Missing thresholds in the parameters become 0.
                    item.VehicleRealUsedDaysCount = CalculateRealUsedDays(item.Routes, mParam.Distance.GetValueOrDefault(), mParam.RoutesTime.GetValueOrDefault());

                    // The norm is working days times the daily norm in hours; for example, 20 days
                    // at 8 give 160, and 40 hours of routes then give a WorkingHoursUsage of 25.0.
                    var normHoursPerYear = item.WorkingDaysCount * mParam.DailyNorm;

                    if (normHoursPerYear > 0)
                    {
                        item.WorkingHoursUsage = Math.Round(100.0 * item.RoutesTime.Value.TotalHours / normHoursPerYear, 1);
                    }
                    // Additional-device time as a percentage of route time; for example, 90
                    // minutes against 600 give 15.0. A zero or missing device time leaves the
                    // value empty.
                    if (item.AddDevWorkingHoursTime.HasValue && item.AddDevWorkingHoursTime.Value != TimeSpan.Zero)
                    {
                        item.AddDevUsage = Math.Round(item.AddDevWorkingHoursTime.Value.TotalMinutes * 100.0 / item.RoutesTime.Value.TotalMinutes, 1);
                    }
                }
                else
                {
                    item.VehicleUsedDaysCount = 0;
                }

                // Average consumption per 100 distance units; for example, 30 units of fuel over
                // 400 give 7.5. Distance is set only in the route branch, so this also needs
                // routes.
                if (item.Distance > 0 && item.FuelUsage.HasValue)
                {
                    item.FuelUsageAvg100Km = Math.Round(item.FuelUsage.Value * 100.0 / item.Distance.Value, 1);
                }
            }
            MethodTimes.StopMeasure("Rwf:Recalculate");
            // ResultTable is rebuilt from the updated rows before UseResultTable is set.
            RecalcPrintTable();
            UseResultTable = true;

            return true;
        }

        /// <summary>
        /// Counts local calendar days, keyed by route start, whose summed distance and summed route
        /// minutes both reach the thresholds; a route crossing midnight counts wholly toward its
        /// start day. For example, with thresholds 10 and 30, a day with routes of 6 and 5
        /// totalling 40 minutes counts.
        /// </summary>
        private int CalculateRealUsedDays(IList<IVehicleEvent> routes, int minDistance, int minRouteTimeInMinutes)
        {
            return routes.GroupBy(x => x.StartTime.ToLocalTime().Date).Select(x => new { x.Key, Distance = x.Sum(y => y.Distance), Time = x.Sum(y => y.EventTime.TotalMinutes) }).Where(x => x.Distance >= minDistance && x.Time >= minRouteTimeInMinutes).Count();
        }

        /// <summary>
        /// Sums, for each local day, the span from the first route start to the last route stop,
        /// gaps included; for example, routes 08:00–09:00 and 15:00–16:00 on one day give 8 hours.
        /// This holds when routes arrive in time order, since workStop simply takes the stop of the
        /// last route.
        /// </summary>
        private TimeSpan CalculateWorkTime(IEnumerable<IVehicleEvent> routes)
        {
            DateTime? workStart = null;
            DateTime? workStop = null;
            TimeSpan result = TimeSpan.Zero;
            foreach (var route in routes)
            {
                DateTime startRoute = route.StartTime.ToLocalTime();
                DateTime stopRoute = route.StopTime.ToLocalTime();
                // A stop past the report end is clipped to it, so a route still running at the end
                // counts only up to DateStop.
                if (stopRoute > mParam.DateStop.ToLocalTime())
                    stopRoute = mParam.DateStop.ToLocalTime();
                // A route that starts on a new day closes the previous day's span before opening a
                // new one.
                if (workStart != null && startRoute.Date != workStart.Value.Date)
                {
                    // Subtracting in UTC gives the real elapsed time even across a daylight-saving
                    // change within the day.
                    result += (workStop.Value.ToUniversalTime() - workStart.Value.ToUniversalTime());
                    workStart = startRoute;
                }
                if (workStart == null)
                    workStart = startRoute;
                // A route crossing midnight closes the current span at the start of its stop day
                // and opens the next span there; for example, 22:00 to 02:00 adds 2 hours now and
                // leaves the other 2 hours for later.
                if (startRoute.Date != stopRoute.Date)
                {
                    result += (DateUtilities.GetStartOfDayUTC(stopRoute) - workStart.Value.ToUniversalTime());
                    workStart = DateUtilities.GetStartOfDay(stopRoute);
                }
                workStop = stopRoute;
            }
            // The last open span is added after the loop; with no routes the result stays zero.
            if (workStart != null)
            {
                result += (workStop.Value.ToUniversalTime() - workStart.Value.ToUniversalTime());
            }
            return result;
        }


        /// <summary>
        /// Counts the distinct local dates on which a route started or ended, with stop dates past
        /// the report end taken as its last day. A route from 23:00 to 01:00 marks two days, but
        /// days lying wholly inside a longer route are not added.
        /// </summary>
        private int CalculateUsedDays(IList<IVehicleEvent> routes)
        {
            HashSet<DateTime> usedDays = new HashSet<DateTime>();
            foreach (var route in routes)
            {
                usedDays.Add(route.StartTime.ToLocalTime().Date);
                usedDays.Add(route.StopTime <= mParam.DateStop ? route.StopTime.ToLocalTime().Date : mParam.DateStop.ToLocalTime().Date);
            }
            return usedDays.Count;
        }

        /// <summary>
        /// Rebuilds ResultTable with one row per item in mMainList order, writing DBNull for
        /// missing values in the typed columns.
        /// </summary>
        public void RecalcPrintTable()
        {
            ResultTable.Clear();
            if (mMainList == null)
            {
                return;
            }
            foreach (var item in mMainList)
            {
                var row = ResultTable.NewRow();
                row["Branch"] = item.Branch;
                row["Unit"] = item.Unit;
                row["RegistrationNr"] = item.RegistrationNr;
                row["Mark"] = item.Mark;
                row["Model"] = item.Model;
                row["ProdYear"] = item.ProdYear.HasValue ? item.ProdYear : (object)DBNull.Value;
                row["VIN"] = item.VIN;
                row["DMC"] = item.DMC.HasValue ? item.DMC : (object)DBNull.Value;
                row["ControlingNumber"] = item.ControlingNumber;
                row["FirstRegistryDate"] = item.FirstRegistryDate.HasValue ? item.FirstRegistryDate : (object)DBNull.Value;
                row["FuelType"] = item.FuelType;
                row["FuelCapacity"] = item.FuelCapacity.HasValue ? item.FuelCapacity : (object)DBNull.Value;
                row["Fuel"] = item.Fuel.HasValue ? item.Fuel : (object)DBNull.Value;
                row["FuelCosts"] = item.FuelCosts.HasValue ? item.FuelCosts : (object)DBNull.Value;
                row["OdometerStart"] = item.OdometerStart.HasValue ? item.OdometerStart : (object)DBNull.Value;
                row["OdometerStop"] = item.OdometerStop.HasValue ? item.OdometerStop : (object)DBNull.Value;
                row["Distance"] = item.Distance.HasValue ? item.Distance : (object)DBNull.Value;
                row["FuelUsageAvg100Km"] = item.FuelUsageAvg100Km.HasValue ? item.FuelUsageAvg100Km : (object)DBNull.Value;
                row["FuelUsage"] = item.FuelUsage.HasValue ? item.FuelUsage : (object)DBNull.Value;
                row["FuelNormUsage"] = item.FuelNormUsage.HasValue ? item.FuelNormUsage : (object)DBNull.Value;
                row["WorkingTime"] = DateUtilities.TimeToStr(item.WorkingTime);
                // RoutesTimeStr is null for vehicles without routes, while WorkingTime is always
                // formatted.
                row["RoutesTimeStr"] = item.RoutesTime.HasValue ? DateUtilities.TimeToStr(item.RoutesTime.Value) : null;
                row["WorkingDaysCount"] = item.WorkingDaysCount;
                row["CarUserTime"] = item.VehicleUsedDaysCount.HasValue ? item.VehicleUsedDaysCount : (object)DBNull.Value;
                row["CarUserRealTime"] = item.VehicleRealUsedDaysCount.HasValue ? item.VehicleRealUsedDaysCount : (object)DBNull.Value;
                row["DailyUsage"] = item.DailyUsage.HasValue ? item.DailyUsage : (object)DBNull.Value;
                row["WorkingHoursUsage"] = item.WorkingHoursUsage.HasValue ? item.WorkingHoursUsage : (object)DBNull.Value;
                row["AddDevUsage"] = item.AddDevUsage.HasValue ? item.AddDevUsage : (object)DBNull.Value;
                row["Combustion"] = item.Combustion.HasValue ? item.Combustion : (object)DBNull.Value;
                row["VehicleGroup"] = item.VehicleGroup;
                row["VehicleType"] = item.VehicleType;
                row["VehicleSubType"] = item.VehicleSubType;
                row["FKAccount"] = item.FKAccount;
                row["VATType"] = item.VATType;
                row["EuroNorm"] = item.EuroNorm;
                row["EnvironmentalProtection"] = item.EnvironmentalProtection;
                // The same range length goes into every row: whole days between the bounds plus
                // one. For example, a stop 30 days and 23 hours after the start gives 30 + 1 = 31.
                row["ReportDaysCount"] = mParam.DateStop >= mParam.DateStart ? (int)(mParam.DateStop - mParam.DateStart).TotalDays + 1 : 0;
                row["RowType"] = (int)item.RowType;
                ResultTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Thrown from LoadData when the provider returns more than one fuel usage entry for a
        /// vehicle; its message holds the vehicle name and id, and ReadData shows it to the user.
        /// </summary>
        class TooManyFuelParametersException : Exception
        {
            public TooManyFuelParametersException(int vehicleId, string vehicleName) : base($"Pojazd {vehicleName} o ID:{vehicleId} posiada wiele agregacji paliwa")
            {
            }
        }
    }
}
