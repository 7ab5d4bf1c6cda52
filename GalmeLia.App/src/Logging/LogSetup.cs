/*
 * Builds the whole NLog configuration from scratch on each Apply, replacing whatever was set
 * before. Messages recognised as raw traffic go only to a separate raw file. All other messages go
 * to the application file and, from Info up, to the in-app feed. The enabled flag only sets the
 * application file's minimum level. If the log folder can't be created, only the feed rule is
 * installed.
 */
using System;
using System.IO;
using NLog;
using NLog.Config;
using NLog.Filters;
using NLog.Layouts;
using NLog.Targets;

namespace GalmeLia.App.Logging;

public static class LogSetup
{
    /// <summary>
    /// One shared target instance is reused by every configuration Apply installs.
    /// </summary>
    private static readonly LogFeedTarget Feed = new();

    private const string Layout = "${longdate} | ${level:uppercase=true} | ${logger:shortName=true} | ${message} ${exception:format=tostring}";

    public static string Folder => Directory();

    private static string Directory()
    {
        // SpecialFolderOption.Create makes the data folder if it does not exist yet.
        var dataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create);
        return Path.Combine(dataFolder, "GalmeLia.App", "logs");
    }

    public static void Apply(bool enabled)
    {
        var folder = Directory();

        try
        {
            System.IO.Directory.CreateDirectory(folder);
        }
        catch (Exception)
        {
            // No file targets in this case; the feed still receives Info and above.
            LogManager.Configuration = new LoggingConfiguration { LoggingRules = { FeedRule() } };
            return;
        }

        // One file per day from ${shortdate}, archived above 10 MB, keeping at most 7 archives.
        var applicationFile = new FileTarget("logfile")
        {
            FileName = Path.Combine(folder, "app_${shortdate}.log"),
            Layout = Layout,
            KeepFileOpen = true,
            ArchiveAboveSize = 10 * 1024 * 1024,
            MaxArchiveFiles = 7
        };

        // Raw traffic is larger, so this file is archived above 100 MB and keeps 20 archives.
        var rawFile = new FileTarget("rawfile")
        {
            FileName = Path.Combine(folder, "raw_${shortdate}.log"),
            Layout = Layout,
            KeepFileOpen = true,
            ArchiveAboveSize = 100 * 1024 * 1024,
            MaxArchiveFiles = 20
        };

        // SkipRaw returns Ignore for raw events and Neutral otherwise, and FilterDefaultAction Log
        // turns Neutral into a write.
        var application = new LoggingRule("*", enabled ? LogLevel.Debug : LogLevel.Warn, LogLevel.Fatal, applicationFile);
        application.Filters.Add(new WhenMethodFilter(SkipRaw));
        application.FilterDefaultAction = FilterResult.Log;

        // Always from Debug regardless of enabled; OnlyRaw together with default Ignore admits raw
        // events alone.
        var raw = new LoggingRule("*", LogLevel.Debug, LogLevel.Fatal, rawFile);
        raw.Filters.Add(new WhenMethodFilter(OnlyRaw));
        raw.FilterDefaultAction = FilterResult.Ignore;

        // No rule is Final, so every event is checked against all three rules.
        LogManager.Configuration = new LoggingConfiguration { LoggingRules = { raw, application, FeedRule() } };
    }

    private static LoggingRule FeedRule()
    {
        // Starts at Info whatever enabled is, so the feed shows the same levels either way.
        return new LoggingRule("*", LogLevel.Info, LogLevel.Fatal, Feed)
        {
            Filters = { new WhenMethodFilter(SkipRaw) },
            FilterDefaultAction = FilterResult.Log
        };
    }

    private static bool IsRaw(LogEventInfo logEvent)
    {
        var message = logEvent.FormattedMessage ?? string.Empty;

        // Example: "RAW → {…}" is raw, "x RAW → " is not because of StartsWith, and "RAW WS "
        // counts anywhere in the text.
        return message.Contains("RAW WS ", StringComparison.Ordinal)
            || message.StartsWith("RAW → ", StringComparison.Ordinal)
            || message.StartsWith("RAW ← ", StringComparison.Ordinal);
    }

    private static FilterResult SkipRaw(LogEventInfo logEvent) => IsRaw(logEvent) ? FilterResult.Ignore : FilterResult.Neutral;

    private static FilterResult OnlyRaw(LogEventInfo logEvent) => IsRaw(logEvent) ? FilterResult.Log : FilterResult.Ignore;
}
