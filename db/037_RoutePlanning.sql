-- Part 037 (route planning): contractors and their areas, delivery documents (orders), planned
-- routes with their schedules and points, and the executions the application server records
-- against them (RoutePlannerExecutions/RoutePlannerItinerary, written by part 004's route
-- aggregation). Areas are the kernel's (db/025_Kernel.sql).
-- Id lists (@orderList, @OrderList) come as "(1,2,3)" (spaces allowed) and are matched id by id.
-- Send states (Torlafen.DataTypes.DeliveryDocSendStates): 1 new, 2 waiting, 3 scheduled,
-- 4 delivered, 5 cancelled, 6 transformed.
CREATE TABLE [dbo].[Contractors] (
    [idContractor] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idClientForeignDB] BIGINT NULL,
    [nameP1] NVARCHAR(60) NULL,
    [nameP2] NVARCHAR(256) NULL,
    [nip] NVARCHAR(20) NULL,
    [regon] NVARCHAR(20) NULL,
    [city] NVARCHAR(40) NULL,
    [postCode] NVARCHAR(10) NULL,
    [streetAddr] NVARCHAR(100) NULL,
    [streetNumber] NVARCHAR(10) NULL,
    [localNumber] NVARCHAR(10) NULL,
    [idCountry] INT NULL,
    [idState] INT NULL,
    [phone] NVARCHAR(30) NULL,
    [info] NVARCHAR(MAX) NULL
);
GO
-- A contractor's areas; idContrAreaType 1 is the address area, 99 an area chosen as a destination.
CREATE TABLE [dbo].[RelContractors] (
    [idContractor] INT NOT NULL,
    [idArea] INT NOT NULL,
    [idContrAreaType] INT NOT NULL,
    PRIMARY KEY ([idContractor], [idArea])
);
GO
CREATE TABLE [dbo].[DeliveryDocuments] (
    [idDeliveryDocument] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idDocumentForeignDB] BIGINT NULL,
    [idContractor] INT NOT NULL,
    [date] DATETIME NULL,
    [idGlobalType] INT NULL,
    [number] NVARCHAR(60) NULL,
    [value] DECIMAL(15, 2) NULL,
    [boxesCnt] INT NULL,
    [sendDate] DATETIME NULL,
    [idSendState] INT NULL,
    [idRoutePlannerPoint] INT NULL,
    [destination] NVARCHAR(MAX) NULL,
    [idArea] INT NULL,
    [annotation] NVARCHAR(MAX) NULL,
    [wzl] NVARCHAR(60) NULL,
    [idOrderType] INT NULL
);
GO
CREATE TABLE [dbo].[RoutePlanners] (
    [idRoutePlanner] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [archive] BIT NOT NULL DEFAULT (0),
    [name] NVARCHAR(50) NULL,
    [optimalLen] REAL NULL,
    [optimalTime] INT NULL,
    [exportState] TINYINT NOT NULL DEFAULT (1)
);
GO
CREATE TABLE [dbo].[RoutePlannersSchedule] (
    [idRoutePlannersSchedule] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idRoutePlanner] INT NOT NULL,
    [idMO] INT NOT NULL,
    [startTime] DATETIME NULL,
    [stopTime] DATETIME NULL,
    [orderPts] BIT NULL,
    [defaultBreakTime] INT NULL
);
GO
-- startTime/stopTime/breakTime are seconds; segmentLen is the route length (km) up to the point.
CREATE TABLE [dbo].[RoutePlannerPoints] (
    [idRoutePlannerPoint] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idRoutePlanner] INT NOT NULL,
    [pointOrder] INT NOT NULL,
    [idArea] INT NULL,
    [startTime] INT NULL,
    [stopTime] INT NULL,
    [breakTime] INT NULL,
    [idVisitCondition] INT NULL,
    [segmentLen] REAL NULL,
    [segmentTime] INT NULL,
    [info] XML NULL,
    [skip] BIT NULL
);
GO
CREATE TABLE [dbo].[RelRPPointsDocuments] (
    [idRoutePlannerPoint] INT NOT NULL,
    [idDeliveryDocument] INT NOT NULL,
    PRIMARY KEY ([idRoutePlannerPoint], [idDeliveryDocument])
);
GO
CREATE TABLE [dbo].[RoutePlannerExecutions] (
    [idRoutePlannerExecution] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idRoutePlannersSchedule] INT NOT NULL,
    [startTime] DATETIME NULL,
    [stopTime] DATETIME NULL,
    [stops] INT NULL,
    [stopsTime] INT NULL,
    [routeLen] REAL NULL,
    [ready] BIT NULL
);
GO
CREATE TABLE [dbo].[RoutePlannerItinerary] (
    [idRoutePlannerExecution] INT NOT NULL,
    [idRoutePlannerPoint] INT NOT NULL,
    [itineraryNo] INT NOT NULL,
    [arriveTime] DATETIME NULL,
    [departTime] DATETIME NULL,
    [stopTime] INT NULL,
    [visited] BIT NULL,
    PRIMARY KEY ([idRoutePlannerExecution], [idRoutePlannerPoint], [itineraryNo])
);
GO
-- Visits at a contractor recorded during a scheduled route (RSRP_PO).
CREATE TABLE [dbo].[ContractorEvents] (
    [idContractorEvent] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idContractor] INT NOT NULL,
    [idRoutePlannersSchedule] INT NULL,
    [idRoutePlannerPoint] INT NULL,
    [start] DATETIME NOT NULL,
    [stop] DATETIME NULL,
    [description] NVARCHAR(256) NULL
);
GO
-- Routes ------------------------------------------------------------------------------------
CREATE PROCEDURE [dbo].[addRoutePlanner] @archive BIT, @name NCHAR(50), @optimalLen REAL = NULL, @optimalTime INT = NULL
AS
BEGIN
    INSERT INTO [dbo].[RoutePlanners] ([archive], [name], [optimalLen], [optimalTime])
    VALUES (@archive, @name, @optimalLen, @optimalTime);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modRoutePlanner] @idRoutePlanner INT, @archive BIT, @name NCHAR(50)
AS
BEGIN
    UPDATE [dbo].[RoutePlanners] SET [archive] = @archive, [name] = @name WHERE [idRoutePlanner] = @idRoutePlanner;
END
GO
-- A route and its one schedule in one call.
CREATE PROCEDURE [dbo].[addRoutePlannersSchedule] @archive BIT, @name NCHAR(50), @idMO INT, @startTime DATETIME,
    @stopTime DATETIME, @orderPoints BIT, @defaultBreakTime INT, @idRoutePlanner INT OUTPUT
AS
BEGIN
    INSERT INTO [dbo].[RoutePlanners] ([archive], [name]) VALUES (@archive, @name);
    SET @idRoutePlanner = CAST(SCOPE_IDENTITY() AS INT);
    INSERT INTO [dbo].[RoutePlannersSchedule] ([idRoutePlanner], [idMO], [startTime], [stopTime], [orderPts], [defaultBreakTime])
    VALUES (@idRoutePlanner, @idMO, @startTime, @stopTime, @orderPoints, @defaultBreakTime);
END
GO
-- A schedule for an existing route (route import).
CREATE PROCEDURE [dbo].[addRoutePlannersSchedule2] @idRoutePlanner INT, @idMO INT, @startTime DATETIME, @stopTime DATETIME,
    @orderPoints BIT, @defaultBreakTime INT = NULL
AS
BEGIN
    INSERT INTO [dbo].[RoutePlannersSchedule] ([idRoutePlanner], [idMO], [startTime], [stopTime], [orderPts], [defaultBreakTime])
    VALUES (@idRoutePlanner, @idMO, @startTime, @stopTime, @orderPoints, @defaultBreakTime);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modRoutePlannersScheduleMars] @idRoutePlanner INT, @idRoutePlannerSchedule INT, @archive BIT, @name NCHAR(50),
    @idMO INT, @startTime DATETIME, @stopTime DATETIME, @orderPoints BIT, @defaultBreakTime INT
AS
BEGIN
    UPDATE [dbo].[RoutePlanners] SET [archive] = @archive, [name] = @name WHERE [idRoutePlanner] = @idRoutePlanner;
    UPDATE [dbo].[RoutePlannersSchedule] SET [idMO] = @idMO, [startTime] = @startTime, [stopTime] = @stopTime,
        [orderPts] = @orderPoints, [defaultBreakTime] = @defaultBreakTime
     WHERE [idRoutePlannersSchedule] = @idRoutePlannerSchedule;
END
GO
CREATE PROCEDURE [dbo].[setRoutePlannerExportState] @idRoutePlanner INT, @exportState TINYINT
AS
BEGIN
    UPDATE [dbo].[RoutePlanners] SET [exportState] = @exportState WHERE [idRoutePlanner] = @idRoutePlanner;
END
GO
-- Deletes a route with its schedules and points; its documents go back to waiting (2), unplanned.
CREATE PROCEDURE [dbo].[delRoutePlanners] @idRP INT
AS
BEGIN
    UPDATE [dbo].[DeliveryDocuments] SET [idRoutePlannerPoint] = NULL, [sendDate] = NULL, [idSendState] = 2
     WHERE [idRoutePlannerPoint] IN (SELECT [idRoutePlannerPoint] FROM [dbo].[RoutePlannerPoints] WHERE [idRoutePlanner] = @idRP);
    DELETE FROM [dbo].[RelRPPointsDocuments]
     WHERE [idRoutePlannerPoint] IN (SELECT [idRoutePlannerPoint] FROM [dbo].[RoutePlannerPoints] WHERE [idRoutePlanner] = @idRP);
    DELETE FROM [dbo].[RoutePlannerPoints] WHERE [idRoutePlanner] = @idRP;
    DELETE FROM [dbo].[RoutePlannersSchedule] WHERE [idRoutePlanner] = @idRP;
    DELETE FROM [dbo].[RoutePlanners] WHERE [idRoutePlanner] = @idRP;
END
GO
-- Points ------------------------------------------------------------------------------------
CREATE PROCEDURE [dbo].[addRoutePlannerPoint] @idRoutePlanner INT, @pointOrder INT, @idArea INT, @startTime INT, @stopTime INT,
    @breakTime INT, @idVisitCondition INT, @segmentLen REAL, @segmentTime INT, @idRoutePlannerPoint INT OUTPUT
AS
BEGIN
    INSERT INTO [dbo].[RoutePlannerPoints] ([idRoutePlanner], [pointOrder], [idArea], [startTime], [stopTime], [breakTime],
        [idVisitCondition], [segmentLen], [segmentTime])
    VALUES (@idRoutePlanner, @pointOrder, @idArea, @startTime, @stopTime, @breakTime, @idVisitCondition, @segmentLen, @segmentTime);
    SET @idRoutePlannerPoint = CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[addRoutePlannerPointEx] @idRoutePlanner INT, @pointOrder INT, @idArea INT, @startTime INT = NULL,
    @stopTime INT = NULL, @breakTime INT = NULL, @idVisitCondition INT = NULL, @segmentLen REAL = NULL, @segmentTime INT = NULL,
    @info XML = NULL, @skip BIT = NULL
AS
BEGIN
    INSERT INTO [dbo].[RoutePlannerPoints] ([idRoutePlanner], [pointOrder], [idArea], [startTime], [stopTime], [breakTime],
        [idVisitCondition], [segmentLen], [segmentTime], [info], [skip])
    VALUES (@idRoutePlanner, @pointOrder, @idArea, @startTime, @stopTime, @breakTime, @idVisitCondition, @segmentLen,
        @segmentTime, @info, @skip);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[delRoutePlannerPoints] @idRoutePlanner INT
AS
BEGIN
    DELETE FROM [dbo].[RelRPPointsDocuments]
     WHERE [idRoutePlannerPoint] IN (SELECT [idRoutePlannerPoint] FROM [dbo].[RoutePlannerPoints] WHERE [idRoutePlanner] = @idRoutePlanner);
    DELETE FROM [dbo].[RoutePlannerPoints] WHERE [idRoutePlanner] = @idRoutePlanner;
END
GO
-- Documents ---------------------------------------------------------------------------------
-- Sets the send state, send date and route point of every document in the list.
CREATE PROCEDURE [dbo].[modDDocsLstSend] @idSendState INT, @sendDate DATETIME, @idRPP INT, @orderList NVARCHAR(4000)
AS
BEGIN
    UPDATE [dbo].[DeliveryDocuments] SET [idSendState] = @idSendState, [sendDate] = @sendDate, [idRoutePlannerPoint] = @idRPP
     WHERE CHARINDEX(',' + CAST([idDeliveryDocument] AS NVARCHAR(12)) + ',',
                     ',' + REPLACE(REPLACE(REPLACE(@orderList, ' ', ''), '(', ''), ')', '') + ',') > 0;
END
GO
-- Sets only the send state of every document in the list.
CREATE PROCEDURE [dbo].[modDDocsLstSendState] @idSendState INT, @OrderList NVARCHAR(4000)
AS
BEGIN
    UPDATE [dbo].[DeliveryDocuments] SET [idSendState] = @idSendState
     WHERE CHARINDEX(',' + CAST([idDeliveryDocument] AS NVARCHAR(12)) + ',',
                     ',' + REPLACE(REPLACE(REPLACE(@OrderList, ' ', ''), '(', ''), ')', '') + ',') > 0;
END
GO
-- Sets the destination area of every document in the list.
CREATE PROCEDURE [dbo].[modDDocsLstArea] @idArea INT, @OrderList NVARCHAR(4000)
AS
BEGIN
    UPDATE [dbo].[DeliveryDocuments] SET [idArea] = @idArea
     WHERE CHARINDEX(',' + CAST([idDeliveryDocument] AS NVARCHAR(12)) + ',',
                     ',' + REPLACE(REPLACE(REPLACE(@OrderList, ' ', ''), '(', ''), ')', '') + ',') > 0;
END
GO
CREATE PROCEDURE [dbo].[modDDocAnnotation] @idDeliverydocument INT, @annotation NVARCHAR(MAX)
AS
BEGIN
    UPDATE [dbo].[DeliveryDocuments] SET [annotation] = @annotation WHERE [idDeliveryDocument] = @idDeliverydocument;
END
GO
-- Puts a document on a route point: linked to the point and scheduled (3) for the send date.
CREATE PROCEDURE [dbo].[sendDocument] @idRoutePlannerPoint INT, @idDeliveryDocument INT, @sendDate DATETIME
AS
BEGIN
    INSERT INTO [dbo].[RelRPPointsDocuments] ([idRoutePlannerPoint], [idDeliveryDocument]) VALUES (@idRoutePlannerPoint, @idDeliveryDocument);
    UPDATE [dbo].[DeliveryDocuments] SET [idRoutePlannerPoint] = @idRoutePlannerPoint, [sendDate] = @sendDate, [idSendState] = 3
     WHERE [idDeliveryDocument] = @idDeliveryDocument;
END
GO
-- Takes every document off the route's points: unlinked, unplanned and waiting (2) again.
CREATE PROCEDURE [dbo].[clearDocuments] @idRoutePlanner INT
AS
BEGIN
    UPDATE [dbo].[DeliveryDocuments] SET [idRoutePlannerPoint] = NULL, [sendDate] = NULL, [idSendState] = 2
     WHERE [idDeliveryDocument] IN (SELECT rel.[idDeliveryDocument] FROM [dbo].[RelRPPointsDocuments] rel
                                      JOIN [dbo].[RoutePlannerPoints] rpp ON rpp.[idRoutePlannerPoint] = rel.[idRoutePlannerPoint]
                                     WHERE rpp.[idRoutePlanner] = @idRoutePlanner);
    DELETE FROM [dbo].[RelRPPointsDocuments]
     WHERE [idRoutePlannerPoint] IN (SELECT [idRoutePlannerPoint] FROM [dbo].[RoutePlannerPoints] WHERE [idRoutePlanner] = @idRoutePlanner);
END
GO
CREATE PROCEDURE [dbo].[addDeliveryDocument] @idDocumentForeignDB BIGINT, @idContractor INT, @date DATETIME, @idGlobalType INT,
    @number NCHAR(60), @value DECIMAL(15, 2) = NULL, @boxesCnt INT = NULL, @destination NVARCHAR(MAX) = NULL, @idArea INT = NULL,
    @annotation NVARCHAR(MAX) = NULL, @wzl NCHAR(60) = NULL, @idOrderType INT = NULL, @idSendState INT = 1
AS
BEGIN
    INSERT INTO [dbo].[DeliveryDocuments] ([idDocumentForeignDB], [idContractor], [date], [idGlobalType], [number], [value],
        [boxesCnt], [destination], [idArea], [annotation], [wzl], [idOrderType], [idSendState])
    VALUES (@idDocumentForeignDB, @idContractor, @date, @idGlobalType, @number, @value, @boxesCnt, @destination, @idArea,
        @annotation, @wzl, @idOrderType, @idSendState);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modDeliveryDocumentFull] @idDeliveryDocument INT, @idDocumentForeignDB BIGINT, @idContractor INT,
    @date DATETIME, @idGlobalType INT, @number NCHAR(60), @value DECIMAL(15, 2), @boxesCnt INT, @idOrderType INT,
    @sendDate DATETIME, @idSendState INT, @idRoutePlannerPoint INT, @destination NVARCHAR(MAX), @idArea INT,
    @annotation NVARCHAR(MAX)
AS
BEGIN
    UPDATE [dbo].[DeliveryDocuments] SET [idDocumentForeignDB] = @idDocumentForeignDB, [idContractor] = @idContractor,
        [date] = @date, [idGlobalType] = @idGlobalType, [number] = @number, [value] = @value, [boxesCnt] = @boxesCnt,
        [idOrderType] = @idOrderType, [sendDate] = @sendDate, [idSendState] = @idSendState,
        [idRoutePlannerPoint] = @idRoutePlannerPoint, [destination] = @destination, [idArea] = @idArea, [annotation] = @annotation
     WHERE [idDeliveryDocument] = @idDeliveryDocument;
END
GO
-- Contractors -------------------------------------------------------------------------------
CREATE PROCEDURE [dbo].[addContractor] @idClientForeignDB BIGINT, @nameP1 NCHAR(60), @nameP2 NCHAR(256), @nip NCHAR(20) = NULL,
    @regon NCHAR(20) = NULL, @city NCHAR(40), @postCode NCHAR(10), @streetAddr NCHAR(100), @streetNumber NCHAR(10) = NULL,
    @localNumber NCHAR(10) = NULL, @phone NCHAR(30) = NULL, @idCountry INT = NULL, @idState INT = NULL, @info NVARCHAR(MAX) = NULL
AS
BEGIN
    INSERT INTO [dbo].[Contractors] ([idClientForeignDB], [nameP1], [nameP2], [nip], [regon], [city], [postCode], [streetAddr],
        [streetNumber], [localNumber], [phone], [idCountry], [idState], [info])
    VALUES (@idClientForeignDB, @nameP1, @nameP2, @nip, @regon, @city, @postCode, @streetAddr, @streetNumber, @localNumber,
        @phone, @idCountry, @idState, @info);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modContractor] @idContractor INT, @idClientForeignDB BIGINT, @nameP1 NCHAR(60), @nameP2 NCHAR(256),
    @nip NCHAR(20) = NULL, @regon NCHAR(20) = NULL, @city NCHAR(40), @postCode NCHAR(10), @streetAddr NCHAR(100),
    @streetNumber NCHAR(10) = NULL, @localNumber NCHAR(10) = NULL, @phone NCHAR(30) = NULL, @idCountry INT = NULL,
    @idState INT = NULL, @info NVARCHAR(MAX) = NULL
AS
BEGIN
    UPDATE [dbo].[Contractors] SET [idClientForeignDB] = @idClientForeignDB, [nameP1] = @nameP1, [nameP2] = @nameP2, [nip] = @nip,
        [regon] = @regon, [city] = @city, [postCode] = @postCode, [streetAddr] = @streetAddr, [streetNumber] = @streetNumber,
        [localNumber] = @localNumber, [phone] = @phone, [idCountry] = @idCountry, [idState] = @idState, [info] = @info
     WHERE [idContractor] = @idContractor;
END
GO
CREATE PROCEDURE [dbo].[addAreaContractorRel] @idContractor INT, @idArea INT, @idContrAreaType INT
AS
BEGIN
    INSERT INTO [dbo].[RelContractors] ([idContractor], [idArea], [idContrAreaType]) VALUES (@idContractor, @idArea, @idContrAreaType);
END
GO
