/*
 * Adapts Microsoft.Extensions.Logging calls onto one NLog logger. Each level is mapped to its NLog
 * counterpart and checked against NLog's enabled levels before the message is formatted and
 * written, so the NLog configuration decides what is kept. Scopes are not tracked.
 */
using System;

using Microsoft.Extensions.Logging;
using LogLevel = Microsoft.Extensions.Logging.LogLevel;

using NLog;
using NLogger = NLog.ILogger;

namespace GalmeLia.App.Managers;

/// <summary>Routes <see cref="Microsoft.Extensions.Logging.ILogger"/> (which
/// the stock clients are coded against) to NLog, sharing its targets and
/// filtering.</summary>
public sealed class NLogStockLogger(NLogger nlog) : Microsoft.Extensions.Logging.ILogger
{
    public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

    public bool IsEnabled(LogLevel logLevel) => nlog.IsEnabled(Translate(logLevel));

    public void Log<TState>(LogLevel logLevel, EventId eventId,
                            TState state, Exception? exception,
                            Func<TState, Exception?, string> formatter)
    {
        var level = Translate(logLevel);
        // Checking first means the formatter runs only for levels NLog will write, so no message
        // text is built for entries that would be dropped.
        if (!nlog.IsEnabled(level))
            return;
        nlog.Log(level, exception, formatter(state, exception));
    }

    /// <summary>Microsoft.Extensions.Logging.Abstractions -> NLog level.</summary>
    private static NLog.LogLevel Translate(LogLevel level) => level switch
    {
        LogLevel.Trace => NLog.LogLevel.Trace,
        LogLevel.Debug => NLog.LogLevel.Debug,
        LogLevel.Information => NLog.LogLevel.Info,
        LogLevel.Warning => NLog.LogLevel.Warn,
        LogLevel.Error => NLog.LogLevel.Error,
        LogLevel.Critical => NLog.LogLevel.Fatal,
        _ => NLog.LogLevel.Off
    };
}
