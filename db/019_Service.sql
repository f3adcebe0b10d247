-- Part 019 (service and server admin): what the fuel and event aggregation windows keep and the
-- procedures they write through. The aggregations themselves (FuelAgregation, EventConditions)
-- and AggregationValues are the kernel's tables (db/025_Kernel.sql); FuelChanges and
-- FuelChangeDesc are part 040's (db/040_UserReports.sql).
-- Levels of the fuel tank the aggregation server found (one row a stable level).
CREATE TABLE [dbo].[FuelLevels] (
    [idFuelLevel] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idFuelAgregation] INT NOT NULL,
    [start] DATETIME NOT NULL,
    [stop] DATETIME NOT NULL,
    [average] REAL NOT NULL,
    [delta] FLOAT NOT NULL DEFAULT (0),
    [pointCnt] INT NOT NULL DEFAULT (0),
    [analized] BIT NOT NULL DEFAULT (0)
);
-- Lines of a fuel change (FuelLineFilter: the filter that set a line aside).
CREATE TABLE [dbo].[FuelLines] (
    [idFuelLine] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idFuelChange] INT NOT NULL,
    [start] DATETIME NOT NULL,
    [stop] DATETIME NOT NULL,
    [startLevel] FLOAT NOT NULL,
    [stopLevel] FLOAT NOT NULL,
    [filters] TINYINT NOT NULL DEFAULT (1),
    [pointCnt] INT NOT NULL DEFAULT (0),
    [move] BIT NOT NULL DEFAULT (0)
);
-- Recalculations of a fuel aggregation users asked for, for the aggregation server to run.
CREATE TABLE [dbo].[FuelRecalculation] (
    [idFuelRecalculation] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idFuelAgregation] INT NOT NULL,
    [idDBUser] INT NOT NULL,
    [recalcFrom] DATETIME NOT NULL,
    [requestDate] DATETIME NOT NULL
);
-- Driver card activities the tachographs reported (state: ETachoWorkState); stop NULL while open.
CREATE TABLE [dbo].[TachoCardStatus] (
    [idTachoCardStatus] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idCard] BIGINT NOT NULL,
    [idMO] INT NOT NULL,
    [start] DATETIME NOT NULL,
    [stop] DATETIME NULL,
    [state] TINYINT NOT NULL
);
GO
-- A new fuel aggregation of a parameter; returns its id.
CREATE PROCEDURE [dbo].[addFuelAgregationEx] @idParameter INT, @idAgregationType TINYINT, @params XML,
    @start DATETIME, @stop DATETIME, @offFlag BIT, @idAggregationValue INT
AS
BEGIN
    INSERT INTO [dbo].[FuelAgregation] ([idParameter], [idAgregationType], [params], [start], [stop], [offFlag], [idAggregationValue])
    VALUES (@idParameter, @idAgregationType, @params, @start, @stop, @offFlag, @idAggregationValue);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
-- Continues aggregation @idFuelAgregation with new settings from @start: the current one stops
-- there and a new one (same type and aggregation value) starts; returns the new id.
CREATE PROCEDURE [dbo].[addNextFuelAgregationEx] @idFuelAgregation INT, @idParameter INT, @params XML,
    @start DATETIME, @stop DATETIME, @offFlag BIT
AS
BEGIN
    UPDATE [dbo].[FuelAgregation] SET [stop] = @start WHERE [idFuelAgregation] = @idFuelAgregation;
    INSERT INTO [dbo].[FuelAgregation] ([idParameter], [idAgregationType], [params], [start], [stop], [offFlag], [idAggregationValue])
    SELECT @idParameter, [idAgregationType], @params, @start, @stop, @offFlag, [idAggregationValue]
      FROM [dbo].[FuelAgregation] WHERE [idFuelAgregation] = @idFuelAgregation;
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modFuelAgregation] @idFuelAgregation INT, @params XML, @start DATETIME, @stop DATETIME,
    @offFlag BIT, @idAggregationValue INT
AS
BEGIN
    UPDATE [dbo].[FuelAgregation] SET [params] = @params, [start] = @start, [stop] = @stop, [offFlag] = @offFlag,
        [idAggregationValue] = @idAggregationValue
     WHERE [idFuelAgregation] = @idFuelAgregation;
END
GO
CREATE PROCEDURE [dbo].[onOfflFuelAgregation] @idFuelAgregation INT, @offFlag BIT
AS
BEGIN
    UPDATE [dbo].[FuelAgregation] SET [offFlag] = @offFlag WHERE [idFuelAgregation] = @idFuelAgregation;
END
GO
-- Deletes what the aggregation found from @delFrom on: the levels starting then or later and the
-- changes (with their lines and descriptions) that end on such a level.
CREATE PROCEDURE [dbo].[removeFuels] @idFuelAgregation INT, @delFrom DATETIME
AS
BEGIN
    DELETE FROM [dbo].[FuelLines] WHERE [idFuelChange] IN (SELECT c.[idFuelChange] FROM [dbo].[FuelChanges] c
        JOIN [dbo].[FuelLevels] l ON l.[idFuelLevel] = c.[idFuelLevelStop]
        WHERE c.[idFuelAgregation] = @idFuelAgregation AND l.[start] >= @delFrom);
    DELETE FROM [dbo].[FuelChangeDesc] WHERE [idFuelChange] IN (SELECT c.[idFuelChange] FROM [dbo].[FuelChanges] c
        JOIN [dbo].[FuelLevels] l ON l.[idFuelLevel] = c.[idFuelLevelStop]
        WHERE c.[idFuelAgregation] = @idFuelAgregation AND l.[start] >= @delFrom);
    DELETE FROM [dbo].[FuelChanges] WHERE [idFuelAgregation] = @idFuelAgregation AND [idFuelLevelStop] IN
        (SELECT [idFuelLevel] FROM [dbo].[FuelLevels] WHERE [idFuelAgregation] = @idFuelAgregation AND [start] >= @delFrom);
    DELETE FROM [dbo].[FuelLevels] WHERE [idFuelAgregation] = @idFuelAgregation AND [start] >= @delFrom;
END
GO
CREATE PROCEDURE [dbo].[addFuelRecalculation] @idFuelAgregation INT, @idDBUser INT, @recalcFrom DATETIME
AS
BEGIN
    INSERT INTO [dbo].[FuelRecalculation] ([idFuelAgregation], [idDBUser], [recalcFrom], [requestDate])
    VALUES (@idFuelAgregation, @idDBUser, @recalcFrom, GETDATE());
END
GO
-- Deletes a fuel aggregation with everything it found and its pending recalculations.
CREATE PROCEDURE [dbo].[clearFuelAgregation] @idFuelAgregation INT
AS
BEGIN
    DELETE FROM [dbo].[FuelLines] WHERE [idFuelChange] IN (SELECT [idFuelChange] FROM [dbo].[FuelChanges] WHERE [idFuelAgregation] = @idFuelAgregation);
    DELETE FROM [dbo].[FuelChangeDesc] WHERE [idFuelChange] IN (SELECT [idFuelChange] FROM [dbo].[FuelChanges] WHERE [idFuelAgregation] = @idFuelAgregation);
    DELETE FROM [dbo].[FuelChanges] WHERE [idFuelAgregation] = @idFuelAgregation;
    DELETE FROM [dbo].[FuelLevels] WHERE [idFuelAgregation] = @idFuelAgregation;
    DELETE FROM [dbo].[FuelRecalculation] WHERE [idFuelAgregation] = @idFuelAgregation;
    DELETE FROM [dbo].[FuelAgregation] WHERE [idFuelAgregation] = @idFuelAgregation;
END
GO
-- The fuel algorithm analysis (BaseFuelChange): a user's value for a change, written into the
-- assessment that counts (best).
CREATE PROCEDURE [dbo].[modFuelChangeValue] @idFuelChange INT, @idDBUser INT, @changeVal REAL
AS
BEGIN
    UPDATE [dbo].[FuelChangeDesc] SET [changeVal] = @changeVal WHERE [idFuelChange] = @idFuelChange AND [best] = 1;
END
GO
-- The other of the change's two assessments (A without move, B with move) becomes the one that
-- counts.
CREATE PROCEDURE [dbo].[switchFuelChangeDesc] @idFuelChange INT, @idFuelChangeDescA INT, @idFuelChangeDescB INT, @idDBUser INT
AS
BEGIN
    UPDATE [dbo].[FuelChangeDesc] SET [best] = CASE WHEN [best] = 1 THEN 0 ELSE 1 END
    WHERE [idFuelChange] = @idFuelChange AND [idFuelChangeDesc] IN (@idFuelChangeDescA, @idFuelChangeDescB);
END
GO
-- A new event condition of a parameter; returns its id.
CREATE PROCEDURE [dbo].[addEventConditionEx] @idParameter INT, @idAggregateValue INT, @idSign TINYINT,
    @start DATETIME, @stop DATETIME, @value DECIMAL(18, 4), @offFlag BIT
AS
BEGIN
    INSERT INTO [dbo].[EventConditions] ([idAggregateValue], [idParameter], [idSign], [start], [stop], [value], [offFlag])
    VALUES (@idAggregateValue, @idParameter, @idSign, @start, @stop, @value, @offFlag);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
-- Continues condition @idEventCondition with new settings from @start (same aggregation value);
-- returns the new id.
CREATE PROCEDURE [dbo].[addNextEventConditionEx] @idEventCondition INT, @idParameter INT, @idSign TINYINT,
    @start DATETIME, @stop DATETIME, @value DECIMAL(18, 4), @offFlag BIT
AS
BEGIN
    UPDATE [dbo].[EventConditions] SET [stop] = @start WHERE [idEventCondition] = @idEventCondition;
    INSERT INTO [dbo].[EventConditions] ([idAggregateValue], [idParameter], [idSign], [start], [stop], [value], [offFlag])
    SELECT [idAggregateValue], @idParameter, @idSign, @start, @stop, @value, @offFlag
      FROM [dbo].[EventConditions] WHERE [idEventCondition] = @idEventCondition;
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modEventCondition] @idEventCondition INT, @idParameter INT, @idSign TINYINT,
    @start DATETIME, @stop DATETIME, @value DECIMAL(18, 4), @offFlag BIT
AS
BEGIN
    UPDATE [dbo].[EventConditions] SET [idParameter] = @idParameter, [idSign] = @idSign, [start] = @start,
        [stop] = @stop, [value] = @value, [offFlag] = @offFlag
     WHERE [idEventCondition] = @idEventCondition;
END
GO
CREATE PROCEDURE [dbo].[onOffEventCondition] @idEventCondition INT, @offFlag BIT
AS
BEGIN
    UPDATE [dbo].[EventConditions] SET [offFlag] = @offFlag WHERE [idEventCondition] = @idEventCondition;
END
GO
-- Deletes the events condition @idEventCondition found from @delFrom on.
CREATE PROCEDURE [dbo].[removeEvents] @idEventCondition INT, @delFrom DATETIME
AS
BEGIN
    DELETE FROM [dbo].[Events] WHERE [idEventCondition] = @idEventCondition AND [start] >= @delFrom;
END
GO
-- Deletes an event condition with the events it found (BaseEventAggData.RemoveAggregation).
CREATE PROCEDURE [dbo].[clearEventCondition] @idEventCondition INT
AS
BEGIN
    DELETE FROM [dbo].[Events] WHERE [idEventCondition] = @idEventCondition;
    DELETE FROM [dbo].[EventConditions] WHERE [idEventCondition] = @idEventCondition;
END
GO
-- The fuel knowledge base (BaseFuelKnowledgeBase): a database of its own that the service module
-- reaches with the all-bases licence's login. AlgParams keeps one fuel aggregation's settings of a
-- vehicle of a client database (clientID: the database's name), its trade mark and model (this
-- base's own rows) and the vehicle types it is tagged with (VehicleTags).
CREATE DATABASE [FuelKnowledgeBase];
GO
USE [FuelKnowledgeBase];
CREATE USER [torlafen] FOR LOGIN [torlafen];
ALTER ROLE [db_owner] ADD MEMBER [torlafen];
GO
USE [FuelKnowledgeBase];
CREATE TABLE [dbo].[TradeMark] ([idMark] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NCHAR(50) NOT NULL);
CREATE TABLE [dbo].[VehicleModels] ([idModel] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [idMark] INT NOT NULL, [name] NCHAR(50) NOT NULL);
CREATE TABLE [dbo].[VehicleTypes] ([idVehicleType] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NCHAR(50) NOT NULL);
CREATE TABLE [dbo].[AlgParams] (
    [idAlgParam] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [clientID] NCHAR(50) NOT NULL,
    [vehicleName] NCHAR(50) NOT NULL,
    [idMeasureObject] INT NOT NULL,
    [idMark] INT NULL,
    [idModel] INT NULL,
    [prodYear] INT NULL,
    [deviceType] INT NOT NULL,
    [sensorType] INT NOT NULL,
    [interval] INT NOT NULL,
    [capacity] INT NOT NULL,
    [compound] BIT NOT NULL DEFAULT (0),
    [params] NVARCHAR(MAX) NOT NULL,
    [description] NVARCHAR(512) NULL,
    [saveTime] DATETIME NULL
);
CREATE TABLE [dbo].[VehicleTags] ([idAlgParam] INT NOT NULL, [idVehicleType] INT NOT NULL, PRIMARY KEY ([idAlgParam], [idVehicleType]));
GO
USE [FuelKnowledgeBase];
GO
CREATE PROCEDURE [dbo].[addTradeMark] @name NCHAR(50)
AS
BEGIN
    INSERT INTO [dbo].[TradeMark] ([name]) VALUES (@name);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
USE [FuelKnowledgeBase];
GO
CREATE PROCEDURE [dbo].[addVehicleModel] @idMark INT, @name NCHAR(50)
AS
BEGIN
    INSERT INTO [dbo].[VehicleModels] ([idMark], [name]) VALUES (@idMark, @name);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
USE [FuelKnowledgeBase];
GO
CREATE PROCEDURE [dbo].[addVehicleTag] @idAlgParam INT, @idVehicleType INT
AS
BEGIN
    INSERT INTO [dbo].[VehicleTags] ([idAlgParam], [idVehicleType]) VALUES (@idAlgParam, @idVehicleType);
END
GO
