-- Card files (part 014): the procedures the card-file windows call for workers, organisational
-- units, trailers and users' links. The tables are those of 025_Kernel.sql. Each procedure of the
-- first three writes a Logs row (idTable = the cache id, operation 1 add, 2 modify, 3 delete) so the
-- client caches refresh: 42 workers, 31 organisational units, 155 trailers.
-- Workers: the person row is made first (its identity is the worker's id), addPerson then fills it.
CREATE PROCEDURE [dbo].[addWorkerNew] @idOwner INT, @idAppointment INT, @globalID NVARCHAR(50), @PrivRoutesPermission BIT, @IdMPK INT, @idUser INT OUTPUT
AS
BEGIN
    INSERT INTO [dbo].[Persons] ([name]) VALUES (NULL);
    SET @idUser = CAST(SCOPE_IDENTITY() AS INT);
    INSERT INTO [dbo].[WorkersNew] ([idUser], [archived], [idAppointment], [globalId], [idOwner], [PrivRoutesPermission], [IdMPK])
    VALUES (@idUser, 0, @idAppointment, @globalID, @idOwner, @PrivRoutesPermission, @IdMPK);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (42, @idUser, 1);
END
GO
CREATE PROCEDURE [dbo].[addPerson] @idPerson INT, @name NVARCHAR(50), @lastName NVARCHAR(50), @acronym NVARCHAR(10), @idCountry INT, @idState INT, @city NVARCHAR(50), @postCode NVARCHAR(10), @post NVARCHAR(50), @streetAddr NVARCHAR(100), @phone NVARCHAR(50), @cellPhone NVARCHAR(50), @idCard NVARCHAR(30), @driverLic NVARCHAR(30), @email NVARCHAR(150), @pesel NVARCHAR(20), @photo VARBINARY(MAX), @dateOfBirth DATETIME
AS
BEGIN
    UPDATE [dbo].[Persons] SET [name] = @name, [lastName] = @lastName, [acronym] = @acronym, [idCountry] = @idCountry,
        [idCard] = @idCard, [email] = @email, [pesel] = @pesel, [cellPhone] = @cellPhone, [dateOfBirth] = @dateOfBirth,
        [idState] = @idState, [city] = @city, [postCode] = @postCode, [post] = @post, [streetAddr] = @streetAddr,
        [phone] = @phone, [driverLic] = @driverLic, [photo] = @photo
    WHERE [idUser] = @idPerson;
END
GO
CREATE PROCEDURE [dbo].[modWorkerNew] @idUser INT, @idOwner INT, @idAppointment INT, @globalID NVARCHAR(50), @archived TINYINT, @PrivRoutesPermission BIT, @IdMPK INT
AS
BEGIN
    UPDATE [dbo].[WorkersNew] SET [idOwner] = @idOwner, [idAppointment] = @idAppointment, [globalId] = @globalID, [archived] = @archived,
        [PrivRoutesPermission] = @PrivRoutesPermission, [IdMPK] = @IdMPK
    WHERE [idUser] = @idUser;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (42, @idUser, 2);
END
GO
CREATE PROCEDURE [dbo].[modPerson] @idUserP INT, @name NVARCHAR(50), @lastName NVARCHAR(50), @acronym NVARCHAR(10), @idCountry INT, @idState INT, @city NVARCHAR(50), @postCode NVARCHAR(10), @post NVARCHAR(50), @streetAddr NVARCHAR(100), @phone NVARCHAR(50), @cellPhone NVARCHAR(50), @archivedDup TINYINT, @idCard NVARCHAR(30), @driverLic NVARCHAR(30), @email NVARCHAR(150), @pesel NVARCHAR(20), @photo VARBINARY(MAX), @dateOfBirth DATETIME
AS
BEGIN
    UPDATE [dbo].[Persons] SET [name] = @name, [lastName] = @lastName, [acronym] = @acronym, [idCountry] = @idCountry,
        [idCard] = @idCard, [email] = @email, [pesel] = @pesel, [cellPhone] = @cellPhone, [dateOfBirth] = @dateOfBirth,
        [idState] = @idState, [city] = @city, [postCode] = @postCode, [post] = @post, [streetAddr] = @streetAddr,
        [phone] = @phone, [driverLic] = @driverLic, [photo] = @photo
    WHERE [idUser] = @idUserP;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (42, @idUserP, 2);
END
GO
CREATE PROCEDURE [dbo].[delWorker] @idUser INT
AS
BEGIN
    DELETE FROM [dbo].[WorkersRFID] WHERE [idWorker] = @idUser;
    DELETE FROM [dbo].[WorkersNew] WHERE [idUser] = @idUser;
    DELETE FROM [dbo].[Persons] WHERE [idUser] = @idUser;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (42, @idUser, 3);
END
GO
CREATE PROCEDURE [dbo].[archiveWorker] @idUser INT
AS
BEGIN
    UPDATE [dbo].[WorkersNew] SET [archived] = 1 WHERE [idUser] = @idUser;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (42, @idUser, 2);
END
GO
CREATE PROCEDURE [dbo].[restoreWorker] @idUser INT
AS
BEGIN
    UPDATE [dbo].[WorkersNew] SET [archived] = 0 WHERE [idUser] = @idUser;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (42, @idUser, 2);
END
GO
CREATE PROCEDURE [dbo].[addWorkerRfidNew] @idWorker INT, @rfid BIGINT, @rfidText NVARCHAR(50), @idRfidType INT, @applyDate DATETIME, @expireDate DATETIME, @idCountry INT
AS
BEGIN
    INSERT INTO [dbo].[WorkersRFID] ([idWorker], [rfid], [rfidText], [idRFIDType], [applyDate], [expireDate])
    VALUES (@idWorker, @rfid, @rfidText, @idRfidType, @applyDate, @expireDate);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (42, @idWorker, 2);
END
GO
CREATE PROCEDURE [dbo].[modWorkerRfidNew] @idWorker INT, @rfid BIGINT, @currentApplyDate DATETIME, @idRfidType INT, @newApplyDate DATETIME, @newExpireDate DATETIME, @idCountry INT
AS
BEGIN
    UPDATE [dbo].[WorkersRFID] SET [idRFIDType] = @idRfidType, [applyDate] = @newApplyDate, [expireDate] = @newExpireDate
    WHERE [idWorker] = @idWorker AND [rfid] = @rfid AND [applyDate] = @currentApplyDate;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (42, @idWorker, 2);
END
GO
CREATE PROCEDURE [dbo].[delWorkerRfidNew] @idWorker INT, @rfid BIGINT, @currentApplyDate DATETIME
AS
BEGIN
    DELETE FROM [dbo].[WorkersRFID] WHERE [idWorker] = @idWorker AND [rfid] = @rfid AND [applyDate] = @currentApplyDate;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (42, @idWorker, 2);
END
GO
-- Organisational units (Owners with their stamp).
CREATE PROCEDURE [dbo].[addOwner] @name NVARCHAR(150), @ownerType INT, @idOwnerParent INT, @nameL1 NVARCHAR(150), @nameL2 NVARCHAR(150), @nip NVARCHAR(20), @regon NVARCHAR(20), @idCountry INT, @idState INT, @city NVARCHAR(50), @postCode NVARCHAR(10), @post NVARCHAR(50), @streetAddr NVARCHAR(100), @phone NVARCHAR(50), @fax NVARCHAR(50), @email NVARCHAR(150), @url NVARCHAR(150), @registerInfo XML, @idOwner INT OUTPUT, @idArea INT, @idExternalSys INT, @idMPK INT
AS
BEGIN
    INSERT INTO [dbo].[Owners] ([name], [idOwnerParent], [archived], [OwnerType]) VALUES (@name, @idOwnerParent, 0, @ownerType);
    SET @idOwner = CAST(SCOPE_IDENTITY() AS INT);
    INSERT INTO [dbo].[OwnerStamp] ([idOwner], [nameL1], [nameL2], [city], [idCountry], [idArea], [nip], [regon], [idState], [postCode], [post],
        [streetAddr], [phone], [fax], [email], [url], [registerInfo], [idExternalSys], [idMPK])
    VALUES (@idOwner, @nameL1, @nameL2, @city, @idCountry, @idArea, @nip, @regon, @idState, @postCode, @post,
        @streetAddr, @phone, @fax, @email, @url, @registerInfo, @idExternalSys, @idMPK);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (31, @idOwner, 1);
END
GO
CREATE PROCEDURE [dbo].[modOwner] @idOwner INT, @name NVARCHAR(150), @idOwnerParent INT
AS
BEGIN
    UPDATE [dbo].[Owners] SET [name] = @name, [idOwnerParent] = @idOwnerParent WHERE [idOwner] = @idOwner;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (31, @idOwner, 2);
END
GO
CREATE PROCEDURE [dbo].[modOwnerStamp] @idOwner1 INT, @nameL1 NVARCHAR(150), @nameL2 NVARCHAR(150), @nip NVARCHAR(20), @regon NVARCHAR(20), @idCountry INT, @idState INT, @city NVARCHAR(50), @postCode NVARCHAR(10), @post NVARCHAR(50), @streetAddr NVARCHAR(100), @phone NVARCHAR(50), @fax NVARCHAR(50), @email NVARCHAR(150), @url NVARCHAR(150), @registerInfo XML, @idArea INT, @idExternalSys INT, @idMPK INT
AS
BEGIN
    DELETE FROM [dbo].[OwnerStamp] WHERE [idOwner] = @idOwner1;
    INSERT INTO [dbo].[OwnerStamp] ([idOwner], [nameL1], [nameL2], [city], [idCountry], [idArea], [nip], [regon], [idState], [postCode], [post],
        [streetAddr], [phone], [fax], [email], [url], [registerInfo], [idExternalSys], [idMPK])
    VALUES (@idOwner1, @nameL1, @nameL2, @city, @idCountry, @idArea, @nip, @regon, @idState, @postCode, @post,
        @streetAddr, @phone, @fax, @email, @url, @registerInfo, @idExternalSys, @idMPK);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (31, @idOwner1, 2);
END
GO
CREATE PROCEDURE [dbo].[delOwner] @idOwner INT
AS
BEGIN
    DELETE FROM [dbo].[OwnerStamp] WHERE [idOwner] = @idOwner;
    DELETE FROM [dbo].[Owners] WHERE [idOwner] = @idOwner;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (31, @idOwner, 3);
END
GO
CREATE PROCEDURE [dbo].[archiveOwner] @idOwner INT
AS
BEGIN
    UPDATE [dbo].[Owners] SET [archived] = 1 WHERE [idOwner] = @idOwner;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (31, @idOwner, 2);
END
GO
CREATE PROCEDURE [dbo].[restoreOwner] @idOwner INT
AS
BEGIN
    UPDATE [dbo].[Owners] SET [archived] = 0 WHERE [idOwner] = @idOwner;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (31, @idOwner, 2);
END
GO
-- Trailers.
CREATE PROCEDURE [dbo].[addTrailer] @idOwner INT, @name NVARCHAR(50), @rfid BIGINT, @idTrailer INT OUTPUT
AS
BEGIN
    INSERT INTO [dbo].[Trailers] ([name], [idOwner], [rfid], [archived]) VALUES (@name, @idOwner, @rfid, 0);
    SET @idTrailer = CAST(SCOPE_IDENTITY() AS INT);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (155, @idTrailer, 1);
END
GO
CREATE PROCEDURE [dbo].[modTrailer] @idTrailer INT, @idOwner INT, @name NVARCHAR(50), @rfid BIGINT, @archived BIT
AS
BEGIN
    UPDATE [dbo].[Trailers] SET [idOwner] = @idOwner, [name] = @name, [rfid] = @rfid, [archived] = @archived WHERE [idTrailer] = @idTrailer;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (155, @idTrailer, 2);
END
GO
CREATE PROCEDURE [dbo].[delTrailer] @idTrailer INT
AS
BEGIN
    DELETE FROM [dbo].[Trailers] WHERE [idTrailer] = @idTrailer;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (155, @idTrailer, 3);
END
GO
-- Users' units and form rights (FEditUser, BaseUsersSave.SaveRel): the user's links deleted, then added.
CREATE PROCEDURE [dbo].[delRelUserOwner] @idDbUser INT
AS
BEGIN
    DELETE FROM [dbo].[RelUserOwner] WHERE [idDbUser] = @idDbUser;
END
GO
CREATE PROCEDURE [dbo].[addRelUserOwner] @idDbUser INT, @idOwner INT
AS
BEGIN
    INSERT INTO [dbo].[RelUserOwner] ([idDbUser], [idOwner]) VALUES (@idDbUser, @idOwner);
END
GO
CREATE PROCEDURE [dbo].[delFormRightsUser] @idDbUser INT
AS
BEGIN
    DELETE FROM [dbo].[RelUserForm] WHERE [idDbUser] = @idDbUser;
END
GO
CREATE PROCEDURE [dbo].[addFormRights] @idDbUser INT, @idForm INT, @symbol NVARCHAR(50), @rights TINYINT
AS
BEGIN
    INSERT INTO [dbo].[RelUserForm] ([idDbUser], [idForm], [symbol], [rights]) VALUES (@idDbUser, @idForm, @symbol, @rights);
END
GO
-- Vehicle reservations (FReservationCars, BaseVehicleReservation): one row a reservation of a
-- vehicle for a worker over a time range; idUser is the user who made it.
CREATE TABLE [dbo].[VehicleReservations] (
    [idReservation] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idMeasureObject] INT NOT NULL,
    [idWorker] INT NOT NULL,
    [idUser] INT NOT NULL,
    [startTime] DATETIME NOT NULL,
    [endTime] DATETIME NOT NULL,
    [description] NVARCHAR(500) NULL
);
GO
-- Solrinia fuel-card transactions (SolriniaFleetCanv, Torlafen.Utils.CommonClasses.Fleet):
-- details is the transaction as Solrinia sent it (XML); idMeasureObject and idExpense are the
-- vehicle and the FMVehicleExpenses row it was matched to, NULL while unmatched.
CREATE TABLE [dbo].[FuelBuyTransactions] (
    [idTransaction] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idMeasureObject] INT NULL,
    [idExpense] INT NULL,
    [transactionDate] DATETIME NOT NULL,
    [details] NVARCHAR(MAX) NULL
);
GO
-- The Solrinia accounts the transactions are fetched with (BaseSolriniaDB); state 1 working,
-- 2 refused, other waiting.
CREATE TABLE [dbo].[SolriniaAccounts] (
    [idAccount] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [userName] NVARCHAR(100) NOT NULL,
    [state] INT NOT NULL
);
GO
-- Fleet events of an organisational unit: a unit they name is not deleted (BaseJODelete.HasFMEvents).
CREATE TABLE [dbo].[FMOwnerEvents] ([idOwnerEvent] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [idOwner] INT NOT NULL);
GO
-- Reports the automatic mail reports generated (FMailRepDetail, BaseGeneratedReport): one row a
-- generated report of a MailReports row (genTime: how long it took, in seconds), and the workers
-- it was mailed to.
CREATE TABLE [dbo].[GeneratedReports] (
    [idGenReport] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idMailReport] INT NOT NULL,
    [genTime] INT NOT NULL,
    [genDate] DATETIME NOT NULL,
    [rangeStart] DATETIME NOT NULL,
    [rangeStop] DATETIME NOT NULL
);
GO
CREATE TABLE [dbo].[RelWorkersGeneratedReports] ([idGenReport] INT NOT NULL, [idWorker] INT NOT NULL);
GO
-- e-TOLL balance alerts (FEditETollBalanceAlertDefinitions, ETollBalanceDatabaseHelper): an alert
-- when the balance of an e-TOLL account falls below alertAmount, and the workers it goes to
-- (msgType: Torlafen.DataTypes.AlarmMsgType flags). Deleting archives the row; a deleted alert
-- takes its receivers with it. The new keys are the procedures' return values.
CREATE TABLE [dbo].[ETollBalanceAlertDefinition] (
    [idETollBalanceAlertDefinition] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idETollBalance] INT NOT NULL,
    [alertAmount] INT NOT NULL,
    [isDefault] BIT NOT NULL DEFAULT (0),
    [archived] BIT NOT NULL DEFAULT (0)
);
GO
CREATE TABLE [dbo].[ETollBalanceAlertReceiver] (
    [idETollBalanceAlertReceiver] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idETollBalanceAlertDefinition] INT NOT NULL,
    [idWorker] INT NOT NULL,
    [msgType] TINYINT NOT NULL,
    [archived] BIT NOT NULL DEFAULT (0)
);
GO
CREATE PROCEDURE [dbo].[addETollBalanceAlertDefinition] @idETollBalance INT, @alertAmount INT
AS
BEGIN
    INSERT INTO [dbo].[ETollBalanceAlertDefinition] ([idETollBalance], [alertAmount], [isDefault], [archived]) VALUES (@idETollBalance, @alertAmount, 0, 0);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modETollBalanceAlertDefinition] @idETollBalanceAlertDefinition INT, @alertAmount INT
AS
BEGIN
    UPDATE [dbo].[ETollBalanceAlertDefinition] SET [alertAmount] = @alertAmount WHERE [idETollBalanceAlertDefinition] = @idETollBalanceAlertDefinition;
END
GO
CREATE PROCEDURE [dbo].[delETollBalanceAlertDefinition] @idETollBalanceAlertDefinition INT
AS
BEGIN
    UPDATE [dbo].[ETollBalanceAlertReceiver] SET [archived] = 1 WHERE [idETollBalanceAlertDefinition] = @idETollBalanceAlertDefinition;
    UPDATE [dbo].[ETollBalanceAlertDefinition] SET [archived] = 1 WHERE [idETollBalanceAlertDefinition] = @idETollBalanceAlertDefinition;
END
GO
CREATE PROCEDURE [dbo].[addETollBalanceAlertReceiver] @idETollBalanceAlertDefinition INT, @idWorker INT, @msgType TINYINT
AS
BEGIN
    INSERT INTO [dbo].[ETollBalanceAlertReceiver] ([idETollBalanceAlertDefinition], [idWorker], [msgType], [archived]) VALUES (@idETollBalanceAlertDefinition, @idWorker, @msgType, 0);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modETollBalanceAlertReceiver] @idETollBalanceAlertReceiver INT, @msgType TINYINT
AS
BEGIN
    UPDATE [dbo].[ETollBalanceAlertReceiver] SET [msgType] = @msgType WHERE [idETollBalanceAlertReceiver] = @idETollBalanceAlertReceiver;
END
GO
CREATE PROCEDURE [dbo].[delEtollBalanceAlertReceiver] @idETollBalanceAlertReceiver INT
AS
BEGIN
    UPDATE [dbo].[ETollBalanceAlertReceiver] SET [archived] = 1 WHERE [idETollBalanceAlertReceiver] = @idETollBalanceAlertReceiver;
END
