/*
 * Implements ILoggerService by creating a new LoggService on each call and handing the posts to
 * its WriteLogToFile method.
 */
namespace Scales.Services
{
    #region Using Directives
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Collections.Generic;
    using Logger;
    #endregion

    /// <inheritdoc />
    [SuppressMessage("StyleCop", "SA1600:ElementsMustBeDocumented", Justification = "inherits")]
    public class LoggerService: ILoggerService
    {
        /// <inheritdoc />
        public void LogError(IEnumerable<LogPost> logPostList, string currentClass, string currentMethod, Exception ex)
        {
            var logService = new LoggService();
            // Written with Logtypes.Error together with the caught exception.
            logService.WriteLogToFile(Logtypes.Error, logPostList, ex);
        }

        /// <inheritdoc />
        public void LogInfo(IEnumerable<LogPost> logPostList, string currentClass, string currentMethod)
        {
            var logService = new LoggService();
            // Written with Logtypes.Error and no exception.
            logService.WriteLogToFile(Logtypes.Error, logPostList, null);
        }
    }
}
