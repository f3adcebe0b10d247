-- Part 018 (ConfigTools module): application objects (ModList), the user session journal
-- (FormUserLog) and the report header procedures (FReportHdrCfg through BaseOLWriter).
-- Logs, Users, Persons, Workers, Owners, OwnersLogo and CrashalarmConfirms stand in 025_Kernel.sql
-- (run after this file; procedures bind their tables when run).
CREATE TABLE [dbo].[AppObjects] (
    [idObject] SMALLINT NOT NULL PRIMARY KEY,
    [uniqName] NCHAR(60) NOT NULL,
    [grantLevel] TINYINT NOT NULL,
    [name] NCHAR(60) NOT NULL,
    [info] NVARCHAR(255) NULL
);
GO
CREATE TABLE [dbo].[UserLog] (
    [idUserLog] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idUser] INT NOT NULL,
    [login] DATETIME NOT NULL DEFAULT (GETDATE()),
    [logout] DATETIME NULL,
    [bradeZaVersion] NVARCHAR(30) NULL,
    [appType] TINYINT NULL
);
GO
CREATE PROCEDURE [dbo].[addOwnerLogo] @idOwner INT, @hdrLine1 NVARCHAR(150), @hdrLine2 NVARCHAR(150), @hdrLine3 NVARCHAR(150), @hdrAlign INT, @logo VARBINARY(MAX)
AS
BEGIN
    INSERT INTO [dbo].[OwnersLogo] ([idOwner], [hdrLine1], [hdrLine2], [hdrLine3], [hdrAlign], [logo])
        VALUES (@idOwner, @hdrLine1, @hdrLine2, @hdrLine3, @hdrAlign, @logo);
END
GO
CREATE PROCEDURE [dbo].[modOwnerLogo] @idOwner INT, @hdrLine1 NVARCHAR(150), @hdrLine2 NVARCHAR(150), @hdrLine3 NVARCHAR(150), @hdrAlign INT, @logo VARBINARY(MAX)
AS
BEGIN
    UPDATE [dbo].[OwnersLogo] SET [hdrLine1] = @hdrLine1, [hdrLine2] = @hdrLine2, [hdrLine3] = @hdrLine3,
        [hdrAlign] = @hdrAlign, [logo] = @logo WHERE [idOwner] = @idOwner;
END
GO
