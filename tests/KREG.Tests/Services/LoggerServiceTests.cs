/*
 * Checks that LoggerService.LogError writes through the NLog logger named ErrorLogger. The post is
 * expected to be formatted with the caller's class and method, and the exception text is expected
 * in the output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using KREG.Services;
using Logger;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace KREG.Tests.Services;

/// <summary>
/// The test replaces the process-wide LogManager configuration, so it sits in the NLog collection
/// and does not run alongside other tests in that collection.
/// </summary>
[Collection("NLog")]
public class LoggerServiceTests
{
    [Fact]
    public void LogError_WritesThePostWithCallerToTheErrorLog()
    {
        // A unique temp file keeps separate runs from reading each other's output.
        var file = Path.Combine(Path.GetTempPath(), "kreg-log-" + Guid.NewGuid() + ".log");
        var config = new LoggingConfiguration();
        // Only ErrorLogger is routed to the file, and the layout puts the logger name first so the
        // assertion can tell which logger wrote.
        config.AddRule(LogLevel.Trace, LogLevel.Fatal, new FileTarget("error") { FileName = file, Layout = "${logger}|${message}|${exception}" }, "ErrorLogger");
        LogManager.Configuration = config;
        try
        {
            new LoggerService().LogError(new List<LogPost> { new LogPost { Message = "Export misslyckades" } },
                "KulExporter", "Export", new InvalidOperationException("ingen anslutning"));
            // Flushing makes sure the file target has written before the file is read.
            LogManager.Flush();

            var text = File.ReadAllText(file);
            Assert.Contains("ErrorLogger|", text);
            Assert.Contains("Class:KulExporter; Method:Export; Message:Export misslyckades", text);
            Assert.Contains("ingen anslutning", text);
        }
        finally
        {
            // Clearing the configuration drops the file target before the file is deleted.
            LogManager.Configuration = null;
            File.Delete(file);
        }
    }
}
