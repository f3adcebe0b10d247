-- Part 001 (Alarms): procedures the alarm module calls. Its tables (AlarmTypes, AlarmDefinitions,
-- AlarmReceivers, Alarms, TaskTypes, MObjectTaskEvents) are created in 025_Kernel.sql and
-- RelAlarmDefinitions in 005_Alerts.sql; these files run after this one, which only names them
-- inside procedure bodies. Log rows: idTable is the card file number (TaskTypes 160, TaskEvents 159).
CREATE PROCEDURE [dbo].[addAlarmType] @typeGroup TINYINT, @name NVARCHAR(50), @symbol NVARCHAR(15), @params XML, @idAlarmType INT OUTPUT
AS
BEGIN
    INSERT INTO [dbo].[AlarmTypes] ([name], [typeGroup], [symbol], [params]) VALUES (@name, @typeGroup, @symbol, @params);
    SET @idAlarmType = CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modAlarmType] @idAlarmType INT, @name NVARCHAR(50), @symbol NVARCHAR(15), @params XML
AS
BEGIN
    UPDATE [dbo].[AlarmTypes] SET [name] = @name, [symbol] = @symbol, [params] = @params WHERE [idAlarmType] = @idAlarmType;
END
GO
CREATE PROCEDURE [dbo].[delAlarmType] @idAlarmType INT
AS
BEGIN
    DELETE FROM [dbo].[AlarmTypes] WHERE [idAlarmType] = @idAlarmType;
END
GO
CREATE PROCEDURE [dbo].[addAlarmDefinition] @idAlarmType INT, @params XML
AS
BEGIN
    INSERT INTO [dbo].[AlarmDefinitions] ([idAlarmType], [params], [archived]) VALUES (@idAlarmType, @params, 0);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modAlarmDefinition] @idAlarmDef INT, @params XML, @archived TINYINT
AS
BEGIN
    UPDATE [dbo].[AlarmDefinitions] SET [params] = @params, [archived] = ISNULL(@archived, [archived]) WHERE [idAlarmDef] = @idAlarmDef;
END
GO
CREATE PROCEDURE [dbo].[setAlarmDefinition] @idAlarmDef INT, @archived TINYINT
AS
BEGIN
    UPDATE [dbo].[AlarmDefinitions] SET [archived] = @archived WHERE [idAlarmDef] = @idAlarmDef;
END
GO
CREATE PROCEDURE [dbo].[delAlarmDefinition] @idAlarmDef INT
AS
BEGIN
    DELETE FROM [dbo].[RelAlarmDefinitions] WHERE [idAlarmDef] = @idAlarmDef;
    DELETE FROM [dbo].[AlarmReceivers] WHERE [idAlarmDef] = @idAlarmDef;
    DELETE FROM [dbo].[AlarmDefinitions] WHERE [idAlarmDef] = @idAlarmDef;
END
GO
CREATE PROCEDURE [dbo].[addRelAlarmDefinitions] @idAlarmDef INT, @idOwner INT, @idMeasureObject INT, @flag TINYINT
AS
BEGIN
    INSERT INTO [dbo].[RelAlarmDefinitions] ([idAlarmDef], [idOwner], [idMeasureObject], [flag]) VALUES (@idAlarmDef, @idOwner, @idMeasureObject, @flag);
END
GO
CREATE PROCEDURE [dbo].[delRelAlarmDefinitions] @idAlarmDef INT
AS
BEGIN
    DELETE FROM [dbo].[RelAlarmDefinitions] WHERE [idAlarmDef] = @idAlarmDef;
END
GO
CREATE PROCEDURE [dbo].[addAlarmReceiver] @idAlarmDef INT, @idOwner INT, @idMeasureObject INT, @idUser INT, @msgType TINYINT
AS
BEGIN
    INSERT INTO [dbo].[AlarmReceivers] ([idAlarmDef], [idUser], [idOwner], [idMeasureObject], [msgType]) VALUES (@idAlarmDef, @idUser, @idOwner, @idMeasureObject, @msgType);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modAlarmReceiver] @idReceiver INT, @idOwner INT, @idMeasureObject INT, @msgType TINYINT
AS
BEGIN
    UPDATE [dbo].[AlarmReceivers] SET [idOwner] = @idOwner, [idMeasureObject] = @idMeasureObject, [msgType] = @msgType WHERE [idReceiver] = @idReceiver;
END
GO
CREATE PROCEDURE [dbo].[delAlarmReceiver] @idReceiver INT
AS
BEGIN
    DELETE FROM [dbo].[AlarmReceivers] WHERE [idReceiver] = @idReceiver;
END
GO
CREATE PROCEDURE [dbo].[addTaskType] @name NVARCHAR(50), @remindBefore INT, @period BIGINT, @idTaskType INT OUTPUT
AS
BEGIN
    INSERT INTO [dbo].[TaskTypes] ([name], [remindBefore], [period]) VALUES (@name, @remindBefore, @period);
    SET @idTaskType = CAST(SCOPE_IDENTITY() AS INT);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (160, @idTaskType, 1);
END
GO
CREATE PROCEDURE [dbo].[modTaskType] @idTaskType INT, @name NVARCHAR(50), @remindBefore INT, @period BIGINT
AS
BEGIN
    UPDATE [dbo].[TaskTypes] SET [name] = @name, [remindBefore] = @remindBefore, [period] = @period WHERE [idTaskType] = @idTaskType;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (160, @idTaskType, 2);
END
GO
CREATE PROCEDURE [dbo].[delTaskType] @idTaskType INT
AS
BEGIN
    DELETE FROM [dbo].[TaskTypes] WHERE [idTaskType] = @idTaskType;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (160, @idTaskType, 3);
END
GO
-- MObjectTaskEvents needs the columns startTime, stopTime (DATETIME NULL), info (NVARCHAR(MAX) NULL)
-- and msgType (TINYINT NULL) that the module reads and writes; 025_Kernel.sql must declare them.
-- state: 1 new, 2 started, 3 closed (ETaskEventState); a new task has no start time until started.
CREATE PROCEDURE [dbo].[addTaskEvent] @idMeasureObject INT, @idTaskType INT, @expireTime DATETIME, @info NVARCHAR(MAX), @state TINYINT, @idUser INT, @msgType TINYINT
AS
BEGIN
    INSERT INTO [dbo].[MObjectTaskEvents] ([idTaskType], [idUser], [idMeasureObject], [expireTime], [info], [state], [msgType])
    VALUES (@idTaskType, @idUser, @idMeasureObject, @expireTime, @info, @state, @msgType);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modTaskEvent] @idTaskEvent INT, @expireTime DATETIME, @info NVARCHAR(MAX), @idUser INT, @msgType TINYINT
AS
BEGIN
    UPDATE [dbo].[MObjectTaskEvents] SET [expireTime] = @expireTime, [info] = @info, [idUser] = @idUser, [msgType] = @msgType WHERE [idTaskEvent] = @idTaskEvent;
END
GO
CREATE PROCEDURE [dbo].[setTaskEventState] @idTaskEvent INT, @state TINYINT, @stateTime DATETIME, @info NVARCHAR(MAX)
AS
BEGIN
    UPDATE [dbo].[MObjectTaskEvents] SET [state] = @state, [info] = ISNULL(@info, [info]) WHERE [idTaskEvent] = @idTaskEvent;
    -- The date is the start of the work for a started task (2) and the end for a closed one (3).
    UPDATE [dbo].[MObjectTaskEvents] SET [startTime] = @stateTime WHERE [idTaskEvent] = @idTaskEvent AND @state = 2;
    UPDATE [dbo].[MObjectTaskEvents] SET [stopTime] = @stateTime WHERE [idTaskEvent] = @idTaskEvent AND @state = 3;
END
GO
CREATE PROCEDURE [dbo].[delTaskEvent] @idTaskEvent INT
AS
BEGIN
    DELETE FROM [dbo].[MObjectTaskEvents] WHERE [idTaskEvent] = @idTaskEvent;
END
GO
