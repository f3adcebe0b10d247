-- Part 004 (the application server's aggregation module, Agregation): what it reads and writes
-- in each client database. Alert-side tables of the raised results are in db/005_Alerts.sql.
-- Device on/off (DeviceOnOff, always on): one row a GPRS session of a device, in UTC.
CREATE TABLE [dbo].[DeviceGPRSConnections] ([idConnection] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [idDevice] INT NOT NULL, [connect] DATETIME NOT NULL, [disconnect] DATETIME NOT NULL);
GO
CREATE PROCEDURE [dbo].[addDeviceGPRSConnection] @idDevice INT, @connect DATETIME, @disconnect DATETIME
AS
BEGIN
    INSERT INTO [dbo].[DeviceGPRSConnections] ([idDevice], [connect], [disconnect]) VALUES (@idDevice, @connect, @disconnect);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modDeviceGPRSConnection] @idConnection INT, @disconnect DATETIME
AS
BEGIN
    UPDATE [dbo].[DeviceGPRSConnections] SET [disconnect] = @disconnect WHERE [idConnection] = @idConnection;
END
GO
-- Fuel aggregation (FuelAgregObj, config 10001). The aggregations are the kernel's FuelAgregation
-- rows (db/025_Kernel.sql); the levels, lines and recalculations are kept in the tables of
-- db/019_Service.sql, the changes and their descriptions in those of db/040_UserReports.sql.
-- A stable level the server found; returns its id.
CREATE PROCEDURE [dbo].[addFuelLevel] @idFuelAgregation INT, @start DATETIME, @stop DATETIME, @average REAL,
    @delta FLOAT, @pointCnt INT
AS
BEGIN
    INSERT INTO [dbo].[FuelLevels] ([idFuelAgregation], [start], [stop], [average], [delta], [pointCnt], [analized])
    VALUES (@idFuelAgregation, @start, @stop, @average, @delta, @pointCnt, 0);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
-- A change between two levels (accepted: AcceptFuelChange) at the position found; returns its id.
-- @algoritmVer: the version of the algorithm that found it (FuelChanges keeps no column for it yet).
CREATE PROCEDURE [dbo].[addFuelChange] @idMeasureObject INT, @idFuelAgregation INT, @idFuelLevelStart INT,
    @idFuelLevelStop INT, @accepted TINYINT, @algoritmVer TINYINT, @latitude FLOAT, @longitude FLOAT
AS
BEGIN
    INSERT INTO [dbo].[FuelChanges] ([idMeasureObject], [idFuelAgregation], [idFuelLevelStart], [idFuelLevelStop],
        [accepted], [algoritmVer], [latitude], [longitude])
    VALUES (@idMeasureObject, @idFuelAgregation, @idFuelLevelStart, @idFuelLevelStop, @accepted, @algoritmVer, @latitude, @longitude);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
-- A line of a change (@move: found with the move test); returns its id.
CREATE PROCEDURE [dbo].[addFuelLine] @idFuelChange INT, @start DATETIME, @stop DATETIME, @startLevel REAL,
    @stopLevel REAL, @filters TINYINT, @pointCnt INT, @move BIT
AS
BEGIN
    INSERT INTO [dbo].[FuelLines] ([idFuelChange], [start], [stop], [startLevel], [stopLevel], [filters], [pointCnt], [move])
    VALUES (@idFuelChange, @start, @stop, @startLevel, @stopLevel, @filters, @pointCnt, @move);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
-- One of the two descriptions of a change (with and without the move test; @best: the one that
-- counts).
CREATE PROCEDURE [dbo].[addFuelChangeDesc] @idFuelChange INT, @start DATETIME, @stop DATETIME, @changeVal REAL,
    @valRate REAL, @sdValRate REAL, @accepted TINYINT, @best BIT, @move BIT
AS
BEGIN
    INSERT INTO [dbo].[FuelChangeDesc] ([idFuelChange], [start], [stop], [changeVal], [valRate], [sdValRate], [accepted], [best], [move])
    VALUES (@idFuelChange, @start, @stop, @changeVal, @valRate, @sdValRate, @accepted, @best, @move);
END
GO
-- Run on the first day of each quarter: every running fuel aggregation that began before
-- @newStart stops there and goes on in a new one (same parameter and settings) from @newStart.
CREATE PROCEDURE [dbo].[cutFuelAgg] @newStart DATETIME
AS
BEGIN
    INSERT INTO [dbo].[FuelAgregation] ([idParameter], [idAgregationType], [params], [start], [stop], [offFlag], [idAggregationValue])
    SELECT [idParameter], [idAgregationType], [params], @newStart, NULL, 0, [idAggregationValue]
      FROM [dbo].[FuelAgregation] WHERE [offFlag] = 0 AND [stop] IS NULL AND [start] < @newStart;
    UPDATE [dbo].[FuelAgregation] SET [stop] = @newStart WHERE [offFlag] = 0 AND [stop] IS NULL AND [start] < @newStart;
END
GO
-- Event aggregation (EventAgregObj, config 10000). The conditions are the kernel's EventConditions
-- rows; Events and EventsLocation are db/040_UserReports.sql's, EventsAreas db/036_Reports.sql's.
-- The fuel, fuel usage and temperature of an event at its start and its end.
CREATE TABLE [dbo].[EventsParameters] (
    [idEvent] INT NOT NULL,
    [idParameter] INT NOT NULL,
    [valueStart] DECIMAL(18, 4) NULL,
    [valueStartTime] DATETIME NULL,
    [valueStop] DECIMAL(18, 4) NULL,
    [valueStopTime] DATETIME NULL
);
GO
-- An event a condition found; returns its id. Events keeps no columns for @maxValue and @avgValue
-- (the highest and the mean value of the parameter during the event).
CREATE PROCEDURE [dbo].[addEvent] @idMeasureObject INT, @idEventCondition INT, @start DATETIME, @stop DATETIME,
    @maxSpeed REAL, @distance REAL, @maxValue DECIMAL(18, 4), @avgValue DECIMAL(18, 4)
AS
BEGIN
    INSERT INTO [dbo].[Events] ([idMeasureObject], [idEventCondition], [start], [stop], [distance], [maxSpeed])
    VALUES (@idMeasureObject, @idEventCondition, @start, @stop, @distance, CAST(@maxSpeed AS INT));
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
-- The area an event began in (@flag 1) or ended in (@flag 0).
CREATE PROCEDURE [dbo].[addEventArea] @idEvent INT, @flag SMALLINT, @idArea INT
AS
BEGIN
    INSERT INTO [dbo].[EventsAreas] ([idEvent], [idArea], [flag]) VALUES (@idEvent, @idArea, @flag);
END
GO
-- As cutFuelAgg, for the event conditions.
CREATE PROCEDURE [dbo].[cutEventAgg] @newStart DATETIME
AS
BEGIN
    INSERT INTO [dbo].[EventConditions] ([idAggregateValue], [idParameter], [idSign], [start], [stop], [value], [offFlag])
    SELECT [idAggregateValue], [idParameter], [idSign], @newStart, NULL, [value], 0
      FROM [dbo].[EventConditions] WHERE [offFlag] = 0 AND [stop] IS NULL AND [start] < @newStart;
    UPDATE [dbo].[EventConditions] SET [stop] = @newStart WHERE [offFlag] = 0 AND [stop] IS NULL AND [start] < @newStart;
END
GO
-- Route aggregation (RouteAggregObj, config 10008): the executions of the planned routes and the
-- visits of their points, in the tables of db/037_RoutePlanning.sql.
-- An execution of a scheduled route (@ready: finished); returns its id.
CREATE PROCEDURE [dbo].[addRouteExecution] @idRoutePlannersSchedule INT, @startTime DATETIME, @stopTime DATETIME,
    @stops INT, @stopsTime INT, @routeLen REAL, @ready BIT
AS
BEGIN
    INSERT INTO [dbo].[RoutePlannerExecutions] ([idRoutePlannersSchedule], [startTime], [stopTime], [stops], [stopsTime], [routeLen], [ready])
    VALUES (@idRoutePlannersSchedule, @startTime, @stopTime, @stops, @stopsTime, @routeLen, @ready);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modRouteExecution] @idRoutePlannerExecution INT, @startTime DATETIME, @stopTime DATETIME,
    @stops INT, @stopsTime INT, @routeLen REAL, @ready BIT
AS
BEGIN
    UPDATE [dbo].[RoutePlannerExecutions] SET [startTime] = @startTime, [stopTime] = @stopTime, [stops] = @stops,
        [stopsTime] = @stopsTime, [routeLen] = @routeLen, [ready] = @ready
     WHERE [idRoutePlannerExecution] = @idRoutePlannerExecution;
END
GO
-- The @itineraryNo-th visit of a point during an execution (@stopTime: seconds stopped there).
CREATE PROCEDURE [dbo].[addRouteItinerary] @idRoutePlannerExecution INT, @idRoutePlannerPoint INT, @itineraryNo INT,
    @arriveTime DATETIME, @departTime DATETIME, @stopTime INT, @visited BIT
AS
BEGIN
    INSERT INTO [dbo].[RoutePlannerItinerary] ([idRoutePlannerExecution], [idRoutePlannerPoint], [itineraryNo], [arriveTime],
        [departTime], [stopTime], [visited])
    VALUES (@idRoutePlannerExecution, @idRoutePlannerPoint, @itineraryNo, @arriveTime, @departTime, @stopTime, @visited);
END
GO
CREATE PROCEDURE [dbo].[modRouteItinerary] @idRoutePlannerExecution INT, @idRoutePlannerPoint INT, @itineraryNo INT,
    @stopTime INT, @visited BIT
AS
BEGIN
    UPDATE [dbo].[RoutePlannerItinerary] SET [stopTime] = @stopTime, [visited] = @visited
     WHERE [idRoutePlannerExecution] = @idRoutePlannerExecution AND [idRoutePlannerPoint] = @idRoutePlannerPoint
       AND [itineraryNo] = @itineraryNo;
END
GO
