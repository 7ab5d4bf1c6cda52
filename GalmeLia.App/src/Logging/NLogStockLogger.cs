/*
 * Adapts a Microsoft.Extensions.Logging logger onto an NLog logger, so code written against
 * ILogger writes into the app's NLog setup. Levels map one to one, scopes carry nothing, and
 * messages for disabled levels are never formatted.
 */
using System;
using Microsoft.Extensions.Logging;

namespace GalmeLia.App.Logging;

public sealed class NLogStockLogger : ILogger
{
    private readonly NLog.ILogger _nlog;

    public NLogStockLogger(NLog.ILogger nlog)
    {
        _nlog = nlog;
    }

    /// <summary>
    /// Returning null means scopes add no data to the log.
    /// </summary>
    public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

    public bool IsEnabled(LogLevel logLevel) => _nlog.IsEnabled(Translate(logLevel));

    public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
    {
        var level = Translate(logLevel);
        // Checking first skips calling formatter when the NLog level is disabled.
        if (!_nlog.IsEnabled(level))
            return;

        _nlog.Log(level, exception, formatter(state, exception));
    }

    /// <summary>
    /// LogLevel.None and any other value map to Off.
    /// </summary>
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
