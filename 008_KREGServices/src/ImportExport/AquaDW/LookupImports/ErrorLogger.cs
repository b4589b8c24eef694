/*
 * Turns a SqlException from one of the lookup imports into a single log post and passes it,
 * together with the exception, to LoggerService.LogError. The post is tagged with the current
 * application info, the calling class and method names, and the fixed message "Error Importing ADW
 * data". The callers take those names from MethodBase.GetCurrentMethod inside their catch blocks,
 * so they name the import method that failed.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using KREG.Common.Settings;

namespace KREG.Services.ImportExport.AquaDW.LookupImports
{
    public static class ErrorLogger
    {
        public static void Log(SqlException ex, string currentClass, string currentMethod)
        {
            var logData = new Logger.LogPost
            {
                Application = new KregSettings().GetApplicationInfo(),
                CurrentClass = currentClass,
                CurrentMethod = currentMethod,
                Message = "Error Importing ADW data"
            };
            var logPost = new List<Logger.LogPost>
            {
                logData
            };
            var logger = new LoggerService();
            logger.LogError(logPost, currentClass, currentMethod, ex);
        }
    }
}
