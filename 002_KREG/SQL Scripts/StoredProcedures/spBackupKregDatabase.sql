-- Full backup of KREG to the file @path; the logical files KREG/KREG_log are what SqlHandler.RestoreBackup moves.
IF OBJECT_ID(N'dbo.spBackupKregDatabase', N'P') IS NULL
    EXEC (N'CREATE PROCEDURE dbo.spBackupKregDatabase @path NVARCHAR(4000) AS
BEGIN
    SET NOCOUNT ON;
    BACKUP DATABASE [KREG] TO DISK = @path WITH INIT;
END');
