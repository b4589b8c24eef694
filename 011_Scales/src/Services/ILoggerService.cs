/*
 * Contract for logging lists of log posts, either as errors with an exception or as information.
 */
namespace Scales.Services
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using Logger;
    #endregion

    public interface ILoggerService
    {
        void LogError(IEnumerable<LogPost> logPostList,string currentClass,string currentMethod, Exception ex);

        void LogInfo(IEnumerable<LogPost> logPostList,string currentClass,string currentMethod);
    }
}
