-- Part 023 (GPS reports): the notes users write on events (FormEventNote, also used by the
-- dedicated reports of 040 and read by 003 and the kernel's vehicle events). Events, event
-- conditions and GPS values are 040's and the kernel's (db/040_UserReports.sql, db/025_Kernel.sql).
CREATE TABLE [dbo].[EventsNote] (
    [idEvent] INT NOT NULL PRIMARY KEY,
    [idDbUser] INT NOT NULL,
    [modified] DATETIME NOT NULL,
    [note] NVARCHAR(MAX) NULL
);
GO
CREATE PROCEDURE [dbo].[addEventNote] @idEvent INT, @idDbUser INT, @note NVARCHAR(MAX)
AS
BEGIN
    INSERT INTO [dbo].[EventsNote] ([idEvent], [idDbUser], [modified], [note]) VALUES (@idEvent, @idDbUser, GETUTCDATE(), @note);
END
GO
CREATE PROCEDURE [dbo].[modEventNote] @idEvent INT, @idDbUser INT, @note NVARCHAR(MAX)
AS
BEGIN
    UPDATE [dbo].[EventsNote] SET [idDbUser] = @idDbUser, [modified] = GETUTCDATE(), [note] = @note WHERE [idEvent] = @idEvent;
END
GO
-- The vehicle's odometer at @time as counted from its own routes, without the synchronisations
-- of FMSyncCounter ("NoSynch"): the distance of its routes (aggregation 1) ended by then. Read by
-- the vehicle (BradeZa GetOdometer: RASL_PO_JO), RZTP_PO, 022's documents and 036's reports.
CREATE FUNCTION [dbo].[GetOdometerNoSynch] (@idMeasureObject INT, @time DATETIME)
RETURNS REAL
AS
BEGIN
    RETURN (SELECT ISNULL(SUM(ev.[distance]), 0) FROM [dbo].[Events] ev
              JOIN [dbo].[EventConditions] ec ON ec.[idEventCondition] = ev.[idEventCondition] AND ec.[idAggregateValue] = 1
             WHERE ev.[idMeasureObject] = @idMeasureObject AND ev.[stop] <= @time);
END
GO
-- The drivers of a vehicle in a period (BradeZa: the drivers of routes, RSLOT_PO) and the vehicles
-- a worker drove (RSLOT_WO, one row a vehicle): the workers' cards read by the vehicle's readers (ValuesRFID resolved
-- to a worker, idTable 6), source RFID (2); -1 the drivers of all vehicles (JPJS_W, JPJS_WO).
CREATE FUNCTION [dbo].[GetVehicleDrivers] (@idMeasureObject INT, @start DATETIME, @stop DATETIME)
RETURNS TABLE
AS
RETURN
    SELECT r.[idObject] AS [idWorker], r.[startTime] AS [start], r.[stopTime] AS [stop], CAST(2 AS TINYINT) AS [sourceType], r.[value] AS [rfidTag], p.[idMeasureObject] AS [idMeasureObj]
      FROM [dbo].[ValuesRFID] r
      JOIN [dbo].[Parameters] p ON p.[idParameter] = r.[idParameter]
     WHERE (@idMeasureObject = -1 OR p.[idMeasureObject] = @idMeasureObject) AND r.[idTable] = 6
       AND r.[startTime] < @stop AND r.[stopTime] > @start;
GO
CREATE FUNCTION [dbo].[GetVehiclesByDriver] (@idWorker INT, @start DATETIME, @stop DATETIME)
RETURNS TABLE
AS
RETURN
    SELECT p.[idMeasureObject], MIN(r.[startTime]) AS [start], MAX(r.[stopTime]) AS [stop]
      FROM [dbo].[ValuesRFID] r
      JOIN [dbo].[Parameters] p ON p.[idParameter] = r.[idParameter]
     WHERE r.[idTable] = 6 AND r.[idObject] = @idWorker
       AND r.[startTime] < @stop AND r.[stopTime] > @start
     GROUP BY p.[idMeasureObject];
GO
