/*
 * Builds a report of vehicles that have locked road cards in a date range, with one output row for
 * each road card row. ReadData refreshes the dictionary caches and then loads the selected
 * vehicles, optionally filtered by vehicle type tags, with their ids resolved to display names. It
 * then loads road card rows using the same id table and date range, attaches each vehicle's rows
 * to it, and keeps the result in mMainList. Recalculate later flattens mMainList into ResultTable,
 * whose columns the constructor defines. Parameters must be set before ReadData, and ReadData must
 * run before Recalculate produces rows. MethodTimes times each stage.
 */
using Torlafen.Kernel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using FentaTo;
using FentaTo.Log;
using FentaTo.SqlRelatedExtension;
using Torlafen.DataTypes;
using System.Windows.Forms;
using static Torlafen.Kernel.AGS;
using BradeZaWebApi.Application.Shared.RoadCards;
using LC = Torlafen.LangTools.LC;

namespace Torlafen.Reports
{
  using CardFiles = Torlafen.DataTypes.CardFiles;
  /// <summary>
  /// Derives from ReportDataSet, which supplies ResultTable, RowsFetched, UseResultTable and the
  /// base ReadData that this class builds on.
  /// </summary>
  public class RmpkPoDataSet : ReportDataSet
  {
    /// <summary>
    /// Private copy of the report parameters, assigned only through the Parameters setter. It stays
    /// null until then, and ReadData and both loaders read it without a null check.
    /// </summary>
    private RmpkPoParamsObj mParam;
    /// <summary>
    /// Vehicle rows from the last successful ReadData, each carrying its road card rows;
    /// Recalculate reads it. ReadData refills it only after both queries succeed, so a failed read
    /// leaves the previous contents in place.
    /// </summary>
    private List<RmpkPoItemRow> mMainList = new List<RmpkPoItemRow>();
    /// <summary>
    /// Lists only vehicles that have at least one locked road card (Status 5) lying wholly inside
    /// the range. Dates are cast to DATE, so the time of day is ignored. A NULL archived flag
    /// counts as not archived. The tag filter is appended after this text, so the query must keep
    /// ending inside the WHERE clause.
    /// </summary>
    private const string VehicleListQuery = @"
      SELECT mo.idMeasureObject, RTRIM(mo.registrationNr) as registrationNr, mo.idMark, mo.idModel, mo.prodYear, RTRIM(mo.vin) as VIN, mo.IdVehicleGroup
	          , mo.IdVehicleType, mo.IdVehicleSubType, mo.IdVehicleSubSubType, mo.idCarBody, mo.idDriveType, mo.idFuel, mo.idEuroNorm, mo.EnginePower, mo.engCapacity, mo.DMC
	          , mo.Capacity, mo.SeatsNo, RTRIM(mo.SATNumber) as SATNumber, RTRIM(mo.ControlingNumber) as ControlingNumber, mo.idFkAccount, mo.FirsRegistryDate, mo.BuyDate
            , mo.IdDistanceMeasureType, mo.IdFuelMeasureType, mo.Combustion, mo.IdVATType, mo.PrivateUse, mo.OwnTransport, mo.KeyCar, mo.ViaTOLL, m.IdOwner, mo.IdEnvironmentalProtection
       FROM [dbo].[MOVehicles] mo
       JOIN [dbo].[MeasureObjects] m ON (m.idMeasureObject = mo.idMeasureObject)
       JOIN (SELECT DISTINCT rc.idMeasureObject FROM [dbo].RoadCard rc WHERE rc.Status = 5 /*Zablokowana*/ AND CAST(rc.DateFrom AS DATE) >= @DateFrom AND CAST(DateTo AS DATE) <= @DateTo) rcx ON (rcx.idMeasureObject = m.idMeasureObject)
      WHERE (m.archived IS NULL OR m.archived = 0)
            AND mo.idMeasureObject IN (SELECT v.ObjectID FROM @vehicleIds v)";

    /// <summary>
    /// Collects the timings of the stages named "Rmpk:..."; ReadData logs them once loading ends.
    /// </summary>
    private MethodMeasurement MethodTimes = new MethodMeasurement();

    /// <summary>
    /// Defines the ResultTable schema. Recalculate writes cells by these exact names, so renaming a
    /// column here without changing Recalculate makes the DataRow indexer throw at run time.
    /// </summary>
    public RmpkPoDataSet() : base()
    {
      this.AddColumn(this.ResultTable, "Branch", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "Unit", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "RegistrationNr", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "Mark", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "Model", Type.GetType("System.String"));
      // Int16 matches the GetNullableInt16 read of prodYear in ReadVehicleItem.
      this.AddColumn(this.ResultTable, "ProdYear", Type.GetType("System.Int16"));
      this.AddColumn(this.ResultTable, "VIN", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "VehicleGroup", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "VehicleType", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "VehicleSubType", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "VehicleSubSubType", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "CarBody", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "DriveType", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "FuelType", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "EuroNorm", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "EnginePower", Type.GetType("System.Int32"));
      this.AddColumn(this.ResultTable, "EngineCapacity", Type.GetType("System.Int32"));
      this.AddColumn(this.ResultTable, "DMC", Type.GetType("System.Int32"));
      this.AddColumn(this.ResultTable, "Capacity", Type.GetType("System.Int32"));
      this.AddColumn(this.ResultTable, "SeatsNumber", Type.GetType("System.Int32"));
      this.AddColumn(this.ResultTable, "SATNumber", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "ControlingNumber", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "FKAccount", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "FirstRegistryDate", Type.GetType("System.DateTime"));
      this.AddColumn(this.ResultTable, "BuyDate", Type.GetType("System.DateTime"));
      this.AddColumn(this.ResultTable, "DistanceMeasureType", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "FuelMeasureType", Type.GetType("System.String"));
      // Filled from the Combustion column of the vehicle query.
      this.AddColumn(this.ResultTable, "FuelNormUsage", Type.GetType("System.Double"));
      this.AddColumn(this.ResultTable, "VatType", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "PersonalUse", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "PersonalTransport", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "KeyIgnition", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "EToll", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "Owner", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "EnvironmentalProtection", Type.GetType("System.String"));
      // From here on, each column comes from a single road card row rather than from the vehicle.
      this.AddColumn(this.ResultTable, "RoadCardType", Type.GetType("System.String"));
      // Period is text built in Recalculate from the card dates, not a date value.
      this.AddColumn(this.ResultTable, "Period", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "Number", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "CostCentreCode", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "CostCentreType", Type.GetType("System.String"));
      this.AddColumn(this.ResultTable, "TotalDistancePerCostCentreCode", Type.GetType("System.Double"));
      this.AddColumn(this.ResultTable, "TotalMTHPerCostCenteCode", Type.GetType("System.Double"));
      // These three TimeSpan columns receive task times converted from seconds in
      // ReadRoadCardItem.
      this.AddColumn(this.ResultTable, "WorkTimePerCostCentreCode", Type.GetType("System.TimeSpan"));
      this.AddColumn(this.ResultTable, "DriveTimePerCostCentreCode", Type.GetType("System.TimeSpan"));
      this.AddColumn(this.ResultTable, "WorkTimeUDPerCostCentreCode", Type.GetType("System.TimeSpan"));
      this.AddColumn(this.ResultTable, "FuelAmount", Type.GetType("System.Double"));
      this.AddColumn(this.ResultTable, "FuelCost", Type.GetType("System.Double"));
      this.AddColumn(this.ResultTable, "FuelUsed", Type.GetType("System.Double"));
      this.AddColumn(this.ResultTable, "DriverPerCostCentreCode", Type.GetType("System.String"));

    }

    public override IReportParameters Parameters
    {
      // Returns the internal copy, so a caller that edits the returned object changes this
      // report's parameters.
      get { return mParam; }
      // Stores a copy of the passed parameters, so later edits to the caller's object do not reach
      // this report.
      set { mParam = new RmpkPoParamsObj((RmpkPoParamsObj)value); }
    }


    /// <summary>
    /// Exposes the live list rather than a copy, so other code in the assembly sees ReadData's
    /// refill and can change what Recalculate outputs.
    /// </summary>
    internal List<RmpkPoItemRow> MainList
    {
      get { return mMainList; }
    }

    /// <summary>
    /// Loads vehicles and their road cards in three steps: caches first, then vehicles, then cards.
    /// It returns false for a reversed range or on any exception, and otherwise returns the base
    /// result.
    /// </summary>
    public override bool ReadData()
    {
      
      // Reset first, so an early return or an exception leaves RowsFetched at zero rather than at
      // the previous count.
      RowsFetched = 0;
      // A reversed range returns false before any database access.
      if (mParam.DateStop < mParam.DateStart)
        return false;
      // A SqlException is logged and also shown to the user in a message box. Any other exception
      // is only logged at debug level, and the caller just gets false.
      try
      {
        // Caches must be refreshed before LoadVehicles, because ReadVehicleItem resolves every
        // dictionary name from them.
        this.PrepareCaches();

        // LoadVehicles and LoadRoadCardData each take and release their own connection, so the two
        // queries do not share one.
        List<RmpkPoItemRow> vehicleList = LoadVehicles();
        this.LoadRoadCardData(vehicleList);

        // The shared list is replaced only here, after both loads have completed without throwing.
        mMainList.Clear();
        mMainList.AddRange(vehicleList);
        int rowCount = 0;
        // RowsFetched counts road card rows, not vehicles, to match the one-row-per-card output of
        // Recalculate.
        mMainList.ForEach(x => rowCount += x.RoadCardDetails.Count);
        // For example, two vehicles with 3 and 0 card rows give 3.
        RowsFetched = rowCount;
        MethodTimes.LogReport();
        // The base implementation decides the final return value once the data is in place.
        return base.ReadData();
      }
      catch (SqlException Ex)
      {
        Logs.Log(Logs.LogLevel.Debug, Ex);
        TorlafenMessageBox.Show(
                                LC.Localizer["Messages.DbReadError"] + Ex.Message,
                                LC.Localizer["Messages.SqlError"], MessageBoxButtons.OK, MessageBoxIconA.Warning);
        return false;
      }
      catch (Exception Ex)
      {
        Logs.Log(Logs.LogLevel.Debug, Ex);
        return false;
      }
    }

    /// <summary>
    /// Refreshes every dictionary cache that ReadVehicleItem reads through GetObjectName or the org
    /// unit lookup. Fuel type, distance and fuel measure types and VAT type come from enums and
    /// need no cache. A new GetObjectName lookup needs a matching refresh here, otherwise it may
    /// read a stale or absent cache and get an empty name.
    /// </summary>
    private void PrepareCaches()
    {
      MethodTimes.StartMeasure("Rmpk:PrepareCaches");

      AGS.CacheMgr.RefreshCache(CardFiles.OrgUnit);
      AGS.CacheMgr.RefreshCache(CardFiles.TradeMarkObj);
      AGS.CacheMgr.RefreshCache(CardFiles.VehicleModel);
      AGS.CacheMgr.RefreshCache(CardFiles.Dict_VehicleGroup);
      AGS.CacheMgr.RefreshCache(CardFiles.VehicleTypes);
      AGS.CacheMgr.RefreshCache(CardFiles.Dict_VehicleSubType);
      AGS.CacheMgr.RefreshCache(CardFiles.Dict_VehicleSubSubTypes);
      AGS.CacheMgr.RefreshCache(CardFiles.Dict_FkAccounts);
      AGS.CacheMgr.RefreshCache(CardFiles.Dict_VehicleEurNorm);
      AGS.CacheMgr.RefreshCache(CardFiles.Dict_EnvironmentalProtection);
      AGS.CacheMgr.RefreshCache(CardFiles.Dict_CarBody);
      AGS.CacheMgr.RefreshCache(CardFiles.Dict_DriveType);

      MethodTimes.StopMeasure("Rmpk:PrepareCaches");
    }

    /// <summary>
    /// Returns one row per vehicle. The DISTINCT subquery in VehicleListQuery keeps a vehicle with
    /// many locked cards from appearing more than once.
    /// </summary>
    private List<RmpkPoItemRow> LoadVehicles()
    {
      MethodTimes.StartMeasure("Rmpk:LoadVehicles");

      List<RmpkPoItemRow> retList = new List<RmpkPoItemRow>();
      // Stays null until a connection is obtained, so the finally block unlocks only a connection
      // that was actually handed out.
      SqlConnection sqlConn = null;
      try
      {
        // The selected vehicle ids go to SQL as a table-valued parameter of type dbo.IDsType.
        DataTable vehicleIdTbl = AutoRepParams.CreateDataTable(mParam.MOList);

        // The connection from AGS.SqlConn is returned through SqlConnMgr.Unlock in the finally
        // block, even when the query throws.
        sqlConn = AGS.SqlConn;
        using (SqlCommand comm = sqlConn.CreateCommand())
        {
          // The constant ends inside the WHERE clause, so the optional tag condition can be
          // appended with a plain AND.
          comm.CommandText = VehicleListQuery;

          // The vehicle type filter applies only when AllCars is off and at least one tag is
          // selected. An empty or null tag list means no type filtering.
          if (!mParam.AllCars && mParam.TagsList != null && mParam.TagsList.Count > 0)
          {
            DataTable tagList = AutoRepParams.CreateDataTable(mParam.TagsList);
            // The leading space keeps the appended condition from running into the last line of
            // the constant.
            comm.CommandText += " AND mo.IdVehicleType IN (SELECT t.ObjectID FROM @tags t)";
            SqlParameter param = comm.Parameters.AddWithValue("@tags", tagList);
            param.SqlDbType = SqlDbType.Structured;
            param.TypeName = "dbo.IDsType";
          }

          // The vehicle id table is required in every call. An empty table makes the IN subquery
          // match nothing, so the report then returns no vehicles.
          SqlParameter paramId = comm.Parameters.AddWithValue("@vehicleIds", vehicleIdTbl);
          paramId.SqlDbType = SqlDbType.Structured;
          paramId.TypeName = @"dbo.IDsType";

          // Both limits are converted to local time and cut to whole days, matching the DATE casts
          // in the query.
          SqlParameter paramDateFrom = comm.Parameters.AddWithValue("@DateFrom", mParam.DateStart.ToLocalTime().Date);
          // Together with the DATE casts in the query, whole-day limits mean a card from the first
          // day at 08:00 to the last day at 20:00 still passes.
          paramDateFrom.SqlDbType = SqlDbType.DateTime;
          SqlParameter paramDateTo = comm.Parameters.AddWithValue("@DateTo", mParam.DateStop.ToLocalTime().Date);
          paramDateFrom.SqlDbType = SqlDbType.DateTime;

          // columnsOrder maps each column name to its ordinal once per reader. A renamed or
          // missing alias in the SELECT therefore fails as a missing dictionary key while rows are
          // being read.
          using (SqlDataReader dr = comm.ExecuteReader())
          {
            IDictionary<string, int> columnsOrder = dr.GetColumnsOrder();
            while (dr.Read())
            {
              RmpkPoItemRow item = ReadVehicleItem(dr, columnsOrder);
              retList.Add(item);
            }
          }
        }
      }
      finally
      {
        //Zwalniamy połączenia do bazy
        if (sqlConn != null)
          AGS.SqlConnMgr.Unlock(sqlConn);
      }

      MethodTimes.StopMeasure("Rmpk:LoadVehicles");
      return retList;
    }

    /// <summary>
    /// Runs a second query with the same id table, date range and status as the vehicle query, but
    /// without the tag filter. Rows for vehicles that the tag filter excluded are still read, and
    /// are then dropped because no vehicle row claims them.
    /// </summary>
    private void LoadRoadCardData(List<RmpkPoItemRow> vehicleRows)
    {
      MethodTimes.StartMeasure("Rmpk:LoadRoadCardData");

      // Gathers the rows of all vehicles before they are handed out to each vehicle row below.
      List<RoadCardDetails> retList = new List<RoadCardDetails>();
      SqlConnection sqlConn = null;
      try
      {
        DataTable vehicleIdTbl = AutoRepParams.CreateDataTable(mParam.MOList);

        sqlConn = AGS.SqlConn;
        using (SqlCommand comm = sqlConn.CreateCommand())
        {
          // Returns one row per road card for each cost centre, cost centre type and driver group
          // of its tasks. A card with no tasks still returns one row, because of the LEFT JOIN.
          // FuelUsed is the start level minus the end level plus the litres refuelled. For
          // example, 40 - 25 + 30 gives 45.
          comm.CommandText = @"
      SELECT  rc.idMeasureObject
              , idRoadCardType = rc.Type
              , Number = RTRIM(rc.Number)
			        , DateFrom = rc.DateFrom
			        , DateTo = rc.DateTo
              , CostCentreCode = RTRIM(rct.CostCentreNumber)
              , CostCentreType = rct.CostCenterType
              , TotalDistancePerCostCentreCode = ROUND(rct.distance, 2)	
              , TotalMTHPerCostCenteCode = rct.TotalMTH
              , WorkTimePerCostCentreCode = rct.WorkTime
              , DriveTimePerCostCentreCode = rct.IgnitionTime
              , WorkTimeUDPerCostCentreCode = rct.MachineTime
              , FuelAmount = ROUND(SUM(ISNULL(rcr.FuelAmountLitres, 0)),2)
              , FuelCost = ROUND(SUM(ISNULL(TotalPrice, 0)), 2)
              , FuelUsed = ROUND(rc.InitialFuelLevel - rc.FinalFuelLevel + SUM(ISNULL(rcr.FuelAmountLitres, 0)), 2)
              , DriverPerCostCentreCode = rct.DriverName
              , VehicleMeterUnit = rc.VehicleMeterUnit
      FROM    dbo.RoadCard rc
		          LEFT JOIN dbo.RoadCardRefueling rcr on rcr.IdRoadCard = rc.id
              LEFT JOIN (SELECT rct.IdRoadCard,	rct.CostCentreNumber, rcc.CostCenterType
                              , Sum(rct.distance) distance, SUM(MachineTime) TotalMTH, SUM(WorkTime) WorkTime, SUM(IgnitionTime) IgnitionTime, SUM(MachineTime) MachineTime
                              , RTRIM(rct.DriverFirstName) + ' ' + RTRIM(rct.DriverLastName) DriverName
                        FROM  dbo.RoadCardTask rct
                              LEFT JOIN dbo.RoadCardCost rcc ON rcc.Number = rct.CostCentreNumber
                        GROUP By rct.IdRoadCard, rct.CostCentreNumber, rcc.CostCenterType, rct.DriverFirstName, rct.DriverLastName ) rct ON rct.IdRoadCard = rc.id
      WHERE CAST(rc.DateFrom AS DATE) >= @DateFrom AND CAST(rc.DateTo AS DATE) <= @DateTo AND rc.idMeasureObject IN (SELECT v.ObjectID FROM @vehicleIds v) AND rc.Status = 5 /*Zablokowana*/
      GROUP BY rc.idMeasureObject, rc.Type, rc.Number, rc.DateFrom, rc.DateTo, rc.InitialFuelLevel, rc.FinalFuelLevel, rct.IdRoadCard, rct.CostCentreNumber
              , rct.CostCenterType, rct.DriverName, rct.distance, rct.TotalMTH, rct.WorkTime, rct.DriverName, rct.IgnitionTime, rct.MachineTime, rc.VehicleMeterUnit";

          // The same id table type and date handling as in LoadVehicles keeps both queries
          // selecting the same cards.
          SqlParameter paramId = comm.Parameters.AddWithValue("@vehicleIds", vehicleIdTbl);
          paramId.SqlDbType = SqlDbType.Structured;
          paramId.TypeName = @"dbo.IDsType";

          SqlParameter paramDateFrom = comm.Parameters.AddWithValue("@DateFrom", mParam.DateStart.ToLocalTime().Date);
          paramDateFrom.SqlDbType = SqlDbType.DateTime;
          SqlParameter paramDateTo = comm.Parameters.AddWithValue("@DateTo", mParam.DateStop.ToLocalTime().Date);
          paramDateFrom.SqlDbType = SqlDbType.DateTime;

          // Each reader row becomes one RoadCardDetails, so a card with tasks under three cost
          // centres adds three entries.
          using (SqlDataReader dr = comm.ExecuteReader())
          {
            IDictionary<string, int> columnsOrder = dr.GetColumnsOrder();
            while (dr.Read())
            {
              RoadCardDetails item = ReadRoadCardItem(dr, columnsOrder);
              retList.Add(item);
            }
          }
        }

      }
      finally
      {
        //Zwalniamy połączenia do bazy
        if (sqlConn != null)
          AGS.SqlConnMgr.Unlock(sqlConn);
      }

      // Every vehicle gets a list, which is empty when no card matched. Recalculate relies on that
      // list when it iterates.
      foreach (var item in vehicleRows)
      {
        // Scans the whole result once per vehicle, so the cost grows with vehicles times rows. The
        // query has no ORDER BY, so the order of each vehicle's rows is whatever the server
        // returns.
        List<RoadCardDetails> roadCards = retList.Where(x => x.idMeasureObject == item.IdMeasureObject).ToList();
        item.RoadCardDetails = roadCards;
      }

      MethodTimes.StopMeasure("Rmpk:LoadRoadCardData");
    }


    /// <summary>
    /// Reads the current reader row by column name and then turns ids into display names, using the
    /// caches refreshed by PrepareCaches. idMeasureObject and IdOwner use non-nullable GetInt32, so
    /// a NULL in either throws and aborts ReadData. Every other field accepts NULL.
    /// </summary>
    private RmpkPoItemRow ReadVehicleItem(SqlDataReader dr, IDictionary<string, int> columnsOrder)
    {
      RmpkPoItemRow vehRow = new RmpkPoItemRow();
      vehRow.IdMeasureObject = dr.GetInt32(columnsOrder["idMeasureObject"]);
      vehRow.RegistrationNr = dr.GetNullableString(columnsOrder["registrationNr"]);
      vehRow.IdMark = dr.GetNullableInt32(columnsOrder["idMark"]);
      vehRow.IdModel = dr.GetNullableInt32(columnsOrder["idModel"]);
      // prodYear and idFuel are read as Int16, so those database columns must hold values that
      // read as 16-bit integers.
      vehRow.ProdYear = dr.GetNullableInt16(columnsOrder["prodYear"]);
      vehRow.VIN = dr.GetNullableString(columnsOrder["VIN"]);
      vehRow.IdVehicleGroup = dr.GetNullableInt32(columnsOrder["IdVehicleGroup"]);
      vehRow.IdVehicleType = dr.GetNullableInt32(columnsOrder["IdVehicleType"]);
      vehRow.IdVehicleSubType = dr.GetNullableInt32(columnsOrder["IdVehicleSubType"]);
      vehRow.IdVehicleSubSubType = dr.GetNullableInt32(columnsOrder["IdVehicleSubSubType"]);
      vehRow.IdCarBody = dr.GetNullableInt32(columnsOrder["idCarBody"]);
      vehRow.IdDriveType = dr.GetNullableInt32(columnsOrder["idDriveType"]);
      vehRow.IdFuel = dr.GetNullableInt16(columnsOrder["idFuel"]);
      vehRow.IdEuroNorm = dr.GetNullableInt32(columnsOrder["idEuroNorm"]);
      vehRow.EnginePower = dr.GetNullableInt32(columnsOrder["EnginePower"]);
      vehRow.EngineCapacity = dr.GetNullableInt32(columnsOrder["engCapacity"]);
      vehRow.DMC = dr.GetNullableInt32(columnsOrder["DMC"]);
      vehRow.Capacity = dr.GetNullableInt32(columnsOrder["Capacity"]);
      vehRow.SeatsNumber = dr.GetNullableInt32(columnsOrder["SeatsNo"]);
      vehRow.SATNumber = dr.GetNullableString(columnsOrder["SATNumber"]);
      vehRow.ControlingNumber = dr.GetNullableString(columnsOrder["ControlingNumber"]);
      vehRow.IdFKAccount = dr.GetNullableInt32(columnsOrder["idFkAccount"]);
      vehRow.FirstRegistryDate = dr.GetNullableDateTimeUtc(columnsOrder["FirsRegistryDate"]);
      vehRow.BuyDate = dr.GetNullableDateTimeUtc(columnsOrder["BuyDate"]);
      vehRow.IdDistanceMeasureType = dr.GetNullableInt32(columnsOrder["IdDistanceMeasureType"]);
      vehRow.IdFuelMeasureType = dr.GetNullableInt32(columnsOrder["IdFuelMeasureType"]);
      // The Combustion column supplies the fuel norm usage shown in the report.
      vehRow.FuelNormUsage = dr.GetNullableDouble(columnsOrder["Combustion"]);
      vehRow.IdVatType = dr.GetNullableInt32(columnsOrder["IdVATType"]);
      vehRow.PersonalUse = dr.GetNullableBoolean(columnsOrder["PrivateUse"]);
      vehRow.PersonalTransport = dr.GetNullableBoolean(columnsOrder["OwnTransport"]);
      vehRow.KeyIgnition = dr.GetNullableBoolean(columnsOrder["KeyCar"]);
      vehRow.EToll = dr.GetNullableBoolean(columnsOrder["ViaTOLL"]);
      vehRow.IdOwner = dr.GetInt32(columnsOrder["IdOwner"]);
      vehRow.IdEnvironmentalProtection = dr.GetNullableInt32(columnsOrder["IdEnvironmentalProtection"]);

      // When the org unit cache is unavailable, Unit, Owner and Branch stay unset.
      var orgUnitCache = AGS.CacheMgr.GetCache(CardFiles.OrgUnit) as OrgUnitCache;
      if (orgUnitCache != null)
      {
        // An owner id missing from the cache gives empty Unit and Owner names rather than null.
        var orgUnit = orgUnitCache.TryGetItem(vehRow.IdOwner);
        vehRow.Unit = orgUnit != null ? orgUnit.Name : string.Empty;
        // Unit and Owner both receive the name of the owning org unit.
        vehRow.Owner = orgUnit != null ? orgUnit.Name : string.Empty;
        var orgBranch = orgUnitCache.GetDepartmentOrgUnit(vehRow.IdOwner);
        // A vehicle with no department above its owner shows the unit name as its branch.
        vehRow.Branch = orgBranch != null ? orgBranch.Name : vehRow.Unit;
      }

      // Each name is looked up only when its id is present. Otherwise the name property stays null
      // and Recalculate writes that null into the cell.
      if (vehRow.IdMark.HasValue)
        vehRow.Mark = GetObjectName<TradeMarkObj>(CardFiles.TradeMarkObj, vehRow.IdMark.Value);
      if (vehRow.IdModel.HasValue)
        vehRow.Model = GetObjectName<VehicleModelObj>(CardFiles.VehicleModel, vehRow.IdModel.Value);
      if (vehRow.IdVehicleGroup.HasValue)
        vehRow.VehicleGroup = GetObjectName<DictVehicleGroupObj>(CardFiles.Dict_VehicleGroup, vehRow.IdVehicleGroup.Value);
      if (vehRow.IdVehicleType.HasValue)
        vehRow.VehicleType = GetObjectName<VehicleTypeObj>(CardFiles.VehicleTypes, vehRow.IdVehicleType.Value);
      if (vehRow.IdVehicleSubType.HasValue)
        vehRow.VehicleSubType = GetObjectName<DictVehicleSubTypeObj>(CardFiles.Dict_VehicleSubType, vehRow.IdVehicleSubType.Value);
      if (vehRow.IdVehicleSubSubType.HasValue)
        vehRow.VehicleSubSubType = GetObjectName<DictVehicleSubSubTypeObj>(CardFiles.Dict_VehicleSubSubTypes, vehRow.IdVehicleSubSubType.Value);
      if (vehRow.IdCarBody.HasValue)
        vehRow.CarBody = GetObjectName<DictCarBodyObj>(CardFiles.Dict_CarBody, vehRow.IdCarBody.Value);
      if (vehRow.IdDriveType.HasValue)
        vehRow.DriveType = GetObjectName<DictDriveTypeObj>(CardFiles.Dict_DriveType, vehRow.IdDriveType.Value);

      // Fuel type, distance and fuel measure types and VAT type are enum values shown by their
      // localised names, not cache lookups.
      if (vehRow.IdFuel.HasValue)
        vehRow.FuelType = ((EFuelType)vehRow.IdFuel.Value).ToLocalName();

      if (vehRow.IdEuroNorm.HasValue)
        vehRow.EuroNorm = GetObjectName<DictEuroNormObj>(CardFiles.Dict_VehicleEurNorm, vehRow.IdEuroNorm.Value);

      if (vehRow.IdFKAccount.HasValue)
        vehRow.FKAccount = GetObjectName<DictFKAccountObj>(CardFiles.Dict_FkAccounts, vehRow.IdFKAccount.Value);

      if (vehRow.IdDistanceMeasureType.HasValue)
        vehRow.DistanceMeasureType = ((EDistanceMeasureType)vehRow.IdDistanceMeasureType.Value).ToLocalName();

      if (vehRow.IdFuelMeasureType.HasValue)
        vehRow.FuelMeasureType = ((EFuelUsageMeasureType)vehRow.IdFuelMeasureType.Value).ToLocalName();

      if (vehRow.IdEnvironmentalProtection.HasValue)
        vehRow.EnvironmentalProtection = GetObjectName<DictEnvironmentalProtectionObj>(CardFiles.Dict_EnvironmentalProtection, vehRow.IdEnvironmentalProtection.Value);

      if (vehRow.IdVatType.HasValue)
        vehRow.VatType = ((EVATType)vehRow.IdVatType.Value).ToLocalName();

      return vehRow;
    }

    /// <summary>
    /// Maps one road card query row. RoadCardType is localised from the enum when the type is
    /// present, and stays null otherwise.
    /// </summary>
    private RoadCardDetails ReadRoadCardItem(SqlDataReader dr, IDictionary<string, int> columnsOrder)
    {
      RoadCardDetails item = new RoadCardDetails();
      item.idMeasureObject = dr.GetInt32(columnsOrder["idMeasureObject"]);
      var idRoadCardType = dr.GetNullableInt32(columnsOrder["idRoadCardType"]);
      if (idRoadCardType.HasValue)
      item.RoadCardType = ((ERoadCardType)idRoadCardType.Value).ToLocalName();
      item.Number = dr.GetNullableString(columnsOrder["Number"]);
      item.DateFrom = dr.GetNullableDateTime(columnsOrder["DateFrom"]);
      item.DateTo = dr.GetNullableDateTime(columnsOrder["DateTo"]);
      item.CostCentreCode = dr.GetNullableString(columnsOrder["CostCentreCode"]);
      // The LEFT JOIN gives a card without tasks a null type here, which becomes an empty string.
      item.CostCentreType = GetCostCentreTypeDescription(dr.GetNullableInt32(columnsOrder["CostCentreType"]));

      var travelDistance = dr.GetNullableDouble(columnsOrder["TotalDistancePerCostCentreCode"]);
      // The meter unit is read as an int and compared with the VehicleMeterUnit enum below.
      var vehicleUnit = dr.GetNullableInt32(columnsOrder["VehicleMeterUnit"]);
      // A card metered in engine hours puts the summed value into the MTH column and leaves
      // distance null. Any other or null unit fills distance and leaves MTH null.
      if((VehicleMeterUnit?)vehicleUnit == VehicleMeterUnit.Engine_hours)
        item.TotalMTHPerCostCenteCode = travelDistance;
      else
        item.TotalDistancePerCostCentreCode = travelDistance;

      // Task times arrive as seconds. A null becomes a zero TimeSpan rather than an empty cell, so
      // 5400 gives 01:30:00.
      int? workTimeSec = dr.GetNullableInt32(columnsOrder["WorkTimePerCostCentreCode"]);
      // A card without tasks gets null seconds from the LEFT JOIN, so all three times become zero
      // while distance stays null.
      double? workTimeSecDouble = ((double?)workTimeSec);
      if (workTimeSecDouble.HasValue)
        item.WorkTimePerCostCentreCode = TimeSpan.FromSeconds(workTimeSecDouble.Value);
      else
        item.WorkTimePerCostCentreCode = new TimeSpan(0);

      // Drive time follows the same seconds-to-TimeSpan rule as work time above.
      int? driveTimeSec = dr.GetNullableInt32(columnsOrder["DriveTimePerCostCentreCode"]);
      double? driveTimeSecDouble = ((double?)driveTimeSec);
      if (driveTimeSecDouble.HasValue)
        item.DriveTimePerCostCentreCode = TimeSpan.FromSeconds(driveTimeSecDouble.Value);
      else
        item.DriveTimePerCostCentreCode = new TimeSpan(0);

      // Follows the same seconds-to-TimeSpan rule; in the query this value is the summed
      // MachineTime of the tasks.
      int? workTimeUDSec = dr.GetNullableInt32(columnsOrder["WorkTimeUDPerCostCentreCode"]);
      double? workTimeUDSecDouble = ((double?)workTimeUDSec);
      if (workTimeUDSecDouble.HasValue)
        item.WorkTimeUDPerCostCentreCode = TimeSpan.FromSeconds(workTimeUDSecDouble.Value);
      else
        item.WorkTimeUDPerCostCentreCode = new TimeSpan(0);

      // FuelAmount and FuelCost are sums over the card's refuelings, rounded to two places in SQL,
      // and FuelCost is read as a decimal.
      item.FuelAmount = dr.GetNullableDouble(columnsOrder["FuelAmount"]);
      item.FuelCost = dr.GetNullableDecimal(columnsOrder["FuelCost"]);
      item.FuelUsed = dr.GetNullableDouble(columnsOrder["FuelUsed"]);
      item.DriverPerCostCentreCode = dr.GetNullableString(columnsOrder["DriverPerCostCentreCode"]);

      return item;
    }

    /// <summary>
    /// Maps the three CostType values to their localised labels.
    /// </summary>
    private string GetCostCentreTypeDescription(int? constCentreType)
    {
      // A null or unrecognised cost type gives an empty string.
      if (!constCentreType.HasValue)
        return "";

      switch ((CostType)constCentreType.Value)
      {
        case CostType.Psp:
          return LC.Localizer["CardFiles.CostTypePsp"];
        case CostType.Order:
          return LC.Localizer["CardFiles.CostTypeOrder"];
        case CostType.Mpk:
          return LC.Localizer["CardFiles.CostTypeMpk"];
        default:
          return "";
      }
    }

    /// <summary>
    /// Returns an empty string when the cache is missing, is of another type, or lacks the id.
    /// </summary>
    private string GetObjectName<T>(CardFiles cardFile, int itemId) where T : BaseCacheObj
    {
      // The as-cast gives null both for a missing cache and for a cache of another type, so
      // neither case throws.
      SqlLogCache<T> cache = AGS.CacheMgr.GetCache(cardFile) as SqlLogCache<T>;
      T obj = cache == null ? default(T) : cache.TryGetItem(itemId);
      // The shown name is the cached object's ToString, so its format depends on each cache object
      // type.
      if (obj != null)
        return obj.ToString();

      return string.Empty;
    }



    /// <summary>
    /// Builds one result row per road card row, repeating the vehicle data. Vehicles with no cards
    /// add no rows.
    /// </summary>
    public override bool Recalculate()
    {
      // Clearing first lets repeated calls rebuild the table instead of appending duplicate rows.
      MethodTimes.StartMeasure("Rmpk:Recalculate");
      ResultTable.Clear();
      if (mMainList == null)
        return true;
      foreach (RmpkPoItemRow vehRow in mMainList)
      {
        // LoadRoadCardData gives every loaded vehicle a list, so this loop sees an empty list, not
        // null, for a vehicle without cards.
        foreach (var cardRows in vehRow.RoadCardDetails)
        {
          // Vehicle fields are repeated on every card row, so a vehicle with four card rows
          // appears four times.
          DataRow Row = ResultTable.NewRow();
          Row["Branch"] = vehRow.Branch;
          Row["Unit"] = vehRow.Unit;
          Row["RegistrationNr"] = vehRow.RegistrationNr;
          Row["Mark"] = vehRow.Mark;
          Row["Model"] = vehRow.Model;
          // Null numbers and dates are written as DBNull, because a DataRow cannot hold a null
          // Nullable.
          Row["ProdYear"] = vehRow.ProdYear.HasValue ? vehRow.ProdYear : (object)DBNull.Value;
          Row["VIN"] = vehRow.VIN;
          Row["VehicleGroup"] = vehRow.VehicleGroup;
          Row["VehicleType"] = vehRow.VehicleType;
          Row["VehicleSubType"] = vehRow.VehicleSubType;
          Row["VehicleSubSubType"] = vehRow.VehicleSubSubType;
          Row["CarBody"] = vehRow.CarBody;
          Row["DriveType"] = vehRow.DriveType;
          Row["FuelType"] = vehRow.FuelType;
          Row["EuroNorm"] = vehRow.EuroNorm;
          Row["EnginePower"] = vehRow.EnginePower.HasValue ? vehRow.EnginePower : (object)DBNull.Value;
          Row["EngineCapacity"] = vehRow.EngineCapacity.HasValue ? vehRow.EngineCapacity : (object)DBNull.Value;
          Row["DMC"] = vehRow.DMC.HasValue ? vehRow.DMC : (object)DBNull.Value;
          Row["Capacity"] = vehRow.Capacity.HasValue ? vehRow.Capacity : (object)DBNull.Value;
          Row["SeatsNumber"] = vehRow.SeatsNumber.HasValue ? vehRow.SeatsNumber : (object)DBNull.Value;
          Row["SATNumber"] = vehRow.SATNumber;
          Row["ControlingNumber"] = vehRow.ControlingNumber;
          Row["FKAccount"] = vehRow.FKAccount;
          Row["FirstRegistryDate"] = vehRow.FirstRegistryDate.HasValue ? vehRow.FirstRegistryDate : (object)DBNull.Value;
          Row["BuyDate"] = vehRow.BuyDate.HasValue ? vehRow.BuyDate : (object)DBNull.Value;
          Row["DistanceMeasureType"] = vehRow.DistanceMeasureType;
          Row["FuelMeasureType"] = vehRow.FuelMeasureType;
          Row["FuelNormUsage"] = vehRow.FuelNormUsage.HasValue ? vehRow.FuelNormUsage : (object)DBNull.Value;
          Row["VatType"] = vehRow.VatType;
          Row["PersonalUse"] = vehRow.PersonalUse;
          Row["PersonalTransport"] = vehRow.PersonalTransport;
          Row["KeyIgnition"] = vehRow.KeyIgnition;
          Row["EToll"] = vehRow.EToll;
          Row["Owner"] = vehRow.Owner;
          Row["EnvironmentalProtection"] = vehRow.EnvironmentalProtection;
          Row["RoadCardType"] = cardRows.RoadCardType;
          // Shows the start day and then the full end date. For example, a card from day 3 to day
          // 28 gives "03 - 28" followed by the end month's abbreviation and year in the current
          // culture. Only the end month is printed, and the text is empty when either date is
          // missing.
          Row["Period"] = cardRows.DateFrom.HasValue && cardRows.DateTo.HasValue ? cardRows.DateFrom?.ToString("dd") + " - " + cardRows.DateTo?.ToString("dd MMM yyyy") : "";
          Row["Number"] = cardRows.Number;
          Row["CostCentreCode"] = cardRows.CostCentreCode;
          Row["CostCentreType"] = cardRows.CostCentreType;
          Row["TotalDistancePerCostCentreCode"] = cardRows.TotalDistancePerCostCentreCode.HasValue ? cardRows.TotalDistancePerCostCentreCode : (object)DBNull.Value;
          Row["TotalMTHPerCostCenteCode"] = cardRows.TotalMTHPerCostCenteCode.HasValue ? cardRows.TotalMTHPerCostCenteCode : (object)DBNull.Value;
          // ReadRoadCardItem always assigns these three times, so for its rows these checks never
          // choose DBNull.
          Row["WorkTimePerCostCentreCode"] = cardRows.WorkTimePerCostCentreCode.HasValue ? cardRows.WorkTimePerCostCentreCode : (object)DBNull.Value;
          Row["DriveTimePerCostCentreCode"] = cardRows.DriveTimePerCostCentreCode.HasValue ? cardRows.DriveTimePerCostCentreCode : (object)DBNull.Value;
          Row["WorkTimeUDPerCostCentreCode"] = cardRows.WorkTimeUDPerCostCentreCode.HasValue ? cardRows.WorkTimeUDPerCostCentreCode : (object)DBNull.Value;
          Row["FuelAmount"] = cardRows.FuelAmount.HasValue ? cardRows.FuelAmount : (object)DBNull.Value;
          Row["FuelCost"] = cardRows.FuelCost.HasValue ? cardRows.FuelCost : (object)DBNull.Value;
          Row["FuelUsed"] = cardRows.FuelUsed.HasValue ? cardRows.FuelUsed : (object)DBNull.Value;
          Row["DriverPerCostCentreCode"] = cardRows.DriverPerCostCentreCode;
          // Each row is added only after all its cells are set.
          ResultTable.Rows.Add(Row);
        }
      }
      // Set only after the whole table has been built, telling the base class to use ResultTable
      // as the report output.
      UseResultTable = true;
      MethodTimes.StopMeasure("Rmpk:Recalculate");
      return true;
    }
  }
}
