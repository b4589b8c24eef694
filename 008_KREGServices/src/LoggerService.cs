/*
 * Stamps the given class and method names onto every post, then hands the posts to a new
 * LoggService. That service writes them to file as an error log with the exception, or as an info
 * log with none.
 */
using KREG.Services.Interfaces;
using Logger;
using System;
using System.Collections.Generic;

namespace KREG.Services
{
    /// <summary>
    /// Writes log posts to file through the Logger part, with the caller's class and method set on
    /// each post.
    /// </summary>
    public class LoggerService : ILoggerService
    {
        public void LogError(IEnumerable<LogPost> logPostList, String currentClass, String currentMethod, Exception ex)
            => new LoggService().WriteLogToFile(Logtypes.ErrorLog, SetCaller(logPostList, currentClass, currentMethod), ex);

        public void LogInfo(IEnumerable<LogPost> logPostList, String currentClass, String currentMethod)
            => new LoggService().WriteLogToFile(Logtypes.InfoLog, SetCaller(logPostList, currentClass, currentMethod), null);

        private static List<LogPost> SetCaller(IEnumerable<LogPost> logPostList, string currentClass, string currentMethod)
        {
            // Only the sequence is copied, not the posts. LogPost must be a class for these
            // assignments to a foreach variable to be allowed, so the caller's own post objects
            // also receive the class and method names.
            var posts = new List<LogPost>(logPostList);
            foreach (var post in posts)
            {
                post.CurrentClass = currentClass;
                post.CurrentMethod = currentMethod;
            }
            return posts;
        }
    }
}
