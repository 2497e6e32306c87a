/*
 * Tests the logger library. They check the JSON-line log file and overwrite mode, the log
 * collector's size reduction and failed zip, the level read from app settings, and the file copy
 * helpers. Each test that touches disk works in a GUID-named folder under the temp path and
 * deletes it in finally.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Telravio.Common.Logger;
using Telravio.Common.Logger.Enums;
using Telravio.Common.Logger.LogCollector;
using Telravio.Common.Logger.Models;
using Telravio.Common.Logger.Utils;
using Xunit;

public class LoggerTests
{
    [Fact]
    public void LoggerWritesJsonLineWithLevelAndMessage()
    {
        string dir = Path.Combine(Path.GetTempPath(), "LoggerTests" + Guid.NewGuid().ToString("N"));
        try
        {
            var logger = LoggerFactory.Logger(new Configuration("Test", "", LoggingLevel.Debug, loggingDirectory: dir, fileName: "log.json"));
            string file = logger.Config.CompleteLoggingFilePath;
            logger.Warn("Disk {0} is full", new object[] { "C" });
            // The logger is disposed before the file is read; the asserts expect the entry to be
            // in the file by then.
            logger.Dispose();

            // Single shows that one call writes exactly one line, a complete JSON object.
            var line = JObject.Parse(File.ReadAllLines(file).Single());
            Assert.Equal("Warning", (string)line["Type"]);
            Assert.Equal("Disk C is full", (string)line["Message"]);
            // EventDetails is itself a JSON string; it records the calling method's name.
            Assert.Contains("\"CallerName\":\"LoggerWritesJsonLineWithLevelAndMessage\"", (string)line["EventDetails"]);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void OverwriteReplacesTheOldLogAndKeepsTheNewEntries()
    {
        string dir = Path.Combine(Path.GetTempPath(), "LoggerTests" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "Test"));
        // An old entry sits at dir/Test/log.json before the logger starts. With overwriteLog the
        // file read afterwards holds only the new entry.
        File.WriteAllText(Path.Combine(dir, "Test", "log.json"), "old entry\n");
        try
        {
            var logger = LoggerFactory.Logger(new Configuration("Test", "", LoggingLevel.Debug, enableRollingLogsBySize: false, overwriteLog: true, loggingDirectory: dir, fileName: "log.json"));
            string file = logger.Config.CompleteLoggingFilePath;
            logger.Info("New run");
            logger.Dispose();

            var line = JObject.Parse(File.ReadAllLines(file).Single());
            Assert.Equal("New run", (string)line["Message"]);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void CollectorDropsFilesOverTheSizeCap()
    {
        string dir = Path.Combine(Path.GetTempPath(), "CollectorTests" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try
        {
            File.WriteAllBytes(Path.Combine(dir, "big.log"), new byte[1024 * 1024]);
            File.WriteAllBytes(Path.Combine(dir, "Application.evtx"), new byte[1024 * 1024]);
            File.WriteAllText(Path.Combine(dir, "small.log"), "kept");

            // Two 1 MiB files, one .log and one .evtx, plus a tiny .log go through ReduceLogSize
            // with a cap of 1.
            new LogCollectorServiceFactory(new CommandLine()).LogCollector(dir, 1).ReduceLogSize(dir, 1);

            Assert.False(File.Exists(Path.Combine(dir, "big.log")));
            // The .evtx file of the same size is kept, so only the .log over the cap is dropped.
            Assert.True(File.Exists(Path.Combine(dir, "Application.evtx")));
            Assert.True(File.Exists(Path.Combine(dir, "small.log")));
        }
        finally
        {
            // The collector's static logger is disposed before the folder is removed.
            LogCollectorService.Logger.Dispose();
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void CollectorReportsAFailedZipAndKeepsTheGatheredLogs()
    {
        string dir = Path.Combine(Path.GetTempPath(), "CollectorTests" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "notafolder"), "");
        try
        {
            // The output location is a plain file, so writing the zip under it fails.
            var collector = new LogCollectorServiceFactory(new CommandLine()).LogCollector(Path.Combine(dir, "notafolder"), "r.zip", 4, false);

            // ThrowsAny accepts any IOException subtype the failed zip raises.
            Assert.ThrowsAny<IOException>(() => collector.CollectLogs(new List<LogType> { LogType.VERSIONS }));
            // The logs gathered before the failure stay in the shared gathering directory.
            Assert.True(Directory.Exists(Path.Combine(Constants.TEMP_DIRECTORY_FOR_GATHERING_LOGS, "VERSIONS")));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void LevelNameFromAppSettingsIsUsedAndAnUnknownOneFallsBack()
    {
        var settings = new NameValueCollection { { "Logger:Level", "Error" } };
        // A level name from app settings is parsed into its enum value.
        Assert.Equal(LoggingLevel.Error, new Configuration(settings).Level);
        settings["Logger:Level"] = "7";
        // The string "7" does not become a level; Information is used.
        Assert.Equal(LoggingLevel.Information, new Configuration(settings).Level);
    }

    [Fact]
    public void CopyWithoutOverwriteNumbersTheCopyInItsSubFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "CopyTests" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "src", "sub"));
        Directory.CreateDirectory(Path.Combine(dir, "out", "sub"));
        File.WriteAllText(Path.Combine(dir, "src", "sub", "a.log"), "new");
        File.WriteAllText(Path.Combine(dir, "out", "sub", "a.log"), "old");
        try
        {
            SystemUtils.CopyFiles(Path.Combine(dir, "out"), Path.Combine(dir, "src"), "", "*", false);

            // The existing out/sub/a.log is kept, and the incoming file goes beside it as "a
            // (1).log" in the same sub-folder.
            Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "out", "sub", "a (1).log")));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void SiblingTargetSharingTheSourcePrefixGetsTheSubFolders()
    {
        string dir = Path.Combine(Path.GetTempPath(), "CopyTests" + Guid.NewGuid().ToString("N"));
        string logs = Path.Combine(dir, "logs");
        Directory.CreateDirectory(Path.Combine(logs, "sub"));
        File.WriteAllText(Path.Combine(logs, "sub", "a.log"), "x");
        try
        {
            // Both targets start with the source path text, "logs2" and "logs3". The assertions
            // show that both calls still copy sub/a.log under the new root.
            SystemUtils.CopyFiles(logs + "2", logs);
            SystemUtils.CopyDirectory(logs + "3", logs);

            Assert.True(File.Exists(Path.Combine(logs + "2", "sub", "a.log")));
            Assert.True(File.Exists(Path.Combine(logs + "3", "sub", "a.log")));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
