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
