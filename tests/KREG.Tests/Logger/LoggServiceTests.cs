using System;
using System.Collections.Generic;
using System.IO;
using Logger;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace KREG.Tests.Logger;

[Collection("NLog")]
public class LoggServiceTests
{
    [Fact]
    public void WriteLogToFile_WritesErrorPostToTheErrorLoggersFile()
    {
        var file = Path.Combine(Path.GetTempPath(), "kreg-log-" + Guid.NewGuid() + ".log");
        var config = new LoggingConfiguration();
        config.AddRule(LogLevel.Trace, LogLevel.Fatal, new FileTarget("error") { FileName = file, Layout = "${logger}|${message}" }, "ErrorLogger");
        LogManager.Configuration = config;
        try
        {
            new LoggService().WriteLogToFile(Logtypes.ErrorLog,
                new List<LogPost> { new LogPost { CurrentClass = "Klass", CurrentMethod = "Metod", Message = "Fel i test" } });
            LogManager.Flush();

            var text = File.ReadAllText(file);
            Assert.Contains("ErrorLogger|", text);
            Assert.Contains("Class:Klass; Method:Metod; Message:Fel i test", text);
            Assert.Contains("Computername:" + Environment.MachineName, text);
        }
        finally
        {
            LogManager.Configuration = null;
            File.Delete(file);
        }
    }
}
