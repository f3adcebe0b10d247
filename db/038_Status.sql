-- Part 038 (live status): the status groups of each database user, the SMS conversations with
-- drivers, the one-time notices set on a vehicle, and the last e-TOLL and SENT-GEO states the
-- status table shows.
-- Status groups (MOGroups): checkedInForms is a bit mask of the status windows the group is shown
-- on (Torlafen.Status.EStatusForms: 1 table, 2 map); icon is the index of the vehicle icon.
-- SMS: smsType as Torlafen.DataTypes.SMSType; state 0 waiting / new, 1 sent / read, 2 error,
-- 3 refused for the sending limit.
-- Notices (MObjectNotifications): notifiType 1 start, 2 stop, 3 area entry; state as
-- Torlafen.DataTypes.NoticeState; params the XML the notice window writes. Recipients' msgType
-- bits: 1 e-mail, 2 SMS, 8 push.
CREATE TABLE [dbo].[MOGroups] ([idGroup] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [idDbUser] INT NOT NULL, [name] NVARCHAR(50) NOT NULL,
    [colorBack] INT NOT NULL, [colorText] INT NOT NULL, [icon] INT NOT NULL, [checkedInForms] SMALLINT NOT NULL DEFAULT (0));
CREATE TABLE [dbo].[MOGroupObjects] ([idGroup] INT NOT NULL, [idMeasureObject] INT NOT NULL, PRIMARY KEY ([idGroup], [idMeasureObject]));
CREATE TABLE [dbo].[SMS] ([idSMS] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [smsType] TINYINT NOT NULL, [sendTime] DATETIME NOT NULL,
    [phone] NCHAR(20) NOT NULL, [message] NCHAR(160) NOT NULL, [state] TINYINT NOT NULL DEFAULT (0), [idUser] INT NULL);
CREATE TABLE [dbo].[MObjectNotifications] ([idNotification] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [idMeasureObject] INT NOT NULL,
    [idUser] INT NULL, [creationTime] DATETIME NOT NULL, [period] INT NOT NULL, [notifiType] TINYINT NOT NULL, [state] TINYINT NOT NULL,
    [params] XML NULL);
CREATE TABLE [dbo].[NotificationRecipients] ([idRecipient] INT IDENTITY(1,1) NOT NULL PRIMARY KEY, [idNotification] INT NOT NULL,
    [msgType] TINYINT NOT NULL, [cellPhone] NCHAR(20) NULL, [mail] NCHAR(100) NULL, [idPerson] INT NULL);
-- The push tokens of a person's phones (deviceType: the phone's system).
CREATE TABLE [dbo].[PushNotificationCfg] ([idPerson] INT NOT NULL, [token] NVARCHAR(256) NOT NULL, [deviceType] TINYINT NOT NULL DEFAULT (0));
-- The last state reported for each vehicle (status: Torlafen.DataTypes.ETollStatus / SentGeoStatus).
CREATE TABLE [dbo].[eTollStatus] ([vehicleId] INT NOT NULL PRIMARY KEY, [status] INT NULL, [dateReceived] DATETIME NULL);
CREATE TABLE [dbo].[LatestSentGeoStatus] ([vehicleId] INT NOT NULL PRIMARY KEY, [status] INT NULL, [dateReceived] DATETIME NULL);
-- The vehicle types (tags) each vehicle carries, read by the kernel's VehicleTags when the status
-- engine starts.
CREATE TABLE [dbo].[VehicleTags] ([idMeasureObject] INT NOT NULL, [idVehicleType] INT NOT NULL, PRIMARY KEY ([idMeasureObject], [idVehicleType]));
-- Whether a vehicle is registered in and sends to e-TOLL and SENT-GEO (the vehicles card file).
ALTER TABLE [dbo].[MOVehicles] ADD [RegisterEToll] BIT NULL;
ALTER TABLE [dbo].[MOVehicles] ADD [SendToEToll] BIT NULL;
ALTER TABLE [dbo].[MOVehicles] ADD [RegisterSentGeo] BIT NULL;
ALTER TABLE [dbo].[MOVehicles] ADD [SentGeoActive] BIT NULL;
GO
CREATE PROCEDURE [dbo].[addMOGroup] @name NVARCHAR(50), @colorBack INT, @colorText INT, @icon INT, @checkedInForms SMALLINT, @idDbUser INT
AS
BEGIN
    INSERT INTO [dbo].[MOGroups] ([idDbUser], [name], [colorBack], [colorText], [icon], [checkedInForms]) VALUES (@idDbUser, @name, @colorBack, @colorText, @icon, @checkedInForms);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modMOGroup] @idGroup INT, @name NVARCHAR(50), @colorBack INT, @colorText INT, @icon INT, @checkedInForms SMALLINT
AS
BEGIN
    UPDATE [dbo].[MOGroups] SET [name] = @name, [colorBack] = @colorBack, [colorText] = @colorText, [icon] = @icon, [checkedInForms] = @checkedInForms WHERE [idGroup] = @idGroup;
END
GO
CREATE PROCEDURE [dbo].[checkMOGroup] @idGroup INT, @checkedInForms SMALLINT
AS
BEGIN
    UPDATE [dbo].[MOGroups] SET [checkedInForms] = @checkedInForms WHERE [idGroup] = @idGroup;
END
GO
CREATE PROCEDURE [dbo].[delMOGroup] @idGroup INT
AS
BEGIN
    DELETE FROM [dbo].[MOGroups] WHERE [idGroup] = @idGroup;
END
GO
CREATE PROCEDURE [dbo].[addMOGroupObject] @idMeasureObject INT, @idGroup INT
AS
BEGIN
    INSERT INTO [dbo].[MOGroupObjects] ([idGroup], [idMeasureObject]) VALUES (@idGroup, @idMeasureObject);
END
GO
CREATE PROCEDURE [dbo].[delMOGroupObjects] @idGroup INT
AS
BEGIN
    DELETE FROM [dbo].[MOGroupObjects] WHERE [idGroup] = @idGroup;
END
GO
CREATE PROCEDURE [dbo].[addSMS] @smsType TINYINT, @sendTime DATETIME, @phone NCHAR(20), @message NCHAR(160), @state TINYINT, @idUser INT
AS
BEGIN
    INSERT INTO [dbo].[SMS] ([smsType], [sendTime], [phone], [message], [state], [idUser]) VALUES (@smsType, @sendTime, @phone, @message, @state, @idUser);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[setSMSState] @idSMS INT, @state TINYINT
AS
BEGIN
    UPDATE [dbo].[SMS] SET [state] = @state WHERE [idSMS] = @idSMS;
END
GO
-- The user's new incoming messages (smsType 1, state 0) become read.
CREATE PROCEDURE [dbo].[markSMSReaded] @idUser INT
AS
BEGIN
    UPDATE [dbo].[SMS] SET [state] = 1 WHERE [smsType] = 1 AND [state] = 0 AND [idUser] = @idUser;
END
GO
CREATE PROCEDURE [dbo].[addNotification] @idMeasureObject INT, @idUser INT, @creationTime DATETIME, @period INT, @notifiType TINYINT, @state TINYINT, @params XML
AS
BEGIN
    INSERT INTO [dbo].[MObjectNotifications] ([idMeasureObject], [idUser], [creationTime], [period], [notifiType], [state], [params])
        VALUES (@idMeasureObject, @idUser, @creationTime, @period, @notifiType, @state, @params);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[addNotifiRecipient] @idNotification INT, @msgType TINYINT, @cellPhone NCHAR(20), @mail NCHAR(100), @idPerson INT
AS
BEGIN
    INSERT INTO [dbo].[NotificationRecipients] ([idNotification], [msgType], [cellPhone], [mail], [idPerson]) VALUES (@idNotification, @msgType, @cellPhone, @mail, @idPerson);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[delNotification] @idNotification INT
AS
BEGIN
    DELETE FROM [dbo].[NotificationRecipients] WHERE [idNotification] = @idNotification;
    DELETE FROM [dbo].[MObjectNotifications] WHERE [idNotification] = @idNotification;
END
GO
