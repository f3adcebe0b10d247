-- Part 040 (dedicated user reports): the vehicles' events (routes, work, stops) with their
-- places, the aggregate changes users make to them (JPJS_W), GPS points, fuel level changes,
-- fleet expenses (refuellings booked by hand), the EPP_PO route descriptions and the ECO_CUP
-- comments. Event conditions, aggregation values, vehicles and persons are the kernel's
-- (db/025_Kernel.sql).
CREATE TABLE [dbo].[Events] (
    [idEvent] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idMeasureObject] INT NOT NULL,
    [idEventCondition] INT NOT NULL,
    [start] DATETIME NOT NULL,
    [stop] DATETIME NOT NULL,
    [distance] REAL NULL,
    [maxSpeed] REAL NULL
);
CREATE TABLE [dbo].[EventsLocation] (
    [idEvent] INT NOT NULL PRIMARY KEY,
    [latitudeStart] FLOAT NULL,
    [longitudeStart] FLOAT NULL,
    [latitudeStop] FLOAT NULL,
    [longitudeStop] FLOAT NULL,
    [locationStartTime] DATETIME NULL,
    [locationStopTime] DATETIME NULL,
    [locStartAddress] NVARCHAR(256) NULL,
    [locStopAddress] NVARCHAR(256) NULL
);
-- The aggregate a user gave an event by hand (JPJS_W), with who, when and where.
CREATE TABLE [dbo].[EventsChanges] (
    [idEvent] INT NOT NULL PRIMARY KEY,
    [idUser] INT NOT NULL,
    [changeDate] DATETIME NOT NULL,
    [machineName] NVARCHAR(64) NULL,
    [idAggregateValue] INT NULL,
    [idAttribute] INT NULL,
    [intValue] INT NULL
);
-- Attributes users give events (JPJS: attribute 1, 0 a private trip, 1 a business one).
CREATE TABLE [dbo].[EventAttributes] (
    [idEvent] INT NOT NULL,
    [idAttribute] INT NOT NULL,
    [intValue] INT NULL,
    PRIMARY KEY ([idEvent], [idAttribute])
);
CREATE TABLE [dbo].[ValuesGPS] (
    [idMeasureObject] INT NOT NULL,
    [time] DATETIME NOT NULL,
    [longitude] FLOAT NOT NULL,
    [latitude] FLOAT NOT NULL,
    [speed] REAL NULL
);
CREATE TABLE [dbo].[FuelChanges] (
    [idFuelChange] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idMeasureObject] INT NOT NULL,
    [idFuelAgregation] INT NOT NULL,
    [idFuelLevelStart] INT NULL,
    [idFuelLevelStop] INT NULL,
    [accepted] TINYINT NOT NULL DEFAULT (1),
    [algoritmVer] TINYINT NULL,
    [latitude] FLOAT NULL,
    [longitude] FLOAT NULL,
    [description] NVARCHAR(256) NULL
);
CREATE TABLE [dbo].[FuelChangeDesc] (
    [idFuelChangeDesc] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idFuelChange] INT NOT NULL,
    [start] DATETIME NOT NULL,
    [stop] DATETIME NOT NULL,
    [changeVal] REAL NOT NULL,
    [valRate] REAL NULL,
    [sdValRate] REAL NULL,
    [accepted] TINYINT NULL,
    [best] BIT NOT NULL DEFAULT (1),
    [move] BIT NULL
);
-- Expenses booked for a vehicle; info holds the extra values (ExtraExpenseParams: Counter,
-- FuelType, Full, InvoiceNumber, ExpenseInfo). idEType 1 is fuel.
CREATE TABLE [dbo].[FMVehicleExpenses] (
    [idExpense] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idVehicle] INT NOT NULL,
    [idEType] INT NOT NULL,
    [date] DATETIME NOT NULL,
    [value] REAL NOT NULL,
    [idJM] INT NULL,
    [cost] DECIMAL(18,2) NULL,
    [idWorker] INT NULL,
    [info] XML NULL
);
-- Route descriptions of the VAT mileage record (EPP_PO).
CREATE TABLE [dbo].[EventDescription] (
    [idDescription] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idMeasureObject] INT NOT NULL,
    [idWorker] INT NULL,
    [start] DATETIME NOT NULL,
    [stop] DATETIME NOT NULL,
    [routeTarget] NCHAR(256) NULL,
    [distance] REAL NULL,
    [fromDesc] NVARCHAR(256) NULL,
    [toDesc] NVARCHAR(256) NULL
);
-- Comments of the ECO_CUP ranking: for a rating type, the text shown for points in [min, max]
-- (a NULL bound is open).
CREATE TABLE [dbo].[EcoCupComments] (
    [id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [min] INT NULL,
    [max] INT NULL,
    [type] INT NOT NULL,
    [comment] NVARCHAR(512) NULL
);
GO
-- The events with the aggregate of their condition (RSDP_PO, EVNEREX1).
CREATE VIEW [dbo].[ViewEvents] AS
SELECT e.[idEvent], e.[idMeasureObject], e.[idEventCondition], ec.[idAggregateValue], e.[start], e.[stop], e.[distance], e.[maxSpeed]
  FROM [dbo].[Events] e JOIN [dbo].[EventConditions] ec ON ec.[idEventCondition] = e.[idEventCondition];
GO
-- Gives an event another aggregate by hand and returns the change as stored.
CREATE PROCEDURE [dbo].[modEventsChanges] @idEvent INT, @idDbUser INT, @idAggregateValue INT, @machineName NVARCHAR(64)
AS
BEGIN
    DELETE FROM [dbo].[EventsChanges] WHERE [idEvent] = @idEvent;
    INSERT INTO [dbo].[EventsChanges] ([idEvent], [idUser], [changeDate], [machineName], [idAggregateValue])
    VALUES (@idEvent, @idDbUser, GETUTCDATE(), @machineName, @idAggregateValue);
    SELECT [idEvent], [idUser], [changeDate], [machineName], [idAggregateValue]
      FROM [dbo].[EventsChanges] WHERE [idEvent] = @idEvent;
END
GO
CREATE PROCEDURE [dbo].[addEcoCupComments] @min INT, @max INT, @type INT, @comment NVARCHAR(512)
AS
BEGIN
    INSERT INTO [dbo].[EcoCupComments] ([min], [max], [type], [comment]) VALUES (@min, @max, @type, @comment);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modEcoCupComments] @id INT, @min INT, @max INT, @type INT, @comment NVARCHAR(512)
AS
BEGIN
    UPDATE [dbo].[EcoCupComments] SET [min] = @min, [max] = @max, [type] = @type, [comment] = @comment
     WHERE [id] = @id;
END
GO
CREATE PROCEDURE [dbo].[delEcoCupComments] @id INT
AS
BEGIN
    DELETE FROM [dbo].[EcoCupComments] WHERE [id] = @id;
END
GO
CREATE PROCEDURE [dbo].[addEventDescription] @idMeasureObject INT, @idWorker INT, @start DATETIME, @stop DATETIME, @distance REAL, @target NCHAR(256)
AS
BEGIN
    INSERT INTO [dbo].[EventDescription] ([idMeasureObject], [idWorker], [start], [stop], [routeTarget], [distance])
    VALUES (@idMeasureObject, @idWorker, @start, @stop, @target, @distance);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modEventDescription] @idEventDescription INT, @idWorker INT, @distance REAL, @info NCHAR(256)
AS
BEGIN
    UPDATE [dbo].[EventDescription] SET [idWorker] = @idWorker, [distance] = @distance, [routeTarget] = @info
     WHERE [idDescription] = @idEventDescription;
END
GO
CREATE PROCEDURE [dbo].[delEventDescription] @idDescription INT
AS
BEGIN
    DELETE FROM [dbo].[EventDescription] WHERE [idDescription] = @idDescription;
END
GO
-- A vehicle's engine hours at a time (BradeZa's GetMotoHours, RPA, RZPUR), a real as its callers
-- read it: for a vehicle with an engine-hours counter (a MILLIS synchronization, counter type 2, a
-- COUNTER parameter, 74, or a MOTO_HOURS_HISTORICAL one, 243) the hours of its engine work
-- (aggregate 2) ended by then; NULL for the others.
CREATE FUNCTION [dbo].[GetWorkTime_MotoHours] (@idMeasureObject INT, @time DATETIME)
RETURNS REAL
AS
BEGIN
    RETURN (SELECT CASE WHEN EXISTS (SELECT 1 FROM [dbo].[FMSyncCounter] sc WHERE sc.[idMeasureObject] = @idMeasureObject AND sc.[idCounterType] = 2)
                          OR EXISTS (SELECT 1 FROM [dbo].[Parameters] p WHERE p.[idMeasureObject] = @idMeasureObject AND p.[idParamType] IN (74, 243))
                        THEN (SELECT CAST(ISNULL(SUM(DATEDIFF(second, ev.[start], ev.[stop])), 0) / 3600.0 AS REAL) FROM [dbo].[Events] ev
                               JOIN [dbo].[EventConditions] ec ON ec.[idEventCondition] = ev.[idEventCondition] AND ec.[idAggregateValue] = 2
                              WHERE ev.[idMeasureObject] = @idMeasureObject AND ev.[stop] <= @time)
                   END);
END
GO
-- ZPDUD: the fuel of the vehicles of @ids in a period against their norms, a row a vehicle and
-- add-on device (RelDictAditionalDevicesToVehicles: its fuel norm in l/h and the aggregate its work
-- is found by; one row with no device for a vehicle without one): the odometer at the start and
-- the end, the minutes of engine work (aggregate 2), of routes (1) and of the device's work, the
-- fuel used (fuelUsage2 of the route aggregation) and the fuel used while the device worked
-- (fuelUsage2 of the device's aggregate), with the vehicle's card (MOVehicles).
CREATE PROCEDURE [dbo].[getZpdudData] @start DATETIME, @stop DATETIME, @ids [dbo].[IdsType] READONLY
AS
BEGIN
    SELECT mo.[idMeasureObject], r.[IdAggregateValue], o.[name] AS [orgUnit], v.[registrationNr], tm.[name] AS [make], vm.[name] AS [model],
           v.[prodYear], vt.[name] AS [vehicleType], vst.[name] AS [vehicleSubtype], d.[name] AS [deviceName],
           CAST(v.[idFuel] AS INT) AS [idFuel], v.[IdFuelMeasureType], v.[IdFuelUsageMeasureType],
           CAST(ISNULL([dbo].[GetOdometerNoSynch](mo.[idMeasureObject], @start), 0) AS FLOAT) AS [odometerStart],
           CAST(ISNULL([dbo].[GetOdometerNoSynch](mo.[idMeasureObject], @stop), 0) AS FLOAT) AS [odometerStop],
           CAST(ISNULL(v.[combustion], 0) AS FLOAT) AS [routeNorm], CAST(ISNULL(r.[value], 0) AS FLOAT) AS [deviceNorm],
           CAST(ISNULL((SELECT SUM(DATEDIFF(second, ev.[start], ev.[stop])) FROM [dbo].[Events] ev
                  JOIN [dbo].[EventConditions] ec ON ec.[idEventCondition] = ev.[idEventCondition] AND ec.[idAggregateValue] = 2
                 WHERE ev.[idMeasureObject] = mo.[idMeasureObject] AND ev.[start] >= @start AND ev.[start] < @stop), 0) / 60.0 AS FLOAT) AS [workMins],
           CAST(ISNULL((SELECT SUM(DATEDIFF(second, ev.[start], ev.[stop])) FROM [dbo].[Events] ev
                  JOIN [dbo].[EventConditions] ec ON ec.[idEventCondition] = ev.[idEventCondition] AND ec.[idAggregateValue] = 1
                 WHERE ev.[idMeasureObject] = mo.[idMeasureObject] AND ev.[start] >= @start AND ev.[start] < @stop), 0) / 60.0 AS FLOAT) AS [routeMins],
           CAST(ISNULL((SELECT SUM(DATEDIFF(second, ev.[start], ev.[stop])) FROM [dbo].[Events] ev
                  JOIN [dbo].[EventConditions] ec ON ec.[idEventCondition] = ev.[idEventCondition] AND ec.[idAggregateValue] = r.[IdAggregateValue]
                 WHERE ev.[idMeasureObject] = mo.[idMeasureObject] AND ev.[start] >= @start AND ev.[start] < @stop), 0) / 60.0 AS FLOAT) AS [deviceMins],
           CAST(ISNULL(-(SELECT SUM(fu.[fuelUsage]) FROM [dbo].[fuelUsage2](NULL, mo.[idMeasureObject], @start, @stop, 0, 1) fu), 0) AS FLOAT) AS [fuelUsed],
           CAST(ISNULL(-(SELECT SUM(fu.[fuelUsage]) FROM [dbo].[fuelUsage2](NULL, mo.[idMeasureObject], @start, @stop, 0, r.[IdAggregateValue]) fu), 0) AS FLOAT) AS [deviceFuelUsed]
      FROM [dbo].[MeasureObjects] mo
      JOIN @ids i ON i.[ObjectID] = mo.[idMeasureObject]
      JOIN [dbo].[MOVehicles] v ON v.[idMeasureObject] = mo.[idMeasureObject]
      LEFT JOIN [dbo].[Owners] o ON o.[idOwner] = mo.[idOwner]
      LEFT JOIN [dbo].[TradeMark] tm ON tm.[idMark] = v.[idMark]
      LEFT JOIN [dbo].[VehicleModels] vm ON vm.[idModel] = v.[idModel]
      LEFT JOIN [dbo].[VehicleTypes] vt ON vt.[idVehicleType] = v.[IdVehicleType]
      LEFT JOIN [dbo].[DictVehicleSubType] vst ON vst.[id] = v.[IdVehicleSubType]
      LEFT JOIN [dbo].[RelDictAditionalDevicesToVehicles] r ON r.[idMeasureObject] = mo.[idMeasureObject]
      LEFT JOIN [dbo].[DictAditionalDevices] d ON d.[id] = r.[idDictAditionalDevices]
     ORDER BY o.[name], mo.[name], d.[name];
END
GO
-- The countries' outlines COUNTRY reads from the shared base (CountryDataSet.GetCountries,
-- LoadCountriesArea): an area a country, its name, its code (Info) and its ISO code, and the
-- points of its outline in order.
USE [Ext_CommonData];
CREATE TABLE [dbo].[AreasHidden] (
    [idArea] INT NOT NULL PRIMARY KEY,
    [idAreaType] SMALLINT NOT NULL,
    [Info] NVARCHAR(512) NULL,
    [Name] NVARCHAR(50) NULL,
    [countryCode] NVARCHAR(10) NULL
);
CREATE TABLE [dbo].[AreaPointsHidden] ([idArea] INT NOT NULL, [idPoint] INT NOT NULL, [lon] FLOAT NOT NULL, [lat] FLOAT NOT NULL, PRIMARY KEY ([idArea], [idPoint]));
GO
