/*
 * Connects the program to the KUL Oracle database. It takes the next KUL id from a sequence, reads
 * version parameters and about text, checks whether a survey is already loaded, and writes
 * exported rows. Each public method builds an OracleCommand and either passes it to ExecuteScalar
 * or opens its own connection from CreateConnection, so no connection or command outlives a call.
 * Settings are read anew on each CreateConnection, and the user id and password go through the
 * encryption service's Decrypt first.
 */
using System;
using System.Collections.Generic;
using System.Data.OracleClient;
using KREG.Common.Settings;
using KREG.Models.DTO;
using KREG.Services.Interfaces;

namespace KREG.Services
{
    /// <summary>
    /// Reads from and writes to the central KUL database (Oracle) through the framework's
    /// OracleClient. Server, port and service name come from the Kul* settings; user id and
    /// password are stored encrypted there. Every call opens and closes its own connection.
    /// </summary>
    public class KulService : IKulService
    {
        /// <summary>
        /// nextval advances the sequence on every call, so each GetNextKulId call uses up an id
        /// whether or not the caller stores it.
        /// </summary>
        private const string NextKulIdSql = "SELECT KREG_KULID_SEQ.nextval FROM dual";
        private const string VersionParametersSql = "SELECT KREG_VERSION, KREG_DBVERSION FROM KREG_PARAMETRAR";
        /// <summary>
        /// Both count queries bind :kulId by name, and IsUndersokningLoadedToKul adds the parameter
        /// as "kulId", without the colon.
        /// </summary>
        private const string FiskeLoadedSql = "SELECT COUNT(*) FROM kreg_fiske WHERE KUL_ID = :kulId";
        private const string SammansattLoadedSql = "SELECT COUNT(*) FROM kreg_sammansatt WHERE KUL_ID = :kulId";
        private const string AboutTextSql = "SELECT ABOUT_TEXT FROM KREG_ABOUT";
        /// <summary>
        /// ExportArsUndersokning binds PLANERINGJSON as a Clob, so the planning JSON is sent as a
        /// large object rather than as an ordinary string parameter.
        /// </summary>
        private const string ArsUndersokningSql = "Insert into KREG_ARSUNDERSOKNING (KUL_ID, ARUSOK_ID, USOK_NAMN, PLANERINGJSON) values (:kulId, :arusokId, :namn, :planering)";

        private readonly IKregSettings KregSettings;
        private readonly IEncryptionService EncryptionService;

        public KulService(IKregSettings kregSettings, IEncryptionService encryptionService)
        {
            KregSettings = kregSettings;
            EncryptionService = encryptionService;
        }

        public int GetNextKulId()
        {
            // Convert.ToInt32 turns the number object that Oracle returns into an int, and it
            // throws if the value is larger than int range.
            return Convert.ToInt32(ExecuteScalar(new OracleCommand(NextKulIdSql)));
        }

        public object OracleTestConnection()
        {
            // Returns 1 when the server answers. A failed connection or login comes out as an
            // exception from ExecuteScalar, not as a return value.
            return ExecuteScalar(new OracleCommand("SELECT 1 FROM dual"));
        }

        /// <summary>
        /// All statements run in one transaction: either every row reaches KUL or none does. A
        /// failure is logged and gives false, so the caller can restore the survey's status.
        /// </summary>
        public bool ExecuteInsertSql(IEnumerable<string> sqlInsertCommands)
        {
            using (var connection = CreateConnection())
            {
                // Declared outside the try so the catch can reach it. It is still null when Open
                // or BeginTransaction throws, which is why the catch uses Rollback with ?.
                OracleTransaction transaction = null;
                try
                {
                    connection.Open();
                    transaction = connection.BeginTransaction();
                    foreach (var sql in sqlInsertCommands)
                    {
                        // Every statement runs on the same connection and transaction. With an
                        // empty sequence nothing runs, the empty transaction commits and the
                        // method returns true.
                        using (var command = new OracleCommand(sql, connection, transaction))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    transaction.Commit();
                    return true;
                }
                catch (Exception ex)
                {
                    // Undoes the statements that already ran. The error is then logged and
                    // reported as false instead of being rethrown.
                    transaction?.Rollback();
                    LogError(ex, nameof(ExecuteInsertSql));
                    return false;
                }
            }
        }

        /// <summary>
        /// Throws when KUL holds no parameter row; the caller shows its own message then.
        /// </summary>
        public DtoParametersFromKul GetVersionParameters()
        {
            using (var connection = CreateConnection())
            using (var command = new OracleCommand(VersionParametersSql, connection))
            {
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    // A DBNull column becomes an empty string through ToString, not null.
                    reader.Read();
                    return new DtoParametersFromKul
                    {
                        KregAppVersion = reader["KREG_VERSION"].ToString(),
                        KregDbVersion = reader["KREG_DBVERSION"].ToString()
                    };
                }
            }
        }

        /// <summary>
        /// The id is the survey's KUL id (KUL_ID), for a fiske or a composite survey alike.
        /// </summary>
        public bool IsUndersokningLoadedToKul(int fiskeId, bool sammansattUndersokning)
        {
            // The flag picks the table: kreg_sammansatt for a composite survey, otherwise
            // kreg_fiske. A count above 0 means at least one row holds that KUL_ID.
            var command = new OracleCommand(sammansattUndersokning ? SammansattLoadedSql : FiskeLoadedSql);
            command.Parameters.AddWithValue("kulId", fiskeId);
            return Convert.ToInt32(ExecuteScalar(command)) > 0;
        }

        public void ExportArsUndersokning(int kulId, int arsundersokningId, string arsundersokkningName, string planeringAsJson)
        {
            using (var connection = CreateConnection())
            using (var command = new OracleCommand(ArsUndersokningSql, connection))
            {
                command.Parameters.AddWithValue("kulId", kulId);
                command.Parameters.AddWithValue("arusokId", arsundersokningId);
                command.Parameters.AddWithValue("namn", arsundersokkningName);
                command.Parameters.Add("planering", OracleType.Clob).Value = planeringAsJson;
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Null when KUL has no about text.
        /// </summary>
        public string GetAboutText()
        {
            return ExecuteScalar(new OracleCommand(AboutTextSql)) as string;
        }

        /// <summary>
        /// Takes ownership of the command. It attaches its own connection and disposes the command
        /// along with it, so each caller passes a new command with no connection and must not reuse
        /// it.
        /// </summary>
        private object ExecuteScalar(OracleCommand command)
        {
            using (var connection = CreateConnection())
            using (command)
            {
                command.Connection = connection;
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        private OracleConnection CreateConnection()
        {
            // Builds the connect descriptor inline from the settings' server, port and service
            // name, so no tnsnames.ora entry is needed.
            var dataSource = "(DESCRIPTION=(ADDRESS=(PROTOCOL=TCP)(HOST=" + KregSettings.KulServer + ")(PORT=" + KregSettings.KulPort +
                             "))(CONNECT_DATA=(SERVICE_NAME=" + KregSettings.KulDatabase + ")))";
            // Decrypt runs for both credentials every time a connection is created.
            return new OracleConnection("Data Source=" + dataSource +
                                        ";User Id=" + EncryptionService.Decrypt(KregSettings.KulUserId) +
                                        ";Password=" + EncryptionService.Decrypt(KregSettings.KulPassword) + ";");
        }

        private static void LogError(Exception ex, string currentMethod)
        {
            // The log post holds only the exception's message. The full exception is passed to
            // LogError as its own argument.
            var logPost = new Logger.LogPost
            {
                Message = ex.Message
            };
            new LoggerService().LogError(new List<Logger.LogPost> { logPost }, nameof(KulService), currentMethod, ex);
        }
    }
}
