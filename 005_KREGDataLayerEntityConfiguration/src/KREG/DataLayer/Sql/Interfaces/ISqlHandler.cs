/*
 * Declares operations to restore a backup, create an empty database and test whether a named
 * database exists.
 */
namespace KREG.DataLayer.Sql.Interfaces
{
    public interface ISqlHandler
    {
        void RestoreBackup(string connectionString, string backupPath);
        void CreateEmptyKregDb(string connectionStringLocalMaster);
        bool CheckDatabaseExists(string connectionStringLocalMaster, string databaseName);
    }
}
