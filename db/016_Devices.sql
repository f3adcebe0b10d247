-- Part 016 (Devices module): the sensor columns the client reads beside the server's, memory-card
-- processing, and the procedures of the device and sensor cards. Device, SensorDeviceR and
-- Parameters stand in 025_Kernel.sql (run after this file; procedures bind their tables when run).
-- Cache journal (Logs.idTable): Device 18, sensors 150.
ALTER TABLE [dbo].[Sensors] ADD [placeName] NVARCHAR(50) NULL;
GO
ALTER TABLE [dbo].[Sensors] ADD [isActive] BIT NOT NULL DEFAULT (1);
GO
ALTER TABLE [dbo].[Sensors] ADD [archived] TINYINT NULL;
GO
-- Memory-card files uploaded to the server and the state of their processing (MMCProcessingStatus).
CREATE TABLE [dbo].[MMCProcessInfo] (
    [idMMCProcessInfo] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idDevice] INT NULL,
    [fileName] NVARCHAR(260) NOT NULL,
    [fileSize] BIGINT NOT NULL,
    [receivedTime] DATETIME NOT NULL DEFAULT (GETDATE()),
    [senderLogin] NVARCHAR(50) NOT NULL,
    [processingProgress] BIGINT NOT NULL DEFAULT (0),
    [badRecordCount] INT NOT NULL DEFAULT (0),
    [firstOmittedRecCount] INT NOT NULL DEFAULT (0),
    [lastSnapshotTime] DATETIME NOT NULL DEFAULT (GETDATE()),
    [status] SMALLINT NOT NULL DEFAULT (0)
);
GO
-- Each parameter of a vehicle with the sensor and the device it comes from.
CREATE VIEW [dbo].[ViewMObjectDevices] AS
SELECT d.[idDevice], d.[globalTypeId] AS [globalTypeID], d.[subtype], d.[serialNr], mo.[idMeasureObject],
       mo.[name] AS [MoName], mo.[registrationNr], p.[idParameter], p.[idParamType], p.[name] AS [ParamName],
       p.[idJm] AS [idJM], p.[Archived] AS [ParIsArchived], p.[idParamSubtype], s.[idSensor], s.[idSensorType],
       s.[placeName] AS [SensorName]
  FROM [dbo].[Device] d
  JOIN [dbo].[SensorDeviceR] sdr ON sdr.[idDevice] = d.[idDevice]
  JOIN [dbo].[Sensors] s ON s.[idSensor] = sdr.[idSensor]
  JOIN [dbo].[Parameters] p ON p.[idSensor] = s.[idSensor]
  JOIN [dbo].[MeasureObjects] mo ON mo.[idMeasureObject] = p.[idMeasureObject];
GO
-- Devices (BaseDevicesSave, BaseCfgTemplate). A serial number already stored is refused by the
-- unique key on Device.serialNr.
CREATE PROCEDURE [dbo].[addDevice] @deviceId INT OUTPUT, @serialNR NCHAR(30), @idDevGlobalType INT, @subtype TINYINT,
    @archived TINYINT, @isActive BIT
AS
BEGIN
    INSERT INTO [dbo].[Device] ([serialNr], [globalTypeId], [subtype], [archived], [isActive])
    VALUES (RTRIM(@serialNR), @idDevGlobalType, @subtype, @archived, @isActive);
    SET @deviceId = CAST(SCOPE_IDENTITY() AS INT);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (18, @deviceId, 1);
END
GO
CREATE PROCEDURE [dbo].[modDevice] @idDev INT, @isActivePhone BIT, @phone NVARCHAR(30)
AS
BEGIN
    UPDATE [dbo].[Device] SET [isActivePhone] = @isActivePhone, [phone] = @phone WHERE [idDevice] = @idDev;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (18, @idDev, 2);
END
GO
CREATE PROCEDURE [dbo].[modDeviceState] @idDev INT, @isActive BIT
AS
BEGIN
    UPDATE [dbo].[Device] SET [isActive] = @isActive WHERE [idDevice] = @idDev;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (18, @idDev, 2);
END
GO
CREATE PROCEDURE [dbo].[delDevice] @idDev INT
AS
BEGIN
    DELETE FROM [dbo].[Device] WHERE [idDevice] = @idDev;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (18, @idDev, 3);
END
GO
-- Fast delete: the device's sensors, their configuration and links go with it; the parameters
-- stay with the vehicle, unlinked.
CREATE PROCEDURE [dbo].[delDeviceExtra] @idDev INT
AS
BEGIN
    UPDATE [dbo].[Parameters] SET [idSensor] = NULL
     WHERE [idSensor] IN (SELECT [idSensor] FROM [dbo].[SensorDeviceR] WHERE [idDevice] = @idDev);
    DELETE FROM [dbo].[SensorsConfig] WHERE [idSensor] IN (SELECT [idSensor] FROM [dbo].[SensorDeviceR] WHERE [idDevice] = @idDev);
    DELETE FROM [dbo].[CompoundSensors] WHERE [idSensor] IN (SELECT [idSensor] FROM [dbo].[SensorDeviceR] WHERE [idDevice] = @idDev);
    DELETE FROM [dbo].[Sensors] WHERE [idSensor] IN (SELECT [idSensor] FROM [dbo].[SensorDeviceR] WHERE [idDevice] = @idDev);
    DELETE FROM [dbo].[SensorDeviceR] WHERE [idDevice] = @idDev;
    DELETE FROM [dbo].[Device] WHERE [idDevice] = @idDev;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (18, @idDev, 3);
END
GO
-- Device exchange: the sensors of the old device move to the new one, the old one is archived.
CREATE PROCEDURE [dbo].[switchDevice] @idOld INT, @idNew INT
AS
BEGIN
    UPDATE [dbo].[SensorDeviceR] SET [idDevice] = @idNew WHERE [idDevice] = @idOld;
    UPDATE [dbo].[Device] SET [archived] = 1, [isActive] = 0 WHERE [idDevice] = @idOld;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (18, @idOld, 2);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (18, @idNew, 2);
END
GO
-- Sensors (BaseSensorSave, BaseDevicesSave, BaseCfgTemplate): the sensor type is given by its
-- global id.
CREATE PROCEDURE [dbo].[addSensor] @idDevice INT, @connInfo XML, @typeGlobalID INT, @placeName NCHAR(50), @isActive BIT,
    @archived TINYINT, @senParams XML, @calibration XML, @idSensor INT OUTPUT
AS
BEGIN
    INSERT INTO [dbo].[Sensors] ([name], [idSensorType], [placeName], [isActive], [archived])
    SELECT RTRIM(@placeName), [idSensorType], RTRIM(@placeName), @isActive, @archived
      FROM [dbo].[SensorTypes] WHERE [globalID] = @typeGlobalID;
    SET @idSensor = CAST(SCOPE_IDENTITY() AS INT);
    INSERT INTO [dbo].[SensorDeviceR] ([idSensor], [idDevice], [connInfo]) VALUES (@idSensor, @idDevice, @connInfo);
    INSERT INTO [dbo].[SensorsConfig] ([idSensor], [params], [calibration]) VALUES (@idSensor, @senParams, @calibration);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (150, @idSensor, 1);
END
GO
CREATE PROCEDURE [dbo].[addCompoundSensor] @idSens INT, @idPrimarySensor INT
AS
BEGIN
    INSERT INTO [dbo].[CompoundSensors] ([idSensor], [idPrimarySensors]) VALUES (@idSens, @idPrimarySensor);
END
GO
CREATE PROCEDURE [dbo].[modSensor] @idSen INT, @senName NCHAR(50), @p XML
AS
BEGIN
    UPDATE [dbo].[Sensors] SET [placeName] = RTRIM(@senName), [name] = RTRIM(@senName) WHERE [idSensor] = @idSen;
    UPDATE [dbo].[SensorsConfig] SET [params] = @p WHERE [idSensor] = @idSen;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (150, @idSen, 2);
END
GO
CREATE PROCEDURE [dbo].[modSensorsParams] @idSen INT, @p XML
AS
BEGIN
    UPDATE [dbo].[SensorsConfig] SET [params] = @p WHERE [idSensor] = @idSen;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (150, @idSen, 2);
END
GO
CREATE PROCEDURE [dbo].[modSensorsConfigCalib] @idSen INT, @calib XML
AS
BEGIN
    UPDATE [dbo].[SensorsConfig] SET [calibration] = @calib WHERE [idSensor] = @idSen;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (150, @idSen, 2);
END
GO
CREATE PROCEDURE [dbo].[modSensorDeviceR] @idSen INT, @idDev INT, @p XML
AS
BEGIN
    UPDATE [dbo].[SensorDeviceR] SET [connInfo] = @p WHERE [idSensor] = @idSen AND [idDevice] = @idDev;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (150, @idSen, 2);
END
GO
-- The sensor with its configuration and links.
CREATE PROCEDURE [dbo].[delSensor] @idSen INT
AS
BEGIN
    DELETE FROM [dbo].[CompoundSensors] WHERE [idSensor] = @idSen;
    DELETE FROM [dbo].[SensorsConfig] WHERE [idSensor] = @idSen;
    DELETE FROM [dbo].[SensorDeviceR] WHERE [idSensor] = @idSen;
    DELETE FROM [dbo].[Sensors] WHERE [idSensor] = @idSen;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (150, @idSen, 3);
END
GO
-- Parameters of a vehicle (BaseParamSave, BaseParameter). Cache journal: Parameters 34.
-- A new parameter; returns its id.
CREATE PROCEDURE [dbo].[addParameter] @idMeasureObject INT, @idParamType INT, @name NCHAR(50), @idJM INT,
    @idSensor INT, @idParamSubtype INT
AS
BEGIN
    DECLARE @idParameter INT;
    INSERT INTO [dbo].[Parameters] ([name], [idParamType], [idMeasureObject], [idJm], [idSensor], [idParamSubtype])
    VALUES (RTRIM(@name), @idParamType, @idMeasureObject, @idJM, @idSensor, @idParamSubtype);
    SET @idParameter = CAST(SCOPE_IDENTITY() AS INT);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (34, @idParameter, 1);
    RETURN @idParameter;
END
GO
CREATE PROCEDURE [dbo].[modParameter] @idPar INT, @idJm INT, @parName NCHAR(50), @idParamSubtype INT
AS
BEGIN
    UPDATE [dbo].[Parameters] SET [idJm] = @idJm, [name] = RTRIM(@parName), [idParamSubtype] = @idParamSubtype
     WHERE [idParameter] = @idPar;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (34, @idPar, 2);
END
GO
CREATE PROCEDURE [dbo].[modParameterArch] @idPar INT, @archiv TINYINT
AS
BEGIN
    UPDATE [dbo].[Parameters] SET [Archived] = @archiv WHERE [idParameter] = @idPar;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (34, @idPar, 2);
END
GO
-- The parameter takes its values from the sensor.
CREATE PROCEDURE [dbo].[modParameterConnect] @idSen INT, @idParam INT
AS
BEGIN
    UPDATE [dbo].[Parameters] SET [idSensor] = @idSen WHERE [idParameter] = @idParam;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (34, @idParam, 2);
END
GO
-- The parameter with its aggregations.
CREATE PROCEDURE [dbo].[delParameter] @idParam INT
AS
BEGIN
    DELETE FROM [dbo].[EventConditions] WHERE [idParameter] = @idParam;
    DELETE FROM [dbo].[FuelAgregation] WHERE [idParameter] = @idParam;
    DELETE FROM [dbo].[Parameters] WHERE [idParameter] = @idParam;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (34, @idParam, 3);
END
GO
-- Aggregations of a parameter (Aggregation*, AggregationFuel). The current one of a parameter is
-- the row without a stop; a change closes it at @start and opens the next one there.
CREATE PROCEDURE [dbo].[addEventCondition] @idParam INT, @idAggregateValue INT, @idSign TINYINT, @start DATETIME,
    @value DECIMAL(18, 4)
AS
BEGIN
    INSERT INTO [dbo].[EventConditions] ([idAggregateValue], [idParameter], [offFlag], [idSign], [start], [stop], [value])
    VALUES (@idAggregateValue, @idParam, 0, @idSign, @start, NULL, @value);
END
GO
CREATE PROCEDURE [dbo].[addNextEventCondition] @idEventCondition INT, @idParameter INT, @idAggregateValue INT,
    @idSign TINYINT, @start DATETIME, @value DECIMAL(18, 4)
AS
BEGIN
    UPDATE [dbo].[EventConditions] SET [stop] = @start WHERE [idEventCondition] = @idEventCondition;
    INSERT INTO [dbo].[EventConditions] ([idAggregateValue], [idParameter], [offFlag], [idSign], [start], [stop], [value])
    VALUES (@idAggregateValue, @idParameter, 0, @idSign, @start, NULL, @value);
END
GO
-- A fuel aggregation of the parameter; returns its id.
CREATE PROCEDURE [dbo].[addFuelAgregation] @idParameter INT, @idAgregationType TINYINT, @params XML, @start DATETIME,
    @idAggregationValue INT
AS
BEGIN
    INSERT INTO [dbo].[FuelAgregation] ([idParameter], [idAgregationType], [params], [start], [stop], [offFlag], [idAggregationValue])
    VALUES (@idParameter, @idAgregationType, @params, @start, NULL, 0, @idAggregationValue);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
-- The next settings of a fuel aggregation: same kind and value as the one it closes.
CREATE PROCEDURE [dbo].[addNextFuelAgregation] @idFuelAgregation INT, @idParameter INT, @params XML, @start DATETIME
AS
BEGIN
    INSERT INTO [dbo].[FuelAgregation] ([idParameter], [idAgregationType], [params], [start], [stop], [offFlag], [idAggregationValue])
    SELECT @idParameter, [idAgregationType], @params, @start, NULL, 0, [idAggregationValue]
      FROM [dbo].[FuelAgregation] WHERE [idFuelAgregation] = @idFuelAgregation;
    UPDATE [dbo].[FuelAgregation] SET [stop] = @start WHERE [idFuelAgregation] = @idFuelAgregation;
END
GO
-- Vehicles (BaseVehicleEx, BaseVehiclesEdit, BaseVehiclesDel; 025's VehicleImpl.MoveToArchive).
-- MeasureObjects and MOVehicles stand in 025_Kernel.sql. Cache journal: MeasureObjects 9,
-- vehicles 17. Drivers of a vehicle (its operators), equipment and add-on devices.
CREATE TABLE [dbo].[VehicleOperators] ([idVehicle] INT NOT NULL, [idUser] INT NOT NULL);
GO
-- Fleet events of a vehicle: one keeps it from being deleted (BaseVehiclesDel.HasFleetRelations).
CREATE TABLE [dbo].[FMVehicleEvents] ([idVehicleEvent] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [idVehicle] INT NOT NULL);
GO
CREATE TABLE [dbo].[RelFMEquipmentToVehicles] ([idMeasureObject] INT NOT NULL, [idEquipment] INT NOT NULL);
GO
CREATE TABLE [dbo].[RelDictAditionalDevicesToVehicles] ([idMeasureObject] INT NOT NULL, [idDictAditionalDevices] INT NOT NULL,
    [value] FLOAT NULL, [IdAggregateValue] INT NULL);
GO
-- The device of each vehicle (the one with the lowest serial when its sensors sit on several).
CREATE VIEW [dbo].[VehicleDevice] AS
SELECT p.[idMeasureObject], MIN(d.[serialNr]) AS [serialNR]
  FROM [dbo].[Parameters] p
  JOIN [dbo].[SensorDeviceR] sdr ON sdr.[idSensor] = p.[idSensor]
  JOIN [dbo].[Device] d ON d.[idDevice] = sdr.[idDevice]
 GROUP BY p.[idMeasureObject];
GO
CREATE PROCEDURE [dbo].[addMeasureObject] @name NCHAR(50), @idMOType INT, @idOwner INT, @idMeasureObject INT OUTPUT
AS
BEGIN
    INSERT INTO [dbo].[MeasureObjects] ([name], [type], [idOwner], [archived]) VALUES (RTRIM(@name), @idMOType, @idOwner, 0);
    SET @idMeasureObject = CAST(SCOPE_IDENTITY() AS INT);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (9, @idMeasureObject, 1);
END
GO
CREATE PROCEDURE [dbo].[modMeasureObject] @name NCHAR(50), @idMOType INT, @idOwner INT, @idMeasureObject INT
AS
BEGIN
    UPDATE [dbo].[MeasureObjects] SET [name] = RTRIM(@name), [type] = @idMOType, [idOwner] = @idOwner WHERE [idMeasureObject] = @idMeasureObject;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (9, @idMeasureObject, 2);
END
GO
-- The evidence number (@globalID) is the vehicle's MeasureObjects.refName too, which the vehicles' cache
-- (GlobalId) and the reports read; addVehicleNew, modVehicleNew and modVehicle keep it.
CREATE PROCEDURE [dbo].[addVehicleNew] @idMeasureObject INT, @globalID NCHAR(50), @idMark INT, @idModel INT, @prodYear SMALLINT, @registrationCard NCHAR(50),
    @registrationNr NCHAR(50), @info NVARCHAR(MAX), @idFuel SMALLINT, @fuelTank TINYINT, @fuelCalc TINYINT, @refuelCalcID TINYINT,
    @combustion FLOAT, @vin NCHAR(50), @engineNr NCHAR(50), @fuelCard NCHAR(50), @warrantyCard NCHAR(50), @maxSpeed SMALLINT,
    @idleEngSpeed INT, @maxEngSpeed INT, @idUser INT, @eppStart DATETIME, @eppStop DATETIME, @engCapacity INT,
    @insuranceNr NCHAR(50), @VehicleStatus BIT, @VehicleStatusDesc NCHAR(50), @SideNo NCHAR(50), @IdCarOwner INT, @IdVehicleGroup INT,
    @IdVehicleType INT, @IdVehicleSubType INT, @IdVehicleSubSubType INT, @IdCarBody INT, @FirsRegistryDate DATETIME, @EnginePower INT,
    @DMC INT, @Capacity INT, @IdDriveType INT, @Fuel1Capacity INT, @Fuel1Name NCHAR(50), @Fuel2Capacity INT,
    @Fuel2Name NCHAR(50), @BuyDate DATETIME, @SellDate DATETIME, @CRUNumber NCHAR(50), @WarrantyDate DATETIME, @WarrantyDistance INT,
    @SeatsNo INT, @SATNumber NCHAR(50), @ControlingNumber NCHAR(50), @IdMPK INT, @OwnTransport BIT, @PrivilegedCar BIT,
    @KeyCar BIT, @IdEuroNorm INT, @PrivateUse BIT, @IdRentFrom INT, @IdRentTo INT, @VehicleGPS BIT,
    @GPSInstallationDate DATETIME, @IdFuelMeasureType INT, @IdFuelUsageMeasureType INT, @IdDistanceMeasureType INT, @UDTNumber NCHAR(50), @IdRoadCardType INT,
    @BusinessCardNumber NCHAR(50), @IdFKAccount INT, @IdEnvironmentalProtection INT, @IdVATType INT, @VATFromDate DATETIME, @VATToDate DATETIME,
    @VATFromOdometer INT, @VATToOdometer INT, @IdArea INT, @OwnTransportNumber NCHAR(50), @ViaTOLL BIT, @FuelPrecision FLOAT,
    @HaveTacho BIT, @SentGeoActive BIT, @LeasingDateStart DATETIME, @LeasingPeriod INT, @LeasingDistanceLimit INT, @LeasingPaymentPer1km INT,
    @LeasingBackPaymentPer1km INT, @BusinessNumber NCHAR(50), @DevicePin NCHAR(50), @RegisterSentGeo BIT, @RegisterEToll BIT, @SendToEToll BIT,
    @idCountry INT, @EngineRebuilt BIT
AS
BEGIN
    INSERT INTO [dbo].[MOVehicles] ([idMeasureObject], [globalID], [idMark], [idModel], [prodYear], [registrationCard],
        [registrationNr], [info], [idFuel], [fuelTank], [fuelCalc], [refuelCalcID],
        [combustion], [vin], [engineNr], [fuelCard], [warrantyCard], [maxSpeed],
        [idleEngSpeed], [maxEngSpeed], [idUser], [eppStart], [eppStop], [engCapacity],
        [insuranceNr], [VehicleStatus], [VehicleStatusDesc], [SideNo], [IdCarOwner], [IdVehicleGroup],
        [IdVehicleType], [IdVehicleSubType], [IdVehicleSubSubType], [IdCarBody], [FirsRegistryDate], [EnginePower],
        [DMC], [Capacity], [IdDriveType], [Fuel1Capacity], [Fuel1Name], [Fuel2Capacity],
        [Fuel2Name], [BuyDate], [SellDate], [CRUNumber], [WarrantyDate], [WarrantyDistance],
        [SeatsNo], [SATNumber], [ControlingNumber], [IdMPK], [OwnTransport], [PrivilegedCar],
        [KeyCar], [IdEuroNorm], [PrivateUse], [IdRentFrom], [IdRentTo], [VehicleGPS],
        [GPSInstallationDate], [IdFuelMeasureType], [IdFuelUsageMeasureType], [IdDistanceMeasureType], [UDTNumber], [IdRoadCardType],
        [BusinessCardNumber], [IdFKAccount], [IdEnvironmentalProtection], [IdVATType], [VATFromDate], [VATToDate],
        [VATFromOdometer], [VATToOdometer], [IdArea], [OwnTransportNumber], [ViaTOLL], [FuelPrecision],
        [HaveTacho], [SentGeoActive], [LeasingDateStart], [LeasingPeriod], [LeasingDistanceLimit], [LeasingPaymentPer1km],
        [LeasingBackPaymentPer1km], [BusinessNumber], [DevicePin], [RegisterSentGeo], [RegisterEToll], [SendToEToll],
        [idCountry], [EngineRebuilt])
    VALUES (@idMeasureObject, RTRIM(@globalID), @idMark, @idModel, @prodYear, RTRIM(@registrationCard),
        RTRIM(@registrationNr), @info, @idFuel, @fuelTank, @fuelCalc, @refuelCalcID,
        @combustion, RTRIM(@vin), RTRIM(@engineNr), RTRIM(@fuelCard), RTRIM(@warrantyCard), @maxSpeed,
        @idleEngSpeed, @maxEngSpeed, @idUser, @eppStart, @eppStop, @engCapacity,
        RTRIM(@insuranceNr), @VehicleStatus, RTRIM(@VehicleStatusDesc), RTRIM(@SideNo), @IdCarOwner, @IdVehicleGroup,
        @IdVehicleType, @IdVehicleSubType, @IdVehicleSubSubType, @IdCarBody, @FirsRegistryDate, @EnginePower,
        @DMC, @Capacity, @IdDriveType, @Fuel1Capacity, RTRIM(@Fuel1Name), @Fuel2Capacity,
        RTRIM(@Fuel2Name), @BuyDate, @SellDate, RTRIM(@CRUNumber), @WarrantyDate, @WarrantyDistance,
        @SeatsNo, RTRIM(@SATNumber), RTRIM(@ControlingNumber), @IdMPK, @OwnTransport, @PrivilegedCar,
        @KeyCar, @IdEuroNorm, @PrivateUse, @IdRentFrom, @IdRentTo, @VehicleGPS,
        @GPSInstallationDate, @IdFuelMeasureType, @IdFuelUsageMeasureType, @IdDistanceMeasureType, RTRIM(@UDTNumber), @IdRoadCardType,
        RTRIM(@BusinessCardNumber), @IdFKAccount, @IdEnvironmentalProtection, @IdVATType, @VATFromDate, @VATToDate,
        @VATFromOdometer, @VATToOdometer, @IdArea, RTRIM(@OwnTransportNumber), @ViaTOLL, @FuelPrecision,
        @HaveTacho, @SentGeoActive, @LeasingDateStart, @LeasingPeriod, @LeasingDistanceLimit, @LeasingPaymentPer1km,
        @LeasingBackPaymentPer1km, RTRIM(@BusinessNumber), RTRIM(@DevicePin), @RegisterSentGeo, @RegisterEToll, @SendToEToll,
        @idCountry, @EngineRebuilt);
    UPDATE [dbo].[MeasureObjects] SET [refName] = RTRIM(@globalID) WHERE [idMeasureObject] = @idMeasureObject;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (17, @idMeasureObject, 1);
END
GO
CREATE PROCEDURE [dbo].[modVehicleNew] @idMeasureObject INT, @globalID NCHAR(50), @idMark INT, @idModel INT, @prodYear SMALLINT, @registrationCard NCHAR(50),
    @registrationNr NCHAR(50), @info NVARCHAR(MAX), @idFuel SMALLINT, @fuelTank TINYINT, @fuelCalc TINYINT, @refuelCalcID TINYINT,
    @combustion FLOAT, @vin NCHAR(50), @engineNr NCHAR(50), @fuelCard NCHAR(50), @warrantyCard NCHAR(50), @maxSpeed SMALLINT,
    @idleEngSpeed INT, @maxEngSpeed INT, @idUser INT, @eppStart DATETIME, @eppStop DATETIME, @engCapacity INT,
    @insuranceNr NCHAR(50), @VehicleStatus BIT, @VehicleStatusDesc NCHAR(50), @SideNo NCHAR(50), @IdCarOwner INT, @IdVehicleGroup INT,
    @IdVehicleType INT, @IdVehicleSubType INT, @IdVehicleSubSubType INT, @IdCarBody INT, @FirsRegistryDate DATETIME, @EnginePower INT,
    @DMC INT, @Capacity INT, @IdDriveType INT, @Fuel1Capacity INT, @Fuel1Name NCHAR(50), @Fuel2Capacity INT,
    @Fuel2Name NCHAR(50), @BuyDate DATETIME, @SellDate DATETIME, @CRUNumber NCHAR(50), @WarrantyDate DATETIME, @WarrantyDistance INT,
    @SeatsNo INT, @SATNumber NCHAR(50), @ControlingNumber NCHAR(50), @IdMPK INT, @OwnTransport BIT, @PrivilegedCar BIT,
    @KeyCar BIT, @IdEuroNorm INT, @PrivateUse BIT, @IdRentFrom INT, @IdRentTo INT, @VehicleGPS BIT,
    @GPSInstallationDate DATETIME, @IdFuelMeasureType INT, @IdFuelUsageMeasureType INT, @IdDistanceMeasureType INT, @UDTNumber NCHAR(50), @IdRoadCardType INT,
    @BusinessCardNumber NCHAR(50), @IdFKAccount INT, @IdEnvironmentalProtection INT, @IdVATType INT, @VATFromDate DATETIME, @VATToDate DATETIME,
    @VATFromOdometer INT, @VATToOdometer INT, @IdArea INT, @OwnTransportNumber NCHAR(50), @ViaTOLL BIT, @FuelPrecision FLOAT,
    @HaveTacho BIT, @SentGeoActive BIT, @LeasingDateStart DATETIME, @LeasingPeriod INT, @LeasingDistanceLimit INT, @LeasingPaymentPer1km INT,
    @LeasingBackPaymentPer1km INT, @BusinessNumber NCHAR(50), @DevicePin NCHAR(50), @RegisterSentGeo BIT, @RegisterEToll BIT, @SendToEToll BIT,
    @idCountry INT, @EngineRebuilt BIT
AS
BEGIN
    UPDATE [dbo].[MOVehicles]
       SET [globalID] = RTRIM(@globalID), [idMark] = @idMark, [idModel] = @idModel, [prodYear] = @prodYear, [registrationCard] = RTRIM(@registrationCard), [registrationNr] = RTRIM(@registrationNr),
           [info] = @info, [idFuel] = @idFuel, [fuelTank] = @fuelTank, [fuelCalc] = @fuelCalc, [refuelCalcID] = @refuelCalcID, [combustion] = @combustion,
           [vin] = RTRIM(@vin), [engineNr] = RTRIM(@engineNr), [fuelCard] = RTRIM(@fuelCard), [warrantyCard] = RTRIM(@warrantyCard), [maxSpeed] = @maxSpeed, [idleEngSpeed] = @idleEngSpeed,
           [maxEngSpeed] = @maxEngSpeed, [idUser] = @idUser, [eppStart] = @eppStart, [eppStop] = @eppStop, [engCapacity] = @engCapacity, [insuranceNr] = RTRIM(@insuranceNr),
           [VehicleStatus] = @VehicleStatus, [VehicleStatusDesc] = RTRIM(@VehicleStatusDesc), [SideNo] = RTRIM(@SideNo), [IdCarOwner] = @IdCarOwner, [IdVehicleGroup] = @IdVehicleGroup, [IdVehicleType] = @IdVehicleType,
           [IdVehicleSubType] = @IdVehicleSubType, [IdVehicleSubSubType] = @IdVehicleSubSubType, [IdCarBody] = @IdCarBody, [FirsRegistryDate] = @FirsRegistryDate, [EnginePower] = @EnginePower, [DMC] = @DMC,
           [Capacity] = @Capacity, [IdDriveType] = @IdDriveType, [Fuel1Capacity] = @Fuel1Capacity, [Fuel1Name] = RTRIM(@Fuel1Name), [Fuel2Capacity] = @Fuel2Capacity, [Fuel2Name] = RTRIM(@Fuel2Name),
           [BuyDate] = @BuyDate, [SellDate] = @SellDate, [CRUNumber] = RTRIM(@CRUNumber), [WarrantyDate] = @WarrantyDate, [WarrantyDistance] = @WarrantyDistance, [SeatsNo] = @SeatsNo,
           [SATNumber] = RTRIM(@SATNumber), [ControlingNumber] = RTRIM(@ControlingNumber), [IdMPK] = @IdMPK, [OwnTransport] = @OwnTransport, [PrivilegedCar] = @PrivilegedCar, [KeyCar] = @KeyCar,
           [IdEuroNorm] = @IdEuroNorm, [PrivateUse] = @PrivateUse, [IdRentFrom] = @IdRentFrom, [IdRentTo] = @IdRentTo, [VehicleGPS] = @VehicleGPS, [GPSInstallationDate] = @GPSInstallationDate,
           [IdFuelMeasureType] = @IdFuelMeasureType, [IdFuelUsageMeasureType] = @IdFuelUsageMeasureType, [IdDistanceMeasureType] = @IdDistanceMeasureType, [UDTNumber] = RTRIM(@UDTNumber), [IdRoadCardType] = @IdRoadCardType, [BusinessCardNumber] = RTRIM(@BusinessCardNumber),
           [IdFKAccount] = @IdFKAccount, [IdEnvironmentalProtection] = @IdEnvironmentalProtection, [IdVATType] = @IdVATType, [VATFromDate] = @VATFromDate, [VATToDate] = @VATToDate, [VATFromOdometer] = @VATFromOdometer,
           [VATToOdometer] = @VATToOdometer, [IdArea] = @IdArea, [OwnTransportNumber] = RTRIM(@OwnTransportNumber), [ViaTOLL] = @ViaTOLL, [FuelPrecision] = @FuelPrecision, [HaveTacho] = @HaveTacho,
           [SentGeoActive] = @SentGeoActive, [LeasingDateStart] = @LeasingDateStart, [LeasingPeriod] = @LeasingPeriod, [LeasingDistanceLimit] = @LeasingDistanceLimit, [LeasingPaymentPer1km] = @LeasingPaymentPer1km, [LeasingBackPaymentPer1km] = @LeasingBackPaymentPer1km,
           [BusinessNumber] = RTRIM(@BusinessNumber), [DevicePin] = RTRIM(@DevicePin), [RegisterSentGeo] = @RegisterSentGeo, [RegisterEToll] = @RegisterEToll, [SendToEToll] = @SendToEToll, [idCountry] = @idCountry,
           [EngineRebuilt] = @EngineRebuilt
     WHERE [idMeasureObject] = @idMeasureObject;
    UPDATE [dbo].[MeasureObjects] SET [refName] = RTRIM(@globalID) WHERE [idMeasureObject] = @idMeasureObject;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (17, @idMeasureObject, 2);
END
GO
-- The older card's write of the base vehicle columns (its arguments by position).
CREATE PROCEDURE [dbo].[modVehicle] @globalID NCHAR(50), @idMark INT, @idModel INT, @prodYear SMALLINT, @registrationCard NCHAR(50), @registrationNr NCHAR(50),
    @info NVARCHAR(MAX), @idFuel SMALLINT, @fuelTank TINYINT, @fuelCalc TINYINT, @refuelCalcID TINYINT, @combustion FLOAT,
    @vin NCHAR(50), @engineNr NCHAR(50), @fuelCard NCHAR(50), @warrantyCard NCHAR(50), @maxSpeed SMALLINT, @idleEngSpeed INT,
    @maxEngSpeed INT, @idMOVehicle INT, @idUserCarAdmin INT, @eppStart DATETIME, @eppStop DATETIME, @engCapacity INT,
    @insuranceNr NCHAR(50)
AS
BEGIN
    UPDATE [dbo].[MOVehicles]
       SET [globalID] = RTRIM(@globalID), [idMark] = @idMark, [idModel] = @idModel, [prodYear] = @prodYear, [registrationCard] = RTRIM(@registrationCard), [registrationNr] = RTRIM(@registrationNr),
           [info] = @info, [idFuel] = @idFuel, [fuelTank] = @fuelTank, [fuelCalc] = @fuelCalc, [refuelCalcID] = @refuelCalcID, [combustion] = @combustion,
           [vin] = RTRIM(@vin), [engineNr] = RTRIM(@engineNr), [fuelCard] = RTRIM(@fuelCard), [warrantyCard] = RTRIM(@warrantyCard), [maxSpeed] = @maxSpeed, [idleEngSpeed] = @idleEngSpeed,
           [maxEngSpeed] = @maxEngSpeed, [idUser] = @idUserCarAdmin, [eppStart] = @eppStart, [eppStop] = @eppStop, [engCapacity] = @engCapacity, [insuranceNr] = RTRIM(@insuranceNr)
     WHERE [idMeasureObject] = @idMOVehicle;
    UPDATE [dbo].[MeasureObjects] SET [refName] = RTRIM(@globalID) WHERE [idMeasureObject] = @idMOVehicle;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (17, @idMOVehicle, 2);
END
GO
CREATE PROCEDURE [dbo].[addVehOperator] @idVehicle INT, @idUser INT
AS
    INSERT INTO [dbo].[VehicleOperators] ([idVehicle], [idUser]) VALUES (@idVehicle, @idUser);
GO
CREATE PROCEDURE [dbo].[delVehOperators] @idVehicle INT
AS
    DELETE FROM [dbo].[VehicleOperators] WHERE [idVehicle] = @idVehicle;
GO
CREATE PROCEDURE [dbo].[addVehicleTag] @idMeasureObject INT, @idVehicleType INT
AS
    INSERT INTO [dbo].[VehicleTags] ([idMeasureObject], [idVehicleType]) VALUES (@idMeasureObject, @idVehicleType);
GO
CREATE PROCEDURE [dbo].[delVehicleTags] @idVehicle INT
AS
    DELETE FROM [dbo].[VehicleTags] WHERE [idMeasureObject] = @idVehicle;
GO
CREATE PROCEDURE [dbo].[addRelFMEquipmentToVehicles] @idMeasureObject INT, @idEquipment INT
AS
    INSERT INTO [dbo].[RelFMEquipmentToVehicles] ([idMeasureObject], [idEquipment]) VALUES (@idMeasureObject, @idEquipment);
GO
CREATE PROCEDURE [dbo].[delRelFMEquipmentToVehicles] @idMeasureObject INT
AS
    DELETE FROM [dbo].[RelFMEquipmentToVehicles] WHERE [idMeasureObject] = @idMeasureObject;
GO
CREATE PROCEDURE [dbo].[addRelDictAditionalDevicesToVehicles] @idMeasureObject INT, @idDictAditionalDevices INT, @value FLOAT, @idAggregateValue INT
AS
    INSERT INTO [dbo].[RelDictAditionalDevicesToVehicles] ([idMeasureObject], [idDictAditionalDevices], [value], [IdAggregateValue])
    VALUES (@idMeasureObject, @idDictAditionalDevices, @value, @idAggregateValue);
GO
CREATE PROCEDURE [dbo].[delRelDictAditionalDevicesToVehicles] @idMeasureObject INT
AS
    DELETE FROM [dbo].[RelDictAditionalDevicesToVehicles] WHERE [idMeasureObject] = @idMeasureObject;
GO
-- Delete: the vehicle with its relations; with @delParams its parameters and their aggregations too.
CREATE PROCEDURE [dbo].[delVehicle] @idMeasureObject INT, @delParams BIT
AS
BEGIN
    IF @delParams = 1
    BEGIN
        DELETE FROM [dbo].[EventConditions] WHERE [idParameter] IN (SELECT [idParameter] FROM [dbo].[Parameters] WHERE [idMeasureObject] = @idMeasureObject);
        DELETE FROM [dbo].[FuelAgregation] WHERE [idParameter] IN (SELECT [idParameter] FROM [dbo].[Parameters] WHERE [idMeasureObject] = @idMeasureObject);
        DELETE FROM [dbo].[Parameters] WHERE [idMeasureObject] = @idMeasureObject;
    END
    DELETE FROM [dbo].[VehicleOperators] WHERE [idVehicle] = @idMeasureObject;
    DELETE FROM [dbo].[VehicleTags] WHERE [idMeasureObject] = @idMeasureObject;
    DELETE FROM [dbo].[RelFMEquipmentToVehicles] WHERE [idMeasureObject] = @idMeasureObject;
    DELETE FROM [dbo].[RelDictAditionalDevicesToVehicles] WHERE [idMeasureObject] = @idMeasureObject;
    DELETE FROM [dbo].[MOVehicles] WHERE [idMeasureObject] = @idMeasureObject;
    DELETE FROM [dbo].[MeasureObjects] WHERE [idMeasureObject] = @idMeasureObject;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (9, @idMeasureObject, 3);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (17, @idMeasureObject, 3);
END
GO
-- Archive (a vehicle with data is kept) and restore.
CREATE PROCEDURE [dbo].[archiveVehicle] @idVehicle INT
AS
BEGIN
    UPDATE [dbo].[MeasureObjects] SET [archived] = 1 WHERE [idMeasureObject] = @idVehicle;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (9, @idVehicle, 2);
END
GO
CREATE PROCEDURE [dbo].[restoreVehicle] @idMeasureObject INT
AS
BEGIN
    UPDATE [dbo].[MeasureObjects] SET [archived] = 0 WHERE [idMeasureObject] = @idMeasureObject;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (9, @idMeasureObject, 2);
END
GO
-- Changes of a vehicle's card, one row a changed field (AuditTrail.AddAuditTrail sends the fields
-- as a table-valued parameter; BaseVehicleEx.ReadAuditTrail and FindCarsByChanges read them).
CREATE TYPE [dbo].[AuditTrailParams] AS TABLE ([Description] NVARCHAR(250) NULL, [ValueOld] NVARCHAR(MAX) NULL, [ValueNew] NVARCHAR(MAX) NULL);
GO
CREATE TABLE [dbo].[AuditTrail] (
    [Id] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IdUser] INT NULL,
    [IdMeasureObject] INT NULL,
    [Date] DATETIME NOT NULL,
    [Description] NVARCHAR(250) NULL,
    [ValueOld] NVARCHAR(MAX) NULL,
    [ValueNew] NVARCHAR(MAX) NULL,
    [MachineName] NVARCHAR(100) NULL,
    [WorkerName] NVARCHAR(100) NULL,
    [UserName] NVARCHAR(100) NULL,
    [Platform] NVARCHAR(100) NULL,
    [ApplicationAndVersion] NVARCHAR(100) NULL
);
GO
CREATE PROCEDURE [dbo].[addAuditTrail] @IdUser INT, @IdMeasureObject INT, @Date DATETIME, @MachineName NCHAR(100), @WorkerName NCHAR(100),
    @UserName NCHAR(100), @Platform NCHAR(100), @ApplicationAndVersion NCHAR(100), @DTparams [dbo].[AuditTrailParams] READONLY
AS
    INSERT INTO [dbo].[AuditTrail] ([IdUser], [IdMeasureObject], [Date], [Description], [ValueOld], [ValueNew], [MachineName], [WorkerName],
        [UserName], [Platform], [ApplicationAndVersion])
    SELECT @IdUser, @IdMeasureObject, @Date, [Description], [ValueOld], [ValueNew], RTRIM(@MachineName), RTRIM(@WorkerName),
        RTRIM(@UserName), RTRIM(@Platform), RTRIM(@ApplicationAndVersion)
      FROM @DTparams;
GO
