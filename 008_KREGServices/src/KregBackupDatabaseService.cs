using System;
using System.Data;
using System.Data.SqlClient;
using KREG.DataLayer.Sql;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    /// <summary>
    /// Backs the local KREG database up to a .bak file and restores it from one. Both return an
    /// empty string on success and the error text otherwise; nothing is thrown to the caller.
    /// </summary>
    public class KregBackupDatabaseService : IKregBackupDatabaseService
    {
        private const string FilenameExtension = ".bak";
        private const string BackupProcedure = "spBackupKregDatabase";

        public string GetFilenameExtension()
        {
            return FilenameExtension;
        }

        public string GetFileNameFilter()
        {
            return "Säkerhetskopior (*.bak)|*.bak";
        }

        /// <summary>
        /// Date and time in the name, e.g. "KREG_2024-05-01_134500.bak", so backups never share a
        /// name.
        /// </summary>
        public string CreateDefaultFilename()
        {
            return "KREG_" + DateTime.Now.ToString("yyyy-MM-dd_HHmmss") + FilenameExtension;
        }

        /// <summary>
        /// Runs the backup procedure in the KREG database with the full file path as its parameter.
        /// The path is on the SQL Server machine, which here is the local one.
        /// </summary>
        public string Backup(string fullFilename, string kregConnectionString)
        {
            try
            {
                using (var con = new SqlConnection(kregConnectionString))
                using (var cmd = new SqlCommand(BackupProcedure, con) { CommandType = CommandType.StoredProcedure })
                {
                    cmd.Parameters.AddWithValue("@path", fullFilename);
                    con.Open();
                    cmd.ExecuteNonQuery();
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// The restore runs through master, since the KREG database is replaced while it runs.
        /// Pooled connections to KREG are dropped afterwards, as the restore has closed them.
        /// </summary>
        public string Restore(string fullFilename, string kregConnectionString, string localMasterConnectionString)
        {
            try
            {
                new SqlHandler().RestoreBackup(localMasterConnectionString, fullFilename);
                SqlConnection.ClearPool(new SqlConnection(kregConnectionString));
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
