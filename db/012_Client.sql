-- Part 012 (client): the system messages SystemMsg reads for the logged user (Messages, one text
-- per language in MessageText, the messages a user chose not to see again in MessageHide) and
-- the procedure FormTextMsg's "don't show again" box calls.
CREATE TABLE [dbo].[Messages] (
    [idMessage] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [interval] INT NOT NULL DEFAULT 0,
    [expiryDate] DATETIME NULL,
    [showTime] INT NOT NULL DEFAULT 0,
    [isActive] BIT NOT NULL DEFAULT 1,
    [idMessageType] INT NOT NULL
);
GO
CREATE TABLE [dbo].[MessageText] (
    [idMessage] INT NOT NULL,
    [langCode] NVARCHAR(10) NOT NULL,
    [msgText] NVARCHAR(MAX) NULL,
    [msgImage] VARBINARY(MAX) NULL
);
GO
CREATE TABLE [dbo].[MessageHide] (
    [idMessage] INT NOT NULL,
    [idUser] INT NOT NULL
);
GO
CREATE PROCEDURE [dbo].[modMessageHide] @idMsg INT, @idUser INT, @add BIT
AS
BEGIN
    DELETE FROM [dbo].[MessageHide] WHERE [idMessage] = @idMsg AND [idUser] = @idUser;
    INSERT INTO [dbo].[MessageHide] ([idMessage], [idUser]) SELECT @idMsg, @idUser WHERE @add = 1;
END
GO
