/*
 * Builds SQL Server connection strings from the settings, decrypting the stored user id and
 * password each time, and uses them to open a context and check that the database version matches
 * the one the session expects. NewContext puts the connection strings on the session handler,
 * probes the connection and then runs CheckCompatibility. CheckCompatibility reads the newest
 * version row over a separate SqlConnection. InitializeLocalDbConnection runs this against
 * localhost, and InitializeDbConnection installs a context that was created elsewhere. Both
 * initializers record the outcome on the session handler through NoDb, Mode and ConnectedIpAdress.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using KREG.Common.Enums;
using KREG.Common.Extensions;
using KREG.Common.Settings;
using KREG.DataLayer.Context;
using KREG.DataLayer.Exceptions;
using KREG.Services;
using KREG.Services.Interfaces;

namespace KREG.Common
{
    public static class DbConnector
    {
        /// <summary>
        /// Host used for every local connection, and also the value stored as ConnectedIpAdress
        /// once the local connection succeeds.
        /// </summary>
        private const string IpLocalHost = "localhost";
        /// <summary>
        /// Stored as ConnectedIpAdress when the local connection fails, and used as the message of
        /// each log entry written here.
        /// </summary>
        private const string NoDatabase = "Ingen Databas";

        /// <summary>
        /// The session's connection strings are assigned before anything is opened, so they stay
        /// set even when the probe or the version check throws. When the version does not match, a
        /// DbCompabilityException escapes and no context is returned.
        /// </summary>
        public static KregDbContext NewContext(
            ISessionHandler sessionHandler, 
            IKregSettings kregSettings, 
            IEncryptionService encryptionService, 
            string ip)
        {
            var dataSource = BuildDataSource(kregSettings, ip);
            var connectionString = BuildConnectionString(kregSettings, encryptionService, dataSource);
            
            sessionHandler.KregCurrentConnectionString = connectionString;
            sessionHandler.LocalMasterConnectionString = BuildLocalMasterConnectionString(kregSettings, encryptionService);
            
            var kregDbContext = new KregDbContext(connectionString);
            // Opening and closing at once only proves that the server is reachable and accepts the
            // credentials, so that failure comes early. The context is returned with its
            // connection closed.
            kregDbContext.Database.Connection.Open();
            kregDbContext.Database.Connection.Close();

            // Runs after the probe, so an unreachable server surfaces as a connection error rather
            // than as a version mismatch.
            CheckCompatibility(sessionHandler, kregSettings, encryptionService, ip);

            return kregDbContext;
        }

        /// <summary>
        /// A null context returns at once and leaves the session handler untouched, so it keeps
        /// whatever state it had before.
        /// </summary>
        public static void InitializeDbConnection(IKregDbContext context, ISessionHandler sessionHandler, string masterIp)
        {
            
            if (context is null)
            {
                return;
            }

            // The context is handed to the application before the session flags change, so the
            // flags only claim a database once the components already have it.
            App.SetDbAndDependentComponents(context);
            
            sessionHandler.NoDb = false;
            sessionHandler.Mode = SessionMode.Nermiljo.GetDisplayName();
            sessionHandler.ConnectedIpAdress = masterIp;
        }

        public static void InitializeLocalDbConnection(
            ISessionHandler sessionHandler, 
            IKregSettings kregSettings, 
            IEncryptionService encryptionService)
        {
            try
            {
                // If NewContext throws, none of the success flags below are set; the catch blocks
                // mark the session as having no database instead.
                App.SetDbAndDependentComponents(NewContext(sessionHandler, kregSettings, encryptionService, IpLocalHost));

                sessionHandler.NoDb = false;
                sessionHandler.Mode = SessionMode.Lokal.GetDisplayName();
                sessionHandler.ConnectedIpAdress = IpLocalHost;
            }
            catch(DbCompabilityException e)
            {
                // An incompatibility gets this log entry in addition to the one CheckCompatibility
                // already wrote before throwing.
                sessionHandler.NoDb = true;
                sessionHandler.ConnectedIpAdress = NoDatabase;
                
                // The class and method names are taken by reflection, here DbConnector and
                // InitializeLocalDbConnection, and recorded with the log entry.
                var currentClass = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                LogError(e, NoDatabase, currentClass, currentMethod);
                
                // A bare throw rethrows the same exception with its stack trace, so the caller
                // still has to handle the failure.
                throw;
            }
            catch (Exception e)
            {
                // Every other failure, such as an unreachable server or rejected credentials, gets
                // the same session reset and logging before it is rethrown.
                sessionHandler.NoDb = true;
                sessionHandler.ConnectedIpAdress = NoDatabase;
                
                var currentClass = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
                var currentMethod = System.Reflection.MethodBase.GetCurrentMethod()?.Name;
                LogError(e, NoDatabase, currentClass, currentMethod);
                
                throw;
            }
        }

        public static void CheckCompatibility(ISessionHandler sessionHandler, IKregSettings kregSettings, IEncryptionService encryptionService, string host)
        {
            var versionOfRemoteDb = GetVersionOfRemoteDb(kregSettings, encryptionService, host);
            // The comparison is an exact, case-sensitive string match, so "1.2" and "1.2.0" count
            // as incompatible.
            if (versionOfRemoteDb == sessionHandler.CompatibleDbVersion)
            {
                return;
            }
            
            
            var currentClass = System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType?.Name;
            var currentMethod = System.Reflection.MethodBase.GetCurrentMethod()?.Name;
            var exeption = 
                new DbCompabilityException(
                    "Denna version av KREG-applikationen är inte kompatibel med databasen du försöker ansluta till:" +
                    "\n\nKompatibel version: " + sessionHandler.CompatibleDbVersion + 
                    "\nVersion på mål-databasen: " + versionOfRemoteDb);
            
            // The error is logged here before it is thrown, so callers that catch it still leave a
            // log entry behind.
            LogError(exeption, NoDatabase, currentClass, currentMethod);
            
            throw exeption;
        }

        private static void LogError(Exception ex, string message, string currentClass, string currentMethod)
        {
            // The logger is resolved from the container on every call, so the container has to be
            // configured before any connection attempt can fail.
            var logger = App.Contanier.GetInstance<LoggerService>();
            
            var logPost = new Logger.LogPost { Message = message };
            
            logger.LogError(
                new System.Collections.Generic.List<Logger.LogPost> { logPost }, 
                currentClass, 
                currentMethod, ex);
        }

        /// <summary>
        /// KregDatabase serves as the instance name and KregPort as the port; for example ip
        /// "localhost", database "KREG" and port 1433 give "localhost\KREG,1433".
        /// </summary>
        public static string BuildDataSource(IKregSettings kregSettings, string ip)
        {
            var dataSource = new StringBuilder();
            dataSource.Append(ip);
            dataSource.Append(@"\");
            dataSource.Append(kregSettings.KregDatabase);
            dataSource.Append(",");
            dataSource.Append(kregSettings.KregPort);

            return dataSource.ToString();
        }

        /// <summary>
        /// Produces "data source=...;initial catalog=&lt;KregDatabase&gt;;user
        /// id=...;password=...", with no trailing semicolon, where the data source comes from
        /// BuildDataSource.
        /// </summary>
        public static string BuildConnectionString(
            IKregSettings kregSettings, 
            IEncryptionService encryptionService, 
            string dataSource)
        {
            var connectionString = new StringBuilder();
            connectionString.Append("data source=");
            connectionString.Append(dataSource);
            connectionString.Append(";");
            connectionString.Append("initial catalog=");
            connectionString.Append(kregSettings.KregDatabase);
            connectionString.Append(";");
            connectionString.Append("user id=");
            connectionString.Append(encryptionService.Decrypt(kregSettings.KregUserId));
            connectionString.Append(";");
            connectionString.Append("password=");
            connectionString.Append(encryptionService.Decrypt(kregSettings.KregPassword));

            return connectionString.ToString();
        }

        /// <summary>
        /// Always points at the MASTER catalog on localhost, whatever host the main connection
        /// uses.
        /// </summary>
        public static string BuildLocalMasterConnectionString(IKregSettings kregSettings, IEncryptionService encryptionService)
        {
            var masterConnectionstring = new StringBuilder();
            masterConnectionstring.Append("data source=");
            masterConnectionstring.Append(IpLocalHost);
            masterConnectionstring.Append(@"\");
            masterConnectionstring.Append(kregSettings.KregDatabase);
            masterConnectionstring.Append(",");
            masterConnectionstring.Append(kregSettings.KregPort);
            masterConnectionstring.Append(";");
            masterConnectionstring.Append("initial catalog=");
            masterConnectionstring.Append("MASTER");
            masterConnectionstring.Append(";");
            masterConnectionstring.Append("user id=");
            masterConnectionstring.Append(encryptionService.Decrypt(kregSettings.KregUserId));
            masterConnectionstring.Append(";");
            masterConnectionstring.Append("password=");
            masterConnectionstring.Append(encryptionService.Decrypt(kregSettings.KregPassword));

            return masterConnectionstring.ToString();
        }

        /// <summary>
        /// This connection string names only host and port, with no instance part, and uses
        /// KregDatabase as its database.
        /// </summary>
        private static string GetVersionOfRemoteDb(IKregSettings kregSettings, IEncryptionService encryptionService, string host)
        {
            var remoteDbConnectionstring = new StringBuilder();
            remoteDbConnectionstring.Append("Server=");
            remoteDbConnectionstring.Append(host);
            remoteDbConnectionstring.Append(",");
            remoteDbConnectionstring.Append(kregSettings.KregPort);
            remoteDbConnectionstring.Append(";");
            remoteDbConnectionstring.Append("Database=");
            remoteDbConnectionstring.Append(kregSettings.KregDatabase);
            remoteDbConnectionstring.Append(";");
            remoteDbConnectionstring.Append("User Id=");
            remoteDbConnectionstring.Append(encryptionService.Decrypt(kregSettings.KregUserId));
            remoteDbConnectionstring.Append(";");
            remoteDbConnectionstring.Append("Password=");
            remoteDbConnectionstring.Append(encryptionService.Decrypt(kregSettings.KregPassword));
            remoteDbConnectionstring.Append(";");

            using (var conn = new SqlConnection(remoteDbConnectionstring.ToString()))
            {
                // TOP 1 combined with ORDER BY ID DESC reads the row with the highest ID, which is
                // taken as the current version.
                var command = new SqlCommand("SELECT TOP 1 DB_VERSION from[dbo].[KREG_DBINFO] ORDER BY ID DESC", conn);
                conn.Open();

                var reader = command.ExecuteReader();
                // The result of Read is not checked; on an empty table the column read below
                // throws instead of returning a version.
                reader.Read();
                var version = reader["DB_VERSION"].ToString();
                reader.Close();

                return version;
            }
        }
    }
}
