using System.IO;

using NLog;
using NLog.Config;
using NLog.Targets;

using GalmeLia.App.Managers.Logs;

namespace GalmeLia.App.Managers;

/// <summary>NLog wiring for the app. One file per day under %APPDATA%\GalmeLia.App
/// \logs, 7 archives kept. Debug is written when enabled; warnings and errors
/// always land.</summary>
public static class LogSetup
{
    private const string Layout =
        "${longdate} | ${level:uppercase=true} | ${logger:shortName=true} | ${message} ${exception:format=tostring}";

    /// <summary>The folder the files go to.</summary>
    public static string Folder => Directory();

    /// <summary>App data is writable even when the exe sits under Program Files.</summary>
    private static string Directory() => Path.Combine(
        System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
        "GalmeLia.App", "logs");

    /// <summary>(Re)writes the NLog configuration. Takes effect immediately for
    /// new loggers.</summary>
    public static void Apply(bool enabled)
    {
        var path = Directory();
        try
        {
            // CreateDirectory does nothing when the folder exists, so calling it on every Apply is
            // harmless; it throws when the folder cannot be made.
            System.IO.Directory.CreateDirectory(path);
        }
        catch (System.Exception) // read-only disk, no profile folder
        {
            // Without a log file the app still works: the feed keeps its rule.
            LogManager.Configuration = new LoggingConfiguration { LoggingRules = { FeedRule() } };
            return;
        }
        // A file rolls once it passes 10 * 1024 * 1024 = 10,485,760 bytes, and only 7 archives are
        // kept.
        var target = new FileTarget("logfile")
        {
            FileName = Path.Combine(path, "app_${shortdate}.log"),
            Layout = Layout,
            KeepFileOpen = true,
            ArchiveAboveSize = 10 * 1024 * 1024,
            MaxArchiveFiles = 7
        };
        // Disabled still files Warn, Error and Fatal; enabled adds Debug and Info. Trace never
        // reaches the file.
        var rule = new LoggingRule("*", enabled ? LogLevel.Debug : LogLevel.Warn, LogLevel.Fatal, target);
        LogManager.Configuration = new LoggingConfiguration { LoggingRules = { rule, FeedRule() } };
    }

    // The feed listens on Info whatever level the file is written at.
    private static LoggingRule FeedRule() => new("*", LogLevel.Info, LogLevel.Fatal, Feed);
    /// <summary>
    /// One instance, reused by every configuration Apply writes.
    /// </summary>
    private static readonly LogFeedTarget Feed = new();
}
