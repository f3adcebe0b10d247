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
-- Login journal written by UserInfo.SaveUserLog through userLoginLog / userLogoutLog into UserLog
-- (db/018), which the user log window (018 BaseUserLog) reads; the desktop client is appType 1.
CREATE PROCEDURE [dbo].[userLoginLog]
    @platform NCHAR(30), @servisPack NCHAR(50), @systemVersion NCHAR(50), @systemVersionMajor INT,
    @systemVersionMinor INT, @machineName NCHAR(50), @userNameWin NCHAR(50), @processorCount INT,
    @langRuntimeVersion NCHAR(50), @bradeZaVersion NVARCHAR(30), @bradeZaVersionMajor INT,
    @bradeZaVersionMinor INT, @bradeZaVersionBuild INT, @bradeZaVersionRevision INT,
    @screensCount INT, @mainScreenResWidth INT, @mainScreenResHeight INT, @idUser INT
AS
BEGIN
    INSERT INTO [dbo].[UserLog] ([idUser], [bradeZaVersion], [appType]) VALUES (@idUser, @bradeZaVersion, 1);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[userLogoutLog] @idUserLog INT, @idUser INT
AS
BEGIN
    UPDATE [dbo].[UserLog] SET [logout] = GETDATE() WHERE [idUserLog] = @idUserLog AND [idUser] = @idUser;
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
-- The sensor types (Torlafen.DataTypes.SensorTypes) by name and global id, without a unit, which the sensor wizards offer and addSensor looks up.
INSERT INTO [dbo].[SensorTypes] ([name], [globalID], [unit]) VALUES
    (N'A', 1, N''), (N'A1', 2, N''), (N'ADBlue', 3, N''), (N'AMRT1', 4, N''), (N'AccelGeneral', 5, N''), (N'Temperature', 6, N''), (N'Acceleration', 7, N''), (N'Accelerometer', 8, N''), (N'Binary', 9, N''), (N'AdbBlue', 10, N''),
    (N'AddBatteryVoltage', 11, N''), (N'AirValve', 12, N''), (N'AirValveCan', 13, N''), (N'Alarm', 14, N''), (N'Analog', 15, N''), (N'Analog10V', 16, N''), (N'Analog5V', 17, N''), (N'AnalogInput', 18, N''), (N'AnalogPositive', 19, N''), (N'AnalogVirtual', 20, N''),
    (N'AnalogWide', 21, N''), (N'AnalogWideNeg', 22, N''), (N'RFID', 23, N''), (N'Anl', 24, N''), (N'AntySabota', 25, N''), (N'BCDInt', 26, N''), (N'BEZPIECZNIK', 27, N''), (N'BEZPIECZNIKForKoma', 28, N''), (N'BLOKADA', 29, N''), (N'BT_COM3_PS_DLOROB', 30, N''),
    (N'Barometer', 31, N''), (N'Bin', 32, N''), (N'BinFuel', 33, N''), (N'BinaryCodeDecimal', 35, N''), (N'BinaryCompound', 36, N''), (N'BinaryCounter', 37, N''), (N'BinaryNeg', 38, N''), (N'BinaryOutput', 39, N''), (N'BinarySelector', 40, N''), (N'BluetoothTemp', 41, N''),
    (N'BluetoothTempExt', 42, N''), (N'Br', 43, N''), (N'BreadCrumb', 44, N''), (N'Break', 45, N''), (N'Break_new', 46, N''), (N'Bustim', 47, N''), (N'Buzzer', 48, N''), (N'CAN', 49, N''), (N'CAnalog', 50, N''), (N'CBAl', 51, N''),
    (N'CBS', 52, N''), (N'CBinar', 53, N''), (N'CFUNCFIXED', 54, N''), (N'COR', 55, N''), (N'COSA', 56, N''), (N'COSL', 57, N''), (N'CR_PELNE_3', 58, N''), (N'CTscreen', 59, N''), (N'Can1CellAccel', 60, N''), (N'Can2VisioTrax', 61, N''),
    (N'Car_OP', 62, N''), (N'Clutch', 63, N''), (N'Compos', 64, N''), (N'CompoundBinarySensor', 65, N''), (N'Compound_SensorsPair', 66, N''), (N'Compound_SensorsQuad', 67, N''), (N'Compound_SensorsTriad', 68, N''), (N'ContiPressure', 69, N''), (N'Counter', 70, N''), (N'Course', 71, N''),
    (N'CustomExtension', 72, N''), (N'CzasPredkosc', 73, N''), (N'CzujnikCzasuPracy', 74, N''), (N'DES07', 75, N''), (N'DI', 76, N''), (N'DI2', 77, N''), (N'DIGITAL', 78, N''), (N'DRZWI', 79, N''), (N'DSensorData', 80, N''), (N'DSensorSwitch', 81, N''),
    (N'Deceleration', 82, N''), (N'Dependency', 83, N''), (N'DigItem', 84, N''), (N'DigitalInput', 85, N''), (N'DigitalInputExtended', 86, N''), (N'DigitalInputOn', 87, N''), (N'DigitalInt', 88, N''), (N'DigitalOutput', 89, N''), (N'DigitalUnir', 90, N''), (N'Direction', 91, N''),
    (N'Discrete', 92, N''), (N'DistanceD', 93, N''), (N'DistributionDoor', 94, N''), (N'DoorContact', 95, N''), (N'DoorF', 96, N''), (N'Door_Back', 97, N''), (N'Door_new', 98, N''), (N'Driver', 99, N''), (N'Driver2', 100, N''), (N'DriverDS1990', 101, N''),
    (N'DrzAbon', 102, N''), (N'DrzHam', 103, N''), (N'DrzPanikaNapad', 104, N''), (N'DrzPanikaNapadMalaBlokada', 105, N''), (N'DrzPrzegroda', 106, N''), (N'DrzwiMetWew', 107, N''), (N'DrzwiMetZew', 108, N''), (N'DygaoszeniowyZew', 109, N''), (N'Elektrozawory', 110, N''), (N'EngCool', 111, N''),
    (N'Engine', 112, N''), (N'EngineCoolantCan', 113, N''), (N'EngineRPM', 114, N''), (N'EngineRPM2', 115, N''), (N'EngineRPMCan', 116, N''), (N'EngineSpeedCAN', 117, N''), (N'EngineWorktimeCan', 118, N''), (N'Ext1', 119, N''), (N'Ext2', 120, N''), (N'ExtSensor420VT3xx', 121, N''),
    (N'ExtSensorNapVT3xx', 122, N''), (N'External1Wire', 123, N''), (N'FORFrecuency', 124, N''), (N'Flowmeter', 125, N''), (N'Foward', 126, N''), (N'FreezeProtect', 127, N''), (N'Freq', 128, N''), (N'FrequencyFuel', 129, N''), (N'FrequencyVT3xx', 130, N''), (N'Fuel', 131, N''),
    (N'FuelAdvCan', 132, N''), (N'FuelCAN', 133, N''), (N'FuelCangooTBMaxSoleoidTemp', 134, N''), (N'FuelCounter', 135, N''), (N'FuelCounterIcumeasa', 136, N''), (N'FuelFlow', 137, N''), (N'FuelFlowSec', 138, N''), (N'FuelInt', 139, N''), (N'FuelLevel', 140, N''), (N'FuelLevel1', 141, N''),
    (N'FuelLevelLls', 142, N''), (N'FuelLevelPackets', 143, N''), (N'FuelLevelRS232', 144, N''), (N'FuelLevelRS485', 145, N''), (N'FuelSingleCan', 146, N''), (N'FuelTransmitter', 147, N''), (N'FuelUsage', 148, N''), (N'GForce', 149, N''), (N'GPS', 150, N''), (N'GPSSpeed', 151, N''),
    (N'GSMSignal', 152, N''), (N'Generic', 153, N''), (N'GenericKeeped', 154, N''), (N'GlassBreakBurglar', 155, N''), (N'GlobalSat', 156, N''), (N'GlonassFuelFreq', 157, N''), (N'GlonassFuelRs232', 158, N''), (N'Gonitor', 159, N''), (N'GravityVT3xx', 160, N''), (N'GsmLevel', 161, N''),
    (N'GsmSignalStr', 162, N''), (N'HR2010', 163, N''), (N'HR2012', 164, N''), (N'HardwareState', 165, N''), (N'HigBeam', 166, N''), (N'HigBeam2', 167, N''), (N'HoldUp', 168, N''), (N'Holowanie', 169, N''), (N'HourMeter', 170, N''), (N'Humidity', 171, N''),
    (N'ID', 172, N''), (N'IPSound', 173, N''), (N'IQ', 174, N''), (N'IS', 175, N''), (N'Ignition', 176, N''), (N'ImpulsowyTlumiony', 177, N''), (N'InDigCount', 178, N''), (N'InDigSource', 179, N''), (N'IndTempShortVT3xx', 180, N''), (N'IndTempThVT3xx', 181, N''),
    (N'IndTempVT3xx', 182, N''), (N'IndoorTemp', 183, N''), (N'J1587_CAN_BINARY', 184, N''), (N'JammerLevel', 185, N''), (N'Jammers', 186, N''), (N'JedenPrzewod', 187, N''), (N'LAS12', 188, N''), (N'LICZNIK', 189, N''), (N'LLS', 190, N''), (N'Latitude', 191, N''),
    (N'LevelMeter', 192, N''), (N'LiczeJmpDist', 193, N''), (N'LicznikP', 194, N''), (N'LicznikPCan', 195, N''), (N'LicznikPNu1dodwMgc', 196, N''), (N'LicznikPNu2dodwMgc', 197, N''), (N'LicznikPNu3dodwMgc', 198, N''), (N'LineVoltage', 199, N''), (N'LockDistance', 200, N''), (N'Log', 201, N''),
    (N'Luxometer', 202, N''), (N'M1_388', 203, N''), (N'MANSound', 204, N''), (N'MODBUS', 205, N''), (N'MaxSpeed', 206, N''), (N'MeterVT3xx', 207, N''), (N'MicroPhone', 208, N''), (N'MotoEngVT3xx', 209, N''), (N'MoveSpeed', 210, N''), (N'Movement', 211, N''),
    (N'Multifunction', 212, N''), (N'NapZas', 213, N''), (N'NavExtender', 214, N''), (N'NoOut', 215, N''), (N'None', 216, N''), (N'OB_Alarm', 217, N''), (N'OSWIETLENIE', 218, N''), (N'Odo', 219, N''), (N'Odometer', 220, N''), (N'OilPress', 221, N''),
    (N'OptoOn', 222, N''), (N'PCB', 223, N''), (N'PDB', 224, N''), (N'PIR', 225, N''), (N'PanS', 226, N''), (N'PanS_Cruiser', 227, N''), (N'Panic', 228, N''), (N'ParkBrake', 229, N''), (N'Percentage', 230, N''), (N'PeriferalsLed', 231, N''),
    (N'PirTryple', 232, N''), (N'PirWew', 233, N''), (N'PirZew', 234, N''), (N'PodPal', 235, N''), (N'Podczerwien', 236, N''), (N'Position', 237, N''), (N'PowerSupplyVoltage', 238, N''), (N'Pressure', 239, N''), (N'Probe', 240, N''), (N'ProgramowySw', 241, N''),
    (N'PushButton', 242, N''), (N'Quantity', 243, N''), (N'R232Temperature', 244, N''), (N'RADEX', 245, N''), (N'RFIDIdentifier', 247, N''), (N'RFIDReader', 248, N''), (N'RFID_E', 249, N''), (N'RPM', 250, N''), (N'RPMVT3xx', 251, N''), (N'RS232', 252, N''),
    (N'RS232Sens', 253, N''), (N'RS485ElKon', 254, N''), (N'RTHP', 255, N''), (N'RadexRU', 256, N''), (N'RadexVU', 257, N''), (N'Remote', 258, N''), (N'SPN_CAN_BINARY', 259, N''), (N'SPW', 260, N''), (N'ST2', 261, N''), (N'ST_DEVICE_DISTANCE', 262, N''),
    (N'ST_DEVICE_DISTANCE_VEH', 263, N''), (N'ST_DEVICE_ENGINE_HOUR', 264, N''), (N'ST_DEVICE_FUEL', 265, N''), (N'ST_DEVICE_FUEL_FREQUENCY', 266, N''), (N'ST_DEVICE_FUEL_FREQUENCY_SENSOR', 267, N''), (N'ST_DEVICE_IMMOBILIZER', 268, N''), (N'ST_DEVICE_IN_TO', 269, N''), (N'ST_DEVICE_ON_TO', 270, N''), (N'ST_DEVICE_PASSENGER_COUNT', 271, N''), (N'ST_DEVICE_PASSENGER_INSIDE', 272, N''),
    (N'ST_DEVICE_PEDALS_POSITION', 273, N''), (N'ST_DEVICE_POWER_VOLTAGE', 274, N''), (N'ST_DEVICE_PTO', 275, N''), (N'ST_DEVICE_RPM', 276, N''), (N'ST_DEVICE_SATELLITS_COUNT', 277, N''), (N'ST_DEVICE_SPEED', 278, N''), (N'ST_DEVICE_TC_ACCELERATE', 279, N''), (N'ST_DEVICE_TC_DECELERATE', 280, N''), (N'ST_DEVICE_TC_HOUR', 281, N''), (N'ST_DEVICE_TC_MIN', 282, N''),
    (N'ST_DEVICE_TC_SEC', 283, N''), (N'ST_DEVICE_TC_TURN', 284, N''), (N'ST_DEVICE_TEMPERATURE', 285, N''), (N'ST_DEVICE_TEMPERATURE_FREQUENCY', 286, N''), (N'ST_DEVICE_THERMOMETER', 287, N''), (N'ST_GPS_DIRECTION', 288, N''), (N'ST_GPS_POS', 289, N''), (N'ST_GPS_SPEED_KM_H', 290, N''), (N'ST_GPS_SPEED_M_KM', 291, N''), (N'ST_GPS_SPEED_N_M', 292, N''),
    (N'ST_IGNITION', 293, N''), (N'ST_PASSENGER_RFID_READER', 294, N''), (N'ST_RFID', 295, N''), (N'ST_VOLTAGE', 296, N''), (N'ST_V_AVERAGE', 297, N''), (N'ST_V_DIGITAL_SUM', 298, N''), (N'SW', 299, N''), (N'SWIATLA', 300, N''), (N'S_EXT_Alarm_Gaz', 301, N''), (N'S_EXT_AnalogownyRS', 302, N''),
    (N'S_EXT_Binarne', 303, N''), (N'S_EXT_DO_Krancowki', 304, N''), (N'S_EXT_Nachylenie', 305, N''), (N'S_EXT_Szczelnosc', 306, N''), (N'S_EXT_Temp_Gaz', 307, N''), (N'S_EXT_Temperatura', 308, N''), (N'S_EXT_Value_Gaz', 309, N''), (N'S_EXT_Wentylator', 310, N''), (N'S_EXT_Wilgotnosc', 311, N''), (N'S_EXT_Wyliczeniowy', 312, N''),
    (N'S_EXT_Zasilacz', 313, N''), (N'S_INT_24_Power_2', 314, N''), (N'S_INT_RS_LEVEL', 315, N''), (N'S_INT_Stan_skrzyn_pap', 316, N''), (N'S_INT_Temperat_Kurnik', 317, N''), (N'S_INT_Temperat_Radio', 318, N''), (N'S_INT_Zas_Radio_main', 319, N''), (N'S_cBinarne', 320, N''), (N'S_cPoziomCieczy', 321, N''), (N'S_cSileDzwigniowy', 322, N''),
    (N'SatCnt', 323, N''), (N'Satelites', 324, N''), (N'SatelitesCount', 325, N''), (N'SatellitesVisb', 326, N''), (N'Scalar', 327, N''), (N'Screen', 328, N''), (N'Seismic', 329, N''), (N'Sejsmiczny', 330, N''), (N'SensorCBSens', 331, N''), (N'SensorCompoundBinary', 332, N''),
    (N'SensorCompoundCondition', 333, N''), (N'SensorCompoundCount', 334, N''), (N'SensorInternetBin', 335, N''), (N'SensorTemp', 336, N''), (N'SensorTing', 337, N''), (N'ServBrake', 338, N''), (N'Shock', 339, N''), (N'SirenAuxOut', 340, N''), (N'Siren_NC', 341, N''), (N'Siren_ONOFF', 342, N''),
    (N'Siren_PWM', 343, N''), (N'Speed', 344, N''), (N'SpeedCAN', 345, N''), (N'SpeedEcm', 346, N''), (N'SpeedGps', 347, N''), (N'SpeedGPSGSM', 348, N''), (N'Speedmeter', 349, N''), (N'StanNapedu', 350, N''), (N'Stan_awaryjny_ADR', 351, N''), (N'Stop', 352, N''),
    (N'StopCurr', 353, N''), (N'String', 354, N''), (N'SumaBinarnaVT3xx', 355, N''), (N'Surface', 356, N''), (N'T', 357, N''), (N'TAHO', 358, N''), (N'TEMPERAT', 359, N''), (N'TEMPERAT2', 360, N''), (N'THP', 361, N''), (N'THUMD', 362, N''),
    (N'TIN', 363, N''), (N'TSE', 364, N''), (N'TSE_SCALE', 365, N''), (N'TachoDevice', 366, N''), (N'TachoGTS', 367, N''), (N'Tachograph', 368, N''), (N'TankLow', 369, N''), (N'Temp', 370, N''), (N'TempCrystal', 371, N''), (N'TempExt1', 372, N''),
    (N'TempExt1WM', 373, N''), (N'TempExt1_2', 374, N''), (N'TempExt2', 375, N''), (N'TempRfid', 376, N''), (N'TempVT3xx', 377, N''), (N'TempWOD', 378, N''), (N'TempWODInt', 379, N''), (N'TempWew', 380, N''), (N'Temp_Ext', 381, N''), (N'TemperatureCAN', 383, N''),
    (N'TemperatureInt', 384, N''), (N'TemperatureQPod', 385, N''), (N'Terminal', 386, N''), (N'Timeout', 387, N''), (N'Timers', 388, N''), (N'TorlafenOscVT3xx', 389, N''), (N'TotMilParam', 390, N''), (N'TrailerIface', 391, N''), (N'TransCAN', 392, N''), (N'Trip', 393, N''),
    (N'TripMil', 394, N''), (N'TurnSignalLeft', 395, N''), (N'TurnSignalRight', 396, N''), (N'U', 397, N''), (N'UDS', 398, N''), (N'UnbVibrSensor', 399, N''), (N'UniversalFuel', 400, N''), (N'Unknown', 401, N''), (N'UnlockTime', 402, N''), (N'UrzadzFiskalny', 403, N''),
    (N'UrzadzFiskalnyCan', 404, N''), (N'V_ANALOGE', 405, N''), (N'V_USTAW_TSE', 406, N''), (N'Valve', 407, N''), (N'ViDataCfg', 408, N''), (N'VibrationSensor', 409, N''), (N'Virt', 410, N''), (N'Voltage', 411, N''), (N'VoltageInt', 412, N''), (N'VoltageInt16', 413, N''),
    (N'VoltageInt32', 414, N''), (N'VoltageInt64', 415, N''), (N'VoltageInternalInt32', 416, N''), (N'VoltageSabotaga', 417, N''), (N'VoltageSabotagaInt', 418, N''), (N'VoltageTube', 419, N''), (N'Volume', 420, N''), (N'Weigher', 421, N''), (N'WektorPrzyspieszeniaVer1', 422, N''), (N'WheelSpeed', 423, N''),
    (N'Wibracyjny', 424, N''), (N'Wirtualny', 425, N''), (N'ZELIWO', 426, N''), (N'ZESx', 427, N''), (N'ZESx02', 428, N''), (N'iBut', 429, N''), (N'sci_Odometr', 430, N''), (N'stBinaryEvent', 431, N''), (N'teltonikaInternalCellId', 432, N''), (N'teltonikaInternalExtPwr', 433, N''),
    (N'teltonikaInternalFrequency', 434, N''), (N'teltonikaInternalMileage', 435, N''), (N'teltonikaInternalPwr', 436, N''), (N'teltonikaInternalTemperature', 437, N''), (N'v_imp_precyz', 438, N''), (N'v_imp_struna', 439, N''), (N'v_temperatura', 440, N''), (N'v_volt_nisko', 441, N''), (N'v_volt_wysoko', 442, N''), (N'AccelPedal', 443, N''),
    (N'AccelerometerR', 444, N''), (N'Analogic', 445, N'');
CREATE TABLE [dbo].[ParamUnits] ([idJM] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [symbol] NVARCHAR(15) NOT NULL);
CREATE TABLE [dbo].[ParamSubtypes] ([idParamSubtype] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[AggregationValues] ([idAggregateValue] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [isUserDefined] BIT NOT NULL DEFAULT (0));
-- The predefined aggregation values (Torlafen.DataTypes.AggregateValues).
INSERT INTO [dbo].[AggregationValues] ([name], [isUserDefined]) VALUES (N'Moving vehicle', 0), (N'Vehicle work', 0), (N'Effective work', 0), (N'In area', 0), (N'Last value', 0);
CREATE TABLE [dbo].[FMSyncCounter] ([idSyncCounter] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [idMeasureObject] INT NOT NULL, [readTime] DATETIME NOT NULL, [counterF] FLOAT NOT NULL, [counter] INT NULL, [writeTime] DATETIME NOT NULL DEFAULT (GETDATE()), [idUser] INT NULL, [idSyncType] INT NOT NULL, [idCounterType] INT NOT NULL);
GO
-- A reading stands under two names: counterF (the fleet windows, RASL_PO_JO) and counter, its whole
-- number (the server's aggregation, RDZPD_POD and RZZPMT_PO); the trigger keeps counter to counterF.
CREATE TRIGGER [dbo].[FMSyncCounter_Counter] ON [dbo].[FMSyncCounter] AFTER INSERT, UPDATE AS
UPDATE [dbo].[FMSyncCounter] SET [counter] = CONVERT(INT, [counterF]) WHERE [idSyncCounter] IN (SELECT i.[idSyncCounter] FROM inserted i);
GO
CREATE TABLE [dbo].[ExpenseTags] ([idExpenseTag] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[FMEquipment] ([idEquipment] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[RFIDTypes] ([idRFIDType] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL);
CREATE TABLE [dbo].[TaskTypes] ([idTaskType] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [remindBefore] INT NULL, [period] BIGINT NULL);
CREATE TABLE [dbo].[MObjectTaskEvents] ([idTaskEvent] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [idTaskType] INT NOT NULL, [idUser] INT NULL, [idMeasureObject] INT NULL, [expireTime] DATETIME NOT NULL, [state] TINYINT NOT NULL DEFAULT (0), [startTime] DATETIME NULL, [stopTime] DATETIME NULL, [info] NVARCHAR(MAX) NULL, [msgType] TINYINT NULL);
CREATE TABLE [dbo].[AlarmTypes] ([idAlarmType] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NOT NULL, [typeGroup] TINYINT NOT NULL, [symbol] NVARCHAR(15) NULL, [params] XML NULL);
-- The standard alarm types the alarm wizard adds without parameters, under their EStandardAlarms numbers (typeGroup 1).
SET IDENTITY_INSERT [dbo].[AlarmTypes] ON;
INSERT INTO [dbo].[AlarmTypes] ([idAlarmType], [name], [typeGroup], [symbol]) VALUES (58, N'Włączenie zapłonu', 1, N'IGNITION_ON'), (57, N'Wyłączenie zapłonu', 1, N'IGNITION_OFF'),
    (37, N'Rozpoczęcie jazdy', 1, N'DRIVE_START'), (38, N'Zakończenie jazdy', 1, N'DRIVE_STOP'), (34, N'Restart urządzenia', 1, N'DEVICE_RESTART');
SET IDENTITY_INSERT [dbo].[AlarmTypes] OFF;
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
INSERT INTO [dbo].[Users] ([idUser], [userName], [login], [rightLevel], [grants]) VALUES (NULL, N'galtavanadmin', N'torlafen_galtavanadmin', 7, NULL);
INSERT INTO [dbo].[RelUserOwner] ([idDbUser], [idOwner]) VALUES (1, 1);
GO
-- The table type of the id lists the code sends as table-valued parameters (TypeName dbo.IdsType).
CREATE TYPE [dbo].[IdsType] AS TABLE ([ObjectID] INT NOT NULL);
GO
