-- Databases, the application login and the shared configuration (Ext_CommonData).
-- Run in master (sqlcmd -i db/000_Databases.sql); the other db/*.sql files run in Torlafen_Main.
CREATE DATABASE [Torlafen_Main];
GO
CREATE DATABASE [Ext_CommonData];
GO
CREATE LOGIN [torlafen] WITH PASSWORD = N'Torlafen#2024', DEFAULT_DATABASE = [Torlafen_Main], CHECK_POLICY = OFF;
-- The installation's administrator, as the users editor finds it (prefix_galtavanadmin): its prefix
-- is given to the logins of the users made when the licence names none.
CREATE LOGIN [torlafen_galtavanadmin] WITH PASSWORD = N'Torlafen#2024', DEFAULT_DATABASE = [Torlafen_Main], CHECK_POLICY = OFF;
GO
USE [Torlafen_Main];
CREATE USER [torlafen] FOR LOGIN [torlafen];
ALTER ROLE [db_owner] ADD MEMBER [torlafen];
CREATE USER [torlafen_galtavanadmin] FOR LOGIN [torlafen_galtavanadmin];
ALTER ROLE [db_owner] ADD MEMBER [torlafen_galtavanadmin];
GO
USE [Ext_CommonData];
CREATE USER [torlafen] FOR LOGIN [torlafen];
ALTER ROLE [db_owner] ADD MEMBER [torlafen];
CREATE USER [torlafen_galtavanadmin] FOR LOGIN [torlafen_galtavanadmin];
ALTER ROLE [db_owner] ADD MEMBER [torlafen_galtavanadmin];
GO
USE [Ext_CommonData];
CREATE TABLE [dbo].[GlobalConfig] (
    [idGlobalConfig] INT IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [idConfigType] INT NOT NULL,
    [idOwner] INT NULL,
    [config] XML NULL
);
GO
USE [Ext_CommonData];
-- GlobalConfigTypes.GlobalConfiguration = 1: the MainConfiguration the clients read.
INSERT INTO [dbo].[GlobalConfig] ([idConfigType], [idOwner], [config]) VALUES (1, NULL,
N'<MainConfiguration><Server><Address>127.0.0.1</Address><DBAddress>127.0.0.1</DBAddress><Port>9876</Port><DiagPort>3690</DiagPort><MMCPort>4567</MMCPort><UsingSSL>false</UsingSSL></Server><Maps><MapCenterAddress>127.0.0.1</MapCenterAddress><MapCenterPort>3082</MapCenterPort></Maps><WebAPI><MainAddress>http://127.0.0.1:8090/</MainAddress></WebAPI><UpdateServerHttp><Address>http://127.0.0.1:8091/</Address></UpdateServerHttp><Protocol>Http</Protocol></MainConfiguration>');
GO
