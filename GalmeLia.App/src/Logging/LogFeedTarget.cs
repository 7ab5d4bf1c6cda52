/*
 * NLog target that turns each event into a line in LogFeed and also sends events carrying an
 * exception to ExceptionFeed. A leading "[TAG]" in the message becomes the line's source, and
 * otherwise the last segment of the logger name is used.
 */
using System;
using NLog;
using NLog.Targets;

namespace GalmeLia.App.Logging;

public sealed class LogFeedTarget : Target
{
    public LogFeedTarget()
    {
        Name = "feed";
    }

    protected override void Write(LogEventInfo logEvent)
    {
        var message = logEvent.FormattedMessage ?? string.Empty;
        var source = LoggerName(logEvent);

        if (message.StartsWith('['))
        {
            var close = message.IndexOf(']');
            // Example: "[SMM][Stop]" gives close 4, source "SMM" and message "[Stop]". "[]x" gives
            // close 1 and is kept whole.
            if (close > 1)
            {
                source = message.Substring(1, close - 1);
                message = message.Substring(close + 1);
            }
        }

        // Converted to UTC here; LogLine.LocalTime converts it back for display.
        var time = logEvent.TimeStamp.ToUniversalTime();
        var level = logEvent.Level.Name.ToUpperInvariant();
        var exception = logEvent.Exception;

        if (exception is not null)
        {
            // ExceptionFeed gets the trimmed message without exception text, while the feed line
            // gets the exception type and message appended.
            GalmeLia.App.Diagnostics.ExceptionFeed.Instance.Add(time, level, source, message.Trim(), exception);
            message = $"{message} {exception.GetType().Name}: {exception.Message}";
        }

        LogFeed.Instance.Add(time, logEvent.Level.Name.ToUpperInvariant(), source, message);
    }

    private string LoggerName(LogEventInfo logEvent)
    {
        var name = logEvent.LoggerName ?? string.Empty;
        var cut = name.LastIndexOf('.');
        // "GalmeLia.App.Program" gives "Program"; a name with no dot is kept whole.
        return cut < 0 ? name : name[(cut + 1)..];
    }
}
