-- Part 011 (MMC collector): the procedures DatabaseMgr calls for an uploaded memory-card file.
-- MMCSrv notifies DatabaseMgr (Msg.NewMMCFile) when a file is complete: addNewMMCFile records it;
-- the memory-card device modules (DeviceEOffline, DeviceRPK) then report their processing
-- (Msg.ModifyMMCFileInfo: modMMCFile; status 1 processing, 2 done, 3 corrupted). The table
-- MMCProcessInfo is created in 016_Devices.sql, which runs after this file.
CREATE PROCEDURE [dbo].[addNewMMCFile] @fileName VARCHAR(260), @fileSize BIGINT, @senderLogin VARCHAR(50), @receivedTime DATETIME
AS
BEGIN
    INSERT INTO [dbo].[MMCProcessInfo] ([fileName], [fileSize], [receivedTime], [senderLogin], [lastSnapshotTime], [status])
        VALUES (UPPER(@fileName), @fileSize, @receivedTime, @senderLogin, @receivedTime, 0);
    RETURN CAST(SCOPE_IDENTITY() AS INT);
END
GO
CREATE PROCEDURE [dbo].[modMMCFile] @fileName VARCHAR(260), @idDevice INT, @processingProgress BIGINT, @lastSnapshotTime DATETIME,
    @status SMALLINT, @firstOmittedRecCount INT, @badRecordCount INT
AS
BEGIN
    UPDATE [dbo].[MMCProcessInfo] SET [idDevice] = @idDevice, [processingProgress] = @processingProgress,
        [lastSnapshotTime] = @lastSnapshotTime, [status] = @status, [firstOmittedRecCount] = @firstOmittedRecCount,
        [badRecordCount] = @badRecordCount
     WHERE [fileName] = @fileName;
END
GO
