-- Part 034 (Organizer): weekly shift plans and the day calendar of work and free days.
-- The tables DayCalendar, ScheduleTasks, ScheduleGroups, ScheduleData and RelEntityScheduleData
-- are in 025_Kernel.sql (the kernel caches read them); here: the entities that have a plan, the
-- procedures the module calls, and the seed rows it needs.
-- Task types (Torlafen.DataTypes.ScheduleTaskType): 3 shift; a shift task's orderNumber is its
-- shift number 1..3. Schedule types (ScheduleTypes): 1 work schedule.
-- Entity types of a plan (EntityList): 1 unit (Owners), 2 worker, 3 vehicle (MeasureObjects).
-- Cache indexes written to Logs: 40 ScheduleData, 41 ScheduleTasks, 44 DayCalendar.
CREATE TABLE [dbo].[ScheduleEntities] ([idScheduleEntity] INT NOT NULL, [entityType] SMALLINT NOT NULL, PRIMARY KEY ([idScheduleEntity], [entityType]));
-- The seed's unit and worker (025_Kernel.sql), so the shift tree lists them before any plan.
INSERT INTO [dbo].[ScheduleEntities] ([idScheduleEntity], [entityType]) VALUES (1, 1), (1, 2);
GO
-- One shift of a weekly plan for one entity; the entity is listed in ScheduleEntities once.
CREATE PROCEDURE [dbo].[addScheduleData] @idScheduleGroup INT, @startHour DATETIME, @stopHour DATETIME, @breakTime INT,
    @startDate DATETIME, @stopDate DATETIME, @recurrence INT, @idScheduleTask INT, @idScheduleEntity INT,
    @entityType SMALLINT, @dayOfWeek TINYINT, @idSchedule INT OUTPUT
AS
BEGIN
    INSERT INTO [dbo].[ScheduleData] ([idScheduleGroup], [startHour], [stopHour], [startDate], [stopDate], [breakTime], [recurrence], [idScheduleTask], [dayOfWeek])
        VALUES (@idScheduleGroup, @startHour, @stopHour, @startDate, @stopDate, @breakTime, @recurrence, @idScheduleTask, @dayOfWeek);
    SET @idSchedule = CAST(SCOPE_IDENTITY() AS INT);
    INSERT INTO [dbo].[RelEntityScheduleData] ([idSchedule], [idScheduleEntity], [entityType]) VALUES (@idSchedule, @idScheduleEntity, @entityType);
    INSERT INTO [dbo].[ScheduleEntities] ([idScheduleEntity], [entityType])
        SELECT @idScheduleEntity, @entityType
         WHERE NOT EXISTS (SELECT 1 FROM [dbo].[ScheduleEntities] WHERE [idScheduleEntity] = @idScheduleEntity AND [entityType] = @entityType);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (40, @idSchedule, 1);
END
GO
-- One shift by its id.
CREATE PROCEDURE [dbo].[delScheduleData] @idSchedule INT
AS
BEGIN
    DELETE FROM [dbo].[RelEntityScheduleData] WHERE [idSchedule] = @idSchedule;
    DELETE FROM [dbo].[ScheduleData] WHERE [idSchedule] = @idSchedule;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (40, @idSchedule, 3);
END
GO
-- The entity's current plan in a group: its open shifts (no stop date) of the task type.
CREATE PROCEDURE [dbo].[delAllScheduleData] @idScheduleGroup INT, @idScheduleEntity INT, @entityType SMALLINT, @taskType SMALLINT
AS
BEGIN
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation])
        SELECT 40, a.[idSchedule], 3 FROM [dbo].[ScheduleData] a
          JOIN [dbo].[RelEntityScheduleData] c ON c.[idSchedule] = a.[idSchedule]
          JOIN [dbo].[ScheduleTasks] b ON b.[idScheduleTask] = a.[idScheduleTask]
         WHERE a.[idScheduleGroup] = @idScheduleGroup AND c.[idScheduleEntity] = @idScheduleEntity
           AND c.[entityType] = @entityType AND b.[taskType] = @taskType AND a.[stopDate] IS NULL;
    DELETE FROM [dbo].[ScheduleData]
     WHERE [idScheduleGroup] = @idScheduleGroup AND [stopDate] IS NULL
       AND [idSchedule] IN (SELECT [idSchedule] FROM [dbo].[RelEntityScheduleData] WHERE [idScheduleEntity] = @idScheduleEntity AND [entityType] = @entityType)
       AND [idScheduleTask] IN (SELECT [idScheduleTask] FROM [dbo].[ScheduleTasks] WHERE [taskType] = @taskType);
    DELETE FROM [dbo].[RelEntityScheduleData]
     WHERE [idScheduleEntity] = @idScheduleEntity AND [entityType] = @entityType
       AND [idSchedule] NOT IN (SELECT [idSchedule] FROM [dbo].[ScheduleData]);
END
GO
-- After a plan is deleted: the entity's shifts that were closed when it began (stop date equal to
-- its start) are open again.
CREATE PROCEDURE [dbo].[openLastShifts] @idScheduleGroup INT, @idScheduleEntity INT, @entityType SMALLINT, @taskType SMALLINT, @stopDate DATETIME
AS
BEGIN
    UPDATE [dbo].[ScheduleData] SET [stopDate] = NULL
     WHERE [idScheduleGroup] = @idScheduleGroup AND [stopDate] = @stopDate
       AND [idSchedule] IN (SELECT [idSchedule] FROM [dbo].[RelEntityScheduleData] WHERE [idScheduleEntity] = @idScheduleEntity AND [entityType] = @entityType)
       AND [idScheduleTask] IN (SELECT [idScheduleTask] FROM [dbo].[ScheduleTasks] WHERE [taskType] = @taskType);
END
GO
-- Names of the three shift tasks (FEditShiftsNames / FormNewShift).
CREATE PROCEDURE [dbo].[modShiftsNames] @Sh1Name NCHAR(50), @Sh2Name NCHAR(50), @Sh3Name NCHAR(50)
AS
BEGIN
    UPDATE [dbo].[ScheduleTasks] SET [name] = @Sh1Name WHERE [taskType] = 3 AND [orderNumber] = 1;
    UPDATE [dbo].[ScheduleTasks] SET [name] = @Sh2Name WHERE [taskType] = 3 AND [orderNumber] = 2;
    UPDATE [dbo].[ScheduleTasks] SET [name] = @Sh3Name WHERE [taskType] = 3 AND [orderNumber] = 3;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation])
        SELECT 41, [idScheduleTask], 2 FROM [dbo].[ScheduleTasks] WHERE [taskType] = 3;
END
GO
-- A day of the calendar, for a unit (@idOwner) or a vehicle (@idMO).
CREATE PROCEDURE [dbo].[addDayCalendar] @idOwner INT, @day DATETIME, @name NVARCHAR(50), @isWorkDay BIT, @idMO INT
AS
BEGIN
    INSERT INTO [dbo].[DayCalendar] ([idOwner], [day], [name], [isWorkDay], [idMeasureObject]) VALUES (@idOwner, @day, @name, @isWorkDay, @idMO);
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (44, CAST(SCOPE_IDENTITY() AS INT), 1);
END
GO
CREATE PROCEDURE [dbo].[modDayCalendar] @idDayCalendar INT, @idOwner INT, @day DATETIME, @name NVARCHAR(50), @isWorkDay BIT, @idMeasureObject INT
AS
BEGIN
    UPDATE [dbo].[DayCalendar] SET [idOwner] = @idOwner, [day] = @day, [name] = @name, [isWorkDay] = @isWorkDay, [idMeasureObject] = @idMeasureObject
     WHERE [idDayCalendar] = @idDayCalendar;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (44, @idDayCalendar, 2);
END
GO
CREATE PROCEDURE [dbo].[delDayCalendar] @idDayCalendar INT
AS
BEGIN
    DELETE FROM [dbo].[DayCalendar] WHERE [idDayCalendar] = @idDayCalendar;
    INSERT INTO [dbo].[Logs] ([idTable], [idRec], [operation]) VALUES (44, @idDayCalendar, 3);
END
GO
-- Seed: the work schedule group and the three shift tasks (the task with id 1 is shift 1, which
-- ShiftCalculator uses for work days in a weekend).
INSERT INTO [dbo].[ScheduleGroups] ([scheduleType]) VALUES (1);
INSERT INTO [dbo].[ScheduleTasks] ([name], [taskType], [orderNumber]) VALUES (N'Zmiana 1', 3, 1);
INSERT INTO [dbo].[ScheduleTasks] ([name], [taskType], [orderNumber]) VALUES (N'Zmiana 2', 3, 2);
INSERT INTO [dbo].[ScheduleTasks] ([name], [taskType], [orderNumber]) VALUES (N'Zmiana 3', 3, 3);
GO
