-- Part 036 (standard reports): the usage statistics of the report windows (ReportsStats, written by
-- BaseReportsStats through addReportStat and read by RURA_U, RURA_R, RURASZ_U, RURASZ_UR), the areas
-- an event touched (EventsAreas: zone reports), the driving-style statistics of a route event
-- (DynamicStats: SAFE/ECO reports), the grading of a fuel change (modFuelChangeGrade) and the
-- scheduled mailed reports (MailReports, RelWorkersMailReport; AutoRepParams in the kernel) and the
-- road cards RMPK_PO reads (RoadCard, RoadCardRefueling, RoadCardTask, RoadCardCost).
-- Events, FuelChanges, FuelChangeDesc and FMVehicleExpenses are part 040's (db/040_UserReports.sql).
CREATE TABLE [dbo].[ReportsStats] (
    [idReportStat] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idDBUser] INT NOT NULL,
    [idForm] INT NOT NULL,
    [start] DATETIME NOT NULL,
    [genTime] INT NULL,
    [fromTime] DATETIME NULL,
    [toTime] DATETIME NULL
);
GO
-- One generated report: who, which window, how long it took (genTime) and the period it covered.
CREATE PROCEDURE [dbo].[addReportStat] @idDbUser INT, @idForm INT, @GenTime INT, @FromTime DATETIME, @ToTime DATETIME
AS
BEGIN
    INSERT INTO [dbo].[ReportsStats] ([idDBUser], [idForm], [start], [genTime], [fromTime], [toTime])
    VALUES (@idDbUser, @idForm, GETDATE(), @GenTime, @FromTime, @ToTime);
END
GO
-- Areas an event entered (flag 1) or only crossed.
CREATE TABLE [dbo].[EventsAreas] (
    [idEvent] INT NOT NULL,
    [idArea] INT NOT NULL,
    [flag] TINYINT NOT NULL DEFAULT (1),
    [intValue] INT NULL
);
CREATE TABLE [dbo].[DynamicStats] (
    [idEvent] INT NOT NULL PRIMARY KEY,
    [maxSpeed] INT NULL,
    [maxEngSpeed] INT NULL,
    [buildArea] FLOAT NULL,
    [noBuildArea] FLOAT NULL,
    [overSpeedTime] INT NULL,
    [overSpeedLen] FLOAT NULL,
    [overSpeedCnt] INT NULL,
    [overSpeedAvg] REAL NULL,
    [overEngineTime] INT NULL,
    [overEngineCnt] INT NULL,
    [overEngineAvg] REAL NULL,
    [overEngineMax] INT NULL,
    [speedLimitTime] INT NULL,
    [speedLimitCnt] INT NULL,
    [speedLimitAvg] REAL NULL,
    [speedLimitMax] INT NULL,
    [fiftySLCnt] INT NULL,
    [twentySLCnt] INT NULL,
    [accelCnt] INT NULL,
    [accelSum] INT NULL,
    [decelCnt] INT NULL,
    [decelSum] INT NULL,
    [decelerationCnt] INT NULL,
    [accelTurnCnt] INT NULL,
    [accIntensitySum] INT NULL,
    -- Mean and largest speed change of accelerations and brakings (ADYN_PO; written by 004's DynamicAgregObj).
    [deltaVAccAvg] REAL NULL, [deltaVAccMax] REAL NULL, [deltaVBreakAvg] REAL NULL, [deltaVBreakMax] REAL NULL,
    -- Speed excess over 20 and 50 km/h above the limit in and out of built-up areas (SPEED_PP, SPEED_D)
    -- and the length over 120 and 160 km/h (ECO_WO, ECO_PO).
    [noBuildArea20Cnt] INT NULL,
    [buildArea20Cnt] INT NULL,
    [noBuildArea20Len] FLOAT NULL,
    [buildArea20Len] FLOAT NULL,
    [noBuildArea50Cnt] INT NULL,
    [buildArea50Cnt] INT NULL,
    [noBuildArea50Len] FLOAT NULL,
    [buildArea50Len] FLOAT NULL,
    [overSpeedLen120] REAL NULL,
    [overSpeedLen160] REAL NULL
);
-- Who graded which fuel change how (AcceptFuelChange); the grade itself is FuelChanges.accepted.
CREATE TABLE [dbo].[FuelChangeGrades] (
    [idFuelChangeGrade] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idFuelChange] INT NOT NULL,
    [idDBUser] INT NOT NULL,
    [grade] TINYINT NOT NULL,
    [gradeDate] DATETIME NOT NULL
);
GO
CREATE PROCEDURE [dbo].[modFuelChangeGrade] @idFuelChange INT, @idDBUser INT, @grade TINYINT
AS
BEGIN
    UPDATE [dbo].[FuelChanges] SET [accepted] = @grade WHERE [idFuelChange] = @idFuelChange;
    INSERT INTO [dbo].[FuelChangeGrades] ([idFuelChange], [idDBUser], [grade], [gradeDate])
    VALUES (@idFuelChange, @idDBUser, @grade, GETDATE());
END
GO
-- Reports generated and mailed on a schedule: symbol of the report window, its period and
-- parameters (XML), attachment format; RelWorkersMailReport names the workers it is mailed to.
CREATE TABLE [dbo].[MailReports] (
    [idMailReport] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idUser] INT NULL,
    [symbol] NCHAR(20) NOT NULL,
    [period] XML NULL,
    [reportParams] XML NULL,
    [format] TINYINT NOT NULL,
    [genCounter] INT NOT NULL DEFAULT (0),
    [createDate] DATETIME NOT NULL DEFAULT (GETDATE())
);
CREATE TABLE [dbo].[RelWorkersMailReport] (
    [idMailReport] INT NOT NULL,
    [idWorker] INT NOT NULL
);
GO
CREATE PROCEDURE [dbo].[delMailReport] @idMailReport INT, @idWorker INT
AS
BEGIN
    DELETE FROM [dbo].[RelWorkersMailReport] WHERE [idMailReport] = @idMailReport AND [idWorker] = @idWorker;
    DELETE FROM [dbo].[MailReports] WHERE [idMailReport] = @idMailReport
       AND NOT EXISTS (SELECT 1 FROM [dbo].[RelWorkersMailReport] r WHERE r.[idMailReport] = @idMailReport);
END
GO
-- The fuel balance of vehicles over a period, one row per fuel aggregation of a fuel parameter whose
-- aggregation value is @idAgg (fuelUsage2; fuelUsage takes the route aggregation, 1): the level at
-- the start and at the end (the averaged level in force then, FuelLevels; at the start, when none was
-- yet, the first level of the period), the accepted refuellings
-- (fuelTank, positive) and drops (fuelLoss, negative) that began in the period, and the fuel used,
-- negative as the callers read it: end - start - refuellings - drops. Vehicles of @idOwner or the
-- one vehicle @idMeasureObject (a NULL argument does not filter). @mode is not used here. An
-- aggregation with no level before the period ends gives no row (the callers read the levels as reals).
CREATE FUNCTION [dbo].[fuelUsage2] (@idOwner INT, @idMeasureObject INT, @start DATETIME, @stop DATETIME, @mode INT, @idAgg INT)
RETURNS TABLE
AS
RETURN
    WITH f AS (
        SELECT mo.[idMeasureObject], fg.[idParameter], mo.[idOwner],
            ISNULL((SELECT TOP 1 fl.[average] FROM [dbo].[FuelLevels] fl WHERE fl.[idFuelAgregation] = fg.[idFuelAgregation] AND fl.[start] <= @start ORDER BY fl.[start] DESC),
                   (SELECT TOP 1 fl.[average] FROM [dbo].[FuelLevels] fl WHERE fl.[idFuelAgregation] = fg.[idFuelAgregation] AND fl.[start] > @start AND fl.[start] < @stop ORDER BY fl.[start])) AS [levelStart],
            (SELECT TOP 1 fl.[average] FROM [dbo].[FuelLevels] fl WHERE fl.[idFuelAgregation] = fg.[idFuelAgregation] AND fl.[start] <= @stop ORDER BY fl.[start] DESC) AS [levelStop],
            (SELECT SUM(d.[changeVal]) FROM [dbo].[FuelChangeDesc] d JOIN [dbo].[FuelChanges] c ON c.[idFuelChange] = d.[idFuelChange]
              WHERE c.[idFuelAgregation] = fg.[idFuelAgregation] AND c.[accepted] > 0 AND d.[best] = 1 AND d.[changeVal] > 0 AND d.[start] >= @start AND d.[start] < @stop) AS [tank],
            (SELECT COUNT(*) FROM [dbo].[FuelChangeDesc] d JOIN [dbo].[FuelChanges] c ON c.[idFuelChange] = d.[idFuelChange]
              WHERE c.[idFuelAgregation] = fg.[idFuelAgregation] AND c.[accepted] > 0 AND d.[best] = 1 AND d.[changeVal] > 0 AND d.[start] >= @start AND d.[start] < @stop) AS [tankCnt],
            (SELECT SUM(d.[changeVal]) FROM [dbo].[FuelChangeDesc] d JOIN [dbo].[FuelChanges] c ON c.[idFuelChange] = d.[idFuelChange]
              WHERE c.[idFuelAgregation] = fg.[idFuelAgregation] AND c.[accepted] > 0 AND d.[best] = 1 AND d.[changeVal] < 0 AND d.[start] >= @start AND d.[start] < @stop) AS [loss],
            (SELECT COUNT(*) FROM [dbo].[FuelChangeDesc] d JOIN [dbo].[FuelChanges] c ON c.[idFuelChange] = d.[idFuelChange]
              WHERE c.[idFuelAgregation] = fg.[idFuelAgregation] AND c.[accepted] > 0 AND d.[best] = 1 AND d.[changeVal] < 0 AND d.[start] >= @start AND d.[start] < @stop) AS [lossCnt]
          FROM [dbo].[FuelAgregation] fg
          JOIN [dbo].[Parameters] p ON p.[idParameter] = fg.[idParameter]
          JOIN [dbo].[MeasureObjects] mo ON mo.[idMeasureObject] = p.[idMeasureObject]
         WHERE fg.[idAggregationValue] = @idAgg
           AND (@idMeasureObject IS NULL OR mo.[idMeasureObject] = @idMeasureObject)
           AND (@idOwner IS NULL OR mo.[idOwner] = @idOwner)
    )
    SELECT [idMeasureObject], [idParameter], [idOwner],
           CAST([levelStart] AS REAL) AS [fuelStart], CAST([levelStop] AS REAL) AS [fuelStop],
           CAST([levelStop] - [levelStart] - ISNULL([tank], 0) - ISNULL([loss], 0) AS REAL) AS [fuelUsage],
           CAST(ISNULL([tank], 0) AS REAL) AS [fuelTank], [tankCnt] AS [fuelTankCnt],
           CAST(ISNULL([loss], 0) AS REAL) AS [fuelLoss], [lossCnt] AS [fuelLossCnt]
      FROM f
     WHERE [levelStart] IS NOT NULL;
GO
CREATE FUNCTION [dbo].[fuelUsage] (@idOwner INT, @idMeasureObject INT, @start DATETIME, @stop DATETIME, @mode INT)
RETURNS TABLE
AS
RETURN
    SELECT * FROM [dbo].[fuelUsage2](@idOwner, @idMeasureObject, @start, @stop, @mode, 1);
GO
-- The visits of one vehicle (@idMO) in the areas of @ids (ROK_SP): each event of @aggType that
-- entered an area (EventsAreas flag 1) and overlaps the period, cut to it, with its time in
-- seconds, its distance in the share of the cut, and no stays yet (the report counts them).
CREATE FUNCTION [dbo].[AreasVisitsRep] (@start DATETIME, @stop DATETIME, @idMO INT, @aggType INT, @ids [dbo].[IdsType] READONLY)
RETURNS TABLE
AS
RETURN
    SELECT DATEDIFF(second, (CASE WHEN ei.[start] < @start THEN @start ELSE ei.[start] END), (CASE WHEN ei.[stop] > @stop THEN @stop ELSE ei.[stop] END)) AS [ResidenceTime],
           (CASE WHEN ei.[start] < @start THEN @start ELSE ei.[start] END) AS [InAreaTime],
           (CASE WHEN ei.[stop] > @stop THEN @stop ELSE ei.[stop] END) AS [ExitAreaTime],
           ea.[idArea], ei.[idMeasureObject], 0 AS [StayTime], 0 AS [StayCnt], RTRIM(a.[name]) AS [AreaName],
           CAST(ei.[distance] * DATEDIFF(second, (CASE WHEN ei.[start] < @start THEN @start ELSE ei.[start] END), (CASE WHEN ei.[stop] > @stop THEN @stop ELSE ei.[stop] END))
                / DATEDIFF(second, ei.[start], ei.[stop]) AS FLOAT) AS [Distance]
      FROM [dbo].[Events] ei
      JOIN [dbo].[EventConditions] eic ON ei.[idEventCondition] = eic.[idEventCondition]
      JOIN [dbo].[EventsAreas] ea ON ea.[idEvent] = ei.[idEvent]
      JOIN [dbo].[Areas] a ON a.[idArea] = ea.[idArea]
     WHERE ea.[idArea] IN (SELECT [ObjectID] FROM @ids)
       AND ei.[start] < @stop AND ei.[stop] > @start
       AND eic.[idAggregateValue] = @aggType
       AND ea.[flag] = 1
       AND ei.[idMeasureObject] = @idMO;
GO
-- A report scheduled for mailing (FormAutoGenParams → AutoRepParams.Add): the report window's symbol,
-- its period and parameters (XML), the attachment formats, the user who set it up, and the workers
-- of @ids it is mailed to; returns the new idMailReport.
CREATE PROCEDURE [dbo].[addMailReport] @ids [dbo].[IdsType] READONLY, @idUser INT, @symbol NCHAR(20), @period XML, @reportParams XML, @format TINYINT
AS
BEGIN
    DECLARE @idMailReport INT;
    INSERT INTO [dbo].[MailReports] ([idUser], [symbol], [period], [reportParams], [format])
    VALUES (@idUser, @symbol, @period, @reportParams, @format);
    SET @idMailReport = CAST(SCOPE_IDENTITY() AS INT);
    INSERT INTO [dbo].[RelWorkersMailReport] ([idMailReport], [idWorker])
    SELECT @idMailReport, [ObjectID] FROM @ids;
    RETURN @idMailReport;
END
GO
-- The driver links of a period (SPEED_D): each driver card (ValuesRFID of the worker table, 6) a
-- vehicle read, as vehicle, worker and the time it was read; by the vehicles of @ids
-- (GetWorkersByMOs) or by the workers of @ids (GetMOsByWorkers).
CREATE FUNCTION [dbo].[GetWorkersByMOs] (@start DATETIME, @stop DATETIME, @ids [dbo].[IdsType] READONLY)
RETURNS TABLE
AS
RETURN
    SELECT p.[idMeasureObject] AS [idMeasureObj], r.[idObject] AS [idWorker], r.[startTime] AS [start], r.[stopTime] AS [stop]
      FROM [dbo].[ValuesRFID] r
      JOIN [dbo].[Parameters] p ON p.[idParameter] = r.[idParameter]
     WHERE r.[idTable] = 6 AND p.[idMeasureObject] IN (SELECT [ObjectID] FROM @ids)
       AND r.[startTime] < @stop AND r.[stopTime] > @start;
GO
CREATE FUNCTION [dbo].[GetMOsByWorkers] (@start DATETIME, @stop DATETIME, @ids [dbo].[IdsType] READONLY)
RETURNS TABLE
AS
RETURN
    SELECT p.[idMeasureObject] AS [idMeasureObj], r.[idObject] AS [idWorker], r.[startTime] AS [start], r.[stopTime] AS [stop]
      FROM [dbo].[ValuesRFID] r
      JOIN [dbo].[Parameters] p ON p.[idParameter] = r.[idParameter]
     WHERE r.[idTable] = 6 AND r.[idObject] IN (SELECT [ObjectID] FROM @ids)
       AND r.[startTime] < @stop AND r.[stopTime] > @start;
GO
-- Road cards as RMPK_PO reads them (the cost centres of locked cards, Status 5): the card with its
-- fuel levels and meter unit, its refuellings, its tasks by cost centre and driver, and the cost
-- centres' types.
CREATE TABLE [dbo].[RoadCard] (
    [id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idMeasureObject] INT NOT NULL,
    [Type] INT NULL,
    [Number] NVARCHAR(50) NULL,
    [Status] INT NOT NULL,
    [DateFrom] DATETIME NOT NULL,
    [DateTo] DATETIME NOT NULL,
    [InitialFuelLevel] FLOAT NULL,
    [FinalFuelLevel] FLOAT NULL,
    [VehicleMeterUnit] INT NULL
);
CREATE TABLE [dbo].[RoadCardRefueling] (
    [id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdRoadCard] INT NOT NULL,
    [FuelAmountLitres] FLOAT NULL,
    [TotalPrice] DECIMAL(18, 2) NULL
);
CREATE TABLE [dbo].[RoadCardTask] (
    [id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdRoadCard] INT NOT NULL,
    [CostCentreNumber] NVARCHAR(50) NULL,
    [distance] FLOAT NULL,
    [WorkTime] INT NULL,
    [IgnitionTime] INT NULL,
    [MachineTime] INT NULL,
    [DriverFirstName] NVARCHAR(50) NULL,
    [DriverLastName] NVARCHAR(50) NULL
);
CREATE TABLE [dbo].[RoadCardCost] (
    [Number] NVARCHAR(50) NOT NULL PRIMARY KEY,
    [CostCenterType] INT NULL
);
GO
