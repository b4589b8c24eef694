/*
 * Writes each log post to an NLog logger chosen by log type, gated by two appSettings flags.
 * WriteLogToFile reads both flags and returns early when both are off. Otherwise DoLogging fills
 * in missing fields on each post and sends its text to the error or info logger. Exceptions thrown
 * along this path are caught and written to the error logger.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using NLog;

namespace Logger
{
    public class LoggService : ILoggService
    {
        private static readonly NLog.Logger Errorlogger = LogManager.GetLogger("ErrorLogger");
        private static readonly NLog.Logger Infologger = LogManager.GetLogger("InfoLogger");
        private const string ErrorLogger = "ErrorLogger";
        private const string InfoLogger = "InfoLogger";
        private const string IsErrorLogEnabled = "LogErrorEnabled";
        private const string IsInfoLogEnabled = "LogInfoEnabled";
        /// <summary>
        /// A flag counts as on only when its setting equals "true" exactly; the comparison is
        /// case-sensitive.
        /// </summary>
        private const string True = "true";

        public void WriteLogToFile(Logtypes logtype, IEnumerable<LogPost> logList, Exception exception = null)
        {
            try
            {
                bool logErrorEnabled = GetLogErrorEnabled();
                bool logInfoEnabled = GetLogInfoEnabled();

                if (logErrorEnabled == false && logInfoEnabled == false)
                    return;
                
                DoLogging(logtype, logList, exception, logErrorEnabled, logInfoEnabled);
            }
            catch (Exception ex)
            {
                Errorlogger.Error(ex, "Fel vid WriteToFile, Message: ");
            }
        }

        private static void DoLogging(Logtypes logtype, IEnumerable<LogPost> logList, Exception exception, bool logErrorEnabled, bool logInfoEnabled)
        {
            foreach (var logPost in logList)
            {
                // This changes the caller's posts: a missing time, computer name or user name is
                // filled in before formatting, so ToString includes them.
                SetDefaultValues(logPost);

                var logMessage = logPost.ToString();

                // Logtypes.Error has the same value as ErrorLog, so it takes the first case; any
                // other value writes nothing.
                switch (logtype)
                {
                    case Logtypes.ErrorLog:
                        if (logErrorEnabled)
                            Errorlogger.Error(exception, logMessage);
                        break;
                    case Logtypes.InfoLog:
                        if (logInfoEnabled)
                            Infologger.Info(exception, logMessage);
                        break;
                }
            }
        }

        private static void SetDefaultValues(LogPost logPost)
        {
            if (!logPost.DateTime.HasValue)
                logPost.DateTime = DateTime.Now;

            if (string.IsNullOrEmpty(logPost.ComputerName))
                logPost.ComputerName = Environment.MachineName;

            if (string.IsNullOrEmpty(logPost.UserName))
                logPost.UserName = Environment.UserName;
        }

        private static bool GetLogErrorEnabled()
        {
            // For a missing key, Get returns null and Equals throws, so WriteLogToFile's catch
            // logs the exception and nothing is written.
            return ConfigurationManager.AppSettings.Get(IsErrorLogEnabled).Equals(True);
        }

        private static bool GetLogInfoEnabled()
        {
            return ConfigurationManager.AppSettings.Get(IsInfoLogEnabled).Equals(True);
        }
    }
}
