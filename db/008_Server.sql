-- Part 008 (the application server's DatabaseMgr): what it reads and writes in the product database.
-- Device sensors and their configuration (DatabaseMgr.GetDevicesConfig / GetSensorsConfig).
CREATE TABLE [dbo].[Sensors] ([idSensor] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [name] NVARCHAR(50) NULL, [idSensorType] INT NOT NULL);
CREATE TABLE [dbo].[SensorsConfig] ([idSensor] INT NOT NULL PRIMARY KEY, [params] XML NULL, [calibration] XML NULL);
CREATE TABLE [dbo].[CompoundSensors] ([idSensor] INT NOT NULL, [idPrimarySensors] INT NOT NULL);
-- Stored values (Values*) and the last value of each parameter (LValues*), one table a parameter kind.
CREATE TABLE [dbo].[ValuesFuel] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] REAL NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesVoltage] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] REAL NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesAnalog] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] REAL NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesDistance] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] REAL NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesTemperature] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] REAL NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesSpeed] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] REAL NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesDirection] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] REAL NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesElectricCurrent] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] REAL NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesRotation] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] REAL NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesHumidity] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] REAL NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesPressure] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] REAL NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesMove] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] REAL NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesDigital] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] BIGINT NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesVisibleSatelites] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] BIGINT NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesGSMLevel] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [value] BIGINT NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[ValuesBinary] ([idParameter] INT NOT NULL, [startTime] DATETIME NOT NULL, [stopTime] DATETIME NOT NULL, [value] BIT NULL, PRIMARY KEY ([idParameter], [startTime]));
CREATE TABLE [dbo].[ValuesRFID] ([idParameter] INT NOT NULL, [startTime] DATETIME NOT NULL, [stopTime] DATETIME NOT NULL, [value] BIGINT NULL, [idUser] INT NULL, [idObject] INT NULL, [idTable] INT NULL, PRIMARY KEY ([idParameter], [startTime]));
CREATE TABLE [dbo].[ValuesLocation] ([idParameter] INT NOT NULL, [time] DATETIME NOT NULL, [latitude] FLOAT NULL, [longitude] FLOAT NULL, PRIMARY KEY ([idParameter], [time]));
CREATE TABLE [dbo].[LValuesFuel] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] REAL NULL);
CREATE TABLE [dbo].[LValuesVoltage] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] REAL NULL);
CREATE TABLE [dbo].[LValuesAnalog] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] REAL NULL);
CREATE TABLE [dbo].[LValuesDistance] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] REAL NULL);
CREATE TABLE [dbo].[LValuesTemperature] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] REAL NULL);
CREATE TABLE [dbo].[LValuesSpeed] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] REAL NULL);
CREATE TABLE [dbo].[LValuesDirection] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] REAL NULL);
CREATE TABLE [dbo].[LValuesElectricCurrent] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] REAL NULL);
CREATE TABLE [dbo].[LValuesRotation] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] REAL NULL);
CREATE TABLE [dbo].[LValuesHumidity] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] REAL NULL);
CREATE TABLE [dbo].[LValuesPressure] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] REAL NULL);
CREATE TABLE [dbo].[LValuesMove] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] REAL NULL);
CREATE TABLE [dbo].[LValuesDigital] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] BIGINT NULL);
CREATE TABLE [dbo].[LValuesVisibleSatelites] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [value] SMALLINT NULL);
CREATE TABLE [dbo].[LValuesBinary] ([idParameter] INT NOT NULL PRIMARY KEY, [startTime] DATETIME NOT NULL, [stopTime] DATETIME NOT NULL, [value] BIT NULL);
CREATE TABLE [dbo].[LValuesRFID] ([idParameter] INT NOT NULL PRIMARY KEY, [startTime] DATETIME NOT NULL, [stopTime] DATETIME NOT NULL, [value] BIGINT NULL);
CREATE TABLE [dbo].[LValuesLocation] ([idParameter] INT NOT NULL PRIMARY KEY, [time] DATETIME NOT NULL, [latitude] FLOAT NULL, [longitude] FLOAT NULL);
GO
-- DatabaseMgr writes the values and reads the last ones back at its start (GetLastValuesFromDB), as
-- 038 StatusValues does: the newest row of each parameter written to a Values* table is kept in its
-- LValues* table (a binary or RFID run as its UPDATE of stopTime extends it).
CREATE TRIGGER [dbo].[LValuesFuel_Keep] ON [dbo].[ValuesFuel] AFTER INSERT AS
DELETE FROM [dbo].[LValuesFuel] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesFuel].[time]);
INSERT INTO [dbo].[LValuesFuel] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesFuel] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesVoltage_Keep] ON [dbo].[ValuesVoltage] AFTER INSERT AS
DELETE FROM [dbo].[LValuesVoltage] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesVoltage].[time]);
INSERT INTO [dbo].[LValuesVoltage] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesVoltage] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesAnalog_Keep] ON [dbo].[ValuesAnalog] AFTER INSERT AS
DELETE FROM [dbo].[LValuesAnalog] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesAnalog].[time]);
INSERT INTO [dbo].[LValuesAnalog] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesAnalog] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesDistance_Keep] ON [dbo].[ValuesDistance] AFTER INSERT AS
DELETE FROM [dbo].[LValuesDistance] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesDistance].[time]);
INSERT INTO [dbo].[LValuesDistance] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesDistance] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesTemperature_Keep] ON [dbo].[ValuesTemperature] AFTER INSERT AS
DELETE FROM [dbo].[LValuesTemperature] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesTemperature].[time]);
INSERT INTO [dbo].[LValuesTemperature] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesTemperature] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesSpeed_Keep] ON [dbo].[ValuesSpeed] AFTER INSERT AS
DELETE FROM [dbo].[LValuesSpeed] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesSpeed].[time]);
INSERT INTO [dbo].[LValuesSpeed] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesSpeed] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesDirection_Keep] ON [dbo].[ValuesDirection] AFTER INSERT AS
DELETE FROM [dbo].[LValuesDirection] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesDirection].[time]);
INSERT INTO [dbo].[LValuesDirection] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesDirection] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesElectricCurrent_Keep] ON [dbo].[ValuesElectricCurrent] AFTER INSERT AS
DELETE FROM [dbo].[LValuesElectricCurrent] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesElectricCurrent].[time]);
INSERT INTO [dbo].[LValuesElectricCurrent] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesElectricCurrent] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesRotation_Keep] ON [dbo].[ValuesRotation] AFTER INSERT AS
DELETE FROM [dbo].[LValuesRotation] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesRotation].[time]);
INSERT INTO [dbo].[LValuesRotation] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesRotation] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesHumidity_Keep] ON [dbo].[ValuesHumidity] AFTER INSERT AS
DELETE FROM [dbo].[LValuesHumidity] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesHumidity].[time]);
INSERT INTO [dbo].[LValuesHumidity] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesHumidity] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesPressure_Keep] ON [dbo].[ValuesPressure] AFTER INSERT AS
DELETE FROM [dbo].[LValuesPressure] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesPressure].[time]);
INSERT INTO [dbo].[LValuesPressure] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesPressure] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesMove_Keep] ON [dbo].[ValuesMove] AFTER INSERT AS
DELETE FROM [dbo].[LValuesMove] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesMove].[time]);
INSERT INTO [dbo].[LValuesMove] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesMove] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesDigital_Keep] ON [dbo].[ValuesDigital] AFTER INSERT AS
DELETE FROM [dbo].[LValuesDigital] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesDigital].[time]);
INSERT INTO [dbo].[LValuesDigital] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesDigital] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesVisibleSatelites_Keep] ON [dbo].[ValuesVisibleSatelites] AFTER INSERT AS
DELETE FROM [dbo].[LValuesVisibleSatelites] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesVisibleSatelites].[time]);
INSERT INTO [dbo].[LValuesVisibleSatelites] ([idParameter], [time], [value]) SELECT i.[idParameter], i.[time], i.[value] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesVisibleSatelites] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesLocation_Keep] ON [dbo].[ValuesLocation] AFTER INSERT AS
DELETE FROM [dbo].[LValuesLocation] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[time] >= [LValuesLocation].[time]);
INSERT INTO [dbo].[LValuesLocation] ([idParameter], [time], [latitude], [longitude]) SELECT i.[idParameter], i.[time], i.[latitude], i.[longitude] FROM inserted i
    WHERE i.[time] = (SELECT MAX(j.[time]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesLocation] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesBinary_Keep] ON [dbo].[ValuesBinary] AFTER INSERT, UPDATE AS
DELETE FROM [dbo].[LValuesBinary] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[startTime] >= [LValuesBinary].[startTime]);
INSERT INTO [dbo].[LValuesBinary] ([idParameter], [startTime], [stopTime], [value]) SELECT i.[idParameter], i.[startTime], i.[stopTime], i.[value] FROM inserted i
    WHERE i.[startTime] = (SELECT MAX(j.[startTime]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesBinary] l WHERE l.[idParameter] = i.[idParameter]);
GO
CREATE TRIGGER [dbo].[LValuesRFID_Keep] ON [dbo].[ValuesRFID] AFTER INSERT, UPDATE AS
DELETE FROM [dbo].[LValuesRFID] WHERE [idParameter] IN (SELECT i.[idParameter] FROM inserted i WHERE i.[startTime] >= [LValuesRFID].[startTime]);
INSERT INTO [dbo].[LValuesRFID] ([idParameter], [startTime], [stopTime], [value]) SELECT i.[idParameter], i.[startTime], i.[stopTime], i.[value] FROM inserted i
    WHERE i.[startTime] = (SELECT MAX(j.[startTime]) FROM inserted j WHERE j.[idParameter] = i.[idParameter])
    AND NOT EXISTS (SELECT 1 FROM [dbo].[LValuesRFID] l WHERE l.[idParameter] = i.[idParameter]);
GO
-- Users (DatabaseMgr.AddUser / ModUser, run in the client's database): the SQL login the client signs
-- in with (a user of the product and configuration databases, db_owner as the seeded login) and its
-- Users row, logged for the users cache (167). The return value is AddUserDBErrorCodes /
-- ModUserDBErrorCodes: 1 login exists, 2 user exists, 3 no such worker; 1 no such login, 2 no such user.
CREATE PROCEDURE [dbo].[createDBUser] @login VARCHAR(50), @userName VARCHAR(50), @password VARCHAR(128), @rightLevel SMALLINT, @idUser INT, @dbName VARCHAR(128), @grants INT, @idDbUser INT OUTPUT
AS
BEGIN
    IF EXISTS (SELECT 1 FROM sys.sql_logins WHERE [name] = @login) RETURN 1;
    IF EXISTS (SELECT 1 FROM [dbo].[Users] WHERE [login] = @login) RETURN 2;
    IF @idUser IS NOT NULL AND NOT EXISTS (SELECT 1 FROM [dbo].[WorkersNew] WHERE [idUser] = @idUser) RETURN 3;
    EXEC sp_addlogin @loginame = @login, @passwd = @password, @defdb = @dbName;
    EXEC sp_grantdbaccess @loginame = @login;
    EXEC sp_addrolemember @rolename = N'db_owner', @membername = @login;
    EXEC [Ext_CommonData].[dbo].[sp_grantdbaccess] @loginame = @login;
    EXEC [Ext_CommonData].[dbo].[sp_addrolemember] @rolename = N'db_owner', @membername = @login;
    INSERT INTO [dbo].[Users] ([idUser], [userName], [login], [rightLevel], [grants]) VALUES (@idUser, @userName, @login, @rightLevel, @grants);
    SET @idDbUser = CAST(SCOPE_IDENTITY() AS INT);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (167, @idDbUser, 1);
    RETURN 0;
END
GO
-- A NULL password keeps the login's password.
CREATE PROCEDURE [dbo].[modDBUser] @login VARCHAR(50), @userName VARCHAR(50), @password VARCHAR(128), @rightLevel SMALLINT, @idDbUser INT, @grants INT
AS
BEGIN
    IF NOT EXISTS (SELECT 1 FROM sys.sql_logins WHERE [name] = @login) RETURN 1;
    IF NOT EXISTS (SELECT 1 FROM [dbo].[Users] WHERE [idDbUser] = @idDbUser AND [login] = @login) RETURN 2;
    IF @password IS NOT NULL EXEC sp_password @old = NULL, @new = @password, @loginame = @login;
    UPDATE [dbo].[Users] SET [userName] = @userName, [rightLevel] = @rightLevel, [grants] = @grants WHERE [idDbUser] = @idDbUser;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (167, @idDbUser, 2);
    RETURN 0;
END
