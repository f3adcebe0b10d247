/*
 * Builds a vehicle lease-limit report. ReadData loads each selected measure object's vehicle and
 * lease terms from SQL into mResultData, then adds names, org unit and odometer readings taken
 * from the cache and from a BradeZa vehicle. It sums each assigned driver's route distance over
 * the last NumberOfDaysToCalculateAvg days and can suggest a different driver for each vehicle.
 * Recalculate turns mResultData into DealLimitItemRow objects in mMainList, appends a summary row
 * and copies everything into ResultTable, so ReadData must run first. Workers holds the same
 * WorkerData objects that items reference as CarUser, so distances summed through Workers land on
 * those items.
 */
using Torlafen.Kernel;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Torlafen.UserReports
{
    /// <summary>
    /// Report data set whose state lives in mResultData (keyed by measure object id), mMainList and
    /// Workers; each ReadData call clears and refills mResultData and Workers.
    /// </summary>
    public class DealLimitDataSet : Torlafen.Reports.ReportDataSet
    {

        /// <summary>
        /// Defines the ResultTable columns; RecalcPrintTable writes cells by these exact names, so
        /// renaming a column here means renaming it there too. Dates are string columns because
        /// RecalcPrintTable stores them already formatted.
        /// </summary>
        public DealLimitDataSet()
        {
            AddColumn(ResultTable, "RowType", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "RowName", Type.GetType("System.String"));
            AddColumn(ResultTable, "MOName", Type.GetType("System.String"));
            AddColumn(ResultTable, "RegistrationNumber", Type.GetType("System.String"));
            AddColumn(ResultTable, "Mark", Type.GetType("System.String"));
            AddColumn(ResultTable, "Model", Type.GetType("System.String"));
            AddColumn(ResultTable, "CarType", Type.GetType("System.String"));
            AddColumn(ResultTable, "CarUser", Type.GetType("System.String"));
            AddColumn(ResultTable, "NewCarUserSuggestion", Type.GetType("System.String"));
            AddColumn(ResultTable, "OrgUnit", Type.GetType("System.String"));
            AddColumn(ResultTable, "DealDateStart", Type.GetType("System.String"));
            AddColumn(ResultTable, "DealDateStop", Type.GetType("System.String"));
            AddColumn(ResultTable, "DealPeriod", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "KilometersLimit", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "KilometersLimitPerMonth", Type.GetType("System.Int32"));
            AddColumn(ResultTable, "DistanceFromDealStart", Type.GetType("System.Double"));
            AddColumn(ResultTable, "ActualOdometer", Type.GetType("System.Double"));
            AddColumn(ResultTable, "DistanceToLimitEnd", Type.GetType("System.Double"));
            AddColumn(ResultTable, "AvgDistancePerMonth", Type.GetType("System.Double"));
            AddColumn(ResultTable, "AvgDistancePerMonthForSuggestedCarUser", Type.GetType("System.Double"));
            AddColumn(ResultTable, "PredictionForDealEnd", Type.GetType("System.Double"));
            AddColumn(ResultTable, "PredictionForDealEndWithCarUserSwap", Type.GetType("System.Double"));
            AddColumn(ResultTable, "EstimatedKilometersLimitLeft", Type.GetType("System.Double"));
            AddColumn(ResultTable, "EstimatedKilometersLimitLeftWithCarUserSwap", Type.GetType("System.Double"));
            AddColumn(ResultTable, "CostLimit", Type.GetType("System.Double"));
            AddColumn(ResultTable, "CostLimitWithCarUserSwap", Type.GetType("System.Double"));
            AddColumn(ResultTable, "MaxMontLimit", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LastMonth2_Counter", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LastMonth2_MonthDistance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LastMonth2_LeasingDistance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LastMonth2_LeasingDistanceDeviation", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LastMonth1_Counter", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LastMonth1_MonthDistance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LastMonth1_LeasingDistance", Type.GetType("System.Double"));
            AddColumn(ResultTable, "LastMonth1_LeasingDistanceDeviation", Type.GetType("System.Double"));
        }

        /// <summary>
        /// Returns the live list that Recalculate fills, summary row included, not a copy.
        /// </summary>
        internal List<DealLimitItemRow> MainList
        {
            get { return mMainList; }
        }

        /// <summary>
        /// The setter keeps its own DealLimitParamsObj built by the copy constructor, so later
        /// changes to the caller's object do not reach this data set; passing any other
        /// IReportParameters type makes the cast throw.
        /// </summary>
        public override IReportParameters Parameters
        {
            set
            {
                mParam = new DealLimitParamsObj((DealLimitParamsObj)value);
            }
            get
            {
                return mParam;
            }
        }

        /// <summary>
        /// Returns false when there is no MO list or a driver is assigned to more than one vehicle,
        /// and true at once for an empty list, without calling base.ReadData. Otherwise it fills
        /// mResultData and finishes with base.ReadData.
        /// </summary>
        public override bool ReadData()
        {
            // Clearing first keeps ReadVehicleData's Add calls from colliding with keys left by an
            // earlier run.
            mResultData.Clear();

            // The measure object cache is refreshed here so that GetMO and GetMOOwner can later
            // read it with CacheRefreshType.None.
            AGS.CacheMgr.RefreshCache(Torlafen.DataTypes.CardFiles.MeasureObjects);

            List<int> listOfMOs = mParam.MOList;
            if (listOfMOs == null)
            {
                return false;
            }
            if (listOfMOs.Count == 0)
            {
                return true;
            }

            // The connection is released by AGS.SqlConnMgr.Unlock in the finally block, including
            // when GetWorkers returns null and the method leaves early.
            SqlConnection conn = null;
            conn = AGS.SqlConn;
            try
            {
                // Must come before the loop, since only MO ids that the SQL query returned get an
                // entry, and the loop skips ids with none.
                ReadVehicleData(conn);

                BradeZa.IBradeZa bradeZa = BradeZa.BradeZa.CreateInstance(conn);

                for (int i = 0; i < listOfMOs.Count; i++)
                {
                    int idMO = listOfMOs[i];
                    DealLimitItem item;
                    if (mResultData.TryGetValue(idMO, out item))
                    {
                        // Names and org unit come from the cache; GetMOOwner returns -1 when the
                        // cache or item is missing, and that value is passed on to GetOrgUnitName
                        // as is.
                        MeasureObjectObj mo = GetMO(idMO);
                        item.MOName = mo.Name;
                        item.RegistrationNumber = mo.RegistrationNumber;
                        item.OrgUnit = GetOrgUnitName(GetMOOwner(idMO));

                        BradeZa.Vehicle.IVehicle vehicle = bradeZa.GetVehicle(idMO);

                        // Without a lease start date no start odometer is read, and
                        // OdometerAtDealStart keeps whatever value the item was created with.
                        if (item.DealDateStart != null)
                        {
                            item.OdometerAtDealStart = vehicle.GetOdometer(item.DealDateStart.Value);
                        }

                        // Local time is used for the current odometer reading, while
                        // GetWorkersAverageDistance uses UTC for its window.
                        DateTime dateNow = DateTime.Now;

                        item.ActualOdometer = vehicle.GetOdometer(dateNow);

                        //3 miesiace
                        if (item.LastMonth3_CounterDate != null)
                        {
                            item.LastMonth3_Counter = vehicle.GetOdometer(item.LastMonth3_CounterDate.Value);
                        }

                        //2 miesiace
                        if (item.LastMonth2_CounterDate != null)
                        {
                            item.LastMonth2_Counter = vehicle.GetOdometer(item.LastMonth2_CounterDate.Value);
                        }

                        //1 miesiace
                        if (item.LastMonth1_CounterDate != null)
                        {
                            item.LastMonth1_Counter =  vehicle.GetOdometer(item.LastMonth1_CounterDate.Value);
                        }
                    }
                }

                // GetWorkers must run before any swap logic, because both the average-distance sum
                // and SetProposedCarDriver read the Workers dictionary it rebuilds.
                if (GetWorkers() == null) return false;
                
                GetWorkersAverageDistance(bradeZa);

                // SwapVehicles turns suggestions on; SwapOnlySameType keeps each suggestion within
                // the vehicle's own type group.
                if (mParam.SwapVehicles)
                {
                    if (mParam.SwapOnlySameType) //zamiana samochodow tego samego typu
                    {
                        SetProposedCarDriverForCarType();
                    }
                    else //dowolna zamiana pojazdow
                    {
                        SetProposedCarDriver();
                    } 
                }
            }
            finally
            {
                if (conn != null) AGS.SqlConnMgr.Unlock(conn);
            }

            return base.ReadData();
        }

        /// <summary>
        /// Pairs vehicles and drivers by rank: vehicles with lease data sorted by ascending
        /// MaxMonthDistance, drivers by ascending AvgDistancePerMonth, first with first. For
        /// example, vehicles A (1000) and B (2000) with drivers X (avg 500) and Y (avg 1500) give
        /// A→X and B→Y. When there are more vehicles than drivers, the later vehicles get no
        /// suggestion.
        /// </summary>
        private void SetProposedCarDriver()
        {

            //Kolejka proponowanych kierowców: posortowana po AvgDistancePerMonth
            IOrderedEnumerable<DealLimitItem> sortedVehiclesList = 
                mResultData.Values.Where(v => v.HaveDealCardFilesFilled)
                            .OrderBy(v => v.MaxMonthDistance);
            
            // Workers includes the users of every item, including vehicles without lease data, so
            // those drivers can still be suggested for vehicles that have it.
            List<WorkerData> proposedCarDriversList =  Workers.Select(w => w.Value)
                                .ToList().OrderBy(w => w.AvgDistancePerMonth).ToList();

            foreach (DealLimitItem vehiclePair in sortedVehiclesList)
            {
                if (proposedCarDriversList.Count > 0)
                {
                    // Taking and removing the head of the list ensures that no driver is suggested
                    // for two vehicles.
                    vehiclePair.NewCarUserSuggestion = proposedCarDriversList[0];

                    proposedCarDriversList.RemoveAt(0);
                }
            }
        }
        
        /// <summary>
        /// Runs the same rank pairing as SetProposedCarDriver separately for each vehicle type,
        /// using only drivers whose current vehicle has that type.
        /// </summary>
        private void SetProposedCarDriverForCarType()
        {
            IEnumerable<DealLimitItem> vehiclesList = 
                mResultData.Values.Where(v => v.HaveDealCardFilesFilled);

            // Vehicles whose IdCarType is null form their own group, because the lifted int?
            // comparison treats null == null as true.
            List<int?> vehicleTypes = GetVehicleTypes(vehiclesList);
            IEnumerable<DealLimitItem> sortedVehiclesList = null;

            foreach (int? idCarType in vehicleTypes)
            {
                // GetWorkersForCarType scans all items of this type, not only those with lease
                // data, so their users are candidates too.
                Dictionary<int,WorkerData> workersForCarType = GetWorkersForCarType(idCarType);
                sortedVehiclesList = vehiclesList.Where(v =>v.IdCarType == idCarType);
                sortedVehiclesList = sortedVehiclesList.OrderBy(v => v.MaxMonthDistance);

                // A fresh driver list is built for each type, so a driver can be suggested only
                // inside the type of their current vehicle.
                List<WorkerData> proposedCarDriversList = workersForCarType.Select(w => w.Value).ToList()
                        .OrderBy(w => w.AvgDistancePerMonth).ToList();

                foreach (DealLimitItem vehiclePair in sortedVehiclesList)
                {
                    if (proposedCarDriversList.Count > 0)
                    {
                        vehiclePair.NewCarUserSuggestion = proposedCarDriversList[0];

                        proposedCarDriversList.RemoveAt(0);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the distinct IdCarType values in the order they are first met, null included as
        /// one entry; Contains makes this quadratic in the number of vehicles.
        /// </summary>
        private List<int?> GetVehicleTypes(IEnumerable<DealLimitItem> vehiclesList)
        {
            List<int?> result = new List<int?>();

            foreach (DealLimitItem item in vehiclesList)
            {
                if (!result.Contains(item.IdCarType)) result.Add(item.IdCarType);
            }

            return result;
        }

        private void SetProposedCarDriverByCarType()
        {}

        /// <summary>
        /// Adds the Distance of each route within the last NumberOfDaysToCalculateAvg days (UTC)
        /// onto the WorkerData of the driver on that route. Since these objects are the items'
        /// CarUser instances, the totals appear on the items. Routes with no driver or no worker id
        /// are skipped, and a missing route distance counts as 0.
        /// </summary>
        private void GetWorkersAverageDistance( BradeZa.IBradeZa bradeZa)
        {
            DateTime dateFrom = DateTime.UtcNow.AddDays(-NumberOfDaysToCalculateAvg);
            DateTime dateTo = DateTime.UtcNow;

            // The list holds worker ids, not vehicle ids, despite its name; Distinct is redundant
            // here because Workers keys are already unique.
            IList<int> listOfVehicles = Workers.Select(w => w.Value.IdWorker).Distinct().ToList();

            foreach (BradeZa.Vehicle.IVehicle vehicle in bradeZa.GetVehiclesForWorkersWasDriving(listOfVehicles, dateFrom, dateTo))
            {
                //pobierz zdarzenia jezdy
                foreach (BradeZa.VehicleEvent.IVehicleEvent drive in vehicle.GetRoutes(dateFrom, dateTo, BradeZa.VehicleEvent.EventLoadDetails.ChangedResource).OrderBy(x => x.StartTime))
                {
                    if ( drive.Driver != null)
                    {
                        if (drive.Driver.IdWorker != null)
                        {
                            // Only drivers already in Workers are summed; routes driven by other
                            // workers on the same vehicles are ignored.
                            if (listOfVehicles.Contains(drive.Driver.IdWorker.Value))
                            {
                                WorkerData worker = Workers[drive.Driver.IdWorker.Value];
                                // GetValueOrDefault makes a null running total start at 0, e.g.
                                // null + 120.5 gives 120.5, then + 80 gives 200.5.
                                worker.Distance = worker.Distance.GetValueOrDefault() + drive.Distance.GetValueOrDefault();
                            }
                        }
                    }
                }//iteracja po zdarzeniach
            }
        }

        /// <summary>
        /// Rebuilds Workers from each item's CarUser, keyed by IdWorker. On the first worker found
        /// on a second vehicle it shows a message box naming that worker and returns null, leaving
        /// Workers partly filled; ReadData then returns false.
        /// </summary>
        private Dictionary<int, WorkerData> GetWorkers()
        {
            Workers.Clear();

            foreach(KeyValuePair<int, DealLimitItem> pair in mResultData)
            {
                WorkerData worker = pair.Value.CarUser;
             
                if (worker != null)
                {
                    if (Workers.ContainsKey(worker.IdWorker))
                    {
                        System.Windows.Forms.MessageBox.Show(string.Format("Kierowca {0} jest przypisany do więcej niż 1 pojazdu", worker.WorkerName), 
                            "", System.Windows.Forms.MessageBoxButtons.OK);
                        return null;
                    }
                    Workers.Add(worker.IdWorker, worker);
                }
            }
            return Workers;
        }

        /// <summary>
        /// Collects the distinct users of items whose IdCarType equals the given value (null
        /// matching null); a worker met twice is kept once, with no message.
        /// </summary>
        private Dictionary<int, WorkerData> GetWorkersForCarType(int? idCarType)
        {
            Dictionary<int, WorkerData> result = new Dictionary<int, WorkerData>();

            foreach (KeyValuePair<int, DealLimitItem> pair in mResultData)
            {
                if (pair.Value.IdCarType == idCarType)
                {
                    WorkerData worker = pair.Value.CarUser;

                    if (worker != null)
                    {
                        if (!result.ContainsKey(worker.IdWorker))
                        {
                            result.Add(worker.IdWorker, worker);
                        }
                    }
                }

            }
            return result;
        }

        /// <summary>
        /// Reads the cache without refreshing it, relying on the refresh at the start of ReadData;
        /// TryGetItem can yield null for an unknown id.
        /// </summary>
        private MeasureObjectObj GetMO(int idVehicle)
        {
            return (AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects, FentaTo.CacheRefreshType.None) as MeasureObjectsCache).TryGetItem(idVehicle);
        }

        /// <summary>
        /// Returns -1 when the cache is absent or holds no such measure object, otherwise the
        /// object's IdOwner.
        /// </summary>
        private int GetMOOwner(int idMo)
        {
            MeasureObjectsCache mosCache = (MeasureObjectsCache)AGS.CacheMgr.GetCache(DataTypes.CardFiles.MeasureObjects, FentaTo.CacheRefreshType.None);
            if (mosCache == null)
            {
                return -1;
            }

            MeasureObjectObj mo = mosCache.TryGetItem(idMo);
            if (mo == null)
            {
                return -1;
            }
            else
            {
                return mo.IdOwner;
            }
        }

        /// <summary>
        /// Returns "" for a null id or a missing cache. An empty cache is fetched again through the
        /// GetCache overload without a refresh type; a lookup that throws IndexOutOfRangeException
        /// is retried once the same way, and a second failure propagates.
        /// </summary>
        private string GetOrgUnitName(int? idOrgUnit)
        {
            if (idOrgUnit != null)
            {
                OrgUnitCache c = AGS.CacheMgr.GetCache(DataTypes.CardFiles.OrgUnit, FentaTo.CacheRefreshType.None) as OrgUnitCache;
                if (c == null)
                {
                    return "";
                }

                if (c.Items.Count == 0)
                {
                    c = AGS.CacheMgr.GetCache(DataTypes.CardFiles.OrgUnit) as OrgUnitCache;
                }

                OrgUnitObj orgUnit = null;
                try
                {
                    orgUnit = c.GetItem(idOrgUnit.Value);
                }
                catch(IndexOutOfRangeException)
                {
                    c = AGS.CacheMgr.GetCache(DataTypes.CardFiles.OrgUnit) as OrgUnitCache;
                    orgUnit = c.GetItem(idOrgUnit.Value);
                }


                // The name is trimmed of surrounding whitespace; the format call adds nothing
                // else.
                return string.Format("{0}", orgUnit.Name.Trim());
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// The order matters: the summary row is built from the standard rows FillMainList
        /// produces, and RecalcPrintTable must see it to print it; UseResultTable tells the base
        /// class to use ResultTable.
        /// </summary>
        public override bool Recalculate()
        {
            FillMainList();
            AddSummaryRow();
            RecalcPrintTable();
            base.UseResultTable = true;
            return true;
        }

        /// <summary>
        /// Sums every standard row into one new row through AddOneToSum and appends it only when
        /// there is at least one row, so an empty report gets no summary.
        /// </summary>
        private void AddSummaryRow()
        {
            DealLimitItemRow summaryRow = new DealLimitItemRow();
            int i = 0;
            foreach (DealLimitItemRow row in mMainList)
            {
                i++;
                summaryRow.AddOneToSum(row);
            }
            if (i > 0) mMainList.Add(summaryRow);
        }

        /// <summary>
        /// Creates one DealLimitItem per returned measure object and keys it by idMeasureObject;
        /// inner joins drop objects with no MOVehicles or Owners row, so they get no item and
        /// ReadData skips them. The same id returned twice makes Dictionary.Add throw.
        /// </summary>
        private void ReadVehicleData(SqlConnection connection)
        {
            string moList = AGS.IntListToStr(mParam.MOList);
            SqlCommand cmd = connection.CreateCommand();
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append(
                    @"SELECT mo.idMeasureObject, RTRIM(mark.name), RTRIM(model.name), type.idVehicleType, RTRIM(type.name), v.LeasingDateStart, 
                 v.LeasingPeriod, v.LeasingDistanceLimit, v.LeasingPaymentPer1km, v.LeasingBackPaymentPer1km, v.idUser
          FROM MeasureObjects mo 
		      JOIN MOVehicles v ON mo.idMeasureObject = v.idMeasureObject
          JOIN Owners owner ON mo.idOwner = owner.idOwner
          LEFT JOIN TradeMark mark ON v.idMark = mark.idMark
          LEFT JOIN VehicleModels model ON v.idModel = model.idModel
          LEFT JOIN VehicleTypes type ON v.IdVehicleType = type.idVehicleType
          LEFT JOIN DictVehicleSubType subtype ON v.IdVehicleSubType = subtype.id  ");

            // The ids are placed in the SQL text as a list produced by AGS.IntListToStr rather
            // than bound as parameters.
            sbSql.AppendFormat("WHERE mo.idMeasureObject IN ({0}) ", moList);
            cmd.CommandText = sbSql.ToString();

            using (SqlDataReader reader = cmd.ExecuteReader())
            {

                // Column reads are positional and follow the SELECT order; NULL text becomes "",
                // NULL numbers and dates become null, and a NULL idUser leaves CarUser null.
                // Per-km rates are stored as integers divided by 100, so 35 becomes 0.35.
                while (reader.Read())
                {
                    int idMeasureObject = reader.GetInt32(0);
               
                    DealLimitItem item = new DealLimitItem
                    {
                        Mark = !reader.IsDBNull(1) ? reader.GetString(1) : "",
                        Model = !reader.IsDBNull(2) ? reader.GetString(2) : "",
                        IdCarType = !reader.IsDBNull(3) ? reader.GetInt32(3) : default(int?),
                        CarType = !reader.IsDBNull(4) ? reader.GetString(4) : "",
                        DealDateStart = !reader.IsDBNull(5) ? reader.GetDateTime(5) : default(DateTime?),
                        DealPeriod = !reader.IsDBNull(6) ? reader.GetInt32(6) : default(int?),
                        KilometersLimitPerMonth = !reader.IsDBNull(7) ? reader.GetInt32(7) : default(int?),
                        LeasingPaymentPer1km = !reader.IsDBNull(8) ? (double)reader.GetInt32(8) / 100 : default(double?),
                        LeasingBackPaymentPer1km = !reader.IsDBNull(9) ? (double)reader.GetInt32(9) / 100 : default(double?),
                        CarUser = !reader.IsDBNull(10) ? new WorkerData(reader.GetInt32(10), 
                                                    NumberOfDaysToCalculateAvg) : null
                    };
                    mResultData.Add(idMeasureObject, item);
                }
            }
        }

        /// <summary>
        /// Copies each item into a Standard DealLimitItemRow, reducing CarUser and
        /// NewCarUserSuggestion to worker names (null when unset). Row order follows the
        /// dictionary's enumeration order.
        /// </summary>
        public void FillMainList()
        {
            mMainList.Clear();

            foreach (KeyValuePair<int, DealLimitItem> pair in mResultData)
            {
                DealLimitItemRow row = new DealLimitItemRow();

                row.RowType = Torlafen.Kernel.ERowType.Standard;
                row.MOName = pair.Value.MOName;
                row.RegistrationNumber = pair.Value.RegistrationNumber;
                row.Mark = pair.Value.Mark;
                row.Model = pair.Value.Model;
                row.CarType = pair.Value.CarType;
                row.OrgUnit = pair.Value.OrgUnit;
                row.CarUser = (pair.Value.CarUser != null) ? pair.Value.CarUser.WorkerName : null;
                row.NewCarUserSuggestion = (pair.Value.NewCarUserSuggestion != null) ? pair.Value.NewCarUserSuggestion.WorkerName : null;
                row.DealDateStart = pair.Value.DealDateStart;
                row.DealDateStop = pair.Value.DealDateStop;
                row.DealPeriod = pair.Value.DealPeriod;
                row.KilometersLimit = pair.Value.KilometersLimit;
                row.KilometersLimitPerMonth = pair.Value.KilometersLimitPerMonth;
                row.DistanceFromDealStart = pair.Value.DistanceFromDealStart;
                row.ActualOdometer = pair.Value.ActualOdometer;
                row.DistanceToLimitEnd = pair.Value.DistanceToLimitEnd;
                row.AvgDistancePerMonth = pair.Value.AvgDistancePerMonth;
                row.AvgDistancePerMonthForSuggestedCarUser = pair.Value.AvgDistancePerMonthForSuggestedCarUser;
                row.PredictionForDealEnd = pair.Value.PredictionForDealEnd;
                row.PredictionForDealEndWithCarUserSwap = pair.Value.PredictionForDealEndWithCarUserSwap;
                row.EstimatedKilometersLimitLeft = pair.Value.EstimatedKilometersLimitLeft;
                row.EstimatedKilometersLimitLeftWithCarUserSwap = pair.Value.EstimatedKilometersLimitLeftWithCarUserSwap;
                row.CostLimit = pair.Value.CostLimit;
                row.CostLimitWithCarUserSwap = pair.Value.CostLimitWithCarUserSwap;
                // The row's MaxMontDistance receives the item's MaxMonthDistance and is later
                // written to the MaxMontLimit column.
                row.MaxMontDistance = pair.Value.MaxMonthDistance;
                row.LastMonth2_Counter = pair.Value.LastMonth2_Counter;
                row.LastMonth2_MonthDistance = pair.Value.LastMonth2_MonthDistance;
                row.LastMonth2_LeasingDistance = pair.Value.LastMonth2_LeasingDistance;
                row.LastMonth2_LeasingDistanceDeviation = pair.Value.LastMonth2_LeasingDistanceDeviation;
                row.LastMonth1_Counter = pair.Value.LastMonth1_Counter;
                row.LastMonth1_MonthDistance = pair.Value.LastMonth1_MonthDistance;
                row.LastMonth1_LeasingDistance = pair.Value.LastMonth1_LeasingDistance;
                row.LastMonth1_LeasingDistanceDeviation = pair.Value.LastMonth1_LeasingDistanceDeviation;

                mMainList.Add(row);
            }
        }

        /// <summary>
        /// Przelicz result table
        /// </summary>
        public void RecalcPrintTable()
        {
            ResultTable.Clear();

            foreach (DealLimitItemRow item in mMainList)
            {
                System.Data.DataRow newRow = ResultTable.NewRow();

                newRow["RowType"] = item.RowType;
                newRow["MOName"] = item.MOName;
                newRow["RegistrationNumber"] = item.RegistrationNumber;
                newRow["Mark"] = item.Mark;
                newRow["Model"] = item.Model;
                newRow["CarType"] = item.CarType;

                newRow["CarUser"] = item.CarUser;
                newRow["NewCarUserSuggestion"] = item.NewCarUserSuggestion;
                newRow["OrgUnit"] = item.OrgUnit;
                newRow["DealDateStart"] = item.DealDateStart != null ? (object)item.DealDateStart.Value.ToString("yyyy-MM-dd") : DBNull.Value;
                newRow["DealDateStop"] = item.DealDateStop != null ? (object)item.DealDateStop.Value.ToString("yyyy-MM-dd") : DBNull.Value;
                newRow["DealPeriod"] = item.DealPeriod != null ? (object)item.DealPeriod.Value : DBNull.Value;
                newRow["KilometersLimit"] = item.KilometersLimit != null ? (object)item.KilometersLimit.Value : DBNull.Value;
                newRow["KilometersLimitPerMonth"] = item.KilometersLimitPerMonth != null ? (object)item.KilometersLimitPerMonth.Value : DBNull.Value;
                newRow["DistanceFromDealStart"] = item.DistanceFromDealStart != null ? (object)item.DistanceFromDealStart.Value : DBNull.Value;
                newRow["ActualOdometer"] = item.ActualOdometer != null ? (object)item.ActualOdometer.Value : DBNull.Value;
                newRow["DistanceToLimitEnd"] = item.DistanceToLimitEnd != null ? (object)item.DistanceToLimitEnd.Value : DBNull.Value;
                newRow["AvgDistancePerMonth"] = item.AvgDistancePerMonth != null ? (object)item.AvgDistancePerMonth.Value : DBNull.Value;
                newRow["AvgDistancePerMonthForSuggestedCarUser"] = item.AvgDistancePerMonthForSuggestedCarUser != null ? (object)item.AvgDistancePerMonthForSuggestedCarUser.Value : DBNull.Value;
                newRow["PredictionForDealEnd"] = item.PredictionForDealEnd != null ? (object)item.PredictionForDealEnd.Value : DBNull.Value;
                newRow["PredictionForDealEndWithCarUserSwap"] = item.PredictionForDealEndWithCarUserSwap != null ? (object)item.PredictionForDealEndWithCarUserSwap.Value : DBNull.Value;
                newRow["EstimatedKilometersLimitLeft"] = item.EstimatedKilometersLimitLeft != null ? (object)item.EstimatedKilometersLimitLeft.Value : DBNull.Value;
                newRow["EstimatedKilometersLimitLeftWithCarUserSwap"] = item.EstimatedKilometersLimitLeftWithCarUserSwap != null ? (object)item.EstimatedKilometersLimitLeftWithCarUserSwap.Value : DBNull.Value;
                newRow["CostLimit"] = item.CostLimit != null ? (object)item.CostLimit.Value : DBNull.Value;
                newRow["CostLimitWithCarUserSwap"] = item.CostLimitWithCarUserSwap != null ? (object)item.CostLimitWithCarUserSwap.Value : DBNull.Value;
                newRow["MaxMontLimit"] = item.MaxMontDistance != null ? (object)item.MaxMontDistance.Value : DBNull.Value;

                newRow["LastMonth2_Counter"] = item.LastMonth2_Counter != null ? (object)item.LastMonth2_Counter.Value : DBNull.Value;
                newRow["LastMonth2_MonthDistance"] = item.LastMonth2_MonthDistance != null ? (object)item.LastMonth2_MonthDistance.Value : DBNull.Value;
                newRow["LastMonth2_LeasingDistance"] = item.LastMonth2_LeasingDistance != null ? (object)item.LastMonth2_LeasingDistance.Value : DBNull.Value;
                newRow["LastMonth2_LeasingDistanceDeviation"] = item.LastMonth2_LeasingDistanceDeviation != null ? (object)item.LastMonth2_LeasingDistanceDeviation.Value : DBNull.Value;
                

                newRow["LastMonth1_Counter"] = item.LastMonth1_Counter != null ? (object)item.LastMonth1_Counter.Value : DBNull.Value;
                newRow["LastMonth1_MonthDistance"] = item.LastMonth1_MonthDistance != null ? (object)item.LastMonth1_MonthDistance.Value : DBNull.Value;
                newRow["LastMonth1_LeasingDistance"] = item.LastMonth1_LeasingDistance != null ? (object)item.LastMonth1_LeasingDistance.Value : DBNull.Value;
                newRow["LastMonth1_LeasingDistanceDeviation"] = item.LastMonth1_LeasingDistanceDeviation != null ? (object)item.LastMonth1_LeasingDistanceDeviation.Value : DBNull.Value;

                ResultTable.Rows.Add(newRow);
            }
            // RowsFetched counts the summary row as well, so three vehicles give 4.
            RowsFetched = ResultTable.Rows.Count;
        }
        /// <summary>
        /// Report items keyed by measure object id; filled only by ReadVehicleData and cleared on
        /// each ReadData.
        /// </summary>
        private Dictionary<int, DealLimitItem> mResultData = new Dictionary<int, DealLimitItem>();

        private DealLimitParamsObj mParam;
        private List<DealLimitItemRow> mMainList = new List<DealLimitItemRow>();
        /// <summary>
        /// Worker id to WorkerData for the users of the current items; rebuilt by GetWorkers and
        /// read by the distance sum and by SetProposedCarDriver.
        /// </summary>
        private Dictionary<int, WorkerData> Workers = new Dictionary<int, WorkerData>();
        /// <summary>
        /// Length in days of the route window used for driver distances; also passed to each
        /// WorkerData constructor.
        /// </summary>
        private int NumberOfDaysToCalculateAvg = 90;
    }
}
