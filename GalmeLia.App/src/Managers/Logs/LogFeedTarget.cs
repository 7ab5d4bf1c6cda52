using NLog.Targets;

namespace GalmeLia.App.Managers.Logs;

/// <summary>
/// An NLog target that copies every event into <see cref="LogFeed"/>. Registered in code rather than
/// in the NLog configuration, which ships with the application and therefore must not include
/// anything machine specific.
/// </summary>
public sealed class LogFeedTarget : Target
{
    public LogFeedTarget() => Name = "feed";

    protected override void Write(NLog.LogEventInfo logEvent)
    {
        // FormattedMessage is the message with its parameters expanded - "{0}" arrives here already done.
        var message = logEvent.FormattedMessage;
        // Only the exception's type and message are appended, not its stack trace, so each event
        // stays one line.
        if (logEvent.Exception is { } error)
            message = $"{message} {error.GetType().Name}: {error.Message}";

        var logger = logEvent.LoggerName ?? string.Empty;
        // The source keeps only the last dotted segment. "GalmeLia.App.Managers.Logs.LogFeed"
        // becomes "LogFeed", a name with no dot stays whole, and a null name becomes empty.
        var dot = logger.LastIndexOf('.');

        LogFeed.Instance.Add(
            logEvent.TimeStamp.ToUniversalTime(),
            logEvent.Level.Name.ToUpperInvariant(),
            dot >= 0 ? logger[(dot + 1)..] : logger,
            message);
    }
}
