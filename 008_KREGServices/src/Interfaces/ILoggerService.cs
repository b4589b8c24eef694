/*
 * Declares error and info logging that takes a batch of LogPost entries plus the calling class and
 * method names.
 */
using Logger;
using System;
using System.Collections.Generic;

namespace KREG.Services.Interfaces
{
    public interface ILoggerService
    {
        void LogError(IEnumerable<LogPost> logPostList, String currentClass, String currentMethod, Exception ex);
        void LogInfo(IEnumerable<LogPost> logPostList, String currentClass, String currentMethod);
    }
}
