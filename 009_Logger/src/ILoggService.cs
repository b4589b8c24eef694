/*
 * Contract for writing a batch of log posts by log type.
 */
using System;
using System.Collections.Generic;

namespace Logger
{
    public interface ILoggService
    {
        void WriteLogToFile(Logtypes logtype, IEnumerable<LogPost> logList, Exception exception);
    }

    public enum Logtypes
    {
        InfoLog = 1,
        ErrorLog = 2,
        /// <summary>
        /// Alias equal to ErrorLog, value 2.
        /// </summary>
        Error = ErrorLog
    }
}
