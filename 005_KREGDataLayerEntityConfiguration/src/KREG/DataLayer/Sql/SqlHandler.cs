/*
 * Runs SQL Server administration commands through ADO.NET: restoring the KREG database from a
 * backup file, creating an empty KREG database, and checking whether a named database exists. Each
 * method opens its own connection from the string it is given, runs one command, and disposes the
 * connection.
 */
using System.Data.SqlClient;
using KREG.DataLayer.Sql.Interfaces;

namespace KREG.DataLayer.Sql
{
    public class SqlHandler : ISqlHandler
    {
        public void RestoreBackup(string connectionString, string backupPath)
        {
            // SINGLE_USER WITH ROLLBACK IMMEDIATE disconnects other sessions so that the RESTORE
            // can replace the database. The backup path arrives as the @path parameter and is
            // placed into a dynamic RESTORE statement. REPLACE doubles each single quote, so a
            // quote in the path stays inside the string literal. MOVE places the logical files
            // KREG and KREG_log in the fixed DATA folder.
            string query = @"USE master;

            ALTER DATABASE[KREG] SET SINGLE_USER WITH ROLLBACK IMMEDIATE

            DECLARE @destpathData AS nvarchar(256)
            DECLARE @destpathLog AS nvarchar(256)

            SET @destpathData = N'C:\\Program Files\Microsoft SQL Server\MSSQL16.KREG\MSSQL\DATA\'
            SET @destpathLog = N'C:\Program Files\Microsoft SQL Server\MSSQL16.KREG\MSSQL\DATA\'

            DECLARE @sqlStr AS nvarchar(4000)
            SELECT @sqlStr = 'RESTORE DATABASE [KREG] FROM  DISK = ''' + REPLACE(@path, '''', '''''') + ''' WITH  FILE = 1,  MOVE N''KREG'' TO ''' + @destpathData + 'KREG.mdf'',  MOVE N''KREG_log'' TO ''' + @destpathLog + 'KREG_LOG.ldf'',  NOUNLOAD,  REPLACE,  STATS = 10'

            EXEC(@sqlStr)

            ALTER DATABASE[KREG] SET MULTI_USER";


            using (SqlConnection con = new SqlConnection(connectionString))
            {
                SqlCommand cmd = new SqlCommand(query, con);
                con.Open();
                cmd.Parameters.AddWithValue("@path", backupPath);
                cmd.ExecuteNonQuery();
                con.Close();
            }
        }

        public void CreateEmptyKregDb(string connectionStringLocalMaster)
        {
            using (SqlConnection con = new SqlConnection(connectionStringLocalMaster))
            {
                // CREATE DATABASE throws a SqlException if KREG already exists;
                // CheckDatabaseExists can test for that first.
                SqlCommand cmd = new SqlCommand("USE master; CREATE DATABASE [KREG];", con);
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
            }
        }

        public bool CheckDatabaseExists(string connectionStringLocalMaster, string databaseName)
        {
            using (SqlConnection con = new SqlConnection(connectionStringLocalMaster))
            {
                using (SqlCommand cmd = new SqlCommand("SELECT db_id(@databaseName)", con))
                {
                    cmd.Parameters.AddWithValue("@databaseName", (object)databaseName ?? System.DBNull.Value);
                    con.Open();
                    // db_id returns NULL for an unknown name, and NULL arrives here as DBNull. So
                    // the method returns true exactly when the server returned a database id.
                    return cmd.ExecuteScalar() != System.DBNull.Value;
                }
            }
        }
    }
}
