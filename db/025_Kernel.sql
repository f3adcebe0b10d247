-- Part 025 (kernel): database version, configuration, owners, users and their login journal,
-- the Logs table the caches refresh from, and the tables SpecCacheMngr's caches read.
-- Runs in the product database (Torlafen_Main), after 000_Databases.sql.
CREATE TABLE [dbo].[DatabaseVersion] (
    [idVersion] INT NOT NULL PRIMARY KEY,
    [installDate] DATETIME NOT NULL DEFAULT (GETDATE())
);
GO
INSERT INTO [dbo].[DatabaseVersion] ([idVersion]) VALUES (179);
GO
CREATE TABLE [dbo].[GlobalConfig] (
    [idGlobalConfig] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idConfigType] INT NOT NULL,
    [idOwner] INT NULL,
    [config] XML NULL
);
GO
CREATE PROCEDURE [dbo].[addGlobalConfig] @idConfigType INT, @idOwner INT, @config XML
AS
BEGIN
    INSERT INTO [dbo].[GlobalConfig] ([idConfigType], [idOwner], [config]) VALUES (@idConfigType, @idOwner, @config);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modGlobalConfig] @idGlobalConfig INT, @idConfigType INT, @idOwner INT, @config XML
AS
BEGIN
    UPDATE [dbo].[GlobalConfig] SET [idConfigType] = @idConfigType, [idOwner] = @idOwner, [config] = @config
     WHERE [idGlobalConfig] = @idGlobalConfig;
END
GO
-- Cache change journal: operation 1 insert, 2 modify, 3 delete; idTable is the cache's id.
CREATE TABLE [dbo].[Logs] (
    [idLog] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idTable] INT NOT NULL,
    [idRec] INT NOT NULL,
    [operation] SMALLINT NOT NULL,
    [date] DATETIME NOT NULL DEFAULT (GETDATE()),
    [idDbUser] INT NULL,
    [currUser] NVARCHAR(50) NULL
);
GO
CREATE TABLE [dbo].[Countries] (
    [idCountry] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] NVARCHAR(50) NOT NULL,
    [engName] NVARCHAR(50) NOT NULL,
    [code] NVARCHAR(3) NOT NULL
);
GO
CREATE TABLE [dbo].[Regions] (
    [idState] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] NVARCHAR(50) NOT NULL,
    [idCountry] INT NOT NULL
);
GO
CREATE TABLE [dbo].[Owners] (
    [idOwner] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] NVARCHAR(150) NOT NULL,
    [idOwnerParent] INT NULL,
    [archived] TINYINT NULL,
    [OwnerType] SMALLINT NULL
);
GO
CREATE TABLE [dbo].[OwnerStamp] (
    [idOwner] INT NOT NULL PRIMARY KEY,
    [nameL1] NVARCHAR(150) NULL,
    [nameL2] NVARCHAR(150) NULL,
    [city] NVARCHAR(50) NULL,
    [idCountry] INT NULL,
    [idArea] INT NULL,
    [nip] NVARCHAR(20) NULL, [regon] NVARCHAR(20) NULL, [idState] INT NULL, [postCode] NVARCHAR(10) NULL, [post] NVARCHAR(50) NULL,
    [streetAddr] NVARCHAR(100) NULL, [phone] NVARCHAR(30) NULL, [fax] NVARCHAR(30) NULL, [email] NVARCHAR(150) NULL, [url] NVARCHAR(150) NULL,
    [registerInfo] XML NULL, [idExternalSys] INT NULL, [idMPK] INT NULL
);
GO
CREATE TABLE [dbo].[OwnersLogo] (
    [idOwner] INT NOT NULL PRIMARY KEY,
    [hdrLine1] NVARCHAR(150) NULL,
    [hdrLine2] NVARCHAR(150) NULL,
    [hdrLine3] NVARCHAR(150) NULL,
    [logo] VARBINARY(MAX) NULL,
    [hdrAlign] INT NOT NULL DEFAULT (0)
);
GO
-- The owner and its ancestors (lvl 0 is the owner itself).
CREATE FUNCTION [dbo].[parentOwners] (@idOwner INT)
RETURNS TABLE
AS
RETURN
    WITH p ([idOwner], [idOwnerParent], [lvl]) AS (
        SELECT [idOwner], [idOwnerParent], 0 FROM [dbo].[Owners] WHERE [idOwner] = @idOwner
        UNION ALL
        SELECT o.[idOwner], o.[idOwnerParent], p.[lvl] + 1 FROM [dbo].[Owners] o JOIN p ON o.[idOwner] = p.[idOwnerParent]
    )
    SELECT [idOwner], [lvl] FROM p;
GO
-- The owner and every owner below it.
CREATE FUNCTION [dbo].[subOwners] (@idOwner INT)
RETURNS TABLE
AS
RETURN
    WITH s ([idOwner], [lvl]) AS (
        SELECT [idOwner], 0 FROM [dbo].[Owners] WHERE [idOwner] = @idOwner
        UNION ALL
        SELECT o.[idOwner], s.[lvl] + 1 FROM [dbo].[Owners] o JOIN s ON o.[idOwnerParent] = s.[idOwner]
    )
    SELECT [idOwner], [lvl] FROM s;
GO
CREATE TABLE [dbo].[Appointments] (
    [idAppointment] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] NVARCHAR(50) NOT NULL
);
GO
CREATE TABLE [dbo].[Persons] (
    [idUser] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] NVARCHAR(50) NULL,
    [lastName] NVARCHAR(50) NULL,
    [acronym] NVARCHAR(10) NULL,
    [idCard] NVARCHAR(30) NULL,
    [email] NVARCHAR(150) NULL,
    [pesel] NVARCHAR(20) NULL,
    [cellPhone] NVARCHAR(30) NULL,
    [idCountry] INT NULL,
    [dateOfBirth] DATETIME NULL,
    [idState] INT NULL, [city] NVARCHAR(50) NULL, [postCode] NVARCHAR(10) NULL, [post] NVARCHAR(50) NULL, [streetAddr] NVARCHAR(100) NULL,
    [phone] NVARCHAR(30) NULL, [driverLic] NVARCHAR(30) NULL, [photo] VARBINARY(MAX) NULL
);
GO
CREATE TABLE [dbo].[WorkersNew] (
    [idUser] INT NOT NULL PRIMARY KEY,
    [archived] TINYINT NULL,
    [idAppointment] INT NOT NULL,
    [globalId] NVARCHAR(50) NULL,
    [idOwner] INT NOT NULL,
    [PrivRoutesPermission] BIT NULL,
    [IdMPK] INT NULL
);
GO
CREATE TABLE [dbo].[WorkersRFID] (
    [idWorker] INT NOT NULL,
    [rfid] BIGINT NOT NULL,
    [rfidText] NVARCHAR(50) NOT NULL,
    [idRFIDType] INT NOT NULL,
    [applyDate] DATETIME NOT NULL,
    [expireDate] DATETIME NULL,
    [idCountry] INT NULL,
    PRIMARY KEY ([idWorker], [rfid])
);
GO
-- The older Workers table: a worker's card number (rfid) is one of its identifiers.
CREATE VIEW [dbo].[Workers] AS SELECT w.[idUser], w.[archived], w.[idAppointment], w.[globalId], w.[idOwner],
    CAST((SELECT MIN(r.[rfid]) FROM [dbo].[WorkersRFID] r WHERE r.[idWorker] = w.[idUser]) AS BIGINT) AS [rfid] FROM [dbo].[WorkersNew] w;
GO
-- Application users; login is the SQL login the client signs in with.
CREATE TABLE [dbo].[Users] (
    [idDbUser] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idUser] INT NULL,
    [userName] NVARCHAR(50) NOT NULL,
    [login] NVARCHAR(50) NOT NULL UNIQUE,
    [rightLevel] SMALLINT NOT NULL,
    [grants] INT NULL
);
GO
CREATE TABLE [dbo].[RelUserOwner] (
    [idDbUser] INT NOT NULL,
    [idOwner] INT NOT NULL,
    PRIMARY KEY ([idDbUser], [idOwner])
);
GO
CREATE TABLE [dbo].[RelUserForm] (
    [idDbUser] INT NOT NULL,
    [idForm] INT NOT NULL,
    [symbol] NVARCHAR(50) NULL,
    [rights] TINYINT NULL,
    PRIMARY KEY ([idDbUser], [idForm])
);
GO
-- The owners a user reaches: direct 1 for RelUserOwner's, 0 for those below them.
CREATE FUNCTION [dbo].[OwnersList] (@idDbUser INT)
RETURNS TABLE
AS
RETURN
    WITH s ([idOwner], [direct]) AS (
        SELECT [idOwner], 1 FROM [dbo].[RelUserOwner] WHERE [idDbUser] = @idDbUser
        UNION ALL
        SELECT o.[idOwner], 0 FROM [dbo].[Owners] o JOIN s ON o.[idOwnerParent] = s.[idOwner]
    )
    SELECT [idOwner], MAX([direct]) AS [direct] FROM s GROUP BY [idOwner];
GO
-- Login journal written by UserInfo.SaveUserLog through userLoginLog / userLogoutLog.
CREATE TABLE [dbo].[UsersLoginLog] (
    [idUserLog] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idUser] INT NOT NULL,
    [loginTime] DATETIME NOT NULL DEFAULT (GETDATE()),
    [logoutTime] DATETIME NULL,
    [platform] NCHAR(30) NULL,
    [servisPack] NCHAR(50) NULL,
    [systemVersion] NCHAR(50) NULL,
    [systemVersionMajor] INT NULL,
    [systemVersionMinor] INT NULL,
    [machineName] NCHAR(50) NULL,
    [userNameWin] NCHAR(50) NULL,
    [processorCount] INT NULL,
    [langRuntimeVersion] NCHAR(50) NULL,
    [bradeZaVersion] NCHAR(50) NULL,
    [bradeZaVersionMajor] INT NULL,
    [bradeZaVersionMinor] INT NULL,
    [bradeZaVersionBuild] INT NULL,
    [bradeZaVersionRevision] INT NULL,
    [screensCount] INT NULL,
    [mainScreenResWidth] INT NULL,
    [mainScreenResHeight] INT NULL
);
GO
CREATE PROCEDURE [dbo].[userLoginLog]
    @platform NCHAR(30), @servisPack NCHAR(50), @systemVersion NCHAR(50), @systemVersionMajor INT,
    @systemVersionMinor INT, @machineName NCHAR(50), @userNameWin NCHAR(50), @processorCount INT,
    @langRuntimeVersion NCHAR(50), @bradeZaVersion NCHAR(50), @bradeZaVersionMajor INT,
    @bradeZaVersionMinor INT, @bradeZaVersionBuild INT, @bradeZaVersionRevision INT,
    @screensCount INT, @mainScreenResWidth INT, @mainScreenResHeight INT, @idUser INT
AS
BEGIN
    INSERT INTO [dbo].[UsersLoginLog] ([idUser], [platform], [servisPack], [systemVersion], [systemVersionMajor],
        [systemVersionMinor], [machineName], [userNameWin], [processorCount], [langRuntimeVersion], [bradeZaVersion],
        [bradeZaVersionMajor], [bradeZaVersionMinor], [bradeZaVersionBuild], [bradeZaVersionRevision], [screensCount],
        [mainScreenResWidth], [mainScreenResHeight])
    VALUES (@idUser, @platform, @servisPack, @systemVersion, @systemVersionMajor,
        @systemVersionMinor, @machineName, @userNameWin, @processorCount, @langRuntimeVersion, @bradeZaVersion,
        @bradeZaVersionMajor, @bradeZaVersionMinor, @bradeZaVersionBuild, @bradeZaVersionRevision, @screensCount,
        @mainScreenResWidth, @mainScreenResHeight);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[userLogoutLog] @idUserLog INT, @idUser INT
AS
BEGIN
    UPDATE [dbo].[UsersLoginLog] SET [logoutTime] = GETDATE() WHERE [idUserLog] = @idUserLog AND [idUser] = @idUser;
END
GO
-- Table column widths, visibility and order (TableColumnSettings); a NULL user's rows are shared.
CREATE TABLE [dbo].[UserColumnSettings] ([idDbUser] INT NULL, [idTable] BIGINT NOT NULL, [idColumn] INT NOT NULL, [width] INT NOT NULL, [visible] BIT NOT NULL, [colOrder] INT NULL);
GO
CREATE PROCEDURE [dbo].[addColumnSettings] @idDbUser INT, @idTable BIGINT, @idColumn INT, @width INT, @visible BIT, @colOrder INT
AS
BEGIN
    INSERT INTO [dbo].[UserColumnSettings] ([idDbUser], [idTable], [idColumn], [width], [visible], [colOrder]) VALUES (@idDbUser, @idTable, @idColumn, @width, @visible, @colOrder);
END
GO
CREATE PROCEDURE [dbo].[modColumnSettings] @idDbUser INT, @idTable BIGINT, @idColumn INT, @width INT, @visible BIT, @colOrder INT
AS
BEGIN
    UPDATE [dbo].[UserColumnSettings] SET [width] = @width, [visible] = @visible, [colOrder] = @colOrder
     WHERE ([idDbUser] = @idDbUser OR ([idDbUser] IS NULL AND @idDbUser IS NULL)) AND [idTable] = @idTable AND [idColumn] = @idColumn;
END
GO
-- A user's confirmation of a vehicle's crash alarm (BaseUserWrite.ConfirmCrashAlarm, BaseUsersRead.CrashAlarmConfirmed).
CREATE TABLE [dbo].[CrashalarmConfirms] ([idMeasureObject] INT NOT NULL, [idUser] INT NOT NULL, [timeStart] DATETIME NOT NULL, [confirmTime] DATETIME NOT NULL DEFAULT (GETDATE()));
GO
CREATE PROCEDURE [dbo].[addCrashAlarmConfirm] @idMeasureObject INT, @idUser INT, @timeStart DATETIME
AS
BEGIN
    INSERT INTO [dbo].[CrashalarmConfirms] ([idMeasureObject], [idUser], [timeStart]) VALUES (@idMeasureObject, @idUser, @timeStart);
END
GO
-- Reference data read by SpecCacheMngr's caches.
CREATE TABLE [dbo].[TradeMark] ([idMark] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[VehicleTypes] ([idVehicleType] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[VehicleModels] ([idModel] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [idMark] INT NOT NULL);
CREATE TABLE [dbo].[SensorTypes] ([idSensorType] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [globalID] INT NOT NULL, [isCompoundSensor] BIT NOT NULL DEFAULT (0), [unit] NVARCHAR(15) NULL);
CREATE TABLE [dbo].[ParamUnits] ([idJM] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [symbol] NVARCHAR(15) NOT NULL);
CREATE TABLE [dbo].[ParamSubtypes] ([idParamSubtype] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[AggregationValues] ([idAggregateValue] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [isUserDefined] BIT NOT NULL DEFAULT (0));
-- The predefined aggregation values (Torlafen.DataTypes.AggregateValues).
INSERT INTO [dbo].[AggregationValues] ([name], [isUserDefined]) VALUES (N'Moving vehicle', 0), (N'Vehicle work', 0), (N'Effective work', 0), (N'In area', 0), (N'Last value', 0);
CREATE TABLE [dbo].[FMSyncCounter] ([idSyncCounter] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [idMeasureObject] INT NOT NULL, [readTime] DATETIME NOT NULL, [counterF] FLOAT NOT NULL, [writeTime] DATETIME NOT NULL DEFAULT (GETDATE()), [idUser] INT NULL, [idSyncType] INT NOT NULL, [idCounterType] INT NOT NULL);
CREATE TABLE [dbo].[ExpenseTags] ([idExpenseTag] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[FMEquipment] ([idEquipment] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[RFIDTypes] ([idRFIDType] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[TaskTypes] ([idTaskType] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [remindBefore] INT NULL, [period] BIGINT NULL);
CREATE TABLE [dbo].[MObjectTaskEvents] ([idTaskEvent] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [idTaskType] INT NOT NULL, [idUser] INT NULL, [idMeasureObject] INT NULL, [expireTime] DATETIME NOT NULL, [state] TINYINT NOT NULL DEFAULT (0), [startTime] DATETIME NULL, [stopTime] DATETIME NULL, [info] NVARCHAR(MAX) NULL, [msgType] TINYINT NULL);
CREATE TABLE [dbo].[AlarmTypes] ([idAlarmType] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [typeGroup] TINYINT NOT NULL, [symbol] NVARCHAR(15) NULL, [params] XML NULL);
CREATE TABLE [dbo].[TachoCompanyCards] ([idCompanyCard] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [serialNumber] NVARCHAR(30) NOT NULL);
CREATE TABLE [dbo].[DictVehicleOwner] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[DictVehicleGroup] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[DictVehicleSubType] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [idVehicleType] INT NOT NULL);
CREATE TABLE [dbo].[DictVehicleSubSubType] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [idVehicleSubType] INT NOT NULL);
CREATE TABLE [dbo].[DictCarBody] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[DictDriveType] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[DictEuroNorm] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[DictRentFrom] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[DictRentTo] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[DictMPK] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[DictRouteTarget] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[DictAditionalDevices] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[DictFKAccount] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[DictEnvironmentalProtection] ([id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
GO
-- Vehicles and other measured objects, their parameters, devices and sensors.
CREATE TABLE [dbo].[MeasureObjects] (
    [idMeasureObject] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] NVARCHAR(50) NOT NULL,
    [type] INT NOT NULL,
    [archived] TINYINT NULL,
    [idOwner] INT NOT NULL,
    [refName] NVARCHAR(50) NULL,
    [fuelCard] NVARCHAR(30) NULL,
    [registrationNr] NVARCHAR(20) NULL,
    [idCarer] INT NULL,
    [idDriver] INT NULL,
    [eppStart] DATETIME NULL,
    [eppStop] DATETIME NULL,
    [VehicleGPS] BIT NULL
);
GO
CREATE VIEW [dbo].[ViewMObjects] AS
SELECT [idMeasureObject], [name], [type], [archived], [idOwner], [refName], [fuelCard], [registrationNr],
       [idCarer], [idDriver], [eppStart], [eppStop], [VehicleGPS]
  FROM [dbo].[MeasureObjects];
GO
CREATE TABLE [dbo].[MOVehicles] (
    [idMeasureObject] INT NOT NULL PRIMARY KEY,
    [vin] NVARCHAR(20) NULL,
    [idCountry] INT NULL,
    [IdDistanceMeasureType] INT NULL,
    [idFuel] SMALLINT NULL,
    [globalID] NVARCHAR(50) NOT NULL DEFAULT (N''),
    [idMark] INT NULL,
    [idModel] INT NULL,
    [prodYear] SMALLINT NULL,
    [registrationCard] NVARCHAR(50) NULL,
    [registrationNr] NVARCHAR(50) NULL,
    [info] NVARCHAR(1024) NULL,
    [fuelTank] TINYINT NULL,
    [fuelCalc] TINYINT NULL,
    [refuelCalcID] TINYINT NULL,
    [combustion] FLOAT NULL,
    [engineNr] NVARCHAR(50) NULL,
    [fuelCard] NVARCHAR(50) NULL,
    [warrantyCard] NVARCHAR(50) NULL,
    [maxSpeed] SMALLINT NULL,
    [idleEngSpeed] INT NULL,
    [maxEngSpeed] INT NULL,
    [idUser] INT NULL,
    [eppStart] DATETIME NULL,
    [eppStop] DATETIME NULL,
    [engCapacity] INT NULL,
    [insuranceNr] NVARCHAR(50) NULL,
    -- the vehicle card's columns (016 BaseVehicleEx: addVehicleNew, modVehicleNew and its list)
    [VehicleStatus] BIT NULL, [VehicleStatusDesc] NVARCHAR(50) NULL, [SideNo] NVARCHAR(50) NULL, [IdCarOwner] INT NULL,
    [IdVehicleGroup] INT NULL, [IdVehicleType] INT NULL, [IdVehicleSubType] INT NULL, [IdVehicleSubSubType] INT NULL,
    [IdCarBody] INT NULL, [FirsRegistryDate] DATETIME NULL, [EnginePower] INT NULL, [DMC] INT NULL,
    [Capacity] INT NULL, [IdDriveType] INT NULL, [Fuel1Capacity] INT NULL, [Fuel1Name] NVARCHAR(50) NULL,
    [Fuel2Capacity] INT NULL, [Fuel2Name] NVARCHAR(50) NULL, [BuyDate] DATETIME NULL, [SellDate] DATETIME NULL,
    [CRUNumber] NVARCHAR(50) NULL, [WarrantyDate] DATETIME NULL, [WarrantyDistance] INT NULL, [SeatsNo] INT NULL,
    [SATNumber] NVARCHAR(50) NULL, [ControlingNumber] NVARCHAR(50) NULL, [IdMPK] INT NULL, [OwnTransport] BIT NULL,
    [OwnTransportNumber] NVARCHAR(50) NULL, [PrivilegedCar] BIT NULL, [KeyCar] BIT NULL, [IdEuroNorm] INT NULL,
    [PrivateUse] BIT NULL, [IdRentFrom] INT NULL, [IdRentTo] INT NULL, [VehicleGPS] BIT NULL,
    [GPSInstallationDate] DATETIME NULL, [IdFuelMeasureType] INT NULL, [IdFuelUsageMeasureType] INT NULL, [UDTNumber] NVARCHAR(50) NULL,
    [IdRoadCardType] INT NULL, [BusinessCardNumber] NVARCHAR(50) NULL, [IdFKAccount] INT NULL, [IdEnvironmentalProtection] INT NULL,
    [IdVATType] INT NULL, [VATFromOdometer] INT NULL, [VATToOdometer] INT NULL, [IdArea] INT NULL,
    [ViaTOLL] BIT NULL, [FuelPrecision] FLOAT NULL, [HaveTacho] BIT NULL, [LeasingDateStart] DATETIME NULL,
    [LeasingPeriod] INT NULL, [LeasingDistanceLimit] INT NULL, [LeasingPaymentPer1km] INT NULL, [LeasingBackPaymentPer1km] INT NULL,
    [BusinessNumber] NVARCHAR(50) NULL, [DevicePin] NVARCHAR(50) NULL, [EngineRebuilt] BIT NULL, [VATFromDate] DATETIME NULL,
    [VATToDate] DATETIME NULL
);
CREATE TABLE [dbo].[Parameters] (
    [idParameter] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] NVARCHAR(50) NOT NULL,
    [idParamType] INT NOT NULL,
    [idMeasureObject] INT NOT NULL,
    [idJm] INT NULL,
    [idSensor] INT NULL,
    [Archived] TINYINT NULL,
    [idParamSubtype] INT NULL
);
CREATE TABLE [dbo].[Device] (
    [idDevice] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [serialNr] NVARCHAR(30) NOT NULL UNIQUE,
    [globalTypeId] INT NOT NULL,
    [subtype] TINYINT NOT NULL DEFAULT (0),
    [archived] TINYINT NULL,
    [isActive] BIT NOT NULL DEFAULT (1),
    [isActivePhone] BIT NOT NULL DEFAULT (0),
    [phone] NVARCHAR(30) NULL
);
CREATE TABLE [dbo].[DeviceInformation] ([id] INT NOT NULL PRIMARY KEY, [networkType] NVARCHAR(30) NULL);
CREATE TABLE [dbo].[SensorDeviceR] ([idSensor] INT NOT NULL PRIMARY KEY, [idDevice] INT NOT NULL, [connInfo] XML NOT NULL);
CREATE TABLE [dbo].[EventConditions] (
    [idEventCondition] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idAggregateValue] INT NOT NULL,
    [idParameter] INT NOT NULL,
    [offFlag] BIT NULL,
    [idSign] TINYINT NULL,
    [start] DATETIME NULL,
    [stop] DATETIME NULL,
    [value] DECIMAL(18, 4) NULL
);
CREATE TABLE [dbo].[FuelAgregation] (
    [idFuelAgregation] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idParameter] INT NOT NULL,
    [idAgregationType] TINYINT NOT NULL,
    [params] XML NULL,
    [start] DATETIME NOT NULL,
    [stop] DATETIME NULL,
    [offFlag] BIT NOT NULL DEFAULT (0),
    [idAggregationValue] INT NULL
);
CREATE TABLE [dbo].[Trailers] (
    [idTrailer] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] NVARCHAR(50) NOT NULL,
    [idOwner] INT NOT NULL,
    [rfid] BIGINT NULL,
    [archived] BIT NULL
);
CREATE TABLE [dbo].[FMPropertyDoc] (
    [idPropertyDoc] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [dateCreate] DATETIME NOT NULL,
    [docNr] INT NULL,
    [docNrTxt] NVARCHAR(50) NOT NULL,
    [place] NVARCHAR(50) NOT NULL,
    [date] DATETIME NOT NULL,
    [docType] SMALLINT NOT NULL,
    [idSupervisor] INT NOT NULL,
    [idWorker] INT NOT NULL,
    [idMeasureObject] INT NOT NULL,
    [prevPropertyDoc] INT NULL,
    [meter] REAL NULL,
    [dateModif] DATETIME NULL,
    [info] NVARCHAR(1024) NULL,
    [fuelLevel] REAL NULL,
    [idMpk] INT NULL
);
GO
-- Areas, calendars and schedules.
CREATE TABLE [dbo].[Areas] (
    [idArea] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [name] NVARCHAR(50) NOT NULL,
    [idAreaType] SMALLINT NOT NULL,
    [tolerance] FLOAT NOT NULL,
    [info] NVARCHAR(512) NULL,
    [archived] TINYINT NULL,
    [color] INT NULL
);
CREATE TABLE [dbo].[AreaPoints] ([idArea] INT NOT NULL, [idPoint] INT NOT NULL, [lon] FLOAT NOT NULL, [lat] FLOAT NOT NULL, PRIMARY KEY ([idArea], [idPoint]));
CREATE TABLE [dbo].[AreaTags] ([idAreaTag] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [color] INT NULL);
CREATE TABLE [dbo].[RelTagsAreas] ([idArea] INT NOT NULL, [idAreaTag] INT NOT NULL, PRIMARY KEY ([idArea], [idAreaTag]));
CREATE TABLE [dbo].[DayCalendar] (
    [idDayCalendar] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idOwner] INT NULL,
    [day] DATETIME NOT NULL,
    [name] NVARCHAR(50) NOT NULL,
    [isWorkDay] BIT NOT NULL,
    [idMeasureObject] INT NULL
);
CREATE TABLE [dbo].[ScheduleTasks] ([idScheduleTask] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [taskType] SMALLINT NOT NULL, [orderNumber] INT NULL);
CREATE TABLE [dbo].[ScheduleGroups] ([idScheduleGroup] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [scheduleType] SMALLINT NOT NULL);
CREATE TABLE [dbo].[ScheduleData] (
    [idSchedule] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idScheduleGroup] INT NOT NULL,
    [startHour] DATETIME NOT NULL,
    [stopHour] DATETIME NOT NULL,
    [startDate] DATETIME NOT NULL,
    [stopDate] DATETIME NULL,
    [breakTime] INT NULL,
    [recurrence] INT NULL,
    [idScheduleTask] INT NULL,
    [dayOfWeek] TINYINT NULL
);
CREATE TABLE [dbo].[RelEntityScheduleData] ([idSchedule] INT NOT NULL, [idScheduleEntity] INT NOT NULL, [entityType] SMALLINT NOT NULL, PRIMARY KEY ([idSchedule], [idScheduleEntity], [entityType]));
GO
-- Seed: one owner, one appointment, one person and the application user of the SQL login.
INSERT INTO [dbo].[Countries] ([name], [engName], [code]) VALUES (N'Polska', N'Poland', N'PL');
INSERT INTO [dbo].[Owners] ([name], [idOwnerParent], [archived]) VALUES (N'Torlafen', NULL, 0);
INSERT INTO [dbo].[Appointments] ([name]) VALUES (N'Administrator');
INSERT INTO [dbo].[Persons] ([name], [lastName], [acronym], [idCountry]) VALUES (N'Admin', N'Torlafen', N'AT', 1);
INSERT INTO [dbo].[WorkersNew] ([idUser], [archived], [idAppointment], [globalId], [idOwner]) VALUES (1, 0, 1, NULL, 1);
INSERT INTO [dbo].[Users] ([idUser], [userName], [login], [rightLevel], [grants]) VALUES (1, N'Admin Torlafen', N'torlafen', 7, NULL);
INSERT INTO [dbo].[RelUserOwner] ([idDbUser], [idOwner]) VALUES (1, 1);
GO
-- The table type of the id lists the code sends as table-valued parameters (TypeName dbo.IdsType).
CREATE TYPE [dbo].[IdsType] AS TABLE ([ObjectID] INT NOT NULL);
GO
