/*
 * Contract for backing up a database to a file and restoring it, with filename helpers, where
 * Backup and Restore both return a string.
 */
namespace KREG.Services.Interfaces
{
    public interface IKregBackupDatabaseService
    {
        string Backup(string fullFilename, string kregConnectionString);
        string GetFilenameExtension();
        string GetFileNameFilter();
        string CreateDefaultFilename();
        /// <summary>
        /// Restore takes a second connection string in addition to the kreg connection string.
        /// </summary>
        string Restore(string fullFilename, string kregConnectionString, string localMasterConnectionString);
    }
}
