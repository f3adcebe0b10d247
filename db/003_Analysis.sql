-- Part 003 (Analisys): what its reports and windows call beyond the tables other parts create
-- (Events, FuelChanges, ValuesGPS and FMVehicleExpenses in 040_UserReports.sql, EventConditions,
-- MeasureObjects and MOVehicles in 025_Kernel.sql, the expense procedures in 022_FleetMgr.sql).
-- Kilometre rates of the mileage log (KM_POL, read by Kernel.KmRate.GetRates): the rate from
-- dateFrom on for engines up to capacity cm3 (NULL: every larger engine).
CREATE TABLE [dbo].[KmRates] (
    [idKmRate] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [dateFrom] DATETIME NOT NULL,
    [capacity] INT NULL,
    [rate] FLOAT NOT NULL
);
GO
-- The description of an expense (COST_PO's edit of the info text, BaseExpenses.ModExpense).
CREATE PROCEDURE [dbo].[modFMVehicleExpensesInfo] @idExpense INT, @info NVARCHAR(4000)
AS
BEGIN
    UPDATE [dbo].[FMVehicleExpenses] SET [info] = @info WHERE [idExpense] = @idExpense;
END
GO
